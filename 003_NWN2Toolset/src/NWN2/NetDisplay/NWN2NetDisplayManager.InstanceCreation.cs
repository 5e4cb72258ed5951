/*
 * Builds and updates the display objects that stand for area instances in the toolset's net
 * display scenes. CreateNDOForInstance chooses a display object kind from the instance type and
 * user index. It adds the object to its scene, to the manager-wide Objects collection and to
 * m_Dependencies, then recurses to add further objects for lights, sounds and waypoints. It then
 * sets visibility from the instance filter, poses doors and placeables, and refreshes appearance.
 * OnContainerCleared walks m_Dependencies to take those objects back out of both collections.
 * Separate helpers re-pose doors and placeables when their state changes, give encounter spawn
 * points a single flag-colored model, and fill tile appearance from the tileset 2DA.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ManagedElectron;

using Microsoft.DirectX;

using NWN2Game;

using OEIShared.IO.TwoDA;
using OEIShared.NetDisplay;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;

using OEIShared;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.NetDisplay
{
	/// <summary>
	/// Descendant of SynchronousNetDisplayManager configured specifically for
	/// use with the NWN2 toolset.  This class manages instances and areas.
	/// </summary>
	public partial class NWN2NetDisplayManager: SynchronousNetDisplayManager, IDisposable
	{
		//****************************************************************************************
		// CreatureInstance Appearance
		//****************************************************************************************

		private void AppearanceTailFromAppearanceRow(NWN2CreatureInstance cInstance, NetDisplaySkeletonSlot[] aSkeletonSlots, NetDisplayModelSlot[] aModelSlots, OEITintSet[] aTint, OEIUVScrollSet[] aUVScroll)
		{
			// All three columns are read at the same row, the tail's row, and each fills the tail
			// entry of one of the caller's arrays, so the caller must size those arrays to cover
			// the tail slot indices.
			TwoDAFile cAppearanceTable = TwoDAManager.Instance.Get("appearance");
			TwoDAColumn cModel_TailTYPE = cAppearanceTable["RACIALTYPE"];
			TwoDAColumn cModel_TAILTCn = cAppearanceTable["ModelB"];
			TwoDAColumn cModel_TAILMDFTYPE = cAppearanceTable["FXB"];

			// Add the skeleton slot for the tail
			string strModelPath = cModel_TailTYPE[cInstance.Tail.Row];

			// The skeleton slot is filled on every call, while the model slot below is filled only
			// when the ModelB value is non-empty.
			aSkeletonSlots[(int)NWN2_GameModelEnums.NWN2_AnimatableSlot.ANIMATABLESLOT_TAIL] = new NetDisplaySkeletonSlot(
					strModelPath,
					false,
					cModel_TAILMDFTYPE[cInstance.Tail.Row],
					(byte)1,
					String.Empty,
					String.Empty);

			// Add the model slot for the TAILTCn
			string strTailModel = cModel_TAILTCn[cInstance.Tail.Row];

						
			// On an empty value the tail model slot keeps whatever entry the caller's array
			// already held.
			if(strTailModel != String.Empty)
			{
				// The second name is the tail model name with "N" appended.
				aModelSlots[(int)NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_TAIL] = new NetDisplayModelSlot(
					strTailModel, 
					(strTailModel + "N"),
					NWN2_GameModelEnums.NWN2_AnimatableSlot.ANIMATABLESLOT_TAIL, 
					NWN2_GameModelEnums.ModelPacketType.MODELPACKET_ANIMATABLES,
					NWN2_Attach.ANIM_ATTACH_BODY);
			}
							
			// Tint and UV scroll come from the creature instance as a whole, not from the tail
			// row, and are set even when no tail model was added.
			aTint[(int)NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_TAIL] = cInstance.Tint;
			aUVScroll[(int)NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_TAIL] = cInstance.UVScroll;
		}
		
		//****************************************************************************************
		// Auto Animate Helpers
		//****************************************************************************************

		private void HandleAnimationChange(INWN2Template cInstance)
		{
			// Every display object tagged with this template is re-posed; an object whose template
			// is neither a door nor a placeable is left unchanged.
			NetDisplayObjectCollection cNDOs = Objects.GetObjectsByTag(cInstance);

			foreach(NetDisplayObject cNDO in cNDOs)
			{
				if(cInstance is NWN2DoorTemplate)
				{
					AutoAnimateDoor(cInstance as NWN2DoorTemplate, cNDO);
				}
				else if (cInstance is NWN2PlaceableTemplate)
				{
					AutoAnimatePlacable(cInstance as NWN2PlaceableTemplate, cNDO);				
				}
			}
		}
		
		private void AutoAnimateDoor(NWN2DoorTemplate cInstance, NetDisplayObject cNDO)
		{
			// Closed loops from frame 0, open holds frame 99 at the last key, and destroyed holds
			// frame 100. Visibility is recomputed only when the template is also an instance. The
			// invisible state hides the object regardless of the filter, and any other state
			// throws.
			switch(cInstance.DoorState)
			{
				case (NWN2_DoorState.STATE_CLOSED):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 0, true, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LOOP);
					
					if(cInstance is INWN2Instance)
					{
						cNDO.Visible = ShouldBeDisplayedUnderCurrentInstanceFilter(cInstance as INWN2Instance);
					}
				
					break;
					
				case (NWN2_DoorState.STATE_OPEN):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 99, false, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LASTKEY);
					
					if(cInstance is INWN2Instance)
					{
						cNDO.Visible = ShouldBeDisplayedUnderCurrentInstanceFilter(cInstance as INWN2Instance);
					}
					
					break;
					
				case (NWN2_DoorState.STATE_DESTROYED):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 100, false, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LASTKEY);

					if(cInstance is INWN2Instance)
					{
						cNDO.Visible = ShouldBeDisplayedUnderCurrentInstanceFilter(cInstance as INWN2Instance);
					}

					break;
					
				case (NWN2_DoorState.STATE_INVISIBLE):
					cNDO.Visible = false;
					break;
					
				default:
					throw new Exception("How is this not in the list!?");	
			}
		}
		
		private void AutoAnimatePlacable(NWN2PlaceableTemplate cInstance, NetDisplayObject cNDO)
		{
			// Closed and destroyed share the looping frame-0 pose, while open holds frame 97.
			// STATE_MAX leaves the object untouched, and any other value throws.
			switch(cInstance.OpenState)
			{
				case (NWN2_PlaceableState.STATE_CLOSED):
				case (NWN2_PlaceableState.STATE_DESTROYED):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 0, true, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LOOP);

					if(cInstance is INWN2Instance)
					{
						cNDO.Visible = ShouldBeDisplayedUnderCurrentInstanceFilter(cInstance as INWN2Instance);
					}

					break;

				case (NWN2_PlaceableState.STATE_OPEN):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 97, false, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LASTKEY);

					if(cInstance is INWN2Instance)
					{
						cNDO.Visible = ShouldBeDisplayedUnderCurrentInstanceFilter(cInstance as INWN2Instance);
					}

					break;

				case (NWN2_PlaceableState.STATE_INVISIBLE):
					cNDO.Visible = false;
					break;

				case (NWN2_PlaceableState.STATE_MAX):
					break;

				default:
					throw new Exception("How is this not in the list!?");	
			}
		}
		
		//****************************************************************************************
		// Auto Animate Helpers
		//****************************************************************************************

		private void AutoAnimateTemplateLastKey(INWN2Template cInstance, NetDisplayObject cNDO)
		{
			// These variants are used when a display object is first built. Unlike the handlers
			// above, the closed pose has no loop flag, and visibility is not recomputed because
			// the caller has already set it.
			if(cInstance is NWN2DoorTemplate)
			{
				AutoAnimateDoorLastKey(cInstance as NWN2DoorTemplate, cNDO);
			}
			else if (cInstance is NWN2PlaceableTemplate)
			{
				AutoAnimatePlacableLastKey(cInstance as NWN2PlaceableTemplate, cNDO);				
			}
		}
		
		private void AutoAnimateDoorLastKey(NWN2DoorTemplate cInstance, NetDisplayObject cNDO)
		{
			// The door frames match AutoAnimateDoor: 0 for closed, 99 for open, 100 for destroyed.
			switch(cInstance.DoorState)
			{
				case (NWN2_DoorState.STATE_CLOSED):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 0, true, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION);
			
					break;
					
				case (NWN2_DoorState.STATE_OPEN):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 99, false, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LASTKEY);
					

					break;
					
				case (NWN2_DoorState.STATE_DESTROYED):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 100, false, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LASTKEY);


					break;
					
				case (NWN2_DoorState.STATE_INVISIBLE):
					cNDO.Visible = false;
					break;
					
				default:
					throw new Exception("How is this not in the list!?");	
			}
		}
		
		private void AutoAnimatePlacableLastKey(NWN2PlaceableTemplate cInstance, NetDisplayObject cNDO)
		{
			// Open uses frame 96 here, while AutoAnimatePlacable uses 97 for the same state.
			switch(cInstance.OpenState)
			{
				case (NWN2_PlaceableState.STATE_CLOSED):
				case (NWN2_PlaceableState.STATE_DESTROYED):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 0, true, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION);

					break;

				case (NWN2_PlaceableState.STATE_OPEN):
					AnimateObjects(new NetDisplayObjectCollection(new object[]{cNDO}), 96, false, NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_SKIP_COLLISION | NWN2_AnimPlaybackFlags.ANIM_PLAYBACK_LASTKEY);

					break;

				case (NWN2_PlaceableState.STATE_INVISIBLE):
					cNDO.Visible = false;
					break;

				case (NWN2_PlaceableState.STATE_MAX):
					break;

				default:
					throw new Exception("How is this not in the list!?");	
			}
		}

		//****************************************************************************************
		// NetDisplayObject Creation
		//****************************************************************************************
		
		/// <summary>
		/// Returns the boundary points for this instance, if appropriate.
		/// </summary>
		/// <param name="cInstance"></param>
		/// <param name="aVertexList"></param>
		private void RetrieveVertexList(INWN2Instance cInstance, out Vector3Collection aVertexList)
		{
			// Only triggers and encounters have geometry. Their points are added one by one into a
			// new collection, and every other instance type throws.
			if(cInstance is NWN2TriggerInstance)
			{
				NWN2TriggerInstance cTrigger = cInstance as NWN2TriggerInstance;
				aVertexList = new Vector3Collection();

				foreach(Vector3 v in cTrigger.Geometry)
				{
					aVertexList.Add(v);
				}
			}
			else if(cInstance is NWN2EncounterInstance)
			{
				NWN2EncounterInstance cEncounter = cInstance as NWN2EncounterInstance;
				aVertexList = new Vector3Collection();

				foreach(Vector3 v in cEncounter.Geometry)
				{
					aVertexList.Add(v);
				}
			}
			else
			{
				aVertexList = null;
				throw new Exception("Instance does not have geometry.");
			}
		}

		private void OnContainerCleared(OEICollectionWithEvents cCollection)
		{
			// For each template in the cleared collection, every display object recorded for it is
			// removed from its own scene and then from Objects.
			foreach (INWN2Template cTemplate in cCollection)
			{
				// The indexer throws if a template has no entry in m_Dependencies.
				List<NetDisplayObject> aNetDisplayObjects = m_Dependencies[cTemplate];

				foreach (NetDisplayObject cNetDisplayObject in aNetDisplayObjects)
				{
					// The scene lock and the manager lock are taken one after the other, never
					// nested.
					lock (cNetDisplayObject.Scene.Objects.SyncRoot)
					{
						cNetDisplayObject.Scene.Objects.Remove(cNetDisplayObject);
					}

					lock (Objects.SyncRoot)
					{
						Objects.Remove(cNetDisplayObject);
					}
				}
			}
		}

		/// <summary>
		/// When an instance is inserted its display object is built with user index 0, and the
		/// recursion then rebuilds the other indices. The area is read from the collection's Tag.
		/// </summary>
		private void OnObjectChanged(OEICollectionWithEvents cSender, int iIndex, object cValue)
		{
			NWN2GameArea cArea = cSender.Tag as NWN2GameArea;
			CreateNDOForInstance(cValue as INWN2Instance, cArea, 0);
		}


		/// <summary>
		/// Creates and configures a NetDisplayObject representing a specific instance.
		/// This object is added to the Scene owned by the given area.
		/// </summary>
		/// <param name="cInstance"></param>
		/// <param name="cArea"></param>
		/// <param name="iUserIndex"></param>
		public NetDisplayObject CreateNDOForInstance(INWN2Instance cInstance, NWN2GameArea cArea, int iUserIndex)
		{
			// The scene is looked up by using the area itself as the tag.
			NetDisplayScene cNDS = Scenes.GetSceneByTag(cArea);
			return CreateNDOForInstance(cInstance, cNDS, iUserIndex);
		}

		public NetDisplayObject CreateNDOForInstance(INWN2Instance cInstance, NetDisplayScene cScene, int iUserIndex)
		{
			NetDisplayObject cNDO = null;

			// The kind of display object depends on the instance type and user index. A light gets
			// a light point at index 0 and a sphere otherwise. A sound gets a model at 0, a sphere
			// at 1 and a sound object at 2 or above. A waypoint gets a model at 0 and a connector
			// otherwise, and every other instance type gets a model.
			if ((cInstance is NWN2TriggerInstance) || (cInstance is NWN2EncounterInstance))
			{
				//
				// Create a polygon and fill in its list of boundary points.
				//
				NetDisplayPolygon cPoly = new NetDisplayPolygon();
				Vector3Collection aVertexList = null;
				RetrieveVertexList(cInstance, out aVertexList);
				cPoly.VertexList = aVertexList;

				NWN2TriggerInstance cTrigger = cInstance as NWN2TriggerInstance;

				// Only a trigger of type WalkmeshCutter affects the walkmesh; encounters never do.
				if (cTrigger != null
				&& cTrigger.TriggerType == TriggerResultType.WalkmeshCutter)
				{
					cPoly.IsAffectingWalkmesh = true;
				}
				else
				{
					cPoly.IsAffectingWalkmesh = false;
				}

				cNDO = cPoly;
			}
			else if (cInstance is NWN2LightInstance)
			{
				if (iUserIndex == 0)
				{
					cNDO = new NetDisplayLightPoint();
				}
				else
				{
					cNDO = new NetDisplaySphere();
				}
			}
			else if (cInstance is NWN2PlacedEffectInstance)
			{
				cNDO = new NetDisplaySEF();
			}
			else if (cInstance is NWN2SoundInstance)
			{
				if (iUserIndex == 0)
				{
					cNDO = new NetDisplayModel();
				}
				else if (iUserIndex == 1)
				{
					cNDO = new NetDisplaySphere();
				}
				else
				{
					cNDO = new NetDisplaySound();
				}
			}
			else if (cInstance is NWN2WaypointInstance)
			{
				if (iUserIndex == 0)
				{
					cNDO = new NetDisplayModel();
				}
				else
				{
					cNDO = new NetDisplayConnector();
				}
			}
			else
			{
				cNDO = new NetDisplayModel();
			}

			// Tag holds the instance, which lets Objects.GetObjectsByTag find every display object
			// for it later.
			cNDO.ID = NextObjectID;
			cNDO.Tag = cInstance;
			cNDO.UserIndex = iUserIndex;

			// An instance that is not situated keeps the display object's default position and
			// orientation.
			INWN2SituatedInstance cInstanceAsSit = cInstance as INWN2SituatedInstance;

			if (cInstanceAsSit != null)
			{
				cNDO.Orientation = cInstanceAsSit.Orientation;
				cNDO.Position = cInstanceAsSit.Position;
			}

			//
			// Add this NetDisplayObject to the scene
			//

			lock (cScene.Objects.SyncRoot)
			{
				// The object goes into its own scene and into the manager-wide Objects, each under
				// that collection's own lock.
				cScene.Objects.Add(cNDO);
			}
			lock (Objects.SyncRoot)
			{
				Objects.Add(cNDO);
			}

			// m_Dependencies maps one instance to every display object made for it, so the list grows with
			// each user index. Removal walks this list to take each object out of its scene and
			// out of Objects.
			if(!m_Dependencies.ContainsKey(cInstance))
			{
				List<NetDisplayObject> aExistingObjects = new List<NetDisplayObject>();

				aExistingObjects.Add(cNDO);

				m_Dependencies.Add(cInstance, aExistingObjects);
			}
			else
			{
				List<NetDisplayObject> aExistingObjects = m_Dependencies[cInstance];

				aExistingObjects.Add(cNDO);
			}

			// A placed-effect object starts hidden inside its effect when the PlacedEffect bit is
			// clear in the instance filter.
			if ((cNDO is NetDisplaySEF) && ((InstanceFilter & NWN2InstanceFilter.PlacedEffect) == 0))
			{
				(cNDO as NetDisplaySEF).SetVisibleOnSEF(false);
			}

			// Lights, sounds and waypoints get several display objects through recursion on
			// iUserIndex: a light gets 0 and 1, a waypoint gets 0 and 1, and a sound gets 0, 1 and
			// 2. Each recursive call registers its own object in m_Dependencies under the same instance.
			if (iUserIndex == 0)
			{
				if (cInstance is NWN2LightInstance || cInstance is NWN2SoundInstance || cInstance is NWN2WaypointInstance)
				{
					this.CreateNDOForInstance(cInstance, cScene, iUserIndex + 1);
				}
			}
			// For a sound the chain runs 0 to 1 to 2: the index-0 call creates index 1, and that
			// call creates index 2. A light or waypoint stops at 1. Each deeper object is fully
			// built before the shallower call goes on to set its own visibility.
			if (iUserIndex == 1)
			{
				if (cInstance is NWN2SoundInstance)
				{
					this.CreateNDOForInstance(cInstance, cScene, iUserIndex + 1);
				}
			}

			// The filter sets visibility first, so a door or placeable in the invisible state is
			// hidden again by the next call.
			cNDO.Visible = ShouldBeDisplayedUnderCurrentInstanceFilter(cInstance);

			//
			// If this is a door or placeable, auto-animate it.
			//
			AutoAnimateTemplateLastKey((INWN2Template)cInstance, cNDO);

			this.LockProperties(cNDO, cInstanceAsSit.HeightLock, cInstanceAsSit.PositionLock, cInstanceAsSit.Stackable);


			//
			// Appearance updating
			//
			UpdateAppearanceForInstance(cInstance);

			return cNDO;
		}

		public NetDisplayObject CreateNDOForEncounterSpawnPoint(NWN2EncounterSpawnPoint cSpawn, NWN2GameArea cArea, int iUserIndex)
		{
			// Without a color argument the flag is drawn in red.
			NetDisplayScene cNDS = Scenes.GetSceneByTag(cArea);
			return CreateNDOForEncounterSpawnPoint(cSpawn, cNDS, iUserIndex, Color.Red);
		}
		
		public NetDisplayObject CreateNDOForEncounterSpawnPoint(NWN2EncounterSpawnPoint cSpawn, NWN2GameArea cArea, int iUserIndex, Color cFlagColor)
		{
			NetDisplayScene cNDS = Scenes.GetSceneByTag(cArea);
			return CreateNDOForEncounterSpawnPoint(cSpawn, cNDS, iUserIndex, cFlagColor);
		}

		public NetDisplayObject CreateNDOForEncounterSpawnPoint(NWN2EncounterSpawnPoint cSpawn, NetDisplayScene cScene, int iUserIndex, Color cFlagColor)
		{
			// A spawn point gets exactly one model, whatever the user index; the index is only
			// stored on the object.
			NetDisplayModel cNDO = null;

			cNDO = new NetDisplayModel();

			cNDO.ID = NextObjectID;
			cNDO.Tag = cSpawn;
			cNDO.UserIndex = iUserIndex;

			INWN2SituatedInstance cInstance = cSpawn as INWN2SituatedInstance;

			if (cInstance != null)
			{
				cNDO.Orientation = cInstance.Orientation;
				cNDO.Position = cInstance.Position;
			}

			if (cScene != null)
			{
				lock (cScene.Objects.SyncRoot)
				{
					cScene.Objects.Add(cNDO);
				}
				// This lock is on the scene's SyncRoot, yet it guards the manager-wide Objects.
				// When cScene is null the object is put in neither collection, but it is still
				// recorded in m_Dependencies.
				lock (cScene.Objects.SyncRoot)
				{
					Objects.Add(cNDO);
				}
			}

			// As in CreateNDOForInstance, objects are appended under the spawn point's key, so
			// removal can find them.
			if(!m_Dependencies.ContainsKey(cSpawn))
			{
				List<NetDisplayObject> aExistingObjects = new List<NetDisplayObject>();

				aExistingObjects.Add(cNDO);

				m_Dependencies.Add(cSpawn, aExistingObjects);
			}
			else
			{
				List<NetDisplayObject> aExistingObjects = m_Dependencies[cSpawn];

				aExistingObjects.Add(cNDO);
			}

			// Both slot arrays are sized to their enum maximums, and only the beard body-piece
			// slot is filled, with "bard2"; the others stay null when Update is called.
			NetDisplaySkeletonSlot[] aSkeletonSlots = new NetDisplaySkeletonSlot[(int)NWN2_GameModelEnums.NWN2_AnimatableSlot.ANIMATABLESLOT_MAX_SLOTS];
			NetDisplayModelSlot[] aModelSlots = new NetDisplayModelSlot[(int)NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_MAX_PIECES];

			aModelSlots[(int)NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_BEARD] = new NetDisplayModelSlot("bard2",  "bard2",  NWN2_GameModelEnums.NWN2_AnimatableSlot.ANIMATABLESLOT_BODY, NWN2_GameModelEnums.ModelPacketType.MODELPACKET_PARTS, NWN2_Attach.ANIM_ATTACH_BODY);

			cNDO.Update(aModelSlots, aSkeletonSlots);

			// Every body-piece slot gets the flag color on all three tint channels, so the whole
			// model takes that color.
			for(int i = 0; i < (int)NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_MAX_PIECES; i++)
			{
				this.AppearanceTint(cNDO, (NWN2_GameModelEnums.NWN2_BodyPieceSlot)i, new OEITintSet(cFlagColor, cFlagColor, cFlagColor));
			}

			return cNDO;

		}

		//****************************************************************************************
		// Tile Model
		//****************************************************************************************
		public void UpdateAppearanceForTile(NWN2GameAreaTileData cInstance, NetDisplayTile cNDM, bool bUpdateMesh, bool bUpdateWalkmesh, bool bSetDirty)
		{
			// Both flags start true. A CanBeMouseOvered value of "****" turns off picking by
			// manipulators, and "1111" turns off mouse-over; any other value leaves both on.
			bool canBeMouseOvered = true;
			bool canBePickedByManips = true;

			// The column is read at the row of the tile's Appearance; the same row is also passed
			// to AppearanceTile below.
			TwoDAFile c2da = TwoDAManager.Instance.Get("tileset");
			TwoDAColumn cCanBeOvered =  c2da.Columns["CanBeMouseOvered"];


			if(cCanBeOvered[cInstance.Appearance.Row] == "****")
			{
				canBePickedByManips = false;
			}
			else if(cCanBeOvered[cInstance.Appearance.Row] == "1111")
			{
				canBeMouseOvered = false;
			}

			if(!cInstance.MetaTile)
			{
				// The floor, ceiling and wall textures become tileset references into columns
				// textureA, textureB and textureC at their own rows, and are passed as strings.
				TwoDAReference cFloorReference       = new TwoDAReference("tileset","textureA",false,cInstance.FloorTexture.Row);
				TwoDAReference cCeilingReference     = new TwoDAReference("tileset","textureB",false,cInstance.CeilingTexture.Row);
				TwoDAReference cWallReference        = new TwoDAReference("tileset","textureC",false,cInstance.WallTexture.Row);

				this.AppearanceTile(cNDM,cInstance.TileModelName,(int)cInstance.Orientation, cInstance.MetaTile,cInstance.TileXPosition,cInstance.TileYPosition
					,cInstance.TileWidth,cInstance.TileHeight,bUpdateMesh,bUpdateWalkmesh, canBeMouseOvered, canBePickedByManips,bSetDirty,
					cFloorReference.ToString(),cCeilingReference.ToString(),cWallReference.ToString(), cInstance.Appearance.Row);
			}
			else
			{
				// The meta-tile branch builds the same references and makes the same call, passing
				// MetaTile as true.
				TwoDAReference cFloorReference               = new TwoDAReference("tileset","textureA",false,cInstance.FloorTexture.Row);
				TwoDAReference cCeilingReference             = new TwoDAReference("tileset","textureB",false,cInstance.CeilingTexture.Row);
				TwoDAReference cWallReference                = new TwoDAReference("tileset","textureC",false,cInstance.WallTexture.Row);

				this.AppearanceTile(cNDM,cInstance.TileModelName,(int)cInstance.Orientation,cInstance.MetaTile,cInstance.TileXPosition,cInstance.TileYPosition
					,cInstance.TileWidth,cInstance.TileHeight,bUpdateMesh,bUpdateWalkmesh, canBeMouseOvered, canBePickedByManips, bSetDirty,
					cFloorReference.ToString(),cCeilingReference.ToString(),cWallReference.ToString(), cInstance.Appearance.Row);
			}

			// Tint and UV scroll are applied after AppearanceTile, and only to the floor and wall
			// slots; the ceiling gets neither here.
			this.AppearanceTint(cNDM,NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_TILEFLOOR,cInstance.TintFloor);
			this.AppearanceTint(cNDM,NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_TILEWALL, cInstance.TintWall);
			this.AppearanceUV(cNDM,NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_TILEFLOOR, cInstance.UVScrollFloor);
			this.AppearanceUV(cNDM,NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_TILEWALL, cInstance.UVScrollWall);
		}


	}
}

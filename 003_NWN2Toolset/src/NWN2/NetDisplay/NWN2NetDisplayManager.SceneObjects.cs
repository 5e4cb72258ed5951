/*
 * Keeps the display's scene objects matched to the toolset's area data: tiles, their hook points,
 * placed instances and their visibility. A tile's display object is registered in its scene, in
 * the manager's Objects and in m_Dependencies, which maps each data object to its display objects.
 * HandleTilePlaced then adds hook point models for the tile, stored in m_Areas under the tile
 * mesh's ID. RemoveObject and OnObjectRemoved undo these links in turn. Calls that need the
 * display's answer are wrapped in BeginSynchronizedOperation/EndSynchronizedOperation and wait for
 * the reply with the matching sequence number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using OEIShared.NetDisplay;
using OEIShared.Utils;

using NWN2Toolset;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;

using NWN2Toolset.NWN2.Groups;

using NWN2_GameModelEnums;
using ManagedElectron;

using Microsoft.DirectX;

namespace NWN2Toolset.NWN2.NetDisplay
{
	public partial class NWN2NetDisplayManager : SynchronousNetDisplayManager, IDisposable
	{
		#region ShowHookPoints

		/// <summary>
		/// The setter toggles every hook point model kept in m_Areas and saves the choice in the
		/// preferences; the getter reads only the preference, not the objects.
		/// </summary>
		public bool ShowHookPoints
		{
			set
			{
				// Loop through all our objects
				foreach (NetDisplayObjectCollection cHookPoints in m_Areas.Values)
				{
					foreach (NetDisplayObject cNDO in cHookPoints)
					{
						cNDO.Visible = value;
					}
				}

				NWN2ToolsetPreferences.Instance.Graphics.ShowHookPoints = value;
			}
			get
			{
				return NWN2ToolsetPreferences.Instance.Graphics.ShowHookPoints;
			}
		}
		
		#endregion
		
		#region ShowLightSpheres

		/// <summary>
		/// Only objects that are NetDisplaySphere and also tagged with an NWN2LightInstance are
		/// toggled; every other sphere or object is left alone.
		/// </summary>
		public bool ShowLightSpheres
		{
			set
			{
				// Loop through all our objects
				foreach (NetDisplayObject cLightSphere in Objects)
				{
					if (!(cLightSphere is NetDisplaySphere))
						continue;
					else if (!(cLightSphere.Tag is NWN2LightInstance))
						continue;

					cLightSphere.Visible = value;
				}

				NWN2ToolsetPreferences.Instance.Graphics.ShowLightSpheres = value;
			}
			get
			{
				return NWN2ToolsetPreferences.Instance.Graphics.ShowLightSpheres;
			}
		}

		#endregion

		#region Constructor & Singleton

		/// <summary>
		/// Case-insensitive test on the name's ending alone, e.g. "Area.WOK" becomes "area.wok" and
		/// matches "wok"; there is no check for a dot before the suffix.
		/// </summary>
		public static bool IsCollisionMesh(string sPacketName)
		{
			string sName = sPacketName.ToLower();
			if (sName.EndsWith("wok") || sName.EndsWith("pth"))
				return true;
			return false;
		}

		/// <summary>
		/// Needs the tile's display object to exist already, since hook points take its scene;
		/// without it nothing is created. Each hook point becomes a half-scale model rotated and
		/// moved with the tile.
		/// </summary>
		public void HandleTilePlaced(NWN2GameAreaTileData cInstance)
		{
			if (cInstance == null)
				return;

			NetDisplayObject cMesh = Objects.GetObjectByTag(cInstance);
			if (cMesh == null)
				return;

			NetDisplayObjectCollection cHookPoints = new NetDisplayObjectCollection();


			for (int i = 0; i < cInstance.HookPoints.Count; ++i)
			{
				// Only model slot 0 is filled below; the remaining slots and all skeleton slots
				// stay null when handed to Update.
				NetDisplaySkeletonSlot[] cSkeletonSlots = new NetDisplaySkeletonSlot[4];
				NetDisplayModelSlot[] cModelSlots = new NetDisplayModelSlot[39];
				cModelSlots[0] = new NetDisplayModelSlot("hookpoint", "hookpoint", NWN2_AnimatableSlot.KAS_NULL, (ModelPacketType)((int)ModelPacketType.Normal | (int)ModelPacketType.KotorPath), NWN2_Attach.Class); // good grief, that's awkward
				NetDisplayModel cHookPoint = new NetDisplayModel();
				OEIShared.OEIMath.RHMatrix vOff = new OEIShared.OEIMath.RHMatrix();
				vOff = OEIShared.OEIMath.RHMatrix.Identity;
				// The orientation's integer value counts quarter turns, e.g. a value of 1 gives
				// π/2 (90°) and 2 gives π (180°).
				vOff.RotateZ((int)cInstance.Orientation * ((float)Math.PI / 2.0f)); // rotate the points around the Z by multiples of 90 degrees
				// Rotate the position around the Z axis, and then offset it by the position of the tile.
				cHookPoint.Position = vOff.TransformCoordinate(cInstance.HookPoints[i].Position);
				// The local hook point offset is rotated first and then shifted to the tile's
				// position, so it turns about the tile's own origin.
				cHookPoint.Position += cInstance.Position;

				// the hookpoint orientation isn't rotated around, so we need to do that.  
				// rotate the quaternion given original model orientation
				if (cInstance.Orientation == TileOrientation.Normal)
					cHookPoint.Orientation = cInstance.HookPoints[i].Orientation;
				else
				{
					// For a turned tile, a quaternion for the same quarter turns is multiplied
					// onto the hook point's orientation; the assignment two lines down is replaced
					// by the final product.
					OEIShared.OEIMath.RHQuaternion vNewOri = new OEIShared.OEIMath.RHQuaternion();
					vNewOri.RotateZ((int)cInstance.Orientation * ((float)Math.PI / 2.0f));
					cHookPoint.Orientation = cInstance.HookPoints[i].Orientation; // as received from the mod position
					OEIShared.OEIMath.RHQuaternion cFinalOri = cInstance.HookPoints[i].Orientation;
					cFinalOri.Multiply(vNewOri);
					cHookPoint.Orientation = cFinalOri;
				}
				cHookPoint.Scale = new Vector3(0.5f, 0.5f, 0.5f);


				// Each hook point takes a fresh ID, and its display name is built from that ID.
				cHookPoint.ID = NetDisplayManager.Instance.NextObjectID;
				cHookPoint.DisplayName = "hp" + cHookPoint.ID;
				cHookPoint.Scene = cMesh.Scene; // we set this otherwise we get null references because we're just adding it to an array

				cHookPoint.AffectsWalkmesh = false;
				cHookPoint.Selectable = false;
				cHookPoints.Add(cHookPoint);

				// Registered in the scene, on the display through AddObject, and in Objects before
				// Update, so the model update works on an object the display already has.
				cHookPoint.Scene.Objects.Add(cHookPoint);
				AddObject(cMesh.Scene, cHookPoint);
				Objects.Add(cHookPoint);

				cHookPoint.Update(cModelSlots, cSkeletonSlots);

				// Visibility follows the stored preference, so new hook points match the current
				// ShowHookPoints setting.
				cHookPoint.Visible = NWN2ToolsetPreferences.Instance.Graphics.ShowHookPoints;
			}

			// Stored only when this mesh has no entry yet and at least one hook point was made; an
			// empty collection is never stored.
			if (!m_Areas.ContainsKey(cMesh.ID) && cHookPoints.Count > 0)
			{
				m_Areas.Add(cMesh.ID, cHookPoints);
			}
		}

		/// <summary>
		/// Collection event handler: the area comes from the sender's Tag, and the tile is built
		/// with no walkmesh, no dirty flag and user index 0.
		/// </summary>
		private void


		OnTileChanged(OEIShared.Utils.OEICollectionWithEvents oSender, int index, object item)
		{
			NWN2GameArea cArea = oSender.Tag as NWN2GameArea;
			CreateNDOForTile(item as NWN2GameAreaTileData, cArea, false, false, 0);
		}

		/// <summary>
		/// Finds the scene tagged with the area and hands off to the scene overload.
		/// </summary>
		public NetDisplayObject CreateNDOForTile(NWN2GameAreaTileData cInstance, NWN2GameArea cArea, bool bHasWalkmesh, bool bSetDirty, int iUserIndex)
		{
			NetDisplayScene cScene = Scenes.GetSceneByTag(cArea);
			return CreateNDOForTile(cInstance, cScene, bHasWalkmesh, bSetDirty, iUserIndex);
		}

		/// <summary>
		/// Builds the tile object, adds it to the scene and to Objects under their locks, records
		/// it in m_Dependencies, and then builds its appearance with the mesh update forced on.
		/// </summary>
		public NetDisplayTile CreateNDOForTile(NWN2GameAreaTileData cInstance, NetDisplayScene cScene, bool bHasWalkmesh, bool bSetDirty, int iUserIndex)
		{
			NetDisplayTile cTile = new NetDisplayTile();
			cTile.ID = NextObjectID;
			cTile.Tag = cInstance;
			cTile.UserIndex = iUserIndex;

			cTile.Position = cInstance.Position;


			lock (cScene.Objects.SyncRoot)
				cScene.Objects.Add(cTile);

			lock (Objects.SyncRoot)
				Objects.Add(cTile);

			// One data object can have several display objects, so each new one is added to the
			// list stored for that data object.
			if (!m_Dependencies.ContainsKey(cInstance))
			{
				List<NetDisplayObject> cList = new List<NetDisplayObject>();
				cList.Add(cTile);
				m_Dependencies.Add(cInstance, cList);
			}
			else
			{
				List<NetDisplayObject> cList = m_Dependencies[cInstance];
				cList.Add(cTile);
			}

			UpdateAppearanceForTile(cInstance, cTile, true, bHasWalkmesh, bSetDirty);

			return cTile;
		}

		/// <summary>
		/// Every display object tagged with the moved tile is sent to the tile's new position
		/// through MoveObjects, and only then is its local Position set to match.
		/// </summary>
		void HandleAreaPositionChange(object sender, OEIShared.OEIMath.PositionChangedEventArgs e)
		{
			NWN2GameAreaTileData cInstance = sender as NWN2GameAreaTileData;

			NetDisplayObjectCollection cObjs = Objects.GetObjectsByTag(cInstance);
			if (cObjs.Count > 0)
			{
				MoveObjects(cObjs, ChangeType.ChangeTypePosition, false, cInstance.Position);
				foreach (NetDisplayObject cObj in cObjs)
					cObj.Position = cInstance.Position;
			}
		}

		/// <summary>
		/// The walkmesh flag is passed both as the walkmesh update and as the dirty flag; display
		/// objects with this tag that are not tiles are skipped.
		/// </summary>
		public void HandleTileAppearanceChange(NWN2GameAreaTileData cTile, bool bUpdateMesh, bool bUpdateWalkmesh)
		{
			NetDisplayObjectCollection ndoCollection = Objects.GetObjectsByTag(cTile);
			foreach (NetDisplayObject ndo in ndoCollection)
			{
				NetDisplayTile tile = ndo as NetDisplayTile;
				if (tile != null)
					UpdateAppearanceForTile(cTile, tile, bUpdateMesh, bUpdateWalkmesh, bUpdateWalkmesh);
			}
		}

		#endregion
		
		#region Remove Objects

		//To prevent things such as doors being deleted while the enclosed objects aren't (and remain selectable)
		public void RemoveAttachedObjects(NetDisplayObject cObject)
		{
			// Matches are gathered under the lock and removed afterwards, because RemoveObject
			// changes Objects and takes the same lock. Since RemoveObject calls back here, chains
			// of hooked objects are removed down the chain.
			if (cObject != null)
			{
				List<NetDisplayObject> vRemove = new List<NetDisplayObject>();

				lock (Objects.SyncRoot)
				{
					foreach (NetDisplayObject cObj in Objects)
					{
						if (cObj.HookedToID == cObject.ID) // if attached to our object...
							vRemove.Add(cObj); // ...mark for removal
					}
				}

				foreach (NetDisplayObject cRemove in vRemove)
					RemoveObject(cRemove);

				vRemove.Clear();
			}
		}

		/// <summary>
		/// Order of teardown: the base removal, then tracked hook points, wings, hooked objects,
		/// scene membership, the manager list, SEF data and finally the dependency entry. The base
		/// result is returned unchanged.
		/// </summary>
		public override int RemoveObject(NetDisplayObject cObject)
		{
			int iRet = base.RemoveObject(cObject);

			// m_Areas is keyed by the tile mesh's ID, so removing a tile also removes the hook
			// points made for it.
			if (m_Areas.ContainsKey(cObject.ID))
			{
				RemoveObjects(m_Areas[cObject.ID]);
				m_Areas.Remove(cObject.ID);
			}

			// A creature with tracked wings has them removed first, before its tag links are
			// cleared below.
			if (m_TemplatesMap.ContainsKey(cObject.ID))
				RemoveWingsAppearance(cObject.Tag as NWN2CreatureInstance, cObject as NetDisplayModel);

			RemoveAttachedObjects(cObject);

			NetDisplayObject ndo;
			if (cObject.Scene != null)
			{
				lock (cObject.Scene.Objects.SyncRoot)
				{
					ndo = cObject.Scene.Objects.Remove(cObject);
					// A null result means the object was not in its scene's list, and the user is
					// told with a localized message.
					if (ndo == null)
						System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "MSG_CANNOT_REMOVE_FROM_SCENE"));
				}
			}

			lock (Objects.SyncRoot)
			{
				ndo = Objects.Remove(cObject);

				if (ndo == null)
					System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "MSG_CANNOT_REMOVE_FROM_SCENE"));
			}

			// if we've removed a gameobject sef, we need to clean it out of the SEF library so that the memory isn't still in use
			// if it's in use, it doesn't really matter so long as we don't un-load the library
			if (cObject is NetDisplaySEF)
				(cObject as NetDisplaySEF).RemoveSEF();

			// Only the object is taken out of the dependency list; the key stays even if the list
			// ends up empty.
			if (cObject.Tag != null)
			{
				if (m_Dependencies.ContainsKey(cObject.Tag))
				{
					List<NetDisplayObject> ndoList = m_Dependencies[cObject.Tag];
					ndoList.Remove(cObject);
				}
			}
			return iRet;
		}

		/// <summary>
		/// After the base batch removal, each object also goes through RemoveObject, which calls
		/// the base single removal for it again.
		/// </summary>
		public override int RemoveObjects(NetDisplayObjectCollection cObjects)
		{
			int iRet = base.RemoveObjects(cObjects);

			foreach (NetDisplayObject cObject in cObjects)
				RemoveObject(cObject);

			return iRet;
		}

		
		/// <summary>
		/// Runs when a data item leaves its collection, taking out every display object recorded
		/// for it. Objects with no scene stay in the list and are dropped together with the key at
		/// the end.
		/// </summary>
		void OnObjectRemoved(OEIShared.Utils.OEICollectionWithEvents oSender, int index, object item)
		{
			// The index is advanced only when an entry is skipped; each removed entry is taken
			// out of this same list so the loop moves on. The key must already be present or the
			// lookup throws.
			List<NetDisplayObject> ndoList = m_Dependencies[item];
			int i = 0;
			while (ndoList.Count > i)
			{
				NetDisplayObject ndo = ndoList[i];

				if (ndo != null && ndo.Scene != null)
				{
					lock (ndo.Scene.Objects.SyncRoot)
						ndo.Scene.Objects.Remove(ndo);

					lock (Objects.SyncRoot)
						Objects.Remove(ndo);

					ndoList.RemoveAt(i);

					// if we've removed a gameobject sef, we need to clean it out of the SEF library so that the memory isn't still in use
					// if it's in use, it doesn't really matter so long as we don't un-load the library
					if (ndo is NetDisplaySEF)
						(ndo as NetDisplaySEF).RemoveSEF();
				}
				else
				{
					i++;
				}
			}

			m_Dependencies.Remove(item);
		}
		#endregion

		#region Visibility
		/// <summary>
		/// True once a second window showing this area's scene is found; the loop stops at that
		/// point.
		/// </summary>
		bool SceneIsDoubled(NWN2GameArea cArea)
		{
			int iInstances = 0;
			foreach (NetDisplayWindow cWindow in Windows)
			{
				if (cWindow.Scene.Tag == cArea)
					iInstances++;

				if (iInstances > 1)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The two arrays are parallel, matching a filter bit to an instance type by index.
		/// PlacedEffectHelper and PlacedEffect both map to NWN2PlacedEffectInstance.
		/// </summary>
		void SetInstanceFilter(NWN2InstanceFilter iFilter)
		{
			ArrayList vTypes = new ArrayList();
			ArrayList vTargets = new ArrayList();
			NWN2InstanceFilter[] vInstanceFilters = { 
						NWN2InstanceFilter.Creature,
						NWN2InstanceFilter.Door,
						NWN2InstanceFilter.Encounter,
						NWN2InstanceFilter.Item,
						NWN2InstanceFilter.Placeable,
						NWN2InstanceFilter.Sound,
						NWN2InstanceFilter.StaticCamera,
						NWN2InstanceFilter.Store,
						NWN2InstanceFilter.Trigger,
						NWN2InstanceFilter.Waypoint,
						NWN2InstanceFilter.Environment,
						NWN2InstanceFilter.Tree,
						NWN2InstanceFilter.Light,
                                                NWN2InstanceFilter.PlacedEffectHelper,
						NWN2InstanceFilter.PlacedEffect
			};
			Type[] vFilterTypes = { 
						typeof(NWN2CreatureInstance),
						typeof(NWN2DoorInstance),
						typeof(NWN2EncounterInstance),
						typeof(NWN2ItemInstance),
						typeof(NWN2PlaceableInstance),
						typeof(NWN2SoundInstance),
						typeof(NWN2StaticCameraInstance),
						typeof(NWN2StoreInstance),
						typeof(NWN2TriggerInstance),
						typeof(NWN2WaypointInstance),
						typeof(NWN2EnvironmentInstance),
						typeof(NWN2TreeInstance),
						typeof(NWN2LightInstance),
						typeof(NWN2PlacedEffectInstance),
                                                typeof(NWN2PlacedEffectInstance)
			};

			//We collect changes into several vectors to make the actual changes when we iterate only once over the scene

			//First, we collect a list of which vectors need to be changed, as well as the target change
			for (int i = 0; i < vInstanceFilters.Length; i++)
			{
				// Only bits that differ from the current filter are collected, e.g. going from
				// Creature|Door to Creature records the door type with target false.
				if ((iFilter & vInstanceFilters[i]) != (InstanceFilter & vInstanceFilters[i]))
				{
					vTypes.Add(vFilterTypes[i]);
					vTargets.Add((iFilter & vInstanceFilters[i]) != 0 ? true : false);
				}
			}

			//Then, we iterate over the scene and make the changes if any
			foreach (NetDisplayObject cObject in Objects)
			{
				// The first collected type the instance matches wins; the break stops later
				// entries, such as the second placed effect type, from overriding it.
				if (cObject.Tag is INWN2Instance)
				{
					INWN2Instance cInstance = cObject.Tag as INWN2Instance;
					if (cInstance != null)
					{
						for (int i = 0; i < vTypes.Count; i++)
						{
							Type cType = (Type)vTypes[i];
							if (cType.IsInstanceOfType(cInstance))
							{
								// For placed effects, the object's own visibility follows the
								// helper bit and the effect content follows the PlacedEffect bit,
								// both read straight from the new filter.
								if (cObject.GetDisplayType() == NetDisplayType.Sef)
								{
									//The sef here does not provide visibility information, however the needed visibility information was retreived in the vector, so we set that directly for sefs only
									cObject.Visible = (iFilter & NWN2InstanceFilter.PlacedEffectHelper) != 0 ? true : false;
									NetDisplaySEF cSef = cObject as NetDisplaySEF;
									cSef.SetVisibleOnSEF((iFilter & NWN2InstanceFilter.PlacedEffect) != 0 ? true : false);
								}
								else
								{
									cObject.Visible = (bool)vTargets[i];
								}
								break;
							}
						}
					}
				}
			}

			// The new filter is saved only after the pass over the objects.
			NWN2ToolsetPreferences.Instance.Graphics.InstanceFilter = iFilter;
		}

		/// <summary>
		/// True when any enabled filter bit's type matches the instance; placed effects depend on
		/// the helper bit here, and unlisted types give false.
		/// </summary>
		bool ShouldBeDisplayedUnderCurrentInstanceFilter(NWN2Toolset.NWN2.Data.Instances.INWN2Instance cInstance)
		{
			//Add new kinds of objects here
			NWN2InstanceFilter[] vFilters = { 
                                                NWN2InstanceFilter.Creature, 
                                                NWN2InstanceFilter.Door, 
                                                NWN2InstanceFilter.Encounter, 
                                                NWN2InstanceFilter.Item, 
                                                NWN2InstanceFilter.Placeable, 
                                                NWN2InstanceFilter.Sound,
                                                NWN2InstanceFilter.StaticCamera,
                                                NWN2InstanceFilter.Store,	
                                                NWN2InstanceFilter.Trigger,        
                                                NWN2InstanceFilter.Waypoint,
                                                NWN2InstanceFilter.Environment,
                                                NWN2InstanceFilter.Tree,
                                                NWN2InstanceFilter.Light,
                                                NWN2InstanceFilter.PlacedEffectHelper //PlacedEffectInstances are non-drawable NDO's
			};
			Type[] vInstanceTypes = { 
                typeof(NWN2CreatureInstance), 
                typeof(NWN2DoorInstance), 
                typeof(NWN2EncounterInstance), 
                typeof(NWN2ItemInstance), 
                typeof(NWN2PlaceableInstance), 
				typeof(NWN2SoundInstance),
				typeof(NWN2StaticCameraInstance),
				typeof(NWN2StoreInstance),
				typeof(NWN2TriggerInstance),
				typeof(NWN2WaypointInstance),
				typeof(NWN2EnvironmentInstance),
				typeof(NWN2TreeInstance),
				typeof(NWN2LightInstance),
				typeof(NWN2PlacedEffectInstance)
			};

			for (int i = 0; i < vFilters.Length; i++)
			{
				if ((InstanceFilter & vFilters[i]) != 0 && vInstanceTypes[i].IsInstanceOfType(cInstance))
					return true;
			}
			return false;
		}
		#endregion
	
		#region Overrides
		/// <summary>
		/// A grouped situated instance rotates about its group's position; any other object rotates
		/// about its own position.
		/// </summary>
		public override Vector3 GetGroupRotationPoint(NetDisplayObject cObject)
		{
			if (cObject.Tag is INWN2SituatedInstance)
			{
				NWN2Group cGroup = (cObject.Tag as INWN2SituatedInstance).Group;
				if (cGroup != null)
				{
					return cGroup.Position;
				}
			}
			return cObject.Position;
		}

		/// <summary>
		/// Ungrouped objects and tags that are not situated instances get a zero offset.
		/// </summary>
		public override Vector3 GetGroupObjectOffset(NetDisplayObject cObject)
		{
			if (cObject.Tag is INWN2SituatedInstance)
			{
				NWN2Group cGroup = (cObject.Tag as INWN2SituatedInstance).Group;
				if (cGroup != null)
				{
					return cGroup.GetObjectGroupOffset(cObject.Tag as NWN2Toolset.NWN2.Data.Instances.INWN2Instance);
				}
			}
			return new Vector3(0, 0, 0);
		}

		/// <summary>
		/// Only a situated instance with PositionLock set refuses dragging; every other tag,
		/// including none, allows it.
		/// </summary>
		public override bool ShouldObjectBeDraggable(NetDisplayObject cObject)
		{
			INWN2SituatedInstance cSituated = cObject.Tag as INWN2SituatedInstance;
			if (cSituated != null && cSituated.PositionLock)
				return false;
			return true;
		}

		/// <summary>
		/// The object's own Selectable flag is checked first; objects not tagged with an instance
		/// are then selectable, and instances are checked against m_InstanceFilter.
		/// </summary>
		public override bool ShouldObjectBeSelectable(NetDisplayObject cObject)
		{
			if (!cObject.Selectable)
				return false;

			return (!(cObject.Tag is INWN2Instance) ? true : ShouldBeDraggableUnderLock((INWN2Instance)cObject.Tag));
		}

		/// <summary>
		/// Collects the display objects of the other group members, leaving out the object's own
		/// tag and any display object with a non-zero user index.
		/// </summary>
		public override NetDisplayObjectCollection GetObjectsInGroup(NetDisplayObject cObject)
		{
			// all validity checks are done in the if statement
			NetDisplayObjectCollection cGroup = new NetDisplayObjectCollection();
			if (cObject.Tag is INWN2SituatedInstance)
			{
				NWN2Group cNWN2Group = (cObject.Tag as INWN2SituatedInstance).Group;
				if (null != cNWN2Group)
				{
					foreach (NWN2Toolset.NWN2.Data.Instances.INWN2Instance cNWN2ObjectTag in cNWN2Group.GroupCollection)
					{
						if (cNWN2ObjectTag == cObject.Tag) continue; // second checking pass

						NetDisplayObjectCollection cAlike = Objects.GetObjectsByTag(cNWN2ObjectTag);
						foreach (NetDisplayObject cObj in cAlike)
						{
							if (cObj.UserIndex == 0)
							{
								cGroup.Add(cObj);
							}
						}
					}
				}
			}
			return cGroup;
		}
		#endregion

		#region SetFilter
		/// <summary>
		/// Sets only m_InstanceFilter, which is used by ShouldBeDraggableUnderLock, not the filter
		/// saved in the preferences.
		/// </summary>
		void SetFilter(NWN2InstanceFilter iFilter)
		{
			m_InstanceFilter = iFilter;
		}
		#endregion

		/// <summary>
		/// The All filter allows everything at once; otherwise the type must match an enabled bit,
		/// and here placed effects depend on the PlacedEffect bit rather than the helper bit.
		/// </summary>
		bool ShouldBeDraggableUnderLock(NWN2Toolset.NWN2.Data.Instances.INWN2Instance cInstance)
		{
			if (m_InstanceFilter == NWN2InstanceFilter.All)
				return true;

			//Add new kinds of objects here
			NWN2InstanceFilter[] vFilters = { 
                NWN2InstanceFilter.Creature, 
                NWN2InstanceFilter.Door, 
                NWN2InstanceFilter.Encounter, 
                NWN2InstanceFilter.Item, 
                NWN2InstanceFilter.Placeable, 
				NWN2InstanceFilter.Sound,
				NWN2InstanceFilter.StaticCamera,
				NWN2InstanceFilter.Store,	
				NWN2InstanceFilter.Trigger,        
				NWN2InstanceFilter.Waypoint,
				NWN2InstanceFilter.Environment,
				NWN2InstanceFilter.Tree,
				NWN2InstanceFilter.Light,
				NWN2InstanceFilter.PlacedEffect
			};
			Type[] vInstanceTypes = { 
                typeof(NWN2CreatureInstance), 
                typeof(NWN2DoorInstance), 
                typeof(NWN2EncounterInstance), 
                typeof(NWN2ItemInstance), 
                typeof(NWN2PlaceableInstance), 
				typeof(NWN2SoundInstance),
				typeof(NWN2StaticCameraInstance),
				typeof(NWN2StoreInstance),
				typeof(NWN2TriggerInstance),
				typeof(NWN2WaypointInstance),
				typeof(NWN2EnvironmentInstance),
				typeof(NWN2TreeInstance),
				typeof(NWN2LightInstance),
				typeof(NWN2PlacedEffectInstance)
			};

			for (int i = 0; i < vFilters.Length; i++)
			{
				if ((m_InstanceFilter & vFilters[i]) != 0 && vInstanceTypes[i].IsInstanceOfType(cInstance))
					return true;
			}
			return false;
		}

        #region Spawn Terrain

		/// <summary>
		/// Sends the area's tile size with a fixed 10 and a flag that is true when the area has no
		/// terrain, then blocks for the matching reply; the reply is not read.
		/// </summary>
		public void UpdateTerrainSize(NWN2GameArea cArea, NetDisplayScene cScene)
		{
			byte[] cResponse = null;
			BeginSynchronizedOperation();

			Size cTileSize = cArea.Size;

			int iSeq = TerrainParameters(cScene, cTileSize.Width, cTileSize.Height, 10, !cArea.HasTerrain, cArea.Name);

			WaitForMessageSynchronous(NetDisplayMessageType.UpdateTerrainParameters, out cResponse, iSeq);
			EndSynchronizedOperation();
		}

		/// <summary>
		/// Blocks for the display's test result and reads the first Int32 of the reply; only a
		/// value of 1 gives true.
		/// </summary>
		public bool IsValidWalkWalkmeshLocation(NetDisplayObject cNDO)
		{
			byte[] cResponse = null;

			BeginSynchronizedOperation();

			int iSeq = TestIsValidWalkmeshLocation(cNDO);

			WaitForMessageSynchronous(NetDisplayMessageType.TestPoint, out cResponse, iSeq);
			EndSynchronizedOperation();

			System.IO.BinaryReader cReader = new System.IO.BinaryReader(new System.IO.MemoryStream(cResponse));
			int iValid = cReader.ReadInt32();

			return iValid == 1;
		}

		/// <summary>
		/// Same request as the area overload, but with the flag false and a name taken from a new
		/// GUID in Base64.
		/// </summary>
		public void UpdateTerrainSize(NetDisplayScene cScene, Size cSize)
		{
			byte[] cResponse = null;
			BeginSynchronizedOperation();

			Size cTileSize = cSize;
			
			int iSeq = TerrainParameters(cScene, cTileSize.Width, cTileSize.Height, 10, false, Convert.ToBase64String(Guid.NewGuid().ToByteArray()));

			WaitForMessageSynchronous(NetDisplayMessageType.UpdateTerrainParameters, out cResponse, iSeq);
			EndSynchronizedOperation();
		}

        #endregion
	
		#region Messages

		/// <summary>
		/// Synchronizes the positions of the NDO's (and the vertices of polygons) with the positions
		/// received in a message.
		/// </summary>
		public void HandlePositionSynchronization(byte[] cMessage, ref bool bCancel)
		{
			// A cancelled chain of handlers leaves the message unread.
			if (bCancel)
				return;

			System.IO.BinaryReader cReader = new System.IO.BinaryReader(new System.IO.MemoryStream(cMessage));
			// Layout: an object count, then for each object its ID, a payload size and the
			// payload; unknown IDs have their payload skipped so reading stays aligned.
			int iObjects = cReader.ReadInt32();
			for (int i = 0; i < iObjects; ++i)
			{
				int iObjectID = cReader.ReadInt32();
				NetDisplayObject cObject = Objects.GetObjectByID(iObjectID);
				int iPayloadSize = cReader.ReadInt32();

				if (cObject == null)
				{
					cReader.ReadBytes(iPayloadSize);
					continue;
				}

				// The payload starts with the position as three floats, 12 bytes in all.
				float fX = cReader.ReadSingle();
				float fY = cReader.ReadSingle();
				float fZ = cReader.ReadSingle();

				cObject.SyncPosition(new Vector3(fX, fY, fZ));

				// Vertex count is read before the list is cleared. Vertices arrive as absolute
				// points and are stored relative to the new position, e.g. a vertex at (12, 5, 0)
				// with position (10, 5, 0) becomes (2, 0, 0).
				if (cObject is NetDisplayPolygon)
				{
					NetDisplayPolygon cPolygon = cObject as NetDisplayPolygon;
					int iVertexCount = cPolygon.VertexCount;
					cPolygon.VertexList.Clear();
					for (int j = 0; j < iVertexCount; j++)
					{
						float fVertX = cReader.ReadSingle() - fX;
						float fVertY = cReader.ReadSingle() - fY;
						float fVertZ = cReader.ReadSingle() - fZ;
						cPolygon.VertexList.Add(new Vector3(fVertX, fVertY, fVertZ));
					}
				}
				else
				{
					// skip the unused bits
					if (iPayloadSize > 12)
						cReader.ReadBytes(iPayloadSize - 12);
				}

				// Only the primary copy (user index 0) passes its new position on to the objects
				// that share its tag.
				if (cObject.UserIndex == 0)
					RefreshAlikeObjects(cObject);
			} // for i objects
		}
		#endregion
	}
}

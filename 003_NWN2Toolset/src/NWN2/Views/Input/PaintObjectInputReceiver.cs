/*
 * Lets the user paint objects into an area's render panel: a list of ghost objects, optionally
 * with matching blueprints, follows the cursor, and a plain left click creates real instances in
 * the active area. On mouse move, each ghost runs a synchronous terrain pick, or a hook-point
 * search if it is hookable. The reply is decoded and every ghost is shifted by the X/Y distance
 * from the ghosts' running center to the hit point. Mouse down picks again and pastes, either from
 * blueprints, from serialization clones, or, for a group, from clones of its members placed around
 * the hit point. Assigning MouseGhostObjects removes the old ghost display objects and clears the
 * blueprints, so blueprints must be assigned after the objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using OEIShared.UI.Input;
using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Data;
using System.IO;
using Microsoft.DirectX;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Groups;


namespace NWN2Toolset.NWN2.Views.Input
{
	public class PaintObjectInputReceiver : IElectronPanelInputReceiver
	{
		object m_Tag;
		ElectronPanel m_RenderPanel;

		/// <summary>
		/// Ghosts that follow the cursor. When a group is ghosted, index 0 holds the group and
		/// clones of its members are appended after it.
		/// </summary>
		List<INWN2Object> m_GhostObjects = new List<INWN2Object>();
		/// <summary>
		/// Blueprints matched by index to the non-group ghosts. Paste uses them only when this list
		/// and the ghost list have the same count.
		/// </summary>
		List<INWN2Blueprint> m_GhostBlueprints = new List<INWN2Blueprint>();

		/// <summary>
		/// Running X/Y center of the ghosts; each move adds the latest delta to it.
		/// </summary>
		Vector3 m_OriginalGhostPositionForGroup = new Vector3(0,0,0);
		bool m_FirstTimeThroughGroupGhostMouseMove = true;

		/// <summary>
		/// Set for the whole paste so HandleAppearanceChange leaves the ghost lists alone while the
		/// paste loop is enumerating them.
		/// </summary>
		bool m_IsDuplicating = false;

		/// <summary>
		/// Subscribes one handler to the static AppearanceChanged event of each of the fourteen
		/// template types, so a ghost made from any of them can be rebuilt.
		/// </summary>
		public PaintObjectInputReceiver()
		{
			NWN2CreatureTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2DoorTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2EncounterTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2EnvironmentTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2ItemTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2PlaceableTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2SoundTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2StaticCameraTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2StoreTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2TreeTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2TriggerTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2WaypointTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2LightTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2PlacedEffectTemplate.AppearanceChanged += new AppearanceChangedHandler(HandleAppearanceChange);
		}


		/// <summary>
		/// Removes the same fourteen handlers added in the constructor.
		/// </summary>
		~PaintObjectInputReceiver()
		{
			NWN2CreatureTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2DoorTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2EncounterTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2EnvironmentTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2ItemTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2PlaceableTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2SoundTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2StaticCameraTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2StoreTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2TreeTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2TriggerTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2WaypointTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2LightTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
			NWN2PlacedEffectTemplate.AppearanceChanged -= new AppearanceChangedHandler(HandleAppearanceChange);
		}

		/// <summary>
		/// Rebuilds a single blueprint-based ghost so it shows the template's new look; groups and
		/// clone-only ghosts have no blueprint and are skipped.
		/// </summary>
		public void HandleAppearanceChange(INWN2Template cTemplate, AppearanceChangeType eType)
		{	
			//Regenerate ghostObject so that it actually updates.
			if (MouseGhostObject != null && MouseGhostBlueprint != null && !m_IsDuplicating)
			{
				// The blueprint is saved first because ResetGhostObject and the MouseGhostObject
				// setter both clear the blueprint list.
				INWN2Blueprint blueprint = MouseGhostBlueprint;

				ResetGhostObject();

				MouseGhostObject = (INWN2Object)NWN2GlobalBlueprintManager.CreateInstanceFromBlueprint(blueprint);

				// Restored last; assigning MouseGhostObject just above emptied the list again.
				MouseGhostBlueprint = blueprint;
			}
		}

		/// <summary>
		/// A left click without Ctrl pastes the ghosts; Ctrl-left clicks are left unhandled for
		/// other receivers.
		/// </summary>
		public void OnMouseDown( object oSender, EPMouseEventArgs eArgs )
		{
			if( eArgs.Button == MouseButtons.Left && ( Control.ModifierKeys & Keys.Control ) == 0 )
			{
				byte[] message = null;
				bool found = false;

				// The pick request and the wait for its reply are bracketed as one synchronized
				// operation, and the ID returned by TerrainPick matches the reply to this request.
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
				int uniqueId = NWN2NetDisplayManager.Instance.TerrainPick(m_RenderPanel.NDWindow, eArgs.X, eArgs.Y);

				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous( NetDisplayMessageType.TERRAIN_PICK, out message, uniqueId);

				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

				if (message != null)
				{
					// found is always false here, so the paste is never skipped by that flag.
					ReadInstancePastePosition(message, ref found);
				}
				eArgs.Handled = true;
			}

		}
		public void Attach( ElectronPanel cPanel )
		{
			m_RenderPanel = cPanel;
		}

		/// <summary>
		/// Removes the ghosts' display objects and empties the ghost and blueprint lists before the
		/// panel is released.
		/// </summary>
		public void Detach()
		{
			ResetGhostObject();

			m_RenderPanel = null;

		}

		/// <summary>
		/// Marks the matching left release as handled so it pairs with OnMouseDown.
		/// </summary>
		public void OnMouseUp( object oSender, EPMouseEventArgs eArgs )
		{
			if( eArgs.Button == MouseButtons.Left && ( Control.ModifierKeys & Keys.Control ) == 0 )
			{
				eArgs.Handled = true;
			}
		}

		#region IElectronPanelInputReceiver Members

		public object Tag
		{
			get
			{
				return m_Tag;
			}
			set
			{
				m_Tag = value;
			}
		}
		#endregion

		public void OnMouseWheel( object oSender, EPMouseEventArgs eArgs )
		{

		}

		/// <summary>
		/// Cancels a left drag without Ctrl so that a painting click does not start a drag.
		/// </summary>
		public void OnMouseDrag( MousePanel cPanel, ref bool bCancel )
		{
			if( cPanel.LeftButton && ( Control.ModifierKeys & Keys.Control ) == 0 )
			{
				bCancel = true;
			}
		}

		/// <summary>
		/// Moves the ghosts under the cursor; it does nothing when there are no ghosts or Ctrl is
		/// held.
		/// </summary>
		public void OnMouseMove( object oSender, EPMouseEventArgs eArgs )
		{
			if( ( Control.ModifierKeys & Keys.Control ) == 0 && MouseGhostObjects.Count > 0 )
			{
				byte[] message = null;
				bool found = false;


				foreach (INWN2Object cGhostObjectToMove in MouseGhostObjects)
				{
					INWN2Instance cGhostInstance = cGhostObjectToMove as INWN2Instance;

					if (cGhostInstance != null)
					{
						NetDisplayObject visiblePlacement = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(cGhostInstance);

						if (visiblePlacement != null && !visiblePlacement.Visible)
						{
							// Ghost display objects are created hidden in UpdateGhostObjectDisplay
							// and first shown on the first move.
							visiblePlacement.Visible = true;
						}

						// Reset on each pass, so the position applied after the loop comes from
						// the last ghost's terrain pick; if that ghost was hooked instead, no move
						// is applied.
						message = null;
						found = false;

						NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
						bool handledHook = false;

						if (cGhostInstance != null && cGhostInstance is INWN2HookableInstance)
						{
							// The ghost itself is passed in the second collection given to the
							// helper.
							NDFindHookPointContainerHelper ndfhpcHelper = new NDFindHookPointContainerHelper(m_RenderPanel.NDWindow, eArgs.X, eArgs.Y, new NWN2InstanceCollection(), new NWN2InstanceCollection(new INWN2Instance[] { cGhostInstance }));

							if (ndfhpcHelper.Success && cGhostInstance as INWN2HookableInstance != null && ndfhpcHelper.FoundHookPointContainer != null)
							{
								// A ghost that snaps to a hook point is attached there and skips
								// the terrain pick.
								handledHook = true;
								NWN2TemplateUtils.AttachHookableInstanceToHookPointContainer(cGhostInstance as INWN2HookableInstance, ndfhpcHelper.FoundHookPointContainer, ndfhpcHelper.FoundHookPoint);
							}
						}

						if (!handledHook)
						{
							int uniqueId = NWN2NetDisplayManager.Instance.TerrainPick(m_RenderPanel.NDWindow, eArgs.X, eArgs.Y);

							NWN2NetDisplayManager.Instance.WaitForMessageSynchronous( NetDisplayMessageType.TERRAIN_PICK, out message, uniqueId);
						}
						NWN2NetDisplayManager.Instance.EndSynchronizedOperation();
					}
				}
				if (message != null)
				{
					ReadInstanceMovePosition(message, ref found);
				}
				eArgs.Handled = true;
			}

		}

		public void OnKeyUp( object oSender, EPKeyEventArgs eArgs )
		{
		}

		public void OnKeyDown( object oSender, EPKeyEventArgs eArgs)
		{
			// Escape returns the viewer to selection mode and empties the ghost list.
			if (eArgs.KeyCode == Keys.Escape)
			{
				NWN2AreaViewer.MouseMode = MouseMode.SelectObjects;
				MouseGhostObjects.Clear();
			}
			else if (eArgs.KeyCode == Keys.S)
			{
				// S flips Stackable on each situated ghost.
				foreach (INWN2Object sMousePaintGhost in MouseGhostObjects)
				{
					if (sMousePaintGhost != null && sMousePaintGhost is INWN2SituatedInstance)
					{
						(sMousePaintGhost as INWN2SituatedInstance).Stackable = !(sMousePaintGhost as INWN2SituatedInstance).Stackable;
					}
				}
			}
			else if (eArgs.KeyCode == Keys.Z)
			{
				// Z flips HeightLock on each situated ghost, which ReadInstanceMovePosition reads
				// to keep the ghost's height fixed.
				foreach (INWN2Object sMousePaintGhost in MouseGhostObjects)
				{
					if (sMousePaintGhost != null && sMousePaintGhost is INWN2SituatedInstance)
					{
						(sMousePaintGhost as INWN2SituatedInstance).HeightLock = !(sMousePaintGhost as INWN2SituatedInstance).HeightLock;
					}
				}
			}
		}

		public void OnKeyPress( object oSender, EPKeyPressEventArgs eArgs )
		{
		}

		#region IElectronPanelInputReceiver Members

		public void OnMouseButtonHeld( object oSender, ref bool bCancel )
		{
		}

		#endregion

		#region IElectronPanelInputReceiver Members

		public void OnLostFocus( object oSender, EventArgs eArgs )
		{
			
		}

		#endregion

		#region IElectronPanelInputReceiver Members


		public bool FocusOn( Vector3 cPosition )
		{
			return false;
		}

		#endregion

		#region IElectronPanelInputReceiver Members


		/// <summary>
		/// Returns true for every key.
		/// </summary>
		public bool ProcessDialogKey( Keys keyData )
		{
			return true;
		}

		#endregion




		/// <summary>
		/// Decodes a terrain-pick reply and creates real instances from the ghosts. The reply is an
		/// Int32 scene ID, an Int32 hit flag and three floats for the hit point.
		/// </summary>
		private void ReadInstancePastePosition(byte[] cMessage, ref bool bFound)
		{
			#region GetClickedData
			if (bFound)
			{
				return;
			}

			BinaryReader md = new BinaryReader(new MemoryStream(cMessage));

			Int32 sceneId = md.ReadInt32();

			if (sceneId != m_RenderPanel.NDWindow.Scene.ID)
			{
				// A reply for a scene other than this panel's throws rather than being applied.
				throw new Exception("Wrong scene trying to answer.");
			}

			// found a hit
			Int32 hitValue = md.ReadInt32();
			float x = md.ReadSingle();
			float y = md.ReadSingle();
			float z = md.ReadSingle();

			// A zero hit flag means the cursor was over no terrain, so nothing is pasted.
			if (hitValue == 0)
			{
				return;
			}

			#endregion

			#region Recieved a message past here
			if (MouseGhostObjects.Count == 0)
			{
				//None Found. Should do nothing.
				return;
			}

			// Index into MouseGhostBlueprints. It advances once per non-group ghost, so ghost i
			// pairs with blueprint i.
			int pastedBlueprintCount = 0;

			
			//Now we need to "DUPLICATE" a INWN2Instance. I say "Duplicate" because
			//we need to not only duplicate the object, but also its relationships with 
			//hooked objects attached to it.
			try
			{
				m_IsDuplicating = true;

				foreach (INWN2Object cGhostObjectToDuplicate in MouseGhostObjects)
				{
					INWN2Instance cDuplicatedObject = null;

					if (cGhostObjectToDuplicate != null)
					{
						//Since a group is an "Object" even though its not an INWN2Instance,
						//we need to expand it out and paste all underlying INWN2Instances.
						if (!(cGhostObjectToDuplicate is NWN2Group))
						{
							// Equal counts mean each ghost came from a blueprint: a fresh instance
							// is built and only the ghost's position is copied. Non-group ghosts
							// are pasted where the last move left them, not at this click's hit
							// point.
							if (MouseGhostBlueprints.Count == MouseGhostObjects.Count)
							{
								cDuplicatedObject = NWN2GlobalBlueprintManager.CreateInstanceFromBlueprint(MouseGhostBlueprints[pastedBlueprintCount]);

								(cDuplicatedObject as INWN2SituatedInstance).Position = (Vector3)CommonUtils.SerializationClone((cGhostObjectToDuplicate as INWN2SituatedInstance).Position);
							}
							//This condition can not happen when you Middle click to
							//Create a Ghost. We will only have the INWN2Instances as ghosting
							//objects when you CTRL+Drag and drop objects in the render panel.
							else if (cGhostObjectToDuplicate is INWN2Instance)
							{
								cDuplicatedObject = (INWN2Instance)CommonUtils.SerializationClone(cGhostObjectToDuplicate);
							}

							pastedBlueprintCount++;

							//apply copied object
							if (cDuplicatedObject != null && cGhostObjectToDuplicate is NWN2PlaceableInstance)
							{
								NWN2PlaceableInstance tempPlaceableInstance = cGhostObjectToDuplicate as NWN2PlaceableInstance;
								NWN2PlaceableInstance tempDestPlaceableInstance = cDuplicatedObject as NWN2PlaceableInstance;
								// The new placeable records the ObjectID of the ghost it was
								// copied from.
								tempDestPlaceableInstance.CopiedObject = tempPlaceableInstance.ObjectID;
							}

							//make sure environment objects have appropriate copiedobject tag
							if (cDuplicatedObject != null && cGhostObjectToDuplicate is NWN2EnvironmentInstance)
							{
								NWN2EnvironmentInstance tempPlaceableInstance = cGhostObjectToDuplicate as NWN2EnvironmentInstance;
								NWN2EnvironmentInstance tempDestPlaceableInstance = cDuplicatedObject as NWN2EnvironmentInstance;
								tempDestPlaceableInstance.CopiedObject = tempPlaceableInstance.ObjectID;
							}

							if (cDuplicatedObject != null)
							{
								// Assumes the active viewer is an area viewer; the new instance
								// joins that viewer's area.
								cDuplicatedObject.Area = ((NWN2AreaViewer)NWN2ToolsetMainForm.App.GetActiveViewer()).Area;
								cDuplicatedObject.Area.AddInstance(cDuplicatedObject);
							}
							
							//Move the new ND object after its been created.
							if (cDuplicatedObject as INWN2SituatedInstance != null)
							{
								// Every display object tagged with the new instance is moved to
								// its position.
								NetDisplayObjectCollection ndocPasted = NWN2NetDisplayManager.Instance.Objects.GetObjectsByTag(cDuplicatedObject);

								foreach (NetDisplayObject cNetDisplayObject in ndocPasted)
								{
									cNetDisplayObject.Position = (cDuplicatedObject as INWN2SituatedInstance).Position;
								}
							}
							
							//Apply copied hooks
							if (cGhostObjectToDuplicate is INWN2HookableInstance && cDuplicatedObject is INWN2HookableInstance)
							{
								INWN2HookableInstance tempHookableInstance = cGhostObjectToDuplicate as INWN2HookableInstance;
								INWN2HookableInstance tempDestHookableInstance = cDuplicatedObject as INWN2HookableInstance as INWN2HookableInstance;

								// If the ghost hung on a hook point, the copy is attached to the
								// same container and point.
								if (tempHookableInstance.HookedTo != null)
								{
									NWN2TemplateUtils.AttachHookableInstanceToHookPointContainer(tempDestHookableInstance, tempHookableInstance.HookedTo, tempHookableInstance.HookedToPoint);
								}
							}

							//And finally apply default hooks
							if (cDuplicatedObject is INWN2HookPointContainer)
							{
								(cDuplicatedObject as INWN2HookPointContainer).CreateDefaultHookedItems();
							}
						}
						else
						{
							//ok... This is a group. If its a group cGhostObjectToDuplicate,
							//all objects will be contained in this. i.e. The above "if" case
							//wont apply because no 1 ghost object will be an instance.
							DuplicateGhostedGroupInRenderPanel(cGhostObjectToDuplicate as NWN2Group, new Vector3(x,y,z));
							// Stops the loop after the group. The member clones that the
							// MouseGhostObjects setter appended after it are already pasted by
							// DuplicateGhostedGroupInRenderPanel and must not be pasted again.
							break;
						}

						//Make sure to set the floaty heighting on all newly duplicated NDObjects
						//Do this AFTER the position is applied, so that the floatyheighting
						//has a clean position to work with.
						if (cDuplicatedObject != null)
						{
							// Floaty height is applied only after the position is set, then the
							// objects are moved again to that position.
							NetDisplayObjectCollection duplicateNDO = NWN2NetDisplayManager.Instance.Objects.GetObjectsByTag(cDuplicatedObject);
							NWN2NetDisplayManager.Instance.SetFloatyHeight(duplicateNDO, true);

							if (cDuplicatedObject is INWN2SituatedInstance)
							{
								NetDisplayManager.Instance.MoveObjects(duplicateNDO, ChangeType.None, false, (cDuplicatedObject as INWN2SituatedInstance).Position);
							}
						}
					}
				}
			}
			finally
			{
				// Cleared even if the paste throws, so later appearance changes can rebuild the
				// ghost again.
				m_IsDuplicating = false;
			}
			#endregion
		}

		/// <summary>
		/// Pastes a group at the clicked point. Each member of the original group is cloned, given
		/// a new ObjectID, and added to the active area's list for its type. It is placed at
		/// f3Position plus its group offset, given its default hooked items, and all the new
		/// members are grouped under the source group's name.
		/// </summary>
		private void DuplicateGhostedGroupInRenderPanel(NWN2Group cGhostGroup, Vector3 f3Position)
		{
			//Find active view
			NWN2AreaViewer cActiveViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;

			// Nothing is pasted unless the active viewer is an area viewer.
			if (cActiveViewer == null)
			{
				return;
			}

			//dupe the group
			NWN2InstanceCollection nwcCreated = new NWN2InstanceCollection();
			foreach (INWN2Instance nwiInstance in cGhostGroup.GroupCollection)
			{
				//Get collection for this instance.
				IList collForInstance = null;
				
				collForInstance = cActiveViewer.Area.GetInstancesForInstanceType(nwiInstance);
				

				//Dupe
				INWN2Instance nwiNewInstance = (CommonUtils.SerializationClone(nwiInstance) as INWN2Instance);
				// A fresh GUID keeps the clone from sharing the source member's ObjectID.
				nwiNewInstance.ObjectID = System.Guid.NewGuid();
				collForInstance.Add(nwiNewInstance);
				nwcCreated.Add(nwiNewInstance);
				INWN2SituatedInstance nwiSituatedInstance = nwiNewInstance as INWN2SituatedInstance;

				// For example, a hit at (10,20,0) with a member offset of (1,-2,0.5) places that
				// member at (11,18,0.5).
				nwiSituatedInstance.PositionNoSnap = f3Position + cGhostGroup.GetObjectGroupOffset(nwiInstance);

				//Default hooking.
				INWN2HookPointContainer nwiHookPointContainer = nwiNewInstance as INWN2HookPointContainer;

				if (nwiHookPointContainer != null)
				{
					nwiHookPointContainer.CreateDefaultHookedItems();
				}
			}
			NWN2GroupManager.Instance.GroupInstances(nwcCreated, cGhostGroup.Name);
		}

		/// <summary>
		/// Shifts all ghosts by the X/Y distance from their current center to the terrain hit
		/// point. The reply layout and checks match ReadInstancePastePosition.
		/// </summary>
		private void ReadInstanceMovePosition(byte[] cMessage, ref bool bFound)
		{
			//read the position
			if (MouseGhostObjects.Count == 0)
			{
				return;
			}


			if (bFound)
			{
				return;
			}

			//Focus on the active viewer because moving the mouse makes
			//the paint ghost move and not the actual active viewer.
			if (NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer != null)
			{
				(NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer).Focus();
			}


			BinaryReader md = new BinaryReader(new MemoryStream(cMessage));

			Int32 sceneId = md.ReadInt32();

			if (sceneId != m_RenderPanel.NDWindow.Scene.ID)
			{
				throw new Exception("Wrong scene trying to answer.");
			}

			// found a hit
			Int32 hitValue = md.ReadInt32();
			float x = md.ReadSingle();
			float y = md.ReadSingle();
			float z = md.ReadSingle();

			if (hitValue == 0)
			{
				return;
			}


			if (m_FirstTimeThroughGroupGhostMouseMove)
			{
				// While the flag is set, which ResetGhostObject does, the center is recomputed
				// from the ghosts' own positions.
				m_OriginalGhostPositionForGroup = CalculateCenterOfInstances(MouseGhostObjects);
			}

			Vector3 finalPosition = new Vector3(x,y,z);
			// Example: center (2,1) and hit (5,3,7) give a delta of (3,2,0). Z is zeroed so ghosts
			// keep their height, and the center becomes (5,3).
			Vector3 deltaPosition = finalPosition - m_OriginalGhostPositionForGroup;
			deltaPosition.Z = 0.0f;
			m_OriginalGhostPositionForGroup = m_OriginalGhostPositionForGroup + deltaPosition;

			for (int i = 0; i < MouseGhostObjects.Count; i++)
			{
				INWN2Instance instance = MouseGhostObjects[i] as INWN2Instance;

				if (instance != null)
				{
					if (instance as INWN2SituatedInstance != null)
					{
						INWN2SituatedInstance situatedInstance = instance as INWN2SituatedInstance;

						if (!situatedInstance.HeightLock)
						{
							// A ghost without height lock takes the whole delta through Position.
							situatedInstance.Position = situatedInstance.Position + deltaPosition;
						}
						else
						{
							// A height-locked ghost takes only the X and Y parts of the delta,
							// assigned through PositionNoSnap.
							Vector3 v = situatedInstance.Position;
							v.X = v.X + deltaPosition.X;
							v.Y = v.Y + deltaPosition.Y;
							situatedInstance.PositionNoSnap = v;
						}
					}
				}
			}
		}

		/// <summary>
		/// Averages X and Y over the situated instances in the list. Z is left as the plain sum,
		/// which is harmless here because ReadInstanceMovePosition zeroes the Z of its delta. For
		/// example, (0,0,1) and (4,2,3) give (2,1,4). An empty list gives the zero vector.
		/// </summary>
		public Vector3 CalculateCenterOfInstances(List<INWN2Object> cObjects)
		{
			Vector3 v = new Vector3(0,0,0);
			if (cObjects.Count == 0)
			{
				return v;
			}

			int iInstancesCounted = 0;
			foreach (INWN2Object cObject in cObjects)
			{
				INWN2Instance cInstance = cObject as INWN2Instance;

				if (cInstance != null && cInstance as INWN2SituatedInstance != null)
				{
					v = v + (cInstance as INWN2SituatedInstance).Position;
					iInstancesCounted++;
				}
			}

			v.X = v.X / iInstancesCounted;
			v.Y = v.Y / iInstancesCounted;

			return v;
		}

		/// <summary>
		/// Single-ghost view of the ghost list. Assigning it always empties the blueprints, even
		/// for null, so MouseGhostBlueprint must be set afterwards.
		/// </summary>
		public INWN2Object MouseGhostObject
		{
			set
			{	
				//Clear object
				ResetGhostObject();
				MouseGhostBlueprints.Clear();

				if (value != null)
				{
					List<INWN2Object> ghostObjects = new List<INWN2Object>();
					ghostObjects.Add(value);

					MouseGhostObjects = ghostObjects;
				}
			}
			get
			{
				if (m_GhostObjects.Count > 0)
				{
					return m_GhostObjects[0];
				}
				return null;
			}
		}


		/// <summary>
		/// Replaces the ghosts: the old display objects are removed, the caller's list is kept by
		/// reference, and new display objects are created.
		/// </summary>
		public List<INWN2Object> MouseGhostObjects
		{
			set
			{
				//Clear all BECAUSE we want to add instances because
				//in duplicating, we need some of these blueprints for future use.
				ResetGhostObject();

				m_GhostObjects = value;

				//If this is a group...  We need to add all instances that correspond with it when they get
				//set by the other function.

				if (m_GhostObjects.Count > 0)
				{
					if (m_GhostObjects[0] is NWN2Group)
					{
						// For a group at index 0, a clone of each member is appended to the list
						// so it can be drawn. Each clone keeps its member's X and Y but takes its
						// Z from the group offset.
						foreach (INWN2Instance nwiGroupInstance in (m_GhostObjects[0] as NWN2Group).GroupCollection)
						{
							INWN2Instance cGhostCopy = (INWN2Instance)CommonUtils.SerializationClone(nwiGroupInstance);

							m_GhostObjects.Add((INWN2Object)cGhostCopy);

							Vector3 v3Position = (cGhostCopy as INWN2SituatedInstance).Position;
							v3Position.Z = (m_GhostObjects[0] as NWN2Group).GetObjectGroupOffset(nwiGroupInstance).Z;

							(cGhostCopy as INWN2SituatedInstance).Position = v3Position;
						}
					}

					//Doesnt work very well... becuase its hard to tell when the bag actually ends. it doesnt update the
					//loot bag model on paste, either. just spawns a giant bag.
					foreach (Object cObject in m_GhostObjects)
					{
						// Each item ghost is shown with the loot bag model.
						if (cObject is NWN2ItemInstance)
						{
							(cObject as NWN2ItemInstance).UseLootBagModel = true;
						}
					}
				}

				UpdateGhostObjectDisplay();
			}

			get
			{
				return m_GhostObjects;
			}
		}

		/// <summary>
		/// Setting this replaces the blueprint list's contents with this one blueprint, which pairs
		/// with the ghost at index 0.
		/// </summary>
		public INWN2Blueprint MouseGhostBlueprint
		{
			set
			{
				MouseGhostBlueprints.Clear();
				MouseGhostBlueprints.Add(value);
			}
			get
			{
				if (MouseGhostBlueprints.Count > 0)
				{
					return MouseGhostBlueprints[0];
				}
				return null;
			}
		}

		/// <summary>
		/// The setter swaps the list reference. Paste reads blueprints by index only when this
		/// count equals the ghost count.
		/// </summary>
		public List<INWN2Blueprint> MouseGhostBlueprints
		{
			set
			{
				m_GhostBlueprints = value;
			}
			get
			{
				return m_GhostBlueprints;
			}
		}

		/// <summary>
		/// Removes all the objects from the scene
		/// </summary>
		private void ResetGhostObject()
		{
			// Nothing happens when there are no ghosts, so in that case the blueprint list is not
			// cleared.
			if (m_GhostObjects.Count > 0)
			{
				foreach (INWN2Object cGhostObject in m_GhostObjects)
				{
					NetDisplayObjectCollection ghostDisplayObjects = NWN2NetDisplayManager.Instance.Objects.GetObjectsByTag(cGhostObject);

					foreach (NetDisplayObject itr in ghostDisplayObjects)
					{
						NetDisplayModel model = itr as NetDisplayModel;

						if (model != null)
						{
							// A model's attached objects are removed along with the model itself.
							foreach (OEIGenericCollectionWithEvents<AttachmentObjectMatrixTuple> ndoCollection in model.Attachments)
							{
								foreach (AttachmentObjectMatrixTuple tuple in ndoCollection)
								{
									NWN2NetDisplayManager.Instance.RemoveObject(tuple.AttachmentObject);
								}
							}
						}
						NWN2NetDisplayManager.Instance.RemoveObject(itr);
					}
				}

				m_GhostObjects.Clear();
				m_GhostBlueprints.Clear();

				// Makes the next move recompute the ghost center from scratch.
				m_FirstTimeThroughGroupGhostMouseMove = true;
			}
		}

		/// <summary>
		/// Creates hidden display objects for each ghost instance in the panel's scene. Nothing is
		/// created until the panel, its window and its scene all exist.
		/// </summary>
		private void UpdateGhostObjectDisplay()
		{
			if (m_RenderPanel == null || m_RenderPanel.NDWindow == null || m_RenderPanel.NDWindow.Scene == null)
			{
				return;
			}

			if (m_GhostObjects.Count > 0)
			{
				NetDisplayObjectCollection ndoCollection = new NetDisplayObjectCollection();

				//First, we need to create the different objects. This needs to happen on the
				//same scene to make intersection happen properly.
				foreach (INWN2Object cGhostObject in m_GhostObjects)
				{
					INWN2Instance cGhostInstance = cGhostObject as INWN2Instance;

					if (cGhostInstance != null)
					{
						INWN2SituatedInstance cGhostSitu = cGhostObject as INWN2SituatedInstance;
						// Only entries that are INWN2Instance get a display object. All are
						// created in this panel's scene so that picking against them works there.
						NetDisplayObject mouseGhostNDO = NWN2NetDisplayManager.Instance.CreateNDOForInstance(cGhostInstance, m_RenderPanel.NDWindow.Scene, 0);

						mouseGhostNDO.Visible = false;

						ndoCollection.Add(mouseGhostNDO);

						if (cGhostSitu != null)
						{
							//Make sure the PasteGhost is in the SAME position
							//when we unveil it.
							mouseGhostNDO.Position = cGhostSitu.Position;

							NetDisplayManager.Instance.MoveObjects(new NetDisplayObjectCollection(new object[] { mouseGhostNDO }), ChangeType.None, false, cGhostSitu.Position);
						}

					}
				}	

				if (ndoCollection.Count > 0)
				{
					// Floaty height and the ghost flag are applied to all new display objects
					// together.
					NetDisplayManager.Instance.SetFloatyHeight(ndoCollection, true);
					NetDisplayManager.Instance.SetGhostObjects(ndoCollection, true);
				}
			}
		}
	}
}

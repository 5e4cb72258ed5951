/*
 * Lets the user link door and trigger transitions in an area view by clicking a target. Attach
 * copies the active area viewer's selected triggers and doors into a static source list. A plain
 * left click asks the net display to pick under the cursor and waits for the results. If the top
 * hit is a waypoint or a door and the user confirms, each source's LinkedTo is set to the target's
 * tag. When the target and every source are doors, the user may also link the target door back.
 * The source list is shared by all receivers and holds its contents until the next qualifying
 * Attach.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX;

using OEIShared.UI;
using OEIShared.UI.Input;
using OEIShared.IO.TwoDA;

using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.NetDisplay;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.Views.Input
{
	public class CreateTransitionInputReceiver: IElectronPanelInputReceiver
	{
		#region IElectronPanelInputReceiver Implementation

		/// <summary>
		/// Static, so the sources gathered by one Attach stay in place for every receiver until a
		/// later Attach clears them.
		/// </summary>
		private static NWN2InstanceCollection m_SourceInstances = new NWN2InstanceCollection();
		private object m_Tag;
		private ElectronPanel m_Panel;
		public object Tag { get {return m_Tag;} set {m_Tag = value;} }

		public CreateTransitionInputReceiver () {}
		public bool ProcessDialogKey( Keys keyData )
		{
			return true;
		}

		public void OnMouseDown( object oSender, EPMouseEventArgs eArgs )
		{
			// Only left clicks without Ctrl are treated as link attempts; all other clicks are
			// left unhandled.
			if (eArgs.Button == MouseButtons.Left && ( (Control.ModifierKeys & Keys.Control) == 0 ))
			{
				byte[] results = null;

				bool bCanBeLinked = false;

				// ok, we're in linking mode, so let's see if the user is trying to create a link...
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();

				int numRequests = NWN2NetDisplayManager.Instance.Pick(
					m_Panel.NDWindow, eArgs.X, eArgs.Y, false );
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(
					NetDisplayMessageType.PickResults, out results, numRequests );

				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

				if (results != null)
				{
					ProcessPickResults( results, ref bCanBeLinked );
				}

				// The click is consumed even when nothing linkable was hit.
				eArgs.Handled = true;
			}
		}

		public void Attach( ElectronPanel cPanel ) 
		{
			m_Panel = cPanel;

			// If Tag is not an area viewer, only the panel is stored and the previous sources are
			// kept.
			NWN2AreaViewer areaViewer = Tag as NWN2AreaViewer;

			if (areaViewer == null)
				return;

			INWN2Viewer app = NWN2ToolsetMainForm.App.GetActiveViewer();

			// The sources are refilled only when the tagged viewer is the active one;
			// non-transition selections such as creatures are dropped.
			if ( app == areaViewer )
			{
				m_SourceInstances.Clear();
				foreach( INWN2Instance curInstance in areaViewer.SelectedInstances )
				{
					if (( curInstance is NWN2TriggerInstance ) || ( curInstance is NWN2DoorInstance ))
						m_SourceInstances.Add( curInstance );
				}
			}
		}
		public void OnMouseUp( object oSender, EPMouseEventArgs eArgs )
		{
		}
		public void OnLostFocus( object oSender, EventArgs eArgs ) {}
		public bool FocusOn( Vector3 cPosition ) {return false;}
		public void OnKeyDown( object oSender, EPKeyEventArgs eArgs ) {}

		public void Detach()
		{
			m_Panel = null;
		}
		public void OnKeyUp( object oSender, EPKeyEventArgs eArgs ) {}
		public void OnMouseMove( object oSender, EPMouseEventArgs eArgs ) {}
		public void OnMouseButtonHeld( object oSender, ref bool bCancel ) {}
		public void OnKeyPress( object oSender, EPKeyPressEventArgs eArgs ) {}
		public void OnMouseWheel( object oSender, EPMouseEventArgs eArgs ) {}

		public void OnMouseDrag( MousePanel cPanel, ref bool bCancel ) {}

		#endregion

		/// <summary>
		/// Ignores results from another scene and returns early when there are no hits or no
		/// sources. The out flag becomes true whenever the top hit is a waypoint or a door, even if
		/// the user declines.
		/// </summary>
		private void ProcessPickResults( byte[] results, ref bool bPointedAtDoor )
		{
			NDPickResultsMessage m = new NDPickResultsMessage( results );
			if ( m.SceneID != m_Panel.NDWindow.Scene.ID )
				return;

			if ((m.Count == 0) || (m_SourceInstances.Count == 0))
				return;

			// we grab the first one in the list because we want the one on top
			NetDisplayObject obj = NWN2NetDisplayManager.Instance.Objects.GetObjectByID( m.ObjectIDs[0] );
			if (obj == null)
				return;

			NWN2WaypointInstance waypoint = obj.Tag as NWN2WaypointInstance;
			NWN2DoorInstance door = obj.Tag as NWN2DoorInstance;
			if (( waypoint == null ) && ( door == null ))
				return;

			{
				INWN2Instance target = waypoint != null ? (INWN2Instance)waypoint : (INWN2Instance)door;
				// The question shows the source count and the target name, and No is the default
				// button.
				if (MessageBox.Show( String.Format( OEILocalization.RMManager.GetString( this.GetType(), "TransitionToMultiple" ), m_SourceInstances.Count.ToString(), target.Name ), OEILocalization.RMManager.GetString( this.GetType(), "TransitionTo" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes)
				{
					// Cancel links nothing. Yes makes the link two-way, and No makes it one-way.
					if (( door != null )&&( AreAllDoors() ))
					{
						DialogResult biwayResult = MessageBox.Show( OEILocalization.RMManager.GetString( this.GetType(), "MakeBiwayTransition" ), OEILocalization.RMManager.GetString( this.GetType(), "DoorToDoorTransition" ), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
						if (biwayResult != DialogResult.Cancel)
						{
							LinkForDoorToWaypoint( target, biwayResult == DialogResult.Yes );
						}
					}
					else
					{
						LinkForDoorToWaypoint( target, false );
					}
				}
			}

			bPointedAtDoor = true;
		}

		/// <summary>
		/// Sets each trigger or door source to point at the target's tag. The link type depends on
		/// whether the target is a waypoint. With bBiway, the target door is pointed back at each
		/// source door in turn, so with several sources it ends up linked to the last one.
		/// </summary>
		private void LinkForDoorToWaypoint( INWN2Instance target, bool bBiway )
		{
			INWN2Object obj = target as INWN2Object;
			foreach( INWN2Instance instance in m_SourceInstances )
			{
				NWN2TriggerInstance trans = instance as NWN2TriggerInstance;
				NWN2DoorInstance souDoor = instance as NWN2DoorInstance;
				if (trans != null)
				{
					trans.LinkedTo = obj.Tag;
					trans.LinkedToType = target is NWN2WaypointInstance ? DoorTransitionType.LinkToWaypoint : DoorTransitionType.LinkToDoor;
				}
				else if ( souDoor != null )
				{
					souDoor.LinkedTo = obj.Tag;
					souDoor.LinkedToType = target is NWN2WaypointInstance ? DoorTransitionType.LinkToWaypoint : DoorTransitionType.LinkToDoor;

					if (bBiway)
					{
						NWN2DoorInstance targetDoor = obj as NWN2DoorInstance;
						if (targetDoor != null)
						{
							targetDoor.LinkedTo = souDoor.Tag;
							targetDoor.LinkedToType = DoorTransitionType.LinkToDoor;
						}
					}
				}
			}
		}

		private bool AreAllDoors()
		{
			// Starting from Count > 0 means an empty source list counts as not all doors.
			bool AllDoors = (m_SourceInstances.Count > 0);

			foreach( INWN2Instance instance in m_SourceInstances )
			{
				if (!(instance is NWN2DoorInstance))
				{
					AllDoors = false;
					break;
				}
			}

			return AllDoors;
		}
	}
}

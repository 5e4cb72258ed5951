/*
 * Places encounter spawn points by clicking the terrain in an area view. A left click without Ctrl
 * sends a terrain pick to the display manager and waits for the reply carrying the same pick ID.
 * If the pick hit terrain, a new spawn point at the picked position is added to the first selected
 * instance, provided that instance is an encounter. The panel must be attached before a click,
 * because the pick uses the attached panel's display window. Escape returns the area viewer to
 * object selection.
 */
using System;
using OEIShared.UI;
using OEIShared.UI.Input;
using NWN2Toolset.NWN2.NetDisplay;
using OEIShared.Utils;
using System.IO;
using System.Windows.Forms;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.Views.Input
{
	public class PaintEncounterSpawnPointInputReceiver : OEIShared.UI.Input.IElectronPanelInputReceiver
	{
		#region Private Variables
		/// <summary>
		/// Set by Attach and cleared by Detach; OnMouseDown and OnTerrainPickResult both read its
		/// NDWindow, so clicks only work between those two calls.
		/// </summary>
		private OEIShared.UI.ElectronPanel   m_cParent = null;
		private object                       m_cTag = null;
		#endregion

		#region Public Methods
		public PaintEncounterSpawnPointInputReceiver()
		{
		}

		/// <summary>
		/// Returns true for every key.
		/// </summary>
		public bool ProcessDialogKey(Keys keyData)
		{
			return true;
		}

		public void OnMouseDown( object oSender, OEIShared.UI.Input.EPMouseEventArgs eArgs)
		{
			// Only Ctrl blocks the action here; Shift or Alt held with a left click still places a
			// point.
			if ((eArgs.Button == MouseButtons.Left) && ((Control.ModifierKeys & Keys.Control) == 0 ) )
			{
				byte[] ResponseBytes = null;
				bool bFound = false;

				// The pick request and the wait for its reply both sit inside one synchronized
				// operation, and the reply is matched to this request by iPickID.
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();

				int iPickID = NWN2NetDisplayManager.Instance.TerrainPick(
							m_cParent.NDWindow,
							eArgs.X, eArgs.Y
							);

				// Wait for a response
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(
					OEIShared.NetDisplay.NetDisplayMessageType.TerrainDressPickResult,
					out ResponseBytes, iPickID); //get the message we asked for

				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

				// With no reply, nothing is added, but the click is still marked handled.
				if (ResponseBytes != null)
				{
					OnTerrainPickResult(ResponseBytes, ref bFound);
				}

				eArgs.Handled = true;
			}
		}

		public void Attach(OEIShared.UI.ElectronPanel cPanel)
		{
			m_cParent = cPanel;
		}

		public void OnMouseUp(object oSender, OEIShared.UI.Input.EPMouseEventArgs eArgs)
		{
			if ((eArgs.Button == MouseButtons.Left) && ((Control.ModifierKeys & Keys.Control) == 0))
			{
				eArgs.Handled = true;
			}
		}

		public void OnLostFocus(object oSender, EventArgs eArgs)
		{
		}

		public bool FocusOn(Microsoft.DirectX.Vector3 cPosition)
		{
			return false;
		}

		public void OnKeyDown(object oSender, OEIShared.UI.Input.EPKeyEventArgs eArgs)
		{
			if( eArgs.KeyCode == System.Windows.Forms.Keys.Escape )
			{
				// Escape leaves spawn-point painting by switching the area viewer back to object
				// selection.
				NWN2AreaViewer.MouseMode = MouseMode.SelectObjects;
			}
		}

		public void Detach()
		{
			m_cParent = null;
		}

		public void OnKeyUp(object oSender, OEIShared.UI.Input.EPKeyEventArgs eArgs)
		{
		}

		public void OnMouseMove(object oSender, OEIShared.UI.Input.EPMouseEventArgs eArgs)
		{
		}

		public object Tag
		{
			get { return m_cTag; }
			set { m_cTag = value; }
		}
		#endregion

		public void OnMouseButtonHeld(object oSender, ref bool bCancel)
		{
		}

		public void OnKeyPress(object oSender, OEIShared.UI.Input.EPKeyPressEventArgs eArgs)
		{
		}

		public void OnMouseWheel(object oSender, OEIShared.UI.Input.EPMouseEventArgs eArgs)
		{
		}

		public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
			// Cancels a plain left-button drag, using the same Ctrl test as the click.
			if (cPanel.LeftButton && ((Control.ModifierKeys & Keys.Control) == 0))
				bCancel = true;
		}

		#region Private Methods
		private void OnTerrainPickResult(byte[] abResponse, ref bool bFound)
		{
			if (bFound) return;

			// read response in
			MemoryStream cMS = new MemoryStream(abResponse);
			BinaryReader cBR = new BinaryReader(cMS);

			int iSceneID = cBR.ReadInt32();
			// The reply is read in a fixed order: an int32 scene ID, an int32 chunk flag, then the
			// picked point read by CommonUtils.ReadVector3; changing the reply layout breaks every
			// read after it.
			if (iSceneID != m_cParent.NDWindow.Scene.ID)
			{
				throw new Exception("Chunk picked on different scene than view.");
			}

			int iFoundChunk = cBR.ReadInt32();
			Microsoft.DirectX.Vector3 pickedPoint = CommonUtils.ReadVector3(cBR);

			// A zero flag means the click missed the terrain.
			if (iFoundChunk == 0)	//Didn't find a chunk, so return
			{
				return;
			}

			NWN2AreaViewer cAreaViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if (cAreaViewer == null) return;

			NWN2Toolset.NWN2.Data.TypedCollections.NWN2InstanceCollection items =  cAreaViewer.SelectedInstances;
			// Only the first selected instance is checked; if it is not an encounter, nothing is
			// added, even when later selected instances are encounters.
			if (items.Count == 0) return;

			NWN2Toolset.NWN2.Data.Instances.NWN2EncounterInstance encounter = items[0] as NWN2Toolset.NWN2.Data.Instances.NWN2EncounterInstance;
			if (encounter == null) return;

			OEIShared.NetDisplay.NetDisplayManager mgr = NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance;

			NWN2Toolset.NWN2.Data.Templates.NWN2EncounterSpawnPoint point = new NWN2Toolset.NWN2.Data.Templates.NWN2EncounterSpawnPoint();
			point.Position = pickedPoint;

			encounter.SpawnPoints.Add(point);


			if (point != null)
			{
				// The display objects whose tag is the new point get a floaty height and then a
				// finalized move with a zero offset.
				OEIShared.NetDisplay.NetDisplayObjectCollection objs = mgr.Objects.GetObjectsByTag(point);
				mgr.SetFloatyHeight(objs, true);
				OEIShared.NetDisplay.NetDisplayManager.Instance.MoveObjects(
				   objs,
				   ChangeType.Finalize,
					true,
					new Microsoft.DirectX.Vector3(0, 0, 0));
			}
		}
		#endregion
	}
}

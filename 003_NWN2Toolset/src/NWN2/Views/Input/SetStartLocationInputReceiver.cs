/*
 * Sets a module's start location by clicking the terrain in an area view. Releasing the left
 * button with no modifier keys sends a terrain pick and waits for the matching reply. If the pick
 * hit terrain, the module's entry area, position and orientation are set from the area shown in
 * the viewer held in Tag.
 */
using System;
using OEIShared.UI.Input;
using OEIShared.UI;
using System.Windows.Forms;
using NWN2Toolset.NWN2.NetDisplay;
using OEIShared.NetDisplay;
using System.IO;
using NWN2Toolset.NWN2.Data;
using Microsoft.DirectX;


namespace NWN2Toolset.NWN2.Views.Input
{
	public class SetStartLocationInputReceiver : IElectronPanelInputReceiver
	{
		#region Private Variables
		private OEIShared.UI.ElectronPanel m_cParent = null;
		private object m_cTag = null;
		#endregion


		#region IElectronPanelInputReceiver Members
		#region Public Methods
		public SetStartLocationInputReceiver()
		{
		}

		/// <summary>
		/// A press does nothing; the start location is set when the button is released, in
		/// OnMouseUp.
		/// </summary>
		public void OnMouseDown(object oSender, EPMouseEventArgs eArgs)
		{
		}

		public void Attach(OEIShared.UI.ElectronPanel cPanel)
		{
			m_cParent = cPanel;
		}

		public void Detach()
		{
			m_cParent = null;
		}

		public void OnMouseUp(object oSender, OEIShared.UI.Input.EPMouseEventArgs eArgs)
		{
			// Requires that no modifier keys at all are held, so a Ctrl-, Shift- or Alt-click is
			// ignored. OnMouseDrag uses the same test.
			if (eArgs.Button == MouseButtons.Left && (Control.ModifierKeys == Keys.None))
			{
				byte[] ResponseBytes = null;
				bool bFound = false;

				// The pick and the wait for its reply, matched by iPickID, happen inside one
				// synchronized operation.
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();

				int iPickID = NWN2NetDisplayManager.Instance.TerrainPick(
							m_cParent.NDWindow,
							eArgs.X, eArgs.Y);

				// Wait for a response
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(
					OEIShared.NetDisplay.NetDisplayMessageType.TerrainDressPickResult,
					out ResponseBytes, iPickID); //get the message we asked for

				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

				if (ResponseBytes != null)
				{
					OnTerrainPickResult(ResponseBytes, ref bFound);
				}

				eArgs.Handled = true;
			}
		}

		public object Tag
		{
			get { return m_cTag; }
			set { m_cTag = value; }
		}

		public void OnMouseWheel(object oSender, EPMouseEventArgs eArgs)
		{
		}

		public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
			if (cPanel.LeftButton && (Control.ModifierKeys == Keys.None))
				bCancel = true;
		}

		public void OnMouseMove(object oSender, EPMouseEventArgs eArgs)
		{
		}

		public void OnKeyUp(object oSender, OEIShared.UI.Input.EPKeyEventArgs eArgs)
		{
		}

		public void OnKeyDown(object oSender, OEIShared.UI.Input.EPKeyEventArgs eArgs)
		{
		}

		public void OnKeyPress(object oSender, OEIShared.UI.Input.EPKeyPressEventArgs eArgs)
		{
		}

		public void OnMouseButtonHeld(object oSender, ref bool bCancel)
		{			
		}

		public void OnLostFocus(object oSender, EventArgs eArgs)
		{
		}

		public bool FocusOn(Microsoft.DirectX.Vector3 cPosition)
		{
			return false;
		}

		public bool ProcessDialogKey(Keys keyData)
		{
			return true;
		}
		#endregion
		#endregion


		#region Private Methods
		private void OnTerrainPickResult(byte[] abResponse, ref bool bFound)
		{
			if (bFound)
				return;

			// read response in
			MemoryStream cMS = new MemoryStream(abResponse);
			BinaryReader cBR = new BinaryReader(cMS);

			// The reply layout is an int32 scene ID at byte 0, an int32 chunk flag at byte 4, then
			// X, Y and Z floats at bytes 8, 12 and 16, for 20 bytes read in total.
			int iSceneID = cBR.ReadInt32();
			if (iSceneID != m_cParent.NDWindow.Scene.ID)
			{
				throw new Exception("Chunk picked on different scene than view.");
			}

			int iFoundChunk = cBR.ReadInt32();
			float fWorldX = cBR.ReadSingle();
			float fWorldY = cBR.ReadSingle();
			float fWorldZ = cBR.ReadSingle();


			if (iFoundChunk == 0)	//Didn't find a chunk, so return
			{
				return;
			}

			// Tag must hold this view's NWN2AreaViewer; the area and its module come from Tag, not
			// from the active viewer.
			NWN2AreaViewer cAreaViewer = this.Tag as NWN2AreaViewer;
			NWN2GameModule cModule = cAreaViewer.Area.Module as NWN2GameModule;
			if( cModule == null )
				return;

			cModule.ModuleInfo.EntryArea = cAreaViewer.Area.AreaResource;
			cModule.ModuleInfo.EntryPosition = new Vector3( fWorldX, fWorldY, fWorldZ );
			// The orientation is reset to identity on every click, so any earlier entry facing is
			// replaced.
			cModule.ModuleInfo.EntryOrientation = OEIShared.OEIMath.RHQuaternion.Identity;
		}
		#endregion
	}
}

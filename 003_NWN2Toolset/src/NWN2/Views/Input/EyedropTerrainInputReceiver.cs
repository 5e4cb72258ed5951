using System;
using System.Windows.Forms;

using ExoNet;
using ExoNet.Common;

using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.UI;
using OEIShared.UI.Input;

using NWN2Toolset;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.Views.Input
{
	/// <summary>
	/// This input handler handles eyeing-hight on the terrain
	/// </summary>
	public class EyedropTerrainInputReceiver : IElectronPanelInputReceiver
	{
		/// <summary>
		/// Holds whatever a caller attaches through Tag. Nothing here reads it.
		/// </summary>
		private object m_oTag;

		//The overall electron panel
		private ElectronPanel m_cPanel;

		/// <summary>
		/// Constructs a EyedropTerrainInputReceiver
		/// </summary>
		public EyedropTerrainInputReceiver()
		{
		}

		#region IInputReceiver handlers
		
		/// <summary>
		/// Called whenever the mouse button goes down on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public void OnMouseDown(object oSender, EPMouseEventArgs eArgs)
		{
			if (eArgs.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Control) == 0)
			{
				eArgs.Handled = true;
			}
		}

		/// <summary>
		/// Called whenever this input-receiver is given control of the input
		/// </summary>
		/// <param name="cPanel">The panel that made this input receiver active</param>
		public void Attach(ElectronPanel cPanel)
		{
			// The panel is needed by OnMouseUp and HandleMessage, so Attach must run before any
			// click is handled.
			m_cPanel = cPanel;
		}

		/// <summary>
		/// Called whenever this input-receiver is giving up control of the input
		/// </summary>
		public void Detach()
		{
			m_cPanel = null;
		}

		/// <summary>
		/// Called whenever the mouse button goes up on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public void OnMouseUp(object oSender, EPMouseEventArgs eArgs)
		{
			// A Ctrl+left click is left for other handlers. A plain left click picks the terrain
			// height under the cursor.
			if (eArgs.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Control) == 0)
			{
				byte[] abMessage = null;
				bool bEscape = false;

				// The pick is a request and reply with the display. The returned id ties the
				// TerrainPickResults reply to this request, and the wait happens inside the
				// synchronized section.
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
				int nMessageId = NWN2NetDisplayManager.Instance.TerrainPick(m_cPanel.NDWindow, eArgs.X, eArgs.Y);
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(OEIShared.NetDisplay.NetDisplayMessageType.TerrainPickResults, out abMessage, nMessageId);
				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

				//Intersect against the terrain (and nothing else)

				if (abMessage != null)
				{
					HandleMessage(abMessage, ref bEscape);
				}
				
				eArgs.Handled = true;
				return;
			}

			// A right click ends eyedropping and puts the area viewer back into terrain painting.
			if (eArgs.Button == MouseButtons.Right)
			{
				NWN2AreaViewer cAreaViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
				if (cAreaViewer != null)
				{
					NWN2AreaViewer.MouseMode = MouseMode.PaintTerrain;
				}

				eArgs.Handled = true;
			}
		}
		
		#endregion IInputReceiver handlers

		#region IElectronPanelInputReceiver handlers
		
		/// <summary>
		/// An object which can be attached to the input-receiver
		/// </summary>
		public object Tag
		{
			get
			{
				return m_oTag;
			}
			set
			{
				m_oTag = value;
			}
		}
		
		/// <summary>
		/// Called whenever the mouse wheel is moved on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public void OnMouseWheel(object oSender, EPMouseEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever the mouse is being dragged on the render panel
		/// </summary>
		/// <param name="cPanel">The panel with the current mouse drag state</param>
		/// <param name="bCancel">Whether the input receiver is cancelling remaining input handlers from receiving ticks this frame</param>
		public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
			// A plain left drag stops the remaining receivers from getting drag ticks this frame.
			if (cPanel.LeftButton && (Control.ModifierKeys & Keys.Control) == 0)
			{
				//Total input cancellation
				bCancel = true;
			}
		}
		
		/// <summary>
		/// Called whenever the mouse is moved on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public void OnMouseMove(object oSender, EPMouseEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever a key is released in an intercepted manner
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public void OnKeyUp(object oSender, EPKeyEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever a key is pressed in an intercepted manner
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public void OnKeyDown(object oSender, EPKeyEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever a key is pressed on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs)
		{
		}		

		/// <summary>
		/// Called whenever the mouse is being held
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="bCancel">Whether the input receiver is cancelling remaining input handlers from receiving ticks this frame</param>
		public void OnMouseButtonHeld(object oSender, ref bool bCancel)
		{
		}

		/// <summary>
		/// Called when focus is lost on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The generic event arguments</param>
		public void OnLostFocus(object oSender, EventArgs eArgs)
		{
		}

		/// <summary>
		/// An input handler should fire off an event to the interested parties should a FocusCommand message be sent
		/// </summary>
		/// <param name="cPosition">Desired focus position</param>
		/// <returns>True if an event was fired, false otherwise</returns>
		public bool FocusOn(Vector3 cPosition)
		{
			return false;
		}

		/// <summary>
		/// Should be used whenever we are expecting input from the user (in a dialog or wait mode, for example)
		/// </summary>
		/// <param name="keyData">The key data</param>
		public bool ProcessDialogKey(Keys keyData)
		{
			// Every key is reported as processed.
			return true;
		}
		
		#endregion IElectronPanelInputHandler handlers

		private void HandleMessage(byte[] abMessage, ref bool bEscape)
		{
			//Return immediately if the event has already been handled (the argument is passed around so that many many event handlers can be attached and share the respective data values)
			if (bEscape)
			{
				return;
			}

			System.IO.BinaryReader cReader = new System.IO.BinaryReader(new System.IO.MemoryStream(abMessage));
			
			// Reply layout is scene id (int), brush count (int), then three floats, of which the
			// third is the height.
			int nSceneId = cReader.ReadInt32();
			// A reply for a different scene than the one this panel shows throws here, and the
			// exception leaves OnMouseUp unhandled.
			if (nSceneId != m_cPanel.NDWindow.Scene.ID)
			{
				throw new Exception("Terrain pick results are out of sync!");
			}
			int nBrushCount = cReader.ReadInt32();

			//Conservatively assume only one
			cReader.ReadSingle();
			cReader.ReadSingle();
			float fHeight = cReader.ReadSingle();


			// The floats are read before this check, so even an empty pick must carry them.
			if (nBrushCount == 0)
			{
				//Then we didn't pick against anything - ignore the message
				return;
			}

			// The height goes to the terrain editor first. The mode switches back to painting only
			// when the active viewer is an area viewer.
			NWN2ToolsetMainForm.App.TerrainEditor.SetEyedropedHeightValue(fHeight);

			NWN2AreaViewer cAreaViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if (cAreaViewer != null)
			{
				NWN2AreaViewer.MouseMode = MouseMode.PaintTerrain;
			}
		}
	}
}

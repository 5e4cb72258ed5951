/*
 * Lets the user grab and transform the current selection in an ElectronPanel's scene with the
 * mouse. A button press runs a synchronous pick through the SynchronousNetDisplayManager and
 * remembers which already-selected object lies under the cursor. Left drags then either follow the
 * terrain under the cursor or, with Alt, raise and lower the selection, and right drags rotate
 * each selected object. Each change is sent to the display manager and copied onto the local
 * NetDisplayObject, and then the panel's ObjectTransformChanged callback is raised. Attach must
 * come before any press or drag because the handlers read the attached panel, and the press, drag
 * and release handlers share the grabbed object and a moved flag.
 */
using System;
using OEIShared.NetDisplay;
using OEIShared.UI;
using System.Windows.Forms;
using Microsoft.DirectX;
using OEIShared.UI.Input;
using OEIShared.OEIMath;
using System.IO;

namespace NWN2Toolset.NWN2.Views.Input
{
	public class SelectCameraInputReceiver : IElectronPanelInputReceiver
	{
		public SelectCameraInputReceiver()
		{ }

		public void Attach(ElectronPanel cPanel)
		{
			this.m_panel = cPanel;
		}

		public void Detach()
		{
			this.m_panel = null;
		}

		public void OnMouseUp(object oSender, EPMouseEventArgs eArgs)
		{
			SynchronousNetDisplayManager cManager = NetDisplayManager.Instance as SynchronousNetDisplayManager;
			// Middle clicks, and right clicks without Shift or Alt, are not acted on here; they
			// only drop the grabbed object.
			if ((cManager == null) ||
			   (eArgs.Button == MouseButtons.Middle) ||
			   ((eArgs.Button == MouseButtons.Right) && ((Control.ModifierKeys & Keys.Shift) == 0) && ((Control.ModifierKeys & Keys.Alt) == 0)))
			{
				m_mouseSelectObject = null;
				return;
			}

			// Only a release that ends a drag which acted is marked handled, so a release without
			// movement stays unhandled.
			if (m_moved)
				eArgs.Handled = true;

			m_mouseSelectObject = null;
		}

		public void OnMouseDown(object oSender, EPMouseEventArgs eArgs)
		{
			// Reset on every press; OnMouseDrag sets it once a left or right drag acts on a
			// non-empty selection.
			m_moved = false;
			SynchronousNetDisplayManager cManager = NetDisplayManager.Instance as SynchronousNetDisplayManager;
			if ((cManager == null) ||
			   (eArgs.Button == MouseButtons.Middle) ||
			   ((eArgs.Button == MouseButtons.Right) && ((Control.ModifierKeys & Keys.Shift) == 0) && ((Control.ModifierKeys & Keys.Alt) == 0)))
				return;

			// The sender is taken to be a MousePanel inside an ElectronPanel; the pick uses that
			// panel's window, while OnPickResultsMessage checks the reply against m_panel's scene.
			MousePanel cPanel = oSender as MousePanel;
			ElectronPanel cEPanel = cPanel.Parent as ElectronPanel;
			byte[] baData = null;
			bool bDone = false;

			// The pick request and the wait for its reply form one synchronized operation, and the
			// cookie returned by Pick ties the awaited _NDResultPickResults message to this
			// request.
			cManager.BeginSynchronizedOperation();
			int nCookie = cManager.Pick(cEPanel.NDWindow, (int)eArgs.X, (int)eArgs.Y, false);
			cManager.WaitForMessageSynchronous(NetDisplayMessageType._NDResultPickResults, out baData, nCookie);
			cManager.EndSynchronizedOperation();
			if (baData != null)
				OnPickResultsMessage(baData, ref bDone);
		}

		public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
			SynchronousNetDisplayManager cManager = NetDisplayManager.Instance as SynchronousNetDisplayManager;
			if (cManager == null)
				return;
			// Drags change nothing while the selection is empty.
			if (m_panel.NDWindow.Scene.Selection.Count > 0)
			{
				if (cPanel.LeftButton)
				{
					m_moved = true;
					// Dragging from a grabbed object without Control cancels the panel's default
					// drag; without Alt the selection then follows the terrain point under the
					// cursor.
					if ((m_mouseSelectObject != null) && (!cPanel.ControlKey))
					{
						bCancel = true;
						if ((Control.ModifierKeys & Keys.Alt) == 0)
						{
							byte[] baTerrainData = null;
							bool bTerrainDone = false;
							cManager.BeginSynchronizedOperation();
							int nTerrainCookie = NetDisplayManager.Instance.TerrainPick(m_panel.NDWindow, cPanel.MouseX, cPanel.MouseY);
							cManager.WaitForMessageSynchronous(NetDisplayMessageType._NDResultTerrainPickResults, out baTerrainData, nTerrainCookie);
							cManager.EndSynchronizedOperation();
							if ((baTerrainData != null))
								OnTerrainPickResultsMessage(baTerrainData, ref bTerrainDone);
						}
					}

					// Alt moves the whole selection along world Z by -YDelta * 0.02, so YDelta 10
					// gives (0, 0, -0.2). This runs even without a grabbed object, and the same
					// delta is added to each local Position to match the throttled move.
					if ((Control.ModifierKeys & Keys.Alt) != 0)
					{
						Vector3 cDelta = new Vector3(0, 0, 1.0f);
						cDelta.Scale((float)-cPanel.YDelta * 0.02f);
						NetDisplayManager.Instance.MoveSelection(m_panel.NDWindow.Scene, ChangeType.Throttle, false, cDelta);
						foreach (NetDisplayObject object2 in m_panel.NDWindow.Scene.Selection)
							object2.Position = object2.Position + cDelta;
						if (m_panel.ObjectTransformChanged != null)
							m_panel.ObjectTransformChanged(m_panel.NDWindow.Scene.Selection);
					}
				}
				// Right drags rotate each selected object separately, about axes taken from its
				// own orientation; a single call can run both the left and right branches.
				if (cPanel.RightButton)
				{
					m_moved = true;
					bCancel = true;
					foreach (NetDisplayObject cObject in m_panel.NDWindow.Scene.Selection)
					{
						RHQuaternion cRotation = RHQuaternion.Identity;
						Vector3 cZAxis = new Vector3(0, 0, 1);
						Vector3 cXAxis = new Vector3(1, 0, 0);
						Vector3 cYAxis = new Vector3(0, 1, 0);
						RHMatrix cMatrix = RHMatrix.Identity;
						RHQuaternion cObjectY = cObject.Orientation;
						// The object's local Z, X and Y axes, found by rotating the world unit
						// axes by its orientation.
						cZAxis = cObjectY.TransformCoordinate(cZAxis);
						RHQuaternion cObject2 = cObject.Orientation;
						cXAxis = cObject2.TransformCoordinate(cXAxis);
						cYAxis = cObject.Orientation.TransformCoordinate(cYAxis);
						// Alt without Control turns the object only about its local Y axis, by
						// -XDelta * 0.01 radians.
						if (((Control.ModifierKeys & Keys.Alt) != 0) && (!cPanel.ControlKey)) //Left Right
						{
							RHQuaternion cQ1 = RHQuaternion.Identity;
							cQ1.RotateAxis(cYAxis, (float)-cPanel.XDelta * 0.01f);
							cRotation = cQ1;
						}
						else
						{
							RHQuaternion cHorz = RHQuaternion.Identity;
							RHQuaternion cVert = RHQuaternion.Identity;
							RHQuaternion cCross = RHQuaternion.Identity;
							// Deltas are scaled by 0.01 radians per unit and wrapped into [-π, π];
							// YDelta 400 gives 4.0, which becomes 4.0 - 2π ≈ -2.28.
							float fYaw = (float)cPanel.YDelta * 0.01f;
							while (fYaw < -(Math.PI)) fYaw += (float)(2 * Math.PI);
							while (fYaw > (Math.PI)) fYaw -= (float)(2 * Math.PI);
							float fPitch = (float)cPanel.XDelta * 0.01f;
							while (fPitch < -(Math.PI)) fPitch += (float)(2 * Math.PI);
							while (fPitch > (Math.PI)) fPitch -= (float)(2 * Math.PI);
							// fYaw turns about the local X axis and fPitch about the local Z axis;
							// cCross has a zero angle and stays the identity.
							cVert.RotateAxis(cXAxis, -fYaw);
							cHorz.RotateAxis(cZAxis, -fPitch);
							cCross.RotateAxis(cYAxis, 0);
							cRotation = cObject.Orientation;
							cVert.Multiply(cHorz);
							cCross.Multiply(cVert);
							cRotation.Multiply(cCross);
							// The result is rebuilt as a look-at orientation from the origin
							// toward the rotated local Y axis, with world Z as up, so any tilt
							// about that forward axis is dropped.
							cRotation = RHQuaternion.RotationMatrix(RHMatrix.LookAtRH(Vector3.Empty, cRotation.TransformCoordinate(new Vector3(0, 1, 0)), new Vector3(0, 0, 1)));
						}
						// Set replaces the displayed orientation, and the local copy is updated to
						// match.
						NetDisplayManager.Instance.RotateObject(cObject, ChangeType.Set, cRotation);
						cObject.Orientation = cRotation;
					}
					if (m_panel.ObjectTransformChanged != null)
						m_panel.ObjectTransformChanged(m_panel.NDWindow.Scene.Selection);
				}
			}
		}

		public void OnMouseWheel(object oSender, EPMouseEventArgs eArgs)
		{
		}

		public void OnMouseMove(object oSender, EPMouseEventArgs eArgs)
		{
		}

		public void OnKeyUp(object oSender, EPKeyEventArgs eArgs)
		{
		}

		public void OnKeyDown(object oSender, EPKeyEventArgs eArgs)
		{
		}

		public void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs)
		{
		}

		public void OnMouseButtonHeld(object oSender, ref bool bCancel)
		{
		}

		public void OnLostFocus(object oSender, EventArgs eArgs)
		{}

		public bool FocusOn(Vector3 cPosition)
		{
			return false;
		}

		public object Tag
		{
			get
			{
				return this.m_oTag;
			}
			set
			{
				this.m_oTag = value;
			}
		}

		public bool ProcessDialogKey(System.Windows.Forms.Keys keyData) { return true; }

		/// <summary>
		/// Decodes a pick reply and keeps, in m_mouseSelectObject, the picked object that is
		/// already selected; if several are, the last one in the reply wins. A reply for another
		/// scene leaves it null and bDone false.
		/// </summary>
		private void OnPickResultsMessage(byte[] baData, ref bool bDone)
		{
			NDPickResultsMessage cPRMessage = new NDPickResultsMessage(baData);
			m_mouseSelectObject = null;
			if (cPRMessage.SceneID == m_panel.NDWindow.Scene.ID)
			{
				for (int i = 0; i < cPRMessage.Count; i++)
				{
					NetDisplayObject cObject = m_panel.NDWindow.Scene.Objects.GetObjectByID(cPRMessage.ObjectIDs[i]);
					if (m_panel.NDWindow.Scene.Selection.Contains(cObject))
						m_mouseSelectObject = cObject;
				}
				bDone = true;
			}
		}

		private void OnTerrainPickResultsMessage(byte[] baData, ref bool bDone)
		{
			// The reply holds an int scene ID, which must match or an exception is thrown, then an
			// int that stops the move when zero, then three floats for the hit position.
			MemoryStream cMemory = new MemoryStream(baData);
			BinaryReader cReader = new BinaryReader(cMemory);
			if (cReader.ReadInt32() != m_panel.NDWindow.Scene.ID)
				throw new Exception("Scene ID mismatch");
			int nX = cReader.ReadInt32();
			float fX = cReader.ReadSingle();
			float fY = cReader.ReadSingle();
			float fZ = cReader.ReadSingle();
			if (nX == 0) return;
			Vector3 cDelta = new Vector3(fX, fY, fZ);
			// Only X and Y follow the hit point, so heights are kept: a grabbed object at (10, 5,
			// 2) and a hit at (12, 8, 3) give a delta of (2, 3, 0), which lands the grabbed object
			// at (12, 8, 2) and shifts every selected object by the same amount.
			if (m_mouseSelectObject != null)
			{
				cDelta.X -= m_mouseSelectObject.Position.X;
				cDelta.Y -= m_mouseSelectObject.Position.Y;
				cDelta.Z = 0.0f;
				NetDisplayManager.Instance.MoveSelection(m_panel.NDWindow.Scene, ChangeType.Throttle, false, cDelta);
				foreach (NetDisplayObject object2 in m_panel.NDWindow.Scene.Selection)
					object2.Position = object2.Position + cDelta;
				if (m_panel.ObjectTransformChanged != null)
					m_panel.ObjectTransformChanged(m_panel.NDWindow.Scene.Selection);
			}
			else
				NetDisplayManager.Instance.MoveSelection(m_panel.NDWindow.Scene, ChangeType.Set, true, cDelta);
		}

		/// <summary>
		/// Set by Attach and cleared by Detach; the drag and pick handlers dereference it.
		/// </summary>
		private ElectronPanel m_panel;
		private int m_nLastMouseX;
		private int m_nLastMouseY;
		private object m_oTag = null;
		/// <summary>
		/// True once a drag has acted during the current press; OnMouseUp uses it to decide whether
		/// to mark the release handled.
		/// </summary>
		private bool m_moved = false;
		/// <summary>
		/// The selected object under the cursor at the last press; it is cleared on every release.
		/// </summary>
		private NetDisplayObject m_mouseSelectObject = null;
	}
}

using System.Windows.Forms;

using ExoNet;
using ExoNet.Common;

using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.OEIMath;
using OEIShared.UI;
using OEIShared.UI.Input;
using OEIShared.Utils;

using NWN2Toolset;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.Views.Input
{
	/// <summary>
	/// This input handler is an input handler which receives no input other than keyboard input for the static camera preview
	/// </summary>
	public class StaticCameraPreviewInputReceiver : KeyInputReceiver
	{
		private NWN2InstanceCollection m_colInstances;

		/// <summary>
		/// Constructs a StaticCameraPreviewInputReceiver
		/// </summary>
		public StaticCameraPreviewInputReceiver()
		{
		}

		/// <summary>
		/// Never cancel the arrow keys from trickling down, for movement
		/// </summary>
		public override bool ProcessDialogKey(Keys keyData)
		{
			// Returning false for the arrows lets them pass on to the key handling that moves
			// objects. Every other key is reported as processed here.
			switch (keyData)
			{
				case Keys.Left://an arrow key
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return false;
				default:
					return true;
			}
		}
		

		/// <summary>
		/// Called whenever the mouse button goes down on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public override void OnMouseDown(object oSender, EPMouseEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever this input-receiver is given control of the input
		/// </summary>
		/// <param name="cPanel">The panel that made this input receiver active</param>
		public override void Attach(ElectronPanel cPanel)
		{
			base.Attach (cPanel);
		}

		/// <summary>
		/// Called whenever this input-receiver is giving up control of the input
		/// </summary>
		public override void Detach()
		{
			base.Detach();
		}

		/// <summary>
		/// Called whenever the mouse button goes up on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public override void OnMouseUp(object oSender, EPMouseEventArgs eArgs)
		{
		}

		/// <summary>
		/// Returning false means no focus event is raised from this preview.
		/// </summary>
		public override bool FocusOn(Vector3 cPosition)
		{
			return false;
		}
		
		#region IInputReceiver handlers

		/// <summary>
		/// Called whenever a key is pressed in an intercepted manner
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public override void OnKeyDown(object oSender, EPKeyEventArgs eArgs)
		{
			base.OnKeyDown (oSender, eArgs);
		}

		/// <summary>
		/// Called whenever a key is released in an intercepted manner
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public override void OnKeyUp(object oSender, EPKeyEventArgs eArgs)
		{
			base.OnKeyUp (oSender, eArgs);
		}
		

		/// <summary>
		/// Called whenever the mouse is moved on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public override void OnMouseMove(object oSender, EPMouseEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever the mouse is being held
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="bCancel">Whether the input receiver is cancelling remaining input handlers from receiving ticks this frame</param>
		public override void OnMouseButtonHeld(object oSender, ref bool bCancel)
		{
		}

		#endregion IInputReceiver handlers

		#region KeyInputReceiver Overrides

		/// <summary>
		/// Called whenever a key is pressed on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public override void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever the mouse wheel is moved on the render panel
		/// </summary>
		/// <param name="oSender">The sender object</param>
		/// <param name="eArgs">The Electron panel event arguments</param>
		public override void OnMouseWheel(object oSender, EPMouseEventArgs eArgs)
		{
		}

		/// <summary>
		/// Called whenever the mouse is being dragged on the render panel
		/// </summary>
		/// <param name="cPanel">The panel with the current mouse drag state</param>
		/// <param name="bCancel">Whether the input receiver is cancelling remaining input handlers from receiving ticks this frame</param>
		public override void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
		}

		/// <summary>
		/// Called to handle all currently pressed keys (all keys in this map are true)
		/// </summary>
		protected override void HandlePressedKeys()
		{
			// Nothing moves until a caller assigns Instances.
			if (Instances == null)
			{
				return;
			}

			// The rate is 0.0003 units per millisecond of UpdateDelta, so a 20 ms update moves
			// 0.006. Opposite keys cancel to a zero vector, but bMove is still set.
			Vector3 vMoveSpeed = Vector3.Empty;
			bool bMove = false;
			if (KeyMapping[Keys.Left])
			{
				vMoveSpeed.X -= 0.0003f * UpdateDelta.Milliseconds;
				bMove = true;
			}
			if (KeyMapping[Keys.Right])
			{
				vMoveSpeed.X += 0.0003f * UpdateDelta.Milliseconds;
				bMove = true;
			}
			if (KeyMapping[Keys.Up])
			{
				vMoveSpeed.Z += 0.0003f * UpdateDelta.Milliseconds;
				bMove = true;
			}
			if (KeyMapping[Keys.Down])
			{
				vMoveSpeed.Z -= 0.0003f * UpdateDelta.Milliseconds;
				bMove = true;
			}

			// With no arrow key down, the instances are left untouched.
			if (!bMove)
			{
				return;
			}

			foreach (INWN2SituatedInstance cInstance in Instances)
			{
				// Vector3 is a struct, so each instance rotates its own copy and vMoveSpeed stays
				// in local terms for the next instance.
				Vector3 vMove = vMoveSpeed;
				// Rotating by the instance's orientation makes Left and Right move along its own X
				// axis and Up and Down along its own Z axis, not the world axes.
				vMove = RHMatrix.RotationQuaternion(cInstance.Orientation).TransformCoordinate(vMove);

				cInstance.Position += vMove;
			}
		}

		#endregion KeyInputReceiver Overrides

		#region Accessors
		
		public NWN2InstanceCollection Instances
		{
			get
			{
				return m_colInstances;
			}

			set
			{
				m_colInstances = value;
			}
		}

		#endregion
	}
}

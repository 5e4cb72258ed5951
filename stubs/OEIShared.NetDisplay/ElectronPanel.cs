// plain stand-in for the renderer panel (OEIShared.UI.ElectronPanel, MousePanel), its input receivers (OEIShared.UI.Input) and the device wrappers: a plain Panel, nothing is drawn; setting its scene's selection raises SelectionChanged
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.DirectX;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;
using OEIShared.UI.Input;

namespace OEIShared.UI
{
	public class MousePanel : Panel
	{
		public int MouseX, MouseY, XDelta, YDelta;
		public bool ButtonHeld;

		public bool LeftButton { get { return (MouseButtons & MouseButtons.Left) != 0; } }
		public bool RightButton { get { return (MouseButtons & MouseButtons.Right) != 0; } }
		public bool MiddleButton { get { return (MouseButtons & MouseButtons.Middle) != 0; } }
		public bool ControlKey { get { return (ModifierKeys & Keys.Control) != 0; } }
		public bool ShiftKey { get { return (ModifierKeys & Keys.Shift) != 0; } }

		protected override void OnMouseMove(MouseEventArgs e)
		{
			XDelta = e.X - MouseX;
			YDelta = e.Y - MouseY;
			MouseX = e.X;
			MouseY = e.Y;
			base.OnMouseMove(e);
		}
	}

	public class DirectInputWrapper
	{
		public static readonly DirectInputWrapper Instance = new DirectInputWrapper();
		private IntPtr m_hWindow;

		public void Initialize(Control cControl) { m_hWindow = cControl.Handle; }
		public void Update() { }
	}

	public class Direct3DWrapper
	{
		public static readonly Direct3DWrapper Instance = new Direct3DWrapper();
		private IntPtr m_hWindow;

		public void Initialize(Control cControl) { m_hWindow = cControl.Handle; }
	}

	public class ElectronPanel : UserControl
	{
		private List<IElectronPanelInputReceiver> m_cReceivers = new List<IElectronPanelInputReceiver>();
		private NetDisplayScene m_cScene;
		private NetDisplayWindow m_cWindow;
		private MousePanel m_cMousePanel = new MousePanel();

		public NDOChangedHandler ObjectTransformChanged;
		public EventHandler SelectionChanged;
		public event EventHandler DisplayContextMenu;
		public IElectronPanelInputReceiver CameraMovementReceiver = new NWN1InputCameraReceiver();
		public Vector3 CameraPosition;
		public RHQuaternion CameraOrientation = RHQuaternion.Identity;

		public ElectronPanel()
		{
			m_cMousePanel.Dock = DockStyle.Fill;
			m_cMousePanel.MouseDown += delegate(object o, MouseEventArgs e) { foreach (IElectronPanelInputReceiver r in Receivers) r.OnMouseDown(o, new EPMouseEventArgs(e)); };
			m_cMousePanel.MouseUp += delegate(object o, MouseEventArgs e) { foreach (IElectronPanelInputReceiver r in Receivers) r.OnMouseUp(o, new EPMouseEventArgs(e)); };
			m_cMousePanel.MouseMove += delegate(object o, MouseEventArgs e) { foreach (IElectronPanelInputReceiver r in Receivers) r.OnMouseMove(o, new EPMouseEventArgs(e)); };
			m_cMousePanel.MouseWheel += delegate(object o, MouseEventArgs e) { foreach (IElectronPanelInputReceiver r in Receivers) r.OnMouseWheel(o, new EPMouseEventArgs(e)); };
			Controls.Add(m_cMousePanel);
		}

		public NetDisplayScene Scene { get { return m_cScene; } set { m_cScene = value; } }
		public NetDisplayWindow NDWindow { get { return m_cWindow; } }
		public MousePanel MousePanel { get { return m_cMousePanel; } }

		private List<IElectronPanelInputReceiver> Receivers { get { return new List<IElectronPanelInputReceiver>(m_cReceivers); } }

		public void OpenWindow()
		{
			if (m_cScene == null)
				NetDisplayManager.Instance.AddScene(out m_cScene);
			NetDisplayManager.Instance.OpenWindow(Handle, m_cScene, out m_cWindow);
			m_cScene.SelectionSet += OnSceneSelectionSet;
		}

		// A renderer reports a changed selection of the panel's scene back, and the panel raises SelectionChanged.
		private void OnSceneSelectionSet(object oSender, EventArgs eArgs)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		// A panel shown without an opened window gets one (on a scene of its own) before its Load handlers run.
		protected override void OnLoad(EventArgs e)
		{
			if (m_cWindow == null)
				OpenWindow();
			base.OnLoad(e);
		}

		public void CloseWindow()
		{
			if (m_cWindow != null)
			{
				m_cWindow.Scene.SelectionSet -= OnSceneSelectionSet;
				NetDisplayManager.Instance.CloseWindow(m_cWindow);
			}
		}

		public void AddInputReceiver(IElectronPanelInputReceiver cReceiver)
		{
			m_cReceivers.Add(cReceiver);
			cReceiver.Attach(this);
		}

		public void RemoveInputReceiver(IElectronPanelInputReceiver cReceiver)
		{
			if (m_cReceivers.Remove(cReceiver))
				cReceiver.Detach();
		}

		public void FocusOn(Vector3 vPosition) { CameraPosition = vPosition; }

		protected override void OnKeyDown(KeyEventArgs e) { foreach (IElectronPanelInputReceiver r in Receivers) r.OnKeyDown(this, new EPKeyEventArgs(e.KeyData)); }
		protected override void OnKeyUp(KeyEventArgs e) { foreach (IElectronPanelInputReceiver r in Receivers) r.OnKeyUp(this, new EPKeyEventArgs(e.KeyData)); }
		protected override void OnKeyPress(KeyPressEventArgs e) { foreach (IElectronPanelInputReceiver r in Receivers) r.OnKeyPress(this, new EPKeyPressEventArgs(e.KeyChar)); }
	}
}

namespace OEIShared.UI.Input
{
	public class EPMouseEventArgs : MouseEventArgs
	{
		public bool Handled;

		public EPMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }

		public bool Left { get { return (Button & MouseButtons.Left) != 0; } }
		public bool Right { get { return (Button & MouseButtons.Right) != 0; } }
	}

	public class EPKeyEventArgs : KeyEventArgs
	{
		public EPKeyEventArgs(Keys eKeyData) : base(eKeyData) { }
	}

	public class EPKeyPressEventArgs : KeyPressEventArgs
	{
		public EPKeyPressEventArgs(char cKey) : base(cKey) { }
	}

	public interface IElectronPanelInputReceiver
	{
		void Attach(ElectronPanel cPanel);
		void Detach();
		void OnMouseDown(object oSender, EPMouseEventArgs eArgs);
		void OnMouseUp(object oSender, EPMouseEventArgs eArgs);
		void OnMouseMove(object oSender, EPMouseEventArgs eArgs);
		void OnMouseWheel(object oSender, EPMouseEventArgs eArgs);
		void OnMouseDrag(MousePanel cPanel, ref bool bCancel);
		void OnMouseButtonHeld(object oSender, ref bool bCancel);
		void OnKeyDown(object oSender, EPKeyEventArgs eArgs);
		void OnKeyUp(object oSender, EPKeyEventArgs eArgs);
		void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs);
		void OnLostFocus(object oSender, EventArgs eArgs);
		bool ProcessDialogKey(Keys keyData);
		bool FocusOn(Vector3 cPosition);
	}

	public class KeyInputReceiver : IElectronPanelInputReceiver
	{
		public class KeyStates
		{
			public bool this[Keys eKey] { get { return false; } }
		}

		public object Tag;
		protected ElectronPanel HostPanel;
		protected KeyStates KeyMapping = new KeyStates();
		protected TimeSpan UpdateDelta;

		public virtual void Attach(ElectronPanel cPanel) { HostPanel = cPanel; }
		public virtual void Detach() { HostPanel = null; }
		public virtual void OnMouseDown(object oSender, EPMouseEventArgs eArgs) { }
		public virtual void OnMouseUp(object oSender, EPMouseEventArgs eArgs) { }
		public virtual void OnMouseMove(object oSender, EPMouseEventArgs eArgs) { }
		public virtual void OnMouseWheel(object oSender, EPMouseEventArgs eArgs) { }
		public virtual void OnMouseDrag(MousePanel cPanel, ref bool bCancel) { }
		public virtual void OnMouseButtonHeld(object oSender, ref bool bCancel) { }
		public virtual void OnKeyDown(object oSender, EPKeyEventArgs eArgs) { }
		public virtual void OnKeyUp(object oSender, EPKeyEventArgs eArgs) { }
		public virtual void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs) { }
		public virtual void OnLostFocus(object oSender, EventArgs eArgs) { }
		public virtual bool ProcessDialogKey(Keys keyData) { return false; }
		public virtual bool FocusOn(Vector3 cPosition) { return false; }
		protected virtual void HandlePressedKeys() { }
	}

	public class NWN1InputCameraReceiver : KeyInputReceiver
	{
		public float MouseWheelSpeed = 1f;
	}

	public class ModelViewerInputCameraReceiver : KeyInputReceiver
	{
		public float Distance, DistanceMin, CameraAngleYZ;
	}

	public static class NWN1InputSelectionReceiver
	{
		private static bool s_bDragSelectionEnabled;

		public static event EventHandler DragSelectionSettingChanged;

		public static bool DragSelectionEnabled
		{
			get { return s_bDragSelectionEnabled; }
			set
			{
				s_bDragSelectionEnabled = value;
				if (DragSelectionSettingChanged != null)
					DragSelectionSettingChanged(null, EventArgs.Empty);
			}
		}
	}
}

namespace OEIShared.RenderEngine
{
	internal static class RenderEngineNamespace { }
}

namespace IRenderer
{
	public interface INetDisplayRenderer
	{
		void Run(IntPtr hInstance, IntPtr hWindow, string sPorts, int nParameter);
		void SetRenderFlag();
	}
}

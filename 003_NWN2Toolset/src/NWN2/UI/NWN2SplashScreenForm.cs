/*
 * Shows a borderless startup window with a title and a one-line status. Instance creates the
 * single window lazily, LoadStatusText updates the status while loading runs, and SafeClose ends
 * the window from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Splash window shown during startup; shows the current load step.
	/// </summary>
	public class NWN2SplashScreenForm : System.Windows.Forms.Form
	{
		private static NWN2SplashScreenForm s_cInstance;

		private Label m_cStatusLabel;

		public NWN2SplashScreenForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			Size = new Size(400, 120);
			m_cStatusLabel = new Label();
			m_cStatusLabel.Dock = DockStyle.Bottom;
			m_cStatusLabel.Height = 24;
			Label cTitle = new Label();
			cTitle.Dock = DockStyle.Fill;
			cTitle.TextAlign = ContentAlignment.MiddleCenter;
			cTitle.Font = new Font(Font.FontFamily, 14f);
			cTitle.Text = "Toolset";
			Controls.Add(cTitle);
			Controls.Add(m_cStatusLabel);
		}

		public static NWN2SplashScreenForm Instance
		{
			get
			{
				if (s_cInstance == null)
					s_cInstance = new NWN2SplashScreenForm();
				return s_cInstance;
			}
		}

		public string LoadStatusText
		{
			get { return m_cStatusLabel.Text; }
			set
			{
				if (IsDisposed)
					return;
				m_cStatusLabel.Text = value;
				// Refresh repaints at once, so the new text shows even while the thread is busy
				// loading and is not handling paint messages.
				m_cStatusLabel.Refresh();
			}
		}

		/// <summary>
		/// Closes the splash from any thread; does nothing once it is closed.
		/// </summary>
		public void SafeClose()
		{
			if (IsDisposed)
				return;
			// When called from another thread, Invoke runs Close on the thread that owns the
			// window.
			if (InvokeRequired)
				Invoke(new MethodInvoker(Close));
			else
				Close();
		}
	}
}

// OEIShared.UI.ThreadedProgressDialog: working replacement of the maker's shared library (runs the worker while a progress window shows)
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OEIShared.UI
{
	public class ThreadedProgressDialog : Form
	{
		public delegate void WorkerThreadDelegate();

		private static ThreadedProgressDialog s_cRunningInstance;

		private Label m_cMessage = new Label();
		private Label m_cSubMessage = new Label();
		private ProgressBar m_cProgress = new ProgressBar();
		private WorkerThreadDelegate m_dWorkerThread;
		private Exception m_cError;

		public ThreadedProgressDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ControlBox = MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(360, 100);
			m_cMessage.SetBounds(12, 10, 336, 22);
			m_cSubMessage.SetBounds(12, 34, 336, 22);
			m_cProgress.SetBounds(12, 62, 336, 20);
			m_cProgress.Style = ProgressBarStyle.Marquee;
			Controls.AddRange(new Control[] { m_cMessage, m_cSubMessage, m_cProgress });
		}

		// The dialog whose worker is running, or null.
		public static ThreadedProgressDialog RunningInstance
		{
			get { return s_cRunningInstance; }
		}

		public WorkerThreadDelegate WorkerThread
		{
			get { return m_dWorkerThread; }
			set { m_dWorkerThread = value; }
		}

		public string Message
		{
			get { return m_cMessage.Text; }
			set { SetText(m_cMessage, value); }
		}

		public string SubMessage
		{
			get { return m_cSubMessage.Text; }
			set { SetText(m_cSubMessage, value); }
		}

		private void SetText(Label cLabel, string sText)
		{
			if (cLabel.IsHandleCreated && cLabel.InvokeRequired)
				cLabel.BeginInvoke((MethodInvoker)delegate { cLabel.Text = sText; });
			else
				cLabel.Text = sText;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			s_cRunningInstance = this;
			// Mono's WinForms and libgdiplus are not safe to use from two threads at once, and the workers change the
			// toolset's controls: the worker runs on the dialog's thread, once the dialog is up.
			BeginInvoke((MethodInvoker)RunWorker);
		}

		private void RunWorker()
		{
			try
			{
				if (m_dWorkerThread != null)
					m_dWorkerThread();
			}
			catch (Exception e)
			{
				m_cError = e;
			}
			BeginInvoke((MethodInvoker)delegate
			{
				s_cRunningInstance = null;
				DialogResult = m_cError == null ? DialogResult.OK : DialogResult.Abort;
				if (m_cError != null)
					MessageBox.Show(m_cError.ToString(), Text);
			});
		}
	}
}

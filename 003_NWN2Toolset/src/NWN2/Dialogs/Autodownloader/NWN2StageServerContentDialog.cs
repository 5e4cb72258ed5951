/*
 * Lets the user pick a server staging folder and runs the content manager's server-staging call
 * for the current module on a background thread, keeping the dialog responsive. OK validates the
 * folder, locks the inputs and starts the worker. The manager's scan and error events feed a
 * progress label and an error list. Every call from the worker that touches the form goes back to
 * the UI thread through Invoke or BeginInvoke with stored delegates. When staging finishes, the
 * worker re-enables the controls, reports success or errors, and offers to show the collected
 * error log.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using OEIShared.Downloader;
using OEIShared.IO;
using OEIShared.IO.TalkTable;
using OEIShared.UI;
using OEILocalization;

namespace NWN2Toolset.NWN2.Dialogs.Autodownloader
{
	[CLSCompliant(false)]
	public class NWN2StageServerContentDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Delegate types that let worker-thread calls be re-run on the form's UI thread through
		/// Invoke or BeginInvoke.
		/// </summary>
		private delegate void DoContentItemScanning(string sName, DownloadableResource.Status eStatus, bool bBegin);
		private delegate void DoSetControlText(System.Windows.Forms.Control control, string sText);
		private delegate void DoVoidMethod();
		private delegate void DoAutobakeArea(NWN2GameArea area);
		private delegate void DoSetControlEnabled(System.Windows.Forms.Control control, bool bEnabled);

		/// <summary>
		/// Error lines gathered during one staging run, in "resource : message" form; a non-empty
		/// list switches the worker to its with-errors completion path.
		/// </summary>
		private List<string> m_aActivity = new List<string>();

		private NWN2GameModule m_currentModule;
		private ContentManager m_Manager;

		private DoContentItemScanning m_scanItemMethod;
		private DoSetControlText m_setControlText;
		private DoAutobakeArea m_autobakeArea;
		private DoSetControlEnabled m_setCtrlEnabled;
		private DoVoidMethod m_doVoidMethod;
		private Thread m_AutoDownloadThread;
		/// <summary>
		/// Copied from the checkbox on the UI thread before the worker starts, so the worker reads
		/// this field rather than the control.
		/// </summary>
		private bool m_bIgnoreFullServerStaging;

		public NWN2StageServerContentDialog(ContentManager manager, NWN2GameModule module)
		{
			InitializeComponent();
			m_Manager = manager;
			m_currentModule = module;
			m_scanItemMethod = new DoContentItemScanning(handleContentItemScanning);
			m_setControlText = new DoSetControlText(setControlText);
			m_setCtrlEnabled = new DoSetControlEnabled(setControlEnabled);
			m_doVoidMethod = new DoVoidMethod(handleCloseDialog);
			m_Manager.ServerContentItemScanning += new ContentManager.ContentItemScanHandler(handleContentItemScanning);
			m_Manager.ErrorOccurred += new ContentManager.ErrorHandler(m_Manager_ErrorOccurred);
		}

		void NWN2StageServerContentDialog_Load(object sender, EventArgs e)
		{
			// The preferred path is written back to preferences only in the Cancel handler.
			txtPath.Text = NWN2ToolsetPreferences.Instance.General.ServerContentStagingPath;
		}

		void btnOk_Click(object sender, EventArgs e)
		{
			// check the path 
			string sPath = txtPath.Text;
			// An empty or missing folder stops here with a message, and every control stays
			// enabled.
			if (sPath.Length == 0 || !System.IO.Directory.Exists(sPath))
			{
				MessageBox.Show(RMManager.GetString(this.GetType(), "CannotFetchMessage"), RMManager.GetString(this.GetType(), "CaptionMessage"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			m_bIgnoreFullServerStaging = checkIgnoreFullServerStaging.Checked;
			
			// set the server stage area
			m_Manager.ServerStagingPath = sPath;
			// Cleared so errors from an earlier run do not make this run report errors.
			m_aActivity.Clear();
			btnOk.Enabled = false;
			btnCancel.Enabled = false;
			btnBrowse.Enabled = false;
			checkIgnoreFullServerStaging.Enabled = false;
			// Reset so the scan label shows begin and end progress instead of the cancelled text.
			m_Manager.CancelAction = false;
			txtPath.Enabled = false;
			// Cancel stays disabled while the worker runs, so the dialog cannot be closed
			// mid-staging.
			m_AutoDownloadThread = new Thread(HandleStagingThreadMethod);
			m_AutoDownloadThread.Start();
		}

		void btnCancel_Click(object sender, EventArgs e)
		{
			// Detaches the manager events before closing; a new delegate instance still removes
			// the matching handler, because delegate equality compares target and method.
			m_Manager.ServerContentItemScanning -= new ContentManager.ContentItemScanHandler(handleContentItemScanning);
			m_Manager.ErrorOccurred -= new ContentManager.ErrorHandler(m_Manager_ErrorOccurred);
			// save the path
			NWN2ToolsetPreferences.Instance.General.ServerContentStagingPath = txtPath.Text;
			
			DialogResult = DialogResult.OK;
			this.Close();
		}

		void btnBrowse_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			// start it at the default dir
			if (System.IO.Directory.Exists(txtPath.Text))
			{
				folderDialog.SelectedPath = txtPath.Text;
			}
			folderDialog.ShowNewFolderButton = true;

			if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if (System.IO.Directory.Exists(folderDialog.SelectedPath))
				{
					txtPath.Text = folderDialog.SelectedPath;
				}
			}
		}

		void m_Manager_ErrorOccurred(ContentManager.Activity activity, string sResource, string sMessage)
		{
			// Runs on whatever thread raises the event and only appends to the list, which the
			// worker reads once staging returns.
			m_aActivity.Add(sResource + " : " + sMessage);
		}

		#region Delegate Event Handlers(not in the main thread)

		private void handleContentItemScanning(string sName, DownloadableResource.Status eStatus, bool bBegin)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke posts the update without blocking, so scanning events never make the
				// worker wait for the UI.
				this.BeginInvoke(m_scanItemMethod, new object[] { sName, eStatus, bBegin });
				return;
			}
			// The cancelled text wins over the begin and end texts.
			if (m_Manager.CancelAction)
			{
				labelActivity.Text = RMManager.GetString(this.GetType(), "CancelledActivityLabel");
			}
			else if (bBegin)
			{
				labelActivity.Text = RMManager.GetString(this.GetType(), "BeginActivityLabel") + sName;
			}
			else
			{
				labelActivity.Text = RMManager.GetString(this.GetType(), "EndActivityLabel") + sName;
			}
		}
		#endregion Delegate Event Handlers

		#region Thread Methods

		private void HandleStagingThreadMethod()
		{
			// Holds the active campaign's name, or stays null when no campaign is open.
			string currentArea = null;
			if (NWN2CampaignManager.Instance.ActiveCampaign != null)
			{
				currentArea = NWN2CampaignManager.Instance.ActiveCampaign.Name;
			}
			// The talk-table argument joins the custom talk table directory with the module's
			// custom talk file name.
			m_Manager.StageServerRequiredResources(ResourceManager.Instance, currentArea, m_currentModule.Name, 
				((ResourceRepository)m_currentModule.Repository).Name, System.IO.Path.Combine(TalkTable.Instance.CustomTalkTableDirectory, m_currentModule.ModuleInfo.CustomTalkFile), 
				m_bIgnoreFullServerStaging);
			setControlEnabled(txtPath, true);
			setControlEnabled(btnBrowse, true);
			setControlEnabled(checkIgnoreFullServerStaging, true);
			// Cancel, which closes the dialog, is enabled after the last label change, so the
			// worker touches no closed form. The OK button is re-enabled only when errors were
			// collected; after a clean run it stays disabled, so the dialog can only be closed with
			// Cancel.
			if (m_aActivity.Count > 0)
			{
				setControlText(this.labelActivity, RMManager.GetString(this.GetType(), "CompleteWithErrorsActivityLabel"));
				setControlEnabled(btnCancel, true);
				setControlEnabled(btnOk, true);
				// Invoked from the worker, this marshals to the UI thread and blocks the worker
				// until the question box and any log window are closed.
				handleCloseDialog();
			}
			else
			{
				setControlText(this.labelActivity, RMManager.GetString(this.GetType(), "CompleteActivityLabel"));
				setControlEnabled(btnCancel, true);
			}
		}

		/// <summary>
		/// Off the UI thread it re-runs itself synchronously through Invoke and returns; on the UI
		/// thread it sets the property directly.
		/// </summary>
		private void setControlEnabled(System.Windows.Forms.Control control, bool bEnabled)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(m_setCtrlEnabled, new object[] { control, bEnabled });
				return;
			}
			control.Enabled = bEnabled;
		}

		private void setControlText(System.Windows.Forms.Control control, string sText)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(m_setControlText, new object[] { control, sText });
				return;
			}
			control.Text = sText;
		}

		private void doAutobakeArea(NWN2GameArea area)
		{
			if (NWN2ToolsetMainForm.App.InvokeRequired)
			{
				NWN2ToolsetMainForm.App.Invoke(m_autobakeArea, new object[] { area });
				return;
			}
			NWN2ToolsetMainForm.App.ForceRequiredBake(area);
		}

		private void handleCloseDialog()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(m_doVoidMethod);
				return;
			}
			// With no collected errors nothing is shown.
			if (m_aActivity.Count > 0)
			{
				if (System.Windows.Forms.MessageBox.Show(
					RMManager.GetString(this.GetType(), "ShowActivityQuestion"),
					RMManager.GetString(this.GetType(), "CaptionMessage"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					// Shows each collected error line in a list window.
					OEIStringListForm dialog = new OEIStringListForm(RMManager.GetString(this.GetType(), "ActivityLogTitle"), m_aActivity);
					dialog.ShowDialog();
				}
			}
		}

		#endregion Thread Methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && ( components != null ))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelActivity;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkIgnoreFullServerStaging;

		/// <summary>
		/// Designer layout: ControlBox is off, so the title bar has no close button, and
		/// AcceptButton maps Enter to OK.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2StageServerContentDialog));
			this.labelActivity = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkIgnoreFullServerStaging = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// labelActivity
			// 
			this.labelActivity.AutoEllipsis = true;
			resources.ApplyResources(this.labelActivity, "labelActivity");
			this.labelActivity.Name = "labelActivity";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnBrowse
			// 
			resources.ApplyResources(this.btnBrowse, "btnBrowse");
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtPath
			// 
			resources.ApplyResources(this.txtPath, "txtPath");
			this.txtPath.Name = "txtPath";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// checkIgnoreFullServerStaging
			// 
			resources.ApplyResources(this.checkIgnoreFullServerStaging, "checkIgnoreFullServerStaging");
			this.checkIgnoreFullServerStaging.Name = "checkIgnoreFullServerStaging";
			this.checkIgnoreFullServerStaging.UseVisualStyleBackColor = true;
			// 
			// NWN2StageServerContentDialog
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.checkIgnoreFullServerStaging);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.labelActivity);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NWN2StageServerContentDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Load += new System.EventHandler(this.NWN2StageServerContentDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

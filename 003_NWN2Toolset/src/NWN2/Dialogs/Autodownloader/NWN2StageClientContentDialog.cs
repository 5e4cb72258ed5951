/*
 * Drives a two-pass dialog that first gathers a module's client content into a ContentManager and
 * then stages it. The first idle press of buttonCancel copies the skip checkboxes into flags and
 * starts m_load_continuation_thread on OnLoadCompleted, which adds area, repository, talk table,
 * ERF and texture files, saves the manager's lists and calls CompleteLoad. CompleteLoad sets
 * m_bLoadAfterwards, so the next idle press checks the staging folder and starts
 * m_stage_content_thread on OnResumeLoading. Manager events can arrive on either thread and reach
 * the UI thread through the stored delegates, while m_failedFiles collects errors for
 * ShowParsedErrors. OnButtonOkClick ignores clicks while either thread runs, then detaches the
 * handlers and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using OEIShared.IO;
using OEIShared.IO.TalkTable;
using OEIShared.IO.TwoDA;

using OEIShared.Utils;
using OEIShared.Downloader;
using OEIShared.UI;

using OEILocalization;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;

namespace NWN2Toolset.NWN2.Dialogs.Autodownloader
{
	/// <summary>
	/// Counters below are shared between threads: m_lCurrentByteCount and m_lTotalCompressProgress
	/// grow on the thread that raises compression events, while m_lResourceStageCount and all
	/// control state change on the UI thread.
	/// </summary>
	public class NWN2StageClientContentDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each delegate type matches one handler or setter, so the method can pass itself to
		/// Invoke or BeginInvoke when called off the UI thread.
		/// </summary>
		private delegate void DoContentItemCompressing(string sName, ContentManager.NotificationType eType, long lProgress, long lSize);
		private delegate void DoContentItemScanning(string sName, DownloadableResource.Status eStatus, bool bBegin);
		private delegate void DoSetControlText(Control control, string sText);
		private delegate void DoAutobakeArea(NWN2GameArea area);
		private delegate void DoCompleteLoad();
		private delegate void DoSetControlEnabled(Control control, bool bEnabled);
		private delegate void DoVoidMethod();

		private NWN2GameModule m_module;
		private ContentManager m_mgr;
		/// <summary>
		/// Bytes reported so far across every file in a staging run; progressBarTotal shows it in
		/// KB and labelTotalBytesStaged in whole MB.
		/// </summary>
		private long m_lCurrentByteCount;
		/// <summary>
		/// Files finished in the current staging run, counted on the UI thread for each
		/// notification that is neither Begin nor Progress while no cancel is pending.
		/// </summary>
		private long m_lResourceStageCount;
		private long m_lTotalFilesToStage;
		private long m_lTotalBytesToStage;
		private long m_lEstimatedFinishTime;
		/// <summary>
		/// Bytes reported for the file now being compressed; reset at each Begin and capped at
		/// progressBarCurrent.Maximum when drawn.
		/// </summary>
		private long m_lTotalCompressProgress;
		/// <summary>
		/// TickCount when staging began, the base for the elapsed and remaining time labels.
		/// </summary>
		private long m_lStartCompressionTime;
		private DoContentItemCompressing m_compression_delegate;
		private DoContentItemScanning m_scanning_delegate;
		private DoSetControlText m_set_text_delegate;
		private DoAutobakeArea m_autobake_delegate;
		private DoCompleteLoad m_complete_load_delegate;
		private DoSetControlEnabled m_set_control_enabled_delegate;
		private DoVoidMethod m_resume_loading_delegate;
		/// <summary>
		/// Entries of the form "name | error" from OnErrorOccurred; shown by ShowParsedErrors and
		/// emptied on closing or at the start of a new pass.
		/// </summary>
		private List<string> m_failedFiles = new List <string>();

		/// <summary>
		/// TickCount of the last time-estimate refresh, which limits those refreshes to about one
		/// per second.
		/// </summary>
		private long m_lLastUpdateTime;
		/// <summary>
		/// Suffixes such as "/5MB ..." built from the totals and appended to the running counts in
		/// the labels.
		/// </summary>
		private string m_sTotalBytesStageCountText = "";
		private string m_sTotalFilesToStageText = "";
		/// <summary>
		/// Set by CompleteLoad; switches buttonCancel_Click from the scan branch to the staging
		/// branch and makes OnButtonOkClick save the lists.
		/// </summary>
		private bool m_bLoadAfterwards = false;
		/// <summary>
		/// TickCount of the last Progress notification forwarded to the UI thread.
		/// </summary>
		private long m_lLastUpdateTimeItem;
		/// <summary>
		/// Copied from the checkboxes when the scan starts: checkBoxStaticData, checkBoxMore,
		/// checkBoxBaseData and checkBoxCustomContent map to base world, base texture, campaign and
		/// campaign texture files. A true flag leaves that group out of OnLoadCompleted.
		/// </summary>
		private bool m_bSkipBaseWorldFiles = false;
		private bool m_bSkipBaseTextureFiles = false;
		private bool m_bSkipCampaignFiles = false;
		private bool m_bSkipCampaignTextureFiles = false;
		private System.Threading.Thread m_stage_content_thread;
		private System.Threading.Thread m_load_continuation_thread;
		private System.Windows.Forms.Button buttonServers;
		private System.Windows.Forms.ProgressBar progressBarTotal;
		private System.Windows.Forms.Label labelActionPerformed;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ProgressBar progressBarCurrent;
		private System.Windows.Forms.Label labelCurrentFileStageProgress;
		private System.Windows.Forms.Label labelElapsedTimeValue;
		private System.Windows.Forms.Label labelRemainingTimeValue;
		private System.Windows.Forms.Label labelTotalBytesStaged;
		private System.Windows.Forms.Label labelTotalFilesStaged;
		private System.Windows.Forms.Label labelRemainingTime;
		private System.Windows.Forms.Label labelElapsedTime;
		private System.Windows.Forms.Label labelTotalBytesToStage;
		private System.Windows.Forms.Label labelTotalFilesToStage;
		private System.Windows.Forms.Label labelTotalProgress;
		private System.Windows.Forms.Button buttonLoad;
		private System.Windows.Forms.Button buttonChangeModules;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBoxStaticData;
		private System.Windows.Forms.CheckBox checkBoxCustomContent;
		private System.Windows.Forms.CheckBox checkBoxMore;
		private System.Windows.Forms.CheckBox checkBoxBaseData;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Subscribes to the manager's three events for the dialog's lifetime; OnButtonOkClick
		/// removes them again.
		/// </summary>
		public NWN2StageClientContentDialog(ContentManager mgr, NWN2GameModule module)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_module = module;
			m_mgr = mgr;
			
			m_mgr.ContentItemScanning += new ContentManager.ContentItemScanHandler(OnContentItemScanning);
			m_mgr.ContentItemCompresssing += new ContentManager.ContentItemCompressingHandler(OnContentItemCompressing);
			m_mgr.ErrorOccurred += new ContentManager.ErrorHandler(OnErrorOccurred);
			
			// Because this is a form on the main thread, any operations that add or remove to this
			// container MUST be done on the main thread.  At times the files are scanned on the main thread
			// and other times its on the background thread, to handle this we use delegates to make sure
			// the operation gets done on the main thread.
			m_compression_delegate = new DoContentItemCompressing(OnContentItemCompressing);
			m_scanning_delegate = new DoContentItemScanning(OnContentItemScanning);
			m_set_text_delegate = new DoSetControlText(SetText);
			m_complete_load_delegate = new DoCompleteLoad(CompleteLoad);
			m_set_control_enabled_delegate = new DoSetControlEnabled(SetControlEnabled);
			m_autobake_delegate = new DoAutobakeArea(AutobakeArea);
			// Lets ShowParsedErrors re-enter itself on the UI thread.
			m_resume_loading_delegate = new DoVoidMethod(ShowParsedErrors);

			// The current-file bar shows a marquee during scanning until CompleteLoad switches it
			// to continuous.
			progressBarCurrent.Style = ProgressBarStyle.Marquee;
		}
		
		/// <summary>
		/// True only while a worker thread's state is exactly Running; before Start and after the
		/// thread method returns it is false, so the buttons take their idle branches.
		/// </summary>
		private bool Executing
		{
			get
			{
				return (m_load_continuation_thread != null && m_load_continuation_thread.ThreadState == System.Threading.ThreadState.Running) || (m_stage_content_thread != null && m_stage_content_thread.ThreadState == System.Threading.ThreadState.Running);
			}
		}

		/// <summary>
		/// Runs on the UI thread through Invoke, so the scanning thread waits for it, and turns the
		/// finished scan into the staging-ready state.
		/// </summary>
		private void CompleteLoad()
		{
			if (InvokeRequired)
			{
				Invoke(m_complete_load_delegate);
				return;
			}

			progressBarCurrent.Style = ProgressBarStyle.Continuous;

			progressBarTotal.Minimum = 0;
			
			// The bar counts KB so large totals fit in an int, e.g. 5,242,880 bytes gives a
			// maximum of 5120; Math.Min caps totals beyond int range.
			progressBarTotal.Maximum = (int)Math.Min(m_lTotalBytesToStage/1024, int.MaxValue);
			progressBarTotal.Value = 0;
			progressBarCurrent.Value = 0;

			// Whole MB by integer division, e.g. 5,242,880 / 1,048,576 = 5 gives "/5MB" plus the
			// localized text; totals under 1 MB show 0.
			m_sTotalBytesStageCountText = String.Format("/{0}MB {1}", (m_lTotalBytesToStage / (1024 * 1024)),
				RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.BytesToStageText"));
			m_sTotalFilesToStageText = String.Format("/{0} {1}", m_lTotalFilesToStage, RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.FilesToStageText"));

			labelTotalFilesStaged.Text = m_lResourceStageCount + m_sTotalFilesToStageText;

			buttonServers.Enabled = true;

			// With nothing to stage the button is disabled, so no staging pass can start from this
			// state.
			if (m_lTotalFilesToStage == 0)
			{
				labelActionPerformed.Text = RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.NothingToStageText");
				buttonCancel.Enabled = false;
			}
			else
			{
				labelActionPerformed.Text = m_mgr.NumberOfFilesToStage + "/" + m_mgr.ResourceCount + 
					RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.FilesStagedText");
				buttonCancel.Enabled = true;
			}

			m_bLoadAfterwards = true;

			buttonCancel.Text = RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.cancelText");

			buttonChangeModules.Enabled = true;
			buttonLoad.Enabled = true;
		}

		/// <summary>
		/// Sets control text from any thread; Invoke blocks the calling worker until the UI thread
		/// has applied it.
		/// </summary>
		private void SetText(Control control, string sText)
		{
			if (InvokeRequired)
			{
				Invoke(m_set_text_delegate, new object[] {control, sText});
				return;
			}

			control.Text = sText;
		}

		/// <summary>
		/// Marshals to the main toolset form's thread rather than this dialog's before forcing the
		/// area's bake.
		/// </summary>
		private void AutobakeArea(NWN2GameArea area)
		{
			if (NWN2ToolsetMainForm.App.InvokeRequired)
			{
				NWN2ToolsetMainForm.App.Invoke(m_autobake_delegate, new object[] { area });
				return;
			}

			NWN2ToolsetMainForm.App.ForceRequiredBake(area);
		}

		/// <summary>
		/// Adds as Texture entries the non-empty cells of a 2DA column whose "&lt;cell&gt;.zip"
		/// exists in a temp folder under a fixed subfolder of the user's Personal folder.
		/// </summary>
		void SetColumnResourceNames(OEIShared.IO.TwoDA.TwoDAColumn column)
		{
			if (m_bSkipCampaignTextureFiles == true)
				return;

			// Only this prefix is lowercased; "temp" and the cell values keep their case.
			string sRepositoryDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Neverwinter Nights 2").ToLower();
			sRepositoryDirectory = System.IO.Path.Combine(sRepositoryDirectory, "temp");


			for (int i = 0; i < column.Count; i++)
			{
				string sValue = column[i];

				if (sValue.Length > 0)
				{
					string sFileName = System.IO.Path.Combine(sRepositoryDirectory, sValue) + ".zip";

					if (File.Exists(sFileName))
						m_mgr.AddFile(true, sFileName, DownloadableResource.FileType.Texture);
				}
			}
		}

		/// <summary>
		/// Scan pass on m_load_continuation_thread: clears earlier results, saves lists, adds each
		/// file group whose skip flag is false, reads the totals, saves again and hands over to
		/// CompleteLoad.
		/// </summary>
		void OnLoadCompleted()
		{
			bool bHasContentToStage = false;

			m_mgr.ResetScanResults();

			SaveDownloadSupport();

			// Add module files to the list
			if (m_bSkipBaseWorldFiles == false)
			{
				// Each area contributes its "<name>.git" from the module repository directory when
				// that file exists; the whole module repository is added afterwards.
				foreach (NWN2GameArea area in m_module.Areas.Values)
				{
					string sFileName = System.IO.Path.Combine(m_module.Repository.DirectoryName, area.Name + ".git");

					bHasContentToStage = File.Exists(sFileName);

					if (bHasContentToStage == true)
					{
					    m_mgr.AddFile(true, sFileName, DownloadableResource.FileType.WorldFile);
						
					}
				}
				m_mgr.AddDirectoryRepositoryContents(true, m_module.Repository, DownloadableResource.FileType.WorldFile);
			}

			// The custom talk file is added whatever the skip flags, whenever the module names
			// one.
			if (m_module.ModuleInfo.CustomTalkFile != null && m_module.ModuleInfo.CustomTalkFile.Length > 0)
			   m_mgr.AddFile(true, System.IO.Path.Combine(TalkTable.Instance.CustomTalkTableDirectory, m_module.ModuleInfo.CustomTalkFile), DownloadableResource.FileType.Misc);

			if (m_bSkipBaseTextureFiles == false)
			{
			    // Only ERF-backed repositories of the global resource manager are added, each by
			    // its Name, as Hak entries.
			    foreach (ResourceRepository repository in ResourceManager.Instance.Repositories)
			    {
					ERFResourceRepository erfRepos = repository as ERFResourceRepository;

					if (erfRepos != null)
					{
						m_mgr.AddFile(true, erfRepos.Name, DownloadableResource.FileType.Hak);
					}
			    }
			}

			NWN2Campaign campaign = NWN2CampaignManager.Instance.ActiveCampaign;

			if (m_bSkipCampaignFiles == false)
			{
			    if (campaign != null)
			    {
					// Only directory repositories of the active campaign are added, and with false
					// as the first argument, unlike the module calls.
					foreach (ResourceRepository repository in campaign.Repositories)
					{
						DirectoryResourceRepository directoryRepository = repository as DirectoryResourceRepository;

						if (directoryRepository != null)
							m_mgr.AddDirectoryRepositoryContents(false, directoryRepository, DownloadableResource.FileType.WorldFile);
					}
				}
			}

			if (m_bSkipCampaignTextureFiles == false)
			{
				// Four fixed columns of the "weburls" 2DA name texture archives to look for
				// through SetColumnResourceNames.
				TwoDAFile headPartsFile = TwoDAManager.Instance.Get("weburls");

				SetColumnResourceNames(headPartsFile["HeadTexture"]);
				SetColumnResourceNames(headPartsFile["AS_HERD1"]);
				SetColumnResourceNames(headPartsFile["AS_HERD2"]);
				SetColumnResourceNames(headPartsFile["AS_HERD3"]);
			}

			// Deleted content is cleared only on a full scan where no group was skipped.
			if (m_bSkipBaseTextureFiles == false &&
				m_bSkipBaseWorldFiles == false &&
				m_bSkipCampaignFiles == false &&
				m_bSkipCampaignTextureFiles == false)
			{
				SetText(labelActionPerformed, RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.NoNeedToDownloadThingsText"));

				m_mgr.ClearDeletedContent();
			}

			// Totals are read after every group is added; CompleteLoad derives the bar range and
			// suffix texts from them.
			m_lTotalBytesToStage = m_mgr.NumberOfBytesToStage;
			m_lTotalFilesToStage = m_mgr.NumberOfFilesToStage;

			SaveDownloadSupport();

			CompleteLoad();

			NWN2ToolsetMainForm.App.Module.Dirty = true;

			// Called from this thread it blocks until the UI thread has offered any collected
			// errors.
			ShowParsedErrors();
		}
		
		/// <summary>
		/// Writes the module list and servers into the toolset's open module repository and, when a
		/// campaign is active, the campaign list into its repository.
		/// </summary>
		void SaveDownloadSupport()
	    {
		    m_mgr.SaveModuleList(NWN2ToolsetMainForm.App.Module.Repository, true);

			if (NWN2CampaignManager.Instance.ActiveCampaign != null)
			{
				m_mgr.SaveCampaignList(NWN2CampaignManager.Instance.ActiveCampaign.Repository, true);
			}
			
			m_mgr.SaveServers(NWN2ToolsetMainForm.App.Module.Repository);
		}

		/// <summary>
		/// Staging pass on m_stage_content_thread; StageClientRequiredResources does the work, and
		/// CancelAction is read after it returns to choose the cancelled or completed message.
		/// </summary>
		void OnResumeLoading()
		{
			m_lStartCompressionTime = Environment.TickCount;

			try
			{
				m_mgr.CancelAction = false;
				m_mgr.StageClientRequiredResources();
				SetText(labelActionPerformed, m_mgr.CancelAction ? RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.CompressionCancelledText") : RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.CompressionCompletedText"));
				SetText(labelRemainingTimeValue, "*****************");
			}
			catch (Exception ex)
			{
				// An exception replaces the message, and the button restoring below still runs.
				SetText(labelActionPerformed, RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.ErrorOccurredText") + ex.Message);
			}

			SetText(buttonCancel, RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.cancelText"));
			// Cancel stays enabled after errors or a cancel so another pass can be started; after
			// a clean run it is disabled.
			bool bFailed = m_failedFiles.Count > 0;
			SetControlEnabled(buttonCancel, bFailed || m_mgr.CancelAction);
			SetControlEnabled(buttonChangeModules, true);
			SetControlEnabled(buttonServers, true);
			SetControlEnabled(buttonLoad, true);

			// Cleared only after the enable check above has read it.
			m_mgr.CancelAction = false;

			m_lCurrentByteCount = 0;
			m_lResourceStageCount = 0;

			// Reset the big number of required files.
			m_lTotalFilesToStage -= m_lResourceStageCount;
			m_lTotalBytesToStage -= m_lCurrentByteCount;

			m_sTotalBytesStageCountText = String.Format("/{0}MB {1}", (m_lTotalBytesToStage / (1024 * 1024)),
				RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.BytesToStageText"));
			m_sTotalFilesToStageText = String.Format("/{0} {1}", m_lTotalFilesToStage, RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.FilesToStageText"));

			// With errors, the finished message is replaced and this thread waits while the list
			// is offered.
			if (bFailed)
			{
				SetText(labelActionPerformed, RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.CompressionErrorsDetected"));
				ShowParsedErrors();
			}
		}

		/// <summary>
		/// Uses Invoke rather than BeginInvoke, so a worker caller waits until the user closes the
		/// message box and any list form. Does nothing on an empty list.
		/// </summary>
		private void ShowParsedErrors()
		{
			if (InvokeRequired)
			{
				Invoke(m_resume_loading_delegate);
				return;
			}
			if (m_failedFiles.Count > 0)
			{
				if (MessageBox.Show(RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.ParsedCompressionErrorsMessage"), RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					using (OEIStringListForm form = new OEIStringListForm(RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.ParsedCompressionErrorsHeader"), m_failedFiles))
					{
						form.ShowDialog();
					}
				}
			}
		}

		private void SetControlEnabled(Control control, bool bEnabled)
		{
			if (InvokeRequired)
			{
				Invoke(m_set_control_enabled_delegate, new object[] { control, bEnabled });
				return;
			}

			control.Enabled = bEnabled;
		}


		/// <summary>
		/// Runs on whichever thread raises ErrorOccurred; the entry feeds ShowParsedErrors and the
		/// bFailed check in OnResumeLoading, and the activity type is not kept.
		/// </summary>
		void OnErrorOccurred(ContentManager.Activity eType, string sName, string sError)
		{
			m_failedFiles.Add(sName + " | " + sError);
		}

		/// <summary>
		/// lProgress is treated as an increment: off the UI thread it is added to both the run and
		/// per-file totals before the throttle, so skipped Progress calls still count.
		/// </summary>
		private void OnContentItemCompressing(string sName, ContentManager.NotificationType eType, long lProgress, long lSize)
		{
			// Only report progress every 250 milliseconds.
			if (InvokeRequired)
			{
				m_lCurrentByteCount += lProgress;
				m_lTotalCompressProgress += lProgress;

				if (eType == ContentManager.NotificationType.Progress &&
					(Environment.TickCount - m_lLastUpdateTimeItem) < 250)
				{
					return;
				}

				// Begin and every other notification type bypass the throttle and are posted
				// asynchronously, so the staging thread does not wait.
				m_lLastUpdateTimeItem = Environment.TickCount;
				BeginInvoke(m_compression_delegate, new object[] { sName, eType, lProgress, lSize });
				return;
			}

			// UI-thread half draws from the accumulated fields; lProgress itself is not used here.
			if (eType == ContentManager.NotificationType.Begin)
			{
				labelActionPerformed.Text = m_mgr.CancelAction ? RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.CancellingStagingMessage") : RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.StagingFileText") + sName;

				progressBarCurrent.Maximum = (int)Math.Min(lSize, int.MaxValue);
				progressBarCurrent.Value = 0;

				m_lEstimatedFinishTime = lSize;
				m_lTotalCompressProgress = 0;
			}
			else if (eType == ContentManager.NotificationType.Progress)
			{
				progressBarTotal.Value = (int)Math.Min(m_lCurrentByteCount / 1024, int.MaxValue);

				progressBarCurrent.Value = (int)Math.Min(m_lTotalCompressProgress, progressBarCurrent.Maximum);

				// Shifting by 20 gives whole MB, e.g. 3,670,016 bytes shows 3.
				labelTotalBytesStaged.Text = (m_lCurrentByteCount >> 20) + m_sTotalBytesStageCountText;

				if ((Environment.TickCount - m_lLastUpdateTime) > 1000)
				{
					// Holds milliseconds since staging began; lSeconds is whole seconds.
					long lElapsedS = Environment.TickCount - m_lStartCompressionTime;
					long lSeconds = lElapsedS / 1000;

					TimeSpan elapsedTime = new TimeSpan(0, 0, 0, (int)lElapsedS / 1000);
					
					// No estimate in the first second or while the rate rounds to zero, which also
					// avoids dividing by zero. Example: 20,971,520 bytes after 10 s is 2,097,152
					// B/s; with 104,857,600 total, the remaining 83,886,080 bytes give 40 s, shown
					// as 00:00:40.
					if (lSeconds > 0 )
					{
						
    					long lBytesPerSec = m_lCurrentByteCount / lSeconds;
					
					    if (lBytesPerSec > 0)
						{
							TimeSpan remainingTime
								= new TimeSpan(0, 0, (int)((m_lTotalBytesToStage - m_lCurrentByteCount) / lBytesPerSec));
							labelElapsedTimeValue.Text = elapsedTime.ToString();
							labelRemainingTimeValue.Text = remainingTime.ToString();
							// The refresh time advances only after the labels change, so each
							// Progress retries until an estimate is possible.
							m_lLastUpdateTime = Environment.TickCount;
						}
					}

				}

			}
			else if (m_mgr.CancelAction == false)
			{
				m_lResourceStageCount++;
				labelTotalFilesStaged.Text = m_lResourceStageCount + m_sTotalFilesToStageText;
			}
		}

		/// <summary>
		/// Posts itself to the UI thread with BeginInvoke, so the scanning thread does not wait;
		/// while a cancel is pending only the cancelling message is shown.
		/// </summary>
		void OnContentItemScanning(string sName, DownloadableResource.Status eStatus, bool bBegin)
		{
			if (InvokeRequired)
			{
				BeginInvoke(m_scanning_delegate, new object[] { sName, eStatus, bBegin });
				return;
			}

			if (m_mgr.CancelAction)
			{
				labelActionPerformed.Text = RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.CancellingStagingMessage");
				return;
			} 

			if (bBegin)
			{
				labelActionPerformed.Text = RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.ScanningCurrentFileText") + sName;
			}
			else
			{		   
				// At the end of a file, shows the manager's running files-to-stage over its
				// resource count and bytes to stage in whole MB.
				labelTotalFilesStaged.Text = m_mgr.NumberOfFilesToStage + "/" + m_mgr.ResourceCount;
				
				labelTotalBytesStaged.Text = (m_mgr.NumberOfBytesToStage >> 20) + 
					RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.BytesToStageText");	
			}
		}

		/// <summary>
		/// Sets the idle button state for the scan pass; progressBarTotal keeps a provisional
		/// maximum of 50 until CompleteLoad sets the KB range.
		/// </summary>
		private void NWN2StageClientContent_Load(object sender, System.EventArgs e)
		{
			buttonServers.Enabled = true;
			buttonCancel.Enabled = true;
			buttonChangeModules.Enabled = false;
			buttonLoad.Enabled = false;
			
			progressBarTotal.Maximum = 50;
			
			// Without an active campaign the campaign box is forced unchecked and disabled, so
			// m_bSkipCampaignFiles ends up false.
			if (NWN2CampaignManager.Instance.ActiveCampaign == null)
			{        
				checkBoxBaseData.Checked = false;
				checkBoxBaseData.Enabled = false;
			}
			
			// Created here but started only by the first idle press of buttonCancel; a Thread can
			// be started once.
			m_load_continuation_thread = new System.Threading.Thread(OnLoadCompleted);
		}

		/// <summary>
		/// Wired to buttonServers' Click. Ignored while a pass runs; otherwise saves the lists if a
		/// scan finished, detaches the three handlers and closes with OK.
		/// </summary>
		private void OnButtonOkClick(object sender, System.EventArgs e)
		{
			if (Executing)
				return;

			if (m_bLoadAfterwards == true)
				SaveDownloadSupport();

			DialogResult = DialogResult.OK;
			m_failedFiles.Clear();
		    // Removing with a new delegate instance works because delegates compare equal by
		    // target and method.
		    m_mgr.ContentItemScanning -= new ContentManager.ContentItemScanHandler(OnContentItemScanning);
		    m_mgr.ContentItemCompresssing -= new ContentManager.ContentItemCompressingHandler(OnContentItemCompressing);
			m_mgr.ErrorOccurred -= new ContentManager.ErrorHandler(OnErrorOccurred);
			Close();
		}

		/// <summary>
		/// One button does three things: cancel a running pass, start the scan on the first idle
		/// press, or start staging once m_bLoadAfterwards is set.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (Executing)
			{
				labelActionPerformed.Text = RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.CancellingStagingMessage");
				// Shared through the manager; the event handlers and OnResumeLoading read it to
				// show cancelling or cancelled text.
				m_mgr.CancelAction = true;
				buttonCancel.Enabled = true;
				buttonLoad.Enabled = true;
				buttonChangeModules.Enabled = true;
				buttonServers.Enabled = true;
				buttonCancel.Text = RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.LoadIntoToolsetText");
			}
			else
			{
				m_failedFiles.Clear();
				buttonChangeModules.Enabled = false;
				buttonServers.Enabled = false;
				buttonLoad.Enabled = false;

				if (m_bLoadAfterwards == true)
				{
					// Compression writes into the staging folder, so the check happens before the
					// thread starts. The buttons disabled above are enabled again on this early
					// return.
					if (!Directory.Exists(NWN2ToolsetPreferences.Instance.General.ClientContentStagingPath))
					{
						MessageBox.Show(RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.OutputDirectoryDoesNotExistMessage"),
							RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						buttonChangeModules.Enabled = true;
						buttonServers.Enabled = true;
						buttonLoad.Enabled = true;
						return;
					}


					labelTotalFilesStaged.Text = "0" + m_sTotalFilesToStageText;
					labelTotalBytesStaged.Text = "0" + m_sTotalBytesStageCountText;
					buttonCancel.Text = RMManager.GetString(GetType(), "Dialogs.ContentStagingDialog.CompressText");
					buttonCancel.Enabled = true;

					progressBarCurrent.Style = ProgressBarStyle.Continuous;

					// Range is taken from the manager again in KB, as in CompleteLoad.
					progressBarTotal.Maximum = (int)Math.Min(m_mgr.NumberOfBytesToStage / 1024, int.MaxValue);
					m_mgr.CancelAction = false;
					// A fresh thread per staging pass, so the button can start staging again after
					// a cancel or errors.
					m_stage_content_thread = new System.Threading.Thread(OnResumeLoading);
					m_stage_content_thread.Start();
				}
				else
				{
					m_bSkipCampaignFiles = checkBoxBaseData.Checked;
					m_bSkipCampaignTextureFiles = checkBoxCustomContent.Checked;
					m_bSkipBaseTextureFiles = checkBoxMore.Checked;
					m_bSkipBaseWorldFiles = checkBoxStaticData.Checked;

					buttonCancel.Enabled = false;
					checkBoxStaticData.Enabled = false;
					checkBoxCustomContent.Enabled = false;
					checkBoxBaseData.Enabled = false;
					checkBoxMore.Enabled = false;

					// Starts the thread created in the Load handler; this branch runs only before
					// CompleteLoad sets m_bLoadAfterwards.
					m_load_continuation_thread.Start();
				}
			}
		}

		/// <summary>
		/// Wired to buttonLoad's Click; opens the item management dialog modally over this one with
		/// the same module and manager.
		/// </summary>
		private void buttonManageServers_Click(object sender, EventArgs e)
		{
			NWN2ManageContentItemsDialog dlg = new NWN2ManageContentItemsDialog(m_module, m_mgr);

			dlg.ShowDialog(this);
		}

		/// <summary>
		/// Opens the mapping dialog modally with the same module and manager; its changes reach
		/// this dialog only through m_mgr.
		/// </summary>
		private void buttonChangeModules_Click(object sender, EventArgs e)
		{
			NWN2MapClientContentDialog dlg = new NWN2MapClientContentDialog(m_module, m_mgr);
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only components is disposed here; base.Dispose handles the form and its child
			// controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2StageClientContentDialog));
			this.buttonServers = new System.Windows.Forms.Button();
			this.progressBarTotal = new System.Windows.Forms.ProgressBar();
			this.labelActionPerformed = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.progressBarCurrent = new System.Windows.Forms.ProgressBar();
			this.labelCurrentFileStageProgress = new System.Windows.Forms.Label();
			this.labelElapsedTimeValue = new System.Windows.Forms.Label();
			this.labelRemainingTimeValue = new System.Windows.Forms.Label();
			this.labelTotalBytesStaged = new System.Windows.Forms.Label();
			this.labelTotalFilesStaged = new System.Windows.Forms.Label();
			this.labelRemainingTime = new System.Windows.Forms.Label();
			this.labelElapsedTime = new System.Windows.Forms.Label();
			this.labelTotalBytesToStage = new System.Windows.Forms.Label();
			this.labelTotalFilesToStage = new System.Windows.Forms.Label();
			this.labelTotalProgress = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.buttonChangeModules = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.checkBoxCustomContent = new System.Windows.Forms.CheckBox();
			this.checkBoxBaseData = new System.Windows.Forms.CheckBox();
			this.checkBoxStaticData = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxMore = new System.Windows.Forms.CheckBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonServers
			// 
			resources.ApplyResources(this.buttonServers, "buttonServers");
			this.buttonServers.Name = "buttonServers";
			this.buttonServers.Click += new System.EventHandler(this.OnButtonOkClick);
			// 
			// progressBarTotal
			// 
			resources.ApplyResources(this.progressBarTotal, "progressBarTotal");
			this.progressBarTotal.Name = "progressBarTotal";
			this.progressBarTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// labelActionPerformed
			// 
			this.labelActionPerformed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.labelActionPerformed, "labelActionPerformed");
			this.labelActionPerformed.Name = "labelActionPerformed";
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// progressBarCurrent
			// 
			resources.ApplyResources(this.progressBarCurrent, "progressBarCurrent");
			this.progressBarCurrent.Name = "progressBarCurrent";
			this.progressBarCurrent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// labelCurrentFileStageProgress
			// 
			resources.ApplyResources(this.labelCurrentFileStageProgress, "labelCurrentFileStageProgress");
			this.labelCurrentFileStageProgress.Name = "labelCurrentFileStageProgress";
			// 
			// labelRemainingTime
			// 
			resources.ApplyResources(this.labelRemainingTime, "labelRemainingTime");
			this.labelRemainingTime.Name = "labelRemainingTime";
			// 
			// labelRemainingTimeValue
			// 
			this.labelRemainingTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.labelRemainingTimeValue, "labelRemainingTimeValue");
			this.labelRemainingTimeValue.Name = "labelRemainingTimeValue";
			// 
			// labelElapsedTimeValue
			// 
			this.labelElapsedTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.labelElapsedTimeValue, "labelElapsedTimeValue");
			this.labelElapsedTimeValue.Name = "labelElapsedTimeValue";
			// 
			// labelTotalBytesStaged
			// 
			this.labelTotalBytesStaged.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.labelTotalBytesStaged, "labelTotalBytesStaged");
			this.labelTotalBytesStaged.Name = "labelTotalBytesStaged";
			// 
			// labelTotalFilesStaged
			// 
			this.labelTotalFilesStaged.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.labelTotalFilesStaged, "labelTotalFilesStaged");
			this.labelTotalFilesStaged.Name = "labelTotalFilesStaged";
			// 
			// labelElapsedTime
			// 
			resources.ApplyResources(this.labelElapsedTime, "labelElapsedTime");
			this.labelElapsedTime.Name = "labelElapsedTime";
			// 
			// labelTotalBytesToStage
			// 
			resources.ApplyResources(this.labelTotalBytesToStage, "labelTotalBytesToStage");
			this.labelTotalBytesToStage.Name = "labelTotalBytesToStage";
			// 
			// labelTotalFilesToStage
			// 
			resources.ApplyResources(this.labelTotalFilesToStage, "labelTotalFilesToStage");
			this.labelTotalFilesToStage.Name = "labelTotalFilesToStage";
			// 
			// labelTotalProgress
			// 
			resources.ApplyResources(this.labelTotalProgress, "labelTotalProgress");
			this.labelTotalProgress.Name = "labelTotalProgress";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// buttonLoad
			// 
			resources.ApplyResources(this.buttonLoad, "buttonLoad");
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Click += new System.EventHandler(this.buttonManageServers_Click);
			// 
			// buttonChangeModules
			// 
			resources.ApplyResources(this.buttonChangeModules, "buttonChangeModules");
			this.buttonChangeModules.Name = "buttonChangeModules";
			this.buttonChangeModules.UseVisualStyleBackColor = true;
			this.buttonChangeModules.Click += new System.EventHandler(this.buttonChangeModules_Click);
			// 
			// checkBoxCustomContent
			// 
			resources.ApplyResources(this.checkBoxCustomContent, "checkBoxCustomContent");
			this.checkBoxCustomContent.Name = "checkBoxCustomContent";
			this.helpProvider.SetShowHelp(this.checkBoxCustomContent, ((bool)(resources.GetObject("checkBoxCustomContent.ShowHelp"))));
			this.toolTip.SetToolTip(this.checkBoxCustomContent, resources.GetString("checkBoxCustomContent.ToolTip"));
			this.checkBoxCustomContent.UseVisualStyleBackColor = true;
			// 
			// checkBoxBaseData
			// 
			resources.ApplyResources(this.checkBoxBaseData, "checkBoxBaseData");
			this.checkBoxBaseData.Name = "checkBoxBaseData";
			this.helpProvider.SetShowHelp(this.checkBoxBaseData, ((bool)(resources.GetObject("checkBoxBaseData.ShowHelp"))));
			this.toolTip.SetToolTip(this.checkBoxBaseData, resources.GetString("checkBoxBaseData.ToolTip"));
			this.checkBoxBaseData.UseVisualStyleBackColor = true;
			// 
			// checkBoxStaticData
			// 
			resources.ApplyResources(this.checkBoxStaticData, "checkBoxStaticData");
			this.checkBoxStaticData.Name = "checkBoxStaticData";
			this.helpProvider.SetShowHelp(this.checkBoxStaticData, ((bool)(resources.GetObject("checkBoxStaticData.ShowHelp"))));
			this.toolTip.SetToolTip(this.checkBoxStaticData, resources.GetString("checkBoxStaticData.ToolTip"));
			this.checkBoxStaticData.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.checkBoxStaticData);
			this.groupBox1.Controls.Add(this.checkBoxBaseData);
			this.groupBox1.Controls.Add(this.checkBoxCustomContent);
			this.groupBox1.Controls.Add(this.checkBoxMore);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.toolTip.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// checkBoxMore
			// 
			resources.ApplyResources(this.checkBoxMore, "checkBoxMore");
			this.helpProvider.SetHelpString(this.checkBoxMore, resources.GetString("checkBoxMore.HelpString"));
			this.checkBoxMore.Name = "checkBoxMore";
			this.helpProvider.SetShowHelp(this.checkBoxMore, ((bool)(resources.GetObject("checkBoxMore.ShowHelp"))));
			this.toolTip.SetToolTip(this.checkBoxMore, resources.GetString("checkBoxMore.ToolTip"));
			this.checkBoxMore.UseVisualStyleBackColor = true;
			// 
			// NWN2StageClientContentDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonChangeModules);
			this.Controls.Add(this.buttonLoad);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.labelTotalProgress);
			this.Controls.Add(this.labelTotalFilesToStage);
			this.Controls.Add(this.labelTotalBytesToStage);
			this.Controls.Add(this.labelElapsedTime);
			this.Controls.Add(this.labelTotalFilesStaged);
			this.Controls.Add(this.labelTotalBytesStaged);
			this.Controls.Add(this.labelElapsedTimeValue);
			this.Controls.Add(this.labelRemainingTimeValue);
			this.Controls.Add(this.labelRemainingTime);
			this.Controls.Add(this.labelCurrentFileStageProgress);
			this.Controls.Add(this.progressBarCurrent);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.labelActionPerformed);
			this.Controls.Add(this.progressBarTotal);
			this.Controls.Add(this.buttonServers);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NWN2StageClientContentDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.NWN2StageClientContent_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

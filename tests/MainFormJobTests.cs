/*
 * Drives the main form's menu and closing handlers by calling its non-public event methods through
 * the shared helpers. Each modal dialog a handler opens is answered from a callback that gets the
 * dialog as f and sets its result or clicks one of its buttons. All tests run against one toolset,
 * so several restore what they change in finally blocks or at their end. The exit test reruns
 * itself in a process of its own because exiting ends the toolset.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NWN2Toolset.NWN2.UI;
using Xunit;
using static NWN2Toolset.Tests.CampaignAndPluginTests;

namespace NWN2Toolset.Tests
{
	/// <summary>
	/// Sharing the "Toolset" collection gives these tests the one ToolsetFixture instance and keeps
	/// them from running in parallel with the other classes in that collection.
	/// </summary>
	[Collection("Toolset")]
	public class MainFormJobTests
	{
		private readonly ToolsetFixture m_cToolset;

		public MainFormJobTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		/// <summary>
		/// Opens View › Options, sets the interval on the dialog's m_optionsPrefs object and closes
		/// the dialog with the named button; the test below checks that OK carries the value into
		/// Instance and Cancel does not.
		/// </summary>
		private void Options(int iInterval, string sButton)
		{
			using (WhenModal(f =>
			{
				NWN2ToolsetPreferences cCopy = (NWN2ToolsetPreferences)Field(f, "m_optionsPrefs");
				cCopy.General.AutosaveInterval = iInterval;
				((Button)Field(f, sButton)).PerformClick();
			}))
			{
				// The handler is called directly with a null sender, and the callback above runs
				// while its dialog is open.
				Call(m_cToolset.App, "ViewOptions_Click", null, EventArgs.Empty);
			}
		}

		[Fact]
		public void OptionsOkKeepsASettingThatExitSavesAndTheNextStartLoads()
		{
			int iOld = NWN2ToolsetPreferences.Instance.General.AutosaveInterval;
			// The offsets only need to differ from each other: with an interval of 10, OK with 17
			// leaves 17, and Cancel with 19 must still leave 17.
			Options(iOld + 7, "m_okButton");
			Assert.Equal(iOld + 7, NWN2ToolsetPreferences.Instance.General.AutosaveInterval);

			Options(iOld + 9, "m_cancelButton");
			Assert.Equal(iOld + 7, NWN2ToolsetPreferences.Instance.General.AutosaveInterval);

			CancelEventArgs cClosing = new CancelEventArgs();
			// With nothing dirty, closing must not cancel, and it must leave at least one file
			// somewhere under the preferences folder.
			Call(m_cToolset.App, "NWN2ToolsetMainForm_Closing", m_cToolset.App, cClosing);
			Assert.False(cClosing.Cancel);
			Assert.NotEmpty(Directory.GetFiles(NWN2ToolsetPreferences.AppFolder, "*", SearchOption.AllDirectories));

			// Resetting the value in memory to iOld and then running Startup reloads it from disk,
			// so reading iOld+7 proves that closing wrote out the OK'd value.
			NWN2ToolsetPreferences.Instance.General.AutosaveInterval = iOld;
			NWN2ToolsetPreferences.Instance.Startup((Crownwood.DotNetMagic.Docking.DockingManager)Field(m_cToolset.App, "m_DockingManager"));
			Assert.Equal(iOld + 7, NWN2ToolsetPreferences.Instance.General.AutosaveInterval);
			// Puts the original interval back in memory so later tests in the shared toolset see
			// it.
			NWN2ToolsetPreferences.Instance.General.AutosaveInterval = iOld;
		}

		[Fact]
		public void ExitWithAChangedModuleAsksAndCancelKeepsTheToolsetOpen()
		{
			// A dirty module makes closing ask about unsaved changes; the finally clears the flag
			// so later tests can close or replace the module without that prompt.
			m_cToolset.App.Module.Dirty = true;
			try
			{
				CancelEventArgs cClosing = new CancelEventArgs();
				// Cancel on the prompt must set Cancel on the closing arguments, which is what
				// keeps the form open.
				using (WhenModal(f => { f.DialogResult = DialogResult.Cancel; }))
				{
					Call(m_cToolset.App, "NWN2ToolsetMainForm_Closing", m_cToolset.App, cClosing);
				}
				Assert.True(cClosing.Cancel);
			}
			finally
			{
				m_cToolset.App.Module.Dirty = false;
			}
		}

		[Fact]
		public void HelpAboutShowsTheVersion()
		{
			string sVersion = null;
			// The label is read while the About box is open, and the box is then closed so the
			// handler returns.
			using (WhenModal(f => { sVersion = ((Label)Field(f, "m_lblVersion")).Text; f.Close(); }))
			{
				Call(m_cToolset.App, "HelpAbout_Click", null, EventArgs.Empty);
			}
			// Contains rather than Equal, so the label may hold more text around the version
			// number.
			Assert.Contains(typeof(NWN2ToolsetMainForm).Assembly.GetName().Version.ToString(), sVersion);
		}

		[Fact]
		public void CloseTabClosesTheActiveViewer()
		{
			// Opening the journal gives a viewer tab, and its page is kept for the comparison
			// after closing.
			m_cToolset.App.ShowResource(m_cToolset.App.Module.Journal);
			object oPage = ((Crownwood.DotNetMagic.Controls.TabbedGroups)Field(m_cToolset.App, "m_TabbedGroups")).ActiveTabPage;
			Assert.NotNull(oPage);
			// Any prompt raised while closing is answered No.
			using (WhenModal(f => { f.DialogResult = DialogResult.No; }))
			{
				Call(m_cToolset.App, "OnMenuFileClose", null, EventArgs.Empty);
			}
			Assert.NotSame(oPage, ((Crownwood.DotNetMagic.Controls.TabbedGroups)Field(m_cToolset.App, "m_TabbedGroups")).ActiveTabPage);
		}

		[Fact]
		public void StageServerContentCopiesTheModuleIntoTheStagingFolder()
		{
			// A fresh folder, so a modules subfolder found there can only come from this run.
			string sStaging = ToolsetFixture.NewFolder();
			using (WhenModal(f =>
			{
				((TextBox)Field(f, "txtPath")).Text = sStaging;
				Button cCancel = (Button)Field(f, "btnCancel");
				((Button)Field(f, "btnOk")).PerformClick();
				// Waits, pumping messages, until Cancel is enabled, which the test takes as the
				// end of the copying, then clicks it to close the dialog.
				while (!cCancel.Enabled)
				{
					Application.DoEvents();
				}
				cCancel.PerformClick();
			}))
			{
				Call(m_cToolset.App, "DoMenuStageServerFiles", null, EventArgs.Empty);
			}
			// The chosen path is stored in the preferences as well as used.
			Assert.Equal(sStaging, NWN2ToolsetPreferences.Instance.General.ServerContentStagingPath);
			Assert.True(Directory.Exists(Path.Combine(sStaging, "modules")));
		}

		[Fact]
		public void RunModuleSavesThenReportsTheMissingGame()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			// Yes answers any prompt raised while saving the module as a directory.
			using (WhenModal(f => { f.DialogResult = DialogResult.Yes; }))
			{
				cApp.SaveModule(Path.Combine(ToolsetFixture.NewFolder(), "runme"), NWN2Toolset.NWN2.IO.ModuleLocationType.Directory, false);
			}
			string sFolder = cApp.Module.Repository.DirectoryName;
			// Emptying the module folder lets the final assertion show that RunModule wrote the
			// module out again.
			Array.ForEach(Directory.GetFiles(sFolder), File.Delete);
			bool bWarning = NWN2ToolsetPreferences.Instance.General.BakeWarning;
			// With BakeWarning off that prompt is skipped; the finally puts the old setting back.
			NWN2ToolsetPreferences.Instance.General.BakeWarning = false;
			string sError = null;
			try
			{
				// Gathers the text of each dialog by concatenating its non-public string fields
				// (fields of other types give null, which Concat treats as empty) into sError,
				// then answers Yes.
				using (WhenModal(f => { sError += string.Concat(f.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Select(c => c.GetValue(f) as string)); f.DialogResult = DialogResult.Yes; }))
				{
					cApp.RunModule(string.Empty, false, false, false);
				}
			}
			finally
			{
				NWN2ToolsetPreferences.Instance.General.BakeWarning = bWarning;
			}
			Assert.NotEmpty(Directory.GetFiles(sFolder));
			// Starting the game fails where the tests run, and the failure must name
			// Win32Exception in a dialog.
			Assert.Contains(typeof(System.ComponentModel.Win32Exception).Name, sError);
		}

		[Fact]
		public void EditUndoAndRedoStepAJournalChange()
		{
			NWN2Toolset.NWN2.Data.Journal.NWN2Journal cJournal = m_cToolset.App.Module.Journal;
			int iCount = cJournal.Categories.Count;
			// The action is made before the change and records the modified state after it, so it
			// holds both states; added to the manager, it is what Undo and Redo step.
			NWN2Toolset.Actions.NWN2JournalRecordStateAction cAction = new NWN2Toolset.Actions.NWN2JournalRecordStateAction(cJournal);
			cJournal.AddCategory();
			cAction.RecordModifiedState();
			OEIShared.Actions.ActionManager.Manager.AddAction(cAction);
			// The form is activated and focused, with messages pumped, before the Edit handlers
			// run.
			m_cToolset.App.Activate();
			m_cToolset.App.Focus();
			Application.DoEvents();

			Call(m_cToolset.App, "EditUndo_Click", null, EventArgs.Empty);
			// With 2 categories at first, Undo must give back 2 and Redo 3.
			Assert.Equal(iCount, cJournal.Categories.Count);
			Call(m_cToolset.App, "EditRedo_Click", null, EventArgs.Empty);
			Assert.Equal(iCount + 1, cJournal.Categories.Count);
		}

		[Fact]
		public void StageClientContentWithoutAServerOffersTheSetupInstead()
		{
			System.Collections.Generic.List<Form> cAsked = new System.Collections.Generic.List<Form>();
			// Every modal form shown is recorded and cancelled.
			using (WhenModal(f => { cAsked.Add(f); f.DialogResult = DialogResult.Cancel; }))
			{
				Call(m_cToolset.App, "DoMenuStageClientFiles", null, EventArgs.Empty);
			}
			// Exactly one dialog must appear, and it must not be the client staging dialog.
			Assert.Single(cAsked);
			Assert.IsNotType<NWN2Toolset.NWN2.Dialogs.Autodownloader.NWN2StageClientContentDialog>(cAsked[0]);
		}

		/// <summary>File › Exit runs the exit handler, which unloads the plug-ins and shuts them down last, without a fault (in a toolset of its own, as exit ends it).</summary>
		[Fact]
		public void FileExitShutsThePluginsDown()
		{
			// In the normal run this reruns the test in a child process, asserts that it passed
			// there and returns; the body below runs only in that child.
			if (ToolsetFixture.RanInOwnProcess(this))
			{
				return;
			}
			// Three plug-ins are loaded at start, the same count the startup test checks.
			Assert.Equal(3, NWN2ToolsetMainForm.PluginHost.Plugins.Count);
			// Application.Run blocks in the form's message loop, so the exit is scheduled on a
			// timer: its first tick stops the timer and calls FileExit_Click, and Run returns once
			// the form closes.
			using (Timer cTimer = new Timer())
			{
				cTimer.Tick += delegate { cTimer.Stop(); Call(m_cToolset.App, "FileExit_Click", null, EventArgs.Empty); };
				cTimer.Start();
				Application.Run(m_cToolset.App);
			}
			// After exit the plug-in list must be empty.
			Assert.Empty(NWN2ToolsetMainForm.PluginHost.Plugins);
		}
	}
}

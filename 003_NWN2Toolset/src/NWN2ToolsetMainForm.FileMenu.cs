/*
 * Runs the File menu of the main toolset form: creating, opening, saving, baking, importing and
 * closing modules, and creating new areas, conversations and scripts inside the current module.
 * Opening, saving and baking follow the same pattern: set m_bAutosaveDisabled, ask whether to save
 * unsaved changes, let CloseModule or VersionControlManager.OnModuleSaving refuse, then run a
 * threaded helper inside a modal ThreadedProgressDialog. Each of these paths clears the autosave
 * flag again in a finally block. After a module is replaced, SetupHandlersForGameResourceContainer
 * is called so event handlers attach to the module now installed, and a failed open falls back to
 * DoNewModule.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Data;
using NWN2Toolset.NWN2.UI;
using System.Reflection;
using Crownwood.DotNetMagic.Docking;

namespace NWN2Toolset
{
    using Microsoft.DirectX.AudioVideoPlayback;

    using OEIShared.IO;
    using OEIShared.Utils;
    using OEIShared.UI;
    using OEIShared.NetDisplay;
    using OEIShared;

    using NWN2Toolset.NWN2.Views;

    using QWhale.Common;
    using NWN2Toolset.Data;
    using NWN2Toolset.NWN2.Data;
    using NWN2Toolset.NWN2.IO;
    using NWN2Toolset.NWN2.Wizards;
    using Crownwood.DotNetMagic.Controls;
    using NWN2Toolset.Plugins;

    public partial class NWN2ToolsetMainForm : System.Windows.Forms.Form
    {
        #region Event Handling
        // *** MENU ***
        /// <summary>
        /// Event handler that runs the parameterless menu command
        /// </summary>
        /// <param name="oSender">object sending the event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuCommand(object oSender, System.EventArgs e)
        {
            // Every parameterless menu command ends here, and its only effect is to recompute
            // which commands are enabled for the current state.
            EnableDisableCommands();
        }

        /// <summary>
        /// Event handler for new module menu
        /// </summary>
        /// <param name="oSender">object sending the event</param>
        /// <param name="e">event arguments</param>
		private void OnMenuFileNew(object oSender, System.EventArgs e)
		{   
            // Unlike the open handlers, this asks about saving every time, without checking
            // Module.Dirty first.
            DialogResult eDialogResult;

            // The wait cursor stays for the whole sequence, including the message box and the
            // creation of the new module.
            using (new OEIWaitCursor())
            {
                // The Yes/No/Cancel answer picks the path: Yes saves first, No discards the
                // changes, and Cancel leaves the current module untouched.
                eDialogResult = MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "DoYouWantToSaveChanges"), OEILocalization.RMManager.GetString(this.GetType(), "SaveChanges"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                if (DialogResult.Yes == eDialogResult)
                {
                    // Saving here stops the new module if the save fails or is cancelled.
                    if (false == DoMenuFileSave())
                    {
                        // A failed or cancelled save returns before DoNewModule, so the open
                        // module is never closed while its changes are unsaved.
                        return;
                    }
                }
                else if (DialogResult.Cancel == eDialogResult)
                {
                    return;
                }
                // Passing true runs the version control hooks, which the exception fallbacks in
                // the open handlers skip.
                DoNewModule(true);
            }
		}

        /// <summary>
        /// Perform the actions to create a new module, both as a menu function and host startup behavior
        /// </summary>
        /// <param name="bUseVersionControlManager">if set to <c>true</c> [b use version control manager].</param>
        public void DoNewModule(bool bUseVersionControlManager)
        {
            // CloseModule can refuse, for example when closing is vetoed. In that case the current
            // module stays and no new one is made.
            if (false == CloseModule(bUseVersionControlManager))
            {
                return;
            }
            // Setting Module replaces the current module object. Anything that held the old one
            // must be rebound by the handler setup below.
            Module = new NWN2GameModule();

            // When false, the version control manager never hears that a module was loaded. The
            // open handlers pass false when they recover from an exception.
            if (bUseVersionControlManager)
            {
                // OnModuleLoading comes before OnModuleLoaded, with nothing in between because a
                // new module needs no load step.
                VersionControlManager.OnModuleLoading();
                VersionControlManager.OnModuleLoaded();
            }

            this.SetupHandlersForModule(Module);

            // Handlers are attached after SetupHandlersForModule so they bind to the module now installed.
            SetupHandlersForGameResourceContainer(Module);
        }

        /// <summary>
        /// Event handler for new area menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
		private void OnMenuFileNewArea(object oSender, System.EventArgs e)
		{
            // The module supplies a temporary area name that the wizard starts from. When the
            // wizard completes, it calls OnCompleteWizardStep4 with the final values.
            NWN2NewAreaWizard oWiz = new NWN2NewAreaWizard(App.Module.GetTemporaryName(NWN2Toolset.Data.ModuleResourceType.Area));
            oWiz.cWizardCompleteHandler += OnCompleteWizardStep4;
            // Passing App as the owner keeps the modal wizard over the main window.
            oWiz.ShowDialog(App);
        }

        /// <summary>
        /// Event handler for the new file wizard
        /// </summary>
        /// <param name="sAreaName">Name of area</param>
        /// <param name="sSize">The size of the area</param>
        /// <param name="bInterior">If the area is to have no outside</param>
        private void OnCompleteWizardStep4(string sAreaName, System.Drawing.Size sSize, bool bInterior)
        {
            // Builds the area from the wizard's values. One name is used for Name, Tag and the
            // display name in the current language.
            NWN2GameArea oArea = new NWN2GameArea();
            oArea.Size = sSize;
            // Terrain and interior are opposites. An interior area (bInterior true) gets
            // HasTerrain false, and an exterior one gets terrain.
            oArea.HasTerrain = !bInterior;
            oArea.Interior = bInterior;
            oArea.Name = sAreaName;
            oArea.Tag = sAreaName;
            oArea.DisplayName[BWLanguages.CurrentLanguage] = sAreaName;


            NWN2GameModule scModule = App.Module;

            // AddResource may return an object other than the one passed in. The area is
            // initialized on disk only when the module kept this exact instance.
            NWN2GameArea scArea = scModule.AddResource(oArea) as NWN2GameArea;
            if(oArea == scArea)
            {
                // Initialization places the area's files under the module's temporary directory
                // and repository, so it needs the module's current paths.
                oArea.InitializeArea(sAreaName, scModule.TempDirectory, scModule.Repository);
            }

            // The defaults, day/night changes and serialization below act on oArea, the object
            // built here, while ShowResource opens the instance AddResource returned.
            oArea.SetAreaTypePropertiesToDefault();

            // Set dayNight Values 
            if (bInterior)
            {
                // Interior areas have every day/night stage reset to the interior defaults,
                // replacing the values the area-type defaults just set.
                foreach(DayNightStage dns in oArea.DayNightStages)
                {
                    dns.SetToDefaultInteriorValues();
                }
            }
            
            // Serializing writes the area's state after all the settings above, so the saved area
            // matches what the wizard asked for.
            oArea.OEISerialize();
            ShowResource(scArea);
        }

        /// <summary>
        /// Event handler for new conversation menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileNewConversation(object oSender, System.EventArgs e)
        {
            // A new conversation gets a temporary name and lives in the module's temporary
            // directory and repository until the module is saved.
            NWN2GameConversation scConversation = new NWN2GameConversation(App.Module.GetTemporaryName(ModuleResourceType.Conversation),
                                                                               App.Module.TempDirectory, App.Module.Repository);
            // The as cast yields null if AddResource hands back an object that is not a
            // conversation, and that null would reach ShowResource.
            scConversation = App.Module.AddResource(scConversation) as NWN2GameConversation;

            ShowResource(scConversation);
        }

        /// <summary>
        /// Event handler for new script menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileNewScript(object oSender, System.EventArgs e)
        {
            // Built the same way as a new conversation: a temporary name, then the module's
            // temporary directory and repository.
            NWN2GameScript scScript = new NWN2GameScript(App.Module.GetTemporaryName(ModuleResourceType.Script), 
                                                             App.Module.TempDirectory, App.Module.Repository);
            // The local variable is replaced with whatever the module keeps, so the viewer opens
            // the module's own instance.
            scScript = App.Module.AddResource(scScript) as NWN2GameScript;

            ShowResource(scScript);
        }


        /// <summary>
        /// Event handler for the module open menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileOpenModule(object oSender, System.EventArgs e)
        {
            try
            {
                // Autosave stays off from the file dialog until the finally block, so an autosave
                // can't run while the module is being swapped.
                m_bAutosaveDisabled = true;

                OpenFileDialog scFileDialog = new OpenFileDialog();
                DirectoryInfo scInfo = new DirectoryInfo(ModulesDirectory);
                // The dialog starts in ModulesDirectory when that folder exists. Otherwise it
                // starts in the Modules folder under the user's Personal (Documents) folder.
                scFileDialog.InitialDirectory = scInfo.Exists ? ModulesDirectory : System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Neverwinter Nights 2\Modules");
                scFileDialog.Multiselect = false;
                scFileDialog.ValidateNames = true;

                // The first filter entry combines .mod, .zip, .hak and .sav. The later entries
                // show one type each.
                scFileDialog.Filter = @"NWN2 Module (*.mod, *.zip, *.hak, *.sav)|*.mod; *.zip; *.hak; *.sav; |NWN Modules (*.mod)|*.mod|Compressed NWN Modules (*.zip)|*.zip|Exported NWN Modules (*.hak)|*.hak|Saved Games (*.sav)|*.sav";
                if (scFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    bool bContinue = true;

                    // The save prompt appears only for unsaved changes. A clean module goes
                    // straight to CloseModule.
                    if (Module.Dirty)
                    {
                        DialogResult eDialogResult = MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "DoYouWantToSaveChanges2"), OEILocalization.RMManager.GetString(this.GetType(), "SaveChanges"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                        if (DialogResult.Yes == eDialogResult)
                        {
                            // Answering Yes continues only if the save reports success. A failed
                            // or cancelled save dialog stops the open.
                            bContinue = DoMenuFileSave();
                        }
                        else if (DialogResult.Cancel == eDialogResult)
                        {
                            bContinue = false;
                        }
                    }

                    // The && means CloseModule is never called when the user already cancelled or
                    // the save failed.
                    if (bContinue && (false == CloseModule(true)))
                    {
                        bContinue = false;
                    }

                    if (bContinue == true)
                    {
                        // The conversation search results are cleared because they refer to the
                        // module about to be closed.
                        m_ConversationSearchControl.clear();
                        try
                        {
                            // The five explorer and list views are put into update mode while the
                            // module loads. The matching EndUpdate calls sit in the inner finally,
                            // so they run even if loading throws.
                            m_View_GameModuleExplorer.BeginUpdate();
                            m_View_GameModuleExplorer_ConversationOnly.BeginUpdate();
                            m_View_GameModuleExplorer_ScriptOnly.BeginUpdate();
                            m_View_ConversationList.BeginUpdate();
                            m_View_ScriptList.BeginUpdate();

                            // The helper loads the chosen file on the progress dialog's worker
                            // thread. ShowDialog blocks until that worker is done.
                            ThreadedOpenHelper scOpenHelper = new ThreadedOpenHelper(this, scFileDialog.FileName, ModuleLocationType.File);
                            ThreadedProgressDialog scDialog = new ThreadedProgressDialog();
                            scDialog.Text = OEILocalization.RMManager.GetString(this.GetType(), "OpeningModuleDialog");
                            scDialog.Message = OEILocalization.RMManager.GetString(this.GetType(), "OpeningModuleMessage");
                            scDialog.WorkerThread = new ThreadedProgressDialog.WorkerThreadDelegate(scOpenHelper.Go);
                            scDialog.ShowDialog();

                            // This runs after the progress dialog closes, so the handlers bind to
                            // Module as the open left it.
                            SetupHandlersForGameResourceContainer(Module);
                        }
                        finally
                        {
                            m_View_GameModuleExplorer.EndUpdate();
                            m_View_GameModuleExplorer_ConversationOnly.EndUpdate();
                            m_View_GameModuleExplorer_ScriptOnly.EndUpdate();
                            m_View_ConversationList.EndUpdate();
                            m_View_ScriptList.EndUpdate();
                        }
                        // This runs only after a successful open. Cancelled or refused opens leave
                        // dtTestTime alone.
                        dtTestTime = dtNow;
                    }
                }
            }
            catch (Exception)
            {
                // Fall back to a new module
                DoNewModule(false);
            }
            finally
            {
                // This runs on every exit, including the early cancel paths and the fallback, so
                // autosave is always turned back on.
                m_bAutosaveDisabled = false;
            }
        }

        /// <summary>
        /// Event handler for our open directory menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileOpenDirectory(object oSender, System.EventArgs e)
        {
            try
            {
                // Autosave stays off through the folder choice, the save prompt and the load.
                m_bAutosaveDisabled = true;

                FolderBrowserDialog scFolderDialog = new FolderBrowserDialog();
                DirectoryInfo scInfo = new DirectoryInfo(ModulesDirectory);
                // This uses the same start folder rule as opening a file, but as the browser's
                // selected path. The browser cannot create folders.
                scFolderDialog.SelectedPath = scInfo.Exists ? ModulesDirectory :System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Neverwinter Nights 2\Modules");
                scFolderDialog.ShowNewFolderButton = false;
                scFolderDialog.Description = @"Open an unpacked module directory";

                if (scFolderDialog.ShowDialog(this) == DialogResult.OK)
                {
                    bool bContinue = true;

                    // The save-before-open logic is the same as for a module file, with its own
                    // prompt text.
                    if (Module.Dirty)
                    {
                        DialogResult eDialogResult = MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "DoYouWantToSaveChanges3"), OEILocalization.RMManager.GetString(this.GetType(), "SaveChanges"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                        if (DialogResult.Yes == eDialogResult)
                        {
                            bContinue = DoMenuFileSave();
                        }
                        else if (DialogResult.Cancel == eDialogResult)
                        {
                            bContinue = false;
                        }
                    }

                    if (bContinue  && (false == CloseModule(true)))
                    {
                        bContinue = false;
                    }

                    if (bContinue == true)
                    {
                        // The helper is given the folder path and the Directory location type, so
                        // the module loads as an unpacked directory rather than an archive.
                        ThreadedOpenHelper scOpenHelper = new ThreadedOpenHelper(this, scFolderDialog.SelectedPath, ModuleLocationType.Directory);
                        ThreadedProgressDialog scDialog = new ThreadedProgressDialog();
                        scDialog.Text = OEILocalization.RMManager.GetString(this.GetType(), "OpeningModuleDialog");
                        scDialog.Message = OEILocalization.RMManager.GetString(this.GetType(), "OpeningModuleMessage");
                        scDialog.WorkerThread = new ThreadedProgressDialog.WorkerThreadDelegate(scOpenHelper.Go);
                        scDialog.ShowDialog();

                        // Unlike opening a file, the explorer views are not put into update mode
                        // here and the conversation search is not cleared.
                        SetupHandlersForGameResourceContainer(Module);

                        // The module name is appended to the existing window title text.
                        this.Text += Module.Name;

                        dtTestTime = dtNow;
                    }
                }
            }
            catch (Exception)
            {
                // Fall back to a new module
                DoNewModule(false);
            }
            finally
            {
                m_bAutosaveDisabled = false;
            }
        }

        /// <summary>
        /// Event handler for our save menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileSave(object oSender, System.EventArgs e)
        {
            // The menu handler ignores whether the save succeeded.
            DoMenuFileSave();   
        }

        /// <summary>
        /// Save a module
        /// </summary>
        /// <returns>true if it saves</returns>
        public bool DoMenuFileSave()
        {
            try
            {
                // Open panels are asked to finish saving before autosave is turned off and the
                // module is written, so the module save includes their data.
                WaitForPanelsToSave();
                m_bAutosaveDisabled = true;

                // A module with no name, or one still in a temporary location, has nowhere to save
                // to, so the user picks a file. Otherwise it is saved in place.
                if (m_Module.Name == string.Empty || m_Module.LocationType == ModuleLocationType.Temporary)
                {
                    return SaveModuleViaDialog();
                }
                else
                {
                    // Version control may refuse the save. Then the method returns false without
                    // writing anything.
                    if (false == VersionControlManager.OnModuleSaving())
                    {
                        return false;
                    }
                    // The module's current file must be overwritable. If not, an error naming the
                    // file is shown and false is returned.
                    if (IsFileOverWritable(m_Module.FileName))
                    {
                        // The save keeps the module's current location type, so a directory module
                        // stays a directory and a file module stays a file.
                        ThreadedSaveHelper scSaveHelper = new ThreadedSaveHelper(this, m_Module.FileName, m_Module.LocationType);
                        ThreadedProgressDialog scDialog = new ThreadedProgressDialog();
                        scDialog.Text = OEILocalization.RMManager.GetString(this.GetType(), "SavingModuleDialog");
                        scDialog.Message = OEILocalization.RMManager.GetString(this.GetType(), "SavingModuleMessage");
                        scDialog.WorkerThread = new ThreadedProgressDialog.WorkerThreadDelegate(scSaveHelper.Go);
                        scDialog.ShowDialog();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "ModuleSaveError") + m_Module.FileName);
                        return false;
                    }
                    // Returns true once the progress dialog closes. No result from the save helper
                    // is read here.
                    return true;
                }
            }
            finally
            {
                // This clears the flag on every path, including when SaveModuleViaDialog has
                // already cleared it.
                m_bAutosaveDisabled = false;
            }
        }

        /// <summary>
        /// Event handler for bake menu item
        /// </summary>
        /// <param name="oSender">sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileBake(object oSender, EventArgs e)
        {
            // The module is marked dirty before baking, so it reads as changed whatever happens in
            // the bake.
            Module.Dirty = true;
            DoMenuFileBake(true, true);
        }

        /// <summary>
        /// Bakes the current module in place. bPrompt asks for confirmation first, and bSaveModule
        /// is passed to the bake helper. Returns false if the user declines or the file can't be
        /// overwritten, otherwise true once the progress dialog closes.
        /// </summary>
        public bool DoMenuFileBake(bool bPrompt, bool bSaveModule)
        {
            if (true == bPrompt)
            {
                // Only an explicit No stops the bake. This Yes/No box has no Cancel.
                if (DialogResult.No == MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "BakeDoYouWantToSaveChanges"), OEILocalization.RMManager.GetString(this.GetType(), "SaveChanges"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return false;
                }
            }

            try
            {
                m_bAutosaveDisabled = true;
                // Floating property grids that show module data are closed first so the bake works on
                // data no panel holds open.
                PropertyGridCleanup();

                // The bake writes to the module's own file and location type, so that file must be
                // overwritable, the same check as a plain save.
                if (IsFileOverWritable(m_Module.FileName))
                {
                    // The helper bakes on the progress dialog's worker thread, and ShowDialog
                    // blocks until it finishes.
                    ThreadedBakeHelper scSaveHelper = new ThreadedBakeHelper(this, m_Module.FileName, m_Module.LocationType, bSaveModule);
                    ThreadedProgressDialog scDialog = new ThreadedProgressDialog();
                    scDialog.Text = OEILocalization.RMManager.GetString(this.GetType(), "BakingModuleDialog");
                    scDialog.Message = OEILocalization.RMManager.GetString(this.GetType(), "BakingModuleMessage");
                    scDialog.WorkerThread = new ThreadedProgressDialog.WorkerThreadDelegate(scSaveHelper.Go);
                    scDialog.ShowDialog();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "ModuleSaveError") + m_Module.FileName);
                    return false;
                }

                return true;
            }
            finally
            {
                m_bAutosaveDisabled = false;
            }
        }

        /// <summary>
        /// Event handler for bake all menu item
        /// </summary>
        /// <param name="oSender">sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileBakeAll(object oSender, EventArgs e)
        {
            DoBakeAll(true, true);
        }

        /// <summary>
        /// Bakes every area one at a time and can save afterwards. Returns false if the user
        /// declines or an exception is thrown. Otherwise it returns true, whatever each bake or the
        /// save reported.
        /// </summary>
        public bool DoBakeAll(bool bShowConfirmation, bool bSaveAfterwards)
        {
            if (true == bShowConfirmation)
            {
                if (DialogResult.No == MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "BakeAllDoYouWantToSaveChanges"), OEILocalization.RMManager.GetString(this.GetType(), "SaveChanges"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return false;
                }
            }

            try
            {
                m_bAutosaveDisabled = true;

                // For each area: open it in a viewer, bake with no prompt and no save, then close
                // the active viewer. This means only one area viewer is open at a time during the
                // run.
                foreach (NWN2GameArea scArea in Module.Areas.Values)
                {
                    ShowResource(scArea);
                    // Passing false for saving means the areas are baked but not saved one by one.
                    // The single optional save comes after the loop.
                    DoMenuFileBake(false, false);
                    // The viewer is closed as the active one, which depends on ShowResource having
                    // made this area's viewer active.
                    CloseViewer(GetActiveViewer(), true);
                }

                if (bSaveAfterwards)
                {
                    // Saving once at the end writes all baked areas together. It may open the save
                    // dialog if the module has no name yet.
                    DoMenuFileSave();
                }

                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and not shown. Areas already baked stay baked, and no
                // save happens.
                OEIExceptionLogger.LogException(ex);
                return false;
            }
            finally
            {
                m_bAutosaveDisabled = false;

            }
        }

        /// <summary>
        /// Save the current module after prompting the user to enter a filename for the module
        /// </summary>
        /// <returns>True on success, False on failure or user cancel.</returns>
        private bool SaveModuleViaDialog()
        {
            // Used both by Save As and by DoMenuFileSave when the module has no name or is
            // temporary.
            try
            {
                // Panels finish saving before the dialog appears, the same order as in
                // DoMenuFileSave.
                WaitForPanelsToSave();
                m_bAutosaveDisabled = true;

                SaveFileDialog scSaveDialog = new SaveFileDialog();
                scSaveDialog.CheckPathExists = true;
                scSaveDialog.OverwritePrompt = true;
                // Only .mod and .hak names are offered. The save dialog itself asks before
                // replacing an existing file.
                scSaveDialog.Filter = @"NWN2 Modules (*.mod;*.hak)|*.mod;*.hak";
                scSaveDialog.InitialDirectory = ModulesDirectory;

                if (scSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    // Here the overwrite check comes before the version control veto, the reverse
                    // of the order in DoMenuFileSave.
                    if (IsFileOverWritable(scSaveDialog.FileName))
                    {
                        if (false == VersionControlManager.OnModuleSaving())
                        {
                            return false;
                        }
                        // The chosen file becomes the save target with the File location type, so
                        // a directory or temporary module is saved as a single file.
                        ThreadedSaveHelper scSaveHelper = new ThreadedSaveHelper(this, scSaveDialog.FileName, ModuleLocationType.File);
                        ThreadedProgressDialog scDialog = new ThreadedProgressDialog();
                        scDialog.Text = OEILocalization.RMManager.GetString(this.GetType(), "SavingModuleDialog");
                        scDialog.Message = OEILocalization.RMManager.GetString(this.GetType(), "SavingModuleMessage");
                        scDialog.WorkerThread = new ThreadedProgressDialog.WorkerThreadDelegate(scSaveHelper.Go);
                        scDialog.ShowDialog();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "ModuleSaveError") + m_Module.FileName);
                        return false;
                    }

                    return true;
                }
                else
                {
                    // Cancelling the dialog returns false, which makes callers such as
                    // OnMenuFileNew drop the operation they were about to do.
                    return false;
                }
            }
            finally
            {
                m_bAutosaveDisabled = false;
            }
        }

        /// <summary>
        /// Event handler for our save as menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileSaveAs(object oSender, System.EventArgs e)
        {
            // This always shows the dialog, even for a module that already has a file.
            SaveModuleViaDialog();            
        }

        /// <summary>
        /// Saves the current module as an unpacked directory that the user picks. Version control
        /// can veto the save, and the outcome is not reported to the caller.
        /// </summary>
        private void OnMenuFilePackIntoErf(object oSender, System.EventArgs e)
        {
            try
            {
                WaitForPanelsToSave();
                m_bAutosaveDisabled = true;

                NWN2SaveDirectoryDialog oSaveDirectoryDialog = new NWN2SaveDirectoryDialog();
                
                if (oSaveDirectoryDialog.ShowDialog() == DialogResult.OK)
                {
                    if (false == VersionControlManager.OnModuleSaving())
                    {
                        return;
                    }
                    // The chosen directory name is given with the Directory location type, so the
                    // module is written as loose files.
                    ThreadedSaveHelper scSaveHelper = new ThreadedSaveHelper(this, oSaveDirectoryDialog.DirectoryName, ModuleLocationType.Directory);
                    ThreadedProgressDialog scDialog = new ThreadedProgressDialog();
                    scDialog.Text = OEILocalization.RMManager.GetString(this.GetType(), "SavingModuleDialog");
                    scDialog.Message = OEILocalization.RMManager.GetString(this.GetType(), "SavingModuleMessage");
                    scDialog.WorkerThread = new ThreadedProgressDialog.WorkerThreadDelegate(scSaveHelper.Go);
                    scDialog.ShowDialog();
                }
            }
            finally
            {
                m_bAutosaveDisabled = false;
            }
        }

        /// <summary>
        /// Event handler for our close menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileClose(object oSender, System.EventArgs e)
        {
            // Both the active tab page and the active leaf must exist. With no open document, the
            // command does nothing.
            if(this.m_TabbedGroups.ActiveTabPage != null && this.m_TabbedGroups.ActiveLeaf != null)
            {
                var page = this.m_TabbedGroups.ActiveTabPage;

                // The tab is removed only if CloseViewer allows it, so unsaved work in
                // that viewer can keep the tab open.
                if(CloseViewer(page, true))
                {
                    // The page is removed from the active leaf's own tab collection, which is
                    // where the active page belongs.
                    this.m_TabbedGroups.ActiveLeaf.TabPages.Remove(page);
                }                
            }
        }

        /// <summary>
        /// Event handler for our import module contents menu item
        /// </summary>
        /// <param name="oSender">the sender of this event</param>
        /// <param name="e">event arguments</param>
        private void OnMenuFileImport(object oSender, System.EventArgs e)
        {
            // Several resource archives can be picked and imported in one pass.
            OpenFileDialog scFileDialog = new OpenFileDialog();
            scFileDialog.Filter = @"NWN2 Resources (*.erf, *.hak, *.key)|*.erf; *.hak; *.key";
            scFileDialog.Multiselect = true;
            
            if (scFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The module is marked dirty before importing, so even an import that adds nothing
                // leaves the module marked changed.
                Module.Dirty = true;

                foreach (string szFilename in scFileDialog.FileNames)
                {
                    // Each archive is opened as its own repository, and the using block disposes
                    // it after its import.
                    using (ERFResourceRepository scRepo = new ERFResourceRepository(szFilename))
                    {
                        // The repository is registered with the shared ResourceManager only while
                        // ImportResources reads from it. It is removed again before the using
                        // block disposes it, so the manager never keeps a disposed repository.
                        ResourceManager.Instance.AddRepository(scRepo);
                        m_Module.ImportResources(scRepo);
                        ResourceManager.Instance.RemoveRepository(scRepo);
                    }
                }
            }
        }
        #endregion

    }
}

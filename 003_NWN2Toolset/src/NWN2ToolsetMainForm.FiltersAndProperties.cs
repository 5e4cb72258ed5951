/*
 * Connects the main toolset form's menus to shared display state and to tool commands. The
 * selection filter handler rebuilds a set of type flags from its checked menu items and writes it
 * to the display manager's SelectionFilter. The popup handler reads that property back, so the
 * check marks match it. The visibility handlers write InstanceFilter and the light-sphere and
 * hook-point settings. The compile commands save open script viewers, compile scripts and send
 * progress and errors to the verify output window, reached through the static App form. The
 * remaining members expose docked views and static services, switch autosave off around download
 * dialogs, and create the content downloader on demand from preferences.
 */
using Crownwood.DotNetMagic.Docking;
using System.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.Dialogs.Autodownloader;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Plugins;

using ICSharpCode.SharpZipLib.Zip;

using OEIShared.Utils;

using OEIShared.Downloader;
using OEIShared.IO;


using System.Reflection;
using Microsoft.VisualC;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using IWin32Window=System.Windows.Forms.IWin32Window;
using TD.SandBar;
using ManagedElectron;

using ManagedResourceInterface;

namespace NWN2Toolset
{
    public partial class NWN2ToolsetMainForm : Form
    {
        #region Selection filters
        /// <summary>
        /// Shared click handler for the selection filter items. The new check state is worked out
        /// first. Both command items are then cleared and the state is applied to the clicked item,
        /// so only a click on a command item leaves that item checked. Any command block then runs,
        /// and the flags are rebuilt from the fourteen type items dropDown2MenuItem3 through
        /// dropDown2MenuItem16. The filter comes only from these check marks; the old display value
        /// is never merged in.
        /// </summary>
        private void OnMenuViewFiltersChecked(object sender, System.EventArgs e)
        {
            // Precondition: the sender must be a MenuButtonItem, because its Checked state is read
            // and written directly below.
            MenuButtonItem btnSender = sender as MenuButtonItem;

            // Computed before the command items are cleared. Both are reset at the end of their
            // own blocks, so a click on a command item reads false here and yields true.
            bool Checked = !(btnSender.Checked);
            dropDown2MenuItem1.Checked = false;
            dropDown2MenuItem2.Checked = false;
            // Set after the clears so that a click on a command item survives them and triggers
            // its block. For a type item this is a plain toggle: for example, a checked Door item
            // becomes unchecked and the Door flag is left out below.
            btnSender.Checked = Checked;

            // dropDown2MenuItem2 acts as a "select none" command, not a filter: it clears itself and every type
            // item, so the filter built below becomes None.
            if (dropDown2MenuItem2.Checked)
            {
                dropDown2MenuItem2.Checked = false;
                dropDown2MenuItem1.Checked = false;
                dropDown2MenuItem3.Checked = false;
                dropDown2MenuItem4.Checked = false;
                dropDown2MenuItem5.Checked = false;
                dropDown2MenuItem6.Checked = false;
                dropDown2MenuItem7.Checked = false;
                dropDown2MenuItem8.Checked = false;
                dropDown2MenuItem9.Checked = false;
                dropDown2MenuItem10.Checked = false;
                dropDown2MenuItem11.Checked = false;
                dropDown2MenuItem12.Checked = false;
                dropDown2MenuItem13.Checked = false;
                dropDown2MenuItem14.Checked = false;
                dropDown2MenuItem15.Checked = false;
                dropDown2MenuItem16.Checked = false;
            }
            // dropDown2MenuItem1 acts as a "select all" command: it clears itself and checks every type item, so
            // only the type items carry lasting state.
            if (dropDown2MenuItem1.Checked)
            {
                dropDown2MenuItem1.Checked = false;
                dropDown2MenuItem3.Checked = true;
                dropDown2MenuItem4.Checked = true;
                dropDown2MenuItem5.Checked = true;
                dropDown2MenuItem6.Checked = true;
                dropDown2MenuItem7.Checked = true;
                dropDown2MenuItem8.Checked = true;
                dropDown2MenuItem9.Checked = true;
                dropDown2MenuItem10.Checked = true;
                dropDown2MenuItem11.Checked = true;
                dropDown2MenuItem12.Checked = true;
                dropDown2MenuItem13.Checked = true;
                dropDown2MenuItem14.Checked = true;
                dropDown2MenuItem15.Checked = true;
                dropDown2MenuItem16.Checked = true;
            }

            // Starts from None and ORs in one flag for each checked type item. With nothing
            // checked the result stays None; with only Creature and Door checked it is Creature |
            // Door.
            NWN2InstanceFilter filter = NWN2InstanceFilter.None;

            if (dropDown2MenuItem3.Checked)
            {
                filter |= NWN2InstanceFilter.Creature;
            }
            if (dropDown2MenuItem4.Checked)
            {
                filter |= NWN2InstanceFilter.Door;
            }
            if (dropDown2MenuItem5.Checked)
            {
                filter |= NWN2InstanceFilter.Encounter;
            }
            if (dropDown2MenuItem6.Checked)
            {
                filter |= NWN2InstanceFilter.Item;
            }
            if (dropDown2MenuItem7.Checked)
            {
                filter |= NWN2InstanceFilter.Placeable;
            }
            if (dropDown2MenuItem8.Checked)
            {
                filter |= NWN2InstanceFilter.Sound;
            }
            if (dropDown2MenuItem9.Checked)
            {
                filter |= NWN2InstanceFilter.StaticCamera;
            }
            if (dropDown2MenuItem10.Checked)
            {
                filter |= NWN2InstanceFilter.Store;
            }
            if (dropDown2MenuItem11.Checked)
            {
                filter |= NWN2InstanceFilter.Trigger;
            }
            if (dropDown2MenuItem12.Checked)
            {
                filter |= NWN2InstanceFilter.Waypoint;
            }
            if (dropDown2MenuItem13.Checked)
            {
                filter |= NWN2InstanceFilter.Tree;
            }
            if (dropDown2MenuItem14.Checked)
            {
                filter |= NWN2InstanceFilter.Environment;
            }
            if (dropDown2MenuItem15.Checked)
            {
                filter |= NWN2InstanceFilter.Light;
            }
            if (dropDown2MenuItem16.Checked)
            {
                filter |= NWN2InstanceFilter.PlacedEffect;
            }


            // Written to the display manager singleton; menuFilters_Popup reads this same property
            // back when the menu next opens.
            NWN2NetDisplayManager.Instance.SelectionFilter = filter;
        }

        /// <summary>
        /// Shows the graphics preferences toolbar each time the View menu opens.
        /// </summary>
        private void menuView_Popup(object sender, System.EventArgs e)
        {
            graphicsPreferencesToolBar.Show();
        }
        /// <summary>
        /// Resyncs the fourteen type items with the display manager's current SelectionFilter each
        /// time the menu opens, so values set elsewhere show before the user clicks. An item is
        /// checked when ANDing the filter with its flag gives something other than None. The two
        /// command items are not touched here.
        /// </summary>
        private void menuFilters_Popup(object sender, MenuPopupEventArgs e)
        {
            NWN2InstanceFilter filter = NWN2NetDisplayManager.Instance.SelectionFilter;
            dropDown2MenuItem3.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Creature));
            dropDown2MenuItem4.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Door));
            dropDown2MenuItem5.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Encounter));
            dropDown2MenuItem6.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Item));
            dropDown2MenuItem7.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Placeable));
            dropDown2MenuItem8.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Sound));
            dropDown2MenuItem9.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.StaticCamera));
            dropDown2MenuItem10.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Store));
            dropDown2MenuItem11.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Trigger));
            dropDown2MenuItem12.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Waypoint));
            dropDown2MenuItem13.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Tree));
            dropDown2MenuItem14.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Environment));
            dropDown2MenuItem15.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Light));
            dropDown2MenuItem16.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.PlacedEffect));
        }
        #endregion

        #region Module property and propagation
        /// <summary>
        /// The setter stores the new module before raising ModuleChanged, so handlers read the new
        /// module through this property and get the previous one from the event args. The event
        /// fires on every assignment, including a repeat of the same module or a null.
        /// </summary>
        public NWN2GameModule Module
        {
            get
            {
                return m_Module;
            }
            set
            {
                NWN2GameModule oldModule = m_Module;
                m_Module = value;

                // Tested for null because invoking an event that has no subscribers would throw a
                // NullReferenceException.
                if (ModuleChanged != null)
                    ModuleChanged(this, new ModuleChangedEventArgs(oldModule));
            }
        }

        /// <summary>
        /// Returns the docked Content that holds the property window, not a property grid control.
        /// </summary>
        public Content PropertiesView
        {
            get
            {
                return this.m_PropertyWindow;
            }
        }

        public NWN2AreaContentsView AreaContents
        {
            get { return m_View_AreaContents; }
        }

        public NWN2BlueprintView BlueprintView
        {
            get { return m_View_Blueprint; }
        }

        /// <summary>
        /// The control that compile and verify messages are added to; VerifyContent below is the
        /// docked window that shows it.
        /// </summary>
        public NWN2VerifyOutputControl VerifyOutput
        {
            get { return m_VerifyOutput; }
        }

        public NWN2ConversationSearchResultsControl ConversationSearchResults
        {
            get { return m_ConversationSearchControl; }
        }

        public NWN2ScriptSearchResultsControl ScriptSearchResults
        {
            get { return m_ScriptSearchControl; }
        }

        public Content VerifyContent
        {
            get { return m_VerifyResultsWindow; }
        }

        public NWN2TerrainEditorForm TerrainEditor
        {
            get { return m_View_TerrainEditor; }
        }

        public NWN2TileView TileView
        {
            get { return m_View_Tileset; }
        }
        #endregion

        #region Static Properties
        /// <summary>
        /// Static handle to the main form. The compile methods reach the module and the verify
        /// output through it, so it must be assigned before they run.
        /// </summary>
        public static NWN2ToolsetMainForm App
        {
            get { return s_cApp; }
            set { s_cApp = value; }
        }

        /// <summary>
        /// Exposes the autosave timer field under the name TickTimer.
        /// </summary>
        public static System.Windows.Forms.Timer TickTimer
        {
            get { return cAutoSaveTimer; }
        }

        /// <summary>
        /// Elapsed time between the two stored timestamps, taken as dtNow minus dtBeat.
        /// </summary>
        public static TimeSpan TimeDelta
        {
            get { return dtNow.Subtract(dtBeat); }
        }

        public static IScriptCompiler Compiler
        {
            get { return ScriptCompiler; }
        }

        public static NWN2PluginHost PluginHost
        {
            get { return s_cPluginManager; }
        }

        public static INWN2VersionControlManager VersionControlManager
        {
            get { return s_cVersionControlManager; }
        }

        /// <summary>
        /// Rebuilt from the resource manager's base directory on every read; nothing checks that
        /// the folder exists.
        /// </summary>
        public static string TemplatesDirectory
        {
            get { return Path.Combine(ResourceManager.Instance.BaseDirectory, "TEMPLATES_SUBDIRECTORY"); }
        }

        /// <summary>
        /// Uses the preferred module path only when it is non-empty and exists on disk. Otherwise
        /// it falls back to a subfolder of the user's Personal folder.
        /// </summary>
        public static string ModulesDirectory
        {
            get
            {
                string path = NWN2ToolsetPreferences.Instance.General.DefaultModulePath;
                if (path == string.Empty || !Directory.Exists(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MODULES_SUBDIRECTORY");
                }
                // Trims whichever path was chosen. The existence test above ran on the untrimmed
                // preference value.
                return path.Trim();
            }
        }
        #endregion

        [Browsable(false)]
        public System.Version ToolsetVersion
        {
            // Read from the executing assembly's metadata on each call. Browsable(false) keeps it
            // out of property grids.
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// A plain bool, not a counter: each download and staging handler sets it true before its
        /// dialog and false afterwards, and the last write wins.
        /// </summary>
        public bool AutosaveTemporarilyDisabled
        {
            get { return m_bAutosaveDisabled; }
            set { m_bAutosaveDisabled = value; }
        }

        #region Script compilation
        private void OnCompileAll(object sender, System.EventArgs e)
        {
            CompileAllScripts();
        }

        private void OnCompileOpen(object sender, System.EventArgs e)
        {
            CompileOpenScripts();
        }        
        /// <summary>
        /// Marks the module dirty, then shows and clears the verify window. It saves every open
        /// script viewer and compiles each module script against the module repository folder. If a
        /// campaign is active, it also compiles each campaign script against the campaign folder.
        /// Each script logs an Information line, and any non-empty compiler output is logged as one
        /// Error. An exception ends the run and is logged instead of propagating.
        /// </summary>
        public void CompileAllScripts()
        {
            // Requires a loaded module. This line runs before the try block, so a null Module
            // throws out of the method instead of being logged.
            Module.Dirty = true;
            m_DockingManager.ShowContent(m_VerifyResultsWindow);
            m_VerifyOutput.ClearVerifyOutput();
            try
            {
                List<INWN2Viewer> viewers = new List<INWN2Viewer>();
                viewers = GetAllViewers();

                // Starts as Unknown and is passed through each SaveContents call, so the response
                // returned by one viewer's save is handed to the next.
                OEIShared.UI.OEIMessageBoxResult doAllSaveResponse = OEIShared.UI.OEIMessageBoxResult.Unknown;
                for (int i = 0; i < viewers.Count; ++i)
                {
                    // Saving comes before compiling because Compile receives only a script name
                    // and a repository directory, not the editor contents.
                    if (viewers[i] is NWN2ScriptViewer)
                    {
                        doAllSaveResponse = viewers[i].SaveContents(true, doAllSaveResponse);
                    }
                }

                foreach (NWN2GameScript script in App.Module.Scripts.Values)
                {
                    VerifyOutput.AddResult(NWN2VerifyOutputType.Information, "Compiling: " + script.Name);
                    // An empty string means nothing was reported; any other text is logged as a
                    // single Error entry.
                    string output = Compile(script.Name, App.Module.Repository.DirectoryName);
                    if (output != String.Empty)
                    {
                        App.VerifyOutput.AddResult(NWN2VerifyOutputType.Error, output);
                    }
                }

                {
                    // Campaign scripts compile against the campaign repository's directory. With
                    // no active campaign this loop is skipped and only the completion line is
                    // added.
                    NWN2Campaign camp = NWN2CampaignManager.Instance.ActiveCampaign;
                    if (camp != null)
                    {
                        foreach (NWN2GameScript script in camp.Scripts.Values)
                        {
                        VerifyOutput.AddResult (NWN2VerifyOutputType.Information, "Compiling: " + script.Name);
                        string output = Compile (script.Name, camp.Repository.DirectoryName);
                        if (output != String.Empty)
                        {
                            App.VerifyOutput.AddResult (NWN2VerifyOutputType.Error, output);
                        }
                        }
                    }

                    App.VerifyOutput.AddResult(NWN2VerifyOutputType.Information, "Script compile has completed");
                }
            }
            catch (Exception ex)
            {
                // The run stops at the first exception. Scripts already compiled keep their logged
                // results, and the completion line is not added.
                App.VerifyOutput.AddResult(NWN2VerifyOutputType.Error, "An exception occured during compiling: " + ex.ToString() + ". Try closing all scripts and compiling again.");
            }
        }

        /// <summary>
        /// Compiles only scripts open in script viewers, in viewer order. Each viewer is saved and
        /// its script is compiled right away against the module repository directory. Here the
        /// dirty flag and the window setup sit inside the try, so a missing module is logged
        /// instead of thrown.
        /// </summary>
        public void CompileOpenScripts()
        {
            try
            {
                List<INWN2Viewer> viewers = new List<INWN2Viewer>();
                Module.Dirty = true;
                m_DockingManager.ShowContent(m_VerifyResultsWindow);
                m_VerifyOutput.ClearVerifyOutput();
                viewers = GetAllViewers();

                OEIShared.UI.OEIMessageBoxResult doAllSaveResponse = OEIShared.UI.OEIMessageBoxResult.Unknown;
                for (int i = 0; i < viewers.Count; ++i)
                {
                    if (viewers[i] is NWN2ScriptViewer)
                    {
                        viewers[i].SaveContents(true, doAllSaveResponse);

                        // The as-cast cannot give null here, because the is test above already
                        // confirmed the type.
                        NWN2GameScript script = (viewers[i] as NWN2ScriptViewer).Script;
                        VerifyOutput.AddResult(NWN2VerifyOutputType.Information, "Compiling: " + script.Name);
                        string output = Compile(script.Name, App.Module.Repository.DirectoryName);
                        if (output != String.Empty)
                        {
                            App.VerifyOutput.AddResult(NWN2VerifyOutputType.Error, output);
                        }

                    }

                } 
                
                App.VerifyOutput.AddResult(NWN2VerifyOutputType.Information, "Script compile has completed");
            }
            catch (Exception ex)
            {
                App.VerifyOutput.AddResult(NWN2VerifyOutputType.Error, "An exception occured during compiling: " + ex.ToString() + ". Try closing all scripts and compiling again.");
            }
        }
        #endregion

        #region Searching
        /// <summary>
        /// Brings the docked conversation search results window into view.
        /// </summary>
        public void ShowConversationSearchResults()
        {
            m_DockingManager.ShowContent(m_ConversationSearchResultsWindow);
        }

        /// <summary>
        /// Brings the docked script search and replace results window into view.
        /// </summary>
        public void ShowScriptSearchResults()
        {
            m_DockingManager.ShowContent(m_SearchResultsReplaceWindow);
        }
        #endregion

        #region Filters
        /// <summary>
        /// Checks each visibility type item, dropDown1MenuItem3 through dropDown1MenuItem17, and
        /// ORs in the matching flag, so all fifteen flags reach InstanceFilter in one assignment.
        /// PlacedEffectHelper is among them, though the selection menu has no item for it. Light
        /// spheres are also switched on and their item checked. The hook point item is left as it
        /// is.
        /// </summary>
        private void OnMenuViewFiltersShowAll(object sender, System.EventArgs e)
        {
            NWN2InstanceFilter filter = NWN2InstanceFilter.None;
            dropDown1MenuItem3.Checked = true;
            filter |= NWN2InstanceFilter.Creature;
            dropDown1MenuItem4.Checked = true;
            filter |= NWN2InstanceFilter.Door;
            dropDown1MenuItem5.Checked = true;
            filter |= NWN2InstanceFilter.Encounter;
            dropDown1MenuItem6.Checked = true;
            filter |= NWN2InstanceFilter.Item;
            dropDown1MenuItem7.Checked = true;
            filter |= NWN2InstanceFilter.Placeable;
            dropDown1MenuItem8.Checked = true;
            filter |= NWN2InstanceFilter.Sound;
            dropDown1MenuItem9.Checked = true;
            filter |= NWN2InstanceFilter.StaticCamera;
            dropDown1MenuItem10.Checked = true;
            filter |= NWN2InstanceFilter.Store;
            dropDown1MenuItem11.Checked = true;
            filter |= NWN2InstanceFilter.Trigger;
            dropDown1MenuItem12.Checked = true;
            filter |= NWN2InstanceFilter.Waypoint;
            dropDown1MenuItem13.Checked = true;
            filter |= NWN2InstanceFilter.Tree;
            dropDown1MenuItem14.Checked = true;
            filter |= NWN2InstanceFilter.Environment;
            dropDown1MenuItem15.Checked = true;
            filter |= NWN2InstanceFilter.Light;
            dropDown1MenuItem16.Checked = true;
            filter |= NWN2InstanceFilter.PlacedEffect;
            dropDown1MenuItem17.Checked = true;
            filter |= NWN2InstanceFilter.PlacedEffectHelper; 

            NWN2NetDisplayManager.Instance.InstanceFilter = filter;
            dropDown1MenuItem19.Checked = true;
            NWN2NetDisplayManager.Instance.ShowLightSpheres = true;
        }
        /// <summary>
        /// Sets the instance filter to None and switches light spheres off. Only the light sphere
        /// item's check is updated; the type items keep their current checks.
        /// </summary>
        private void OnMenuViewFiltersHideAll(object sender, System.EventArgs e)
        {
            NWN2InstanceFilter filter = NWN2InstanceFilter.None;

            NWN2NetDisplayManager.Instance.InstanceFilter = filter;
            dropDown1MenuItem19.Checked = false;
            NWN2NetDisplayManager.Instance.ShowLightSpheres = false;
        }
        #endregion
        private void OnMenuViewToggleDragSelect(object sender, System.EventArgs e)
        {
            // Toggles the preference directly. The menu check is not set here;
            // OnMenuViewDragSelectPopup refreshes it when the submenu opens.
            NWN2ToolsetPreferences.Instance.General.DragSelectEnabled = !NWN2ToolsetPreferences.Instance.General.DragSelectEnabled;
        }

        private void OnMenuViewDragSelectPopup(object sender, System.EventArgs e)
        {
            viewSubMenu1Item1.Checked = NWN2ToolsetPreferences.Instance.General.DragSelectEnabled;
        }
        private void OnMenuViewToggleShowHardpoints(object sender, System.EventArgs e)
        {
            // The check mark is flipped first and then copied to ShowHookPoints, so the menu item
            // and the display setting stay equal.
            this.dropDown1MenuItem18.Checked = !this.dropDown1MenuItem18.Checked;
            NWN2NetDisplayManager.Instance.ShowHookPoints = dropDown1MenuItem18.Checked;
        }
        private void OnMenuViewToggleShowLightSpheres(object sender, System.EventArgs e)
        {
            this.dropDown1MenuItem19.Checked = !this.dropDown1MenuItem19.Checked;
            // Light spheres are drawn only while both this item and the light type item dropDown1MenuItem15 are
            // checked.
            NWN2NetDisplayManager.Instance.ShowLightSpheres = this.dropDown1MenuItem19.Checked && dropDown1MenuItem15.Checked;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Runs EnableDisableCommands on every command key before the base form handles it.
            EnableDisableCommands();
            // Call the base class
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Opens the resource finder dialog from the debug menu.
        /// </summary>
        private void DoMenuDebugStartWindowAlert(object sender, System.EventArgs e)
        {
            m_ResourceFinderDialog.Open();
        }
        /// <summary>
        /// Rebuilds the downloader only when one exists and its client staging path no longer
        /// matches the preference, compared case-insensitively. With no downloader it returns at
        /// once, so InitDownloader is not retried from here.
        /// </summary>
        private void DoMenuDebugDownload(object sender, System.EventArgs e)
        {
            if (m_Downloader == null)return;
            if (m_Downloader.ClientStagingPath.Equals(NWN2ToolsetPreferences.Instance.General.ClientContentStagingPath, StringComparison.CurrentCultureIgnoreCase)) return;

            // Cleared first because InitDownloader constructs a new instance only when the field
            // is null.
            m_Downloader = null;
            InitDownloader();
        }
        /// <summary>
        /// Creates the content manager from the client and server staging paths in preferences, but
        /// only if none exists yet. On failure it shows a localized message with the exception
        /// text, leaves the field null and disables three file submenu items.
        /// </summary>
        private void InitDownloader() {
            try 
            {
                 if (m_Downloader == null) {
                    m_Downloader = new OEIShared.Downloader.ContentManager(NWN2ToolsetPreferences.Instance.General.ClientContentStagingPath, NWN2ToolsetPreferences.Instance.General.ServerContentStagingPath);
                 }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(OEILocalization.RMManager.GetString(GetType(), "UnableToInitializeDownloader"), ex.Message), OEILocalization.RMManager.GetString(GetType(), "ServerContentGenerator"), MessageBoxButtons.OK);
                m_Downloader = null;
                //disable buttons
                fileSubMenu1Item1.Enabled = false;
                fileSubMenu1Item2.Enabled = false;
                fileSubMenu1Item3.Enabled = false;
            }
        }

        /// <summary>
        /// Can be null when construction failed or has not happened yet.
        /// </summary>
        public ContentManager ContentManager
        {
            get { return m_Downloader; }
        }

        private void DoMenuServerModuleDownload(object sender, System.EventArgs e)
        {
            // Autosave stays off while the modal server setup dialog runs, and is restored once
            // ShowDialog returns.
            AutosaveTemporarilyDisabled = true;
            NWN2DownloadServerSetupDialog dlg = new NWN2DownloadServerSetupDialog(m_Downloader);
            dlg.ShowDialog(this);
            AutosaveTemporarilyDisabled = false;
        }
        private void DoMenuStageServerFiles(object sender, System.EventArgs e)
        {
            AutosaveTemporarilyDisabled = true;
            // The campaign list is saved only when a campaign is active. The module list is saved
            // every time, so a loaded module and a non-null ContentManager are required.
            if (NWN2CampaignManager.Instance.ActiveCampaign !=null)
            {
                ContentManager.SaveCampaignList(NWN2CampaignManager.Instance.ActiveCampaign.Repository, true);
            }
            ContentManager.SaveModuleList(Module.Repository, true);
            NWN2StageServerContentDialog dlg = new NWN2StageServerContentDialog(m_Downloader, Module);
            dlg.ShowDialog(this);
            AutosaveTemporarilyDisabled = false;
        }
        private void DoMenuStageClientFiles(object sender, System.EventArgs e)
        {
            AutosaveTemporarilyDisabled = true;
            // Looks up the default download server. Staging goes ahead only when that server
            // exists and its base URL has at least two characters.
            OEIShared.Downloader.DownloadServer selectedServer = ContentManager.DownloadServers.getServerById(ContentManager.DownloadServers.DefaultServerId);
            if(selectedServer==null || selectedServer.BaseURL.Length<2)
            {

                // On OK the user is sent to the server setup dialog instead. Either way staging
                // does not happen in this call, and autosave is restored before returning.
                if(System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(
                    this.GetType(), "NeedServerAddressMessage"), 
                   OEILocalization.RMManager.GetString(this.GetType(), "ServerContentGenerator"),
                             MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK
                    )
                {
                    //if not done with setup, redirect to setup before staging.
                    this.DoMenuServerModuleDownload(sender, e);

                }
                AutosaveTemporarilyDisabled = false;
                return;
            }
            NWN2StageClientContentDialog dlg = new NWN2.Dialogs.Autodownloader.NWN2StageClientContentDialog(ContentManager, Module);
            dlg.ShowDialog(this);
            AutosaveTemporarilyDisabled = false;
        }

        /// <summary>
        /// Returns the path of the area's .are file in the module folder, baking the area first if
        /// the file is missing. For an area named A in module folder D, the path checked is
        /// D\A.are, and it is returned at once if present. Otherwise the area is shown, baked with
        /// DoMenuFileBake(true, true) and its viewer closed with Close(false). The method returns
        /// null if the file still does not exist.
        /// </summary>
        public string ForceRequiredBake(NWN2GameArea area)
        {
            string pathToCheckFor = System.IO.Path.Combine(Module.Repository.DirectoryName,area.Name+".are");
            if (File.Exists(pathToCheckFor))
            {
                return pathToCheckFor;
            }
            // Opened before baking, and its viewer fetched afterwards so that it can be closed
            // again.
            ShowResource(area);
            DoMenuFileBake(true, true);
            INWN2Viewer viewer = GetViewerForResource(area);
            if (viewer != null)
            {
                viewer.Close(false);
            }
            // Checked again because the bake may not produce the file; callers must handle a null
            // result.
            if (File.Exists(pathToCheckFor))
            {
                return pathToCheckFor;
            }
            return null;
        }
    }
}

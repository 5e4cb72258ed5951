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
using NWN2Toolset.NWN2.Data.TypedRosterEntries;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.Dialogs.Autodownloader;
using NWN2Toolset.NWN2.Helpers;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.NetDisplay.Electron;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Plugins;

using OEIShared.Cameras;
using ICSharpCode.SharpZipLib.Zip;

using OEIShared.Utils;

using OEIShared.Downloader;
using OEIShared.IO;
using OEIShared.Win32;


using System.Reflection;
using Microsoft.VisualC;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using IWin32Window=System.Windows.Forms.IWin32Window;
using TD.SandBar;
using ManagedElectron;
using SampleGame.WindowSupport;

using ManagedResourceInterface;

namespace NWN2Toolset
{
    public partial class NWN2ToolsetMainForm : Form
    {
        #region Selection filters
        private void OnMenuViewFiltersChecked(object sender, System.EventArgs e)
        {
            MenuButtonItem btnSender = sender as MenuButtonItem;

            // The clicked item's new state is read before the two special items are cleared, so
            // clicking one of them again still toggles it rather than reading its own forced-off
            // state.
            bool Checked = !(btnSender.Checked);
            ᑄ.Checked = false;
            ᑊ.Checked = false;
            btnSender.Checked = Checked;

            // ᑊ acts as a "select none" command, not a filter: it clears itself and every type
            // item, so the filter built below becomes None.
            if (ᑊ.Checked)
            {
                ᑊ.Checked = false;
                ᑄ.Checked = false;
                fp.Checked = false;
                fq.Checked = false;
                fr.Checked = false;
                fs.Checked = false;
                ft.Checked = false;
                fu.Checked = false;
                fv.Checked = false;
                fw.Checked = false;
                fx.Checked = false;
                fy.Checked = false;
                ᑀ.Checked = false;
                ᑁ.Checked = false;
                ᑂ.Checked = false;
                ᑃ.Checked = false;
            }
            // ᑄ acts as a "select all" command: it clears itself and checks every type item, so
            // only the type items carry lasting state.
            if (ᑄ.Checked)
            {
                ᑄ.Checked = false;
                fp.Checked = true;
                fq.Checked = true;
                fr.Checked = true;
                fs.Checked = true;
                ft.Checked = true;
                fu.Checked = true;
                fv.Checked = true;
                fw.Checked = true;
                fx.Checked = true;
                fy.Checked = true;
                ᑀ.Checked = true;
                ᑁ.Checked = true;
                ᑂ.Checked = true;
                ᑃ.Checked = true;
            }

            // The selection filter is rebuilt from scratch out of the fourteen type items on every
            // click, so the checked items are the only source of the mask; a type whose item is
            // unchecked is dropped even if it was set before.
            NWN2InstanceFilter filter = NWN2InstanceFilter.None;

            if (fp.Checked)
            {
                filter |= NWN2InstanceFilter.Creature;
            }
            if (fq.Checked)
            {
                filter |= NWN2InstanceFilter.Door;
            }
            if (fr.Checked)
            {
                filter |= NWN2InstanceFilter.Encounter;
            }
            if (fs.Checked)
            {
                filter |= NWN2InstanceFilter.Item;
            }
            if (ft.Checked)
            {
                filter |= NWN2InstanceFilter.Placeable;
            }
            if (fu.Checked)
            {
                filter |= NWN2InstanceFilter.Sound;
            }
            if (fv.Checked)
            {
                filter |= NWN2InstanceFilter.StaticCamera;
            }
            if (fw.Checked)
            {
                filter |= NWN2InstanceFilter.Store;
            }
            if (fx.Checked)
            {
                filter |= NWN2InstanceFilter.Trigger;
            }
            if (fy.Checked)
            {
                filter |= NWN2InstanceFilter.Waypoint;
            }
            if (ᑀ.Checked)
            {
                filter |= NWN2InstanceFilter.Tree;
            }
            if (ᑁ.Checked)
            {
                filter |= NWN2InstanceFilter.Environment;
            }
            if (ᑂ.Checked)
            {
                filter |= NWN2InstanceFilter.Light;
            }
            if (ᑃ.Checked)
            {
                filter |= NWN2InstanceFilter.PlacedEffect;
            }


            // SelectionFilter controls which placed objects can be picked, separate from
            // InstanceFilter, which controls what is drawn.
            NWN2NetDisplayManager.Instance.SelectionFilter = filter;
        }

        private void menuView_Popup(object sender, System.EventArgs e)
        {
            fn.Show();
        }
        /// <summary>
        /// Re-syncs the check marks from the display manager each time the menu opens, so a filter
        /// changed elsewhere shows correctly. A type is checked when its flag bit is set in the
        /// mask.
        /// </summary>
        private void menuFilters_Popup(object sender, MenuPopupEventArgs e)
        {
            NWN2InstanceFilter filter = NWN2NetDisplayManager.Instance.SelectionFilter;
            fp.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Creature));
            fq.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Door));
            fr.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Encounter));
            fs.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Item));
            ft.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Placeable));
            fu.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Sound));
            fv.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.StaticCamera));
            fw.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Store));
            fx.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Trigger));
            fy.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Waypoint));
            ᑀ.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Tree));
            ᑁ.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Environment));
            ᑂ.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.Light));
            ᑃ.Checked = (NWN2InstanceFilter.None != (filter & NWN2InstanceFilter.PlacedEffect));
        }
        #endregion

        #region Module property and propagation
        public NWN2GameModule Module
        {
            get
            {
                return bm;
            }
            // Listeners get the previous module in the event arguments; the field is already
            // replaced when they run, so they can read the new module from Module.
            set
            {
                NWN2GameModule oldModule = bm;
                bm = value;

                if (ModuleChanged != null)
                    ModuleChanged(this, new ModuleChangedEventArgs(oldModule));
            }
        }

        public Content PropertiesView
        {
            get
            {
                return this.be;
            }
        }

        public NWN2AreaContentsView AreaContents
        {
            get { return bn; }
        }

        public NWN2BlueprintView BlueprintView
        {
            get { return bo; }
        }

        public NWN2VerifyOutputControl VerifyOutput
        {
            get { return bh; }
        }

        public NWN2ConversationSearchResultsControl ConversationSearchResults
        {
            get { return bi; }
        }

        public NWN2ScriptSearchResultsControl ScriptSearchResults
        {
            get { return bj; }
        }

        public Content VerifyContent
        {
            get { return bk; }
        }

        public NWN2TerrainEditorForm TerrainEditor
        {
            get { return bp; }
        }

        public NWN2TileView TileView
        {
            get { return bq; }
        }
        #endregion

        #region Static Properties
        public static NWN2ToolsetMainForm App
        {
            get { return az; }
            set { az = value; }
        }

        public static System.Windows.Forms.Timer TickTimer
        {
            get { return bx; }
        }

        /// <summary>
        /// Elapsed time between the two stored timestamps, taken as cb minus bz.
        /// </summary>
        public static TimeSpan TimeDelta
        {
            get { return cb.Subtract(bz); }
        }

        public static IScriptCompiler Compiler
        {
            get { return cc; }
        }

        public static NWN2PluginHost PluginHost
        {
            get { return fz; }
        }

        public static INWN2VersionControlManager VersionControlManager
        {
            get { return ga; }
        }

        public static string TemplatesDirectory
        {
            get { return Path.Combine(ResourceManager.Instance.BaseDirectory, "TEMPLATES_SUBDIRECTORY"); }
        }

        public static string ModulesDirectory
        {
            get
            {
                string path = NWN2ToolsetPreferences.Instance.General.DefaultModulePath;
                // Falls back to the personal documents folder when no default module path is set
                // or the configured folder no longer exists.
                if (path == string.Empty || !Directory.Exists(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MODULES_SUBDIRECTORY");
                }
                // The trim applies to the configured path as well as the fallback, so stray
                // whitespace in the preference is removed.
                return path.Trim();
            }
        }
        #endregion

        [Browsable(false)]
        public System.Version ToolsetVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        public bool AutosaveTemporarilyDisabled
        {
            get { return ba; }
            set { ba = value; }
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
        public void CompileAllScripts()
        {
            // The module is marked dirty up front, before any script is saved or compiled.
            Module.Dirty = true;
            bb.ShowContent(bk);
            bh.ClearVerifyOutput();
            try
            {
                List<INWN2Viewer> viewers = new List<INWN2Viewer>();
                viewers = GetAllViewers();

                // The answer from the first save prompt is passed into each following SaveContents
                // call, so a "yes to all" or "no to all" choice carries over to the remaining
                // script viewers.
                OEIShared.UI.OEIMessageBoxResult doAllSaveResponse = OEIShared.UI.OEIMessageBoxResult.Unknown;
                for (int i = 0; i < viewers.Count; ++i)
                {
                    if (viewers[i] is NWN2ScriptViewer)
                    {
                        doAllSaveResponse = viewers[i].SaveContents(true, doAllSaveResponse);
                    }
                }

                // Module scripts are compiled against the module repository directory and campaign
                // scripts against the campaign directory; an empty compiler output means success
                // and is not reported.
                foreach (NWN2GameScript script in App.Module.Scripts.Values)
                {
                    VerifyOutput.AddResult(NWN2VerifyOutputType.Information, "Compiling: " + script.Name);
                    string output = Compile(script.Name, App.Module.Repository.DirectoryName);
                    if (output != String.Empty)
                    {
                        App.VerifyOutput.AddResult(NWN2VerifyOutputType.Error, output);
                    }
                }

                {
                    NWN2Campaign camp = NWN2CampaignManager.Instance.ActiveCampaign;
                    // Campaign scripts are compiled only when a campaign is active.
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
                App.VerifyOutput.AddResult(NWN2VerifyOutputType.Error, "An exception occured during compiling: " + ex.ToString() + ". Try closing all scripts and compiling again.");
            }
        }

        /// <summary>
        /// Compiles only scripts that are open in a viewer, always against the module repository
        /// directory.
        /// </summary>
        public void CompileOpenScripts()
        {
            try
            {
                List<INWN2Viewer> viewers = new List<INWN2Viewer>();
                Module.Dirty = true;
                bb.ShowContent(bk);
                bh.ClearVerifyOutput();
                viewers = GetAllViewers();

                OEIShared.UI.OEIMessageBoxResult doAllSaveResponse = OEIShared.UI.OEIMessageBoxResult.Unknown;
                for (int i = 0; i < viewers.Count; ++i)
                {
                    if (viewers[i] is NWN2ScriptViewer)
                    {
                        // The response from this save is not kept, so each open script viewer is
                        // given the initial Unknown response rather than the previous answer.
                        viewers[i].SaveContents(true, doAllSaveResponse);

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
        public void ShowConversationSearchResults()
        {
            bb.ShowContent(bf);
        }

        public void ShowScriptSearchResults()
        {
            bb.ShowContent(bg);
        }
        #endregion

        #region Filters
        private void OnMenuViewFiltersShowAll(object sender, System.EventArgs e)
        {
            // Shows every instance type, including placed-effect helpers, by checking each menu
            // item and setting the matching flag; this sets InstanceFilter, not the selection
            // filter.
            NWN2InstanceFilter filter = NWN2InstanceFilter.None;
            ee.Checked = true;
            filter |= NWN2InstanceFilter.Creature;
            ef.Checked = true;
            filter |= NWN2InstanceFilter.Door;
            eg.Checked = true;
            filter |= NWN2InstanceFilter.Encounter;
            eh.Checked = true;
            filter |= NWN2InstanceFilter.Item;
            ei.Checked = true;
            filter |= NWN2InstanceFilter.Placeable;
            ej.Checked = true;
            filter |= NWN2InstanceFilter.Sound;
            ek.Checked = true;
            filter |= NWN2InstanceFilter.StaticCamera;
            el.Checked = true;
            filter |= NWN2InstanceFilter.Store;
            em.Checked = true;
            filter |= NWN2InstanceFilter.Trigger;
            en.Checked = true;
            filter |= NWN2InstanceFilter.Waypoint;
            ew.Checked = true;
            filter |= NWN2InstanceFilter.Tree;
            ex.Checked = true;
            filter |= NWN2InstanceFilter.Environment;
            ey.Checked = true;
            filter |= NWN2InstanceFilter.Light;
            fl.Checked = true;
            filter |= NWN2InstanceFilter.PlacedEffect;
            ᑆ.Checked = true;
            filter |= NWN2InstanceFilter.PlacedEffectHelper; 

            NWN2NetDisplayManager.Instance.InstanceFilter = filter;
            // Light spheres are turned on here along with the types.
            ᑍ.Checked = true;
            NWN2NetDisplayManager.Instance.ShowLightSpheres = true;
        }
        private void OnMenuViewFiltersHideAll(object sender, System.EventArgs e)
        {
            // Hides every type by setting an empty instance filter; the type menu items keep their
            // current check marks and only the light-sphere item is cleared.
            NWN2InstanceFilter filter = NWN2InstanceFilter.None;

            NWN2NetDisplayManager.Instance.InstanceFilter = filter;
            ᑍ.Checked = false;
            NWN2NetDisplayManager.Instance.ShowLightSpheres = false;
        }
        #endregion
        private void OnMenuViewToggleDragSelect(object sender, System.EventArgs e)
        {
            NWN2ToolsetPreferences.Instance.General.DragSelectEnabled = !NWN2ToolsetPreferences.Instance.General.DragSelectEnabled;
        }

        private void OnMenuViewDragSelectPopup(object sender, System.EventArgs e)
        {
            gb.Checked = NWN2ToolsetPreferences.Instance.General.DragSelectEnabled;
        }
        private void OnMenuViewToggleShowHardpoints(object sender, System.EventArgs e)
        {
            this.ᑌ.Checked = !this.ᑌ.Checked;
            NWN2NetDisplayManager.Instance.ShowHookPoints = ᑌ.Checked;
        }
        private void OnMenuViewToggleShowLightSpheres(object sender, System.EventArgs e)
        {
            this.ᑍ.Checked = !this.ᑍ.Checked;
            // Light spheres are drawn only while both this item and the light type item ey are
            // checked.
            NWN2NetDisplayManager.Instance.ShowLightSpheres = this.ᑍ.Checked && ey.Checked;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Runs ProcessMessage on every command key before the base form handles it.
            ProcessMessage();
            // Call the base class
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void DoMenuDebugStartWindowAlert(object sender, System.EventArgs e)
        {
            gd.Open();
        }
        /// <summary>
        /// Rebuilds the content manager only when it exists and the client staging path in
        /// preferences no longer matches the one it was created with; the comparison ignores case.
        /// </summary>
        private void DoMenuDebugDownload(object sender, System.EventArgs e)
        {
            if (ge == null)return;
            if (ge.ClientStagingPath.Equals(NWN2ToolsetPreferences.Instance.General.ClientContentStagingPath, StringComparison.CurrentCultureIgnoreCase)) return;

            ge = null;
            InitDownloader();
        }
        /// <summary>
        /// Creates the content manager from the client and server staging paths in preferences, and
        /// leaves an existing one in place.
        /// </summary>
        private void InitDownloader() {
            try 
            {
                 if (ge == null) {
                    ge = new OEIShared.Downloader.ContentManager(NWN2ToolsetPreferences.Instance.General.ClientContentStagingPath, NWN2ToolsetPreferences.Instance.General.ServerContentStagingPath);
                 }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(OEILocalization.RMManager.GetString(GetType(), "UnableToInitializeDownloader"), ex.Message), OEILocalization.RMManager.GetString(GetType(), "ServerContentGenerator"), MessageBoxButtons.OK);
                ge = null;
                //disable buttons
                ᑒ.Enabled = false;
                ᑏ.Enabled = false;
                ᑐ.Enabled = false;
            }
        }

        public ContentManager ContentManager
        {
            get { return ge; }
        }

        private void DoMenuServerModuleDownload(object sender, System.EventArgs e)
        {
            // Autosave is held off while the modal dialog is open and turned back on once it
            // closes.
            AutosaveTemporarilyDisabled = true;
            NWN2DownloadServerSetupDialog dlg = new NWN2DownloadServerSetupDialog(ge);
            dlg.ShowDialog(this);
            AutosaveTemporarilyDisabled = false;
        }
        /// <summary>
        /// The campaign list and module list are saved before the staging dialog opens, with
        /// autosave held off for the whole sequence.
        /// </summary>
        private void DoMenuStageServerFiles(object sender, System.EventArgs e)
        {
            AutosaveTemporarilyDisabled = true;
            if (NWN2CampaignManager.Instance.ActiveCampaign !=null)
            {
                ContentManager.SaveCampaignList(NWN2CampaignManager.Instance.ActiveCampaign.Repository, true);
            }
            ContentManager.SaveModuleList(Module.Repository, true);
            NWN2StageServerContentDialog dlg = new NWN2StageServerContentDialog(ge, Module);
            dlg.ShowDialog(this);
            AutosaveTemporarilyDisabled = false;
        }
        private void DoMenuStageClientFiles(object sender, System.EventArgs e)
        {
            AutosaveTemporarilyDisabled = true;
            OEIShared.Downloader.DownloadServer selectedServer = ContentManager.DownloadServers.getServerById(ContentManager.DownloadServers.DefaultServerId);
            // A missing default server, or a base address shorter than two characters, counts as
            // not set up; the user is offered the server setup dialog and client staging is
            // skipped.
            if(selectedServer==null || selectedServer.BaseURL.Length<2)
            {

                if(System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(
                    this.GetType(), "NeedServerAddressMessage"), 
                   OEILocalization.RMManager.GetString(this.GetType(), "ServerContentGenerator"),
                             MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK
                    )
                {
                    //if not done with setup, redirect to setup before staging.
                    this.DoMenuServerModuleDownload(sender, e);

                }
                // Autosave must be turned back on in this early return too, or it would stay off.
                AutosaveTemporarilyDisabled = false;
                return;
            }
            NWN2StageClientContentDialog dlg = new NWN2.Dialogs.Autodownloader.NWN2StageClientContentDialog(ContentManager, Module);
            dlg.ShowDialog(this);
            AutosaveTemporarilyDisabled = false;
        }

        /// <summary>
        /// Returns the path of the area's .are file in the module directory, baking the area first
        /// if that file is missing. Returns null when the bake leaves no file behind.
        /// </summary>
        public string ForceRequiredBake(NWN2GameArea area)
        {
            string pathToCheckFor = System.IO.Path.Combine(Module.Repository.DirectoryName,area.Name+".are");
            if (File.Exists(pathToCheckFor))
            {
                return pathToCheckFor;
            }
            // The area is opened in a viewer so the bake has a target, then that viewer is closed
            // without saving.
            ShowResource(area);
            DoMenuFileBake(true, true);
            INWN2Viewer viewer = GetViewerForResource(area);
            if (viewer != null)
            {
                viewer.Close(false);
            }
            // Existence is checked again because the bake may not have written the file.
            if (File.Exists(pathToCheckFor))
            {
                return pathToCheckFor;
            }
            return null;
        }
    }
}

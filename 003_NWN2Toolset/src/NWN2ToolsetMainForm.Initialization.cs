/*
 * Brings the main toolset window up at startup, in a fixed order: a colour-depth check, memory
 * pools, resources, rules, talk table, input and graphics devices, editor mappings, docking,
 * plugins, campaign and blueprint handling, the script editor, an empty module and the render
 * link. Later steps lean on earlier ones; for example, the resource manager is built before
 * anything reads resources, and the module event handler is attached before the first module is
 * set. Most of the work runs under a wait cursor while the splash screen's status text names each
 * stage. Toolbar layout and two menu checks are restored last.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using OEIShared.Actions;
using OEIShared.IO;
using OEIShared.IO.TalkTable;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.UI.Input;
using OEIShared.Utils;
using OEIShared.NetDisplay;
using OEIShared.CodeEditor;

using OEILocalization;

using ManagedNWScript;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Journal;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.Plugins;

using Crownwood.DotNetMagic.Common;

namespace NWN2Toolset
{
    public partial class NWN2ToolsetMainForm : Form
    {
        /// <summary>
        /// Every step runs in sequence with no try/catch, so an exception from any step leaves all
        /// later steps undone. The colour-depth check is the only place where this method ends
        /// startup itself.
        /// </summary>
        public void Initialize()
        {
            DateTime start = DateTime.Now;

            // Displays below 32 bits per pixel stop startup. The splash screen is closed before
            // the error box is shown, and then the process is ended.
            if (Screen.PrimaryScreen.BitsPerPixel < 32)
            {
                NWN2.UI.NWN2SplashScreenForm.Instance.SafeClose();

                MessageBox.Show(RMManager.GetString(GetType(), "NeedTrueColorScreenMsg"), RMManager.GetString(GetType(), "NeedTrueColorScreenTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                Process.GetCurrentProcess().Kill();
                Application.Exit();
                return;
            }
            CommonUtils.InvokeControl = this;

            // The wait cursor is disposed when this block ends, even if a step throws. The timing
            // and menu steps after the block therefore run with the normal cursor.
            using (OEIWaitCursor wc = new OEIWaitCursor())
            {
                // mandatory mempool configuration.
                ManagedResourceInterface.ManagedResourceInterfaceManager.SetUseMegaBlockAllocator();
                // Both pools get 256 MiB: 256 × 1024 × 1024 = 268,435,456 bytes, which fits in a
                // uint.
                ManagedResourceInterface.ManagedResourceInterfaceManager.SetMegaBlockAllocatorSize((uint)256 * (uint)(1024 * 1024));
                ManagedResourceInterface.ManagedResourceInterfaceManager.SetUseMspace();
                ManagedResourceInterface.ManagedResourceInterfaceManager.SetMspaceSize((uint)256 * (uint)(1024 * 1024));

                // This reports 512 MiB (536,870,912 bytes, still inside int range before the cast)
                // of unmanaged memory to the garbage collector. That equals the two 256 MiB pools
                // above.
                GC.AddMemoryPressure((long)(512 * (1024 * 1024)));

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "LoadingResources");

                // Only the constructor's side effects matter here, because the result is discarded
                // and the next line works through ResourceManager.Instance.
                new NWN2ResourceManager();
                ResourceManager.Instance.LoadStandardResources();


                m_ResourceFinderDialog = new NWN2OpenResourceDialog();

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "LoadGeneratedConstantTables");


                NWN2RulesMgr.Initialize();


                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "LoadScriptTalkTable");

                // The talk table is opened from the base directory of the resource manager loaded
                // above, in the current language.
                TalkTable.Instance.TalkTableDirectory = ResourceManager.Instance.BaseDirectory;
                TalkTable.Instance.Open(BWLanguages.CurrentLanguage);

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "InitializingInputDevices");
                DirectInputWrapper.Instance.Initialize(this);
                Direct3DWrapper.Instance.Initialize(this);

                // Resource types map to preview controls for the property grid's resource editor;
                // tga, dds and plt all share ImagePreviewer. Two 2DA kinds are keyed by name
                // rather than by resource type.
                ResourceEntryUITypeEditor.ResourceTypeToEditorMapping.Add(BWResourceTypes.GetResourceType("ncs"), typeof(NWN2ScriptPreviewer));
                ResourceEntryUITypeEditor.ResourceTypeToEditorMapping.Add(BWResourceTypes.GetResourceType("wav"), typeof(NWN2SoundPreviewer));
                ResourceEntryUITypeEditor.ResourceTypeToEditorMapping.Add(BWResourceTypes.GetResourceType("ssf"), typeof(NWN2SoundSetPreviewer));
                TwoDAUITypeEditor.TwoDATypeToEditorMapping.Add("soundset", typeof(SoundSetPreviewer));
                TwoDAUITypeEditor.TwoDATypeToEditorMapping.Add("loadscreens", typeof(LoadScreenPreviewer));
                ResourceEntryUITypeEditor.ResourceTypeToEditorMapping.Add(BWResourceTypes.GetResourceType("tga"), typeof(ImagePreviewer));
                ResourceEntryUITypeEditor.ResourceTypeToEditorMapping.Add(BWResourceTypes.GetResourceType("dds"), typeof(ImagePreviewer));
                ResourceEntryUITypeEditor.ResourceTypeToEditorMapping.Add(BWResourceTypes.GetResourceType("plt"), typeof(ImagePreviewer));

                // Opening mdl, dlg and ncs resources from a property editor goes through
                // OpenResourceManagerResource.
                ResourceEntryUITypeEditor.ResourceTypeToOpenDelegateMapping.Add(BWResourceTypes.GetResourceType("mdl"), new ResourceEntryUITypeEditor.OpenResourceDelegate(OpenResourceManagerResource));
                ResourceEntryUITypeEditor.ResourceTypeToOpenDelegateMapping.Add(BWResourceTypes.GetResourceType("dlg"), new ResourceEntryUITypeEditor.OpenResourceDelegate(OpenResourceManagerResource));
                ResourceEntryUITypeEditor.ResourceTypeToOpenDelegateMapping.Add(BWResourceTypes.GetResourceType("ncs"), new ResourceEntryUITypeEditor.OpenResourceDelegate(OpenResourceManagerResource));

                // Undo depth per document type: areas keep 5 steps, while conversations, journals
                // and faction data keep 10.
                ActionManager.Manager.RegisterUndoCountForType(typeof(NWN2GameArea), 5);
                ActionManager.Manager.RegisterUndoCountForType(typeof(NWN2GameConversation), 10);
                ActionManager.Manager.RegisterUndoCountForType(typeof(NWN2Journal), 10);
                ActionManager.Manager.RegisterUndoCountForType(typeof(NWN2FactionData), 10);

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "InitializingToolsetMainWindow");

                // Docking is set up before the net display manager is created and before
                // preferences receive m_DockingManager.
                InitializeDockingManager();
                new NWN2NetDisplayManager();

                // The menu item starts from the saved drag-select setting and follows later
                // changes through the event.
                NWN1InputSelectionReceiver.DragSelectionSettingChanged += OnMenuViewDragSelectPopup;
                viewSubMenu1Item1.Checked = NWN2ToolsetPreferences.Instance.General.DragSelectEnabled;

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "InitializingDockingWindow");

                // Set Visual Style
                NWN2ToolsetPreferences.Instance.Startup(m_DockingManager);
                // This assignment comes after Startup has received the manager, so it is the style
                // that holds if Startup also sets one.
                m_DockingManager.Style = (VisualStyle)4;

                // Setup DockingManager
                m_oDockingManager_ResolutionChanged();


                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "InitializingPlugins");

                // The plugin root menu is set before StartupPlugins. The plugins themselves load
                // much later, through LoadPlugins, once plugin preferences are read.
                s_cPluginManager.RootMenu = PluginsMainItem;
                s_cPluginManager.StartupPlugins();

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "InitializeGlobalHandlers");

                // The campaign manager must exist before the blueprint view adds campaign handlers
                // and before ActiveCampaignChanged is subscribed through
                // NWN2CampaignManager.Instance.
                new NWN2CampaignManager();

                m_View_Blueprint.AddCampaignHandlers();

                m_View_Blueprint.SelectionChanged += new EventHandler<BlueprintSelectionChangedEventArgs>(m_blueprintView_PaintObjectSelectionChanged);
                NWN2CampaignManager.Instance.ActiveCampaignChanged += new ActiveCampaignChangedHandler(OnCurrentCampaignChanged);

                OEIExceptionLogger.Instance.ResetLogFile();
                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "LoadingScriptPreferences");

                // These static settings are assigned before the CodeEditor is constructed.
                CodeEditor.SettingsDirectory = "NWN2Toolset";
                CodeEditor.GlobalSettingsFile = "ScriptEditorGlobalSettings.xml";
                CodeEditor.SyntaxSettingsFile = "ScriptEditorSyntaxSettings.xml";
                new CodeEditor();


                NWN2Toolset.NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "LoadingSharedSettings");

                NWN2GlobalBlueprintManager.Instance.Initialize();

                InitializeModuleSections();

                // The handler is attached before Module is assigned. After the section handlers
                // are wired, it is also invoked directly with null event data.
                ModuleChanged += new ModuleChangedEventHandler(OnModuleChanged);

                // A new module registers its folder with the content manager, so the downloader
                // is made first.
                InitDownloader();

                // A new, empty module is the starting document. It is wired next both as a module
                // and as a game resource container.
                Module = new NWN2GameModule();

                // Let the sections know about each other
                SetupHandlersForModule(Module);
                SetupHandlersForGameResourceContainer(Module);

                OnModuleChanged(this, new ModuleChangedEventArgs(null));

                // The tabbed viewers report page switches, close requests and context menus back
                // to this form.
                m_TabbedGroups.PageChanged += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageChangeHandler(tabbedViewers_PageChanged);
                m_TabbedGroups.PageCloseRequest += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageCloseRequestHandler(tabbedViewers_TabGroupCloseRequest);
                m_TabbedGroups.PageContextMenu += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageContextMenuHandler(tabbedViewers_OnContextMenuShowing);
                NWN2AreaViewer.MouseModeChanged += new EventHandler(m_toolBarMouseMode_PopupMenu);

                DefaultPropertyGrid.ValueChanged += new NWN2PropertyGrid.NWN2PropertyValueChangedHandler(OnPreviewPropertyChangedHandler);

                // The script compiler is created after the code editor settings are in place and
                // before compiler-setting changes are listened for.
                ScriptCompiler = new ManagedScriptCompiler();

                OEITagUITypeEditor.ControlType = typeof(NWN2TagEditControl);

                NWN2ToolsetScriptPreferences.ScriptViewerPreferencesChanged += new EventHandler(this.NWN2ToolsetMainForm_CompilerSettingsChanged);

                InitializeRadialMenus();

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "ReceivingNetDisplay");
                NWN2NetDisplayManager.Instance.HelloAckMessageReceived += new NetDisplayMessageHandler(NWN2MainToolsetWindow_DisplayConversionProgress);
                // The hello-ack handler is attached before the display link is initialized and
                // before the rendering application is started.
                NWN2NetDisplayManager.Instance.Initialize();
                NWN2NetDisplayManager.Instance.StartRenderingApplication();

                m_View_TerrainEditor.Initialize();
                m_View_Tileset.Initialize();

                // All three timestamps start at the same moment; dtTestTime also seeds the random
                // pick below.
                dtNow = DateTime.Now;
                dtTestTime = dtNow;
                dtBeat = dtTestTime;

                // An interval of 1 ms is the smallest a Windows Forms Timer accepts, so the first
                // auto-save tick follows as soon as the message loop runs.
                cAutoSaveTimer.Interval = 1;
                cAutoSaveTimer.Tick += new EventHandler(OnAutoSaveTimer);
                cAutoSaveTimer.Enabled = true;

                // A full collection after loading clears garbage left by the startup steps.
                GC.Collect();

                m_NWN2PropertyGrid.ShowPreview = NWN2ToolsetPreferences.Instance.PropertyGrid.DefaultPreviewWindow;
                NWN2ToolsetPreferences.Instance.LoadPluginPreferences();

                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = RMManager.GetString(GetType(), "InitializingPlugins");

                // Plugins load only after LoadPluginPreferences above has read their preferences.
                s_cPluginManager.LoadPlugins();

                NWN2ToolsetPreferences.Instance.LoadVersionControlPreferences();

                NWN2ToolsetGeneralPreferences.GeneralPreferencesChanged += new EventHandler(DoMenuDebugDownload);

                // The seed is the hash of dtTestTime, so the pick can differ between starts.
                // Next(0, 7) returns 0 to 6, and each value has its own case, so the switch always
                // replaces string.Empty with a resource string.
                Random randomGenerator = new Random(dtTestTime.GetHashCode());
                string random_text = string.Empty;
                switch (randomGenerator.Next(0, 7))
                {
                    case 0:
                        random_text = RMManager.GetString(GetType(), "Loading_Lostinthestars");
                        break;
                    case 1:
                        random_text = RMManager.GetString(GetType(), "Loading_Lightthefuseandrunaway");
                        break;
                    case 2:
                        random_text = RMManager.GetString(GetType(), "Loading_Didyousaveyourwork");
                        break;
                    case 3:
                        random_text = RMManager.GetString(GetType(), "Loading_Pourthemothafuckatea");
                        break;
                    case 4:
                        random_text = RMManager.GetString(GetType(), "Loading_Wejustesseballedit");
                        break;
                    case 5:
                        random_text = RMManager.GetString(GetType(), "Loading_Iguesswedjustneedhelp");
                        break;
                    case 6:
                        random_text = RMManager.GetString(GetType(), "Loading_Weneverreallythought");
                        break;
                }
                NWN2.UI.NWN2SplashScreenForm.Instance.LoadStatusText = random_text;

            }


            DateTime end = DateTime.Now;
            double ts = (end - start).TotalSeconds;

            // These run after the wait cursor is gone. Two view menu items take their checked
            // state from the display manager's hook-point and light-sphere flags.
            this.dropDown1MenuItem18.Checked = NWN2NetDisplayManager.Instance.ShowHookPoints;
            this.dropDown1MenuItem19.Checked = NWN2NetDisplayManager.Instance.ShowLightSpheres;

            // An empty saved layout leaves the toolbars as they are; any other saved string is
            // applied to the sandbar manager.
            if (NWN2ToolsetPreferences.Instance.General.ToolbarLayout != "")
            {
                sandBarManager1.SetLayout(NWN2ToolsetPreferences.Instance.General.ToolbarLayout);
            }

        }

        // Start steps named by Initialize; nothing in the code tells of work they would do, so
        // they set nothing up.
        private void InitializeModuleSections()
        {
        }

        private void InitializeRadialMenus()
        {
        }
    }
}

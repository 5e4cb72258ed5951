/*
 * Holds part of the toolset's main window: the fields for its docking panes, editor views, status
 * panels and the many menu and toolbar items, plus its constructor and startup routine.
 * Construction does little: it aligns the UI culture and builds the designer-made controls. The
 * main setup runs later in StartupWindow, which is called on an already constructed form.
 * StartupWindow stores the calling thread's id in a static field and keeps the form hidden with
 * layout suspended while Initialize runs. It then shows the form, closes the splash screen and
 * hooks the application-wide exit and idle events.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

using Microsoft.VisualC;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Forms;
using SandBar = TD.SandBar;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.UI;
using OEIShared.Utils;
using ManagedNWScript;

using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Dialogs;

using OEIShared.Downloader;


namespace NWN2Toolset
{
    /// <summary>
    /// The Main Toolset Form.  This form has various different Views on it as well as a fair amount of GUI elements.
    /// </summary>
    public partial class NWN2ToolsetMainForm : System.Windows.Forms.Form
    {
        #region Private Variables

        private System.ComponentModel.IContainer components;
        private bool m_bClosing;
        /// <summary>
        /// DotNetMagic docking manager; the Content and WindowContent fields below are panes and
        /// pane groups of the same docking library.
        /// </summary>
        private Crownwood.DotNetMagic.Docking.DockingManager m_DockingManager;
        private Crownwood.DotNetMagic.Docking.WindowContent m_VerifyResultsWindowContent;
        private Crownwood.DotNetMagic.Docking.WindowContent m_SearchResultsReplaceWindowContent;
        private Crownwood.DotNetMagic.Docking.Content m_VerifyResultsWindow;
        private Crownwood.DotNetMagic.Docking.Content m_SearchResultsReplaceWindow;
        private Crownwood.DotNetMagic.Docking.Content m_ConversationSearchResultsWindow;
        private NWN2Toolset.NWN2.UI.NWN2VerifyOutputControl m_VerifyOutput;
        private NWN2Toolset.NWN2.UI.NWN2ConversationSearchResultsControl m_ConversationSearchControl;
        private NWN2Toolset.NWN2.UI.NWN2ScriptSearchResultsControl m_ScriptSearchControl;
        private Crownwood.DotNetMagic.Docking.Content m_PropertyWindow;
        private NWN2Toolset.NWN2.Views.NWN2PropertyGrid m_NWN2PropertyGrid;

        /// <summary>
        /// Module the form works on, typed as NWN2GameModule.
        /// </summary>
        private NWN2GameModule m_Module;
        private NWN2AreaContentsView m_View_AreaContents;
        private NWN2BlueprintView m_View_Blueprint;
        private NWN2TerrainEditorForm m_View_TerrainEditor;
        private NWN2TileView m_View_Tileset;
        private NWN2ModuleAreaList m_View_GameModuleExplorer;
        /// <summary>
        /// The conversation and script list types each appear in two fields, this explorer-only
        /// pair and the pair below, so each field can hold its own separate instance.
        /// </summary>
        private NWN2ModuleConversationList m_View_GameModuleExplorer_ConversationOnly;
        private NWN2ModuleScriptList m_View_GameModuleExplorer_ScriptOnly;
        private NWN2ModuleConversationList m_View_ConversationList;
        private NWN2ModuleScriptList m_View_ScriptList;

        private Crownwood.DotNetMagic.Controls.TabbedGroups m_TabbedGroups;

        /// <summary>
        /// Static, so these three timestamps are shared by every instance of the form; each stays
        /// DateTime.MinValue until assigned.
        /// </summary>
        private static DateTime ScriptLastModified;
        private static DateTime GffLastModified;
        private static DateTime FileLastModified;
		
		/// <summary>
		/// Static and initialized to null, so one compiler reference is shared by all instances and
		/// reads as null until something assigns it.
		/// </summary>
		private static OEIShared.Utils.IScriptCompiler ScriptCompiler = null;
        /// <summary>
        /// Status bar with three panels, for the file name, the resource size and the module name.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.StatusBarControl Status;
        private Crownwood.DotNetMagic.Controls.StatusPanel StatusPanel_FileName;
        private Crownwood.DotNetMagic.Controls.StatusPanel StatusPanel_ResourceSize;
        private Crownwood.DotNetMagic.Controls.StatusPanel StatusPanel_ModuleName;
        /// <summary>
        /// SandBar manager with one toolbar container per form edge; the menu bar and toolbars
        /// below are SandBar items.
        /// </summary>
        private TD.SandBar.SandBarManager sandBarManager1;
        private TD.SandBar.ToolBarContainer RightToolBarDock;
        private TD.SandBar.ToolBarContainer LeftToolBarDock;
        private TD.SandBar.ToolBarContainer BottomToolBarDock;
        private TD.SandBar.ToolBarContainer TopToolBarDock;
        private TD.SandBar.MenuBar menuBar1;
        private TD.SandBar.MenuBarItem FileMenuMainItem;
        private TD.SandBar.MenuBarItem GraphicsMainItem;
        private TD.SandBar.MenuBarItem TilesMainMenuItem;
        private TD.SandBar.MenuBarItem AreasMainItem;
        private TD.SandBar.MenuBarItem WindowMainMenuItem;
        private TD.SandBar.MenuBarItem HelpMainMenuItem;
        private TD.SandBar.MenuButtonItem NewModuleItem;
        private TD.SandBar.MenuButtonItem OpenModuleItem;
        private TD.SandBar.MenuButtonItem CloseModuleItem;
        private TD.SandBar.MenuButtonItem OpenHAKContentItem;
        private TD.SandBar.MenuButtonItem NewScript;
        private TD.SandBar.MenuButtonItem NewRawFileItem;
        private TD.SandBar.MenuButtonItem NewLevelDataItem;
        private TD.SandBar.MenuButtonItem NewBrush;
        private TD.SandBar.MenuButtonItem NewSoundSet;
        private TD.SandBar.MenuButtonItem Save;
        private TD.SandBar.MenuButtonItem SaveAs;
        private TD.SandBar.MenuButtonItem Package;
        private TD.SandBar.MenuButtonItem Export;
        private TD.SandBar.MenuButtonItem Revert;
        private TD.SandBar.MenuButtonItem OpenResource;
        private TD.SandBar.MenuButtonItem CloseAndExit;
        private TD.SandBar.MenuBarItem ExportMainItem;
        private TD.SandBar.MenuButtonItem ExportModelItem;
        private TD.SandBar.MenuButtonItem ExportPortraitItem;
        private TD.SandBar.MenuButtonItem ExportSoundSetItem;
        private TD.SandBar.MenuButtonItem ExportLocationsItems;
        private TD.SandBar.MenuButtonItem Preferences;
        private TD.SandBar.MenuBarItem ViewMainItem;
        private TD.SandBar.MenuButtonItem ToggleModuleExplorer;
        private TD.SandBar.MenuButtonItem ToggleBlueprintView;
        private TD.SandBar.MenuButtonItem ToggleAreaContentsView;
        private TD.SandBar.MenuButtonItem ToggleTilesetView;
        private TD.SandBar.MenuButtonItem ToggleTerrainEditor;
        private TD.SandBar.MenuBarItem ToolBarsMainItem;
        private TD.SandBar.MenuBarItem PluginsMainItem;
        private TD.SandBar.MenuButtonItem ToggleMainToolBar;
        private TD.SandBar.MenuButtonItem ToggleMainGraphicsToolBar;
        private NWN2Toolset.NWN2.UI.GraphicsPreferencesToolBar graphicsPreferencesToolBar;
        private TD.SandBar.ToolBar MainToolbar;
        private TD.SandBar.DropDownMenuItem OpenTreeDropDown;
        private TD.SandBar.MenuButtonItem ToggleHAKExplorer;
        private TD.SandBar.MenuButtonItem ToggleOverrideDirectoryExplorer;
        private TD.SandBar.MenuButtonItem ToggleScriptNWScriptExplorer;
        private TD.SandBar.MenuButtonItem ToggleRawFileExplorer;
        private TD.SandBar.MenuButtonItem ToggleScriptConversationExplorer;
        private TD.SandBar.MenuButtonItem ToggleMainToolBarT;
        private TD.SandBar.MenuButtonItem ToggleFileToolBar;
        private TD.SandBar.MenuButtonItem ToggleAreaToolBar;
        private TD.SandBar.MenuButtonItem ToggleTileToolBar;
        private TD.SandBar.MenuButtonItem ToggleTerrainEditorT;
        private TD.SandBar.ButtonItem GraphicsPreferencesItem;
        private TD.SandBar.ButtonItem SpecularInCubemaps;
        private TD.SandBar.ButtonItem RebuildLightmaps;
        private TD.SandBar.ButtonItem BuildNavigation;
        private TD.SandBar.ButtonItem TestForWalkability;
        private TD.SandBar.ButtonItem CacheDataForSoundPropagation;
        private TD.SandBar.ButtonItem CacheDataForLineOfSight;
        private TD.SandBar.ButtonItem CacheDataForLineOfSightPerTile;
        private TD.SandBar.MenuButtonItem BuildAllAreaNavigationLines;
        private TD.SandBar.MenuButtonItem PreferencesT;
        private TD.SandBar.MenuButtonItem PreferencesW;
        private TD.SandBar.MenuButtonItem PreferencesT2;
        private TD.SandBar.MenuButtonItem PreferencesD;
        private TD.SandBar.MenuButtonItem PreferencesC;
        private TD.SandBar.MenuButtonItem PreferencesC2;
        private TD.SandBar.MenuButtonItem PreferencesS;
        private TD.SandBar.MenuButtonItem PreferencesE;
        private TD.SandBar.MenuButtonItem GraphicsPreferencesT;
        private TD.SandBar.MenuButtonItem GraphicsPreferencesT2;
        private TD.SandBar.MenuButtonItem GraphicsPreferencesD;
        private System.Windows.Forms.ImageList m_GraphicsToolbarImageList;
        private TD.SandBar.MenuButtonItem LoadWeatherItem;
        private TD.SandBar.MenuButtonItem MergeWithErfItem;
        private TD.SandBar.MenuButtonItem MergeWithErfDialogItem;
        private TD.SandBar.ButtonItem AutoSave;
        private TD.SandBar.DropDownMenuItem BuildMenu;
        private TD.SandBar.LabelItem LabelMenu;
        private TD.SandBar.MenuButtonItem GraphicsPreferencesC;
        private TD.SandBar.MenuButtonItem GraphicsPreferencesS;
        private TD.SandBar.MenuButtonItem GraphicsPreferencesE;
        private TD.SandBar.MenuButtonItem ValidateArea;
        private TD.SandBar.MenuButtonItem Verify;
        private TD.SandBar.MenuButtonItem OpenWithSystem_Module;
        private TD.SandBar.MenuButtonItem OpenURLMenuItem;
        private TD.SandBar.MenuButtonItem SearchResultsToggle;
        private TD.SandBar.MenuButtonItem NWScriptConsole;
        private TD.SandBar.MenuButtonItem VerifyOutputWindow;
        private TD.SandBar.MenuButtonItem PropertiesWindow;
        private TD.SandBar.MenuButtonItem HelpContents;
        private TD.SandBar.MenuButtonItem ContactOEI;
        private TD.SandBar.MenuButtonItem UpdateFromExternalSources;
        private TD.SandBar.MenuButtonItem GoldToolsetWiki;
        private TD.SandBar.MenuButtonItem ExportWaypointItem;
        private TD.SandBar.MenuButtonItem ExportCameraItem;
        private TD.SandBar.MenuButtonItem ExportSoundItem;
        private TD.SandBar.MenuButtonItem ExportTriggerItem;
        private TD.SandBar.MenuButtonItem ExportDoorItem;
        private TD.SandBar.MenuButtonItem ExportTransitionItem;
        private TD.SandBar.MenuButtonItem ExportTraverseItem;
        private TD.SandBar.ButtonItem PackModule;
        private TD.SandBar.MenuButtonItem ExportPlaceableItem;
        private TD.SandBar.MenuButtonItem ExportEntryEncounterItem;
        private TD.SandBar.MenuButtonItem ExportExitEncounterItem;
        /// <summary>
        /// Static, so it holds the id of the thread that last ran StartupWindow for every instance;
        /// it is 0 until StartupWindow first runs.
        /// </summary>
        private static int m_iLoadingThread;
        private TD.SandBar.MenuButtonItem ExportPortalItem;
        private TD.SandBar.MenuButtonItem ExportCreatureItem;
        private TD.SandBar.MenuButtonItem ExportItemItem;
        private TD.SandBar.MenuButtonItem ExportStoreItem;
        private TD.SandBar.MenuButtonItem ExportLightItem;
        private TD.SandBar.MenuButtonItem ExportTreeItem;
        private TD.SandBar.MenuButtonItem ExportEnvironmentObjectItem;
        private TD.SandBar.MenuButtonItem ExportStaticCameraItem;
        /// <summary>
        /// Open-resource dialog and downloader content manager, both kept as fields so one object
        /// of each can outlive a single call.
        /// </summary>
        private NWN2OpenResourceDialog m_ResourceFinderDialog;
        private ContentManager m_Downloader;
        /// <summary>
        /// Left and right docking pane groups, held separately from the verify and search-result
        /// groups above.
        /// </summary>
        private Crownwood.DotNetMagic.Docking.WindowContent m_LeftWindowContent;
        private Crownwood.DotNetMagic.Docking.WindowContent m_RightWindowContent;
        private TD.SandBar.ButtonItem m_FaceConstraintToolItem;
        /// <summary>
        /// True while a save, open or dialog runs, so the autosave timer does not start another save.
        /// </summary>
        private bool m_bAutosaveDisabled;
        /// <summary>
        /// Tick times: the current and the previous tick, and the time of the last save.
        /// </summary>
        private static DateTime dtNow;
        private static DateTime dtBeat;
        private static DateTime dtTestTime;
        #endregion

        #region NWN2ToolsetMainForm Constructor
        /// <summary>
        /// Builds the form's controls only; docking, views and events are set up later by
        /// StartupWindow.
        /// </summary>
        public NWN2ToolsetMainForm()
        {
            // Copies the regional-format culture into the UI culture before InitializeComponent,
            // so localized resources loaded while the controls are built use it. For example, with
            // an English display language and French regional settings, CurrentCulture is fr-FR
            // and the UI culture becomes fr-FR too. Moving this line after InitializeComponent
            // would let the controls load resources for the old UI culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion

        #region StartupWindow
        /// <summary>
        /// Second-stage setup, run after the constructor: it shows the form only once Initialize
        /// has returned, then closes the splash screen and attaches the global handlers.
        /// </summary>
        public void StartupWindow()
        {
			// Recorded first, before Initialize, so the id is already stored while Initialize
			// runs.
			m_iLoadingThread = Thread.CurrentThread.ManagedThreadId;
			
			// Hiding and suspending layout keep the form from laying out and repainting after each
			// change Initialize makes. ResumeLayout then performs the pending layout once.
			// SuspendLayout affects only this form's own layout logic, not that of its child
			// controls.
			this.Hide();
	        this.SuspendLayout();
	
				Initialize();
	        
	        this.ResumeLayout();
	        // base.Show calls the inherited Form.Show, which shows the form non-modally and
	        // returns at once rather than waiting for the form to close.
	        base.Show();
            // The splash is closed only after the main form is visible, so a window stays on
            // screen throughout startup.
            NWN2SplashScreenForm.Instance.SafeClose();
	        
	        // Attached after Initialize and Show, so an exit during startup does not reach
	        // OnMainForm_Exit. These are static Application events; calling StartupWindow twice
	        // would attach each handler twice and run it twice.
	        Application.ApplicationExit += new EventHandler(OnMainForm_Exit);
	        // Idle handling starts only once the form is shown, so OnDisplayUpdate never runs
	        // against a half-initialized form. Application.Idle fires each time the message queue
	        // empties, so the handler runs often and should return quickly.
	        Application.Idle += new EventHandler(OnDisplayUpdate);
        }

        #endregion
    }
}

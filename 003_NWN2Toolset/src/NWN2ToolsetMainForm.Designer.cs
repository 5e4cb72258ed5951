using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TD.SandBar;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;


namespace NWN2Toolset
{
	public partial class NWN2ToolsetMainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Adds _guiDocker first so it is docked last and fills the space the bars leave.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ToolsetMainForm));
			this.sandBarManager1 = new TD.SandBar.SandBarManager(this.components);
			this.TopToolBarDock = new TD.SandBar.ToolBarContainer();
			this.BottomToolBarDock = new TD.SandBar.ToolBarContainer();
			this.LeftToolBarDock = new TD.SandBar.ToolBarContainer();
			this.RightToolBarDock = new TD.SandBar.ToolBarContainer();
			this.graphicsPreferencesToolBar = new NWN2.UI.GraphicsPreferencesToolBar();
			this.MainToolbar = new TD.SandBar.ToolBar();
			this.buttonItemTitle = new TD.SandBar.LabelItem();
			this.dropDownMenuItem1 = new TD.SandBar.DropDownMenuItem();
			this.dropDown1MenuItem1 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem2 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem3 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem4 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem5 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem6 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem7 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem8 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem9 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem10 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem11 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem12 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem13 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem14 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem15 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem16 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem17 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem18 = new TD.SandBar.MenuButtonItem();
			this.dropDown1MenuItem19 = new TD.SandBar.MenuButtonItem();
			this.dropDownMenuItem2 = new TD.SandBar.DropDownMenuItem();
			this.dropDown2MenuItem1 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem2 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem3 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem4 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem5 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem6 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem7 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem8 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem9 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem10 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem11 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem12 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem13 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem14 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem15 = new TD.SandBar.MenuButtonItem();
			this.dropDown2MenuItem16 = new TD.SandBar.MenuButtonItem();
			this.buttonItem1 = new TD.SandBar.ButtonItem();
			this.selectToolbarItem = new TD.SandBar.ButtonItem();
			this.terrainPaintToolbarItem = new TD.SandBar.ButtonItem();
			this.placeableBrowserToolbarItem = new TD.SandBar.ButtonItem();
			this.creatureBrowserToolbarItem = new TD.SandBar.ButtonItem();
			this.tileBrowserToolbarItem = new TD.SandBar.ButtonItem();
			this.soundBrowserToolbarItem = new TD.SandBar.ButtonItem();
			this.triggerBrowserToolbarItem = new TD.SandBar.ButtonItem();
			this.storeBrowserToolbarItem = new TD.SandBar.ButtonItem();
			this.doorBrowserToolbarItem = new TD.SandBar.ButtonItem();
			this.menuBar1 = new TD.SandBar.MenuBar();
			this.FileMenuMainItem = new TD.SandBar.MenuBarItem();
			this.newMenu = new TD.SandBar.MenuButtonItem();
			this.NewModuleItem = new TD.SandBar.MenuButtonItem();
			this.newareaMenu = new TD.SandBar.MenuButtonItem();
			this.newcharacterMenu = new TD.SandBar.MenuButtonItem();
			this.newcreatureMenu = new TD.SandBar.MenuButtonItem();
			this.OpenModuleItem = new TD.SandBar.MenuButtonItem();
			this.closeMenu = new TD.SandBar.MenuButtonItem();
			this.Save = new TD.SandBar.MenuButtonItem();
			this.SaveAs = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem6 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem7 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem8 = new TD.SandBar.MenuButtonItem();
			this.fileSubMenu1 = new TD.SandBar.MenuButtonItem();
			this.fileSubMenu1Item1 = new TD.SandBar.MenuButtonItem();
			this.fileSubMenu1Item2 = new TD.SandBar.MenuButtonItem();
			this.fileSubMenu1Item3 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem10 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem11 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem12 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem13 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem14 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem15 = new TD.SandBar.MenuButtonItem();
			this.resourcesMenu = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem17 = new TD.SandBar.MenuButtonItem();
			this.fileMenuItem18 = new TD.SandBar.MenuButtonItem();
			this.editMenu = new TD.SandBar.MenuBarItem();
			this.undoToolStripMenuItem = new TD.SandBar.MenuButtonItem();
			this.redoToolStripMenuItem = new TD.SandBar.MenuButtonItem();
			this.cutToolStripMenuItem = new TD.SandBar.MenuButtonItem();
			this.copyToolStripMenuItem = new TD.SandBar.MenuButtonItem();
			this.pasteToolStripMenuItem = new TD.SandBar.MenuButtonItem();
			this.ViewMainItem = new TD.SandBar.MenuBarItem();
			this.filterConsoleMenu = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu1 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu1Item1 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu1Item2 = new TD.SandBar.MenuButtonItem();
			this.viewMenuItem3 = new TD.SandBar.MenuButtonItem();
			this.viewMenuItem4 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item1 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item2 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item3 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item4 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item5 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item6 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item7 = new TD.SandBar.MenuButtonItem();
			this.viewSubMenu2Item8 = new TD.SandBar.MenuButtonItem();
			this.viewMenuItem6 = new TD.SandBar.MenuButtonItem();
			this.WindowMainMenuItem = new TD.SandBar.MenuBarItem();
			this.miWindowList = new TD.SandBar.MenuButtonItem();
			this.HelpMainMenuItem = new TD.SandBar.MenuBarItem();
			this.HelpContents = new TD.SandBar.MenuButtonItem();
			this.helpMenuItem2 = new TD.SandBar.MenuButtonItem();
			this.helpHomePageMenu = new TD.SandBar.MenuButtonItem();
			this.helpScriptMenu = new TD.SandBar.MenuButtonItem();
			this.editModulePropertiesMenu = new TD.SandBar.MenuButtonItem();
			this.viewModuleJournalMenu = new TD.SandBar.MenuButtonItem();
			this.viewCampaignJournalMenu = new TD.SandBar.MenuButtonItem();
			this.compileOpenScriptsMenu = new TD.SandBar.MenuButtonItem();
			this.PluginsMainItem = new TD.SandBar.MenuBarItem();
			this.menuBarItem1 = new TD.SandBar.MenuBarItem();
			this.menuBarItem2 = new TD.SandBar.MenuBarItem();
			this.menuBarItem3 = new TD.SandBar.MenuBarItem();
			this.menuBarItem4 = new TD.SandBar.MenuBarItem();
			this.menuBarItem5 = new TD.SandBar.MenuBarItem();
			this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
			this.m_TabbedGroups = new Crownwood.DotNetMagic.Controls.TabbedGroups();
			this.Status = new Crownwood.DotNetMagic.Controls.StatusBarControl();
			this._statusPanelStandard = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.toolStripStatusLabelMousePosition = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.toolStripStatusLabelPerformance = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.reloadResourcesMenu = new TD.SandBar.MenuButtonItem();
			this.resourceViewerMenu = new TD.SandBar.MenuButtonItem();
			((System.Windows.Forms.Control)(this.RightToolBarDock)).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_TabbedGroups)).BeginInit();
			this.SuspendLayout();
			this.sandBarManager1.EnableContextMenu = false;
			this.sandBarManager1.OwnerForm = this;
			resources.ApplyResources(this.TopToolBarDock, "toolBarTop");
			this.TopToolBarDock.Guid = new System.Guid("6b17a013-d415-4c17-bf94-f032d0f8023b");
			this.TopToolBarDock.Manager = this.sandBarManager1;
			this.TopToolBarDock.Name = "toolBarTop";
			resources.ApplyResources(this.BottomToolBarDock, "toolBarBottom");
			this.BottomToolBarDock.Guid = new System.Guid("262e7329-3741-4006-bfe4-e45f383c7c7d");
			this.BottomToolBarDock.Manager = this.sandBarManager1;
			this.BottomToolBarDock.Name = "toolBarBottom";
			resources.ApplyResources(this.LeftToolBarDock, "toolBarLeft");
			this.LeftToolBarDock.Guid = new System.Guid("29218cce-d28b-47f2-8801-4a2a87f830cc");
			this.LeftToolBarDock.Manager = this.sandBarManager1;
			this.LeftToolBarDock.Name = "toolBarLeft";
			this.RightToolBarDock.Controls.Add(this.graphicsPreferencesToolBar);
			this.RightToolBarDock.Controls.Add(this.MainToolbar);
			this.RightToolBarDock.Controls.Add(this.menuBar1);
			resources.ApplyResources(this.RightToolBarDock, "toolBarRight");
			this.RightToolBarDock.Guid = new System.Guid("8b0db74c-f6b8-43ad-88f8-901ec25aeb6f");
			this.RightToolBarDock.Manager = this.sandBarManager1;
			this.RightToolBarDock.Name = "toolBarRight";
			this.graphicsPreferencesToolBar.DockLine = 1;
			this.graphicsPreferencesToolBar.Guid = new System.Guid("3134521b-73d0-46ca-9d5a-6a7ee4ba8d93");
			resources.ApplyResources(this.graphicsPreferencesToolBar, "_graphicsToolBar");
			this.graphicsPreferencesToolBar.Name = "_graphicsToolBar";
			this.graphicsPreferencesToolBar.SurfaceMeshVisible = false;
			this.MainToolbar.AddRemoveButtonsVisible = false;
			this.MainToolbar.Closable = false;
			this.MainToolbar.DockLine = 2;
			this.MainToolbar.Guid = new System.Guid("5e8c82eb-5b30-4b7f-a0c9-b2feee1435d8");
			this.MainToolbar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.buttonItemTitle,
            this.dropDownMenuItem1,
            this.dropDownMenuItem2,
            this.buttonItem1,
            this.selectToolbarItem,
            this.terrainPaintToolbarItem,
            this.placeableBrowserToolbarItem,
            this.creatureBrowserToolbarItem,
            this.tileBrowserToolbarItem,
            this.soundBrowserToolbarItem,
            this.triggerBrowserToolbarItem,
            this.storeBrowserToolbarItem,
            this.doorBrowserToolbarItem});
			resources.ApplyResources(this.MainToolbar, "_topToolBar");
			this.MainToolbar.Name = "_topToolBar";
			resources.ApplyResources(this.buttonItemTitle, "buttonItemTitle");
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.dropDownMenuItem1)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.dropDown1MenuItem1,
            this.dropDown1MenuItem2,
            this.dropDown1MenuItem3,
            this.dropDown1MenuItem4,
            this.dropDown1MenuItem5,
            this.dropDown1MenuItem6,
            this.dropDown1MenuItem7,
            this.dropDown1MenuItem8,
            this.dropDown1MenuItem9,
            this.dropDown1MenuItem10,
            this.dropDown1MenuItem11,
            this.dropDown1MenuItem12,
            this.dropDown1MenuItem13,
            this.dropDown1MenuItem14,
            this.dropDown1MenuItem15,
            this.dropDown1MenuItem16,
            this.dropDown1MenuItem17,
            this.dropDown1MenuItem18,
            this.dropDown1MenuItem19});
			resources.ApplyResources(this.dropDownMenuItem1, "dropDownMenuItem1");
			this.dropDownMenuItem1.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.NWN2ToolsetMainForm_ShowHideMenuPopup);
			resources.ApplyResources(this.dropDown1MenuItem1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓑᓘᓠᒪᓕᓕ"));
			this.dropDown1MenuItem1.Activate += new System.EventHandler(this.OnMenuViewFiltersShowAll);
			resources.ApplyResources(this.dropDown1MenuItem2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒱᓒᓍᓎᒪᓕᓕ"));
			this.dropDown1MenuItem2.Activate += new System.EventHandler(this.OnMenuViewFiltersHideAll);
			resources.ApplyResources(this.dropDown1MenuItem3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒬᓛᓎᓊᓝᓞᓛᓎᓜ"));
			this.dropDown1MenuItem3.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒭᓘᓘᓛᓜ"));
			this.dropDown1MenuItem4.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem5, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒮᓗᓌᓘᓞᓗᓝᓎᓛᓜ"));
			this.dropDown1MenuItem5.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒲᓝᓎᓖᓜ"));
			this.dropDown1MenuItem6.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒹᓕᓊᓌᓎᓊᓋᓕᓎᓜ"));
			this.dropDown1MenuItem7.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓘᓞᓗᓍᓜ"));
			this.dropDown1MenuItem8.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem9, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓝᓊᓝᓒᓌᒬᓊᓖᓎᓛᓊᓜ"));
			this.dropDown1MenuItem9.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem10, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓝᓘᓛᓎᓜ"));
			this.dropDown1MenuItem10.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem11, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒽᓛᓒᓐᓐᓎᓛᓜ"));
			this.dropDown1MenuItem11.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem12, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᓀᓊᓢᓙᓘᓒᓗᓝᓜ"));
			this.dropDown1MenuItem12.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem13, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒽᓛᓎᓎᓜ"));
			this.dropDown1MenuItem13.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem14, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒮᓗᓟᓒᓛᓘᓗᓖᓎᓗᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.dropDown1MenuItem14.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem15, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒵᓒᓐᓑᓝᓜ"));
			this.dropDown1MenuItem15.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem16, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒹᓕᓊᓌᓎᓍᒮᓏᓏᓎᓌᓝᓜ"));
			this.dropDown1MenuItem16.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem17, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒹᓕᓊᓌᓎᓍᒮᓏᓏᓎᓌᓝᒱᓎᓕᓙᓎᓛᓜ"));
			this.dropDown1MenuItem17.Activate += new System.EventHandler(this.m_showHideButtonItem_Click);
			resources.ApplyResources(this.dropDown1MenuItem18, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒱᓘᓘᓔᒹᓘᓒᓗᓝᓜ"));
			this.dropDown1MenuItem18.Activate += new System.EventHandler(this.OnMenuViewToggleShowHardpoints);
			this.dropDown1MenuItem19.Checked = true;
			resources.ApplyResources(this.dropDown1MenuItem19, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒵᓒᓐᓑᓝᒼᓙᓑᓎᓛᓎᓜ"));
			this.dropDown1MenuItem19.Activate += new System.EventHandler(this.OnMenuViewToggleShowLightSpheres);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.dropDownMenuItem2)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.dropDown2MenuItem1,
            this.dropDown2MenuItem2,
            this.dropDown2MenuItem3,
            this.dropDown2MenuItem4,
            this.dropDown2MenuItem5,
            this.dropDown2MenuItem6,
            this.dropDown2MenuItem7,
            this.dropDown2MenuItem8,
            this.dropDown2MenuItem9,
            this.dropDown2MenuItem10,
            this.dropDown2MenuItem11,
            this.dropDown2MenuItem12,
            this.dropDown2MenuItem13,
            this.dropDown2MenuItem14,
            this.dropDown2MenuItem15,
            this.dropDown2MenuItem16});
			resources.ApplyResources(this.dropDownMenuItem2, "dropDownMenuItem2");
			this.dropDownMenuItem2.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuFilters_Popup);
			resources.ApplyResources(this.dropDown2MenuItem1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒪᓕᓕ"));
			this.dropDown2MenuItem1.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			resources.ApplyResources(this.dropDown2MenuItem2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒷᓘᓗᓎ"));
			this.dropDown2MenuItem2.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem3.BeginGroup = true;
			this.dropDown2MenuItem3.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒬᓛᓎᓊᓝᓞᓛᓎᓜ"));
			this.dropDown2MenuItem3.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem4.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒭᓘᓘᓛᓜ"));
			this.dropDown2MenuItem4.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem5.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem5, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒮᓗᓌᓘᓞᓗᓝᓎᓛᓜ"));
			this.dropDown2MenuItem5.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem6.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒲᓝᓎᓖᓜ"));
			this.dropDown2MenuItem6.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem7.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒹᓕᓊᓌᓎᓊᓋᓕᓎᓜ"));
			this.dropDown2MenuItem7.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem8.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒼᓘᓞᓗᓍᓜ"));
			this.dropDown2MenuItem8.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem9.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem9, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒼᓝᓊᓝᓒᓌᒬᓊᓖᓎᓛᓊᓜ"));
			this.dropDown2MenuItem9.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem10.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem10, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒼᓝᓘᓛᓎᓜ"));
			this.dropDown2MenuItem10.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem11.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem11, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒽᓛᓒᓐᓐᓎᓛᓜ"));
			this.dropDown2MenuItem11.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem12.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem12, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᓀᓊᓢᓙᓘᓒᓗᓝᓜ"));
			this.dropDown2MenuItem12.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem13.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem13, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒽᓛᓎᓎᓜ"));
			this.dropDown2MenuItem13.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem14.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem14, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒹᓕᓊᓌᓎᓍᒮᓏᓏᓎᓌᓝᓜ"));
			this.dropDown2MenuItem14.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem15.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem15, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒮᓗᓟᓒᓛᓘᓗᓖᓎᓗᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.dropDown2MenuItem15.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.dropDown2MenuItem16.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem16, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒵᓒᓐᓑᓝᓜ"));
			this.dropDown2MenuItem16.Activate += new System.EventHandler(this.OnMenuViewFiltersChecked);
			this.buttonItem1.BeginGroup = true;
			resources.ApplyResources(this.buttonItem1, "buttonItem1");
			this.buttonItem1.Activate += new System.EventHandler(this.FileExit_Click);
			this.selectToolbarItem.BeginGroup = true;
			this.selectToolbarItem.Checked = true;
			resources.ApplyResources(this.selectToolbarItem, "selectToolbarItem");
			this.selectToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			resources.ApplyResources(this.terrainPaintToolbarItem, "terrainPaintToolbarItem");
			this.terrainPaintToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			resources.ApplyResources(this.placeableBrowserToolbarItem, "placeableBrowserToolbarItem");
			this.placeableBrowserToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			resources.ApplyResources(this.creatureBrowserToolbarItem, "creatureBrowserToolbarItem");
			this.creatureBrowserToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			resources.ApplyResources(this.tileBrowserToolbarItem, "tileBrowserToolbarItem");
			this.tileBrowserToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			this.soundBrowserToolbarItem.BeginGroup = true;
			this.soundBrowserToolbarItem.Image = ((System.Drawing.Image)(resources.GetObject(Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒶᓘᓞᓜᓎᒶᓘᓍᓎᒼᓎᓝᒼᓝᓊᓛᓝᒵᓘᓌᓊᓝᓒᓘᓗᒗᒲᓖᓊᓐᓎ"))));
			resources.ApplyResources(this.soundBrowserToolbarItem, "soundBrowserToolbarItem");
			this.soundBrowserToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			resources.ApplyResources(this.triggerBrowserToolbarItem, "triggerBrowserToolbarItem");
			this.triggerBrowserToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			resources.ApplyResources(this.storeBrowserToolbarItem, "storeBrowserToolbarItem");
			this.storeBrowserToolbarItem.Activate += new System.EventHandler(this.m_toolBarMouseMode_ButtonClick);
			this.doorBrowserToolbarItem.BeginGroup = true;
			resources.ApplyResources(this.doorBrowserToolbarItem, "doorBrowserToolbarItem");
			this.doorBrowserToolbarItem.Activate += new System.EventHandler(this.m_mouseSnap_Click);
			((TD.SandBar.ToolBar)(this.menuBar1)).Guid = new System.Guid("f4af1b95-6a9b-4e82-80e4-0084ac6b4198");
			((TD.SandBar.ToolBar)(this.menuBar1)).Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.FileMenuMainItem,
            this.editMenu,
            this.ViewMainItem,
            this.PluginsMainItem,
            this.WindowMainMenuItem,
            this.HelpMainMenuItem});
			resources.ApplyResources(this.PluginsMainItem, "PluginsMainItem");
			resources.ApplyResources(this.menuBar1, "_toolBarContainerMainMenu");
			this.menuBar1.Name = "_toolBarContainerMainMenu";
			this.menuBar1.OwnerForm = this;
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.FileMenuMainItem)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.newMenu,
            this.OpenModuleItem,
            this.closeMenu,
            this.Save,
            this.SaveAs,
            this.fileMenuItem6,
            this.fileMenuItem7,
            this.fileMenuItem8,
            this.fileSubMenu1,
            this.fileMenuItem10,
            this.fileMenuItem11,
            this.fileMenuItem12,
            this.fileMenuItem13,
            this.fileMenuItem14,
            this.fileMenuItem15,
            this.resourcesMenu,
            this.fileMenuItem17,
            this.compileOpenScriptsMenu,
            this.fileMenuItem18});
			resources.ApplyResources(this.FileMenuMainItem, "fileMenu");
			this.FileMenuMainItem.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.File_Popup);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.newMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.NewModuleItem,
            this.newareaMenu,
            this.newcharacterMenu,
            this.newcreatureMenu});
			resources.ApplyResources(this.newMenu, "newMenu");
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.fileSubMenu1)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.fileSubMenu1Item1,
            this.fileSubMenu1Item2,
            this.fileSubMenu1Item3});
			resources.ApplyResources(this.fileSubMenu1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓑᓊᓛᓎᓍᒬᓘᓗᓝᓎᓗᓝ"));
			resources.ApplyResources(this.NewModuleItem, "newmoduleMenu");
			this.NewModuleItem.Activate += new System.EventHandler(this.OnMenuFileNew);
			this.newareaMenu.BeginGroup = true;
			resources.ApplyResources(this.newareaMenu, "newareaMenu");
			this.newareaMenu.Activate += new System.EventHandler(this.OnMenuFileNewArea);
			resources.ApplyResources(this.newcharacterMenu, "newcharacterMenu");
			this.newcharacterMenu.Activate += new System.EventHandler(this.OnMenuFileNewConversation);
			resources.ApplyResources(this.newcreatureMenu, "newcreatureMenu");
			this.newcreatureMenu.Activate += new System.EventHandler(this.OnMenuFileNewScript);
			resources.ApplyResources(this.OpenModuleItem, "openMenu");
			this.OpenModuleItem.Activate += new System.EventHandler(this.OnMenuFileOpenModule);
			resources.ApplyResources(this.closeMenu, "closeMenu");
			this.closeMenu.Activate += new System.EventHandler(this.OnMenuFileClose);
			resources.ApplyResources(this.Save, "saveMenu");
			this.Save.Activate += new System.EventHandler(this.OnMenuFileSave);
			resources.ApplyResources(this.SaveAs, "saveasMenu");
			this.SaveAs.Activate += new System.EventHandler(this.OnMenuFileSaveAs);
			resources.ApplyResources(this.fileMenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓊᓟᓎᒭᓒᓛᓎᓌᓝᓘᓛᓢ"));
			this.fileMenuItem6.Activate += new System.EventHandler(this.OnMenuFilePackIntoErf);
			this.fileMenuItem7.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒫᓊᓔᓎ"));
			this.fileMenuItem7.Activate += new System.EventHandler(this.OnMenuFileBake);
			resources.ApplyResources(this.fileMenuItem8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒲᓝᓎᓖᒫᓊᓔᓎᒪᓕᓕ"));
			this.fileMenuItem8.Activate += new System.EventHandler(this.OnMenuFileBakeAll);
			resources.ApplyResources(this.fileSubMenu1Item1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓝᓊᓐᓎᒼᓑᓊᓛᓎᓍᒬᓘᓗᓝᓎᓗᓝ"));
			this.fileSubMenu1Item1.Activate += new System.EventHandler(this.DoMenuStageServerFiles);
			resources.ApplyResources(this.fileSubMenu1Item2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒶᓊᓗᓊᓐᓎᒭᓘᓠᓗᓕᓘᓊᓍᒼᓎᓛᓟᓎᓛᓜ"));
			this.fileSubMenu1Item2.Activate += new System.EventHandler(this.DoMenuServerModuleDownload);
			resources.ApplyResources(this.fileSubMenu1Item3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓝᓊᓐᓎᒼᓎᓛᓟᓎᓛᒬᓘᓗᓝᓎᓗᓝ"));
			this.fileSubMenu1Item3.Activate += new System.EventHandler(this.DoMenuStageClientFiles);
			resources.ApplyResources(this.fileMenuItem10, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒲᓝᓎᓖᒶᓊᓔᓎᒬᓕᓒᓎᓗᓝᒶᓘᓍ"));
			this.fileMenuItem10.Activate += new System.EventHandler(this.OnPrepareExport);
			this.fileMenuItem11.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem11, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒸᓙᓎᓗᒬᓘᓗᓟᓘᒼᓌᓛᓒᓙᓝ"));
			this.fileMenuItem11.Activate += new System.EventHandler(this.OnMenuFileOpenDirectory);
			this.fileMenuItem12.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem12, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒲᓖᓙᓘᓛᓝ"));
			this.fileMenuItem12.Activate += new System.EventHandler(this.OnMenuFileImport);
			resources.ApplyResources(this.fileMenuItem13, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒮᓡᓙᓘᓛᓝ"));
			this.fileMenuItem13.Activate += new System.EventHandler(this.FileExportModule_Click);
			this.fileMenuItem14.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem14, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒻᓞᓗᒶᓘᓍᓞᓕᓎ"));
			this.fileMenuItem14.Activate += new System.EventHandler(this.FileRunModuleAdvanced_Click);
			resources.ApplyResources(this.fileMenuItem15, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒿᓎᓛᓒᓏᓢᒶᓘᓍᓞᓕᓎ"));
			this.fileMenuItem15.Activate += new System.EventHandler(this.FileVerifyAll_Click);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.resourcesMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.reloadResourcesMenu,
            this.resourceViewerMenu});
			resources.ApplyResources(this.resourcesMenu, "resourcesMenu");
			this.fileMenuItem17.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem17, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒬᓕᓘᓜᓎᒽᓊᓋ"));
			this.fileMenuItem17.Activate += new System.EventHandler(this.OnCompileAll);
			resources.ApplyResources(this.compileOpenScriptsMenu, "compileOpenScriptsMenu");
			this.compileOpenScriptsMenu.Activate += new System.EventHandler(this.OnCompileOpen);
			resources.ApplyResources(this.fileMenuItem18, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒮᓡᓒᓝ"));
			this.fileMenuItem18.Activate += new System.EventHandler(this.FileExit_Click);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.editMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.editModulePropertiesMenu});
			resources.ApplyResources(this.editMenu, "editMenu");
			this.editModulePropertiesMenu.BeginGroup = true;
			resources.ApplyResources(this.editModulePropertiesMenu, "editModulePropertiesMenu");
			this.editModulePropertiesMenu.Activate += new System.EventHandler(this.EditModuleProperties_Click);
			this.editMenu.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.Edit_Popup);
			resources.ApplyResources(this.undoToolStripMenuItem, "undoToolStripMenuItem");
			this.undoToolStripMenuItem.Activate += new System.EventHandler(this.EditUndo_Click);
			resources.ApplyResources(this.redoToolStripMenuItem, "redoToolStripMenuItem");
			this.redoToolStripMenuItem.Activate += new System.EventHandler(this.EditRedo_Click);
			this.cutToolStripMenuItem.BeginGroup = true;
			resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
			this.cutToolStripMenuItem.Activate += new System.EventHandler(this.EditCut_Click);
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Activate += new System.EventHandler(this.EditCopy_Click);
			resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
			this.pasteToolStripMenuItem.Activate += new System.EventHandler(this.EditPaste_Click);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.ViewMainItem)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.filterConsoleMenu,
            this.viewSubMenu1,
            this.viewMenuItem3,
            this.viewMenuItem4,
            this.viewSubMenu2,
            this.viewMenuItem6,
            this.viewModuleJournalMenu,
            this.viewCampaignJournalMenu});
			resources.ApplyResources(this.ViewMainItem, "viewMenu");
			this.viewModuleJournalMenu.BeginGroup = true;
			resources.ApplyResources(this.viewModuleJournalMenu, "viewModuleJournalMenu");
			this.viewModuleJournalMenu.Activate += new System.EventHandler(this.ViewModuleJournal_Click);
			resources.ApplyResources(this.viewCampaignJournalMenu, "viewCampaignJournalMenu");
			this.viewCampaignJournalMenu.Activate += new System.EventHandler(this.ViewCampaignJournal_Click);
			resources.ApplyResources(this.filterConsoleMenu, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓞᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ"));
			this.filterConsoleMenu.Activate += new System.EventHandler(this.ViewModuleProcessorManager_Click);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.viewSubMenu1)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.viewSubMenu1Item1,
            this.viewSubMenu1Item2});
			resources.ApplyResources(this.viewSubMenu1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒳᓘᓞᓛᓗᓊᓕ"));
			this.viewSubMenu1.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.OnMenuViewDragSelectPopup);
			resources.ApplyResources(this.viewSubMenu1Item1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒳᓘᓞᓛᓗᓊᓕᒶᓘᓍᓞᓕᓎ"));
			this.viewSubMenu1Item1.Activate += new System.EventHandler(this.OnMenuViewToggleDragSelect);
			resources.ApplyResources(this.viewSubMenu1Item2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒳᓘᓞᓛᓗᓊᓕᒬᓊᓖᓙᓊᓒᓐᓗ"));
			this.viewSubMenu1Item2.Activate += new System.EventHandler(this.ViewToolBars_Click);
			resources.ApplyResources(this.viewMenuItem3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒯᓊᓌᓝᓒᓘᓗᓜ"));
			this.viewMenuItem3.Activate += new System.EventHandler(this.ViewFactionData_Click);
			resources.ApplyResources(this.viewMenuItem4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒽᓠᓘᒭᒪ"));
			this.viewMenuItem4.Activate += new System.EventHandler(this.ViewTwoDADisplay_Click);
			this.viewSubMenu2.BeginGroup = true;
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.viewSubMenu2)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.viewSubMenu2Item1,
            this.viewSubMenu2Item2,
            this.viewSubMenu2Item3,
            this.viewSubMenu2Item4,
            this.viewSubMenu2Item5,
            this.viewSubMenu2Item6,
            this.viewSubMenu2Item7,
            this.viewSubMenu2Item8});
			resources.ApplyResources(this.viewSubMenu2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎ"));
			this.viewSubMenu2.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.ViewToolBars_Popup);
			resources.ApplyResources(this.viewSubMenu2Item1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒼᓎᓕᓎᓌᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.viewSubMenu2Item1.Activate += new System.EventHandler(this.MouseMode_Click);
			resources.ApplyResources(this.viewSubMenu2Item2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒹᓊᓒᓗᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.viewSubMenu2Item2.Activate += new System.EventHandler(this.MouseMode_Click);
			resources.ApplyResources(this.viewSubMenu2Item3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒼᓎᓕᓎᓌᓝᒽᓎᓛᓛᓊᓒᓗ"));
			this.viewSubMenu2Item3.Activate += new System.EventHandler(this.MouseMode_Click);
			resources.ApplyResources(this.viewSubMenu2Item4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒹᓊᓒᓗᓝᒽᓎᓛᓛᓊᓒᓗ"));
			this.viewSubMenu2Item4.Activate += new System.EventHandler(this.MouseMode_Click);
			resources.ApplyResources(this.viewSubMenu2Item5, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒽᓒᓕᓎᓜ"));
			this.viewSubMenu2Item5.Activate += new System.EventHandler(this.MouseMode_Click);
			resources.ApplyResources(this.viewSubMenu2Item6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒼᓎᓝᒼᓝᓊᓛᓝᒵᓘᓌᓊᓝᓒᓘᓗ"));
			this.viewSubMenu2Item6.Activate += new System.EventHandler(this.MouseMode_Click);
			resources.ApplyResources(this.viewSubMenu2Item7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒹᓊᓒᓗᓝᒼᓙᓊᓠᓗᒹᓘᓒᓗᓝ"));
			this.viewSubMenu2Item7.Activate += new System.EventHandler(this.MouseMode_Click);
			resources.ApplyResources(this.viewSubMenu2Item8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒬᓛᓎᓊᓝᓎᒽᓛᓊᓗᓜᓒᓝᓒᓘᓗ"));
			this.viewSubMenu2Item8.Activate += new System.EventHandler(this.MouseMode_Click);
			this.viewMenuItem6.BeginGroup = true;
			resources.ApplyResources(this.viewMenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒸᓙᓝᓒᓘᓗᓜ"));
			this.viewMenuItem6.Activate += new System.EventHandler(this.ViewOptions_Click);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.WindowMainMenuItem)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.miWindowList});
			resources.ApplyResources(this.WindowMainMenuItem, "windowsMenu");
			resources.ApplyResources(this.miWindowList, "miWindowList");
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.HelpMainMenuItem)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.HelpContents,
            this.helpHomePageMenu,
            this.helpScriptMenu,
            this.helpMenuItem2});
			resources.ApplyResources(this.HelpMainMenuItem, "helpMenuItem");
			resources.ApplyResources(this.helpHomePageMenu, "helpHomePageMenu");
			this.helpHomePageMenu.Activate += new System.EventHandler(this.HelpHomePage_Click);
			resources.ApplyResources(this.helpScriptMenu, "helpScriptMenu");
			this.helpScriptMenu.Activate += new System.EventHandler(this.HelpScriptInContextHelp_Click);
			resources.ApplyResources(this.HelpContents, "helpMenu");
			this.HelpContents.Activate += new System.EventHandler(this.HelpToolsetDocs_Click);
			this.helpMenuItem2.BeginGroup = true;
			resources.ApplyResources(this.helpMenuItem2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒱᓎᓕᓙᒪᓋᓘᓞᓝ"));
			this.helpMenuItem2.Activate += new System.EventHandler(this.HelpAbout_Click);
			resources.ApplyResources(this.menuBarItem1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓊᓛᒲᓝᓎᓖᒚ"));
			resources.ApplyResources(this.menuBarItem2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓊᓛᒲᓝᓎᓖᒛ"));
			resources.ApplyResources(this.menuBarItem3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓊᓛᒲᓝᓎᓖᒜ"));
			this.menuBarItem4.MdiWindowList = true;
			resources.ApplyResources(this.menuBarItem4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓊᓛᒲᓝᓎᓖᒝ"));
			resources.ApplyResources(this.menuBarItem5, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓊᓛᒲᓝᓎᓖᒞ"));
			this.imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcons.ImageStream")));
			this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListIcons.Images.SetKeyName(0, "ddbrush.bmp");
			this.imageListIcons.Images.SetKeyName(1, "ddpentagon.bmp");
			this.imageListIcons.Images.SetKeyName(2, "ddtriangle.bmp");
			this.m_TabbedGroups.AllowDrop = true;
			this.m_TabbedGroups.AtLeastOneLeaf = true;
			resources.ApplyResources(this.m_TabbedGroups, "_guiDocker");
			this.m_TabbedGroups.Name = "_guiDocker";
			this.m_TabbedGroups.ProminentLeaf = null;
			this.m_TabbedGroups.ResizeBarColor = System.Drawing.SystemColors.Control;
			this.m_TabbedGroups.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
			resources.ApplyResources(this.Status, "_statusBar");
			this.Status.Name = "_statusBar";
			this.Status.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
			resources.ApplyResources(this._statusPanelStandard, "_statusPanelStandard");
			this._statusPanelStandard.Name = "_statusPanelStandard";
			resources.ApplyResources(this.toolStripStatusLabelMousePosition, "toolStripStatusLabelMousePosition");
			this.toolStripStatusLabelMousePosition.Name = "toolStripStatusLabelMousePosition";
			resources.ApplyResources(this.toolStripStatusLabelPerformance, "toolStripStatusLabelPerformance");
			this.toolStripStatusLabelPerformance.Name = "toolStripStatusLabelPerformance";
			resources.ApplyResources(this.reloadResourcesMenu, "reloadResourcesMenu");
			this.reloadResourcesMenu.Activate += new System.EventHandler(this.DoMenuDebugDownload);
			resources.ApplyResources(this.resourceViewerMenu, "resourceViewerMenu");
			this.resourceViewerMenu.Activate += new System.EventHandler(this.DoMenuDebugStartWindowAlert);
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_TabbedGroups);
			this.Controls.Add(this.Status);
			this.Controls.Add(this.TopToolBarDock);
			this.Controls.Add(this.BottomToolBarDock);
			this.Controls.Add(this.LeftToolBarDock);
			this.Controls.Add(this.RightToolBarDock);
			this.Name = "NWN2ToolsetMainForm";
			this.Closed += new System.EventHandler(this.OnMainQuit);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.NWN2ToolsetMainForm_Closing);
			((System.Windows.Forms.Control)(this.RightToolBarDock)).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_TabbedGroups)).EndInit();
			this.ResumeLayout(false);
		}

		private TD.SandBar.LabelItem buttonItemTitle;
		private TD.SandBar.DropDownMenuItem dropDownMenuItem1, dropDownMenuItem2;
		private TD.SandBar.MenuButtonItem dropDown1MenuItem1, dropDown1MenuItem2, dropDown1MenuItem3, dropDown1MenuItem4, dropDown1MenuItem5,
			dropDown1MenuItem6, dropDown1MenuItem7, dropDown1MenuItem8, dropDown1MenuItem9, dropDown1MenuItem10, dropDown1MenuItem11,
			dropDown1MenuItem12, dropDown1MenuItem13, dropDown1MenuItem14, dropDown1MenuItem15, dropDown1MenuItem16, dropDown1MenuItem17,
			dropDown1MenuItem18, dropDown1MenuItem19;
		private TD.SandBar.MenuButtonItem dropDown2MenuItem1, dropDown2MenuItem2, dropDown2MenuItem3, dropDown2MenuItem4, dropDown2MenuItem5,
			dropDown2MenuItem6, dropDown2MenuItem7, dropDown2MenuItem8, dropDown2MenuItem9, dropDown2MenuItem10, dropDown2MenuItem11,
			dropDown2MenuItem12, dropDown2MenuItem13, dropDown2MenuItem14, dropDown2MenuItem15, dropDown2MenuItem16;
		private TD.SandBar.ButtonItem buttonItem1, selectToolbarItem, terrainPaintToolbarItem, placeableBrowserToolbarItem, creatureBrowserToolbarItem,
			tileBrowserToolbarItem, soundBrowserToolbarItem, triggerBrowserToolbarItem, storeBrowserToolbarItem, doorBrowserToolbarItem;
		private TD.SandBar.MenuBarItem editMenu, menuBarItem1, menuBarItem2, menuBarItem3, menuBarItem4, menuBarItem5;
		private TD.SandBar.MenuButtonItem newMenu, newareaMenu, newcharacterMenu, newcreatureMenu, closeMenu, fileMenuItem6, fileMenuItem7,
			fileMenuItem8, fileSubMenu1, fileSubMenu1Item1, fileSubMenu1Item2, fileSubMenu1Item3, fileMenuItem10, fileMenuItem11, fileMenuItem12,
			fileMenuItem13, fileMenuItem14, fileMenuItem15, resourcesMenu, fileMenuItem17, compileOpenScriptsMenu, fileMenuItem18,
			reloadResourcesMenu, resourceViewerMenu;
		private TD.SandBar.MenuButtonItem undoToolStripMenuItem, redoToolStripMenuItem, cutToolStripMenuItem, copyToolStripMenuItem,
			pasteToolStripMenuItem, editModulePropertiesMenu;
		private TD.SandBar.MenuButtonItem filterConsoleMenu, viewSubMenu1, viewSubMenu1Item1, viewSubMenu1Item2, viewMenuItem3, viewMenuItem4,
			viewSubMenu2, viewSubMenu2Item1, viewSubMenu2Item2, viewSubMenu2Item3, viewSubMenu2Item4, viewSubMenu2Item5, viewSubMenu2Item6,
			viewSubMenu2Item7, viewSubMenu2Item8, viewMenuItem6, viewModuleJournalMenu, viewCampaignJournalMenu;
		private TD.SandBar.MenuButtonItem miWindowList, helpMenuItem2, helpHomePageMenu, helpScriptMenu;
		private System.Windows.Forms.ImageList imageListIcons;
		private Crownwood.DotNetMagic.Controls.StatusPanel _statusPanelStandard, toolStripStatusLabelMousePosition, toolStripStatusLabelPerformance;
	}
}

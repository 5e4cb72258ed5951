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
			this._sandBarManager = new TD.SandBar.SandBarManager(this.components);
			this.toolBarTop = new TD.SandBar.ToolBarContainer();
			this.toolBarBottom = new TD.SandBar.ToolBarContainer();
			this.toolBarLeft = new TD.SandBar.ToolBarContainer();
			this.toolBarRight = new TD.SandBar.ToolBarContainer();
			this._graphicsToolBar = new NWN2.UI.GraphicsPreferencesToolBar();
			this._topToolBar = new TD.SandBar.ToolBar();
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
			this._toolBarContainerMainMenu = new TD.SandBar.MenuBar();
			this.fileMenu = new TD.SandBar.MenuBarItem();
			this.newMenu = new TD.SandBar.MenuButtonItem();
			this.newmoduleMenu = new TD.SandBar.MenuButtonItem();
			this.newareaMenu = new TD.SandBar.MenuButtonItem();
			this.newcharacterMenu = new TD.SandBar.MenuButtonItem();
			this.newcreatureMenu = new TD.SandBar.MenuButtonItem();
			this.openMenu = new TD.SandBar.MenuButtonItem();
			this.closeMenu = new TD.SandBar.MenuButtonItem();
			this.saveMenu = new TD.SandBar.MenuButtonItem();
			this.saveasMenu = new TD.SandBar.MenuButtonItem();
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
			this.viewMenu = new TD.SandBar.MenuBarItem();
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
			this.windowsMenu = new TD.SandBar.MenuBarItem();
			this.miWindowList = new TD.SandBar.MenuButtonItem();
			this.helpMenuItem = new TD.SandBar.MenuBarItem();
			this.helpMenu = new TD.SandBar.MenuButtonItem();
			this.helpMenuItem2 = new TD.SandBar.MenuButtonItem();
			this.menuBarItem1 = new TD.SandBar.MenuBarItem();
			this.menuBarItem2 = new TD.SandBar.MenuBarItem();
			this.menuBarItem3 = new TD.SandBar.MenuBarItem();
			this.menuBarItem4 = new TD.SandBar.MenuBarItem();
			this.menuBarItem5 = new TD.SandBar.MenuBarItem();
			this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
			this._guiDocker = new Crownwood.DotNetMagic.Controls.TabbedGroups();
			this._statusBar = new Crownwood.DotNetMagic.Controls.StatusBarControl();
			this._statusPanelStandard = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.toolStripStatusLabelMousePosition = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.toolStripStatusLabelPerformance = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.reloadResourcesMenu = new TD.SandBar.MenuButtonItem();
			this.resourceViewerMenu = new TD.SandBar.MenuButtonItem();
			((System.Windows.Forms.Control)(this.toolBarRight)).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._guiDocker)).BeginInit();
			this.SuspendLayout();
			this._sandBarManager.EnableContextMenu = false;
			this._sandBarManager.OwnerForm = this;
			resources.ApplyResources(this.toolBarTop, "toolBarTop");
			this.toolBarTop.Guid = new System.Guid("6b17a013-d415-4c17-bf94-f032d0f8023b");
			this.toolBarTop.Manager = this._sandBarManager;
			this.toolBarTop.Name = "toolBarTop";
			resources.ApplyResources(this.toolBarBottom, "toolBarBottom");
			this.toolBarBottom.Guid = new System.Guid("262e7329-3741-4006-bfe4-e45f383c7c7d");
			this.toolBarBottom.Manager = this._sandBarManager;
			this.toolBarBottom.Name = "toolBarBottom";
			resources.ApplyResources(this.toolBarLeft, "toolBarLeft");
			this.toolBarLeft.Guid = new System.Guid("29218cce-d28b-47f2-8801-4a2a87f830cc");
			this.toolBarLeft.Manager = this._sandBarManager;
			this.toolBarLeft.Name = "toolBarLeft";
			this.toolBarRight.Controls.Add(this._graphicsToolBar);
			this.toolBarRight.Controls.Add(this._topToolBar);
			this.toolBarRight.Controls.Add(this._toolBarContainerMainMenu);
			resources.ApplyResources(this.toolBarRight, "toolBarRight");
			this.toolBarRight.Guid = new System.Guid("8b0db74c-f6b8-43ad-88f8-901ec25aeb6f");
			this.toolBarRight.Manager = this._sandBarManager;
			this.toolBarRight.Name = "toolBarRight";
			this._graphicsToolBar.DockLine = 1;
			this._graphicsToolBar.Guid = new System.Guid("3134521b-73d0-46ca-9d5a-6a7ee4ba8d93");
			resources.ApplyResources(this._graphicsToolBar, "_graphicsToolBar");
			this._graphicsToolBar.Name = "_graphicsToolBar";
			this._graphicsToolBar.SurfaceMeshVisible = false;
			this._topToolBar.AddRemoveButtonsVisible = false;
			this._topToolBar.Closable = false;
			this._topToolBar.DockLine = 2;
			this._topToolBar.Guid = new System.Guid("5e8c82eb-5b30-4b7f-a0c9-b2feee1435d8");
			this._topToolBar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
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
			resources.ApplyResources(this._topToolBar, "_topToolBar");
			this._topToolBar.Name = "_topToolBar";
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
			this.dropDownMenuItem1.Activate += new System.EventHandler(this.dropDownMenuItem1_Activate);
			this.dropDownMenuItem1.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.dropDownMenuItem1_BeforePopup);
			resources.ApplyResources(this.dropDown1MenuItem1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓑᓘᓠᒪᓕᓕ"));
			this.dropDown1MenuItem1.Activate += new System.EventHandler(this.dropDown1MenuItem1_Activate);
			resources.ApplyResources(this.dropDown1MenuItem2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒱᓒᓍᓎᒪᓕᓕ"));
			this.dropDown1MenuItem2.Activate += new System.EventHandler(this.dropDown1MenuItem2_Activate);
			resources.ApplyResources(this.dropDown1MenuItem3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒬᓛᓎᓊᓝᓞᓛᓎᓜ"));
			this.dropDown1MenuItem3.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒭᓘᓘᓛᓜ"));
			this.dropDown1MenuItem4.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem5, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒮᓗᓌᓘᓞᓗᓝᓎᓛᓜ"));
			this.dropDown1MenuItem5.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒲᓝᓎᓖᓜ"));
			this.dropDown1MenuItem6.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒹᓕᓊᓌᓎᓊᓋᓕᓎᓜ"));
			this.dropDown1MenuItem7.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓘᓞᓗᓍᓜ"));
			this.dropDown1MenuItem8.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem9, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓝᓊᓝᓒᓌᒬᓊᓖᓎᓛᓊᓜ"));
			this.dropDown1MenuItem9.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem10, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒼᓝᓘᓛᓎᓜ"));
			this.dropDown1MenuItem10.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem11, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒽᓛᓒᓐᓐᓎᓛᓜ"));
			this.dropDown1MenuItem11.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem12, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᓀᓊᓢᓙᓘᓒᓗᓝᓜ"));
			this.dropDown1MenuItem12.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem13, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒽᓛᓎᓎᓜ"));
			this.dropDown1MenuItem13.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem14, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒮᓗᓟᓒᓛᓘᓗᓖᓎᓗᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.dropDown1MenuItem14.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem15, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒵᓒᓐᓑᓝᓜ"));
			this.dropDown1MenuItem15.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem16, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒹᓕᓊᓌᓎᓍᒮᓏᓏᓎᓌᓝᓜ"));
			this.dropDown1MenuItem16.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem17, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒹᓕᓊᓌᓎᓍᒮᓏᓏᓎᓌᓝᒱᓎᓕᓙᓎᓛᓜ"));
			this.dropDown1MenuItem17.Activate += new System.EventHandler(this.dropDown1MenuItem_Activate);
			resources.ApplyResources(this.dropDown1MenuItem18, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒱᓘᓘᓔᒹᓘᓒᓗᓝᓜ"));
			this.dropDown1MenuItem18.Activate += new System.EventHandler(this.dropDown1MenuItem18_Activate);
			this.dropDown1MenuItem19.Checked = true;
			resources.ApplyResources(this.dropDown1MenuItem19, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓝᓎᓛᒵᓒᓐᓑᓝᒼᓙᓑᓎᓛᓎᓜ"));
			this.dropDown1MenuItem19.Activate += new System.EventHandler(this.dropDown1MenuItem19_Activate);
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
			this.dropDownMenuItem2.Activate += new System.EventHandler(this.dropDownMenuItem2_Activate);
			this.dropDownMenuItem2.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.dropDownMenuItem2_BeforePopup);
			resources.ApplyResources(this.dropDown2MenuItem1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒪᓕᓕ"));
			this.dropDown2MenuItem1.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			resources.ApplyResources(this.dropDown2MenuItem2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒷᓘᓗᓎ"));
			this.dropDown2MenuItem2.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem3.BeginGroup = true;
			this.dropDown2MenuItem3.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒬᓛᓎᓊᓝᓞᓛᓎᓜ"));
			this.dropDown2MenuItem3.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem4.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒭᓘᓘᓛᓜ"));
			this.dropDown2MenuItem4.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem5.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem5, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒮᓗᓌᓘᓞᓗᓝᓎᓛᓜ"));
			this.dropDown2MenuItem5.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem6.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒲᓝᓎᓖᓜ"));
			this.dropDown2MenuItem6.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem7.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒹᓕᓊᓌᓎᓊᓋᓕᓎᓜ"));
			this.dropDown2MenuItem7.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem8.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒼᓘᓞᓗᓍᓜ"));
			this.dropDown2MenuItem8.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem9.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem9, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒼᓝᓊᓝᓒᓌᒬᓊᓖᓎᓛᓊᓜ"));
			this.dropDown2MenuItem9.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem10.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem10, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒼᓝᓘᓛᓎᓜ"));
			this.dropDown2MenuItem10.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem11.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem11, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒽᓛᓒᓐᓐᓎᓛᓜ"));
			this.dropDown2MenuItem11.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem12.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem12, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᓀᓊᓢᓙᓘᓒᓗᓝᓜ"));
			this.dropDown2MenuItem12.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem13.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem13, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒽᓛᓎᓎᓜ"));
			this.dropDown2MenuItem13.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem14.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem14, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒹᓕᓊᓌᓎᓍᒮᓏᓏᓎᓌᓝᓜ"));
			this.dropDown2MenuItem14.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem15.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem15, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒮᓗᓟᓒᓛᓘᓗᓖᓎᓗᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.dropDown2MenuItem15.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.dropDown2MenuItem16.Checked = true;
			resources.ApplyResources(this.dropDown2MenuItem16, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒼᓎᓕᓎᓌᓝᓒᓘᓗᒵᓒᓐᓑᓝᓜ"));
			this.dropDown2MenuItem16.Activate += new System.EventHandler(this.dropDown2MenuItem_Activate);
			this.buttonItem1.BeginGroup = true;
			resources.ApplyResources(this.buttonItem1, "buttonItem1");
			this.buttonItem1.Activate += new System.EventHandler(this.miQuit_OnActivated);
			this.selectToolbarItem.BeginGroup = true;
			this.selectToolbarItem.Checked = true;
			resources.ApplyResources(this.selectToolbarItem, "selectToolbarItem");
			this.selectToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			resources.ApplyResources(this.terrainPaintToolbarItem, "terrainPaintToolbarItem");
			this.terrainPaintToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			resources.ApplyResources(this.placeableBrowserToolbarItem, "placeableBrowserToolbarItem");
			this.placeableBrowserToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			resources.ApplyResources(this.creatureBrowserToolbarItem, "creatureBrowserToolbarItem");
			this.creatureBrowserToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			resources.ApplyResources(this.tileBrowserToolbarItem, "tileBrowserToolbarItem");
			this.tileBrowserToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			this.soundBrowserToolbarItem.BeginGroup = true;
			this.soundBrowserToolbarItem.Image = ((System.Drawing.Image)(resources.GetObject(Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒶᓘᓞᓜᓎᒶᓘᓍᓎᒼᓎᓝᒼᓝᓊᓛᓝᒵᓘᓌᓊᓝᓒᓘᓗᒗᒲᓖᓊᓐᓎ"))));
			resources.ApplyResources(this.soundBrowserToolbarItem, "soundBrowserToolbarItem");
			this.soundBrowserToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			resources.ApplyResources(this.triggerBrowserToolbarItem, "triggerBrowserToolbarItem");
			this.triggerBrowserToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			resources.ApplyResources(this.storeBrowserToolbarItem, "storeBrowserToolbarItem");
			this.storeBrowserToolbarItem.Activate += new System.EventHandler(this.selectModeToolbarItem_Activate);
			this.doorBrowserToolbarItem.BeginGroup = true;
			resources.ApplyResources(this.doorBrowserToolbarItem, "doorBrowserToolbarItem");
			this.doorBrowserToolbarItem.Activate += new System.EventHandler(this.doorBrowserToolbarItem_Activate);
			((TD.SandBar.ToolBar)(this._toolBarContainerMainMenu)).Guid = new System.Guid("f4af1b95-6a9b-4e82-80e4-0084ac6b4198");
			((TD.SandBar.ToolBar)(this._toolBarContainerMainMenu)).Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.fileMenu,
            this.editMenu,
            this.viewMenu,
            this.windowsMenu,
            this.helpMenuItem});
			resources.ApplyResources(this._toolBarContainerMainMenu, "_toolBarContainerMainMenu");
			this._toolBarContainerMainMenu.Name = "_toolBarContainerMainMenu";
			this._toolBarContainerMainMenu.OwnerForm = this;
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.fileMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.newMenu,
            this.openMenu,
            this.closeMenu,
            this.saveMenu,
            this.saveasMenu,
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
            this.fileMenuItem18});
			resources.ApplyResources(this.fileMenu, "fileMenu");
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.newMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.newmoduleMenu,
            this.newareaMenu,
            this.newcharacterMenu,
            this.newcreatureMenu});
			resources.ApplyResources(this.newMenu, "newMenu");
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.fileSubMenu1)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.fileSubMenu1Item1,
            this.fileSubMenu1Item2,
            this.fileSubMenu1Item3});
			resources.ApplyResources(this.fileSubMenu1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓑᓊᓛᓎᓍᒬᓘᓗᓝᓎᓗᓝ"));
			resources.ApplyResources(this.newmoduleMenu, "newmoduleMenu");
			this.newmoduleMenu.Activate += new System.EventHandler(this.newmoduleMenu_Activate);
			this.newareaMenu.BeginGroup = true;
			resources.ApplyResources(this.newareaMenu, "newareaMenu");
			this.newareaMenu.Activate += new System.EventHandler(this.newareaMenu_Activate);
			resources.ApplyResources(this.newcharacterMenu, "newcharacterMenu");
			this.newcharacterMenu.Activate += new System.EventHandler(this.newcharacterMenu_Activate);
			resources.ApplyResources(this.newcreatureMenu, "newcreatureMenu");
			this.newcreatureMenu.Activate += new System.EventHandler(this.newcreatureMenu_Activate);
			resources.ApplyResources(this.openMenu, "openMenu");
			this.openMenu.Activate += new System.EventHandler(this.openMenu_Activate);
			resources.ApplyResources(this.closeMenu, "closeMenu");
			this.closeMenu.Activate += new System.EventHandler(this.closeMenuItem_Click);
			resources.ApplyResources(this.saveMenu, "saveMenu");
			this.saveMenu.Activate += new System.EventHandler(this.saveMenuItem_Click);
			resources.ApplyResources(this.saveasMenu, "saveasMenu");
			this.saveasMenu.Activate += new System.EventHandler(this.saveasMenuItem_Click);
			resources.ApplyResources(this.fileMenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓊᓟᓎᒭᓒᓛᓎᓌᓝᓘᓛᓢ"));
			this.fileMenuItem6.Activate += new System.EventHandler(this.fileMenuItem6_Activate);
			this.fileMenuItem7.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒫᓊᓔᓎ"));
			this.fileMenuItem7.Activate += new System.EventHandler(this.fileMenuItem7_Activate);
			resources.ApplyResources(this.fileMenuItem8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒲᓝᓎᓖᒫᓊᓔᓎᒪᓕᓕ"));
			this.fileMenuItem8.Activate += new System.EventHandler(this.fileMenuItem8_Activate);
			resources.ApplyResources(this.fileSubMenu1Item1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓝᓊᓐᓎᒼᓑᓊᓛᓎᓍᒬᓘᓗᓝᓎᓗᓝ"));
			this.fileSubMenu1Item1.Activate += new System.EventHandler(this.fileSubMenu1Item1_Activate);
			resources.ApplyResources(this.fileSubMenu1Item2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒶᓊᓗᓊᓐᓎᒭᓘᓠᓗᓕᓘᓊᓍᒼᓎᓛᓟᓎᓛᓜ"));
			this.fileSubMenu1Item2.Activate += new System.EventHandler(this.fileSubMenu1Item2_Activate);
			resources.ApplyResources(this.fileSubMenu1Item3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒼᓝᓊᓐᓎᒼᓎᓛᓟᓎᓛᒬᓘᓗᓝᓎᓗᓝ"));
			this.fileSubMenu1Item3.Activate += new System.EventHandler(this.fileSubMenu1Item3_Activate);
			resources.ApplyResources(this.fileMenuItem10, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒲᓝᓎᓖᒶᓊᓔᓎᒬᓕᓒᓎᓗᓝᒶᓘᓍ"));
			this.fileMenuItem10.Activate += new System.EventHandler(this.fileMenuItem10_Activate);
			this.fileMenuItem11.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem11, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒫᓞᓝᓝᓘᓗᒸᓙᓎᓗᒬᓘᓗᓟᓘᒼᓌᓛᓒᓙᓝ"));
			this.fileMenuItem11.Activate += new System.EventHandler(this.fileMenuItem11_Activate);
			this.fileMenuItem12.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem12, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒲᓖᓙᓘᓛᓝ"));
			this.fileMenuItem12.Activate += new System.EventHandler(this.fileMenuItem12_Activate);
			resources.ApplyResources(this.fileMenuItem13, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒮᓡᓙᓘᓛᓝ"));
			this.fileMenuItem13.Activate += new System.EventHandler(this.fileMenuItem13_Activate);
			this.fileMenuItem14.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem14, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒻᓞᓗᒶᓘᓍᓞᓕᓎ"));
			this.fileMenuItem14.Activate += new System.EventHandler(this.fileMenuItem14_Activate);
			resources.ApplyResources(this.fileMenuItem15, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒿᓎᓛᓒᓏᓢᒶᓘᓍᓞᓕᓎ"));
			this.fileMenuItem15.Activate += new System.EventHandler(this.fileMenuItem15_Activate);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.resourcesMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.reloadResourcesMenu,
            this.resourceViewerMenu});
			resources.ApplyResources(this.resourcesMenu, "resourcesMenu");
			this.fileMenuItem17.BeginGroup = true;
			resources.ApplyResources(this.fileMenuItem17, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒬᓕᓘᓜᓎᒽᓊᓋ"));
			this.fileMenuItem17.Activate += new System.EventHandler(this.fileMenuItem17_Activate);
			resources.ApplyResources(this.fileMenuItem18, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒯᓒᓕᓎᒮᓡᓒᓝ"));
			this.fileMenuItem18.Activate += new System.EventHandler(this.fileMenuItem18_Activate);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.editMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
			resources.ApplyResources(this.editMenu, "editMenu");
			this.editMenu.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.editMenu_BeforePopup);
			resources.ApplyResources(this.undoToolStripMenuItem, "undoToolStripMenuItem");
			this.undoToolStripMenuItem.Activate += new System.EventHandler(this.undoToolStripMenuItem_Activate);
			resources.ApplyResources(this.redoToolStripMenuItem, "redoToolStripMenuItem");
			this.redoToolStripMenuItem.Activate += new System.EventHandler(this.redoToolStripMenuItem_Activate);
			this.cutToolStripMenuItem.BeginGroup = true;
			resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
			this.cutToolStripMenuItem.Activate += new System.EventHandler(this.cutToolStripMenuItem_Activate);
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Activate += new System.EventHandler(this.copyToolStripMenuItem_Activate);
			resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
			this.pasteToolStripMenuItem.Activate += new System.EventHandler(this.pasteToolStripMenuItem_Activate);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.viewMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.filterConsoleMenu,
            this.viewSubMenu1,
            this.viewMenuItem3,
            this.viewMenuItem4,
            this.viewSubMenu2,
            this.viewMenuItem6});
			resources.ApplyResources(this.viewMenu, "viewMenu");
			resources.ApplyResources(this.filterConsoleMenu, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓞᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ"));
			this.filterConsoleMenu.Activate += new System.EventHandler(this.filterConsoleMenu_Activate);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.viewSubMenu1)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.viewSubMenu1Item1,
            this.viewSubMenu1Item2});
			resources.ApplyResources(this.viewSubMenu1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒳᓘᓞᓛᓗᓊᓕ"));
			this.viewSubMenu1.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.viewSubMenu1_BeforePopup);
			resources.ApplyResources(this.viewSubMenu1Item1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒳᓘᓞᓛᓗᓊᓕᒶᓘᓍᓞᓕᓎ"));
			this.viewSubMenu1Item1.Activate += new System.EventHandler(this.viewSubMenu1Item1_Activate);
			resources.ApplyResources(this.viewSubMenu1Item2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒳᓘᓞᓛᓗᓊᓕᒬᓊᓖᓙᓊᓒᓐᓗ"));
			this.viewSubMenu1Item2.Activate += new System.EventHandler(this.viewSubMenu1Item2_Activate);
			resources.ApplyResources(this.viewMenuItem3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒯᓊᓌᓝᓒᓘᓗᓜ"));
			this.viewMenuItem3.Activate += new System.EventHandler(this.viewMenuItem3_Activate);
			resources.ApplyResources(this.viewMenuItem4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒽᓠᓘᒭᒪ"));
			this.viewMenuItem4.Activate += new System.EventHandler(this.viewMenuItem4_Activate);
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
			this.viewSubMenu2.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.viewSubMenu2_BeforePopup);
			resources.ApplyResources(this.viewSubMenu2Item1, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒼᓎᓕᓎᓌᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.viewSubMenu2Item1.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			resources.ApplyResources(this.viewSubMenu2Item2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒹᓊᓒᓗᓝᒸᓋᓓᓎᓌᓝᓜ"));
			this.viewSubMenu2Item2.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			resources.ApplyResources(this.viewSubMenu2Item3, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒼᓎᓕᓎᓌᓝᒽᓎᓛᓛᓊᓒᓗ"));
			this.viewSubMenu2Item3.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			resources.ApplyResources(this.viewSubMenu2Item4, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒹᓊᓒᓗᓝᒽᓎᓛᓛᓊᓒᓗ"));
			this.viewSubMenu2Item4.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			resources.ApplyResources(this.viewSubMenu2Item5, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒽᓒᓕᓎᓜ"));
			this.viewSubMenu2Item5.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			resources.ApplyResources(this.viewSubMenu2Item6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒼᓎᓝᒼᓝᓊᓛᓝᒵᓘᓌᓊᓝᓒᓘᓗ"));
			this.viewSubMenu2Item6.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			resources.ApplyResources(this.viewSubMenu2Item7, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒹᓊᓒᓗᓝᒼᓙᓊᓠᓗᒹᓘᓒᓗᓝ"));
			this.viewSubMenu2Item7.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			resources.ApplyResources(this.viewSubMenu2Item8, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒶᓘᓍᓎᒬᓛᓎᓊᓝᓎᒽᓛᓊᓗᓜᓒᓝᓒᓘᓗ"));
			this.viewSubMenu2Item8.Activate += new System.EventHandler(this.viewSubMenu2Item_Activate);
			this.viewMenuItem6.BeginGroup = true;
			resources.ApplyResources(this.viewMenuItem6, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒿᓒᓎᓠᒸᓙᓝᓒᓘᓗᓜ"));
			this.viewMenuItem6.Activate += new System.EventHandler(this.viewMenuItem6_Activate);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.windowsMenu)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.miWindowList});
			resources.ApplyResources(this.windowsMenu, "windowsMenu");
			resources.ApplyResources(this.miWindowList, "miWindowList");
			this.miWindowList.Activate += new System.EventHandler(this.windowList_Activate);
			((TD.SandBar.ToolbarItemBaseCollection)(((TD.SandBar.MenuItemBase)(this.helpMenuItem)).Items)).AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.helpMenu,
            this.helpMenuItem2});
			resources.ApplyResources(this.helpMenuItem, "helpMenuItem");
			resources.ApplyResources(this.helpMenu, "helpMenu");
			this.helpMenu.Activate += new System.EventHandler(this.helpToolbarItem_Activate);
			this.helpMenuItem2.BeginGroup = true;
			resources.ApplyResources(this.helpMenuItem2, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒱᓎᓕᓙᒪᓋᓘᓞᓝ"));
			this.helpMenuItem2.Activate += new System.EventHandler(this.helpMenuItem2_Activate);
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
			this._guiDocker.AllowDrop = true;
			this._guiDocker.AtLeastOneLeaf = true;
			resources.ApplyResources(this._guiDocker, "_guiDocker");
			this._guiDocker.Name = "_guiDocker";
			this._guiDocker.ProminentLeaf = null;
			this._guiDocker.ResizeBarColor = System.Drawing.SystemColors.Control;
			this._guiDocker.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
			resources.ApplyResources(this._statusBar, "_statusBar");
			this._statusBar.Name = "_statusBar";
			this._statusBar.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
			resources.ApplyResources(this._statusPanelStandard, "_statusPanelStandard");
			this._statusPanelStandard.Name = "_statusPanelStandard";
			resources.ApplyResources(this.toolStripStatusLabelMousePosition, "toolStripStatusLabelMousePosition");
			this.toolStripStatusLabelMousePosition.Name = "toolStripStatusLabelMousePosition";
			resources.ApplyResources(this.toolStripStatusLabelPerformance, "toolStripStatusLabelPerformance");
			this.toolStripStatusLabelPerformance.Name = "toolStripStatusLabelPerformance";
			resources.ApplyResources(this.reloadResourcesMenu, "reloadResourcesMenu");
			this.reloadResourcesMenu.Activate += new System.EventHandler(this.reloadResourcesMenu_Activate);
			resources.ApplyResources(this.resourceViewerMenu, "resourceViewerMenu");
			this.resourceViewerMenu.Activate += new System.EventHandler(this.resourceViewerMenu_Activate);
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this._guiDocker);
			this.Controls.Add(this._statusBar);
			this.Controls.Add(this.toolBarTop);
			this.Controls.Add(this.toolBarBottom);
			this.Controls.Add(this.toolBarLeft);
			this.Controls.Add(this.toolBarRight);
			this.Name = "NWN2ToolsetMainForm";
			this.Closed += new System.EventHandler(this.NWN2ToolsetMainForm_OnClosed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnWindowClosing);
			((System.Windows.Forms.Control)(this.toolBarRight)).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._guiDocker)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

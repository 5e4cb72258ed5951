/*
 * A dialog for editing a store's inventory, which is split into five category lists: armor,
 * miscellaneous, potion, ring and weapon. On load it fills a palette tree with the item blueprints
 * from the global blueprint manager. It then places the five category panels as tabs in one tab
 * group and the palette in a second group. Setting EditedObject takes the five collections from a
 * store blueprint or store instance and passes each one to its collection panel. Adding from the
 * palette appends entries to whichever category panel was entered last. Deleting asks for
 * confirmation first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;

using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;

using OEIShared.UI;
using OEIShared.Utils;

using NWN2Toolset;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;


namespace NWN2Toolset.NWN2.UI
{
	public class NWN2StoreInventoryEditor : Form
	{
		private System.Windows.Forms.Button m_Copy;
		private System.Windows.Forms.Button m_Close;
		private System.Windows.Forms.Button m_AddToInventory;
		private NWN2PaletteTreeView m_Palette;

		private System.Windows.Forms.PropertyGrid m_PropertyGrid;
		private Crownwood.DotNetMagic.Controls.TabbedGroups m_TabbedGroups;

		private Panel m_PalettePanel;
		private Panel m_CopyPanel;

		private Panel m_WeaponPanel;
		private Panel m_ArmorPanel;
		private NWN2StoreItemCollectionPanel m_ArmorCollectionPanel;
		private Panel m_MiscellaneousPanel;
		private Panel m_PotionPanel;
		private Panel m_RingPanel;
		private NWN2StoreItemCollectionPanel m_WeaponCollectionPanel;
		private NWN2StoreItemCollectionPanel m_MiscellaneousCollectionPanel;
		private NWN2StoreItemCollectionPanel m_PotionCollectionPanel;
		private NWN2StoreItemCollectionPanel m_RingCollectionPanel;
		private Button m_DeleteWeaponButton;
		private Button m_DeleteMiscellaneousButton;
		private Button m_DeletePotionButton;
		private Button m_DeleteRingButton;
		private Button m_DeleteArmorButton;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The store being edited, either a blueprint or an instance. Its kind decides which
		/// item-info type OnAddToInventoryClick creates and which collection type it casts to.
		/// </summary>
		private INWN2Template m_StoreObject;
		private OEICollectionWithEvents m_ArmorItems;
		private OEICollectionWithEvents m_MiscellaneousItems;
		private OEICollectionWithEvents m_PotionItems;
		private OEICollectionWithEvents m_RingItems;
		private OEICollectionWithEvents m_WeaponItems;
		private bool					m_bFirstLoad = false;

		private Crownwood.DotNetMagic.Controls.TabPage m_ArmorPage;
		private Crownwood.DotNetMagic.Controls.TabPage m_CopyPage;
		private Crownwood.DotNetMagic.Controls.TabPage m_MiscellaneousPage;
		private Crownwood.DotNetMagic.Controls.TabPage m_PotionPage;
		private Crownwood.DotNetMagic.Controls.TabPage m_PalettePage;
		private Crownwood.DotNetMagic.Controls.TabPage m_RingPage;
		private Crownwood.DotNetMagic.Controls.TabPage m_WeaponPage;
		/// <summary>
		/// Holds only the palette page. m_LastLeaf holds the five category pages.
		/// </summary>
		private TabGroupLeaf m_TabLeaf;
		private TabGroupLeaf m_LastLeaf;
		/// <summary>
		/// The target for palette adds and for the Delete button. It is set to the armor panel on
		/// load and replaced by OnPanelGotFocus whenever a category panel is entered.
		/// </summary>
		private NWN2StoreItemCollectionPanel m_SelectedCollectionPanel;
		/// <summary>
		/// The Delete button of the most recently entered category panel. It stays null until a
		/// panel is entered, which is why OnCollectionSelectionChanged checks it before use.
		/// </summary>
		private Button m_DeleteButton;
		public NWN2StoreInventoryEditor()
		{
			InitializeComponent();
			// This handler and the TreeDoubleClick handler wired in InitializeComponent both end
			// in OnAddToInventoryClick.
			m_Palette.DoubleClick += new EventHandler(PaletteView_OnDoubleClick);

			// The window bounds saved here are read back in the Load handler under the same key.
			this.FormClosing += new FormClosingEventHandler(NWN2StoreInventoryEditor_FormClosing);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// The category panels are added straight to the form here and are only moved into tab
		/// pages later by PrepareDialog. Every collection panel gets the same three handlers, and
		/// every category panel's Enter event goes to OnPanelGotFocus.
		/// </summary>
		private void InitializeComponent()
		{

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2StoreInventoryEditor));
			this.m_Copy = new System.Windows.Forms.Button();
			this.m_Close = new System.Windows.Forms.Button();
			this.m_AddToInventory = new System.Windows.Forms.Button();
			this.m_DeleteArmorButton = new System.Windows.Forms.Button();
			this.m_PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_TabbedGroups = new Crownwood.DotNetMagic.Controls.TabbedGroups();
			this.m_ArmorPanel = new System.Windows.Forms.Panel();
			this.m_PalettePanel = new System.Windows.Forms.Panel();
			this.m_CopyPanel = new System.Windows.Forms.Panel();
			this.m_MiscellaneousPanel = new System.Windows.Forms.Panel();
			this.m_DeleteMiscellaneousButton = new System.Windows.Forms.Button();
			this.m_PotionPanel = new System.Windows.Forms.Panel();
			this.m_DeletePotionButton = new System.Windows.Forms.Button();
			this.m_RingPanel = new System.Windows.Forms.Panel();
			this.m_DeleteRingButton = new System.Windows.Forms.Button();
			this.m_WeaponPanel = new System.Windows.Forms.Panel();
			this.m_DeleteWeaponButton = new System.Windows.Forms.Button();
			this.m_RingCollectionPanel = new NWN2Toolset.NWN2.UI.NWN2StoreItemCollectionPanel();
			this.m_WeaponCollectionPanel = new NWN2Toolset.NWN2.UI.NWN2StoreItemCollectionPanel();
			this.m_PotionCollectionPanel = new NWN2Toolset.NWN2.UI.NWN2StoreItemCollectionPanel();
			this.m_MiscellaneousCollectionPanel = new NWN2Toolset.NWN2.UI.NWN2StoreItemCollectionPanel();
			this.m_ArmorCollectionPanel = new NWN2Toolset.NWN2.UI.NWN2StoreItemCollectionPanel();
			this.m_Palette = new NWN2Toolset.NWN2.Views.NWN2PaletteTreeView();
			((System.ComponentModel.ISupportInitialize)(this.m_TabbedGroups)).BeginInit();
			this.m_ArmorPanel.SuspendLayout();
			this.m_PalettePanel.SuspendLayout();
			this.m_CopyPanel.SuspendLayout();
			this.m_MiscellaneousPanel.SuspendLayout();
			this.m_PotionPanel.SuspendLayout();
			this.m_RingPanel.SuspendLayout();
			this.m_WeaponPanel.SuspendLayout();
			this.SuspendLayout();

			resources.ApplyResources(this.m_Copy, "m_Copy");
			this.m_Copy.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_Copy.Name = "m_Copy";

			resources.ApplyResources(this.m_Close, "m_Close");
			this.m_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Close.Name = "m_Close";

			resources.ApplyResources(this.m_AddToInventory, "m_AddToInventory");
			this.m_AddToInventory.Name = "m_AddToInventory";
			this.m_AddToInventory.Click += new System.EventHandler(this.OnAddToInventoryClick);

			resources.ApplyResources(this.m_DeleteArmorButton, "m_DeleteArmorButton");
			this.m_DeleteArmorButton.Name = "m_DeleteArmorButton";
			this.m_DeleteArmorButton.Click += new System.EventHandler(this.OnDeleteButtonClick);

			this.m_PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			resources.ApplyResources(this.m_PropertyGrid, "m_PropertyGrid");
			this.m_PropertyGrid.Name = "m_PropertyGrid";

			this.m_TabbedGroups.AllowDrop = true;
			this.m_TabbedGroups.AtLeastOneLeaf = true;
			this.m_TabbedGroups.CloseShortcut = System.Windows.Forms.Keys.None;
			resources.ApplyResources(this.m_TabbedGroups, "m_TabbedGroups");
			this.m_TabbedGroups.IDE2005StyleNormal = Crownwood.DotNetMagic.Controls.IDE2005Style.VS2005Document;
			this.m_TabbedGroups.Name = "m_TabbedGroups";
			this.m_TabbedGroups.ProminentLeaf = null;
			this.m_TabbedGroups.ProminentOnly = true;
			this.m_TabbedGroups.ResizeBarColor = System.Drawing.SystemColors.Control;
			this.m_TabbedGroups.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
			this.m_TabbedGroups.PageCloseRequest += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageCloseRequestHandler(this.m_TabbedGroups_OnCloseRequest);

			this.m_ArmorPanel.Controls.Add(this.m_ArmorCollectionPanel);
			this.m_ArmorPanel.Controls.Add(this.m_DeleteArmorButton);
			resources.ApplyResources(this.m_ArmorPanel, "m_ArmorPanel");
			this.m_ArmorPanel.Name = "m_ArmorPanel";
			this.m_ArmorPanel.Enter += new System.EventHandler(this.OnPanelGotFocus);

			this.m_PalettePanel.Controls.Add(this.m_Palette);
			this.m_PalettePanel.Controls.Add(this.m_AddToInventory);
			resources.ApplyResources(this.m_PalettePanel, "m_PalettePanel");
			this.m_PalettePanel.Name = "m_PalettePanel";

			this.m_CopyPanel.Controls.Add(this.m_Copy);
			this.m_CopyPanel.Controls.Add(this.m_Close);
			resources.ApplyResources(this.m_CopyPanel, "m_CopyPanel");
			this.m_CopyPanel.Name = "m_CopyPanel";

			this.m_MiscellaneousPanel.Controls.Add(this.m_MiscellaneousCollectionPanel);
			this.m_MiscellaneousPanel.Controls.Add(this.m_DeleteMiscellaneousButton);
			resources.ApplyResources(this.m_MiscellaneousPanel, "m_MiscellaneousPanel");
			this.m_MiscellaneousPanel.Name = "m_MiscellaneousPanel";
			this.m_MiscellaneousPanel.Enter += new System.EventHandler(this.OnPanelGotFocus);

			resources.ApplyResources(this.m_DeleteMiscellaneousButton, "m_DeleteMiscellaneousButton");
			this.m_DeleteMiscellaneousButton.Name = "m_DeleteMiscellaneousButton";
			this.m_DeleteMiscellaneousButton.Click += new System.EventHandler(this.OnDeleteButtonClick);

			this.m_PotionPanel.Controls.Add(this.m_PotionCollectionPanel);
			this.m_PotionPanel.Controls.Add(this.m_DeletePotionButton);
			resources.ApplyResources(this.m_PotionPanel, "m_PotionPanel");
			this.m_PotionPanel.Name = "m_PotionPanel";
			this.m_PotionPanel.Enter += new System.EventHandler(this.OnPanelGotFocus);

			resources.ApplyResources(this.m_DeletePotionButton, "m_DeletePotionButton");
			this.m_DeletePotionButton.Name = "m_DeletePotionButton";
			this.m_DeletePotionButton.Click += new System.EventHandler(this.OnDeleteButtonClick);

			this.m_RingPanel.Controls.Add(this.m_RingCollectionPanel);
			this.m_RingPanel.Controls.Add(this.m_DeleteRingButton);
			resources.ApplyResources(this.m_RingPanel, "m_RingPanel");
			this.m_RingPanel.Name = "m_RingPanel";
			this.m_RingPanel.Enter += new System.EventHandler(this.OnPanelGotFocus);

			resources.ApplyResources(this.m_DeleteRingButton, "m_DeleteRingButton");
			this.m_DeleteRingButton.Name = "m_DeleteRingButton";
			this.m_DeleteRingButton.Click += new System.EventHandler(this.OnDeleteButtonClick);

			this.m_WeaponPanel.Controls.Add(this.m_WeaponCollectionPanel);
			this.m_WeaponPanel.Controls.Add(this.m_DeleteWeaponButton);
			resources.ApplyResources(this.m_WeaponPanel, "m_WeaponPanel");
			this.m_WeaponPanel.Name = "m_WeaponPanel";
			this.m_WeaponPanel.Enter += new System.EventHandler(this.OnPanelGotFocus);

			resources.ApplyResources(this.m_DeleteWeaponButton, "m_DeleteWeaponButton");
			this.m_DeleteWeaponButton.Name = "m_DeleteWeaponButton";
			this.m_DeleteWeaponButton.Click += new System.EventHandler(this.OnDeleteButtonClick);

			resources.ApplyResources(this.m_RingCollectionPanel, "m_RingCollectionPanel");
			this.m_RingCollectionPanel.Items = null;
			this.m_RingCollectionPanel.Name = "m_RingCollectionPanel";
			this.m_RingCollectionPanel.SelectionChanged += new System.EventHandler(this.OnCollectionSelectionChanged);
			this.m_RingCollectionPanel.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCollectionTreeKeyDown);
			this.m_RingCollectionPanel.NodeActivated += new EventHandler(OnCollectionNodeActivated);

			resources.ApplyResources(this.m_WeaponCollectionPanel, "m_WeaponCollectionPanel");
			this.m_WeaponCollectionPanel.Items = null;
			this.m_WeaponCollectionPanel.Name = "m_WeaponCollectionPanel";
			this.m_WeaponCollectionPanel.SelectionChanged += new System.EventHandler(this.OnCollectionSelectionChanged);
			this.m_WeaponCollectionPanel.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCollectionTreeKeyDown);
			this.m_WeaponCollectionPanel.NodeActivated += new EventHandler(OnCollectionNodeActivated);

			resources.ApplyResources(this.m_PotionCollectionPanel, "m_PotionCollectionPanel");
			this.m_PotionCollectionPanel.Items = null;
			this.m_PotionCollectionPanel.Name = "m_PotionCollectionPanel";
			this.m_PotionCollectionPanel.SelectionChanged += new System.EventHandler(this.OnCollectionSelectionChanged);
			this.m_PotionCollectionPanel.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCollectionTreeKeyDown);
			this.m_PotionCollectionPanel.NodeActivated += new EventHandler(OnCollectionNodeActivated);

			resources.ApplyResources(this.m_MiscellaneousCollectionPanel, "m_MiscellaneousCollectionPanel");
			this.m_MiscellaneousCollectionPanel.Items = null;
			this.m_MiscellaneousCollectionPanel.Name = "m_MiscellaneousCollectionPanel";
			this.m_MiscellaneousCollectionPanel.SelectionChanged += new System.EventHandler(this.OnCollectionSelectionChanged);
			this.m_MiscellaneousCollectionPanel.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCollectionTreeKeyDown);
			this.m_MiscellaneousCollectionPanel.NodeActivated += new EventHandler(OnCollectionNodeActivated);

			resources.ApplyResources(this.m_ArmorCollectionPanel, "m_ArmorCollectionPanel");
			this.m_ArmorCollectionPanel.Items = null;
			this.m_ArmorCollectionPanel.Name = "m_ArmorCollectionPanel";
			this.m_ArmorCollectionPanel.SelectionChanged += new System.EventHandler(this.OnCollectionSelectionChanged);
			this.m_ArmorCollectionPanel.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCollectionTreeKeyDown);
			this.m_ArmorCollectionPanel.NodeActivated += new EventHandler(OnCollectionNodeActivated);
			
			resources.ApplyResources(this.m_Palette, "m_Palette");
			this.m_Palette.MultiSelect = true;
			this.m_Palette.Name = "m_Palette";
			this.m_Palette.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.OnSelectedIndexChanged);
			this.m_Palette.TreeDoubleClick += new EventHandler(this.OnPaletteDoubleClick);

			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.m_RingPanel);
			this.Controls.Add(this.m_WeaponPanel);
			this.Controls.Add(this.m_PotionPanel);
			this.Controls.Add(this.m_MiscellaneousPanel);
			this.Controls.Add(this.m_ArmorPanel);
			this.Controls.Add(this.m_TabbedGroups);
			this.Controls.Add(this.m_CopyPanel);
			this.Controls.Add(this.m_PalettePanel);
			this.Controls.Add(this.m_PropertyGrid);
			this.Name = "NWN2StoreInventoryEditor";
			this.Load += new EventHandler(NWN2StoreInventoryEditor_Load);

			((System.ComponentModel.ISupportInitialize)(this.m_TabbedGroups)).EndInit();
			this.m_ArmorPanel.ResumeLayout(false);
			this.m_PalettePanel.ResumeLayout(false);
			this.m_CopyPanel.ResumeLayout(false);
			this.m_MiscellaneousPanel.ResumeLayout(false);
			this.m_PotionPanel.ResumeLayout(false);
			this.m_RingPanel.ResumeLayout(false);
			this.m_WeaponPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Prepare the tab pages of the NWN2StoreInventoryEditor.
		/// </summary>
		private void PrepareDialog()
		{		
			// The first leaf of the root sequence receives the five category pages in this order:
			// armor, miscellaneous, potion, ring, weapon.
			m_LastLeaf = m_TabbedGroups.RootSequence[0] as TabGroupLeaf;			
			m_ArmorPage = new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(), "m_ArmorPage"), m_ArmorPanel);
			m_LastLeaf.TabPages.Add(m_ArmorPage);			
			m_MiscellaneousPage = new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(), "m_MiscellaneousPage"), m_MiscellaneousPanel);
			m_LastLeaf.TabPages.Add(m_MiscellaneousPage);
			m_PotionPage = new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(), "m_PotionPage"), m_PotionPanel);
			m_LastLeaf.TabPages.Add(m_PotionPage);
			m_RingPage = new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(), "m_RingPage"), m_RingPanel);
			m_LastLeaf.TabPages.Add(m_RingPage);
			m_WeaponPage = new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(), "m_WeaponPage"), m_WeaponPanel);
			m_LastLeaf.TabPages.Add(m_WeaponPage);
			// A separate leaf keeps the palette page in its own tab group, apart from the category
			// pages.
			m_TabLeaf = m_TabbedGroups.RootSequence.AddNewLeaf();
			m_PalettePage = new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(), "m_PalettePage"), m_PalettePanel);
			m_TabLeaf.TabPages.Add(m_PalettePage);
		}

		/// <summary>
		/// Initializes all the resources when the NWN2StoreInventoryEditor has loaded.
		/// </summary>
		private void NWN2StoreInventoryEditor_Load(object sender, EventArgs e)
		{
			// This flag is set before the design-mode check, so it is true even when the rest of
			// loading is skipped.
			m_bFirstLoad = true;

			// In the designer, stop before touching the blueprint manager, the tab layout or the
			// preferences.
			if (OEIShared.Utils.CommonUtils.DesignMode)
				return;			
			// The wait cursor lasts only while the palette is being filled and is released when
			// the using block ends.
			using(OEIShared.UI.OEIWaitCursor waitCursor = new OEIWaitCursor())
			{
				NWN2BlueprintCollection blueprints = NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item);
				foreach(INWN2Blueprint waveBlueprint in blueprints)
				{
					m_Palette.AddToPalette(waveBlueprint as INWN2Object);					
				}
				m_Palette.Tree.CollapseAll();
			}

			// Initialize the tab controls.
			PrepareDialog();

			// A default target lets palette adds work before the user has entered any category
			// panel.
			m_SelectedCollectionPanel = m_ArmorCollectionPanel;

			m_TabbedGroups.Dirty = true;

			// Window preferences are keyed by the form's ToString(), the same key FormClosing
			// writes.
			if (NWN2ToolsetPreferences.Instance.Windows.ContainsGenericWindowPref(this.ToString()))
			{
				Bounds = (Rectangle)NWN2ToolsetPreferences.Instance.Windows.GetGenericWindowPref(this.ToString());
			}

			// This runs after the saved bounds are applied, so the check sees the restored
			// position.
			NWN2ToolsetMainForm.EnsureControlIsOnScreen(this);
		}

		private void NWN2StoreInventoryEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			NWN2ToolsetPreferences.Instance.Windows.SetGenericWindowPref(this.ToString(), Bounds);
		}

		private void OnPaletteDoubleClick(object sender, EventArgs e)
		{
			OnAddToInventoryClick(sender, e);
		}

		private void OnSelectedIndexChanged(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
		{
			// Add is enabled only while at least one palette node is selected.
			m_AddToInventory.Enabled = m_Palette.Tree.SelectedNodes.Count > 0;
		}

		private void OnCollectionSelectionChanged(object sender, EventArgs e)
		{
			NWN2StoreItemCollectionPanel panel = sender as NWN2StoreItemCollectionPanel;
			ArrayList nodes = panel.SelectedObjects;
			if (m_DeleteButton != null)
			{
				// Only the Delete button of the last entered panel is updated, based on whether
				// anything is selected.
				m_DeleteButton.Enabled = nodes.Count > 0;
			}

			// The array matches the selection count, and entries that are not instance item infos
			// stay null. For example, three selected nodes with two instance infos give three
			// slots with one null.
			object[] selection = new object[nodes.Count];
			bool selectionExists = false;
			for (int i = 0; i < nodes.Count; ++i)
			{
				NWN2InstanceStoreItemInfo item = nodes[i] as NWN2InstanceStoreItemInfo;
				if (item != null)
				{
					selection[i] = item.Item;
					selectionExists = true;
				}
			}

			// The grid changes only if at least one instance item info was found. An empty
			// selection, or one holding only blueprint item infos, leaves the grid showing its
			// previous objects.
			if (selectionExists)
			{
				m_PropertyGrid.SelectedObjects = selection;
			}
		}

		private void OnCollectionNodeActivated(object sender, EventArgs e)
		{
			// Activating a node goes through the same confirmed delete as the Delete key.
			OnStoreCollectionDelete(sender as NWN2StoreItemCollectionPanel);
		}

		private void OnCollectionTreeKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				OnStoreCollectionDelete(sender as NWN2StoreItemCollectionPanel);
			}
		}

		private void OnAddToInventoryClick(object sender, EventArgs e)
		{
			// Nothing happens before Load has chosen a target panel.
			if (m_SelectedCollectionPanel == null)
				return;

			OEICollectionWithEvents items = m_SelectedCollectionPanel.Items;
			foreach (GTLTreeNode node in m_Palette.Tree.SelectedNodes)
			{
				// Selected nodes whose tag is not an item blueprint are skipped.
				NWN2ItemBlueprint blueprint = node.Tag as NWN2ItemBlueprint;
				if (blueprint != null)
				{
					// A blueprint store keeps a reference to the item blueprint's resource, while
					// an instance store gets a new item instance built from the blueprint. Both
					// entries start with Droppable and Pickpocketable set to false. Nothing checks
					// for duplicates, so each click appends another entry for each selected
					// blueprint.
					if (m_StoreObject is INWN2Blueprint)
					{
						NWN2BlueprintStoreItemInfo blueprintInfo = new NWN2BlueprintStoreItemInfo();
						blueprintInfo.Item = blueprint.Resource;
						blueprintInfo.Droppable = false;
						blueprintInfo.Pickpocketable = false;
						(items as NWN2BlueprintStoreItemCollection).Add(blueprintInfo);
					}
					else if (m_StoreObject is INWN2Instance)
					{
						NWN2InstanceStoreItemInfo instanceInfo = new NWN2InstanceStoreItemInfo();
						instanceInfo.Item = NWN2ItemInstance.CreateFromBlueprint(blueprint);
						instanceInfo.Droppable = false;
						instanceInfo.Pickpocketable = false;
						(items as NWN2InstanceStoreItemCollection).Add(instanceInfo);
					}
					else
                    {
						// This is reached when the store is neither a blueprint nor an instance,
						// which includes when EditedObject is null.
						throw new Exception("We should never get here.");
					}
				}	
			}
		}

		private void PaletteView_OnDoubleClick(object sender, System.EventArgs e)
		{
			OnAddToInventoryClick(sender, e);
		}

		private void OnDeleteButtonClick(object sender, EventArgs e)
		{
			// The button acts on the last entered panel, not on the button that raised the event.
			OnStoreCollectionDelete(m_SelectedCollectionPanel);
		}

		private void OnStoreCollectionDelete(NWN2StoreItemCollectionPanel panel)
		{
			ArrayList selection = panel.SelectedObjects;

			// An empty selection returns before any prompt is shown.
			if (selection.Count == 0)
				return;

			// Button2, No, is the default, so pressing Enter cancels. Only an explicit Yes removes
			// the items.
			DialogResult deleteInstance = MessageBox.Show(
				OEILocalization.RMManager.GetString(this.GetType(), "m_DeleteStoreInventoryItems"),
				OEILocalization.RMManager.GetString(this.GetType(), "m_DeleteItem"),
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button2);

			if (deleteInstance == DialogResult.No)
				return;

			panel.RemoveSelectedItems();
		}

		private void OnPanelGotFocus(object sender, EventArgs e)
		{
			// The target is cleared first, then taken from the entered panel's children. Each
			// category panel holds one collection panel and one button, so both fields end up
			// pointing at that panel's pair.
			m_SelectedCollectionPanel = null;

			foreach (Control control in (sender as Control).Controls)
			{
				if (control is NWN2StoreItemCollectionPanel)
				{
					m_SelectedCollectionPanel = (control as NWN2StoreItemCollectionPanel);
				} 
				else if (control is Button)
				{
					m_DeleteButton = (control as Button);
				}
			}
		}

		private void m_TabbedGroups_OnCloseRequest(TabbedGroups sender, TGCloseRequestEventArgs e)
		{
			// Every close request is cancelled, so no tab page can be closed.
			e.Cancel = true;
		}

		public INWN2Template EditedObject
		{
			get	{ return m_StoreObject; }
			set
			{
				m_StoreObject = value;
				// All five lists are cleared first, so a null or new store never leaves the
				// previous store's items showing.
				ArmorItems = null;
				MiscellaneousItems = null;
				PotionItems = null;
				RingItems = null;
				WeaponItems = null;

				if (m_StoreObject != null)
				{
					// Only NWN2StoreBlueprint and NWN2StoreInstance are accepted here.
					// OnAddToInventoryClick instead tests the broader INWN2Blueprint and
					// INWN2Instance interfaces.
					if (m_StoreObject is NWN2StoreBlueprint)
					{
						this.ArmorItems = (m_StoreObject as NWN2StoreBlueprint).ArmorItems;
						this.MiscellaneousItems = (m_StoreObject as NWN2StoreBlueprint).MiscellaneousItems;
						this.PotionItems = (m_StoreObject as NWN2StoreBlueprint).PotionItems;
						this.RingItems = (m_StoreObject as NWN2StoreBlueprint).RingItems;
						this.WeaponItems = (m_StoreObject as NWN2StoreBlueprint).WeaponItems;
					}
					else if (m_StoreObject is NWN2StoreInstance)
					{
						this.ArmorItems = (m_StoreObject as NWN2StoreInstance).ArmorItems;
						this.MiscellaneousItems = (m_StoreObject as NWN2StoreInstance).MiscellaneousItems;
						this.PotionItems = (m_StoreObject as NWN2StoreInstance).PotionItems;
						this.RingItems = (m_StoreObject as NWN2StoreInstance).RingItems;
						this.WeaponItems = (m_StoreObject as NWN2StoreInstance).WeaponItems;
					}
					else
						throw new Exception("We should never get here.");
				}
			}
		}
			

		/// <summary>
		/// Each category setter stores the collection and hands that same reference to its panel,
		/// so adds and removes made through the panel operate on the store's collection.
		/// </summary>
		public OEICollectionWithEvents ArmorItems
		{
			get { return m_ArmorItems; }
			set
			{
				m_ArmorItems = value;
				m_ArmorCollectionPanel.Items = m_ArmorItems;
			}
		}

		public OEICollectionWithEvents MiscellaneousItems
		{
			get { return m_MiscellaneousItems; }
			set
			{
				m_MiscellaneousItems = value;
				m_MiscellaneousCollectionPanel.Items = m_MiscellaneousItems;
			}
		}

		public OEICollectionWithEvents PotionItems
		{
			get { return m_PotionItems; }
			set
			{
				m_PotionItems = value;
				m_PotionCollectionPanel.Items = m_PotionItems;
			}
		}

		public OEICollectionWithEvents RingItems
		{
			get { return m_RingItems; }
			set
			{
				m_RingItems = value;
				m_RingCollectionPanel.Items = m_RingItems;
			}
		}

		public OEICollectionWithEvents WeaponItems
		{
			get { return m_WeaponItems; }
			set
			{
				m_WeaponItems = value;
				m_WeaponCollectionPanel.Items = m_WeaponItems;
			}
		}
	}
}

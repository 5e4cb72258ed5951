/*
 * A modal dialog that edits the inventory of a placeable or creature, blueprint or instance, and
 * for creatures also the equipped items. Setting EditedObject selects the object's inventory,
 * equipment slots and creature template, and hands them to the list, equipment and appearance
 * panels through the Inventory, Equipment and Creature setters. Run then fills the available-items
 * palette with every global item blueprint, restores or builds a three-leaf tab layout, places the
 * tab pages and shows the dialog. EditedObject must therefore be set before Run, because
 * SetupTabPages decides from Equipment whether to show the Equipped tab. Add and remove act
 * directly on the collection given to Inventory; the OK and Cancel handlers only set DialogResult
 * and hide the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Views;
using OEIShared.Utils;
using OEILocalization;
using OEIShared.UI;
using NWN2Toolset.NWN2.UI.PropertyTabs;

namespace NWN2Toolset.NWN2.UI
{
    public class NWN2CreatureInventoryEditor : Form
    {
        private Button m_oOKButton;
        private Button m_oCancelButton;
        private Button m_oInventoryItemsAdd;
        private Button m_oInventoryItemsRemoveButton;
        /// <summary>
        /// Shows the collection held in Inventory; the Inventory setter keeps the two in step.
        /// </summary>
        private NWN2ItemCollectionPanel m_oInventoryItemsList;
        private Crownwood.DotNetMagic.Controls.TabbedGroups m_oTabbedGroups;
        private Panel m_oInventoryPanel;
        private Panel m_oAvailableItemsPanel;
        private Panel m_oButtonPanel;
        private Panel m_oEquipmentPagePanel;
        /// <summary>
        /// Gets its Inventory, Equipment and Creature from this form's property setters, not from
        /// the designer, which sets all three to null.
        /// </summary>
        private NWN2EquipmentCollectionPanel m_oEquipmentPanel;

        private System.ComponentModel.Container components = null;

        public NWN2CreatureInventoryEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The object being edited. Only the EditedObject setter assigns it, and the add handler
        /// checks its kind to decide which inventory entry type to create.
        /// </summary>
        private NWN2Toolset.NWN2.Data.Templates.INWN2Template m_oEditedObject = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. It creates every control, applies localized resources and wires
        /// the event handlers. m_oAvailableItemsList and m_oItemPropertyGrid are declared further
        /// down but are also created here. The appearance panel is not added here; it only appears
        /// as a tab page in SetupTabPages.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2CreatureInventoryEditor));
            this.m_oOKButton = new System.Windows.Forms.Button();
            this.m_oCancelButton = new System.Windows.Forms.Button();
            this.m_oInventoryItemsList = new NWN2ItemCollectionPanel();
            this.m_oInventoryItemsAdd = new System.Windows.Forms.Button();
            this.m_oInventoryItemsRemoveButton = new System.Windows.Forms.Button();
            this.m_oAvailableItemsList = new NWN2Toolset.NWN2.Views.NWN2PaletteTreeView();
            this.m_oItemPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_oTabbedGroups = new Crownwood.DotNetMagic.Controls.TabbedGroups();
            this.m_oInventoryPanel = new System.Windows.Forms.Panel();
            this.m_oAvailableItemsPanel = new System.Windows.Forms.Panel();
            this.m_oButtonPanel = new System.Windows.Forms.Panel();
            this.m_oEquipmentPagePanel = new System.Windows.Forms.Panel();
            this.m_oEquipmentPanel = new NWN2EquipmentCollectionPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_oTabbedGroups)).BeginInit();
            this.m_oInventoryPanel.SuspendLayout();
            this.m_oAvailableItemsPanel.SuspendLayout();
            this.m_oButtonPanel.SuspendLayout();
            this.m_oEquipmentPagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_oOKButton
            // 
            resources.ApplyResources(this.m_oOKButton, "m_oOKButton");
            this.m_oOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_oOKButton.Name = "m_oOKButton";
            this.m_oOKButton.Click += new System.EventHandler(this.m_oOKButton_Click);
            // 
            // m_oCancelButton
            // 
            resources.ApplyResources(this.m_oCancelButton, "m_oCancelButton");
            this.m_oCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_oCancelButton.Name = "m_oCancelButton";
            this.m_oCancelButton.Click += new System.EventHandler(this.m_oCancelButton_Click);
            // 
            // m_oInventoryItemsList
            // 
            resources.ApplyResources(this.m_oInventoryItemsList, "m_oInventoryItemsList");
            this.m_oInventoryItemsList.Items = null;
            this.m_oInventoryItemsList.Name = "m_oInventoryItemsList";
            this.m_oInventoryItemsList.SelectionChanged += new System.EventHandler(this.m_oInventoryItemsList_SelectionChanged);
            this.m_oInventoryItemsList.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.m_oInventoryItemsList_TreeKeyDown);
            this.m_oInventoryItemsList.NodeActivated += new System.EventHandler(this.m_oInventoryItemsList_NodeActivated);
            // 
            // m_oInventoryItemsAdd
            // 
            resources.ApplyResources(this.m_oInventoryItemsAdd, "m_oInventoryItemsAdd");
            this.m_oInventoryItemsAdd.Name = "m_oInventoryItemsAdd";
            this.m_oInventoryItemsAdd.Click += new System.EventHandler(this.m_oInventoryItemsAdd_Click);
            // 
            // m_oInventoryItemsRemoveButton
            // 
            resources.ApplyResources(this.m_oInventoryItemsRemoveButton, "m_oInventoryItemsRemoveButton");
            this.m_oInventoryItemsRemoveButton.Name = "m_oInventoryItemsRemoveButton";
            this.m_oInventoryItemsRemoveButton.Click += new System.EventHandler(this.m_oInventoryItemsRemove_Click);
            // 
            // m_oAvailableItemsList
            // 
            resources.ApplyResources(this.m_oAvailableItemsList, "m_oAvailableItemsList");
            this.m_oAvailableItemsList.MultiSelect = true;
            this.m_oAvailableItemsList.Name = "m_oAvailableItemsList";
            this.m_oAvailableItemsList.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.m_oInventoryItemsTree_SelectionChanged);
            this.m_oAvailableItemsList.TreeDoubleClick += new System.EventHandler(this.m_oAvailableItemsList_TreeDoubleClick);
            // 
            // m_oItemPropertyGrid
            // 
            this.m_oItemPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            resources.ApplyResources(this.m_oItemPropertyGrid, "m_oItemPropertyGrid");
            this.m_oItemPropertyGrid.Name = "m_oItemPropertyGrid";
            // 
            // m_oTabbedGroups
            // 
            this.m_oTabbedGroups.AllowDrop = true;
            this.m_oTabbedGroups.AtLeastOneLeaf = true;
            this.m_oTabbedGroups.CloseShortcut = System.Windows.Forms.Keys.None;
            resources.ApplyResources(this.m_oTabbedGroups, "m_oTabbedGroups");
            this.m_oTabbedGroups.Name = "m_oTabbedGroups";
            this.m_oTabbedGroups.ProminentLeaf = null;
            this.m_oTabbedGroups.ResizeBarColor = System.Drawing.SystemColors.Control;
            this.m_oTabbedGroups.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2007Silver;
            this.m_oTabbedGroups.PageCloseRequest += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageCloseRequestHandler(this.TabGroup_PageCloseRequest);
            // 
            // m_oInventoryPanel
            // 
            this.m_oInventoryPanel.Controls.Add(this.m_oInventoryItemsList);
            this.m_oInventoryPanel.Controls.Add(this.m_oInventoryItemsRemoveButton);
            resources.ApplyResources(this.m_oInventoryPanel, "m_oInventoryPanel");
            this.m_oInventoryPanel.Name = "m_oInventoryPanel";
            // 
            // m_oAvailableItemsPanel
            // 
            this.m_oAvailableItemsPanel.Controls.Add(this.m_oAvailableItemsList);
            this.m_oAvailableItemsPanel.Controls.Add(this.m_oInventoryItemsAdd);
            resources.ApplyResources(this.m_oAvailableItemsPanel, "m_oAvailableItemsPanel");
            this.m_oAvailableItemsPanel.Name = "m_oAvailableItemsPanel";
            // 
            // m_oButtonPanel
            // 
            this.m_oButtonPanel.Controls.Add(this.m_oCancelButton);
            this.m_oButtonPanel.Controls.Add(this.m_oOKButton);
            resources.ApplyResources(this.m_oButtonPanel, "m_oButtonPanel");
            this.m_oButtonPanel.Name = "m_oButtonPanel";
            // 
            // m_oEquipmentPagePanel
            // 
            this.m_oEquipmentPagePanel.Controls.Add(this.m_oEquipmentPanel);
            resources.ApplyResources(this.m_oEquipmentPagePanel, "m_oEquipmentPagePanel");
            this.m_oEquipmentPagePanel.Name = "m_oEquipmentPagePanel";
            // 
            // m_oEquipmentPanel
            // 
            this.m_oEquipmentPanel.Creature = null;
            resources.ApplyResources(this.m_oEquipmentPanel, "m_oEquipmentPanel");
            this.m_oEquipmentPanel.Equipment = null;
            this.m_oEquipmentPanel.Inventory = null;
            this.m_oEquipmentPanel.Name = "m_oEquipmentPanel";
            this.m_oEquipmentPanel.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.m_oEquipmentPanel_TreeKeyDown);
            // 
            // NWN2CreatureInventoryEditor
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.m_oEquipmentPagePanel);
            this.Controls.Add(this.m_oTabbedGroups);
            this.Controls.Add(this.m_oButtonPanel);
            this.Controls.Add(this.m_oAvailableItemsPanel);
            this.Controls.Add(this.m_oInventoryPanel);
            this.Controls.Add(this.m_oItemPropertyGrid);
            this.Name = "NWN2CreatureInventoryEditor";
            this.Load += new System.EventHandler(this.NWN2CreatureInventoryEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_oTabbedGroups)).EndInit();
            this.m_oInventoryPanel.ResumeLayout(false);
            this.m_oAvailableItemsPanel.ResumeLayout(false);
            this.m_oButtonPanel.ResumeLayout(false);
            this.m_oEquipmentPagePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Backing field for Inventory; null for no object.
        /// </summary>
        OEICollectionWithEvents m_Inventory;

        /// <summary>
        /// Backing field for Equipment; stays null for placeables, which have no equipment slots.
        /// </summary>
        NWN2EquipmentSlotCollection m_Equipment;

        /// <summary>
        /// Backing field for Creature; set only for creature blueprints and instances.
        /// </summary>
        NWN2CreatureTemplate m_oCreature = null;

        /// <summary>
        /// pLayout is a saved tab layout in the form LoadConfigFromArray reads, or null to build
        /// the default one. In design mode all setup is skipped and only the dialog is shown. The
        /// return value is the DialogResult set by the OK or Cancel handler.
        /// </summary>
        public DialogResult Run(byte[] pLayout)
        {
            if (!CommonUtils.DesignMode)
            {
                using( OEIWaitCursor w = new OEIWaitCursor() )
                {
                    // Every item blueprint known to the global manager goes into the palette, and
                    // the user picks from it when adding items.
                    NWN2BlueprintCollection oItems = NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item);

                    foreach (INWN2Blueprint oItem in oItems)
                    {
                        m_oAvailableItemsList.AddToPalette(oItem as INWN2Object);
                    }

                    m_oAvailableItemsList.Tree.CollapseAll();
                }
                if (pLayout != null)
                {
                    m_oTabbedGroups.LoadConfigFromArray(pLayout);

                    // Walks the leaves in layout order. Each step runs only if the one before
                    // found a leaf, so a layout with fewer than three leaves leaves m_oRightLeaf
                    // null. In the default layout the order is left first, left second, right.
                    m_oLeftFirstLeaf = m_oTabbedGroups.FirstLeaf();
                    m_oLeftSecondLeaf = (m_oLeftFirstLeaf != null) ? m_oTabbedGroups.NextLeaf(m_oLeftFirstLeaf) : null;
                    m_oRightLeaf = (m_oLeftSecondLeaf != null) ? m_oTabbedGroups.NextLeaf(m_oLeftSecondLeaf) : null;

                    if (m_oRightLeaf == null)
                    {
                        // The saved layout has too few leaves, so build the default one.
                        m_oTabbedGroups_FirstShown();
                    }
                }
                else
                {
                    //reposition the "equipped" box on the layout, move it to the right
                    m_oTabbedGroups_FirstShown();
                }

                // Both branches leave all three leaf fields set, which SetupTabPages needs because
                // it adds pages to each leaf without checking for null.
                SetupTabPages();
            }
            return (ShowDialog());
        }

        /// <summary>
        /// Becomes true only when the default layout is built. A saved layout that already has
        /// three leaves leaves it false, and Loaded reports this value.
        /// </summary>
        bool m_bLoaded = false;

        /// <summary>
        /// Builds a horizontal root that holds a left sequence with two stacked leaves and a right
        /// sequence with one leaf. The leaf fields are the targets SetupTabPages fills.
        /// </summary>
        private void m_oTabbedGroups_FirstShown()
        {
            m_bLoaded = true;

            m_oTabbedGroups.RootDirection = Crownwood.DotNetMagic.Common.LayoutDirection.Horizontal;

            m_oTabbedGroups.RootSequence.Clear();

            m_oLeftSequence = m_oTabbedGroups.RootSequence.AddNewSequence();
            m_oRightSequence = m_oTabbedGroups.RootSequence.AddNewSequence();

            // The leaves are created in the order left, right, left-second, but each goes into its
            // own sequence. The layout's leaf order is therefore left first, left second, right,
            // which matches the walk in Run.
            m_oLeftFirstLeaf = m_oLeftSequence.AddNewLeaf();
            m_oRightLeaf = m_oRightSequence.AddNewLeaf();
            m_oLeftSecondLeaf = m_oLeftSequence.AddNewLeaf();

            //remove blank leaf
            m_oTabbedGroups.RootSequence.RemoveAt(0, true, true);

            m_oTabbedGroups.RootSequence.Reposition();

        }

        /// <summary>
        /// Wraps the five panels in tab pages with localized titles. Inventory goes into the first
        /// left leaf, available items into the second, and the right leaf gets Equipped when there
        /// is equipment, then Appearance and Item Properties. Every call creates new pages, so it
        /// runs once per Run.
        /// </summary>
        private void SetupTabPages()
        {
            m_oEquippedPage = new Crownwood.DotNetMagic.Controls.TabPage(RMManager.GetString(this.GetType(), "EquippedTabTitle"), m_oEquipmentPagePanel);
            m_oItemPropertiesPage = new Crownwood.DotNetMagic.Controls.TabPage(RMManager.GetString(this.GetType(), "ItemPropertiesTabTitle"), m_oItemPropertyGrid);
            m_oInventoryPage = new Crownwood.DotNetMagic.Controls.TabPage(RMManager.GetString(this.GetType(), "InventoryTabTitle"), m_oInventoryPanel);
            m_oAvailableItemsPage = new Crownwood.DotNetMagic.Controls.TabPage(RMManager.GetString(this.GetType(), "AvailableItemsTabTitle"), m_oAvailableItemsPanel);
            m_oAppearanceInfoPage = new Crownwood.DotNetMagic.Controls.TabPage(RMManager.GetString(this.GetType(), "AppearanceTabTitle"), m_oAppearancePanel);

            m_oLeftFirstLeaf.TabPages.Add(m_oInventoryPage);
            m_oLeftSecondLeaf.TabPages.Add(m_oAvailableItemsPage);

            // Equipment is null for placeables, as set by EditedObject, so they get no Equipped
            // tab and the panel is hidden.
            if (Equipment != null)
            {
                m_oRightLeaf.TabPages.Add(m_oEquippedPage);
            }
            else
            {
                m_oEquipmentPagePanel.Visible = false;
            }

            m_oRightLeaf.TabPages.Add(m_oAppearanceInfoPage);
            // Creature is null for placeables, so the appearance panel then has no creature.
            m_oAppearancePanel.Creature = Creature;
            m_oRightLeaf.TabPages.Add(m_oItemPropertiesPage);
        }

        private void NWN2CreatureInventoryEditor_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the inventory selection changes. It enables Remove if anything is selected and
        /// gathers the Item of each selected NWN2InstanceInventoryItem whose Item is not null. Only
        /// when at least one such item exists are the property grid and appearance panel updated;
        /// otherwise they keep what they showed before. For example, selecting two instance entries
        /// and one entry of another type shows the two items.
        /// </summary>
        private void SetSelectedObjectDataForEquipment()
        {
            ArrayList oItems = m_oInventoryItemsList.SelectedObjects;

            m_oInventoryItemsRemoveButton.Enabled = (oItems.Count > 0);

            List<object> oEntries = new List<object>();

            for (int i = 0; i < oItems.Count; i++)
            {
                NWN2InstanceInventoryItem oItem = oItems[i] as NWN2InstanceInventoryItem;

                if (oItem != null
                    && oItem.Item != null)
                {
                    oEntries.Add(oItem.Item);
                }
            }

            if (oEntries.Count > 0)
            {
                // ToArray runs once for each consumer, so the grid and the appearance panel each
                // get their own array.
                m_oItemPropertyGrid.SelectedObjects = oEntries.ToArray();
                m_oAppearancePanel.SelectedObjects = oEntries.ToArray();
                m_oAppearancePanel.Creature = Creature;
            }
        }

        /// <summary>
        /// Every page close is cancelled, so the five pages stay in the leaves that SetupTabPages
        /// placed them in.
        /// </summary>
        private void TabGroup_PageCloseRequest(Crownwood.DotNetMagic.Controls.TabbedGroups sender, Crownwood.DotNetMagic.Controls.TGCloseRequestEventArgs e)
        {
            //cancel close, always
            e.Cancel = true;
        }

        /// <summary>
        /// The setter chooses the data source by concrete type. Placeable blueprints and instances
        /// supply only Inventory and set Equipment to null. Creature blueprints and instances also
        /// supply EquippedItems and themselves as Creature. Setting null clears Inventory and
        /// Creature but leaves Equipment as it was.
        /// </summary>
        public NWN2Toolset.NWN2.Data.Templates.INWN2Template EditedObject
        {
            get
            {
                return (m_oEditedObject);
            }
            set
            {
                m_oEditedObject = value;

                // Clearing Inventory and Creature first detaches the panels from any previous
                // object before the type switch attaches the new one.
                Inventory = null;
                Creature = null;

                if (m_oEditedObject != null)
                {
                    if (m_oEditedObject is NWN2PlaceableBlueprint)
                    {
                        Inventory = (m_oEditedObject as NWN2PlaceableBlueprint).Inventory;
                        Equipment = null;
                    }
                    else if (m_oEditedObject is NWN2PlaceableInstance)
                    {
                        Inventory = (m_oEditedObject as NWN2PlaceableInstance).Inventory;
                        Equipment = null;
                    }
                    else if (m_oEditedObject is NWN2CreatureBlueprint)
                    {
                        Inventory = (m_oEditedObject as NWN2CreatureBlueprint).Inventory;
                        Equipment = (m_oEditedObject as NWN2CreatureBlueprint).EquippedItems;
                        Creature = m_oEditedObject as NWN2CreatureTemplate;
                    }
                    else if (m_oEditedObject is NWN2CreatureInstance)
                    {
                        Inventory = (m_oEditedObject as NWN2CreatureInstance).Inventory;
                        Equipment = (m_oEditedObject as NWN2CreatureInstance).EquippedItems;
                        Creature = m_oEditedObject as NWN2CreatureTemplate;
                    }
                    else
                    {
                        // By this point m_oEditedObject is already stored and Inventory and
                        // Creature are null, so a rejected type leaves the form with an edited
                        // object but no data in its panels.
                        throw (new Exception("NWN2 Editor Supports Only NWN2PlaceableTemplate and NWN2CreatureTemplate"));
                    }
                }
            }
        }

        private NWN2PaletteTreeView m_oAvailableItemsList;


        private PropertyGrid m_oItemPropertyGrid;

        private Crownwood.DotNetMagic.Controls.TabPage m_oInventoryPage;
        private Crownwood.DotNetMagic.Controls.TabPage m_oAvailableItemsPage;
        private Crownwood.DotNetMagic.Controls.TabPage m_oAppearanceInfoPage;
        private Crownwood.DotNetMagic.Controls.TabPage m_oEquippedPage;
        private Crownwood.DotNetMagic.Controls.TabPage m_oItemPropertiesPage;
        private Crownwood.DotNetMagic.Controls.TabGroupLeaf m_oLeftFirstLeaf;
        private Crownwood.DotNetMagic.Controls.TabGroupLeaf m_oRightLeaf;
        private Crownwood.DotNetMagic.Controls.TabGroupLeaf m_oLeftSecondLeaf;
        private Crownwood.DotNetMagic.Controls.TabGroupSequence m_oLeftSequence;
        private Crownwood.DotNetMagic.Controls.TabGroupSequence m_oRightSequence;

        /// <summary>
        /// The setter hands the same collection to the item list and to the equipment panel, so
        /// both work on one inventory.
        /// </summary>
        public OEICollectionWithEvents Inventory
        {
            get
            {
                return (m_Inventory);
            }
            set
            {
                m_Inventory = value;
                m_oInventoryItemsList.Items = value;          
                m_oEquipmentPanel.Inventory = Inventory;
            }
        }

        public NWN2EquipmentSlotCollection Equipment
        {
            get
            {
                return (m_Equipment);
            }
            set
            {
                m_Equipment = value;
                m_oEquipmentPanel.Equipment = value;
            }
        }

        /// <summary>
        /// The null checks cover the setter being reached before the panels exist.
        /// m_oAppearancePanel comes from a field initializer and m_oEquipmentPanel from
        /// InitializeComponent.
        /// </summary>
        public NWN2CreatureTemplate Creature
        {
            get
            {
                return (m_oCreature);
            }
            set
            {
                m_oCreature = value;

                if (m_oAppearancePanel != null)
                {
                    m_oAppearancePanel.Creature = Creature;
                }

                if (m_oEquipmentPanel != null)
                {
                    m_oEquipmentPanel.Creature = value;
                }
            }
        }

        /// <summary>
        /// Created when the form is constructed, so the Creature setter and SetupTabPages can use
        /// it before any layout exists.
        /// </summary>
        private NWN2ArmorSetAppearanceTab m_oAppearancePanel = new NWN2Toolset.NWN2.UI.PropertyTabs.NWN2ArmorSetAppearanceTab();

        /// <summary>
        /// Removes every selected inventory entry after a Yes/No warning that defaults to No. Each
        /// entry is found by IndexOf in the list's Items, which is the Inventory collection, and
        /// removed at that index. The same path serves the Remove button, node activation and the
        /// Delete key.
        /// </summary>
        private void m_oInventoryItemsRemove_Click(object sender, EventArgs e)
        {
            ArrayList oItems = m_oInventoryItemsList.SelectedObjects;

            if (oItems.Count == 0)
                return;

            string sMessage = RMManager.GetString(this.GetType(), "InventoryItemsRemoveMessage");

            if (MessageBox.Show(sMessage,
                RMManager.GetString(this.GetType(), "InventoryItemsRemoveTitle"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;

            foreach (NWN2InventoryItem oItem in oItems)
            {
                m_oInventoryItemsList.Items.RemoveAt(m_oInventoryItemsList.Items.IndexOf(oItem));
            }
        }

        /// <summary>
        /// Activating a node in the inventory list removes the selection, with the same
        /// confirmation prompt.
        /// </summary>
        private void m_oInventoryItemsList_NodeActivated(object sender, EventArgs e)
        {
            m_oInventoryItemsRemove_Click(sender, e);
        }

        private void m_oInventoryItemsList_TreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                m_oInventoryItemsRemove_Click(sender, e);
            }

        }

        /// <summary>
        /// Delete on the equipment panel empties each selected slot by setting its Item to null
        /// after the same confirmation. The items are discarded, not moved back to the inventory.
        /// UpdateEquipmentList then refreshes the panel.
        /// </summary>
        private void m_oEquipmentPanel_TreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ArrayList oSlots = m_oEquipmentPanel.SelectedSlots;

                if (oSlots.Count > 0)
                {
                    string sMessage = RMManager.GetString(this.GetType(), "InventoryItemsRemoveMessage");

                    if (MessageBox.Show(sMessage,
                        RMManager.GetString(this.GetType(), "InventoryItemsRemoveTitle"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        foreach (NWN2EquipmentSlot oSlot in oSlots)
                        {
                            oSlot.Item = null;
                        }

                        m_oEquipmentPanel.UpdateEquipmentList();
                    }
                }
            }
        }

        /// <summary>
        /// Setting DialogResult and hiding the form ends the ShowDialog started in Run with this
        /// result.
        /// </summary>
        private void m_oCancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        private void m_oOKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Hide();
        }

        /// <summary>
        /// Add is enabled only while at least one palette node is selected.
        /// </summary>
        private void m_oInventoryItemsTree_SelectionChanged(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
        {
            m_oInventoryItemsAdd.Enabled = (m_oAvailableItemsList.Tree.SelectedNodes.Count > 0);
        }

        /// <summary>
        /// Double-clicking the palette adds the selected blueprints in the same way as the Add
        /// button.
        /// </summary>
        private void m_oAvailableItemsList_TreeDoubleClick(object sender, EventArgs e)
        {
            m_oInventoryItemsAdd_Click(sender, e);
        }

        private void m_oInventoryItemsList_SelectionChanged(object sender, EventArgs e)
        {
            SetSelectedObjectDataForEquipment();
        }

        /// <summary>
        /// For each selected palette node whose Tag is an item blueprint, an inventory entry is
        /// created and neither dropped nor pickpocketed. Nodes with other tags are skipped.
        /// Blueprint objects get an entry that refers to the blueprint's Resource. Instances get a
        /// new item instance built from the blueprint. The cast of Inventory must match that kind,
        /// or the as-cast yields null. For example, selecting three item nodes on a creature
        /// instance adds three new item instances.
        /// </summary>
        private void m_oInventoryItemsAdd_Click(object sender, EventArgs e)
        {
            foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode itemNode in m_oAvailableItemsList.Tree.SelectedNodes)
            {
                // Get the current blueprint
                NWN2ItemBlueprint oItem = itemNode.Tag as NWN2ItemBlueprint;

                if (oItem != null)
                {
                    if (m_oEditedObject is INWN2Blueprint)
                    {
                        NWN2BlueprintInventoryItem blueprintItem = new NWN2BlueprintInventoryItem();
                        blueprintItem.Item = oItem.Resource;
                        blueprintItem.Droppable = false;
                        blueprintItem.Pickpocketable = false;

                        (Inventory as NWN2BlueprintInventoryItemCollection).Add(blueprintItem);
                    }
                    else if (m_oEditedObject is INWN2Instance)
                    {
                        NWN2InstanceInventoryItem instanceItem = new NWN2InstanceInventoryItem();
                        instanceItem.Item = NWN2ItemInstance.CreateFromBlueprint(oItem);
                        instanceItem.Droppable = false;
                        instanceItem.Pickpocketable = false;

                        (Inventory as NWN2InstanceInventoryItemCollection).Add(instanceItem);
                    }
                    else
                    {
                        // Reached only for an item node when EditedObject is neither a blueprint
                        // nor an instance, including when it is null.
                        throw (new Exception("Unsupported ObjectType in Item Add!"));
                    }
                }
            }
        }

        /// <summary>
        /// The same control Run loads pLayout into, so its current arrangement can be read from
        /// outside.
        /// </summary>
        public Crownwood.DotNetMagic.Controls.TabbedGroups TabGroup
        {
            get
            {
                return (m_oTabbedGroups);
            }
        }

        public bool Loaded
        {
            get
            {
                return (m_bLoaded);
            }
        }
    }
}

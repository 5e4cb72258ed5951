/*
 * Shows and edits the special abilities of a single creature template. Page_Load fills m_SA with
 * every valid spell from the rules, sorted, and then calls RefreshSA. RefreshSA builds the tree of
 * abilities the template already has and the list of available ones. Every edit ends in
 * RefreshNWN2Item, which rebuilds the template's SpecialAbilities collection from the tree, adding
 * each node's tag as many times as the count in its first column; edits include adding from the
 * list, removing nodes, stepping a node's count or changing a value in the property grid. Until
 * Page_Load sets m_bInitialized, a new selection is only stored and nothing is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using OEIShared.Utils;
using OEIShared.IO.TwoDA;
using OEIShared.IO;
using OEIShared.UI;

using GlacialComponents.Controls.GlacialTreeList;

using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Rules;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
    public class NWN2CreatureSpecialAbilitiesPage : UserControl, INWN2PropertyPage
    {
        private Panel m_spellListPanel;
        private Label m_SALabel;
        private Label m_KnownSAListLabel;
        private PropertyGrid m_PropertyGrid;
        private Button m_OK;
        private Button m_Cancel;
        private ListView m_lbSA;
        private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList m_KnownSAList;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Class index passed to GetSpellLevel when the available list is built; RefreshSA resets
        /// it to 0 on every rebuild.
        /// </summary>
        private byte m_nCurrentClass;
        private CNWRules cgRules;
        private NWN2CreatureTemplate m_Item;
        private Button m_AddSA;
        /// <summary>
        /// Pending-edit flag checked by PromptToSave and OnResetToPackage; RefreshNWN2Item clears
        /// it, and outside callers can set it through NeedsSaving.
        /// </summary>
        private bool mb_NeedSave;
        private TD.SandBar.SandBarManager sandBarManager;
        private TD.SandBar.ToolBarContainer leftSandBarDock;
        private TD.SandBar.ToolBarContainer rightSandBarDock;
        private TD.SandBar.ToolBarContainer bottomSandBarDock;
        private TD.SandBar.ToolBarContainer topSandBarDock;
        private TD.SandBar.ToolBar BottomToolBar;
        private bool m_IsReadOnly;
        private NWN2PropertyGrid m_OwningPropertyGrid;
        private object[] m_objects;
        private bool m_tabVisible;
        /// <summary>
        /// Set by Page_Load; until then the SelectedObjects setter and OnVisibleChanged skip
        /// RefreshSA, because m_SA is still empty.
        /// </summary>
        private bool m_bInitialized;

        /// <summary>
        /// Every valid spell from the rules, in CompareSA order, with its row number; both the tree
        /// and the available list are built by walking this list.
        /// </summary>
        private List<SARules> m_SA = new List<SARules>();
        public NWN2CreatureSpecialAbilitiesPage()
        {
            InitializeComponent();
            m_KnownSAList.MinimumItemHeight = 22;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public void PageGotFocus()
        {
        }

        public void PageLostFocus()
        {
        }

        public NWN2PropertyGrid OwningPropertyGrid
        {
            get
            {
                return m_OwningPropertyGrid;
            }
            set
            {
                m_OwningPropertyGrid = value;
            }
        }
        /// <summary>
        /// Page_Load appends to m_SA rather than replacing it, so the list must be cleared first or
        /// every spell would appear twice after a reload.
        /// </summary>
        public void StringRefsUpdated()
        {
            m_SA.Clear();
            Page_Load(this, new EventArgs());
        }

        public object[] SelectedObjects
        {
            get
            {
                return m_objects;
            }
            set
            {
                if (m_objects != null)
                    m_objects.Equals(value);

                // A non-null empty array, with a template already loaded, writes the tree back
                // into that template before the selection is replaced; a null value skips this.
                if (value != null && value.Length == 0)
                {
                    if (m_Item != null)
                    {
                        RefreshNWN2Item();
                    }
                }

                m_objects = value;
                // Before the page has loaded, the new objects are only stored and the first
                // RefreshSA happens in Page_Load.
                if (m_bInitialized == true)
                    RefreshSA();
            }
        }

        public bool IsTabVisible
        {
            get
            {
                return m_tabVisible;
            }
            set
            {
                m_tabVisible = value;
            }
        }

        public bool NeedsSaving
        {
            get
            {
                return mb_NeedSave;
            }
            set
            {
                mb_NeedSave = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool ReadOnly
        {
            get
            {
                return m_IsReadOnly;
            }
            set
            {
                m_IsReadOnly = value;
                // Every change of the read-only state enables or disables the buttons, the grid
                // and any up-down controls shown in the tree.
                SetControlsEnabled(!m_IsReadOnly);
            }
        }
        public void ShutdownGraphics()
        {
        }

        private void SetControlsEnabled(bool b)
        {
            m_OK.Enabled = b;
            m_Cancel.Enabled = b;
            m_AddSA.Enabled = b;
            m_PropertyGrid.Enabled = b;

            // Finds the count column by name; if it is not found the index is -1 and embedded
            // controls are left untouched. Only nodes whose up-down is currently shown have a
            // control to toggle.
            int index = m_KnownSAList.Columns.GetColumnIndex(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓕᓞᓖᓗᒶᓎᓖᓘᓛᓒᓣᓎᓍ"));
            if (index >= 0)
            {
                foreach (GTLTreeNode node in m_KnownSAList.Nodes)
                {
                    GTLSubItem sub = node.SubItems[index];
                    if (sub != null && sub.Control != null)
                        sub.Control.Enabled = b;
                }
            }
        }
        /// <summary>
        /// Returns a template only when exactly one object is selected and it is a creature
        /// template; multiple selection or another type gives null, which hides the tab.
        /// </summary>
        private NWN2CreatureTemplate GetCurrentSA()
        {
            if (m_objects != null && m_objects.Length == 1)
                return m_objects[0] as NWN2CreatureTemplate;
            return null;
        }

        private void ResetList()
        {
            BottomToolBar.Items.Clear();
            m_KnownSAList.Nodes.Clear();
            m_spellListPanel.Visible = false;
        }

        /// <summary>
        /// Asks only when an edit is pending and a template is loaded. Yes writes the tree into the
        /// template; with either answer the flag is cleared, so the prompt is not repeated.
        /// </summary>
        public void PromptToSave()
        {
            if (mb_NeedSave && m_Item != null)
            {
                string str = OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒼᓙᓎᓌᓒᓊᓕᒪᓋᓒᓕᓒᓝᓒᓎᓜᒹᓊᓐᓎᓈᒹᓛᓘᓖᓙᓝᒽᓘᒼᓊᓟᓎᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ"));
                DialogResult dialog = MessageBox.Show(string.Format(str, m_Item.Name), OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialog == DialogResult.Yes)
                {
                    RefreshNWN2Item();
                }
                mb_NeedSave = false;
            }
        }

        /// <summary>
        /// Rebuilds both lists for the current selection; with no single creature template, the
        /// lists are cleared, the tab is hidden and the controls are disabled.
        /// </summary>
        private void RefreshSA()
        {
            m_Item = GetCurrentSA();

            ResetList();
            if (m_Item == null)
            {
                IsTabVisible = false;
                SetControlsEnabled(false);
                return;
            }
            IsTabVisible = true;

            SetControlsEnabled(true);

            m_nCurrentClass = 0;

            // The object returned by GetStatsCore is held for the whole rebuild and disposed when
            // it ends.
            using (m_Item.GetStatsCore())
            {
                if (m_KnownSAList.SelectedNodes.Count == 0)
                {
                    m_PropertyGrid.SelectedObjects = null;
                }

                int classConst = 0;
                NWN2SpecialAbilityInfo SA = null;

                using (OEIWaitCursor cursor = new OEIWaitCursor())
                {
                    //build the new list
                    m_spellListPanel.Visible = true;
                    // The template's ability tags are cleared before the loop below re-adds each
                    // found ability through AddSpecialAbility.
                    m_Item.ClearSpecialAbilityTags();

                    // The column of this 2DA file is indexed by m_SA row numbers to get each
                    // ability's display name, which StripTags cleans before it is shown.
                    TwoDAFile f = TwoDAManager.Instance.Get(Demeanor.StringEncryptor.ᐁ("ᓜᓙᓎᓕᓕᓜ"));
                    TwoDAColumn spellCol = new TwoDAColumn(Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"), f);
                    // Walks m_SA rather than the template, so the tree lists abilities in
                    // CompareSA order. A null result means the template lacks that ability. The
                    // class constant that comes out becomes the node's count; for example, 3 shows
                    // 3 in the up-down, and RefreshNWN2Item adds the ability three times.
                    for (int i = 0; i < m_SA.Count; i++)
                    {
                        SA = m_Item.GetHasSpecialAbility(m_SA[i].Row, out classConst);
                        if (SA != null)
                            AddSpecialAbility(SA, StripTags(spellCol[(int)m_SA[i].Row]), classConst);
                    }
                }
                RefreshKnownList();
            }
        }

        /// <summary>
        /// Rebuilds the available-abilities ListView from m_SA; the early return for an empty m_SA
        /// still runs EndUpdate through the finally block.
        /// </summary>
        private void RefreshKnownList()
        {
            using (OEIWaitCursor cursor = new OEIWaitCursor())
            {
                try
                {
                    m_lbSA.BeginUpdate();
                    m_lbSA.Clear();

                    //populate the available list with every valid spell
                    if (m_SA.Count == 0)
                        return;

                    ListViewItem lvi;
                    KnownSA sa;
                    foreach (SARules rule in m_SA)
                    {
                        lvi = new ListViewItem();
                        // Each item's tag is a new KnownSA. AddSelection reuses that same object
                        // as the new node's tag.
                        lvi.Tag = sa = new KnownSA();
                        sa.SpellID = rule.Row;
                        sa.Spell = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓜᓙᓎᓕᓕᓜ"), Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"), true, sa.SpellID);

                        sa.SpellLevel = rule.Spell.GetSpellLevel(m_nCurrentClass);
                        // SpellName keeps the raw TLK text with its tags; only the visible item
                        // text is stripped.
                        sa.SpellName = sa.Spell.ToString();
                        lvi.Text = StripTags(sa.Spell.ToString());

                        m_lbSA.Items.Add(lvi);
                    }
                }
                finally
                {
                    m_lbSA.EndUpdate();
                }
            }

        }

        /// <summary>
        /// Wraps an ability in a KnownSA for the tree. When the template has spell info for the
        /// same row, the readied, spontaneous and unlimited flags are taken from that info and
        /// written into both sa and the KnownSA; otherwise they are taken from sa.
        /// </summary>
        private void AddSpecialAbility(NWN2SpecialAbilityInfo sa, string name, int classid)
        {
            GTLTreeNode node = new GTLTreeNode();
            GTLSubItem col0 = new GTLSubItem();
            GTLSubItem col1 = new GTLSubItem();
            NWN2SpellInfo info = m_Item.GetSpell(sa.Spell.Row);

            KnownSA ksa = new KnownSA();
            ksa.Spell = sa.Spell;
            ksa.CasterLevel = sa.CasterLevel;
            ksa.SpellFlags = sa.SpellFlags;

            ksa.SpellID = sa.Spell.Row;
            ksa.SpellName = name;

            if (info != null)
            {
                ksa.Readied = sa.Readied = info.Readied;
                ksa.Spontaneous = sa.Spontaneous = info.Spontaneous;
                ksa.Unlimited = sa.Unlimited = info.Unlimited;
            }
            else
            {
                ksa.Readied = sa.Readied;
                ksa.Spontaneous = sa.Spontaneous;
                ksa.Unlimited = sa.Unlimited;
            }

            col1.Text = GetSAString(ksa);

            // The first column's tag holds the count that the up-down control shows and that
            // RefreshNWN2Item uses as the repeat count.
            col0.Tag = classid;
            node.Tag = ksa;
            node.SubItems.Add(col0);
            node.SubItems.Add(col1);

            m_KnownSAList.Nodes.Add(node);
        }

        /// <summary>
        /// Compares against the second column's text, which GetSAString formats, so str must
        /// include the caster-level prefix and any flag suffix to match.
        /// </summary>
        private bool Contains(string str)
        {
            for (int i = 0; i < m_KnownSAList.Nodes.Count; ++i)
            {
                if (m_KnownSAList.Nodes[i].SubItems[1].Text == str)
                {
                    return true;
                }
            }
            return false;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NWN2CreatureSpecialAbilitiesPage));
            GlacialComponents.Controls.GlacialTreeList.GTLColumn m_Selected = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn m_SpellName = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            m_spellListPanel = new Panel();
            m_AddSA = new Button();
            m_SALabel = new Label();
            m_KnownSAList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
            m_KnownSAListLabel = new Label();
            m_PropertyGrid = new PropertyGrid();
            m_OK = new Button();
            m_Cancel = new Button();
            m_lbSA = new ListView();
            sandBarManager = new TD.SandBar.SandBarManager();
            leftSandBarDock = new TD.SandBar.ToolBarContainer();
            rightSandBarDock = new TD.SandBar.ToolBarContainer();
            bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            topSandBarDock = new TD.SandBar.ToolBarContainer();
            BottomToolBar = new TD.SandBar.ToolBar();
            m_spellListPanel.SuspendLayout();
            this.topSandBarDock.SuspendLayout();
            this.SuspendLayout();
            //
            // m_spellListPanel
            //
            m_spellListPanel.Controls.Add(m_AddSA);
            m_spellListPanel.Controls.Add(m_SALabel);
            m_spellListPanel.Controls.Add(m_KnownSAList);
            m_spellListPanel.Controls.Add(m_KnownSAListLabel);
            m_spellListPanel.Controls.Add(m_PropertyGrid);
            m_spellListPanel.Controls.Add(m_OK);
            m_spellListPanel.Controls.Add(m_Cancel);
            m_spellListPanel.Controls.Add(m_lbSA);
            resources.ApplyResources(m_spellListPanel, Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒼᓙᓎᓌᓒᓊᓕᒪᓋᓒᓕᓒᓝᓒᓎᓜᒽᓊᓋ"));
            m_spellListPanel.Name = Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒼᓙᓎᓌᓒᓊᓕᒪᓋᓒᓕᓒᓝᓒᓎᓜᒽᓊᓋ");
            m_spellListPanel.Paint += new PaintEventHandler(SpellListPanel_Paint);
            //
            // m_AddSA
            //
            resources.ApplyResources(m_AddSA, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒼᓎᓝᒽᓘᒹᓊᓌᓔᓊᓐᓎ"));
            m_AddSA.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒼᓎᓝᒽᓘᒹᓊᓌᓔᓊᓐᓎ");
            m_AddSA.UseVisualStyleBackColor = true;
            m_AddSA.Click += new EventHandler(OnResetToPackage);
            //
            // m_SALabel
            //
            resources.ApplyResources(m_SALabel, Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒛ"));
            m_SALabel.Name = Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒛ");
            // 
            // m_KnownSAList
            // 
            this.m_KnownSAList.AllowColumnReorder = true;
            this.m_KnownSAList.AllowDrop = true;
            resources.ApplyResources(this.m_KnownSAList, Demeanor.StringEncryptor.ᐁ("ᓝᓛᓎᓎᒵᓒᓜᓝᒴᓗᓘᓠᓗᒼᓙᓎᓕᓕᓜ"));
            this.m_KnownSAList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            m_Selected.BackColor = System.Drawing.Color.White;
            m_Selected.EmbeddedControlType = GlacialComponents.Controls.GTLCommon.GEmbeddedControlTypes.UpDown;
            m_Selected.EmbeddedDisplayConditions = GlacialComponents.Controls.GTLCommon.GEmbeddedDisplayConditions.Selected;
            m_Selected.ForeColor = System.Drawing.Color.Black;
            m_Selected.ImageIndex = -1;
            m_Selected.Name = Demeanor.StringEncryptor.ᐁ("ᒬᓘᓕᓞᓖᓗᒶᓎᓖᓘᓛᓒᓣᓎᓍ");
            resources.ApplyResources(m_Selected, Demeanor.StringEncryptor.ᐁ("ᓐᓝᓕᒬᓘᓕᓞᓖᓗᒚ"));
            m_Selected.Width = 31;
            m_SpellName.BackColor = System.Drawing.Color.White;
            m_SpellName.ForeColor = System.Drawing.Color.Black;
            m_SpellName.ImageIndex = -1;
            m_SpellName.Name = Demeanor.StringEncryptor.ᐁ("ᒬᓘᓕᓞᓖᓗᒷᓊᓖᓎ");
            resources.ApplyResources(m_SpellName, Demeanor.StringEncryptor.ᐁ("ᓐᓝᓕᒬᓘᓕᓞᓖᓗᒛ"));
            m_SpellName.Width = 190;
            this.m_KnownSAList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            m_Selected,
            m_SpellName});
            this.m_KnownSAList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
            this.m_KnownSAList.Indent = 0;
            this.m_KnownSAList.MultiSelect = true;
            this.m_KnownSAList.Name = Demeanor.StringEncryptor.ᐁ("ᓝᓛᓎᓎᒵᓒᓜᓝᒴᓗᓘᓠᓗᒼᓙᓎᓕᓕᓜ");
            this.m_KnownSAList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
            this.m_KnownSAList.SelectionColor = System.Drawing.SystemColors.Highlight;
            this.m_KnownSAList.ShowPlusMinus = false;
            this.m_KnownSAList.ShowRootLines = false;
            this.m_KnownSAList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
            this.m_KnownSAList.Click += new System.EventHandler(OnKnownListClicked);
            this.m_KnownSAList.KeyDown += new System.Windows.Forms.KeyEventHandler(OnKnownListKeyDown);
            this.m_KnownSAList.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(OnKnownListSelectionChanged);
            this.m_KnownSAList.EmbeddedControlHide += new GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventHandler(OnEmbeddedControlHide);
            this.m_KnownSAList.EmbeddedControlShow += new GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventHandler(OnEmbeddedControlShow);
            // 
            // m_KnownSAListLabel
            // 
            resources.ApplyResources(this.m_KnownSAListLabel, Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒚ"));
            this.m_KnownSAListLabel.Name = Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒚ");
            // 
            // m_PropertyGrid
            // 
            resources.ApplyResources(this.m_PropertyGrid, Demeanor.StringEncryptor.ᐁ("ᓙᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍᒼᓙᓎᓕᓕ"));
            this.m_PropertyGrid.Name = Demeanor.StringEncryptor.ᐁ("ᓙᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍᒼᓙᓎᓕᓕ");
            this.m_PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(PropGrid_PropertyValueChanged);
            // 
            // m_OK
            // 
            resources.ApplyResources(this.m_OK, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒻᓎᓖᓘᓟᓎ"));
            this.m_OK.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒻᓎᓖᓘᓟᓎ");
            this.m_OK.UseVisualStyleBackColor = true;
            this.m_OK.Click += new System.EventHandler(OnRemoveSelected);
            // 
            // m_Cancel
            // 
            resources.ApplyResources(this.m_Cancel, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒪᓍᓍ"));
            this.m_Cancel.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒪᓍᓍ");
            this.m_Cancel.UseVisualStyleBackColor = true;
            this.m_Cancel.Click += new System.EventHandler(OnAddSpellToKnownList);
            //
            // m_lbSA
            // 
            resources.ApplyResources(this.m_lbSA, Demeanor.StringEncryptor.ᐁ("ᓕᓒᓜᓝᒿᓒᓎᓠᒪᓟᓊᓒᓕᓊᓋᓕᓎᒼᓙᓎᓕᓕᓜ"));
            this.m_lbSA.Name = Demeanor.StringEncryptor.ᐁ("ᓕᓒᓜᓝᒿᓒᓎᓠᒪᓟᓊᓒᓕᓊᓋᓕᓎᒼᓙᓎᓕᓕᓜ");
            this.m_lbSA.UseCompatibleStateImageBehavior = false;
            this.m_lbSA.View = System.Windows.Forms.View.List;
            this.m_lbSA.ItemActivate += new EventHandler(OnKnownFeatListClicked);
            // 
            // sandBarManager
            // 
            this.sandBarManager.OwnerForm = null;
            //
            // leftSandBarDock
            //
            resources.ApplyResources(this.leftSandBarDock, Demeanor.StringEncryptor.ᐁ("ᓕᓎᓏᓝᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ"));
            this.leftSandBarDock.Guid = new System.Guid(Demeanor.StringEncryptor.ᐁ("ᒚᒢᒞᓍᓍᒜᓏᓌᒖᒜᒞᒚᒢᒖᒝᒡᒢᓏᒖᓋᒡᓊᒡᒖᒚᓏᒝᒢᒡᒜᒜᓌᒠᒚᒡᒝ"));
            this.leftSandBarDock.Manager = this.sandBarManager;
            this.leftSandBarDock.Name = Demeanor.StringEncryptor.ᐁ("ᓕᓎᓏᓝᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ");
            //
            // rightSandBarDock
            //
            resources.ApplyResources(this.rightSandBarDock, Demeanor.StringEncryptor.ᐁ("ᓛᓒᓐᓑᓝᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ"));
            this.rightSandBarDock.Guid = new System.Guid(Demeanor.StringEncryptor.ᐁ("ᒠᓋᒡᒝᒙᓌᒝᒢᒖᓍᒟᒡᓍᒖᒝᓌᓌᓍᒖᓊᒞᒢᒞᒖᒟᒢᒢᒡᓎᒝᒙᓊᓋᓎᒝᓌ"));
            this.rightSandBarDock.Manager = this.sandBarManager;
            this.rightSandBarDock.Name = Demeanor.StringEncryptor.ᐁ("ᓛᓒᓐᓑᓝᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ");
            //
            // bottomSandBarDock
            //
            resources.ApplyResources(this.bottomSandBarDock, Demeanor.StringEncryptor.ᐁ("ᓋᓘᓝᓝᓘᓖᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ"));
            this.bottomSandBarDock.Guid = new System.Guid(Demeanor.StringEncryptor.ᐁ("ᒚᒜᒡᓌᓊᒜᒡᒜᒖᒜᓌᒠᒜᒖᒝᓊᒙᒝᒖᒡᒢᒙᓋᒖᒜᒞᒛᓏᒜᒚᒙᒚᓍᒝᒢᒠ"));
            this.bottomSandBarDock.Manager = this.sandBarManager;
            this.bottomSandBarDock.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓘᓝᓝᓘᓖᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ");
            //
            // topSandBarDock
            //
            this.topSandBarDock.Controls.Add(this.BottomToolBar);
            resources.ApplyResources(this.topSandBarDock, Demeanor.StringEncryptor.ᐁ("ᓝᓘᓙᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ"));
            this.topSandBarDock.Guid = new System.Guid(Demeanor.StringEncryptor.ᐁ("ᒟᒜᒢᓋᒝᓌᒝᒙᒖᒟᒢᒟᒙᒖᒝᒙᒠᓏᒖᓋᒡᓍᓏᒖᓌᓏᒢᓊᓊᓌᒝᒠᓎᒟᓌᒜ"));
            this.topSandBarDock.Manager = this.sandBarManager;
            this.topSandBarDock.Name = Demeanor.StringEncryptor.ᐁ("ᓝᓘᓙᒼᓊᓗᓍᒫᓊᓛᒭᓘᓌᓔ");
            //
            // BottomToolBar
            //
            this.BottomToolBar.Closable = false;
            this.BottomToolBar.DockLine = 1;
            this.BottomToolBar.Guid = new System.Guid(Demeanor.StringEncryptor.ᐁ("ᒙᓋᓌᒚᓌᒜᒝᒢᒖᒡᓎᓋᒠᒖᒝᒞᒜᒙᒖᓋᒙᓊᒢᒖᓊᒡᒞᓏᓋᓋᓏᒚᒞᓌᓋᓋ"));
            resources.ApplyResources(this.BottomToolBar, Demeanor.StringEncryptor.ᐁ("ᓝᓘᓘᓕᒫᓊᓛᒬᓕᓊᓜᓜᓎᓜ"));
            this.BottomToolBar.Movable = false;
            this.BottomToolBar.Name = Demeanor.StringEncryptor.ᐁ("ᓝᓘᓘᓕᒫᓊᓛᒬᓕᓊᓜᓜᓎᓜ");
            this.BottomToolBar.Resizable = false;
            this.BottomToolBar.Stretch = true;
            this.BottomToolBar.Tearable = false;
            // 
            // KnownSpecialAbilitiesPage
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Controls.Add(m_spellListPanel);
            this.Name = Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒼᓙᓎᓌᓒᓊᓕᒪᓋᓒᓕᓒᓝᓒᓎᓜᒹᓊᓐᓎ");
            resources.ApplyResources(this, Demeanor.StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
            this.VisibleChanged += new System.EventHandler(OnVisibleChanged);
            this.Load += new System.EventHandler(Page_Load);
            m_spellListPanel.ResumeLayout(false);
            m_spellListPanel.PerformLayout();
            this.topSandBarDock.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// After loading, and outside the designer, the lists are rebuilt each time the page is
        /// shown, so they follow the current template.
        /// </summary>
        private void OnVisibleChanged(object sender, System.EventArgs e)
        {
            if (CommonUtils.DesignMode == true || m_bInitialized == false)
                return;

            if (Visible)
                RefreshSA();
        }

        /// <summary>
        /// m_bInitialized is set before the spell list is built, so any later selection or
        /// visibility change triggers RefreshSA.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (CommonUtils.DesignMode == true)
            {
                return;
            }

            m_bInitialized = true;

            cgRules = NWN2RulesMgr.GetRules();

            #region Set embedded controls types
            // OnEmbeddedControlShow and OnEmbeddedControlHide cast the embedded control to
            // NumericUpDown, so this column type must stay in place.
            m_KnownSAList.Columns[Demeanor.StringEncryptor.ᐁ("ᒬᓘᓕᓞᓖᓗᒶᓎᓖᓘᓛᓒᓣᓎᓍ")].EmbeddedControlTemplateType = typeof(System.Windows.Forms.NumericUpDown);

            #endregion

            try
            {
                // Only spells whose IsValid returns 1 are kept; each keeps its loop index as its
                // row number.
                for (uint nSA = 0; nSA < cgRules.GetNumSpells() ; nSA++)
                {
                    CNWSpell pNWSpell = cgRules.GetSpell( nSA);
                    if (pNWSpell != null && pNWSpell.IsValid() == 1)
                    {
                        SARules SA = new SARules();
                        SA.Row = (int)nSA;
                        SA.Spell = pNWSpell;
                        m_SA.Add(SA);
                    }
                }

                // Any exception while loading or sorting is swallowed, leaving m_SA with the
                // spells added so far, possibly unsorted, and RefreshSA still runs.
                m_SA.Sort(new CompareSA());
            }
            catch (Exception)
            {
              
            }

            RefreshSA();
        }

        #region Skill Spell List Methods

        private void SpellListPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Each selected item in the available list becomes a new tree node with a count of 1; no
        /// existing nodes are checked, so an ability can appear in several nodes. The template is
        /// then rewritten.
        /// </summary>
        private void AddSelection()
        {
            if (m_lbSA.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in m_lbSA.SelectedItems)
                {
                    GTLTreeNode entry = new GTLTreeNode();

                    GTLSubItem col0 = new GTLSubItem();
                    GTLSubItem col1 = new GTLSubItem();

                    col1.Text = GetSAString((KnownSA)item.Tag);

                    entry.Tag = item.Tag;
                    col0.Tag = 1;
                    entry.SubItems.Add(col0);
                    entry.SubItems.Add(col1);


                    m_KnownSAList.Nodes.Add(entry);
                }
                mb_NeedSave = true;
                RefreshNWN2Item();
            }
        }

        private void OnAddSpellToKnownList(object sender, System.EventArgs e)
        {
            AddSelection();
        }

        /// <summary>
        /// Strips out the TLK tags from strings passed to it
        /// </summary>
        /// <param name="sText">Name with TLK tags</param>
        /// <returns>Name with no tags</returns>
        public static string StripTags(string sText)
        {
            // Each pass removes from the first opening marker through the first closing marker,
            // inclusive. With the opener at index 2 and the closer at 5, the length is 5 - (2 - 1)
            // = 4, so four characters go. The loop stops once either marker is missing.
            try
            {
                string temp = sText;
                while (temp.Contains(Demeanor.StringEncryptor.ᐁ("ᒥ")) && temp.Contains(Demeanor.StringEncryptor.ᐁ("ᒧ")))
                {
                    int start = temp.IndexOf(Demeanor.StringEncryptor.ᐁ("ᒥ"));
                    string sNew = temp.Remove(start, temp.IndexOf(Demeanor.StringEncryptor.ᐁ("ᒧ")) - (start - 1));
                    // A closing marker right before the opening one gives a zero length and removes
                    // nothing; it is treated like the negative length.
                    if (sNew == temp)
                        throw new ArgumentOutOfRangeException("sText");
                    temp = sNew;
                }
                sText = temp;

                return sText;
            }
            catch (Exception ex)
            {
                // A closer before the first opener, or a null input, ends up here; temp is never
                // copied back, so the unmodified input is returned after logging.
                OEIExceptionLogger.LogException(ex);
                return sText;
            }
        }

        private string GetSAString(KnownSA sa)
        {
            // The displayed label is a prefix, the caster level, a separator and the stripped
            // spell name.
            string name = Demeanor.StringEncryptor.ᐁ("ᓄ") + sa.CasterLevel + Demeanor.StringEncryptor.ᐁ("ᓆᒉ") + StripTags(sa.Spell.ToString());
            string props = Demeanor.StringEncryptor.ᐁ("");

            // The first set flag's localized label replaces the starting value of props; later set
            // flags are appended after a separator, in the order readied, spontaneous, unlimited.
            if (sa.Readied == true)
            {
                props = OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒼᓙᓎᓕᓕᒯᓕᓊᓐᓜᓈᒻᓎᓊᓍᓒᓎᓍ"));
            }
            if (sa.Spontaneous == true)
            {
                if (props == Demeanor.StringEncryptor.ᐁ(""))
                    props = OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒼᓙᓎᓕᓕᒯᓕᓊᓐᓜᓈᒼᓙᓘᓗᓝᓊᓗᓎᓘᓞᓜ"));
                else
                    props += Demeanor.StringEncryptor.ᐁ("ᒘ") + OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒼᓙᓎᓕᓕᒯᓕᓊᓐᓜᓈᒼᓙᓘᓗᓝᓊᓗᓎᓘᓞᓜ"));
            }
            if (sa.Unlimited == true)
            {
                if (props == Demeanor.StringEncryptor.ᐁ(""))
                    props = OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒼᓙᓎᓕᓕᒯᓕᓊᓐᓜᓈᒾᓗᓕᓒᓖᓒᓝᓎᓍ"));
                else
                    props += Demeanor.StringEncryptor.ᐁ("ᒘ") + OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒼᓙᓎᓕᓕᒯᓕᓊᓐᓜᓈᒾᓗᓕᓒᓖᓒᓝᓎᓍ"));
            }
            // The name and its flag labels are wrapped in enclosing markers only when at least one
            // flag is set.
            if (props != Demeanor.StringEncryptor.ᐁ(""))
            {
                name = Demeanor.StringEncryptor.ᐁ("ᒉ") + name + Demeanor.StringEncryptor.ᐁ("ᒑ") + props + Demeanor.StringEncryptor.ᐁ("ᒒ");
            }
            return name;
        }


        /// <summary>
        /// Even with nothing selected, the tree is written back into the template. Otherwise the
        /// selected nodes are removed before the write-back.
        /// </summary>
        private void OnRemoveSelected(object sender, System.EventArgs e)
        {
            if (m_KnownSAList.SelectedNodes.Count == 0)
            {
                RefreshNWN2Item();
                return;
            }

            mb_NeedSave = true;

            foreach (GTLTreeNode node in m_KnownSAList.SelectedNodes)
            {
                m_KnownSAList.Nodes.Remove(node);
            }

            RefreshNWN2Item();
        }

        private void OnKnownListClicked(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Loads the node's count into the up-down and disables the control when read-only.
        /// TransferHandled tells the tree list this handler did the value transfer. The
        /// ValueChanged subscription here is removed again in OnEmbeddedControlHide, so handlers do
        /// not pile up across repeated shows.
        /// </summary>
        private void OnEmbeddedControlShow(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventArgs e)
        {
            NumericUpDown c = e.Control as NumericUpDown;
            c.Value = (int)e.TreeNode.SubItems[0].Tag;
            c.Enabled = !m_IsReadOnly;
            e.TransferHandled = true;
            c.ValueChanged += OnSAUpChanged;
        }

        /// <summary>
        /// Stores the control's final value back into the first column's tag before detaching, so
        /// the count survives once the control is hidden.
        /// </summary>
        private void OnEmbeddedControlHide(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventArgs e)
        {
            NumericUpDown c = e.Control as NumericUpDown;
            c.Increment = 1.0M;
            e.TreeNode.SubItems[0].Tag = (int)(c.Value);
            c.ValueChanged -= OnSAUpChanged;
        }

        /// <summary>
        /// Each step of the up-down rewrites the template at once; RefreshNWN2Item reads the live
        /// control value for a node whose control is shown.
        /// </summary>
        private void OnSAUpChanged(object sender, EventArgs e)
        {
            RefreshNWN2Item();
        }

        private void OnSAChanged(object sender, EventArgs e)
        {
        }

        private void OnSAUp(object sender, EventArgs e)
        {
            RefreshKnownList();
        }

        private void OnSADown(object sender, EventArgs e)
        {
           RefreshKnownList();
        }

        #endregion

        #region Control Methods

        /// <summary>
        /// Passes the KnownSA tags of all selected nodes to the property grid so they can be edited
        /// together.
        /// </summary>
        private void OnKnownListSelectionChanged(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
        {
            if (m_KnownSAList.SelectedNodes.Count == 0)
            {
                return;
            }

            object[] selectedlist = new object[m_KnownSAList.SelectedNodes.Count];
            if (m_KnownSAList.SelectedNodes.Count == 0)
            {
                return;
            }

            int i = 0;

            foreach (GTLTreeNode node in m_KnownSAList.SelectedNodes)
            {
                selectedlist[i] = node.Tag;
                i++;
            }

            m_PropertyGrid.SelectedObjects = selectedlist;
        }

        /// <summary>
        /// After confirmation the tree is cleared and rebuilt by RefreshSA from the template, which
        /// this handler leaves unchanged.
        /// </summary>
        private void OnClearAll(object sender, EventArgs e)
        {
            DialogResult dialog = MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒼᓙᓎᓌᓒᓊᓕᒪᓋᓒᓕᓒᓝᓒᓎᓜᒹᓊᓐᓎᓈᒫᓞᓝᓝᓘᓗᒻᓎᓜᓎᓝᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")), OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialog == DialogResult.Yes)
            {
                m_KnownSAList.Nodes.Clear();
                RefreshSA();
            }
        }

        private void OnSetAll(object sender, EventArgs e)
        {
            RefreshNWN2Item();
        }

        /// <summary>
        /// Requires m_Item to be set. The template's list is cleared first, so an empty tree leaves
        /// it with no abilities. Each node's tag is added as many times as its count; a count of 0
        /// or less adds nothing. For example, counts 2 and 1 give three entries.
        /// </summary>
        private void RefreshNWN2Item()
        {
            mb_NeedSave = false;

            m_Item.SpecialAbilities.Clear();

            if (m_KnownSAList.Nodes.Count == 0)
                return;

            int nTotalSA;

            foreach (GTLTreeNode node in m_KnownSAList.Nodes)
            {
                // A node whose up-down is currently shown may hold a newer value than its tag, so
                // the tag is refreshed from the control first.
                if (node.SubItems[0].Control != null)
                    node.SubItems[0].Tag = (int)((NumericUpDown)node.SubItems[0].Control).Value;

                for (nTotalSA = 0; (int)node.SubItems[0].Tag > nTotalSA; nTotalSA++)
                {
                    m_Item.SpecialAbilities.Add(node.Tag as NWN2SpecialAbilityInfo);
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Relabels every selected node with the edited values, then writes the tree into the
        /// template.
        /// </summary>
        private void PropGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (m_KnownSAList.SelectedNodes.Count == 0)
            {
                return;
            }

            foreach (GTLTreeNode node in m_KnownSAList.SelectedNodes)
            {
                node.SubItems[1].Text = GetSAString((KnownSA)node.Tag);
            }

            RefreshNWN2Item();
        }

        /// <summary>
        /// When edits are pending, the user must confirm before the template is reset from its
        /// package and the tree is rebuilt; answering No changes nothing. Without pending edits the
        /// reset happens at once.
        /// </summary>
        private void OnResetToPackage(object sender, System.EventArgs e)
        {
            if (mb_NeedSave)
            {
                DialogResult dialog = MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒼᓙᓎᓌᓒᓊᓕᒪᓋᓒᓕᓒᓝᓒᓎᓜᒹᓊᓐᓎᓈᒫᓞᓝᓝᓘᓗᒻᓎᓜᓎᓝᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")), OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialog == DialogResult.Yes)
                {
                    m_KnownSAList.Nodes.Clear();
                    m_Item.ResetFromPackage();
                    RefreshSA();
                }
            }
            else
            {
                m_KnownSAList.Nodes.Clear();
                m_Item.ResetFromPackage();
                RefreshSA();
            }
        }

        /// <summary>
        /// The Delete key does the same as the remove button.
        /// </summary>
        private void OnKnownListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                OnRemoveSelected(sender, e);
            }
        }

        /// <summary>
        /// Activating items in the available list adds every selected item to the tree.
        /// </summary>
        private void OnKnownFeatListClicked(object sender, EventArgs e)
        {
            AddSelection();
        }



        #endregion
    }


}

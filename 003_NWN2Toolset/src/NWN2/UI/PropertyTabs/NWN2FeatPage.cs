/*
 * Shows a single creature template's feats in a four-column tree list (ID, name, category,
 * assigned checkbox) and lets the user add or remove them. The rows come from the loaded rules and
 * are narrowed by a category combo, a name substring and an assignment combo. Setting
 * SelectedObjects or changing a filter rebuilds the rows through RefreshFeatList, and
 * RefreshDisplay then either unticks everything (no single template) or ticks each row from the
 * creature's stats core. Ticking a box goes through featList_AfterCheck to SetFeatSelected, which
 * edits the template and redraws. Every handler does nothing until the Load event sets
 * _isInitialized, and the _listValid and _uiSetup flags record whether the combos and the rows
 * have already been built.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.Utils;
using OEIShared.IO.TalkTable;
using OEIShared.IO.TwoDA;

#endregion



namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	/// <summary>
	/// Property page hosted by the toolset's property grid; all editing goes straight to the
	/// selected NWN2CreatureTemplate.
	/// </summary>
	public class NWN2FeatPage : System.Windows.Forms.UserControl, INWN2PropertyPage
	{
        private System.Windows.Forms.Panel _panel;
        private System.Windows.Forms.ComboBox _comboCategory;
        private System.Windows.Forms.TextBox _textFilter;
        private System.Windows.Forms.Label _labelCategory;
        private System.Windows.Forms.Label _labelFilter;
        private System.Windows.Forms.Button button_ClearAll;
        private System.Windows.Forms.CheckBox _autoAddPrereqs;
        private System.Windows.Forms.GroupBox _groupFilter;
        private System.Windows.Forms.ComboBox _comboAssignment;
        private System.Windows.Forms.Label _labelAssignment;
        private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList featList;
        private System.Windows.Forms.Button _buttonSelectAll;
        private System.Windows.Forms.Button _buttonClickAll;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private NWN2Toolset.NWN2.Views.NWN2PropertyGrid _owningPropertyGrid;

        /// <summary>
        /// Objects the page edits. Editing is possible only when this is a one-element array
        /// holding an NWN2CreatureTemplate.
        /// </summary>
        private object[] _selectedObjects = null;

        /// <summary>
        /// Set by the Load handler outside design mode. Until then the SelectedObjects setter only
        /// stores the value, and every event handler returns at once.
        /// </summary>
        private bool _isInitialized = false;

        /// <summary>
        /// Set by RefreshDisplay to true only when a single creature template is selected.
        /// RefreshDisplay combines it with _readOnly to enable the controls.
        /// </summary>
        private bool _isTabVisible = false;

        /// <summary>
        /// True once SetupFeatLists has filled the two combo boxes. Nothing in this class sets it
        /// back to false, so the combos are filled only once.
        /// </summary>
        private bool _listValid = false;

        /// <summary>
        /// True only after RefreshFeatList has built the rows. It is cleared at the start of each
        /// rebuild, so a rebuild that throws leaves it false and NeutralDisplay or ActiveDisplay
        /// will try again.
        /// </summary>
        private bool _uiSetup = false;

        private bool _readOnly = false;

        /// <summary>
        /// None shows every feat, Assigned only feats the creature has, and Unassigned only feats
        /// it lacks. Count is the loop bound in SetupFeatLists and is never added to the combo.
        /// </summary>
        public enum AssignmentFilter
        {
            None,
            Assigned,
            Unassigned,
            Count
        }

        public NWN2FeatPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

        public void PageGotFocus()
        {
        }

        public void PageLostFocus()
        {
        }

        public NWN2Toolset.NWN2.Views.NWN2PropertyGrid OwningPropertyGrid
        {
            get
            {
                return _owningPropertyGrid;
            }
            set
            {
                _owningPropertyGrid = value;
            }
        }

        /// <summary>
        /// RefreshDisplay rebuilds rows only when _uiSetup is false, so rows that are already built
        /// keep their current name and category text.
        /// </summary>
        public void StringRefsUpdated()
        {
            RefreshDisplay();
        }

        public object[] SelectedObjects
        {
            get
            {
                return _selectedObjects;
            }
            set
            {
                // Array Equals is reference equality, so assigning the same array instance again
                // keeps the current checkmarks. A different array, or null after a non-null
                // selection, counts as a change.
                bool wasPrevious = (_selectedObjects != null) && (_selectedObjects.Equals(value) == false);
                _selectedObjects = value;

                if (_isInitialized)
                {
                    if (wasPrevious)
                    {
                        // Unticks the previous creature's feats before RefreshDisplay applies the
                        // new selection's state.
                        NeutralAll();
                    }

                    RefreshDisplay();
                }
            }
        }

        public bool IsTabVisible
        {
            get
            {
                return _isTabVisible;
            }
            set
            {
                _isTabVisible = value;
            }
        }

        /// <summary>
        /// Always reports false, and the setter ignores its value.
        /// </summary>
        public bool NeedsSaving
        {
            get
            {
                return false;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Hidden from the designer's property browser; it is set at run time by the host.
        /// </summary>
        [Browsable( false )]
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                // Only the controls in EnableControls follow this flag; the prerequisites checkbox
                // and the assignment combo are set by NeutralDisplay and ActiveDisplay.
                EnableControls(!_readOnly);
            }
        }

        public void ShutdownGraphics()
        {
        }


        /// <summary>
        /// Leaves _autoAddPrereqs and _comboAssignment untouched. The filter group is disabled as a
        /// whole, which covers the combos and the text box inside it.
        /// </summary>
        private void EnableControls( bool enabled )
        {
            button_ClearAll.Enabled = enabled;
            _buttonSelectAll.Enabled = enabled;
            _groupFilter.Enabled = enabled;
            featList.Enabled = enabled;
            _buttonClickAll.Enabled = enabled;
        }

        /// <summary>
        /// Returns null for no selection, for a multi-selection, or for a single object that is not
        /// a creature template. RefreshDisplay treats null as nothing to edit.
        /// </summary>
        private NWN2CreatureTemplate SelectedCreatureTemplate
        {
            get
            {
                if (_selectedObjects != null && _selectedObjects.Length == 1)
                {
                    return _selectedObjects[0] as NWN2CreatureTemplate;
                }
                else
                {
                    return null;
                }
            }
        }

        private enum FeatColumn
        {
            ID,
            Name,
            Category,
            Assigned
        }

        /// <summary>
        /// The returned keys equal the Name given to each GTLColumn in InitializeComponent, and
        /// they index both featList.Columns and each node's SubItems. Any value not listed falls
        /// back to the ID key.
        /// </summary>
        private string GetResourceName( FeatColumn col )
        {
            switch (col)
            {
            default:
            case FeatColumn.ID:
                return "FEAT_COL_ID";
            case FeatColumn.Name:
                return "FEAT_COL_NAME";
            case FeatColumn.Category:
                return "FEAT_COL_CATEGORY";
            case FeatColumn.Assigned:
                return "FEAT_COL_ASSIGNED";
            }
        }

        public NWN2Toolset.NWN2.Rules.FEAT_CATEGORY FilterCategory
        {
            get
            {
                // With no selection, or a non-category item, the result is FEAT_CATEGORY_INVALID,
                // which FeatMatchesFilter treats as "any category".
                if (_comboCategory.SelectedItem != null && _comboCategory.SelectedItem is NWN2Toolset.NWN2.Rules.FEAT_CATEGORY)
                {
                    return (NWN2Toolset.NWN2.Rules.FEAT_CATEGORY)_comboCategory.SelectedItem;
                }
                else
                {
                    return NWN2Toolset.NWN2.Rules.FEAT_CATEGORY.FEAT_CATEGORY_INVALID;
                }
            }
            set
            {
                _comboCategory.SelectedItem = value;
            }
        }

        public string FilterString
        {
            get
            {
                return _textFilter.Text;
            }
            set
            {
                _textFilter.Text = value;
            }
        }

        public AssignmentFilter FilterAssignment
        {
            get
            {
                // With no valid selection the result is None, which disables assignment filtering.
                if (_comboAssignment.SelectedItem != null && _comboAssignment.SelectedItem is AssignmentFilter)
                {
                    return (AssignmentFilter)_comboAssignment.SelectedItem;
                }
                else
                {
                    return AssignmentFilter.None;
                }
            }
            set
            {
                _comboAssignment.SelectedItem = value;
            }
        }

        public bool AutoAddPrereqs
        {
            get
            {
                return _autoAddPrereqs.Checked;
            }
            set
            {
                _autoAddPrereqs.Checked = value;
            }
        }

        /// <summary>
        /// Fills both combos once; later calls return true at once. Each combo is disabled while it
        /// is filled, and both selection-changed handlers require their combo to be enabled, so
        /// setting SelectedItem here does not trigger a rebuild partway through.
        /// </summary>
        private bool SetupFeatLists()
        {
            if (_listValid)
            {
                return true;
            }

            _comboCategory.Items.Clear();
            _comboCategory.Enabled = false;
            // The INVALID entry comes first and acts as the "all categories" choice.
            _comboCategory.Items.Add(FEAT_CATEGORY.FEAT_CATEGORY_INVALID);
            // The category entries are enum values 1 to 14, created by casting the index.
            for (int index = 1; index < 15; ++index)
            {
                FEAT_CATEGORY category = (FEAT_CATEGORY)index;
                _comboCategory.Items.Add(category);
            }
            _comboCategory.SelectedItem = FEAT_CATEGORY.FEAT_CATEGORY_INVALID;

            _comboAssignment.Items.Clear();
            _comboAssignment.Enabled = false;
            for (int index = 0; index < (int)AssignmentFilter.Count; ++index)
            {
                AssignmentFilter filter = (AssignmentFilter)index;
                _comboAssignment.Items.Add(filter);
            }

            _comboAssignment.SelectedItem = AssignmentFilter.None;

            _comboCategory.Enabled = true;
            _comboAssignment.Enabled = true;

            // Columns are sized once here; afterwards featList_Resize keeps them in step with the
            // control.
            ResizeFeatList();

            _listValid = true;
            return _listValid;
        }

        /// <summary>
        /// Checks run in order: null, invalid feat, category, assignment, then name. The assignment
        /// test is skipped when no single creature template is selected, so that filter then passes
        /// every feat.
        /// </summary>
        private bool FeatMatchesFilter( CNWFeat feat, NWN2Toolset.NWN2.Rules.FEAT_CATEGORY category, string filter, AssignmentFilter assignmentFilter )
        {
            if (feat == null)
            {
                return false;
            }
            if (feat.GetIsValidFeat() == NWN2Toolset.NWN2.Rules.NWN2RulesLib.FALSE)
            {
                // Not a valid feat.
                return false;
            }
            if (category != NWN2Toolset.NWN2.Rules.FEAT_CATEGORY.FEAT_CATEGORY_INVALID && category != feat.GetFeatCategory())
            {
                // Wrong category.
                return false;
            }
            if (assignmentFilter != AssignmentFilter.None)
            {
                NWN2CreatureTemplate creature = SelectedCreatureTemplate;
                if (creature != null)
                {
                    if( assignmentFilter == AssignmentFilter.Assigned )
                    {
                        if (!creature.HasFeat( feat.GetFeatID() ))
                        {
                            return false;
                        }
                    }
                    else if( assignmentFilter == AssignmentFilter.Unassigned)
                    {
                        if (creature.HasFeat(feat.GetFeatID()))
                        {
                            return false;
                        }
                    }
                }
            }
            // The name match is a case-insensitive substring test; for example, the filter "power"
            // matches a name "Power Attack". Feats whose talk-table string is null or empty always
            // pass this test.
            if (filter.Length > 0)
            {
                // The feat's name string reference is cast to uint to index the talk table.
                string featName = TalkTable.Instance[(uint)feat.GetName()].String;
                if( featName != null && featName.Length > 0 )
                {
                    if( featName.ToLower().IndexOf( filter.ToLower() ) == -1 )
                    {
                        // Didn't match the filter.
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds every row from the rules using the current filters. Each feat ID is stored as a
        /// ushort in both node.Tag and the Assigned sub-item's Tag. All checkboxes start unticked,
        /// and ApplyFeatList ticks them later. Returns false, and leaves _uiSetup false, if the
        /// combos cannot be set up.
        /// </summary>
        private bool RefreshFeatList()
        {
            _uiSetup = false;
            if (!SetupFeatLists())
            {
                return false;
            }

            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so drawing resumes
                // even if building a row throws.
                featList.BeginUpdate();

                featList.Nodes.Clear();

                // Get the rules
                CNWRules rules = NWN2RulesMgr.GetRules();

                // The filter values are read once before the loop, not once per feat.
                FEAT_CATEGORY cat = FilterCategory;
                string filter = FilterString;
                AssignmentFilter assignment = FilterAssignment;
                // Copy the list of items that meet our criteria.
                int numFeats = rules.GetNumFeats();
                // Feat IDs run from 0 to GetNumFeats() - 1, and each ID is tested against the
                // filters.
                for (ushort feat = 0; feat < numFeats; feat++)
                {
                    CNWFeat featData = rules.GetFeat(feat);
                    if (FeatMatchesFilter(featData, cat, filter, assignment) == true)
                    {
                        GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = new GlacialComponents.Controls.GlacialTreeList.GTLTreeNode();

                        featList.Nodes.Add(node);

                        // Create sub items.
                        CommonUtils.CreateSubItemsForTreeItem( node, featList );

                        // The reference points at the feat's row in feat.2da, and its string form
                        // supplies both the node text and the Name column.
                        TwoDAReference featRow = new TwoDAReference("feat.2da", "FEAT", true, feat);
                        node.Text = featRow.ToString();
                        node.Tag = feat;
                        // The ID column
                        node.SubItems[GetResourceName(FeatColumn.ID)].Text = feat.ToString();
                        // The Name Column
                        node.SubItems[GetResourceName(FeatColumn.Name)].Text = featRow.ToString();
                        // The Assigned Column
                        node.SubItems[GetResourceName(FeatColumn.Assigned)].Checked = false;
                        // Stored as a boxed ushort. featList_AfterCheck and ApplyFeatList unbox it
                        // with (ushort), which throws unless the Tag holds exactly a ushort.
                        node.SubItems[GetResourceName(FeatColumn.Assigned)].Tag = feat;
                        // The Category Column
                        uint categoryStrRef = featData.GetFeatCategoryStrRef();
                        // The category text comes from the talk table through the feat's category
                        // string reference.
                        string categoryString = TalkTable.Instance[categoryStrRef].String;
                        node.SubItems[GetResourceName(FeatColumn.Category)].Text = categoryString;

                    }
                }

                _uiSetup = true;
            }
            finally
            {
                featList.EndUpdate();
            }

            return _uiSetup;
        }

        /// <summary>
        /// Unticks every Assigned checkbox without touching the creature. The list is disabled
        /// while this runs, and featList_AfterCheck ignores events while the list is disabled, so
        /// any check events raised here do not remove feats.
        /// </summary>
        private void NeutralAll()
        {
            featList.Enabled = false;

            int count = featList.Nodes.Count;
            for (int item = 0; item < count; ++item)
            {
                GlacialComponents.Controls.GlacialTreeList.GTLTreeNode subNode = featList.Nodes[item];
                GlacialComponents.Controls.GlacialTreeList.GTLSubItem cat = subNode.SubItems[GetResourceName(FeatColumn.Assigned)];
                if (cat != null)
                {
                    cat.Checked = false;
                }
            }

            featList.Enabled = true;
        }

        /// <summary>
        /// Ticks each row whose feat the creature's stats core reports as owned. Like NeutralAll,
        /// it runs with the list disabled so the programmatic ticks are not treated as user edits.
        /// </summary>
        private void ApplyFeatList(NWN2Toolset.NWN2.Data.Templates.NWN2CreatureTemplate creature)
        {
            if (creature == null)
            {
                return;
            }

            try
            {
                featList.Enabled = false;
                // The stats core is disposed when the loop ends. The finally block below
                // re-enables the list even if a lookup throws.
                using (NWN2_CreatureStatsCore core = creature.GetStatsCore())
                {
                    int count = featList.Nodes.Count;
                    for (int item = 0; item < count; ++item)
                    {
                        GlacialComponents.Controls.GlacialTreeList.GTLTreeNode subNode = featList.Nodes[item];
                        if (subNode != null)
                        {
                            GlacialComponents.Controls.GlacialTreeList.GTLSubItem cat = subNode.SubItems[GetResourceName(FeatColumn.Assigned)];
                            if (cat != null)
                            {
                                ushort featID = (ushort)cat.Tag;
                                // HasFeat returns an int flag, and only NWN2RulesLib.TRUE counts
                                // as owned.
                                int hasFeat = core.HasFeat(featID, NWN2RulesLib.FALSE);
                                bool selected = ( hasFeat == NWN2RulesLib.TRUE );
                                cat.Checked = selected;
                            }
                        }
                    }
                }
            }
            finally
            {
                featList.Enabled = true;
            }
        }

        /// <summary>
        /// If the rules are not initialized yet, tab visibility keeps its previous value and only
        /// the enabled state of the controls is refreshed.
        /// </summary>
        private void RefreshDisplay()
        {
            // Make sure we have data
            if (NWN2RulesMgr.Initialized)
            {
                NWN2Toolset.NWN2.Data.Templates.NWN2CreatureTemplate creature = SelectedCreatureTemplate;
                if (creature == null)
                {
                    IsTabVisible = false;
                    NeutralDisplay();
                }
                else
                {
                    IsTabVisible = true;
                    ActiveDisplay(creature);
                }
            }

            EnableControls(IsTabVisible && !_readOnly);
        }

        /// <summary>
        /// Used when no single creature template is selected: the rows stay listed, unticked and
        /// read-only. The assignment combo is disabled before it is reset to None, so
        /// _assignmentSelected's Enabled check blocks a rebuild.
        /// </summary>
        private void NeutralDisplay()
        {
            if (!_uiSetup)
            {
                RefreshFeatList();
            }
            NeutralAll();

            button_ClearAll.Enabled = false;
            _autoAddPrereqs.Enabled = false;
            _buttonSelectAll.Enabled = false;
            _buttonClickAll.Enabled = false;
            _comboAssignment.Enabled = false;
            _comboAssignment.SelectedItem = AssignmentFilter.None;
        }

        /// <summary>
        /// Builds the rows if the last rebuild did not finish, then ticks the creature's feats and
        /// enables the editing controls.
        /// </summary>
        private void ActiveDisplay(NWN2Toolset.NWN2.Data.Templates.NWN2CreatureTemplate creature)
        {
            if (creature == null)
            {
                return;
            }

            if (!_uiSetup)
            {
                RefreshFeatList();
            }
            ApplyFeatList(creature);

            button_ClearAll.Enabled = true;
            _autoAddPrereqs.Enabled = true;
            _buttonSelectAll.Enabled = true;
            _buttonClickAll.Enabled = true;
            _comboAssignment.Enabled = true;
        }

        /// <summary>
        /// Called after the user ticks or unticks a row. AddFeat receives the current state of the
        /// prerequisites checkbox. When an assignment filter is active, the changed feat may no
        /// longer belong in the filtered rows, so they are rebuilt. ActiveDisplay then re-ticks
        /// every row from the template, so the list shows whatever the template now holds.
        /// </summary>
        private void SetFeatSelected( ushort feat, bool selected )
        {
            NWN2CreatureTemplate creature = SelectedCreatureTemplate;
            if (creature == null)
            {
                return;
            }
            if (selected)
            {
                // Add the feat.
                creature.AddFeat(feat, AutoAddPrereqs);
            }
            else
            {
                // Remove the feat.
                creature.RemoveFeat(feat);
            }
            if (FilterAssignment != AssignmentFilter.None)
            {
                RefreshFeatList();
            }
            ActiveDisplay(creature);
        }

        /// <summary>
        /// Asks for confirmation first; the dialog's default button is No (Button2). Only Yes
        /// clears the template's Feats collection, after which the display is refreshed the same
        /// way as in SetFeatSelected.
        /// </summary>
        private void ClearFeats()
        {
            NWN2Toolset.NWN2.Data.Templates.NWN2CreatureTemplate creature = SelectedCreatureTemplate;
            if (creature == null)
            {
                return;
            }

            string confirmationString = OEILocalization.RMManager.GetString(this.GetType(), "CLEAR_ALL_FEATS_CONFIRMATION_STRING");
            string confirmationCaption = OEILocalization.RMManager.GetString(this.GetType(), "CLEAR_ALL_FEATS_CONFIRMATION_CAPTION");
            DialogResult result = MessageBox.Show(this, confirmationString, confirmationCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Yes)
            {
                creature.Feats.Clear();

                if (FilterAssignment != AssignmentFilter.None)
                {
                    RefreshFeatList();
                }
                ActiveDisplay(creature);
            }
        }

        /// <summary>
        /// Passes both flags unchanged to AddGrantedFeats, then refreshes the display the same way
        /// as SetFeatSelected. The Select All button passes (true, false) and the other button
        /// passes (false, true).
        /// </summary>
        private void UpdateSelection( bool select, bool includePrereqs )
        {
            NWN2CreatureTemplate creature = SelectedCreatureTemplate;
            if (creature == null)
            {
                return;
            }
            creature.AddGrantedFeats( select, includePrereqs );
            if (FilterAssignment != AssignmentFilter.None)
            {
                RefreshFeatList();
            }
            ActiveDisplay(creature);
        }

        /// <summary>
        /// Keeps the ID and Assigned widths and splits the rest equally between Name and Category.
        /// Example: a width of 400 with ID 60 and Assigned 60 (+10 = 70) leaves 270, so each gets
        /// 135. Integer division drops an odd pixel, and widths are left unchanged when 50 or fewer
        /// pixels remain.
        /// </summary>
        private void ResizeFeatList()
        {
            int width = featList.Width;
            GlacialComponents.Controls.GlacialTreeList.GTLColumn idCol = featList.Columns[GetResourceName(FeatColumn.ID)];
            GlacialComponents.Controls.GlacialTreeList.GTLColumn nameCol = featList.Columns[GetResourceName(FeatColumn.Name)];
            GlacialComponents.Controls.GlacialTreeList.GTLColumn catCol = featList.Columns[GetResourceName(FeatColumn.Category)];
            GlacialComponents.Controls.GlacialTreeList.GTLColumn assignedCol = featList.Columns[GetResourceName(FeatColumn.Assigned)];
            // Resizing is skipped if any column key fails to resolve.
            if (idCol != null && nameCol != null && catCol != null && assignedCol != null)
            {
                int idWidth = idCol.Width;
                int checkWidth = assignedCol.Width + 10;
                // Distribute the remaining space between the Name and Category columns.
                int remainingWidth = width - (idWidth + checkWidth);

                if (remainingWidth > 50)
                {
                    nameCol.Width = remainingWidth / 2;
                    catCol.Width = remainingWidth / 2;
                }
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2FeatPage));
            GlacialComponents.Controls.GlacialTreeList.GTLColumn featID_col = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn featName_col = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn category_col = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn assigned_col = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            this._panel = new System.Windows.Forms.Panel();
            this.featList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
            this._groupFilter = new System.Windows.Forms.GroupBox();
            this._labelAssignment = new System.Windows.Forms.Label();
            this._comboAssignment = new System.Windows.Forms.ComboBox();
            this._labelFilter = new System.Windows.Forms.Label();
            this._labelCategory = new System.Windows.Forms.Label();
            this._textFilter = new System.Windows.Forms.TextBox();
            this._comboCategory = new System.Windows.Forms.ComboBox();
            this._buttonSelectAll = new System.Windows.Forms.Button();
            this._autoAddPrereqs = new System.Windows.Forms.CheckBox();
            this.button_ClearAll = new System.Windows.Forms.Button();
            this._buttonClickAll = new System.Windows.Forms.Button();
            this._panel.SuspendLayout();
            this._groupFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.Controls.Add(this.featList);
            this._panel.Controls.Add(this._groupFilter);
            this._panel.Controls.Add(this._buttonSelectAll);
            this._panel.Controls.Add(this._autoAddPrereqs);
            this._panel.Controls.Add(this.button_ClearAll);
            this._panel.Controls.Add(this._buttonClickAll);
            this._panel.Name = "_panel";
            // 
            // featList
            // 
            resources.ApplyResources(this.featList, "featList");
            featID_col.ImageIndex = -1;
            featID_col.ItemComparerType = GlacialComponents.Controls.GTLCommon.ItemComparerTypes.Int;
            featID_col.Name = "FEAT_COL_ID";
            featID_col.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
            resources.ApplyResources(featID_col, "featID_col");
            featID_col.Width = 60;
            featName_col.ImageIndex = -1;
            featName_col.Name = "FEAT_COL_NAME";
            resources.ApplyResources(featName_col, "featName_col");
            featName_col.Width = 160;
            category_col.ImageIndex = -1;
            category_col.Name = "FEAT_COL_CATEGORY";
            resources.ApplyResources(category_col, "category_col");
            category_col.Width = 120;
            assigned_col.CheckBoxes = true;
            assigned_col.ImageIndex = -1;
            assigned_col.Name = "FEAT_COL_ASSIGNED";
            resources.ApplyResources(assigned_col, "assigned_col");
            assigned_col.Width = 60;
            this.featList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            featID_col,
            featName_col,
            category_col,
            assigned_col});
            this.featList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
            this.featList.Name = "featList";
            this.featList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
            this.featList.SelectionColor = System.Drawing.SystemColors.Highlight;
            this.featList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
            this.featList.AfterCheck += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.featList_AfterCheck);
            this.featList.Resize += new System.EventHandler(this.featList_Resize);
            // 
            // _groupFilter
            // 
            resources.ApplyResources(this._groupFilter, "_groupFilter");
            this._groupFilter.Controls.Add(this._labelAssignment);
            this._groupFilter.Controls.Add(this._comboAssignment);
            this._groupFilter.Controls.Add(this._labelFilter);
            this._groupFilter.Controls.Add(this._labelCategory);
            this._groupFilter.Controls.Add(this._textFilter);
            this._groupFilter.Controls.Add(this._comboCategory);
            this._groupFilter.Name = "_groupFilter";
            this._groupFilter.TabStop = false;
            // 
            // _labelAssignment
            // 
            resources.ApplyResources(this._labelAssignment, "_labelAssignment");
            this._labelAssignment.Name = "_labelAssignment";
            // 
            // _comboAssignment
            // 
            this._comboAssignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._comboAssignment, "_comboAssignment");
            this._comboAssignment.Name = "_comboAssignment";
            this._comboAssignment.SelectedIndexChanged += new System.EventHandler(this._assignmentSelected);
            // 
            // _labelFilter
            // 
            resources.ApplyResources(this._labelFilter, "_labelFilter");
            this._labelFilter.Name = "_labelFilter";
            // 
            // _labelCategory
            // 
            resources.ApplyResources(this._labelCategory, "_labelCategory");
            this._labelCategory.Name = "_labelCategory";
            // 
            // _textFilter
            // 
            resources.ApplyResources(this._textFilter, "_textFilter");
            this._textFilter.Name = "_textFilter";
            this._textFilter.TextChanged += new System.EventHandler(this.textFilter_TextChanged);
            // 
            // _comboCategory
            // 
            this._comboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._comboCategory, "_comboCategory");
            this._comboCategory.Name = "_comboCategory";
            this._comboCategory.SelectedIndexChanged += new System.EventHandler(this.categoryCombo_SelectedIndexChanged);
            // 
            // _buttonSelectAll
            // 
            resources.ApplyResources(this._buttonSelectAll, "_buttonSelectAll");
            this._buttonSelectAll.Name = "_buttonSelectAll";
            this._buttonSelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
            // 
            // _autoAddPrereqs
            // 
            resources.ApplyResources(this._autoAddPrereqs, "_autoAddPrereqs");
            this._autoAddPrereqs.Checked = true;
            this._autoAddPrereqs.CheckState = System.Windows.Forms.CheckState.Checked;
            this._autoAddPrereqs.Name = "_autoAddPrereqs";
            // 
            // button_ClearAll
            // 
            resources.ApplyResources(this.button_ClearAll, "button_ClearAll");
            this.button_ClearAll.Name = "button_ClearAll";
            this.button_ClearAll.Click += new System.EventHandler(this.button_ClearAll_Click);
            // 
            // _buttonClickAll
            // 
            resources.ApplyResources(this._buttonClickAll, "_buttonClickAll");
            this._buttonClickAll.Name = "_buttonClickAll";
            this._buttonClickAll.Click += new System.EventHandler(this.button_SelectGranted_Click);
            // 
            // NWN2FeatPage
            // 
            this.Controls.Add(this._panel);
            this.Name = "NWN2FeatPage";
            resources.ApplyResources(this, "$this");
            this.VisibleChanged += new System.EventHandler(this.NWN2FeatPage_VisibleChanged);
            this.Load += new System.EventHandler(this.NWN2FeatPage_Load);
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._groupFilter.ResumeLayout(false);
            this._groupFilter.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// Like every handler below, it returns in design mode and before Load. The Enabled checks
        /// skip selection changes made while SetupFeatLists fills the combo or while NeutralAll or
        /// ApplyFeatList have disabled the list. Rows are rebuilt before RefreshDisplay re-ticks
        /// them.
        /// </summary>
        private void categoryCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true && sender == _comboCategory && _comboCategory.Enabled && featList.Enabled)
            {
                RefreshFeatList();
                RefreshDisplay();
            }
        }

        /// <summary>
        /// Runs on every text change, so each keystroke rebuilds the whole list.
        /// </summary>
        private void textFilter_TextChanged(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true && featList.Enabled && sender == _textFilter && _textFilter.Enabled)
            {
                RefreshFeatList();
                RefreshDisplay();
            }
        }

        /// <summary>
        /// ClearFeats shows the confirmation dialog.
        /// </summary>
        private void button_ClearAll_Click(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true && sender == button_ClearAll && button_ClearAll.Enabled)
            {
                ClearFeats();
            }
        }

        /// <summary>
        /// The Enabled check skips the reset to None made in NeutralDisplay, which disables the
        /// combo first.
        /// </summary>
        private void _assignmentSelected(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true && sender == _comboAssignment && _comboAssignment.Enabled)
            {
                RefreshFeatList();
                RefreshDisplay();
            }
        }

        /// <summary>
        /// Each time the page becomes visible, the rows are rebuilt and ticked again, so filters
        /// and creature state applied while it was hidden take effect.
        /// </summary>
        private void NWN2FeatPage_VisibleChanged(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true)
            {
                RefreshFeatList();
                RefreshDisplay();
            }
        }

        /// <summary>
        /// Turns a user tick into a template edit. The feat ID comes from the Assigned sub-item's
        /// Tag, and the new state from its Checked value. The featList.Enabled test skips ticks set
        /// in code by NeutralAll and ApplyFeatList.
        /// </summary>
        private void featList_AfterCheck(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true && featList.Enabled && e != null)
            {
                GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = e.TreeNode;
                if (node != null)
                {
                    GlacialComponents.Controls.GlacialTreeList.GTLSubItem cat = node.SubItems[GetResourceName(FeatColumn.Assigned)];
                    if (cat != null)
                    {
                        ushort featID = (ushort)cat.Tag;
                        bool selected = cat.Checked;
                        SetFeatSelected(featID, selected);
                    }
                }
            }
        }

        /// <summary>
        /// Skips resizing while the list is disabled or the page is hidden; SetupFeatLists sizes
        /// the columns once on the first build.
        /// </summary>
        private void featList_Resize(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true && featList.Enabled)
            {
                ResizeFeatList();
            }
        }

        /// <summary>
        /// Acts only on a click from this button while it is enabled.
        /// </summary>
        private void button_SelectAll_Click(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if( this.Visible == true  && sender == _buttonSelectAll && _buttonSelectAll.Enabled )
            {
                // Select with no pre-reqs.
                UpdateSelection( true, false );
            }
        }

        /// <summary>
        /// Acts only on a click from this button while it is enabled.
        /// </summary>
        private void button_SelectGranted_Click(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode || !_isInitialized)
            {
                return;
            }
            if (this.Visible == true && sender == _buttonClickAll && _buttonClickAll.Enabled)
            {
                // Select with pre-reqs
                UpdateSelection( false, true );
            }
        }


        /// <summary>
        /// This is the only place _isInitialized becomes true. It stays false in design mode, so
        /// the page then never refreshes.
        /// </summary>
        private void NWN2FeatPage_Load(object sender, System.EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode)
            {
                return;
            }
            _isInitialized = true;
        }
    }
}

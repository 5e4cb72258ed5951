/*
 * Shows and edits the spells that one selected creature template holds for each of its
 * spellcasting classes. On Load it builds a sorted list of the valid spells from the rules.
 * ReloadSpells then walks the template's classes, adds one toolbar button per spellcasting class,
 * and fills a node collection per button in m_tablePackages. Switching buttons stores the visible
 * tree nodes, with their counts, under the previous button's index and restores the new button's
 * nodes. Every edit (add, remove, count or property change) ends in UpdateUIDataModel, which
 * clears the template's spells and re-adds them from the visible tree and the other buttons'
 * stored collections.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using GlacialComponents.Controls.GTLCommon;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;
using System.Windows.Forms;
using OEIShared.IO.TalkTable;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.UI;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.IO;
using OEILocalization;
using TD.SandBar;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	/// <summary>
	/// Implements INWN2PropertyPage, so the owning grid drives the page through SelectedObjects,
	/// ReadOnly and StringRefsUpdated rather than calling the reload methods directly.
	/// </summary>
	public class NWN2CreatureSpellsPage : System.Windows.Forms.UserControl, INWN2PropertyPage
	{
		#region Member Variables

		private Panel pnlMain;


		private NumericUpDown nudSpellLevels;
		private Label stSpellLevelsLabel;
		private Label label1;
		private Label label2;
		private PropertyGrid m_prtGridObjectProperties;
		private Button btnRemoveFromList;
		private Button btnMemorizeSpells;
		private ListView lstAvailableSpells;
		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList tLSpells;
		private IContainer components;

		/// <summary>
		/// Class ID whose spell levels filter the available list. It stays 0 until ReloadSpells
		/// finds a spellcaster class, and it is replaced when a class button is activated.
		/// </summary>
		byte m_nSelectedClassID = 0;

		NWN2Toolset.NWN2.Rules.CNWRules m_NWN2Rules = null;
		private CheckBox cbShowProhibited;
		/// <summary>
		/// Cached from CreatureTemplate at each ReloadSpells and kept after the selection changes,
		/// which lets the SelectedObjects setter still write edits to the previous template.
		/// </summary>
		NWN2Toolset.NWN2.Data.Templates.NWN2CreatureTemplate m_CreatureTemplate = null;
		private Button btnClearSpells;
		
		// if we need are dosaving
		bool m_bNeedsSaving=false;
		private TD.SandBar.SandBarManager m_SandBarManager;
		private TD.SandBar.ToolBarContainer DockR;
		private TD.SandBar.ToolBarContainer DockL;
		private TD.SandBar.ToolBarContainer DockT;
		private TD.SandBar.ToolBarContainer DockB;
		private TD.SandBar.ToolBar toolSandColumn1;

		bool m_bReadOnly = false;

		/// <summary>
		/// Stores the list of valid spells from the rules, sorted
		/// </summary>
		List<SpellRules> m_spellList = new List<SpellRules>();

		/// <summary>
		/// Keeps track of the packages/classes the creatures has
		/// </summary>
		Hashtable m_tablePackages = new Hashtable();

		/// <summary>
		/// Keeps track of listed classes within m_tablePackages
		/// </summary>
		List<int> m_listIndexes = new List<int>();

		/// <summary>
		/// True when the current class has memorized spells; copied into the Enabled state of each
		/// embedded count editor when it is shown.
		/// </summary>
		bool m_bVariableSpellCount = true;
		NWN2PropertyGrid m_owningPropertyGrid;
		/// <summary>
		/// Set by Load. Until then, SelectedObjects and VisibleChanged skip reloading, because
		/// m_NWN2Rules and m_spellList are not yet filled.
		/// </summary>
		bool m_bLoaded = false;
		bool m_isTabVisible = false;
		#endregion



		#region Constructor

		public NWN2CreatureSpellsPage()
		{
			// Must run before the item height is set, since it creates tLSpells.
			InitializeComponent();

			// set the height of the tree list items to allow room for embedded controls to show properly.
			tLSpells.MinimumItemHeight = 22;
		}

		#endregion

		#region System Overrides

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

		#endregion

		#region PropertyTab Implemenatation

		public void PageGotFocus()
		{
		}

		public void PageLostFocus()
		{
		}

		public NWN2Toolset.NWN2.Views.NWN2PropertyGrid OwningPropertyGrid
		{
			get{return m_owningPropertyGrid;}
			set{m_owningPropertyGrid = value;}
		}

		public void StringRefsUpdated()
		{
			// The list is cleared so the Load handler rebuilds it rather than appending a second
			// copy of every spell.
			m_spellList.Clear();
			NWN2CreatureSpellsPage_Load( this, new EventArgs() );
		}

		object[] m_selectedObjects = null;

		public object[] SelectedObjects
		{
			get { return m_selectedObjects; }
			set
			{
				if ( m_selectedObjects != null && value != null )
				{
					m_selectedObjects.Equals( value );
				}				

				//save what we were editing before ...
				if( value != null && value.Length == 0 && m_CreatureTemplate != null  )
				{
					// An empty array with a cached template writes the current tree back to that
					// template before the selection is replaced; a null value skips this save.
					btnMemorizeSpells_Click( null, null );
				}

				m_selectedObjects = value;
				// The reload reads m_selectedObjects, so the assignment must come first.
				if( m_bLoaded )
					ReloadSpells();
			}
		}

		public bool NeedsSaving
		{
			get{return m_bNeedsSaving;}
			set{m_bNeedsSaving = value;}
		}

		[Browsable(false)]

		public bool ReadOnly
		{
			get{return m_bReadOnly;}
			set
			{
				m_bReadOnly = value;
				// Besides the buttons, this toggles any embedded count control currently present
				// in the tree's level column.
				EnableButtons(!m_bReadOnly);
			}
		}
		
		public void ShutdownGraphics()
		{
		}


		#endregion

		#region Event Handlers


		/// <summary>
		/// Gets the creature template being edited, if exactly one is selected
		/// </summary>
		private NWN2CreatureTemplate CreatureTemplate
		{
			get
			{
				// Null for no selection, for several selected objects, or for an object that is
				// not a creature template.
				if(
					m_selectedObjects != null &&
					m_selectedObjects.Length == 1 )
				{
					return m_selectedObjects[0] as NWN2CreatureTemplate; 
				}

				return null;
			}
		}

		private void EnableButtons(bool bEnabled)
		{
			btnClearSpells.Enabled = bEnabled;
			btnRemoveFromList.Enabled = bEnabled;
			btnMemorizeSpells.Enabled = bEnabled;
			m_prtGridObjectProperties.Enabled = bEnabled;

			// GetColumnIndex gives -1 when the column is absent, and nodes without a live embedded
			// control are skipped.
			int nButtonColumn = tLSpells.Columns.GetColumnIndex("colLevel");
			if(nButtonColumn >= 0)
			{
				foreach(GTLTreeNode node in tLSpells.Nodes)
				{
					GTLSubItem subItem = node.SubItems[nButtonColumn];
					if(subItem != null && subItem.Control != null)
					{
						subItem.Control.Enabled = bEnabled;
					}
				}
			}
		}

		/// <summary>
		/// Position of the checked toolbar button, or -1 when none is checked; used as the key into
		/// m_tablePackages and the index into m_listIndexes.
		/// </summary>
		private int ClassIndex()
		{
			for (int i = 0; i < toolSandColumn1.Items.Count; i++)
			{
				ButtonItem button = toolSandColumn1.Items[i] as ButtonItem;
				if (button.Checked)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Read before the loop unchecks buttons, so nLast is the button that was active before
		/// this click.
		/// </summary>
		private void Class_Activate(object sender, EventArgs e)
		{
			int nIdx = -1;
			CNWClass Class = null;
			int nLast = ClassIndex();
			
			//cycle through all buttons and uncheck if not the clicked button (only one class can be selected at a time)
			for (int i = 0; i < toolSandColumn1.Items.Count; i++)
			{
				ButtonItem button = toolSandColumn1.Items[i] as ButtonItem;
				button.Checked = (sender == button);

				//If the button is checked then record its class
				if (button.Checked)
				{
					nIdx = i;
					Class = button.Tag as CNWClass;
				}
			}

			// no class selected, nothing else to do
			if(nIdx == -1)
				return;
		
			// Copies the live NumericUpDown value into SubItems[0].Tag so the count survives when
			// the control goes away. The nodes go into a new collection, so the Nodes.Clear below
			// does not empty the stored copy. For example, a switch from button 0 to button 1
			// stores the visible nodes under key 0 and loads key 1.
			if(tLSpells.Nodes.Count > 0 || m_tablePackages.ContainsKey(nLast))
			{
				GTLTreeNodeCollection nodes = new GTLTreeNodeCollection((GTLTreeNode)null);
				// create a copy of the node collection
				foreach (GTLTreeNode node in tLSpells.Nodes)
				{
					if(node.SubItems[0].Control != null)
					{
						node.SubItems[0].Tag = (int)(node.SubItems[0].Control as NumericUpDown).Value;
					}
						nodes.Add(node);
				}
				if(!m_tablePackages.ContainsKey(nLast))
					m_tablePackages.Add(nLast, nodes);
				else
					m_tablePackages[nLast] = nodes;

			}
			tLSpells.Nodes.Clear();
			if(m_tablePackages.ContainsKey(nIdx))
			{
				foreach(GTLTreeNode node in m_tablePackages[nIdx] as GTLTreeNodeCollection)
				{
					tLSpells.Nodes.Add(node);
				}
			}

			// When a button's Tag is not a CNWClass, the nodes are still swapped, but the class ID
			// and the available list stay as they were.
			if(Class == null)
				return;

			if(Class.GetHasMemorizedSpells() == (int)NWN2RulesLib.TRUE)
				m_bVariableSpellCount = true;
			else
				m_bVariableSpellCount = false;

			// The new class ID changes which spell levels ReloadUI matches, so the available list
			// is rebuilt for that class.
			m_nSelectedClassID = (byte)Class.GetClassID();
			ReloadUI();
		}

		/// <summary>
		/// Adds a button and an empty collection keyed by the current count. Because
		/// ClearClassLevels empties both together, each key equals the position of its button. The
		/// first button added is checked and activated, which sets the class ID and fills the tree.
		/// </summary>
		private void AddClassLevel(string strText, object tag)
		{
			ButtonItem button = new ButtonItem();
			button.Text = strText;
			button.Tag = tag;
			button.Activate += new EventHandler(Class_Activate);
			toolSandColumn1.Items.Add(button);
			m_tablePackages.Add(m_tablePackages.Count, new GTLTreeNodeCollection((GTLTreeNode)null));
			pnlMain.Visible = true;

			if(ClassIndex() == -1)
			{
				button.Checked = true;
				Class_Activate(button, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Hides the panel, so a creature without spellcasting classes shows only the empty
		/// toolbar.
		/// </summary>
		private void ClearClassLevels()
		{
			toolSandColumn1.Items.Clear();
			m_tablePackages.Clear();
			tLSpells.Nodes.Clear();
			pnlMain.Visible = false;
		}

		/// <summary>
		/// Asks only when edits are pending and a template is cached. The flag is cleared whatever
		/// the answer, so the question is not repeated for the same edits.
		/// </summary>
		public void PromptToSave()
		{
			if (m_bNeedsSaving && m_CreatureTemplate != null)
			{
				string messageText = RMManager.GetString(this.GetType(), "STR_MSG_MEMORIZED_SPELL_QUESTION");
				DialogResult result = MessageBox.Show(
					String.Format(messageText, m_CreatureTemplate.Name), 
					RMManager.GetString(this.GetType(), "STR_MSG_MEMORIZED_SPELL_TITLE"),
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					btnMemorizeSpells_Click(null, null);
				}
				m_bNeedsSaving = false;
			}
		}

		/// <summary>
		/// Rebuilds the page from the currently selected template, discarding the stored per-button
		/// collections.
		/// </summary>
		private void ReloadSpells()
		{
			m_CreatureTemplate = CreatureTemplate;
			ClearClassLevels();
			m_listIndexes.Clear();
			// Stays false unless a spellcaster class is found below.
			IsTabVisible = false;

			if(m_CreatureTemplate == null)
			{
				return;
			}

			if(tLSpells.SelectedNodes.Count == 0)
			{
				m_prtGridObjectProperties.SelectedObjects = null;
			}			

			// Reset so that the first spellcaster class found sets the ID.
			m_nSelectedClassID = 0;

			using (NWN2_CreatureStatsCore currentStats = m_CreatureTemplate.GetStatsCore())
			{            
				int nAddClassCount = 0;
				using (new OEIWaitCursor())
				{
					// Bounded both by the class count in the stats and by CNUMMULTICLASS.
					for (byte nClassNum = 0; nClassNum < currentStats.GetNumClasses() && nClassNum < NWN2RulesLib.CNUMMULTICLASS; ++nClassNum)
					{
						// Get info for current class.
						byte nClassID = currentStats.GetClass(nClassNum);

						CNWClass pClass = m_NWN2Rules.GetClass(nClassID);

						// Non-casters still advance nAddClassCount, so m_listIndexes holds class
						// slot positions, not button positions. For example, with slot 0 a
						// non-caster and slot 1 a caster, button 0 maps to slot 1 and
						// m_listIndexes is [1].
						if (pClass.IsSpellCasterClass() != (int)NWN2RulesLib.TRUE)
						{
							nAddClassCount++;
							continue;
						}

						//mark it visible so uses can select class for auto equip
						//and such dispite pre-existing spell lists
						IsTabVisible = true;


						if(m_nSelectedClassID == 0)
							m_nSelectedClassID = nClassID;

						// The button text is the class name from the talk table, followed by ":",
						// the class level and ")".
						AddClassLevel(
							OEIShared.IO.TalkTable.TalkTable.Instance[pClass.GetName()].String + ":" +
							currentStats.GetClassLevel(nClassNum, 0).ToString() + ")",
							pClass);
						

						m_listIndexes.Add(nAddClassCount);

						// Only the first class slot sets this here; the automatic activation in
						// AddClassLevel also sets it for the first button.
						if(nClassNum == 0)
						{
							if(pClass.GetHasMemorizedSpells() == (int)NWN2RulesLib.TRUE)
								m_bVariableSpellCount = true;
							else
								m_bVariableSpellCount = false;
						}

						// Asks the template about every spell at every level for this slot, so the
						// cost is spell levels times the number of valid spells per caster class.
						for(byte j = 0; j < NWN2RulesLib.CNWSPELL_NUM_LEVELS; j++)
						{
							for(int i = 0; i < m_spellList.Count; i++)
							{
								bool bHasSpell;
								int nCount;
								m_CreatureTemplate.GetHasSpell(nClassNum, j, m_spellList[i].Row, out bHasSpell, out nCount);
								if(bHasSpell == true)
								{
									AddSpell( m_spellList[i], j, nAddClassCount, nCount );									
								}
							}
						}
						nAddClassCount++;
					}
				}
			}
			// Rebuilds the available list once all classes are loaded, using the class ID chosen
			// above.
			ReloadUI();
		}

		/// <summary>
		/// Rebuilds the available list for m_nSelectedClassID. With the checkbox checked, only
		/// spells whose level for that class equals the spinner are listed. Unchecked, every other
		/// spell is added in red as well.
		/// </summary>
		private void ReloadUI()
		{
			KnownSpell objSpell;
			ListViewItem objListItem;
			using(new OEIWaitCursor())
			{
				try 
				{
					lstAvailableSpells.BeginUpdate();
					lstAvailableSpells.Clear();

					// Returning inside the try still runs the finally block, so EndUpdate is
					// always paired with BeginUpdate.
					if(this.m_spellList.Count == 0)
						return;

					foreach (SpellRules spell in m_spellList)
					{
						// GetSpellLevel gives the spell's level for the selected class, compared
						// against the spinner's 0 to 9 value.
						if(spell.Spell.GetSpellLevel(m_nSelectedClassID) == this.nudSpellLevels.Value)
						{
							objListItem = new ListViewItem();
							objSpell = new KnownSpell();
							objSpell.SpellID = spell.Row;
							objSpell.Spell = new TwoDAReference("iprp_spells", "Name", true, objSpell.SpellID);
							objSpell.SpellName = objSpell.Spell.ToString();
							objSpell.SpellLevel = spell.Spell.GetSpellLevel(this.m_nSelectedClassID);
							objListItem.Tag = objSpell;
							objListItem.Text = StripTags(objSpell.Spell.ToString());
							lstAvailableSpells.Items.Add(objListItem);
						}
						else if (! this.cbShowProhibited.Checked)
					{
						// Check to see if prohibited
						ListViewItem objItem = new ListViewItem();
						// Red marks entries whose level for this class differs from the selected
						// level.
						objItem.ForeColor = Color.Red;
						KnownSpell objTest = new KnownSpell();
						objTest.SpellID = spell.Row;
						objTest.Spell = new TwoDAReference("iprp_spells", "Name", true, objTest.SpellID);
						objTest.SpellLevel = spell.Spell.GetSpellLevel(this.m_nSelectedClassID);
						objTest.SpellName = objTest.Spell.ToString();
						objItem.Text = StripTags(objTest.Spell.ToString());
						objItem.Tag = objTest;
						lstAvailableSpells.Items.Add(objItem); 
					}
					}
				}
				finally 
				{
					lstAvailableSpells.EndUpdate();
				}
			}
		}
		
		/// <summary>
		/// classID is a class slot. Its button position is found with m_listIndexes.IndexOf, and
		/// that position selects the collection in m_tablePackages.
		/// </summary>
		private void AddSpell(SpellRules spell, byte nClassLevel, int classID, int nStackSize)
		{
			// Add the spell to the template if required
			if(m_listIndexes.IndexOf(classID) >= m_tablePackages.Count)
				return;

			// Creates one node for each NWN2SpellInfo the template returns for this spell row,
			// copying its metamagic and flags. Every node gets the same level and stack count.
			List<NWN2SpellInfo> spells = m_CreatureTemplate.GetSpells(spell.Row);
			foreach(NWN2SpellInfo s in spells)
			{
				GTLTreeNode node = new GTLTreeNode();
				GTLSubItem subItemLevel = new GTLSubItem();
				GTLSubItem subItemName = new GTLSubItem();
				KnownSpell objSpell = new KnownSpell();
				objSpell.SpellID = spell.Row;
				objSpell.SpellLevel = nClassLevel;
				objSpell.Spell = new TwoDAReference("iprp_spells", "Name", true, objSpell.SpellID);
				objSpell.SpellName = StripTags(objSpell.Spell.ToString());
				if(s != null)
				{
					objSpell.Metamagic = s.Metamagic;
					objSpell.Readied = s.Readied;
					objSpell.Spontaneous = s.Spontaneous;
					objSpell.Unlimited = s.Unlimited;
				}

				subItemName.Text = ReconstructSpellText(objSpell);
				// The name subitem keeps the class slot and the level subitem keeps the stack
				// count; UpdateUIDataModel passes both back to the template.
				subItemName.Tag = classID;
				subItemLevel.Tag = nStackSize;
				node.Tag = objSpell;
				subItemName.Text = ReconstructSpellText(objSpell);
				node.SubItems.Add(subItemLevel);
				node.SubItems.Add(subItemName);
				(m_tablePackages[m_listIndexes.IndexOf(classID)] as GTLTreeNodeCollection).Add(node);
				// Only nodes of the checked button go into the visible tree; the others wait in
				// their collection until Class_Activate restores them.
				if(m_listIndexes.IndexOf(classID) == ClassIndex())
				{
					tLSpells.Nodes.Add(node);
				}
			}
		}

		/// <summary>
		/// Matches on the displayed text of the name column, so metamagic or flag suffixes must
		/// match too.
		/// </summary>
		bool HasSpell(string name)
		{
			for (int i = 0; i < tLSpells.Nodes.Count; i++)
			{
				if(tLSpells.Nodes[i].SubItems[1].Text == name)
					return true;
			}
			return false;
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2CreatureSpellsPage));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn1 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn2 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.btnClearSpells = new System.Windows.Forms.Button();
			this.stSpellLevelsLabel = new System.Windows.Forms.Label();
			this.cbShowProhibited = new System.Windows.Forms.CheckBox();
			this.tLSpells = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.nudSpellLevels = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_prtGridObjectProperties = new System.Windows.Forms.PropertyGrid();
			this.btnRemoveFromList = new System.Windows.Forms.Button();
			this.btnMemorizeSpells = new System.Windows.Forms.Button();
			this.lstAvailableSpells = new System.Windows.Forms.ListView();
			this.m_SandBarManager = new TD.SandBar.SandBarManager(this.components);
			this.DockL = new TD.SandBar.ToolBarContainer();
			this.DockR = new TD.SandBar.ToolBarContainer();
			this.DockB = new TD.SandBar.ToolBarContainer();
			this.DockT = new TD.SandBar.ToolBarContainer();
			this.toolSandColumn1 = new TD.SandBar.ToolBar();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudSpellLevels)).BeginInit();
			this.DockT.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.btnClearSpells);
			this.pnlMain.Controls.Add(this.stSpellLevelsLabel);
			this.pnlMain.Controls.Add(this.cbShowProhibited);
			this.pnlMain.Controls.Add(this.tLSpells);
			this.pnlMain.Controls.Add(this.nudSpellLevels);
			this.pnlMain.Controls.Add(this.label1);
			this.pnlMain.Controls.Add(this.label2);
			this.pnlMain.Controls.Add(this.m_prtGridObjectProperties);
			this.pnlMain.Controls.Add(this.btnRemoveFromList);
			this.pnlMain.Controls.Add(this.btnMemorizeSpells);
			this.pnlMain.Controls.Add(this.lstAvailableSpells);
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel1_Paint);
			// 
			// btnClearSpells
			// 
			resources.ApplyResources(this.btnClearSpells, "btnClearSpells");
			this.btnClearSpells.Name = "btnClearSpells";
			this.btnClearSpells.UseVisualStyleBackColor = true;
			this.btnClearSpells.Click += new System.EventHandler(this.btnClearSpells_Click);
			// 
			// stSpellLevelsLabel
			// 
			resources.ApplyResources(this.stSpellLevelsLabel, "stSpellLevelsLabel");
			this.stSpellLevelsLabel.Name = "stSpellLevelsLabel";
			this.stSpellLevelsLabel.Click += new System.EventHandler(this.SpellLevelLabel_Click);
			// 
			// cbShowProhibited
			// 
			resources.ApplyResources(this.cbShowProhibited, "cbShowProhibited");
			this.cbShowProhibited.Checked = true;
			this.cbShowProhibited.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbShowProhibited.Name = "cbShowProhibited";
			this.cbShowProhibited.UseVisualStyleBackColor = true;
			this.cbShowProhibited.CheckedChanged += new System.EventHandler(this.ckShowProhibited_CheckedChanged);
			// 
			// tLSpells
			// 
			this.tLSpells.AllowColumnReorder = true;
			this.tLSpells.AllowDrop = true;
			resources.ApplyResources(this.tLSpells, "tLSpells");
			this.tLSpells.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			gtlColumn1.BackColor = System.Drawing.Color.White;
			gtlColumn1.EmbeddedControlType = GlacialComponents.Controls.GTLCommon.GEmbeddedControlTypes.NumericUpDown;
			gtlColumn1.EmbeddedDisplayConditions = GlacialComponents.Controls.GTLCommon.GEmbeddedDisplayConditions.OnClick;
			gtlColumn1.ForeColor = System.Drawing.Color.Black;
			gtlColumn1.ImageIndex = -1;
			gtlColumn1.Name = "colLevel";
			resources.ApplyResources(gtlColumn1, "gtlColumn1");
			gtlColumn1.Width = 25;
			gtlColumn2.BackColor = System.Drawing.Color.White;
			gtlColumn2.ForeColor = System.Drawing.Color.Black;
			gtlColumn2.ImageIndex = -1;
			gtlColumn2.Name = "colName";
			resources.ApplyResources(gtlColumn2, "gtlColumn2");
			gtlColumn2.Width = 190;
			this.tLSpells.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            gtlColumn1,
            gtlColumn2});
			this.tLSpells.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.tLSpells.Indent = 0;
			this.tLSpells.MultiSelect = true;
			this.tLSpells.Name = "tLSpells";
			this.tLSpells.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.tLSpells.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.tLSpells.ShowPlusMinus = false;
			this.tLSpells.ShowRootLines = false;
			this.tLSpells.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.tLSpells.Click += new System.EventHandler(this.TLSpells_Click);
			this.tLSpells.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tLSpells_KeyDown);
			this.tLSpells.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.tLSpells_SelectedIndexChanged);
			this.tLSpells.EmbeddedControlHide += new GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventHandler(this.tLSpells_EmbeddedControlHide);
			this.tLSpells.EmbeddedControlShow += new GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventHandler(this.tLSpells_EmbeddedControlShow);
			// 
			// nudSpellLevels
			// 
			this.nudSpellLevels.BackColor = System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources(this.nudSpellLevels, "nudSpellLevels");
			this.nudSpellLevels.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
			this.nudSpellLevels.Name = "nudSpellLevels";
			this.nudSpellLevels.ReadOnly = true;
			this.nudSpellLevels.ValueChanged += new System.EventHandler(this.nudSpellLevels_ValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// m_prtGridObjectProperties
			// 
			resources.ApplyResources(this.m_prtGridObjectProperties, "m_prtGridObjectProperties");
			this.m_prtGridObjectProperties.Name = "m_prtGridObjectProperties";
			this.m_prtGridObjectProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyValueChanged);
			// 
			// btnRemoveFromList
			// 
			resources.ApplyResources(this.btnRemoveFromList, "btnRemoveFromList");
			this.btnRemoveFromList.Name = "btnRemoveFromList";
			this.btnRemoveFromList.UseVisualStyleBackColor = true;
			this.btnRemoveFromList.Click += new System.EventHandler(this.btnRemoveFromList_Click);
			// 
			// btnMemorizeSpells
			// 
			resources.ApplyResources(this.btnMemorizeSpells, "btnMemorizeSpells");
			this.btnMemorizeSpells.Name = "btnMemorizeSpells";
			this.btnMemorizeSpells.UseVisualStyleBackColor = true;
			this.btnMemorizeSpells.Click += new System.EventHandler(this.btnSpell_Clicked);
			// 
			// lstAvailableSpells
			// 
			resources.ApplyResources(this.lstAvailableSpells, "lstAvailableSpells");
			this.lstAvailableSpells.Name = "lstAvailableSpells";
			this.lstAvailableSpells.UseCompatibleStateImageBehavior = false;
			this.lstAvailableSpells.View = System.Windows.Forms.View.List;
			this.lstAvailableSpells.ItemActivate += new System.EventHandler(this.lstAvailableSpells_DoubleClick);
			this.lstAvailableSpells.SelectedIndexChanged += new System.EventHandler(this.lvAvailableSpells_SelectedIndexChanged);
			// 
			// m_SandBarManager
			// 
			this.m_SandBarManager.OwnerForm = null;
			// 
			// DockL
			// 
			resources.ApplyResources(this.DockL, "DockL");
			this.DockL.Guid = new System.Guid("cfc3104e-a1b6-439f-9d64-c9a4ecd3c969");
			this.DockL.Manager = this.m_SandBarManager;
			this.DockL.Name = "DockL";
			// 
			// DockR
			// 
			resources.ApplyResources(this.DockR, "DockR");
			this.DockR.Guid = new System.Guid("fbc45ebd-6eb6-4a71-97ff-b479ac094c7f");
			this.DockR.Manager = this.m_SandBarManager;
			this.DockR.Name = "DockR";
			// 
			// DockB
			// 
			resources.ApplyResources(this.DockB, "DockB");
			this.DockB.Guid = new System.Guid("58def054-7bd1-439c-8bc2-a40fbdb16734");
			this.DockB.Manager = this.m_SandBarManager;
			this.DockB.Name = "DockB";
			// 
			// DockT
			// 
			this.DockT.Controls.Add(this.toolSandColumn1);
			resources.ApplyResources(this.DockT, "DockT");
			this.DockT.Guid = new System.Guid("89eb71a7-2d8b-4c94-be57-a7156c49736b");
			this.DockT.Manager = this.m_SandBarManager;
			this.DockT.Name = "DockT";
			// 
			// toolSandColumn1
			// 
			this.toolSandColumn1.Closable = false;
			this.toolSandColumn1.DockLine = 1;
			this.toolSandColumn1.Guid = new System.Guid("c2d6d870-737f-4179-829b-fdd08d97a505");
			resources.ApplyResources(this.toolSandColumn1, "toolSandColumn1");
			this.toolSandColumn1.Movable = false;
			this.toolSandColumn1.Name = "toolSandColumn1";
			this.toolSandColumn1.Resizable = false;
			this.toolSandColumn1.Stretch = true;
			this.toolSandColumn1.Tearable = false;
			// 
			// NWN2CreatureSpellsPage
			// 
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.DockL);
			this.Controls.Add(this.DockR);
			this.Controls.Add(this.DockB);
			this.Controls.Add(this.DockT);
			this.Name = "NWN2CreatureSpellsPage";
			resources.ApplyResources(this, "$this");
			this.VisibleChanged += new System.EventHandler(this.TabPage_VisibleChanged);
			this.Load += new System.EventHandler(this.NWN2CreatureSpellsPage_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudSpellLevels)).EndInit();
			this.DockT.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Re-reads the template every time the page becomes visible.
		/// </summary>
		private void TabPage_VisibleChanged(object sender, System.EventArgs e)
		{
			// if we are in the designer, or if the page hasn't been loaded yet
			// don't run tab code
			if(CommonUtils.DesignMode || !m_bLoaded)
				return;
			if(this.Visible)
				ReloadSpells();
		}

#endregion

		#region Tab-Specific Event Handlers
		/// <summary>
		/// Used to reload data when tab page load method is done
		/// </summary>
		private void NWN2CreatureSpellsPage_Load(object sender, System.EventArgs e)
		{
			if(CommonUtils.DesignMode)
				return;

			m_bLoaded = true;

			// Makes the count column create NumericUpDown controls, which the show and hide
			// handlers cast to.
			this.tLSpells.Columns["colLevel"].EmbeddedControlTemplateType = typeof(NumericUpDown);

			m_NWN2Rules = NWN2Toolset.NWN2.Rules.NWN2RulesMgr.GetRules();
			try
			{
				// The rules index is kept as Row, because GetHasSpell, GetSpells and the
				// iprp_spells lookups all use it.
				for(uint nSpell = 0; nSpell < m_NWN2Rules.GetNumSpells(); nSpell++)
				{
					NWN2Toolset.NWN2.Rules.CNWSpell currentSpell = 	m_NWN2Rules.GetSpell( nSpell );
					if(currentSpell != null && currentSpell.IsValid() == (int)NWN2RulesLib.TRUE)
					{
						SpellRules newSpell = new SpellRules();
						newSpell.Row = (int)nSpell;
						newSpell.Spell = currentSpell;
						m_spellList.Add(newSpell);
					}
				}
				// If an exception is thrown, m_spellList keeps whatever was added before it,
				// unsorted if the exception came before the sort.
				m_spellList.Sort(new CompareSR());
			}
			catch (Exception)
			{				
			}
			ReloadSpells();
		}

#endregion

		private void Panel1_Paint(object sender, PaintEventArgs e)
		{
		}

#region Methods
		/// <summary>
		/// Adds the selected available spells to the spell list of the selected class
		/// </summary>
		private void AddSelectedSpells()
		{
			// Each new node takes the class slot of the checked button and a count of 0. The
			// node's tag is a serialized clone, so grid edits on the node do not change the list
			// item's KnownSpell.
			if(lstAvailableSpells.SelectedItems.Count > 0)
			{
				foreach(ListViewItem Spell in lstAvailableSpells.SelectedItems)
				{
					GTLTreeNode node = new GTLTreeNode();
					GTLSubItem subItemLevel = new GTLSubItem();
					GTLSubItem subItemName = new GTLSubItem();


					subItemName.Text = ReconstructSpellText((KnownSpell)Spell.Tag);
					subItemName.Tag = m_listIndexes[ClassIndex()];
					subItemLevel.Tag = 0; // new spells always added with a stack count of 0 because you don't have it memorized
					node.Tag = CommonUtils.SerializationClone(Spell.Tag);
					node.SubItems.Add(subItemLevel);
					node.SubItems.Add(subItemName);
					tLSpells.Nodes.Add(node);
				}

				m_bNeedsSaving = true;
			}
			// Runs even when nothing is selected, so the visible tree is written to the template
			// in either case.
			btnMemorizeSpells_Click(null, null);
		}

		private void btnSpell_Clicked(object sender, EventArgs e)
		{
			AddSelectedSpells();
		}

		/// <summary>
		/// Reconstructs the string for display, if user says spontaneous, notes that in text
		/// </summary>
		private string ReconstructSpellText(KnownSpell spell)
		{
			// For example, a level 3 spell that is Readied and Extended becomes "[(3) Name
			// (Extend) • Readied]". Without flags, the result is "(3) Name (Extend)".
			string text = "(" + spell.SpellLevel + ") " + spell.SpellName;
			string text2 = "";
			string text3 = "";

			if(spell.Readied)
				text2 = "Readied";
			if(spell.Spontaneous)
			{
				if(text2 == "")
					text2 = "Spontaneous";
				else
					text2 += " • Spontaneous";
			}
			if(spell.Unlimited)
			{
				if(text2 == "")
					text2 = "Unlimited";
				else
					text2 += " • Unlimited";
			}

			switch(spell.Metamagic)
			{
				case NWN2MetamagicType.Empower:
					text3 = " (Empower)";
					break;
				case NWN2MetamagicType.Extend:
					text3 = " (Extend)";
					break;
				case NWN2MetamagicType.Maximize:
					text3 = " (Maximize)";
					break;
				case NWN2MetamagicType.Quicken:
					text3 = " (Quicken)";
					break;
				case NWN2MetamagicType.Silent:
					text3 = " (Silent)";
					break;
				case NWN2MetamagicType.Still:
					text3 = " (Still)";
					break;
				default:
					text3 = "";
					break;
			}

			if(text2 != "")
				text = "[" + text + text3 + " • " + text2 + "]";
			else
				text += text3;

			return text;
		}

		/// <summary>
		/// Removes the selected spells from the list
		/// </summary>
		private void btnRemoveFromList_Click(object sender, EventArgs e)
		{
			// Nodes are removed from the visible tree only. The current button's stored collection
			// is replaced on the next class switch, and the write below rebuilds the template from
			// the tree.
			if(tLSpells.SelectedNodes.Count == 0)
			{
				return;
			}
			m_bNeedsSaving = true;

			GTLTreeNode node;
			foreach(object Node in tLSpells.SelectedNodes)
			{
				node = Node as GTLTreeNode;
				tLSpells.Nodes.Remove(node);
			}
			btnMemorizeSpells_Click( null, null );
		}

		private void lvAvailableSpells_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_prtGridObjectProperties.SelectedObject = null;
		}

		private void tLSpells_EmbeddedControlShow(object sender, GTLEmbeddedControlEventArgs e)
		{
			// Loads the editor from the stored count. Its ValueChanged handler rewrites the
			// template on each change and is removed again in the hide handler, so it is never
			// attached twice.
			NumericUpDown numericUpDown = e.Control as NumericUpDown;
			numericUpDown.Increment = 1.0M;
			numericUpDown.Value = (int)e.TreeNode.SubItems[0].Tag;
			numericUpDown.Enabled = m_bVariableSpellCount;
			numericUpDown.ValueChanged += new EventHandler(SpellCount_ValueChanged);
			e.TransferHandled = true;
		}

		private void tLSpells_EmbeddedControlHide(object sender, GTLEmbeddedControlEventArgs e)
		{
			// Keeps the final count on the node, so later writes and class switches read it
			// without the control.
			e.TreeNode.SubItems[0].Tag = (int)(e.Control as NumericUpDown).Value; // 0th subitem is the num available subitem
			(e.Control as NumericUpDown).ValueChanged -= new EventHandler(SpellCount_ValueChanged);
		}

		private void SpellCount_ValueChanged( object sender, EventArgs e )
		{
			UpdateUIDataModel();
		}

		private void SpellLevelLabel_Click(object sender, EventArgs e)
		{

		}

		private void lstAvailableSpells_DoubleClick(object sender, EventArgs e)
		{
			AddSelectedSpells();
		}

		private void nudSpellLevels_ValueChanged(object sender, EventArgs e)
		{
			ReloadUI();
		}

		private void ckShowProhibited_CheckedChanged(object sender, EventArgs e)
		{
			// The level spinner matters only when the list is restricted to one level, so it is
			// disabled while all levels are shown.
			stSpellLevelsLabel.Enabled = cbShowProhibited.Checked;
			nudSpellLevels.Enabled = cbShowProhibited.Checked;
			ReloadUI();
		}

		private void tLSpells_SelectedIndexChanged(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
		{
			// The grid edits the KnownSpell tags of every selected node; changes come back through
			// propertyValueChanged.
			m_prtGridObjectProperties.SelectedObject = null;
			if(tLSpells.SelectedNodes.Count == 0)
			{
				return;
			}
            object[] aTags = new object[tLSpells.SelectedNodes.Count];
            int i = 0;
            foreach ( GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node in tLSpells.SelectedNodes )
            {
                aTags[i] = node.Tag;
                ++i;
            }
            m_prtGridObjectProperties.SelectedObjects = aTags;
		}

		/// <summary>
		/// After confirmation, drops every stored per-button collection and reloads from the
		/// template, losing tree edits not yet written.
		/// </summary>
		private void ClearAllSpells_Click(object sender, EventArgs e)
		{
			// Warn user that he's going to lose his data
			string messageText = RMManager.GetString(this.GetType(), "STR_MSG_RESET_SPELLS_STRING");
			DialogResult result = MessageBox.Show(
				messageText, 
				RMManager.GetString(this.GetType(), "STR_MSG_RESET_SPELLS_TITLE"),
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				m_tablePackages.Clear();
				tLSpells.Nodes.Clear();
				ReloadSpells();
			}
		}

		/// <summary>
		/// Resets the spells of the selected class to its package, asking first if there are unsaved changes
		/// </summary>
		private void btnClearSpells_Click(object sender, EventArgs e)
		{
			// Confirmation is asked only when edits are pending.
			if(m_bNeedsSaving)
			{
				DialogResult result = MessageBox.Show(
					RMManager.GetString(this.GetType(), "STR_MSG_RESET_SPELLS_STRING"), 
					RMManager.GetString(this.GetType(), "STR_MSG_RESET_SPELLS_TITLE"),
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question);
				if(result != DialogResult.Yes)
				{
					return;
				}
			}
			tLSpells.Nodes.Clear();
			// Resets the class slot that the checked button maps to, then reloads everything from
			// the template.
			m_CreatureTemplate.ResetSpellsFromPackage((byte)m_listIndexes[ClassIndex()]);
			ReloadSpells();
		}

		/// <summary>
		/// The visible tree is written first, with live counts from any open editor. The stored
		/// collections of all other buttons follow. ClearSpells must come first, or existing
		/// entries would be duplicated.
		/// </summary>
		private void UpdateUIDataModel()
		{
			// Cleared because the template is about to match the tree.
			m_bNeedsSaving = false;

			m_CreatureTemplate.ClearSpells();
			foreach (GTLTreeNode node in tLSpells.Nodes)
			{
				if(node.SubItems[0].Control != null)
				{
					node.SubItems[0].Tag = (int)(node.SubItems[0].Control as NumericUpDown).Value;
				}
				m_CreatureTemplate.AddSpell(
					(int)node.SubItems[1].Tag,
					(node.Tag as KnownSpell).SpellLevel, 
					node.Tag as NWN2SpellInfo,
					(int)node.SubItems[0].Tag );
			}
			for(int j = 0; j < m_tablePackages.Count; j++)
			{
				// The checked button's stored collection is skipped, because it is only refreshed
				// on a class switch; the visible tree written above is used instead.
				if(j != ClassIndex())
				{
					foreach(GTLTreeNode node in m_tablePackages[j] as GTLTreeNodeCollection)
					{
						m_CreatureTemplate.AddSpell(
							(int)node.SubItems[1].Tag,
							(node.Tag as KnownSpell).SpellLevel, 
							node.Tag as NWN2SpellInfo,
							(int)node.SubItems[0].Tag );
					}							
				}
			}
		}

		/// <summary>
		/// If props change we gotta save
		/// </summary>
		private void propertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			if(tLSpells.SelectedNodes.Count == 0)
			{
				return;
			}

			foreach(GTLTreeNode node in tLSpells.SelectedNodes)
			{
				// Relabels every selected node, since one grid edit can apply to all of them, then
				// writes the tree to the template.
				node.SubItems[1].Text = ReconstructSpellText((KnownSpell)node.Tag);
			}
			UpdateUIDataModel();
		}

		private void TLSpells_Click(object sender, EventArgs e)
		{
		}

		private void btnMemorizeSpells_Click(object sender, EventArgs e)
		{
			UpdateUIDataModel();
		}

		private void tLSpells_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete does the same as the remove button, except that read-only mode blocks it.
			if(e.KeyCode == Keys.Delete && !m_bReadOnly)
			{
				if(tLSpells.SelectedNodes.Count == 0)
				{
					return;
				}
				m_bNeedsSaving = true;
				GTLTreeNode node;
				foreach(GTLTreeNode Node in tLSpells.SelectedNodes)
				{
					node = Node as GTLTreeNode;
					tLSpells.Nodes.Remove(node);
				}
				UpdateUIDataModel();
			}
		}


		/// <summary>
		/// Repeatedly removes the span from the first "&lt;" through the first "&gt;". For example,
		/// "a&lt;b&gt;c" gives iStart 1 and count 3, which leaves "ac". When a "&gt;" comes before
		/// the first "&lt;", or when the input is null, the exception is logged and the input is
		/// returned unchanged.
		/// </summary>
		public static string StripTags(string sText)
		{
			try
			{
				string sReturn = sText;
				while (sReturn.Contains("<") && sReturn.Contains(">"))
				{
					int iStart = sReturn.IndexOf("<");
					if (sReturn.IndexOf(">") < iStart)
						throw new ArgumentOutOfRangeException("sText");
					string sNew = sReturn.Remove(iStart, sReturn.IndexOf(">") - (iStart - 1));
					sReturn = sNew;
				}
				return sReturn;
			}
			catch (Exception e)
			{
				OEIExceptionLogger.LogException(e);
				return sText;
			}
		}


#endregion

		#region Properties
		/// <summary>
		/// Set by ReloadSpells: true once the template has at least one spellcasting class.
		/// </summary>
		public bool IsTabVisible
		{
			get { return m_isTabVisible; }
			set { m_isTabVisible = value; }
		}

		#endregion





	}
}

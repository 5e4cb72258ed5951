/*
 * Lists the skills from the "skills" 2DA table and lets the user edit each skill's Rank in a
 * Skills collection. A row is added for each named 2DA row whose PlayerList value parses to zero,
 * and the row's 2DA index is stored in the node's Tag, which is also the index into Skills.
 * Setting Skills fills in the value column. The minus and plus buttons, and edits typed into the
 * value cell, change Rank in place and then redraw only that row. The grid calls the show and hide
 * handlers, which attach and detach the button click handlers, and a read-only flag decides
 * whether edits take effect.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using NWN2Toolset;
using OEIShared;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Templates;

using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLCommon;
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Summary description for NWN2SkillCollectionEditControl.
	/// </summary>
	public class NWN2SkillCollectionEditControl : System.Windows.Forms.UserControl
	{
//-------------------------------------
// Variables
//-------------------------------------
		#region Variables

		protected GlacialComponents.Controls.GlacialTreeList.GlacialTreeList listSkills;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Indexed by the 2DA row index held in each node's Tag, not by the node's position in the
		/// list.
		/// </summary>
		NWN2SkillCollection	m_Skills		= null;
		/// <summary>
		/// Read only when a button is shown and when a cell edit ends, so changing it does not
		/// update buttons already on screen.
		/// </summary>
		bool				m_ReadOnlyMode	= false;
		
		#endregion
//-------------------------------------
// Constructors
//-------------------------------------
		#region Constructors

		public NWN2SkillCollectionEditControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The designer has no 2DA data, so building the rows is skipped there.
			if(CommonUtils.DesignMode)
				return;
		
			// Minimum item height for all controls on this control.
			listSkills.MinimumItemHeight = 22;
			
			UpdateControlText();
		}
		
		/// <summary>
		/// Rebuilds every node with empty value cells, so values show again only after
		/// UpdateSkillText runs from Load or the Skills setter.
		/// </summary>
		public void UpdateControlText()
		{
			
			try
			{	
				// Paired with EndUpdate in the finally block, so the list is not left frozen if a
				// 2DA lookup throws.
				listSkills.BeginUpdate();		

				listSkills.Nodes.Clear();			
				TwoDAFile twoDA = TwoDAManager.Instance.Get("skills");
			
				// If no table is found, the list stays empty.
				if(null != twoDA)
				{
					TwoDAColumn colNames = twoDA["Name"];
					// May be null, in which case no rows are filtered out.
					TwoDAColumn colPlayerList = twoDA["PlayerList"];
				
					listSkills.Columns["DecrementColumn"].EmbeddedControlTemplateType			= typeof(Button);
					listSkills.Columns["IncrementColumn"].EmbeddedControlTemplateType 			= typeof(Button);
					// Taken off first, as the rows are built again whenever the talk table changes.
					listSkills.EmbeddedControlShow 	-= new GTLEmbeddedControlEventHandler(SkillsControlShow);
					listSkills.EmbeddedControlHide 	-= new GTLEmbeddedControlEventHandler(SkillsControlHide);
					listSkills.EmbeddedControlShow 	+= new GTLEmbeddedControlEventHandler(SkillsControlShow);
					listSkills.EmbeddedControlHide 	+= new GTLEmbeddedControlEventHandler(SkillsControlHide);

					for(int i = 0; i < colNames.Count; ++i)
					{
						if(colNames.IsPopulatedValue(i))
						{
							if(null != colPlayerList)
							{
								int nIsPlayerSelectable = 0;
								// If parsing fails the value stays 0, so the row is kept: "1"
								// skips the row, while "0" or a blank cell keeps it.
								Int32.TryParse(colPlayerList[i], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nIsPlayerSelectable);
								if(nIsPlayerSelectable != 0)
									continue;
							}
						
							// The three sub-items added below fill the Value, Decrement and
							// Increment columns.
							GTLTreeNode newNode 					= listSkills.Nodes.Add( colNames[i] );
							newNode.SubItems.Add(new GTLSubItem() );
							newNode.SubItems.Add(new GTLSubItem() );
							newNode.SubItems.Add(new GTLSubItem() );
							// Skipped rows leave gaps, so if 2DA row 5 is skipped, the next node's
							// Tag is 6.
							newNode.Tag								= i;
						}
					}
				}
				
			}
			finally
			{
				listSkills.EndUpdate();
			}
		}
		#endregion
//-------------------------------------
// IDisposable
//-------------------------------------
		#region IDisposable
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

		#endregion
		
//-------------------------------------
// Designer Methods
//-------------------------------------
		#region Designer Methods		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn columnSkill = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2SkillCollectionEditControl));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn columnValue = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn columnDecrement = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn columnIncrement = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.listSkills = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.SuspendLayout();
			// 
			// columnSkill
			// 
			columnSkill.ImageIndex = -1;
			columnSkill.Name = "SkillColumn";
			columnSkill.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			resources.ApplyResources(columnSkill, "Skill");
			columnSkill.Width = 175;
			// 
			// columnValue
			// 
			columnValue.EmbeddedControlType = GlacialComponents.Controls.GTLCommon.GEmbeddedControlTypes.Label;
			columnValue.EmbeddedDisplayConditions = GlacialComponents.Controls.GTLCommon.GEmbeddedDisplayConditions.Always;
			columnValue.ImageIndex = -1;
			columnValue.Name = "ValueColumn";
			columnValue.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			resources.ApplyResources(columnValue, "Value");
			columnValue.Width = 50;
			// 
			// columnDecrement
			// 
			columnDecrement.EmbeddedControlType = GlacialComponents.Controls.GTLCommon.GEmbeddedControlTypes.Button;
			columnDecrement.EmbeddedDisplayConditions = GlacialComponents.Controls.GTLCommon.GEmbeddedDisplayConditions.OnSelectedSubItem;
			columnDecrement.ImageIndex = -1;
			columnDecrement.Name = "DecrementColumn";
			columnDecrement.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			columnDecrement.Width = 25;
			// 
			// columnIncrement
			// 
			columnIncrement.EmbeddedControlType = GlacialComponents.Controls.GTLCommon.GEmbeddedControlTypes.Button;
			columnIncrement.EmbeddedDisplayConditions = GlacialComponents.Controls.GTLCommon.GEmbeddedDisplayConditions.OnSelectedSubItem;
			columnIncrement.ImageIndex = -1;
			columnIncrement.Name = "IncrementColumn";
			columnIncrement.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			columnIncrement.Width = 25;
			// 
			// listSkills
			// 
			this.listSkills.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
																											columnSkill,
																											columnValue,
																											columnDecrement,
																											columnIncrement});
			resources.ApplyResources(this.listSkills, "listSkills");
			this.listSkills.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.listSkills.Name = "listSkills";
			this.listSkills.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.listSkills.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.listSkills.ShowPlusMinus = false;
			this.listSkills.ShowRootLines = false;
			this.listSkills.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.listSkills.AfterCellEdit += new GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventHandler(this.Skills_CellValueChanged);
			// 
			// NWN2SkillCollectionEditControl
			// 
			this.Controls.Add(this.listSkills);
			this.Name = "NWN2SkillCollectionEditControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.NWN2SkillCollectionEditControl_Load);
			this.ResumeLayout(false);
		}
		#endregion
//-------------------------------------
// Private Methods
//-------------------------------------
		#region Private Methods
		
		private void NWN2SkillCollectionEditControl_Load(object sender, EventArgs e)
		{
			UpdateSkillText();
		}
		
		private void UpdateSkillText()
		{			
			// Before a collection is assigned, the value cells stay blank.
			if(Skills == null) return;
			    
			for(int i = 0; i < listSkills.Nodes.Count; ++i)
			{
				UpdateSkillTextForNode(listSkills.Nodes[i]);
			}
		}
		
		protected void UpdateSkillTextForNode(GTLTreeNode cNode)
		{		
			GTLSubItem cValue	= cNode.SubItems["ValueColumn"];
			// Rows past the end of the collection keep whatever text they had before.
			if(Skills.Count > (int)cNode.Tag)
				cValue.Text			= Skills[(int)cNode.Tag].Rank.ToString();
		}
		
		private void SkillsControlShow( object sender, GTLEmbeddedControlEventArgs e)
		{
			if( e.Column == listSkills.Columns.GetColumnIndex("DecrementColumn") )
			{
				GTLSubItem SubItem = e.TreeNode.SubItems["DecrementColumn"];
				Button b = e.Control as Button;
				e.Text					= "-";
				b.Text					= "-";
				b.Tag					= e.TreeNode;
				// A handler is added each time the button is shown, and SkillsControlHide removes
				// it, so a shown button has only one subscription.
				b.Click					+= new System.EventHandler(Decrement_Skill);
				b.Enabled				= !m_ReadOnlyMode;
				return;
			}
			else if( e.Column == listSkills.Columns.GetColumnIndex("IncrementColumn") )
			{
				GTLSubItem SubItem = e.TreeNode.SubItems["IncrementColumn"];
				Button b = e.Control as Button;
				e.Text					= "+";
				b.Text					= "+";
				b.Tag					= e.TreeNode;
				b.Click					+= new System.EventHandler(Increment_Skill);
				b.Enabled				= !m_ReadOnlyMode;
			}
		}
		
		private void SkillsControlHide(  object sender, GTLEmbeddedControlEventArgs e )
		{
			if( e.Column == listSkills.Columns.GetColumnIndex("DecrementColumn") )
			{
				GTLSubItem SubItem = e.TreeNode.SubItems["DecrementColumn"];
				e.Control.Click 			-= new System.EventHandler(Decrement_Skill);
			}
			else if( e.Column == listSkills.Columns.GetColumnIndex("IncrementColumn") )
			{
				GTLSubItem SubItem = e.TreeNode.SubItems["IncrementColumn"];
				e.Control.Click 			-= new System.EventHandler(Increment_Skill);
			}
		}
		
		private void Increment_Skill(Object sender, EventArgs e)
		{
			if(m_Skills == null) return;
			Button b = sender as Button;
			GTLTreeNode cNode = b.Tag as GTLTreeNode;
			// No bounds check is done here, and the new rank shows at once through
			// UpdateSkillTextForNode.
			m_Skills[(int)cNode.Tag].Rank +=1;
			UpdateSkillTextForNode(cNode);
		}
		
		private void Decrement_Skill(Object sender, EventArgs e)
		{
			if(m_Skills == null) return;
			Button b = sender as Button;
			GTLTreeNode cNode = b.Tag as GTLTreeNode;
			m_Skills[(int)cNode.Tag].Rank -=1;
			UpdateSkillTextForNode(cNode);
		}
		
		private void Skills_CellValueChanged( object sender, GTLEmbeddedControlEventArgs e )
		{	
			int iSkill = (int)e.TreeNode.Tag;
			
			// In read-only mode the edited text is put back to the stored rank.
			if(m_ReadOnlyMode)
			{
				if(m_Skills.Count > iSkill)
					e.Control.Text				= m_Skills[iSkill].Rank.ToString();
				return;
			}

			try
			{
				if(m_Skills.Count > iSkill)
					m_Skills[iSkill].Rank		= byte.Parse(e.Control.Text);
			}
			catch(Exception)
			{
				GTLSubItem value				= e.TreeNode.SubItems["ValueColumn"];
				value.Text						= "Invalid";
				if(m_Skills.Count > iSkill)
					m_Skills[iSkill].Rank		= 0;
			}
		
			// Replaces the "Invalid" text only when the index is within the collection.
			UpdateSkillTextForNode(e.TreeNode);
		}
		
		#endregion

//-------------------------------------
// Public Properties
//-------------------------------------
		#region Public Properties
		public NWN2SkillCollection Skills
		{
			get
			{
				return m_Skills;
			}
			set
			{
				m_Skills = value;
				// Fills the value column for the rows that already exist, using the new
				// collection.
				UpdateSkillText();
			}
		}
		
		
		#endregion
		
		public void SetTreeEnableState( bool bEnabled )
		{
			// Only sets the flag; buttons already shown keep their enabled state until the grid
			// shows them again.
			m_ReadOnlyMode = !bEnabled;
		}
		
		
	}
}

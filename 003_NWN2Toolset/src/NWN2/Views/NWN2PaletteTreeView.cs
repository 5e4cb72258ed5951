/*
 * Shows palette objects such as blueprints, instances and groups in a multi-column tree, grouped
 * into branch nodes built from each object's pipe-separated classification after talk-table tokens
 * are replaced with their strings. AddToPalette and RemoveFromPalette keep the tree and an
 * object-to-node dictionary in step, and a classification change on any supported template type
 * re-files a node that is already shown. Creature and placeable instances get child nodes for
 * their inventory and equipped items, with a hidden checkbox column showing each item's Droppable
 * flag as a tri-state summary. The control also supplies copy and drag of the selection, a shared
 * blueprint search dialog opened with Ctrl+F, and a text filter applied to a chosen column.
 * Callers may wrap many adds and removes in BeginUpdate and EndUpdate so the tree repaints once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLCommon;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Groups;

using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.IO.TalkTable;

using OEILocalization;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Paste and Cut are reported as unavailable and do nothing, so only copy and drag move data
	/// out of this view.
	/// </summary>
	public class NWN2PaletteTreeView : UserControl, IClipboardSupport
	{	
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox FilterTextbox;
		private System.Windows.Forms.RadioButton NameRB;
		private System.Windows.Forms.RadioButton ResRefRB;
		private System.Windows.Forms.RadioButton BPResRefRB;
		private System.Windows.Forms.TableLayoutPanel FilterControlPanel;
		
		/// <summary>
		/// Backing delegates for the public events below; the tree's own handlers re-raise them
		/// with this control as the sender.
		/// </summary>
		private KeyEventHandler m_TreeKeyUp;
		private EventHandler m_TreeDoubleClick;
		private GTSelectionChangedEventHandler m_SelectedIndexChanged;
		private EventHandler m_ItemSelected;
		
		private GlacialTreeList m_TreeList;

		/// <summary>
		/// Cleared by BeginUpdate and set again by EndUpdate. While it is false, AddToP and
		/// RemoveFromPalette skip their own BeginUpdate and EndUpdate calls so they do not end an
		/// outer batch early. It is a single flag, not a count, so nested batches are not tracked.
		/// </summary>
		private bool readyForUpdate = true;
		/// <summary>
		/// Maps each palette object to its node. Branch nodes have a null Tag and are never entered
		/// here, so every object lookup goes through this dictionary rather than a tree search.
		/// </summary>
		private Dictionary<INWN2Object, GTLTreeNode> m_TreeNodeDictionary = new Dictionary<INWN2Object, GTLTreeNode>();
		/// <summary>
		/// Filled by CreateInventoryAndEquippedItems with creature inventory items. Entries must be
		/// dropped before a creature's child nodes are rebuilt, or re-adding the same item would
		/// raise a duplicate-key error.
		/// </summary>
		private Dictionary<NWN2InstanceInventoryItem, GTLTreeNode> m_InventoryTreeNodeDictionary = new Dictionary<NWN2InstanceInventoryItem, GTLTreeNode>();

		/// <summary>
		/// Static, so every palette view shares one search dialog instance.
		/// </summary>
		static NWN2Toolset.NWN2.Dialogs.NWN2BlueprintSearchDialog s_PaletteSearch = new NWN2Toolset.NWN2.Dialogs.NWN2BlueprintSearchDialog();
		
		/// <summary>
		/// Matches a token of hex digits in angle brackets; Talk replaces each such token with a
		/// talk-table string.
		/// </summary>
		static Regex talkTableRegex = new Regex("<([0-9A-Fa-f]+)>");
		
		public NWN2PaletteTreeView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent(); 
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Static events on the template classes hold a reference to this control, so it must
			// unsubscribe or it would keep getting callbacks and stay reachable after disposal.
			if (!CommonUtils.DesignMode)
				UnregisterForClassificationUpdates();

			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2PaletteTreeView));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn typeColumn = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn resrefColumn = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn bpresrefColumn = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn checkboxColumn = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.m_TreeList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.label1 = new System.Windows.Forms.Label();
			this.FilterTextbox = new System.Windows.Forms.TextBox();
			this.NameRB = new System.Windows.Forms.RadioButton();
			this.ResRefRB = new System.Windows.Forms.RadioButton();
			this.BPResRefRB = new System.Windows.Forms.RadioButton();
			this.FilterControlPanel = new System.Windows.Forms.TableLayoutPanel();
			this.FilterControlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TreeList
			// 
			this.m_TreeList.AllowDrop = true;
			resources.ApplyResources(this.m_TreeList, "m_TreeList");
			typeColumn.ImageIndex = -1;
			typeColumn.Name = "type";
			typeColumn.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			resources.ApplyResources(typeColumn, "typeColumn");
			typeColumn.Width = 145;
			resrefColumn.ImageIndex = -1;
			resrefColumn.Name = "resref";
			resrefColumn.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			resources.ApplyResources(resrefColumn, "resrefColumn");
			bpresrefColumn.ImageIndex = -1;
			bpresrefColumn.Name = "bpresref";
			bpresrefColumn.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			resources.ApplyResources(bpresrefColumn, "bpresrefColumn");
			checkboxColumn.CheckBoxes = true;
			checkboxColumn.ImageIndex = -1;
			checkboxColumn.Name = "checkbox";
			checkboxColumn.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			checkboxColumn.Visible = false;
			this.m_TreeList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
																											typeColumn,
																											resrefColumn,
																											bpresrefColumn,
																											checkboxColumn});
			this.FilterControlPanel.SetColumnSpan(this.m_TreeList, 4);
			this.m_TreeList.FastFind = true;
			this.m_TreeList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.m_TreeList.Indent = 0;
			this.m_TreeList.MultiSelect = true;
			this.m_TreeList.Name = "m_TreeList";
			this.m_TreeList.OptimizeForHighNodeCount = true;
			this.m_TreeList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_TreeList.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_TreeList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_TreeList.NodeDrag += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.OnNodeDrag);
			this.m_TreeList.Click += new System.EventHandler(this.OnTreeClick);
			this.m_TreeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTreeKeyDown);
			this.m_TreeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseDown);
			this.m_TreeList.AfterCheck += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.OnTreeAfterCheck);
			this.m_TreeList.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.OnSelectedIndexChanged);
			this.m_TreeList.DoubleClick += new System.EventHandler(this.OnTreeDoubleClick);
			this.m_TreeList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnTreeKeyUp);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// FilterTextbox
			// 
			this.FilterTextbox.AcceptsReturn = true;
			resources.ApplyResources(this.FilterTextbox, "FilterTextbox");
			this.FilterControlPanel.SetColumnSpan(this.FilterTextbox, 3);
			this.FilterTextbox.Name = "FilterTextbox";
			this.FilterTextbox.Leave += new System.EventHandler(this.filterRB_CheckedChanged);
			this.FilterTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FilterTextbox_KeyPress);
			// 
			// NameRB
			// 
			resources.ApplyResources(this.NameRB, "NameRB");
			this.NameRB.Checked = true;
			this.NameRB.Name = "NameRB";
			this.NameRB.TabStop = true;
			this.NameRB.UseVisualStyleBackColor = true;
			this.NameRB.Click += new System.EventHandler(this.filterRB_CheckedChanged);
			// 
			// ResRefRB
			// 
			resources.ApplyResources(this.ResRefRB, "ResRefRB");
			this.ResRefRB.Name = "ResRefRB";
			this.ResRefRB.UseVisualStyleBackColor = true;
			this.ResRefRB.Click += new System.EventHandler(this.filterRB_CheckedChanged);
			// 
			// BPResRefRB
			// 
			resources.ApplyResources(this.BPResRefRB, "BPResRefRB");
			this.BPResRefRB.Name = "BPResRefRB";
			this.BPResRefRB.UseVisualStyleBackColor = true;
			this.BPResRefRB.Click += new System.EventHandler(this.filterRB_CheckedChanged);
			// 
			// FilterControlPanel
			// 
			resources.ApplyResources(this.FilterControlPanel, "FilterControlPanel");
			this.FilterControlPanel.Controls.Add(this.m_TreeList, 0, 2);
			this.FilterControlPanel.Controls.Add(this.FilterTextbox, 1, 0);
			this.FilterControlPanel.Controls.Add(this.BPResRefRB, 3, 1);
			this.FilterControlPanel.Controls.Add(this.ResRefRB, 2, 1);
			this.FilterControlPanel.Controls.Add(this.NameRB, 1, 1);
			this.FilterControlPanel.Controls.Add(this.label1, 0, 0);
			this.FilterControlPanel.Name = "FilterControlPanel";
			// 
			// NWN2PaletteTreeView
			// 
			this.Controls.Add(this.FilterControlPanel);
			this.Name = "NWN2PaletteTreeView";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.OnPaletteRenderControlLoad);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NWN2PaletteTreeView_KeyDown);
			this.FilterControlPanel.ResumeLayout(false);
			this.FilterControlPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Chooses one collection type for the selection and fills it. The first pass decides the
		/// type: the first template node found picks blueprints or instances and stops the loop,
		/// while an inventory item picks items and lets the loop go on. The second pass adds only
		/// the nodes that fit the chosen collection, so with blueprints chosen any instance nodes
		/// are left out. Returns false when nothing copyable is selected, and the outputs then stay
		/// null and empty.
		/// </summary>
		private bool OnClipBoardCopyCut(out OEICollectionWithEvents collection, out string cFormat)
		{
			bool found = false;
			NWN2BlueprintCollection blueprints = null;
			NWN2InstanceCollection instances = null;
			NWN2InstanceInventoryItemCollection items = null;
			collection = null;
			cFormat = string.Empty;
			foreach(GTLTreeNode node in this.Tree.SelectedNodes)
			{
				if (node.Tag is INWN2Template)
				{
					if (node.Tag is INWN2Blueprint)
					{
						blueprints = new NWN2BlueprintCollection();
						collection = blueprints;
						cFormat = NWN2BlueprintCollection.ClipboardFormat.Name;
					}
					else
					{
						instances = new NWN2InstanceCollection();
						collection = instances;
						cFormat = NWN2InstanceCollection.ClipboardFormat.Name;
					}
					found = true;
					break;
				}
				if (node.Tag is NWN2InstanceInventoryItem)
				{
					items = new NWN2InstanceInventoryItemCollection();
					collection = items;
					cFormat = NWN2InstanceInventoryItemCollection.ClipboardFormat.Name;
					found = true;
				}
			}
			if (!found)
				return false;

			foreach(GTLTreeNode node in this.Tree.SelectedNodes)
			{
				if (node.Tag == null)
					continue;
				if (node.Tag is INWN2Blueprint)
				{
					if (blueprints != null)
						blueprints.Add(node.Tag as INWN2Blueprint);
				}
				else if (node.Tag is INWN2Instance)
				{
					if (instances != null)
						instances.Add(node.Tag as INWN2Instance);
				}
				else if (node.Tag is NWN2InstanceInventoryItem)
					items.Add(node.Tag as NWN2InstanceInventoryItem);
			}
			return true;
		}

		/// <summary>
		/// True only when the selection holds templates or inventory items but not both. For
		/// example, two blueprints give true, a blueprint plus an item gives false, and an empty
		/// selection gives false.
		/// </summary>
		public bool CanCopy
		{
			get
			{
				bool templates = false;
				bool items = false;
				foreach(GTLTreeNode node in this.Tree.SelectedNodes)
				{
					if (node.Tag is INWN2Template)
						templates = true;
					if (node.Tag is NWN2InstanceInventoryItem)
						items = true;
				}
				// cannot copy both
				return templates ^ items;
			}
		}
		
		/// <summary>
		/// The clipboard format name comes from the chosen collection type. Passing true to
		/// SetDataObject keeps the data on the clipboard after the application exits.
		/// </summary>
		public void Copy()
		{
			DataObject obj = new DataObject();
			OEICollectionWithEvents newCollection = null;
			string cFormat = string.Empty;
			if (!OnClipBoardCopyCut(out newCollection, out cFormat))
				return;
			obj.SetData(cFormat, true, newCollection);
			Clipboard.SetDataObject(obj, true);
		}
		
		public bool CanPaste
		{
			get
			{
				return false;
			}
		}
		
		public void Paste()
		{
		}				
		
		public bool CanCut
		{
			get
			{
				return false;
			}
		}
		
		public void Cut()
		{
		}						

		/// <summary>
		/// Runs from the Load handler and not the constructor, and is skipped in design mode, so
		/// the designer never hooks the static events. Every handler added here must have a
		/// matching removal in UnregisterForClassificationUpdates.
		/// </summary>
		private void RegisterForClassificationUpdates()
		{
			// Make sure we're not in design-mode
			if (CommonUtils.DesignMode)
				return;
			NWN2CreatureTemplate.ClassificationChanged                += new EventHandler(OnClassificationChanged);
			NWN2DoorTemplate.ClassificationChanged                    += new EventHandler(OnClassificationChanged);
			NWN2EncounterTemplate.ClassificationChanged               += new EventHandler(OnClassificationChanged);
			NWN2ItemTemplate.ClassificationChanged                    += new EventHandler(OnClassificationChanged);
			NWN2PlaceableTemplate.ClassificationChanged               += new EventHandler(OnClassificationChanged);
			NWN2SoundTemplate.ClassificationChanged                   += new EventHandler(OnClassificationChanged);
			NWN2StaticCameraTemplate.ClassificationChanged            += new EventHandler(OnClassificationChanged);
			NWN2StoreTemplate.ClassificationChanged                   += new EventHandler(OnClassificationChanged);
			NWN2TriggerTemplate.ClassificationChanged                 += new EventHandler(OnClassificationChanged);
			NWN2WaypointTemplate.ClassificationChanged                += new EventHandler(OnClassificationChanged);
			NWN2TreeTemplate.ClassificationChanged                    += new EventHandler(OnClassificationChanged);
			NWN2EnvironmentTemplate.ClassificationChanged             += new EventHandler(OnClassificationChanged);
			NWN2LightTemplate.ClassificationChanged                   += new EventHandler(OnClassificationChanged);
			NWN2PlacedEffectTemplate.ClassificationChanged            += new EventHandler(OnClassificationChanged);
			NWN2Group.ClassificationChanged                           += new EventHandler(OnClassificationChanged);
		}

		private void UnregisterForClassificationUpdates()
		{
			// Make sure we're not in design-mode
			if (CommonUtils.DesignMode)
				return;
			NWN2CreatureTemplate.ClassificationChanged                -= new EventHandler(OnClassificationChanged);
			NWN2DoorTemplate.ClassificationChanged                    -= new EventHandler(OnClassificationChanged);
			NWN2EncounterTemplate.ClassificationChanged               -= new EventHandler(OnClassificationChanged);
			NWN2ItemTemplate.ClassificationChanged                    -= new EventHandler(OnClassificationChanged);
			NWN2PlaceableTemplate.ClassificationChanged               -= new EventHandler(OnClassificationChanged);
			NWN2SoundTemplate.ClassificationChanged                   -= new EventHandler(OnClassificationChanged);
			NWN2StaticCameraTemplate.ClassificationChanged            -= new EventHandler(OnClassificationChanged);
			NWN2StoreTemplate.ClassificationChanged                   -= new EventHandler(OnClassificationChanged);
			NWN2TriggerTemplate.ClassificationChanged                 -= new EventHandler(OnClassificationChanged);
			NWN2WaypointTemplate.ClassificationChanged                -= new EventHandler(OnClassificationChanged);
			NWN2TreeTemplate.ClassificationChanged                    -= new EventHandler(OnClassificationChanged);
			NWN2EnvironmentTemplate.ClassificationChanged             -= new EventHandler(OnClassificationChanged);
			NWN2LightTemplate.ClassificationChanged                   -= new EventHandler(OnClassificationChanged);
			NWN2PlacedEffectTemplate.ClassificationChanged            -= new EventHandler(OnClassificationChanged);
			NWN2Group.ClassificationChanged                           -= new EventHandler(OnClassificationChanged);
		}
		
		/// <summary>
		/// Must be paired with EndUpdate. Between the two calls, adds and removes only change the
		/// tree and leave repainting to the outer batch.
		/// </summary>
		public void BeginUpdate()
		{
			readyForUpdate = false;
			m_TreeList.BeginUpdate();
		}
		 
		public void EndUpdate()
		{
			readyForUpdate = true;
			m_TreeList.EndUpdate();
		}

		/// <summary>
		/// Both dictionaries are cleared together with the nodes, so later lookups cannot return
		/// nodes that are gone. The finally block always calls EndUpdate, even if a clear throws.
		/// </summary>
		public void ClearPalette()
		{
			try
			{
				m_TreeList.BeginUpdate();
				m_TreeList.Nodes.Clear();
				m_TreeNodeDictionary.Clear();
				m_InventoryTreeNodeDictionary.Clear();
			}
			finally
			{
				m_TreeList.EndUpdate();
			}
		}

		public void AddToPalette(INWN2Object cObject)
		{
			AddToP(cObject);
		}		

		/// <summary>
		/// Returns false when the object has no node, leaving the tree unchanged. Removing a node
		/// also removes any classification branches it leaves empty.
		/// </summary>
		public bool RemoveFromPalette(INWN2Object cObject)
		{
			bool rv = false;
			
			if (readyForUpdate)
				m_TreeList.BeginUpdate();

			GTLTreeNode node = FindNodeForObject(null, cObject);
			if (node != null)
			{
				RemoveNode(node);
				rv = true;
			}
			
			if (readyForUpdate)
				m_TreeList.EndUpdate();

			return rv;
		}
		
		/// <summary>
		/// Adds to the current selection without clearing it; objects with no node are ignored.
		/// </summary>
		public void AddObjectToSelection(INWN2Object cObject)
		{
			GTLTreeNode node = FindNodeForObject(null, cObject);
			if (node != null)
				node.Selected = true;
		}

		/// <summary>
		/// If the object already has a node, the branch path rebuilt from the tree is compared with
		/// its resolved classification. When they match, the node is refreshed in place. Otherwise
		/// it is removed and recreated under the new branch path. Tag is set after the node is
		/// populated, and branch lookups depend on it being non-null.
		/// </summary>
		private void AddToP(INWN2Object cObject)
		{		
			if (readyForUpdate)
				m_TreeList.BeginUpdate();
			
			GTLTreeNode treeNode = FindNodeForObject(null, cObject);
			if (treeNode != null)
			{
				// remove node if it changed classification
				if (ConstructTreePath(treeNode) != Talk(cObject.Classification))
					RemoveNode(treeNode);
				else
				{
					PopulateNodeForObject(treeNode, cObject);
					if (readyForUpdate)
						m_TreeList.EndUpdate();
					return; // already in the list, we're done
				}
			}
			
			GTLTreeNode newNode = CreateMissingTreeNodes(cObject);
			PopulateNodeForObject(newNode, cObject);
			newNode.Tag = cObject;
			
			if (readyForUpdate)
				m_TreeList.EndUpdate();
			
		}

		/// <summary>
		/// Populates the provided node with the required information to render the provided
		/// object.
		/// </summary>
		/// <param name="cNode"></param>
		/// <param name="cObject"></param>
		private void PopulateNodeForObject(GTLTreeNode cNode, INWN2Object cObject)
		{
			// Custom columns
			int checkboxIndex = Tree.Columns.GetColumnIndex("checkbox");
			
			// Do it in the order of the columns defined on the root node
			int iColumnIndex = Tree.Columns.GetColumnIndex("type");
			// The subitem indexer gives null for a column that has no cell yet, so existing cells
			// are updated in place and missing ones are inserted at the column's index.
			if (cNode.SubItems[iColumnIndex] != null)
				cNode.SubItems[iColumnIndex].Text = cObject.LocalizedName[BWLanguages.CurrentLanguage];
			else
				cNode.SubItems.Insert(iColumnIndex, cObject.LocalizedName[BWLanguages.CurrentLanguage]);
			
			iColumnIndex = Tree.Columns.GetColumnIndex("resref");
			if (cNode.SubItems[iColumnIndex] != null)
				cNode.SubItems[iColumnIndex].Text = cObject.Tag;
			else
				cNode.SubItems.Insert(iColumnIndex, cObject.Tag);

			// Full name is a bit trickier
			iColumnIndex = Tree.Columns.GetColumnIndex("bpresref");
			// Only blueprints have a resource name. Other objects, such as groups, get an empty
			// third column so the column layout stays the same.
			INWN2Blueprint blueprint = cObject as INWN2Blueprint;
			if (cNode.SubItems[iColumnIndex] != null)
			{
				if (blueprint != null)
					cNode.SubItems[iColumnIndex].Text = blueprint.ResourceName.Value;
				else
					cNode.SubItems[iColumnIndex].Text = ""; // no bpresref for groups or textures
			}
			else
			{
				if (blueprint != null)
					cNode.SubItems.Insert(iColumnIndex, blueprint.ResourceName.Value);
				else
					cNode.SubItems.Insert(iColumnIndex, "");
			}
			
			// Add a visual cue if this was from the module and not the base repository
			if (blueprint != null)
			{
				// Global blueprints keep the default font, module blueprints are bold and campaign
				// blueprints underlined. Any other location throws, so a new location value needs
				// a case here.
				switch (blueprint.BlueprintLocation)
				{
					case (NWN2BlueprintLocationType.Global):
						break;
					case (NWN2BlueprintLocationType.Module):
						cNode.Font = new Font(Control.DefaultFont, FontStyle.Bold);
						break;
					case (NWN2BlueprintLocationType.Campaign):
						cNode.Font = new Font(Control.DefaultFont, FontStyle.Underline);
						break;
					default:
						throw new Exception("Unrecognized blueprint location.");							
				}
			}

			// Each helper checks the object's type itself, so at most one of them builds child
			// nodes and the others do nothing.
			CreateInventoryAndEquippedItems(cObject, cNode);
			CreateInventoryItem(cObject, cNode);
		}

		/// <summary>
		/// Removes the node, then walks up and removes any classification branch left without
		/// children. Dictionary entries are dropped for the node passed in and the inventory items under it.
		/// </summary>
		private void RemoveNode(GTLTreeNode cNode)
		{
			// Empty ancestors are removed by recursion. For example, removing the only object
			// under Creatures|Animals removes Animals, and then Creatures if it has no other
			// children. Branch nodes have a null Tag, so only the original node's entries leave
			// the dictionaries.
			GTLTreeNode parent = cNode.Parent;
			if (parent != null)
			{
				parent.Nodes.Remove(cNode);
				
				if (parent.Nodes.Count == 0)
					RemoveNode(parent);
			}
			else
			{
				m_TreeList.Nodes.Remove(cNode);
			}
			
			RecursivelyRemoveInventory(cNode);
			if (cNode.Tag != null)
			{
				if (cNode.Tag is INWN2Object)
					m_TreeNodeDictionary.Remove(cNode.Tag as INWN2Object);
				
				if (cNode.Tag is NWN2InstanceInventoryItem)
					m_InventoryTreeNodeDictionary.Remove(cNode.Tag as NWN2InstanceInventoryItem);
			}
		}

		/// <summary>
		/// Walks the resolved classification level by level and creates each missing branch. For
		/// example, "Creatures|Animals" finds or adds a top-level "Creatures" branch and then an
		/// "Animals" branch beneath it. The object's own node is then looked up or created under
		/// the last branch, or at top level when the classification is empty, and the new node is
		/// registered in the object dictionary.
		/// </summary>
		private GTLTreeNode CreateMissingTreeNodes(INWN2Object cObject)
		{
			// Split the palette object's classification into bits
			string strPath = Talk(cObject.Classification);
			// Read here but not used below; the node's text is filled later by
			// PopulateNodeForObject.
			string name    = cObject.LocalizedName[BWLanguages.CurrentLanguage];
			
			GTLTreeNode branch = null;
			// There is a path. Set the branch appropriately and break the path.
			if (strPath != string.Empty)
			{
				string[] path    = strPath.Split('|');

				// Create the appropriate branches for the tree nodes
				for (int i = 0; i < path.Length; i++)
				{
					if (branch == null)
					{
						GTLTreeNode newBranch = FindNodeInNodeList(m_TreeList.Nodes, path[i]);
						if (newBranch == null)
						{
							newBranch = new GTLTreeNode(path[i]);
							newBranch.SubItems.Add(path[i]);
							newBranch.Collapse();
							m_TreeList.Nodes.Add(newBranch);
						}
						branch = newBranch;
					}
					else
					{
						GTLTreeNode newBranch = FindNodeInNodeList(branch.Nodes, path[i]);
						if (newBranch == null)
						{
							newBranch = new GTLTreeNode(path[i]);
							newBranch.SubItems.Add(path[i]);
							newBranch.Collapse();
							branch.Nodes.Add(newBranch);
						}
						branch = newBranch;
					}
				}
			}
			
			// If we can find it in the list now just return it
			if (branch != null)
			{
				// The dictionary check returns an existing node even if it sits under another
				// branch.
				GTLTreeNode branchNode = FindNodeForObject(branch, cObject);
				if (branchNode != null)
					return branchNode;
				branchNode = new GTLTreeNode();
				branch.Nodes.Add(branchNode);
				m_TreeNodeDictionary.Add(cObject, branchNode);
				return branchNode;
			}
			
			// Not there. Do a top-level search. If we can't find it then create
			GTLTreeNode temp = FindNodeForObject(null, cObject);
			if (temp != null)
				return temp;
			temp = new GTLTreeNode();
			m_TreeList.Nodes.Add(temp);
			m_TreeNodeDictionary.Add(cObject, temp);
			return temp;
		}
		
		
		/// <summary>
		/// Depth-first pass that drops inventory-dictionary entries for every item below cNode.
		/// cNode's own Tag is not checked here; RemoveNode handles that after calling this.
		/// </summary>
		private void RecursivelyRemoveInventory(GTLTreeNode cNode)
		{
			foreach(GTLTreeNode subNode in cNode.Nodes)
			{
				RecursivelyRemoveInventory(subNode);
				if (subNode.Tag is NWN2InstanceInventoryItem)
 					m_InventoryTreeNodeDictionary.Remove(subNode.Tag as NWN2InstanceInventoryItem);
			}
		}
		
		/// <summary>
		/// Rebuilds a creature's child nodes from scratch. Old inventory entries are removed from
		/// the dictionary before the children are cleared, so re-adding the same items does not
		/// collide. Every node is padded with empty subitems up to the checkbox column so that cell
		/// exists to hold a check state.
		/// </summary>
		private void CreateInventoryAndEquippedItems(INWN2Object cObject, GTLTreeNode cNode)
		{
			int index = this.Tree.Columns.GetColumnIndex("checkbox");
			if (cObject is NWN2CreatureInstance)
			{
				RecursivelyRemoveInventory(cNode);
				cNode.Nodes.Clear();
				
				while (cNode.SubItems.Count <= index)
					cNode.SubItems.Add("");
				
				NWN2CreatureInstance creatureInstance = cObject as NWN2CreatureInstance;
				// The inventory group is added first, so it is Nodes[0]; RefreshCheckboxes relies
				// on that position.
				if (creatureInstance.Inventory.Count > 0)
				{
					// Inventory
					GTLTreeNode inventoryNode = new GTLTreeNode();
					inventoryNode.Text = RMManager.GetString(this.GetType(), "Strings.InventoryEquippedPropertyGridCategory");

					while (inventoryNode.SubItems.Count <= index)
						inventoryNode.SubItems.Add("");
					
					cNode.Nodes.Add(inventoryNode);
			
					foreach(NWN2InstanceInventoryItem item in creatureInstance.Inventory)
					{
						GTLTreeNode itemTreeNode = new GTLTreeNode();
						itemTreeNode.Text = item.ToString();
						itemTreeNode.Tag = item;
						for(int i = 0; i <= index; ++i)
							itemTreeNode.SubItems.Add("");
						
						if (itemTreeNode.SubItems[index] != null)
							itemTreeNode.SubItems[index].Checked = item.Droppable;
						
						inventoryNode.Nodes.Add(itemTreeNode);
						// Registers the item so its node can be looked up later; the entry is
						// removed again by RecursivelyRemoveInventory.
						m_InventoryTreeNodeDictionary.Add(item, itemTreeNode);
					}
						
					inventoryNode.Collapse();
				}
				
				// The equipped group is added after the inventory group, so it is the last child.
				if (creatureInstance.EquippedItems.Count > 0)
				{
					// Equipped items
					GTLTreeNode equippedNode = new GTLTreeNode(this.Tree.Columns);
					while (equippedNode.SubItems.Count <= index)
						equippedNode.SubItems.Add("");
					equippedNode.Text = RMManager.GetString(this.GetType(), "Strings.EquippedPropertyGridCategory");
					
					cNode.Nodes.Add(equippedNode);
			
					foreach(NWN2EquipmentSlot equippedItem in creatureInstance.EquippedItems)
					{
						// Only slots holding a valid item get a node. These nodes are tagged with
						// the slot rather than the item, and SetDroppable handles that case
						// separately.
						if (equippedItem.Item != null && equippedItem.Item.ValidItem)
						{
							GTLTreeNode itemTreeNode = new GTLTreeNode();
							itemTreeNode.Text = equippedItem.ToString();
							itemTreeNode.Tag = equippedItem;
							
							equippedNode.Nodes.Add(itemTreeNode);
							
							// Custom columns
							for(int i = 0; i <= index; ++i)
								itemTreeNode.SubItems.Add("");
						}
					}
						
					equippedNode.Collapse();
				}
				
				cNode.Collapse();
                // Sets the group and creature check states from the newly built item nodes.
                RefreshCheckboxes();
			}
		}
		
		/// <summary>
		/// Placeable counterpart of the creature method: one inventory group, no equipped group,
		/// and its items are not registered in the inventory dictionary.
		/// </summary>
		private void CreateInventoryItem(INWN2Object cObject, GTLTreeNode cNode)
		{
			int index = this.Tree.Columns.GetColumnIndex("checkbox");
			if (cObject is NWN2PlaceableInstance)
			{
				NWN2PlaceableInstance placeable = cObject as NWN2PlaceableInstance;
				while (cNode.SubItems.Count <= index)
					cNode.SubItems.Add("");
				
				cNode.Nodes.Clear();
				if (placeable.Inventory.Count > 0)
				{
					// Inventory
					GTLTreeNode inventoryNode = new GTLTreeNode();
					inventoryNode.Text = RMManager.GetString(this.GetType(), "Strings.InventoryEquippedPropertyGridCategory");

					while (inventoryNode.SubItems.Count <= index)
						inventoryNode.SubItems.Add("");
					
					cNode.Nodes.Add(inventoryNode);
			
					foreach(NWN2InstanceInventoryItem item in placeable.Inventory)
					{
						GTLTreeNode itemTreeNode = new GTLTreeNode();
						itemTreeNode.Text = item.ToString();
						itemTreeNode.Tag = item;
						for(int i = 0; i <= index; ++i)
							itemTreeNode.SubItems.Add("");
						itemTreeNode.SubItems[index].Checked = item.Droppable;
							
						inventoryNode.Nodes.Add(itemTreeNode);
					}
						
					inventoryNode.Collapse();
				}
				
				cNode.Collapse();
				RefreshCheckboxes();
			}
		}

		/// <summary>
		/// Only branch nodes (null Tag) match, so an object whose display text equals a category
		/// name is never taken as that category.
		/// </summary>
		private GTLTreeNode FindNodeInNodeList(GTLTreeNodeCollection nodeList, string cNodeText)
		{
			foreach(GTLTreeNode node in nodeList)			
				if (node.Text == cNodeText && node.Tag == null)
					return node;
			return null;
		}
		
		/// <summary>
		/// Lookup uses the object dictionary alone; cParent does not narrow it.
		/// </summary>
		private GTLTreeNode FindNodeForObject(GTLTreeNode cParent, INWN2Object cObject)
		{
			if (m_TreeNodeDictionary.ContainsKey(cObject))
				return m_TreeNodeDictionary[cObject];
			return null;
		}
		
		/// <summary>
		/// Construct path to tree node
		/// </summary>
		/// <param name="cNode">tree node</param>
		/// <returns>string path to node</returns>
		private string ConstructTreePath(GTLTreeNode cNode)
		{
			GTLTreeNode node = cNode;
			StringBuilder path = new StringBuilder();
			while (node != null)
			{
				if (node.Nodes.Count != 0)
					path.Insert(0, node.Text + "|");
				
				node = node.Parent;
			}
			return path.ToString().TrimEnd('|');
		}

		/// <summary>
		/// Each angle-bracket token whose contents parse as a number is replaced everywhere in the
		/// string by the talk-table entry with that number. Tokens that do not parse are left as
		/// they are, and a string with no tokens is returned unchanged.
		/// </summary>
		private string Talk(string cString)
		{
			MatchCollection matches = talkTableRegex.Matches(cString);
			StringBuilder output = new StringBuilder(cString);
			foreach (Match match in matches)
			{
				uint iStrref = 0;
				if (CommonUtils.TryParseValueFromDecOrHex(match.Groups[1].Value, out iStrref))
				{
					string text = TalkTable.Instance[iStrref].String;
					output.Replace(match.Value, text);
				}				
			}
			return output.ToString();
		}
		
		
		//------------------------------------------------------------
		// made events more visible
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Key")]
		public event KeyEventHandler TreeKeyUp
		{
			add
			{
				m_TreeKeyUp += value;
			}
			remove
			{
				m_TreeKeyUp -= value;
			}
		}
		
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Action")]
		public event EventHandler TreeDoubleClick
		{
			add
			{
				m_TreeDoubleClick += value;
			}
			remove
			{
				m_TreeDoubleClick -= value;
			}
		}
		
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public event GTSelectionChangedEventHandler SelectedIndexChanged
		{
			add
			{
				m_SelectedIndexChanged += value;
			}
			remove
			{
				m_SelectedIndexChanged -= value;
			}
		}		
		
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public event EventHandler ItemSelected
		{
			add
			{
				m_ItemSelected += value;
			}
			remove
			{
				m_ItemSelected -= value;
			}
		}		
		
		
		private void OnTreeMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				UpdateSelection();
			}
		}
		
		/// <summary>
		/// Fires ItemSelected only when someone is listening and the tree exists. It runs on a left
		/// mouse press and on Return in the tree.
		/// </summary>
		public void UpdateSelection()
		{
			if (m_ItemSelected == null || Tree == null)
				return; // if nothing listening or the creature palette is/was hidden, why fire?
				
			if (Tree.Nodes.Count >= 0)
				m_ItemSelected(this, new EventArgs());
		}							
		
		/// <summary>
		/// Handles Ctrl+F and Escape when this control itself has focus; OnTreeKeyDown does the
		/// same when the tree has focus.
		/// </summary>
		private void NWN2PaletteTreeView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.F)
				s_PaletteSearch.BeginSearch(Tree);

			if (e.KeyCode == Keys.Escape)
				e.Handled = true;  // this keeps the beep away when the user hits escape
		}
		
		
		#region Search Support
		/// <summary>
		/// Marking Ctrl+F handled stops the keystroke from reaching the tree's own key handling as
		/// well.
		/// </summary>
		private void OnTreeKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.F)
			{
				s_PaletteSearch.BeginSearch(Tree);
				e.Handled = true;
			}
			
			if (e.KeyCode == Keys.Escape)
				e.Handled = true;		// this keeps the beep away

			if (e.KeyCode == Keys.Return)
				UpdateSelection();
		}
		
			
		
		public void ShowSearch()
		{
			s_PaletteSearch.BeginSearch(Tree);
		}
		
		/// <summary>
		/// Points the shared search dialog at this tree's blueprint type after the palette changes.
		/// </summary>
		public void PaletteChange()
		{
			s_PaletteSearch.ChangeBlueprintType(Tree);
		}

		#endregion
		
		private void OnTreeClick(object sender, EventArgs e)
		{
			// Moves focus to this control when the tree is clicked.
			this.Focus();
		}
		
		private void OnPaletteRenderControlLoad(object sender, EventArgs e)
		{
			if (!CommonUtils.DesignMode)
			{
				// Resort starts from the first column (type) unless a sort column has been set
				// since.
				Tree.LastSortColumnIndex = 0;
				RegisterForClassificationUpdates();
			}
		}
		
		private void OnSelectedIndexChanged(object sender, GTSelectionChangedEventArgs e)
		{
			if (m_SelectedIndexChanged != null)
				m_SelectedIndexChanged(this, e);
		}
		
		/// <summary>
		/// Drag uses the same selection rules as copy: mixed or empty selections do not start a
		/// drag, and the collection built by OnClipBoardCopyCut is what gets dropped.
		/// </summary>
		private void OnNodeDrag(object sender, GTLEventArgs e)
		{
			if (!this.CanCopy)
				return;
				
			OEICollectionWithEvents collection = null;
			string cFormat = null;
			if (!OnClipBoardCopyCut(out collection, out cFormat))
				return;
			this.m_TreeList.DoDragDrop(collection, DragDropEffects.Copy);
		}

		private void OnTreeKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (m_TreeKeyUp != null)
				m_TreeKeyUp(this, e);
		}

		private void OnTreeDoubleClick(object sender, System.EventArgs e)
		{
			if (m_TreeDoubleClick != null)
				m_TreeDoubleClick(this, e);
		}

		[Browsable(false)]
		public GlacialTreeList Tree
		{
			get 
			{
				return m_TreeList;
			}
		}
		
		[Browsable(false)]
		public bool MultiSelect
		{
			get 
			{
				return m_TreeList != null && m_TreeList.MultiSelect;
			}
			set
			{
				if (m_TreeList != null)
					m_TreeList.MultiSelect = value;
			}
		}
		
		/// <summary>
		/// Write-only. Clears the tree selection, then selects the node for each INWN2Object in the
		/// array; other entries and objects without nodes are skipped.
		/// </summary>
		public object[] Selection
		{
			set
			{
				m_TreeList.ClearSelection();
				
				foreach(object cObject in value)
				{
					INWN2Object obj = cObject as INWN2Object;
					if (obj != null)
						AddObjectToSelection(obj);
				}
			}
		}

		/// <summary>
		/// Sorts the top-level nodes by the last sort column and then flips that column's
		/// direction. Index 0 is used if no column has been chosen yet.
		/// </summary>
		public void Resort()
		{
			BeginUpdate();
			
			if (Tree.Columns.Count == 0)
				return;
			
			if (Tree.LastSortColumnIndex < 0)
				Tree.LastSortColumnIndex = 0;
				
			Tree.Columns[Tree.LastSortColumnIndex].Sort(Tree.Nodes);
			Tree.Columns[Tree.LastSortColumnIndex].ToggleSortDirection();
			
			EndUpdate();
		}
		
		/// <summary>
		/// Only objects that already have a node in this palette are re-filed, so changes to
		/// objects shown elsewhere are ignored.
		/// </summary>
		private void OnClassificationChanged(object cSender, EventArgs cEvent)
		{
			// try to find in current tree
			GTLTreeNode node = FindNodeForObject(null, cSender as INWN2Object);
			if (node != null)
				AddToP(cSender as INWN2Object);
		}

		public GTLTreeNode GetNodeAt(int nX, int nY)
		{
			return Tree.GetNodeAt(nX, nY);
		}

		private void OnTreeAfterCheck(object sender, GTLEventArgs e)
		{
			int checkboxIndex = m_TreeList.Columns.GetColumnIndex("checkbox");
			// The handler is detached while SetDroppable and RefreshCheckboxes change check
			// states, and attached again at the end, so any AfterCheck events those changes raise
			// cannot re-enter it.
			m_TreeList.AfterCheck -= new GTLEventHandler(this.OnTreeAfterCheck);
			// Indeterminate counts as checked, so clicking a mixed group marks all of its items
			// droppable.
			bool value = e.TreeNode.SubItems[checkboxIndex].CheckState != CheckState.Unchecked;
			SetDroppable(e.TreeNode, value);
            RefreshCheckboxes();
			this.m_TreeList.AfterCheck += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.OnTreeAfterCheck);
		}

		/// <summary>
		/// Recomputes group and object check states from the items' Droppable flags. Each group is
		/// Checked when every item is droppable and at least one exists, Unchecked when none are
		/// droppable, and Indeterminate when mixed. For example, 3 droppable and 0 not gives
		/// Checked, 2 and 1 gives Indeterminate, and 0 and 0 gives Unchecked.
		/// </summary>
		private void RefreshCheckboxes()
		{
            int checkboxIndex = m_TreeList.Columns.GetColumnIndex("checkbox");
			foreach(KeyValuePair<INWN2Object, GTLTreeNode> kvp in m_TreeNodeDictionary)
			{
				if (kvp.Key is NWN2CreatureInstance)
				{
					NWN2CreatureInstance creature = kvp.Key as NWN2CreatureInstance;
					int numDroppable = 0;
					int numUndroppable = 0;
					foreach(NWN2InventoryItem item in creature.Inventory)
					{
						if (!item.Droppable)
							++numUndroppable;
						else
							++numDroppable;
					}
					// This count state is written to the inventory group at Nodes[0].
					CheckState inventoryState = CheckState.Indeterminate;
					if (numDroppable > 0 && numUndroppable == 0)
						inventoryState = CheckState.Checked;
					else if (numDroppable == 0 && numUndroppable >= 0)
						inventoryState = CheckState.Unchecked;
					
					if (creature.Inventory.Count > 0 && kvp.Value.Nodes.Count > 0)
						kvp.Value.Nodes[0].SubItems[checkboxIndex].CheckState = inventoryState;

					numDroppable = 0;
					numUndroppable = 0;
					// Empty slots are skipped, so only slots holding an item are counted.
					foreach(NWN2EquipmentSlot slot in creature.EquippedItems)
					{
						if (slot.Item != null)
						{
							if (!slot.Item.Droppable)
								++numUndroppable;
							else
								++numDroppable;
						}
					}
					CheckState equippedState = CheckState.Indeterminate;
					if (numDroppable > 0 && numUndroppable == 0)
						equippedState = CheckState.Checked;
					else if (numDroppable == 0 && numUndroppable >= 0)
						equippedState = CheckState.Unchecked;
					
					// The equipped node, when added, is always the last child.
					if (creature.EquippedItems.Count > 0 && kvp.Value.Nodes.Count > 0)
						kvp.Value.Nodes[kvp.Value.Nodes.Count - 1].SubItems[checkboxIndex].CheckState = equippedState;

					// The creature's own box is Checked only when both groups are Checked,
					// Unchecked only when both are Unchecked, and Indeterminate in every other
					// case.
					CheckState creatureState = CheckState.Indeterminate;
					if (inventoryState == CheckState.Checked && equippedState == CheckState.Checked)
						creatureState = CheckState.Checked;
					else if (inventoryState == CheckState.Unchecked && equippedState == CheckState.Unchecked)
						creatureState = CheckState.Unchecked;
					kvp.Value.SubItems[checkboxIndex].CheckState = creatureState;
				}
				
				// A placeable has one group, so the group and the placeable itself show the same
				// state.
				if (kvp.Key is NWN2PlaceableInstance)
				{
					NWN2PlaceableInstance placeable = kvp.Key as NWN2PlaceableInstance;
					int numDroppable = 0;
					int numUndroppable = 0;
					foreach(NWN2InventoryItem item in placeable.Inventory)
					{
						if (!item.Droppable)
							++numUndroppable;
						else
							++numDroppable;
					}
					CheckState inventoryState = CheckState.Indeterminate;
					if (numDroppable > 0 && numUndroppable == 0)
						inventoryState = CheckState.Checked;
					else if (numDroppable == 0 && numUndroppable >= 0)
						inventoryState = CheckState.Unchecked;
					if (kvp.Value.Nodes.Count > 0)
					{
						kvp.Value.Nodes[0].SubItems[checkboxIndex].CheckState = inventoryState;
						kvp.Value.SubItems[checkboxIndex].CheckState = inventoryState;
					}
				}
			}
		}

		/// <summary>
		/// Leaf nodes tagged with an inventory item or an equipment slot get the value directly,
		/// and their text is refreshed from the item. Any other node passes the value down to all
		/// of its children, so checking a creature sets every item in both of its groups.
		/// </summary>
		private void SetDroppable(GTLTreeNode node, bool value)
		{
			int checkboxIndex = m_TreeList.Columns.GetColumnIndex("checkbox");
			if (node.Tag is NWN2InstanceInventoryItem)
			{
				NWN2InstanceInventoryItem item = node.Tag as NWN2InstanceInventoryItem;
				item.Droppable = value;
				node.Text = item.ToString();
				node.SubItems[checkboxIndex].Checked = item.Droppable;
			}
			else if (node.Tag is NWN2EquipmentSlot)
			{
				NWN2EquipmentSlot slot = node.Tag as NWN2EquipmentSlot;
				slot.Item.Droppable = value;
				node.Text = slot.ToString();
				node.SubItems[checkboxIndex].Checked = slot.Item.Droppable;
			}
			else
			{
				foreach(GTLTreeNode subNode in node.Nodes)
				{
					SetDroppable(subNode, value);
				}
			}
		}

		/// <summary>
		/// The indices follow the column order set up in InitializeComponent: 0 is type, 1 is
		/// resref and 2 is bpresref. The handler runs on radio clicks, when the textbox loses
		/// focus, and on Enter.
		/// </summary>
		private void filterRB_CheckedChanged(object sender, System.EventArgs e)
		{
			int columnIndex;
			if (NameRB.Checked)
			{
				columnIndex = 0;
			}
			else if (ResRefRB.Checked)
			{
				columnIndex = 1;
			}
			else if (BPResRefRB.Checked)
			{
				columnIndex = 2;
			}
			else
			{
				return;
			}
			this.m_TreeList.ApplyFilter(FilterTextbox.Text, columnIndex);
		}
	
		/// <summary>
		/// Enter applies the filter at once. Marking the key handled keeps the textbox from
		/// processing it further.
		/// </summary>
		private void FilterTextbox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if ((e.KeyChar == '\r') || (e.KeyChar == '\n'))
			{
				this.filterRB_CheckedChanged(sender,e);
				e.Handled = true;
			}
		}					
	}
}

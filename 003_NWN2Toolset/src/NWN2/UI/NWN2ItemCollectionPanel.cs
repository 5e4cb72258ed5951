/*
 * A Windows Forms panel shows an inventory item collection as a three-column tree list (name,
 * droppable, pickpocketable) and keeps the tree in step with that collection. Setting Items hooks
 * the collection's Inserted, Removed and Cleared events. Node order mirrors collection order, and
 * every change to the collection reaches the tree through those handlers, including changes made
 * by this panel's own cut, paste and drop code. Clipboard copy and drag-out wrap the selected
 * items in a new blueprint or instance inventory collection, while paste and drop add items back
 * through the collection's Add. Ticking a check box flips the matching flag on the item behind the
 * node, and selection, double-click and key presses on the tree are re-raised as the panel's own
 * events with the panel as sender.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using OEIShared.UI;
using OEIShared.Utils;

using GlacialComponents.Controls.GlacialTreeList;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ItemCollectionPanel : System.Windows.Forms.UserControl, IClipboardSupport
	{
		// Private Member Variables
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Backing delegates for the SelectionChanged, NodeActivated and TreeKeyDown events; each
		/// stays null until a handler subscribes, and the tree handlers test for null before
		/// invoking.
		/// </summary>
		EventHandler SelectionChangedHandler     = null;
		EventHandler nodeDoubleClickedHandler    = null;
		KeyEventHandler TreeKeyDownHandler       = null;

		/// <summary>
		/// The collection behind Items; tree node order matches its order, which the index-based
		/// Inserted and Removed handlers depend on.
		/// </summary>
		OEIShared.Utils.OEICollectionWithEvents m_oCollectionWithEvents = null;

		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList treeGlacialTreeList;
		private System.Windows.Forms.Label NWN2ItemCollectionLabelFilterItem;
		private System.Windows.Forms.TextBox NWN2ItemCollectionTextBoxFilterItem;
		/// <summary>
		/// Set once the Load event has run; until then assigning Items only rehooks events and
		/// leaves filling the tree to the Load handler.
		/// </summary>
		private bool m_LoadFlag = false;

		/// <summary>
		/// Initializes a new instance of the UserControl class.
		/// </summary>
		public NWN2ItemCollectionPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(System.Boolean disposing)
		{
			if (disposing)
			{
				// Detaching from the collection's events drops the collection's references to this
				// panel, so a collection that outlives the panel no longer tries to update a
				// disposed tree.
				UnhookCollectionEvents();

				m_oCollectionWithEvents = null;
		
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose (disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ItemCollectionPanel));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gTLColumn1 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gTLColumn2 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gTLColumn3 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.treeGlacialTreeList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.NWN2ItemCollectionLabelFilterItem = new System.Windows.Forms.Label();
			this.NWN2ItemCollectionTextBoxFilterItem = new System.Windows.Forms.TextBox();
			this.SuspendLayout();

			this.treeGlacialTreeList.AllowDrop = true;
			resources.ApplyResources(this.treeGlacialTreeList, "treeGlacialTreeList");
			gTLColumn1.ImageIndex = -1;
			gTLColumn1.Name = "Name";
			resources.ApplyResources(gTLColumn1, "gTLColumn1");
			gTLColumn1.Width = 250;
			gTLColumn2.CheckBoxes = true;
			gTLColumn2.ImageIndex = -1;
			gTLColumn2.Name = "Droppable";
			resources.ApplyResources(gTLColumn2, "gTLColumn2");
			gTLColumn2.Width = 70;
			gTLColumn3.CheckBoxes = true;
			gTLColumn3.ImageIndex = -1;
			gTLColumn3.Name = "Pickpocketable";
			resources.ApplyResources(gTLColumn3, "gTLColumn3");
			gTLColumn3.Width = 85;
			this.treeGlacialTreeList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
																													 gTLColumn1,
																													 gTLColumn2,
																													 gTLColumn3});
			this.treeGlacialTreeList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.treeGlacialTreeList.MultiSelect = true;
			this.treeGlacialTreeList.Name = "treeGlacialTreeList";
			this.treeGlacialTreeList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.treeGlacialTreeList.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.treeGlacialTreeList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.treeGlacialTreeList.NodeDrag += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.FormMain_DragNode);
			this.treeGlacialTreeList.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ItemList_GiveFeedback);
			this.treeGlacialTreeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ItemList_KeyDown);
			this.treeGlacialTreeList.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_Node_BeforeStateChanged);
			this.treeGlacialTreeList.AfterCheck += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.treeGlacialTreeList_AfterCheck);
			this.treeGlacialTreeList.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeItemList_DragDrop);
			this.treeGlacialTreeList.DragLeave += new System.EventHandler(this.treeItemList_DragLeave);
			this.treeGlacialTreeList.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.item_browser_files_AfterSelect);
			this.treeGlacialTreeList.DoubleClick += new System.EventHandler(this.item_browser_files_DoubleClick);
			this.treeGlacialTreeList.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.itemEditor1_QueryContinueDrag);
			this.treeGlacialTreeList.DragOver += new System.Windows.Forms.DragEventHandler(this.treeItemList_DragOver);
			resources.ApplyResources(this.NWN2ItemCollectionLabelFilterItem, "NWN2ItemCollectionLabelFilterItem");
			this.NWN2ItemCollectionLabelFilterItem.Name = "NWN2ItemCollectionLabelFilterItem";
			resources.ApplyResources(this.NWN2ItemCollectionTextBoxFilterItem, "NWN2ItemCollectionTextBoxFilterItem");
			this.NWN2ItemCollectionTextBoxFilterItem.Name = "NWN2ItemCollectionTextBoxFilterItem";
			this.NWN2ItemCollectionTextBoxFilterItem.Leave += new System.EventHandler(this.NWN2ItemCollectionTextBoxFilterItem_Leave);
			this.Controls.Add(this.NWN2ItemCollectionLabelFilterItem);
			this.Controls.Add(this.NWN2ItemCollectionTextBoxFilterItem);
			this.Controls.Add(this.treeGlacialTreeList);
			this.Name = "NWN2ItemCollectionPanel";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.NWN2ItemCollectionPanel_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		#endregion
		#region Clipboard Cutting and pasting
		/// <summary>
		/// Packs the selected items into a fresh inventory collection and returns it with the
		/// clipboard format name of its type. The first pass only picks the collection: each
		/// selected node replaces it, so the tag of the last selected node decides between the
		/// blueprint and instance kinds. The second pass adds every selected tag. It returns true
		/// in every case; with nothing selected the collection stays null and the format empty.
		/// </summary>
		private bool GetClipboardData(out OEICollectionWithEvents CollectionWithItems,out string Format)
		{
			NWN2BlueprintInventoryItemCollection collBI = null;
			NWN2InstanceInventoryItemCollection  collII = null;
			CollectionWithItems = null;
			Format = String.Empty;
		
			foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode treeNode in treeGlacialTreeList.SelectedNodes)
			{
				if (treeNode.Tag is NWN2BlueprintInventoryItem)
				{
					collBI = new NWN2BlueprintInventoryItemCollection();
					CollectionWithItems = (OEICollectionWithEvents)collBI;
					Format = NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name;
				}
				else
				{
					collII = new NWN2InstanceInventoryItemCollection();
					CollectionWithItems = (OEICollectionWithEvents)collII;
					Format = NWN2InstanceInventoryItemCollection.ClipboardFormat.Name;
				}
			}
	
			// then cycle again to add them
			foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode treeNode in treeGlacialTreeList.SelectedNodes)
			{
				if (treeNode.Tag is NWN2BlueprintInventoryItem)
				{
					collBI.Add( treeNode.Tag as NWN2BlueprintInventoryItem);
				}
				else
				{
					collII.Add( treeNode.Tag as NWN2InstanceInventoryItem);
				}
			}
	
			return true;
		}

		#region IClipboardSupport Members

		public bool CanCopy
		{
			get
			{
				// Copy and cut are offered whenever at least one node is selected.
				return treeGlacialTreeList.SelectedNodes.Count > 0;
			}
		}
		
		public void Copy()
		{
			DataObject copyObject = new DataObject();
			OEICollectionWithEvents collWithItems = null;
			String strType = String.Empty;

			if( !GetClipboardData( out collWithItems, out strType))
			{
				return;
			}
			
			copyObject.SetData( strType, true, collWithItems );
			// Passing true keeps the data on the clipboard after the application exits; the data
			// is stored under the format name matching its collection type.
			System.Windows.Forms.Clipboard.SetDataObject( copyObject, true );
		}
		
		public bool CanCut
		{
			get
			{
				return this.CanCopy;
			}
		}

		public void Cut()
		{
			Copy();

			// Remove the selected items from the collection.
			ArrayList DeleteList = new ArrayList();

			// Tags are gathered before any removal because each RemoveAt fires the collection's
			// Removed event, which deletes a tree node and so changes the selection being walked.
			foreach( GlacialComponents.Controls.GlacialTreeList.GTLTreeNode currentNode in treeGlacialTreeList.SelectedNodes)
			{
				DeleteList.Add(currentNode.Tag);
			}

			foreach(object o in DeleteList)
			{
				// Each item is looked up again with IndexOf so the index is current after earlier
				// removals have shifted the list.
				this.Items.RemoveAt(Items.IndexOf(o));
			}
		}

		public bool CanPaste
		{
			get 
			{
				IDataObject ido = Clipboard.GetDataObject();

				// Paste is offered only if the clipboard holds one of the two inventory item
				// collection formats and that collection has exactly the same runtime type as
				// Items, so blueprint items never go into an instance collection or the other way
				// round.
				if( null == ido || 
					( !ido.GetDataPresent( NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name ) &&
					  !ido.GetDataPresent( NWN2InstanceInventoryItemCollection.ClipboardFormat.Name ) ) )
				{
					return false;
				}

				NWN2BlueprintInventoryItemCollection collBlueprints 
					= ido.GetData( NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name) as NWN2BlueprintInventoryItemCollection;

				NWN2InstanceInventoryItemCollection collInstaces
					= ido.GetData( NWN2InstanceInventoryItemCollection.ClipboardFormat.Name) as NWN2InstanceInventoryItemCollection;
				
				if( collBlueprints != null && this.Items.GetType().Equals( collBlueprints.GetType() ) )
				{
					// only succeed if the collections are the same type
					return true;
				}
				
				if( collInstaces != null && this.Items.GetType().Equals( collInstaces.GetType() ) )
				{
					// only succeed if the collections are the same type
					return true;
				}

				return false;
			}
		}
		
		public void Paste()
		{
			IDataObject ido = Clipboard.GetDataObject();

			NWN2BlueprintInventoryItemCollection collBlueprints 
				= ido.GetData( NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name) as NWN2BlueprintInventoryItemCollection;

			NWN2InstanceInventoryItemCollection collInstaces
				= ido.GetData( NWN2InstanceInventoryItemCollection.ClipboardFormat.Name) as NWN2InstanceInventoryItemCollection;


			// Both formats are read, but the two collection types differ, so at most one branch
			// matches Items; its items are added one by one through Add, each firing Inserted to
			// get its tree node.
			if( collBlueprints != null && this.Items.GetType().Equals( collBlueprints.GetType() ) )
			{
				// Make a deep copy of the collection so that items are unique.
				collBlueprints = CommonUtils.SerializationClone(collBlueprints) as NWN2BlueprintInventoryItemCollection;

				foreach( NWN2BlueprintInventoryItem item in collBlueprints )
				{
					( Items as NWN2BlueprintInventoryItemCollection ).Add(item);
				}

			}

			if( collInstaces != null && this.Items.GetType().Equals( collInstaces.GetType() ) )
			{
				// Make a deep copy of the collection so that items are unique.
				collInstaces = CommonUtils.SerializationClone(collInstaces) as NWN2InstanceInventoryItemCollection;
			
				foreach( NWN2InstanceInventoryItem item in collInstaces )
				{
					( Items as NWN2InstanceInventoryItemCollection ).Add(item);
				}
			}

		}
		#endregion
		#endregion
		#region Events

		// Event called when the control is loaded.
		private void NWN2ItemCollectionPanel_Load(object sender, System.EventArgs _oEventArgs)
		{
			// Setting the flag first means any later Items assignment refreshes the tree at once.
			m_LoadFlag = true;

			// The tree is not filled while the control runs inside the designer.
			if (!OEIShared.Utils.CommonUtils.DesignMode)
				RefreshFromItems();
		}

		// Event Called when a user selects a file/folder.
		private void item_browser_files_AfterSelect(object _oSender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs _oEventArgs)
		{
			// Re-raised with the panel as sender and empty arguments, so listeners read the
			// selection through SelectedObjects.
			if (SelectionChangedHandler != null)
				SelectionChangedHandler(this, EventArgs.Empty);
		}
		
		// Event Called when a user clicks up on a droppable or pickpocketable bool
		bool m_ignoreCheckChanges = false;
		/// <summary>
		/// Flips the item flag of the clicked column rather than copying the box's state, so box
		/// and flag agree only because RefreshSubControlsFromItem set the box from the flag.
		/// m_ignoreCheckChanges is raised while those boxes are set from code, so any AfterCheck
		/// raised then leaves the flags alone. Clicks in the Name column change nothing.
		/// </summary>
		private void treeGlacialTreeList_AfterCheck( object _oSender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs _oEventArgs)
		{
			if (m_ignoreCheckChanges)
				return;

			// Column is an index, so it is compared with the index the Columns collection reports
			// for the named column.
			if (_oEventArgs.Column == this.treeGlacialTreeList.Columns.GetColumnIndex("Droppable"))
			{
				NWN2InventoryItem invItem = _oEventArgs.TreeNode.Tag as NWN2InventoryItem;

				invItem.Droppable = !invItem.Droppable;
			}
			else if (_oEventArgs.Column == this.treeGlacialTreeList.Columns.GetColumnIndex("Pickpocketable"))
			{
				NWN2InventoryItem invItem = _oEventArgs.TreeNode.Tag as NWN2InventoryItem;

				invItem.Pickpocketable = !invItem.Pickpocketable;
			}
		}

		// Event Called when the user double clicks on a file.
		private void item_browser_files_DoubleClick(object _oSender, EventArgs _oEventArgs)
		{
			// we need to handle this here, and not in the activated
			// event or we don't have full control over how it works.
			if( nodeDoubleClickedHandler != null )
			{
				nodeDoubleClickedHandler( this, _oEventArgs );
			}
		}

		private void ItemList_KeyDown(object _oSender, System.Windows.Forms.KeyEventArgs _oKeyEvent)
		{
			if( TreeKeyDownHandler != null )
			{
				TreeKeyDownHandler( this, _oKeyEvent );
			}
		}

		//-----------------------------------------------------------------------------
		// CollectionWithEvents Handling.
		//-----------------------------------------------------------------------------


		private void HookCollectionEvents()
		{
			// Handlers are attached only for a non-null collection; setting Items to null leaves
			// the panel unhooked.
			if (m_oCollectionWithEvents != null)
			{
				m_oCollectionWithEvents.Inserted += new OEICollectionWithEvents.ChangeHandler(this.CollectionWithEvents_Inserted);
				m_oCollectionWithEvents.Removed	+= new OEICollectionWithEvents.ChangeHandler(this.CollectionWithEvents_Removed);
				m_oCollectionWithEvents.Cleared	+= new OEICollectionWithEvents.ClearHandler(this.CollectionWithEvents_Cleared);
			}
		}

		private void UnhookCollectionEvents()
		{
			if (m_oCollectionWithEvents != null)
			{
				// Removing freshly built delegates works because delegate equality compares target
				// and method, so these match the ones added in HookCollectionEvents.
				m_oCollectionWithEvents.Inserted -= new OEICollectionWithEvents.ChangeHandler(this.CollectionWithEvents_Inserted);
				m_oCollectionWithEvents.Removed -= new OEICollectionWithEvents.ChangeHandler(this.CollectionWithEvents_Removed);
				m_oCollectionWithEvents.Cleared	-= new OEICollectionWithEvents.ClearHandler(this.CollectionWithEvents_Cleared);
			}
		}

		private void RefreshSubControlsFromItem(GlacialComponents.Controls.GlacialTreeList.GTLTreeNode TreeNode, NWN2Toolset.NWN2.Data.Templates.NWN2InventoryItem Item)
		{
			try
			{
				// The flag is held up while the three columns are written, and the finally block
				// lowers it even if a write throws.
				m_ignoreCheckChanges = true;

				TreeNode.SubItems["Name"].Text = Item.ToString();
				TreeNode.SubItems["Droppable"].CheckState = (Item.Droppable ? CheckState.Checked : CheckState.Unchecked);
				TreeNode.SubItems["Pickpocketable"].CheckState = (Item.Pickpocketable ? CheckState.Checked : CheckState.Unchecked);
			}
			finally
			{
				m_ignoreCheckChanges = false;
			}
		}

		public void RefreshFromItems()
		{
			try
			{
				// BeginUpdate and EndUpdate wrap the rebuild so the tree does not repaint for
				// every node; the finally block calls EndUpdate even on the early return for a
				// null collection.
				this.treeGlacialTreeList.BeginUpdate();
				this.treeGlacialTreeList.Nodes.Clear();

				// With Items null the tree is left empty after the clear.
				if (Items == null)
					return;

				GlacialComponents.Controls.GlacialTreeList.GTLTreeNode TreeNode;
				// Nodes are built in collection order and each Tag holds its item, which keeps
				// node index equal to item index for the Inserted and Removed handlers.
				foreach (NWN2Toolset.NWN2.Data.Templates.NWN2InventoryItem Item in Items)
				{
					TreeNode = new GlacialComponents.Controls.GlacialTreeList.GTLTreeNode();
					TreeNode.Tag = Item;

					this.treeGlacialTreeList.Nodes.Add(TreeNode);
					CommonUtils.CreateSubItemsForTreeItem(TreeNode, this.treeGlacialTreeList);

					RefreshSubControlsFromItem(TreeNode, Item);
				}
			}
			finally
			{
				this.treeGlacialTreeList.EndUpdate();
			}
		}

		private void CollectionWithEvents_Inserted(OEIShared.Utils.OEICollectionWithEvents _oSender, int _iIndex, object _oObject)
		{
			try
			{
				this.treeGlacialTreeList.BeginUpdate();

				GlacialComponents.Controls.GlacialTreeList.GTLTreeNode TreeNode = new GlacialComponents.Controls.GlacialTreeList.GTLTreeNode();
				TreeNode.Tag = _oObject;

				// Inserting at the collection's own index keeps node order equal to item order; an
				// item inserted at index 2 of a four-item list becomes the third of five nodes.
				this.treeGlacialTreeList.Nodes.Insert(_iIndex, TreeNode);
				CommonUtils.CreateSubItemsForTreeItem(TreeNode, this.treeGlacialTreeList);

				RefreshSubControlsFromItem(TreeNode, _oObject as NWN2Toolset.NWN2.Data.Templates.NWN2InventoryItem);
			}
			finally
			{
				this.treeGlacialTreeList.EndUpdate();
			}
		}

		private void CollectionWithEvents_Removed(OEIShared.Utils.OEICollectionWithEvents _oSender, int _iIndex, object _oObject)
		{
			try
			{
				this.treeGlacialTreeList.BeginUpdate();

				// The node at the removed item's index is taken out, which holds only while nodes
				// stay in collection order; Refresh after EndUpdate forces an immediate repaint.
				this.treeGlacialTreeList.Nodes.Remove(this.treeGlacialTreeList.Nodes[_iIndex]);
			}
			finally
			{
				this.treeGlacialTreeList.EndUpdate();
				this.treeGlacialTreeList.Refresh();
			}
		}

		private void CollectionWithEvents_Cleared(OEIShared.Utils.OEICollectionWithEvents _oSender)
		{
			try
			{
				this.treeGlacialTreeList.BeginUpdate();

				this.treeGlacialTreeList.Nodes.Clear();
			}
			finally
			{
				this.treeGlacialTreeList.EndUpdate();
				this.treeGlacialTreeList.Refresh();
			}
		}

		/// <summary>
		/// Starts a drag of the selected items as packed by GetClipboardData. DoDragDrop returns
		/// when the drop ends, with the effect the target chose. For Move, each dragged item is
		/// removed from Items by IndexOf, firing Removed, and the tree is rebuilt from Items
		/// whatever the result. Dragging two items without Ctrl onto a panel bound to the same
		/// collection type gets Move from treeItemList_DragOver, so both leave this collection.
		/// </summary>
		private void FormMain_DragNode(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
		{
			if ( !CanCopy )
			{
				return;
			}

			OEIShared.Utils.OEICollectionWithEvents collWithItems = null;
			String strType = null;

			if( !GetClipboardData( out collWithItems, out strType))
			{
				return;
			}

			DragDropEffects dragResult = this.treeGlacialTreeList.DoDragDrop( collWithItems, 
				DragDropEffects.Copy | DragDropEffects.Move );

			if( dragResult == DragDropEffects.Move )
			{
				foreach(object o in collWithItems)
				{
					this.Items.RemoveAt(Items.IndexOf(o));
				}
			}

			RefreshFromItems();
		}

		/// <summary>
		/// Accepts four kinds of data, tested in this order: blueprint collections, instance
		/// collections, blueprint inventory item collections and instance inventory item
		/// collections. The first two kinds are wrapped in new inventory items, and the last two
		/// are added as they are. Every addition goes through Items' Add, so the Inserted handler
		/// builds each node.
		/// </summary>
		private void treeItemList_DragDrop( object _oSender, System.Windows.Forms.DragEventArgs _oDragEvent)
		{
			// get our mouse cursor position
			System.Drawing.Point PointMouseClient = new Point(_oDragEvent.X,_oDragEvent.Y);
			// Drag event coordinates are screen coordinates, so they are converted to the tree's
			// client coordinates.
			PointMouseClient = this.treeGlacialTreeList.PointToClient(PointMouseClient);

			// I don't use the output for anything, but I should probably just rip this call out 
			// because its probably wasting cycles on a drag drop.
			GlacialComponents.Controls.GlacialTreeList.GTLTreeNode TargetItem = 
				this.treeGlacialTreeList.GetNodeAt(PointMouseClient.X, PointMouseClient.Y);

			DataFormats.Format formatBlueprints = NWN2BlueprintCollection.ClipboardFormat;
			
			if( _oDragEvent.Data.GetDataPresent(formatBlueprints.Name) )
			{
				// Blueprints get droppable versions of the blueprints
				NWN2BlueprintCollection collBlueprints = _oDragEvent.Data.GetData( formatBlueprints.Name ) as NWN2BlueprintCollection;

				foreach(INWN2Blueprint Blueprint in collBlueprints)
				{
					// A blueprint inventory stores the blueprint's resource; any other Items gets
					// an item instance created from the blueprint.
					if (Items as NWN2BlueprintInventoryItemCollection != null)
					{
						NWN2BlueprintInventoryItem newDroppable = new NWN2BlueprintInventoryItem();
						newDroppable.Item = Blueprint.Resource;
						
						(Items as NWN2BlueprintInventoryItemCollection).Add(newDroppable);
					}
					else
					{
						NWN2InstanceInventoryItem newDroppable = new NWN2InstanceInventoryItem();
						newDroppable.Item = NWN2ItemInstance.CreateFromBlueprint(Blueprint as NWN2ItemBlueprint);

						(Items as NWN2InstanceInventoryItemCollection).Add(newDroppable);
					}
				}

			}
			else if( _oDragEvent.Data.GetDataPresent(NWN2InstanceCollection.ClipboardFormat.Name) )
			{
				// Instances get droppable versions of the instances
				NWN2InstanceCollection collInstances = _oDragEvent.Data.GetData( NWN2InstanceCollection.ClipboardFormat.Name ) as NWN2InstanceCollection;
				// Only a Copy gets the cloned collection. On Move the dropped objects themselves
				// go into Items, and when the drag started in FormMain_DragNode the source panel
				// then removes them from its own collection.
				if (_oDragEvent.Effect == DragDropEffects.Copy)
				{
					// we need to deep copy
					collInstances = CommonUtils.SerializationClone(collInstances) as NWN2InstanceCollection;
				}
				
				foreach(INWN2Instance Instance in collInstances)
				{
					if (Items as NWN2BlueprintInventoryItemCollection != null)
					{
						// Instances cannot become blueprint inventory entries, so this drop throws
						// instead of adding.
						throw new Exception("Cannot add an item Instance to an list of item blueprints - the term blueprint refers only to resources on disk.");
					}
					else
					{
						NWN2InstanceInventoryItem newDroppable = new NWN2InstanceInventoryItem();
						newDroppable.Item = Instance as NWN2ItemInstance;

						(Items as NWN2InstanceInventoryItemCollection).Add(newDroppable);
					}
				}

			}
			else if( _oDragEvent.Data.GetDataPresent(NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name) )
			{
				// Blueprint Inventories
				NWN2BlueprintInventoryItemCollection collBlueprints = _oDragEvent.Data.GetData( NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name ) as NWN2BlueprintInventoryItemCollection;
				if (_oDragEvent.Effect == DragDropEffects.Copy)
				{
					// we need to deep copy
					collBlueprints = CommonUtils.SerializationClone(collBlueprints) as NWN2BlueprintInventoryItemCollection;
				}
				
				// These are already inventory items, so they are added without wrapping.
				foreach(NWN2BlueprintInventoryItem InventoryItem in collBlueprints)
				{
					(Items as NWN2BlueprintInventoryItemCollection).Add(InventoryItem);
				}

			}
			else if( _oDragEvent.Data.GetDataPresent(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name) )
			{
				// Instance Inventories
				NWN2InstanceInventoryItemCollection collInstances = _oDragEvent.Data.GetData( NWN2InstanceInventoryItemCollection.ClipboardFormat.Name ) as NWN2InstanceInventoryItemCollection;
				if (_oDragEvent.Effect == DragDropEffects.Copy)
				{
					// we need to deep copy
					collInstances = CommonUtils.SerializationClone(collInstances) as NWN2InstanceInventoryItemCollection;
				}
				
				foreach(NWN2InstanceInventoryItem InvetoryItem in collInstances)
				{
					(Items as NWN2InstanceInventoryItemCollection).Add(InvetoryItem);
				}
			}
		}

		private void FormMain_Node_BeforeStateChanged(object _oSender, System.Windows.Forms.DragEventArgs _oDragEvent)
		{ 
		}

		private void treeItemList_DragLeave( object _oSender, System.EventArgs _oEventArgs)
		{
		}

		private void treeItemList_DragOver( object _oSender, System.Windows.Forms.DragEventArgs _oDragEvent)
		{
			// Effect starts as None so data in none of the four formats is refused.
			_oDragEvent.Effect = DragDropEffects.None;

			// Blueprint and instance collections can only be copied, never moved.
			if (_oDragEvent.Data.GetDataPresent(NWN2BlueprintCollection.ClipboardFormat.Name))
			{
				if ((_oDragEvent.AllowedEffect & DragDropEffects.Copy) != 0)
				{
					_oDragEvent.Effect = DragDropEffects.Copy;
				}
			}
			else if( _oDragEvent.Data.GetDataPresent(NWN2InstanceCollection.ClipboardFormat.Name))
			{
				if ((_oDragEvent.AllowedEffect & DragDropEffects.Copy) != 0)
				{
					_oDragEvent.Effect = DragDropEffects.Copy;
				}
			}
			else if (_oDragEvent.Data.GetDataPresent(NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name))
			{
				// Inventory item collections are refused unless Items is the same kind of
				// collection.
				if (Items as NWN2BlueprintInventoryItemCollection == null)
					return;

				// Holding Ctrl (KeyState bit 8) copies when the source allows copy; otherwise a
				// move is offered if allowed. A plain drag with Copy and Move allowed, as
				// FormMain_DragNode starts one, therefore yields Move.
				if( ( ( _oDragEvent.KeyState & /*control*/ 0x8) != 0 ) &&
					( ( _oDragEvent.AllowedEffect & DragDropEffects.Copy) != 0 ) )
				{
					_oDragEvent.Effect = DragDropEffects.Copy;
				}
				else if ((_oDragEvent.AllowedEffect & DragDropEffects.Move) != 0)
				{
					_oDragEvent.Effect = DragDropEffects.Move;
				}
			}
			else if (_oDragEvent.Data.GetDataPresent(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name))
			{
				if (Items as NWN2InstanceInventoryItemCollection == null)
					return;

				if( ( ( _oDragEvent.KeyState & /*control*/ 0x8) != 0 ) &&
					( ( _oDragEvent.AllowedEffect & DragDropEffects.Copy) != 0 ) )
				{
					_oDragEvent.Effect = DragDropEffects.Copy;
				}
				else if ((_oDragEvent.AllowedEffect & DragDropEffects.Move) != 0)
				{
					_oDragEvent.Effect = DragDropEffects.Move;
				}
			}
		}

		private void ItemList_GiveFeedback(object _oSender, GiveFeedbackEventArgs _oEventArgs)
		{
			// The system's default drag cursors are shown for whatever effect DragOver set.
			_oEventArgs.UseDefaultCursors = true;
			return;
		}

		/// <summary>
		/// KeyState bit 1 is the left mouse button: Escape cancels, releasing the button drops, and
		/// holding it keeps the drag going.
		/// </summary>
		private void itemEditor1_QueryContinueDrag(object _oSender, System.Windows.Forms.QueryContinueDragEventArgs _oEventArgs)
		{
			// if ESC pressed, cancel the drag
			if (_oEventArgs.EscapePressed) 
			{
				_oEventArgs.Action = DragAction.Cancel;
			}
			else if ( (_oEventArgs.KeyState & 0x01) == 0) 
			{
				_oEventArgs.Action = DragAction.Drop;
			} 
			else 
			{
				_oEventArgs.Action = DragAction.Continue; //otherwise continue the drag
			}
			return;
		}
		#endregion

		#region Properties
		[System.ComponentModel.Browsable(false)]
		public OEIShared.Utils.OEICollectionWithEvents Items
		{
			get
			{
				return m_oCollectionWithEvents;
			}
			set
			{
				// The old collection is unhooked before the field changes so it no longer drives
				// this tree.
				UnhookCollectionEvents();
				m_oCollectionWithEvents = value;
				HookCollectionEvents();

				// Before Load, the refresh is left to the Load handler. A null value clears the
				// old nodes.
				if (m_LoadFlag)
					RefreshFromItems();
			}
		}

		[System.ComponentModel.Browsable(false)]
		public System.Collections.ArrayList SelectedObjects
		{
			get
			{
				// Builds a new list of the selected node tags in the order SelectedNodes gives
				// them; changing the list does not change the selection.
				System.Collections.ArrayList retVal = new ArrayList();

				foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode TreeNode in treeGlacialTreeList.SelectedNodes)
				{
					retVal.Add(TreeNode.Tag);
				}

				return retVal;
			}
		}

		/// <summary>
		/// Subscriptions go to the private delegate that item_browser_files_AfterSelect invokes.
		/// </summary>
		public event System.EventHandler SelectionChanged
		{
			add
			{
				SelectionChangedHandler += new System.EventHandler( value );
			}
			remove
			{
				SelectionChangedHandler -= new System.EventHandler( value );
			}
		}
		
		public event System.EventHandler NodeActivated
		{
			add
			{
				nodeDoubleClickedHandler += new System.EventHandler( value );
			}
			remove
			{
				nodeDoubleClickedHandler -= new System.EventHandler( value );
			}
		}

		public event KeyEventHandler TreeKeyDown
		{
			add
			{
				TreeKeyDownHandler += new System.Windows.Forms.KeyEventHandler( value );
			}
			remove
			{
				TreeKeyDownHandler -= new System.Windows.Forms.KeyEventHandler( value );
			}
		}
		#endregion

		private void NWN2ItemCollectionTextBoxFilterItem_Leave(object sender, System.EventArgs e)
		{
			// The filter is applied only when the text box loses focus, not on each keystroke, and
			// always to column 0.
			this.treeGlacialTreeList.ApplyFilter(
				this.NWN2ItemCollectionTextBoxFilterItem.Text, 
					0 /* 
						0 - name, 
						1 - droppable 
						2 - pickpocketable */);
		 
		}
	}
}

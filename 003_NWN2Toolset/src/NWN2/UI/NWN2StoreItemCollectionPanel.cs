/*
 * A WinForms user control that lists a store's items, either blueprint store items or instance
 * store items, as rows of a GlacialTreeList with a name column and three checkbox columns, and
 * supports clipboard cut, copy and paste, drag and drop, and a text filter. The Items setter hooks
 * the collection's Inserted, Removed and Cleared events, and those handlers mirror each change
 * into the tree node by node, while UpdateTree rebuilds the whole tree once Load has run. Cut,
 * paste, drop and RemoveSelectedItems change the collection rather than the tree, so the tree
 * follows through those events. Ticking a checkbox writes the change back into the item, and
 * HandleItemChanged raises m_boNodeEventsDisabled while it fills the checkboxes so those writes
 * are not echoed back. Clipboard and drag share CreateDataObjectCollection, which packs the
 * selected items into a typed collection under that type's clipboard format.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;


using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;
using GlacialComponents;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;

namespace NWN2Toolset.NWN2.UI
{
	public partial class NWN2StoreItemCollectionPanel : System.Windows.Forms.UserControl, IClipboardSupport
	{
		/// <summary>
		/// Designer container, disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#region Events
		/// <summary>
		/// Raised from the tree's SelectedIndexChanged with this panel as sender and empty
		/// arguments.
		/// </summary>
		public event System.EventHandler SelectionChanged;
		/// <summary>
		/// Raised on a double-click in the tree, passing the tree's event arguments on unchanged.
		/// </summary>
		public event System.EventHandler NodeActivated;
		/// <summary>
		/// Forwards the tree's KeyDown with this panel as sender.
		/// </summary>
		public event System.Windows.Forms.KeyEventHandler TreeKeyDown;
		#endregion Events

		#region Fields
		/// <summary>
		/// The collection shown in the tree, whose elements are treated as NWN2InventoryItem;
		/// assign it through Items so the change handlers are hooked and unhooked.
		/// </summary>
		private OEIShared.Utils.OEICollectionWithEvents m_items;
		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList m_gtlTree;
		/// <summary>
		/// Set by Load; before that, assigning Items does not build the tree, and Load builds it
		/// instead.
		/// </summary>
		private bool m_bLoaded = false;
		private System.Windows.Forms.TextBox m_tbFilter;
		private System.Windows.Forms.Label m_lblFilter;
		/// <summary>
		/// While true, m_gtlTree_AfterCheck ignores checkbox changes, so code that sets checkboxes
		/// does not toggle item values.
		/// </summary>
		private bool m_boNodeEventsDisabled = false;
		// Column and control names; the column names address the tree's sub-items.
		private const string STR_NAME_COLUMN = "name";
		/// <summary>
		/// These names must match the Name given to each column in InitializeComponent, because
		/// AfterCheck finds column indices by name and HandleItemChanged indexes SubItems by them.
		/// </summary>
		private const string STR_COUNTABLE_COLUMN = "countable";
		private const string STR_DROPPABLE_COLUMN = "droppable";
		private const string STR_PICKPOCKETABLE_COLUMN = "pickpocketable";
		/// <summary>
		/// Used both as control Name values and as resource key prefixes passed to ApplyResources.
		/// </summary>
		private const string STR_NAME_GTL = "m_gtlTree";
		private const string STR_GTL_COLUMN1 = "gtlColumn1";
		private const string STR_GTL_COLUMN2 = "gtlColumn2";
		private const string STR_GTL_COLUMN3 = "gtlColumn3";
		private const string STR_GTL_COLUMN4 = "gtlColumn4";
		private const string STR_FILTER_TB = "m_tbFilter";
		private const string STR_FILTER_LABEL = "m_lblFilter";
		#endregion Fields

		#region c'tor
		/// <summary>
		/// Only builds the controls; no data appears until Items is set and Load has run.
		/// </summary>
		public NWN2StoreItemCollectionPanel() : base ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion c'tor

		#region System Event Handlers
		/// <summary>
		/// Unhooking first means the collection keeps no delegates pointing at a disposed panel,
		/// since its events would otherwise still hold references to this instance.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				this.UnsubscribeFromCollectionEvents();
				m_items = null;
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion System Event Handlers
        public bool CanCopy
        {
            // At least one selected node is required; this also gates the start of a drag in
            // m_gtlTree_NodeDrag.
            get { return m_gtlTree.SelectedNodes.Count > 0; }
        }
      
        /// <summary>
        /// CreateDataObjectCollection decides both the collection type and the format name; passing
        /// true to SetDataObject leaves the data on the clipboard after the application exits.
        /// </summary>
        public void Copy()
        {
            System.Windows.Forms.DataObject dataObject = new System.Windows.Forms.DataObject();
            OEIShared.Utils.OEICollectionWithEvents collection = null;
            string strClipboardFormat = string.Empty;
            if (!CreateDataObjectCollection(out collection, out strClipboardFormat))
            {
                // failed to create collection
                return;
            }
            dataObject.SetData(strClipboardFormat, true, collection);
            System.Windows.Forms.Clipboard.SetDataObject(dataObject, true);
            
        }
      
        public bool CanCut 
        { 
            // Cut is possible exactly when Copy is.
            get { return (this.CanCopy);}
        }
        public void Cut()
        {
            // The selected tags are gathered into a separate list before any removal, so removals,
            // whose Removed handler deletes tree nodes, do not happen while SelectedNodes is being
            // enumerated.
            this.Copy();
            ArrayList arraylist = new ArrayList();

            foreach (GTLTreeNode tn in m_gtlTree.SelectedNodes)
            {
                arraylist.Add(tn.Tag);
            }
            foreach (object o in arraylist)
            {
                // RemoveAt raises Removed, and HandleItemRemoved deletes the node at the same
                // index.
                this.Items.RemoveAt(this.Items.IndexOf(o));
            }
  
        }
        public bool CanPaste
        {
            get 
            {
                // Either store-item format passes the first check, but paste is only allowed when
                // the clipboard collection's runtime type equals that of Items; for example, a
                // blueprint store collection on the clipboard gives false for a panel holding an
                // instance store collection.
                IDataObject dataObject = Clipboard.GetDataObject();
                
                //can't paste if the object is not the right type
                if (dataObject == null || 
                    (!dataObject.GetDataPresent(NWN2BlueprintStoreItemCollection.ClipboardFormat.Name) && 
                     !dataObject.GetDataPresent(NWN2InstanceStoreItemCollection.ClipboardFormat.Name)))
                {
                    return false;
                }

                //We can paste an Item from either the Blueprint or Instance clipboard into either the Instance or Blueprint collection
                NWN2BlueprintStoreItemCollection blueprintStoreCollection = dataObject.GetData(NWN2BlueprintStoreItemCollection.ClipboardFormat.Name) as NWN2BlueprintStoreItemCollection; 
                NWN2InstanceStoreItemCollection instanceStoreCollection = dataObject.GetData(NWN2InstanceStoreItemCollection.ClipboardFormat.Name) as NWN2InstanceStoreItemCollection; 
                
                //can't paste if the data is of the wrong type, is null, or isn't valid for this toolset mode
                if(blueprintStoreCollection != null && this.Items.GetType().Equals(blueprintStoreCollection.GetType()) )
                {
                    return true;
                }

                if(instanceStoreCollection != null && this.Items.GetType().Equals(instanceStoreCollection.GetType()) )
                {
                    return true;
                }

                // we don't know what the clipboard has, or there is no place to drop it.
                return false;
            }
        }
        public void Paste()
        {
            // Applies the same runtime-type test as CanPaste, and adds items from a serialization
            // clone of the clipboard collection rather than the objects read back from it.
            IDataObject dataObject = Clipboard.GetDataObject();
            NWN2BlueprintStoreItemCollection blueprintStoreCollection = dataObject.GetData(NWN2BlueprintStoreItemCollection.ClipboardFormat.Name) as NWN2BlueprintStoreItemCollection; 
            NWN2InstanceStoreItemCollection instanceStoreCollection = dataObject.GetData(NWN2InstanceStoreItemCollection.ClipboardFormat.Name) as NWN2InstanceStoreItemCollection; 
                
                
            //If the Clipboard contains a Blueprint Collection and this is the appropriate store panel
            if(blueprintStoreCollection != null && this.Items.GetType().Equals(blueprintStoreCollection.GetType()))
            {
                blueprintStoreCollection = CommonUtils.SerializationClone(blueprintStoreCollection) as NWN2BlueprintStoreItemCollection;
                foreach(NWN2BlueprintStoreItemInfo item in blueprintStoreCollection)
                {
                    (this.Items as NWN2BlueprintStoreItemCollection).Add(item);
                }
            }

            //If the Clipboard contains a Instance Collection and this is the appropriate store panel
            if(instanceStoreCollection != null && this.Items.GetType().Equals(instanceStoreCollection.GetType()))
            {
                instanceStoreCollection = CommonUtils.SerializationClone(instanceStoreCollection) as NWN2InstanceStoreItemCollection;
                foreach(NWN2InstanceStoreItemInfo item in instanceStoreCollection)
                {
                    (this.Items as NWN2InstanceStoreItemCollection).Add(item);
                }
            }
        }
		#region Panel Event Handler
		/// <summary>
		/// The flag is set before the build so later Items assignments rebuild directly; in design
		/// mode no build is done.
		/// </summary>
		private void NWN2StoreItemCollectionPanel_Load(object sender, System.EventArgs e)
		{
			m_bLoaded = true;
			if ( !CommonUtils.DesignMode )
			{
				UpdateTree();
			}
		}
		private void m_gtlTree_SelectedIndexChanged(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
		{
			if ( SelectionChanged != null )
			{
				SelectionChanged(this, System.EventArgs.Empty);
			}
		}
		/// <summary>
		/// Each branch flips the item's property instead of reading the checkbox, so the checkbox
		/// and the item must start in the same state; for example, ticking Droppable on an item
		/// whose Droppable is false makes it true.
		/// </summary>
		private void m_gtlTree_AfterCheck(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
		{
			try
			{
				if(m_boNodeEventsDisabled)
					return;
				if(e.Column == m_gtlTree.Columns.GetColumnIndex(STR_DROPPABLE_COLUMN))
				{
					NWN2InventoryItem nwn2InventoryItem = e.TreeNode.Tag as NWN2InventoryItem;
					nwn2InventoryItem.Droppable = !nwn2InventoryItem.Droppable;
				}
				else
				{
					if(e.Column == m_gtlTree.Columns.GetColumnIndex(STR_PICKPOCKETABLE_COLUMN))
					{
						NWN2InventoryItem nwn2InventoryItem = e.TreeNode.Tag as NWN2InventoryItem;
						nwn2InventoryItem.Pickpocketable = !nwn2InventoryItem.Pickpocketable;
					}
						else
					{
						// The countable column shows Infinite, which lives on either the instance
						// or the blueprint store item type, so the tag is tried as both.
						if(e.Column == m_gtlTree.Columns.GetColumnIndex(STR_COUNTABLE_COLUMN))
						{
							NWN2InstanceStoreItemInfo instanceStoreItemInfo = e.TreeNode.Tag as NWN2InstanceStoreItemInfo;
							NWN2BlueprintStoreItemInfo blueprintStoreItemInfo = e.TreeNode.Tag as NWN2BlueprintStoreItemInfo;
							if(instanceStoreItemInfo != null)
							{
								instanceStoreItemInfo.Infinite = !instanceStoreItemInfo.Infinite;
							}
							else
							{
								blueprintStoreItemInfo.Infinite = !blueprintStoreItemInfo.Infinite;
							}
						}
					}
				}
			}
			finally
			{
			}
		}
		/// <summary>
		/// Lets the owner decide what activating a row does.
		/// </summary>
		private void m_gtlTree_DoubleClick(object sender, System.EventArgs e)
		{
			if ( NodeActivated != null )
			{
				NodeActivated(this, e);
			}
		}
		private void m_gtlTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( TreeKeyDown != null )
			{
				TreeKeyDown(this, e);
			}
		}
		#region Collection Events
		[Browsable(false)]
		public OEIShared.Utils.OEICollectionWithEvents Items
		{
			// Returns the collection itself, not a copy of it.
			get { return m_items; }
			// Order matters: unhook the old collection, assign, hook the new one, and rebuild only
			// if Load has already run.
			set
			{
				this.UnsubscribeFromCollectionEvents();
				m_items = value;
				this.SubscribeToCollectionEvents();
				if ( m_bLoaded )
				{
					this.UpdateTree();
				}
			}
		}
		/// <summary>
		/// A null collection is skipped, so Items may be cleared without errors here.
		/// </summary>
		private void SubscribeToCollectionEvents()
		{
			if ( m_items != null )
			{
				m_items.Inserted += new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.HandleItemInserted);
				m_items.Removed += new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.HandleItemRemoved);
				m_items.Cleared += new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(this.HandleItemCleared);
			}
		}
		/// <summary>
		/// Removing a newly built delegate works because delegates with the same target and method
		/// compare equal.
		/// </summary>
		private void UnsubscribeFromCollectionEvents()
		{
			if ( m_items != null )
			{
				m_items.Inserted -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.HandleItemInserted);
				m_items.Removed -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.HandleItemRemoved);
				m_items.Cleared -= new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(this.HandleItemCleared);
			}
		}
		/// <summary>
		/// Copies the item's name and three flags into the row; the guard flag is reset in finally
		/// so an exception cannot leave checkbox clicks ignored.
		/// </summary>
		private void HandleItemChanged(GlacialComponents.Controls.GlacialTreeList.GTLTreeNode tn, NWN2Toolset.NWN2.Data.Templates.NWN2InventoryItem o)
		{
			try
			{
                m_boNodeEventsDisabled = true;
				tn.SubItems[STR_NAME_COLUMN].Text = o.ToString();
                tn.SubItems[STR_DROPPABLE_COLUMN].Checked = o.Droppable;
                tn.SubItems[STR_PICKPOCKETABLE_COLUMN].Checked = o.Pickpocketable;
                NWN2InstanceStoreItemInfo nwn2InstanceStoreItemInfo = o as NWN2InstanceStoreItemInfo;
                NWN2BlueprintStoreItemInfo nwn2BlueprintStoreItemInfo = o as NWN2BlueprintStoreItemInfo;
                if (nwn2InstanceStoreItemInfo != null)
                {
					tn.SubItems[STR_COUNTABLE_COLUMN].Checked = nwn2InstanceStoreItemInfo.Infinite;
                }
                else
                {
					tn.SubItems[STR_COUNTABLE_COLUMN].Checked = nwn2BlueprintStoreItemInfo.Infinite;
                }
                
			}
			finally
			{
				m_boNodeEventsDisabled = false;
			}
		}

		/// <summary>
		/// Full rebuild that keeps node order equal to collection order; BeginUpdate and EndUpdate
		/// in finally batch the redraw even if an item fails.
		/// </summary>
		private void UpdateTree()
		{
			try
			{
				m_gtlTree.BeginUpdate();
				m_gtlTree.Nodes.Clear();

				foreach ( NWN2InventoryItem item in this.Items )
				{
					GTLTreeNode tn = new GTLTreeNode();
					tn.Tag = item;
					m_gtlTree.Nodes.Add(tn);
					// Sub-items are created from the tree's columns only after the node is added,
					// and HandleItemChanged can address them by column name only after that.
					CommonUtils.CreateSubItemsForTreeItem(tn, m_gtlTree);
					HandleItemChanged(tn, item);
				}
			}
			finally
			{
				m_gtlTree.EndUpdate();
			}
		}

		/// <summary>
		/// Inserting at the collection's own index keeps node i matched to item i, which
		/// HandleItemRemoved relies on.
		/// </summary>
		private void HandleItemInserted(OEIShared.Utils.OEICollectionWithEvents collection, int index, object value)
		{
			try
			{
				m_gtlTree.BeginUpdate();
				GTLTreeNode tn = new GTLTreeNode();
				tn.Tag = value;
				m_gtlTree.Nodes.Insert(index, tn);
				CommonUtils.CreateSubItemsForTreeItem(tn, m_gtlTree);
				HandleItemChanged(tn, value as NWN2InventoryItem);
			}
			finally
			{
				m_gtlTree.EndUpdate();
			}
		}

		/// <summary>
		/// Removes the node at the index the collection reports, relying on nodes and items sharing
		/// positions.
		/// </summary>
		private void HandleItemRemoved(OEIShared.Utils.OEICollectionWithEvents collection, int index, object value)
		{
			if ( m_gtlTree.Nodes[index] == null )
			{
				return;
			}
			try
			{
				m_gtlTree.BeginUpdate();
				m_gtlTree.Nodes.Remove(m_gtlTree.Nodes[index]);
			}
			finally
			{
				m_gtlTree.EndUpdate();
				// Refresh repaints the tree after the node is gone.
				m_gtlTree.Refresh();
			}
		}
		/// <summary>
		/// The selection is copied first; each removal goes through m_items so the Removed handler
		/// deletes the matching node.
		/// </summary>
		public void RemoveSelectedItems()
		{
			try
			{
				m_gtlTree.BeginUpdate();
				ArrayList lstSelected = new ArrayList(m_gtlTree.SelectedNodes);
				foreach (GTLTreeNode gtlSelectedNode in lstSelected)
				{
					m_items.RemoveAt(m_items.IndexOf(gtlSelectedNode.Tag as NWN2InventoryItem));
				}
			}
			finally
			{
				m_gtlTree.EndUpdate();
				m_gtlTree.Refresh();
			}

		}
		/// <summary>
		/// Empties the tree to match a cleared collection.
		/// </summary>
		private void HandleItemCleared(OEIShared.Utils.OEICollectionWithEvents collection)
		{
			try
			{
				m_gtlTree.BeginUpdate();
				m_gtlTree.Nodes.Clear();
			}
			finally
			{
				m_gtlTree.EndUpdate();
				m_gtlTree.Refresh();
			}
		}
		/// <summary>
		/// Builds a new list on each call holding the tags of the selected nodes.
		/// </summary>
		[Browsable(false)]
		public System.Collections.ArrayList SelectedObjects
		{
			get
			{
				System.Collections.ArrayList selectedObjects = new ArrayList();
				foreach ( GTLTreeNode node in m_gtlTree.SelectedNodes )
				{
					selectedObjects.Add(node.Tag);
				}
				return selectedObjects;
			}
		}
		#endregion Collection Events
		#region Drag and Drop
#region Drag from Tree
		/// <summary>
		/// DoDragDrop blocks until the drop ends and returns the effect the target settled on; on
		/// Move this panel then removes the dragged items from its own collection.
		/// </summary>
		private void m_gtlTree_NodeDrag(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
		{
			if(!this.CanCopy)
				return;
			OEIShared.Utils.OEICollectionWithEvents collection = null;
			string strClipboardFormat = null;
			this.CreateDataObjectCollection(out collection, out strClipboardFormat);
			

			// Both effects are offered; m_gtlTree_DragOver on the target picks one, with Ctrl
			// selecting Copy for store items.
			DragDropEffects dde = m_gtlTree.DoDragDrop(collection, DragDropEffects.Copy|DragDropEffects.Move);

			if((dde ==DragDropEffects.Move))
			{
				foreach(object o in collection)
				{
					this.Items.RemoveAt(this.Items.IndexOf(o));
				}
			}
			// Rebuilds the tree after the drag regardless of outcome.
			this.UpdateTree();
		}
#endregion Drag from Tree
#region DragDrop
		/// <summary>
		/// Checks four formats in order: item blueprints, item instances, blueprint store items,
		/// instance store items.
		/// </summary>
		private void m_gtlTree_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point point = new Point(e.X, e.Y);
			point = m_gtlTree.PointToClient(point);
			GlacialComponents.Controls.GlacialTreeList.GTLTreeNode nd = m_gtlTree.GetNodeAt(point.X, point.Y);

			//Populate the Store Panel from a NWN2BlueprintCollection
			if(e.Data.GetDataPresent(NWN2BlueprintCollection.ClipboardFormat.Name))
			{
				// Each blueprint becomes a new store entry: a blueprint store keeps the
				// blueprint's Resource, while any other store gets a new item instance created
				// from the blueprint.
				NWN2BlueprintCollection blueprints = e.Data.GetData(NWN2BlueprintCollection.ClipboardFormat.Name) as NWN2BlueprintCollection;

				foreach(INWN2Blueprint blueprint in blueprints)
				{
					if(this.Items is NWN2BlueprintStoreItemCollection)
					{
						NWN2BlueprintStoreItemInfo newItem = new NWN2BlueprintStoreItemInfo();
						newItem.Item = blueprint.Resource;
						(this.Items as NWN2BlueprintStoreItemCollection).Add(newItem);

					}
					else
					{
						NWN2InstanceStoreItemInfo newStoreItem = new NWN2InstanceStoreItemInfo();
						newStoreItem.Item = NWN2ItemInstance.CreateFromBlueprint(blueprint as NWN2ItemBlueprint);
						(this.Items as NWN2InstanceStoreItemCollection).Add(newStoreItem);
					}
				}

			}
			//Populate the Store Panel from a NWN2InstanceCollection
			else if(e.Data.GetDataPresent(NWN2InstanceCollection.ClipboardFormat.Name))
			{
				NWN2InstanceCollection instances = e.Data.GetData(NWN2InstanceCollection.ClipboardFormat.Name) as NWN2InstanceCollection;				
				
				// On Copy the instances are cloned first; on Move the dragged instance objects
				// themselves go into the store.
				if(e.Effect == DragDropEffects.Copy)
				{
					instances = CommonUtils.SerializationClone(instances) as NWN2InstanceCollection;
				}

				foreach(INWN2Instance instance in instances)
				{
					if(this.Items is NWN2BlueprintStoreItemCollection)
					{
                        // Instances have no place in a blueprint store, so nothing is added.
                        return;
					}
					else
					{
						NWN2InstanceStoreItemInfo newItem = new NWN2InstanceStoreItemInfo();
						newItem.Item = instance as NWN2ItemInstance;
						(this.Items as NWN2InstanceStoreItemCollection).Add(newItem);
					}
				}
			}
			//Move or Copy Blueprint Store Items
			else if(e.Data.GetDataPresent(NWN2BlueprintStoreItemCollection.ClipboardFormat.Name))
			{
				NWN2BlueprintStoreItemCollection storeItems = e.Data.GetData(NWN2BlueprintStoreItemCollection.ClipboardFormat.Name) as NWN2BlueprintStoreItemCollection;
				
				// The effect check comes before the panel type check, so a Copy is cloned even
				// when the drop is then refused.
				if(e.Effect == DragDropEffects.Copy)
				{
					storeItems = CommonUtils.SerializationClone(storeItems) as NWN2BlueprintStoreItemCollection;
				}

				if(!(this.Items is NWN2BlueprintStoreItemCollection))
				{
					// Setting the effect to None tells the source the drop was refused, so a Move
					// source does not remove its items.
					e.Effect = DragDropEffects.None;
					return;
				}
				foreach(NWN2BlueprintStoreItemInfo storeItem in storeItems)
				{
					(this.Items as NWN2BlueprintStoreItemCollection).Add(storeItem);
				}
			}
			//Move or Copy Instance Store Items
			else if(e.Data.GetDataPresent(NWN2InstanceStoreItemCollection.ClipboardFormat.Name))
			{
				NWN2InstanceStoreItemCollection instanceItems = e.Data.GetData(NWN2InstanceStoreItemCollection.ClipboardFormat.Name) as NWN2InstanceStoreItemCollection;
				
				// Same rule as blueprint store items: clone on Copy, refuse the drop when this
				// panel holds another collection type.
				if(e.Effect == DragDropEffects.Copy)
				{
					instanceItems = CommonUtils.SerializationClone(instanceItems) as NWN2InstanceStoreItemCollection;
				}

				if(!(this.Items is NWN2InstanceStoreItemCollection))
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				foreach(NWN2InstanceStoreItemInfo instanceItem in instanceItems)
				{
					(this.Items as NWN2InstanceStoreItemCollection).Add(instanceItem);
				}
			}
		}
		private void m_gtlTree_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
		}
		private void m_gtlTree_DragLeave(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Starts from None and accepts only the four known formats; blueprints and instances may
		/// only be copied, while store items move unless Ctrl is held.
		/// </summary>
		private void m_gtlTree_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
			//Blueprints from the Blueprints View can only be copied into a store
			if(e.Data.GetDataPresent(NWN2Toolset.NWN2.Data.TypedCollections.NWN2BlueprintCollection.ClipboardFormat.Name))
			{
				//Dropping from blueprints to a store Panel creates new store panel items
				if((e.AllowedEffect & DragDropEffects.Copy) != 0 )
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			//Instances from the Instance View can only be copied into a store
			else if(e.Data.GetDataPresent(NWN2Toolset.NWN2.Data.TypedCollections.NWN2InstanceCollection.ClipboardFormat.Name))
			{
				//Dropping from instances to a Store Panel creates new store panel items
				if((e.AllowedEffect & DragDropEffects.Copy) != 0 )
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else if(e.Data.GetDataPresent(NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection.ClipboardFormat.Name))
			{
				//Dragging with the Control Key pressed will copy instead of Move
				if((e.KeyState & 8) != 0 && (e.AllowedEffect & DragDropEffects.Copy) != 0)
				{
					e.Effect = DragDropEffects.Copy;
				}
				//Otherwise, if the target accepts a move then it is a move
				else if((e.AllowedEffect & DragDropEffects.Move) != 0)
				{
					e.Effect = DragDropEffects.Move;
				}
			}
			else if(e.Data.GetDataPresent(NWN2Toolset.NWN2.Data.Templates.NWN2InstanceStoreItemCollection.ClipboardFormat.Name))
			{
				//Dragging with the Control Key pressed will copy instead of Move
				if((e.KeyState & 8) != 0 && (e.AllowedEffect & DragDropEffects.Copy) != 0)
				{
					e.Effect = DragDropEffects.Copy;
				}
				//Otherwise, if the target accepts a move then it is a move
				else if((e.AllowedEffect & DragDropEffects.Move) != 0)
				{
					e.Effect = DragDropEffects.Move;
				}
			}
		}
		#endregion DragDrop
		#endregion Drag and Drop

		private void m_gtlTree_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			// Shows the standard drag cursors for the current effect.
			e.UseDefaultCursors = true;
		}

		private void m_gtlTree_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			// Abort the drag if the user presses the ESC key.
			if (e.EscapePressed) 
			{ 
				// Esc cancels the drag, so nothing is dropped or removed.
				e.Action = DragAction.Cancel; 
			} 
			
			// Drop if the user is releasing the left mouse button.
			else if ((e.KeyState & 1) == 0) 
			{
				// KeyState bit 1 is the left mouse button; once it is released, the drop happens.
				e.Action = DragAction.Drop; 
			}
			else
			{
				e.Action = DragAction.Continue;
			}
		}
		#endregion Panel Event Handler
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2StoreItemCollectionPanel));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn1 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn2 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn3 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn4 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.m_gtlTree = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.m_tbFilter = new System.Windows.Forms.TextBox();
			this.m_lblFilter = new System.Windows.Forms.Label();
			this.SuspendLayout();

			// 
			// m_gtlTree
			// 
			resources.ApplyResources(this.m_gtlTree, STR_NAME_GTL);
			this.m_gtlTree.AllowDrop = true;
			// 
			// gtlColumn1
			// 
			gtlColumn1.ImageIndex = -1;
			gtlColumn1.Name = STR_NAME_COLUMN;
			resources.ApplyResources(gtlColumn1, STR_GTL_COLUMN1);
			gtlColumn1.Width = 250;
			// 
			// gtlColumn2
			// 
			gtlColumn2.CheckBoxes = true;
			gtlColumn2.ImageIndex = -1;
			gtlColumn2.Name = STR_COUNTABLE_COLUMN;
			resources.ApplyResources(gtlColumn2, STR_GTL_COLUMN2);
			// 
			// gtlColumn3
			// 
			gtlColumn3.CheckBoxes = true;
			gtlColumn3.ImageIndex = -1;
			gtlColumn3.Name = STR_DROPPABLE_COLUMN;
			resources.ApplyResources(gtlColumn3, STR_GTL_COLUMN3);
			gtlColumn3.Width = 70;
			// 
			// gtlColumn4
			// 
			gtlColumn4.CheckBoxes = true;
			gtlColumn4.ImageIndex = -1;
			gtlColumn4.Name = STR_PICKPOCKETABLE_COLUMN;
			resources.ApplyResources(gtlColumn4, STR_GTL_COLUMN4);
			gtlColumn4.Width = 85;
			this.m_gtlTree.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
                                                                                                       gtlColumn1,
                                                                                                       gtlColumn2,
                                                                                                       gtlColumn3,
                                                                                                       gtlColumn4});
			this.m_gtlTree.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.m_gtlTree.MultiSelect = true;
			this.m_gtlTree.Name = STR_NAME_GTL;
			this.m_gtlTree.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_gtlTree.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_gtlTree.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_gtlTree.NodeDrag += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.m_gtlTree_NodeDrag);
			this.m_gtlTree.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.m_gtlTree_GiveFeedback);
			this.m_gtlTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_gtlTree_KeyDown);
			this.m_gtlTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_gtlTree_DragEnter);
			this.m_gtlTree.AfterCheck += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.m_gtlTree_AfterCheck);
			this.m_gtlTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_gtlTree_DragDrop);
			this.m_gtlTree.DragLeave += new System.EventHandler(this.m_gtlTree_DragLeave);
			this.m_gtlTree.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.m_gtlTree_SelectedIndexChanged);
			this.m_gtlTree.DoubleClick += new System.EventHandler(this.m_gtlTree_DoubleClick);
			this.m_gtlTree.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.m_gtlTree_QueryContinueDrag);
			this.m_gtlTree.DragOver += new System.Windows.Forms.DragEventHandler(this.m_gtlTree_DragOver);
			// 
			// m_tbFilter
			//
			resources.ApplyResources(this.m_tbFilter, STR_FILTER_TB);
			this.m_tbFilter.Name = STR_FILTER_TB;
			this.m_tbFilter.Leave += new System.EventHandler(this.m_tbFilter_Leave);
			// 
			// m_lblFilter
			resources.ApplyResources(this.m_lblFilter, STR_FILTER_LABEL);
			this.m_lblFilter.Name = STR_FILTER_LABEL;

			this.m_lblFilter.Leave+= new EventHandler(this.m_tbFilter_Leave);
			this.Controls.Add(this.m_lblFilter);
			this.Controls.Add(this.m_tbFilter);
			this.Controls.Add(this.m_gtlTree);
			this.Name = "NWN2StoreItemCollectionPanel";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.NWN2StoreItemCollectionPanel_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Cut, Copy, Paste and Drag n' Drop Support
        /// <summary>
		/// Takes the selected items from the GTL Tree and converts them into a Collection that can be copied to the clipboard or dragged to another content browser.
		/// </summary>
		private bool CreateDataObjectCollection(out OEIShared.Utils.OEICollectionWithEvents returnedCollection, out string strClipboardFormat)
		{
            // The first pass picks the output type and clipboard format from the selected tags,
            // creating a fresh collection on each match so the last selected node's type decides;
            // the second pass then adds each tag.
            NWN2BlueprintStoreItemCollection blueprintStoreCollection = null;
            NWN2InstanceStoreItemCollection instanceStoreCollection = null;
            returnedCollection = null;
            strClipboardFormat = string.Empty;

            foreach (GTLTreeNode node in m_gtlTree.SelectedNodes)
            {
                //If the selections include one or more Blueprint Store Item Templates, then we are creating a Blueprint StoreItem Collection
                if (node.Tag is NWN2BlueprintStoreItemInfo)
                {
					blueprintStoreCollection = new NWN2BlueprintStoreItemCollection();
                    returnedCollection = blueprintStoreCollection;
                    strClipboardFormat = NWN2BlueprintStoreItemCollection.ClipboardFormat.Name;
                }
                //Otherwise, we are creating an Instance Store Collection (The only other option)
                else
                {
                    instanceStoreCollection = new NWN2InstanceStoreItemCollection();
                    returnedCollection = instanceStoreCollection;
                    strClipboardFormat = NWN2InstanceStoreItemCollection.ClipboardFormat.Name;
                }
            }
            
            foreach(GTLTreeNode node in m_gtlTree.SelectedNodes)
            {
                if (node.Tag is NWN2BlueprintStoreItemInfo)
                {
                    blueprintStoreCollection.Add(node.Tag as NWN2BlueprintStoreItemInfo);
                }
                else
                {
					instanceStoreCollection.Add(node.Tag as NWN2InstanceStoreItemInfo);
                }
            }

			// Returns true on every path through this method.
			return true;
        }
		#endregion Drag and Drop

        #region Filter
        private void m_tbFilter_Leave(object sender, System.EventArgs e)
        {
            // The filter is applied when the text box loses focus, using full-text matching on the
            // tree's nodes.
            m_gtlTree.ApplyFilter(m_tbFilter.Text, NodeSearchType.FullText);
        }
        #endregion
	}
}

/*
 * Shows a creature's equipment slots as rows of a four-column tree list (slot, item name,
 * droppable, pickpocketable) and lets the user move items in and out of them by drag and drop,
 * copy and cut. The host sets Equipment, Inventory and Creature. On Load, PopulateSlots builds one
 * row per slot, using the slot object as the row's tag, and UpdateEquipmentList refreshes each
 * row's cells from its slot. Drag handlers exchange item collections keyed by their clipboard
 * format names, and a dropped item pushes the slot's previous valid item into Inventory. The
 * updatingNode flag keeps programmatic checkbox refreshes from toggling item flags.
 */
using System;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using OEIShared.IO;
using OEIShared.Utils;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.UI
{
  /// <summary>
  /// Implements the clipboard contract through CanCopy/Copy, CanCut/Cut and CanPaste/Paste; pasting
  /// is always refused.
  /// </summary>
  public class NWN2EquipmentCollectionPanel : UserControl, OEIShared.UI.IClipboardSupport
  {
    /// <summary>
    /// UpdateEquipmentList pairs row i with Equipment[i] by position, so rows must exist for at
    /// least Equipment.Count entries before it runs.
    /// </summary>
    private GlacialTreeList m_TreeView;
    private IContainer components;
    /// <summary>
    /// Backing delegate for the TreeKeyDown event; TreeView_KeyDown forwards tree key presses to
    /// it.
    /// </summary>
    private KeyEventHandler treeKeyDown;
    private NWN2EquipmentSlotCollection equipment;
    private OEICollectionWithEvents inventory;
    private NWN2CreatureTemplate creature;
    /// <summary>
    /// Set when the Load event fires; until then, assigning Equipment only stores it, and
    /// Panel_Load does the first PopulateSlots.
    /// </summary>
    private bool loaded;
    /// <summary>
    /// True while UpdateNode writes checkbox states, so TreeView_AfterCheck ignores those changes
    /// instead of flipping the item flags.
    /// </summary>
    private bool updatingNode;

    public NWN2EquipmentCollectionPanel()
    {
      this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the four columns, whose GameStrings names are later used both as sub-item keys and
    /// for GetColumnIndex lookups, and wires all tree events; the two checkbox columns raise
    /// AfterCheck.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new Container();
      GTLColumn columnHeader1 = new GTLColumn();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (NWN2EquipmentCollectionPanel));
      GTLColumn columnHeader2 = new GTLColumn();
      GTLColumn columnHeader3 = new GTLColumn();
      GTLColumn columnHeader4 = new GTLColumn();
      this.m_TreeView = new GlacialTreeList();
      this.SuspendLayout();
      this.m_TreeView.AllowDrop = true;
      columnHeader1.ImageIndex = -1;
      columnHeader1.Name = GameStrings.s_SlotColumn;
      resources.ApplyResources((object) columnHeader1, "columnHeader1");
      columnHeader1.Width = 200;
      columnHeader2.ImageIndex = -1;
      columnHeader2.Name = GameStrings.s_ItemColumn;
      resources.ApplyResources((object) columnHeader2, "columnHeader2");
      columnHeader3.CheckBoxes = true;
      columnHeader3.ImageIndex = -1;
      columnHeader3.Name = GameStrings.s_DroppableColumn;
      resources.ApplyResources((object) columnHeader3, "columnHeader3");
      columnHeader3.Width = 70;
      columnHeader4.CheckBoxes = true;
      columnHeader4.ImageIndex = -1;
      columnHeader4.Name = GameStrings.s_PickpocketableColumn;
      resources.ApplyResources((object) columnHeader4, "columnHeader4");
      columnHeader4.Width = 80;
      this.m_TreeView.Columns.AddRange(new GTLColumn[4]
      {
        columnHeader1,
        columnHeader2,
        columnHeader3,
        columnHeader4
      });
      resources.ApplyResources((object) this.m_TreeView, "m_TreeView");
      this.m_TreeView.HotTrackingColor = SystemColors.HotTrack;
      this.m_TreeView.Name = GameStrings.s_TreeViewName;
      this.m_TreeView.SelectedTextColor = SystemColors.HighlightText;
      this.m_TreeView.SelectionColor = SystemColors.Highlight;
      this.m_TreeView.UnfocusedSelectionColor = SystemColors.Highlight;
      this.m_TreeView.NodeDrag += new GTLEventHandler(this.TreeView_NodeDrag);
      this.m_TreeView.GiveFeedback += new GiveFeedbackEventHandler(this.TreeView_GiveFeedback);
      this.m_TreeView.DragDrop += new DragEventHandler(this.TreeView_DragDrop);
      this.m_TreeView.KeyDown += new KeyEventHandler(this.TreeView_KeyDown);
      this.m_TreeView.DragEnter +=new DragEventHandler(this.TreeView_DragEnter);
      this.m_TreeView.AfterCheck +=new GTLEventHandler(this.TreeView_AfterCheck);
      this.m_TreeView.QueryContinueDrag +=new QueryContinueDragEventHandler(this.TreeView_QueryContinueDrag);
      this.m_TreeView.DragLeave += new EventHandler(this.TreeView_DragLeave);
      this.m_TreeView.DragOver += new DragEventHandler(this.TreeView_DragOver);
      this.Controls.Add((Control) this.m_TreeView);
      this.Name = GameStrings.s_PanelName;
      resources.ApplyResources((object) this, "$this");
      this.Load += new EventHandler(this.Panel_Load);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Builds one new collection from the selected slots' items and reports its clipboard format.
    /// The first pass picks the collection type from each selected node in turn, so the last
    /// selected node decides: a blueprint item gives a blueprint collection, anything else an
    /// instance collection. The second pass adds each item to the collection of its own kind. With
    /// no selection, both loops are skipped and it returns true with a null collection and an empty
    /// format.
    /// </summary>
    private bool GetSelectedItems(out OEICollectionWithEvents collectionWithEvents, out string clipboardFormat)
    {
      NWN2BlueprintInventoryItemCollection inventoryItemCollection1 = (NWN2BlueprintInventoryItemCollection) null;
      NWN2InstanceInventoryItemCollection inventoryItemCollection2 = (NWN2InstanceInventoryItemCollection) null;
      collectionWithEvents = (OEICollectionWithEvents) null;
      clipboardFormat = string.Empty;
      foreach (GTLTreeNode selectedNode in this.m_TreeView.SelectedNodes)
      {
        NWN2EquipmentSlot tag = selectedNode.Tag as NWN2EquipmentSlot;
        if (tag.Item is NWN2BlueprintInventoryItem)
        {
          inventoryItemCollection1 = new NWN2BlueprintInventoryItemCollection();
          collectionWithEvents = (OEICollectionWithEvents) inventoryItemCollection1;
          clipboardFormat = NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name;
        }
        else
        {
          inventoryItemCollection2 = new NWN2InstanceInventoryItemCollection();
          collectionWithEvents = (OEICollectionWithEvents) inventoryItemCollection2;
          clipboardFormat = NWN2InstanceInventoryItemCollection.ClipboardFormat.Name;
        }
      }
      foreach (GTLTreeNode selectedNode in this.m_TreeView.SelectedNodes)
      {
        NWN2EquipmentSlot tag = selectedNode.Tag as NWN2EquipmentSlot;
        if (tag.Item is NWN2BlueprintInventoryItem)
          inventoryItemCollection1.Add(tag.Item as NWN2BlueprintInventoryItem);
        else
          inventoryItemCollection2.Add(tag.Item as NWN2InstanceInventoryItem);
      }
      return true;
    }

    /// <summary>
    /// True as soon as any selected slot holds either a blueprint item whose resource is present
    /// and is not a MissingResourceEntry, or an instance item with a non-null item. Otherwise
    /// false, including when nothing is selected.
    /// </summary>
    public bool CanCopy
    {
      get
      {
        foreach (GTLTreeNode selectedNode in this.m_TreeView.SelectedNodes)
        {
          NWN2EquipmentSlot tag = selectedNode.Tag as NWN2EquipmentSlot;
          if (tag.Item != null)
          {
            NWN2BlueprintInventoryItem inventoryItem1 = tag.Item as NWN2BlueprintInventoryItem;
            NWN2InstanceInventoryItem inventoryItem2 = tag.Item as NWN2InstanceInventoryItem;
            if (inventoryItem1 != null || inventoryItem2 != null)
            {
              if (inventoryItem1 != null && inventoryItem1.Item != null && !(inventoryItem1.Item is MissingResourceEntry))
                return true;
              if (inventoryItem2 != null && inventoryItem2.Item != null)
                return true;
            }
          }
        }
        return false;
      }
    }

    /// <summary>
    /// Puts the selected items on the clipboard under their collection's format; passing true to
    /// SetDataObject keeps the data on the clipboard after the application exits.
    /// </summary>
    public void Copy()
    {
      DataObject dataObject = new DataObject();
      OEICollectionWithEvents collectionWithEvents = (OEICollectionWithEvents) null;
      string clipboardFormat = string.Empty;
      if (!this.GetSelectedItems(out collectionWithEvents, out clipboardFormat))
        return;
      dataObject.SetData(clipboardFormat, true, (object) collectionWithEvents);
      Clipboard.SetDataObject((object) dataObject, true);
    }

    /// <summary>
    /// Cutting has the same precondition as copying.
    /// </summary>
    public bool CanCut
    {
      get
      {
        return this.CanCopy;
      }
    }

    /// <summary>
    /// Copy must run first because it reads the items out of the slots that the loop below then
    /// empties; the rows are refreshed afterwards to show the blank slots.
    /// </summary>
    public void Cut()
    {
      this.Copy();
      foreach (GTLTreeNode selectedNode in this.m_TreeView.SelectedNodes)
      {
        NWN2EquipmentSlot tag = selectedNode.Tag as NWN2EquipmentSlot;
        tag.Item = (NWN2InventoryItem) null;
      }
      this.UpdateEquipmentList();
    }

    /// <summary>
    /// Always false, and Paste does nothing, so items enter slots only by drag and drop.
    /// </summary>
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

    /// <summary>
    /// Marks the panel as loaded even in design mode, so later Equipment assignments repopulate;
    /// outside the designer it also builds and fills the rows.
    /// </summary>
    private void Panel_Load(object sender, EventArgs e)
    {
      this.loaded = true;
      if (CommonUtils.DesignMode)
        return;
      this.PopulateSlots();
      this.UpdateEquipmentList();
    }

    /// <summary>
    /// Maps a checkbox click onto the item. The Droppable or Pickpocketable flag is toggled rather
    /// than set from the new check state, so the flag matches the box only because UpdateNode wrote
    /// the box from that same flag. Rows with no slot tag or an empty slot are ignored.
    /// </summary>
    private void TreeView_AfterCheck(object sender, GTLEventArgs e)
    {
      // Skips changes made by UpdateNode itself; otherwise each refresh would invert the flags it
      // had just displayed.
      if (this.updatingNode)
        return;
      if (e.Column == this.m_TreeView.Columns.GetColumnIndex(GameStrings.s_DroppableColumn))
      {
        NWN2EquipmentSlot tag = e.TreeNode.Tag as NWN2EquipmentSlot;
        if (tag == null)
          return;
        NWN2InventoryItem inventoryItem = tag.Item;
        if (inventoryItem == null)
          return;
        inventoryItem.Droppable = !inventoryItem.Droppable;
      }
      else
      {
        if (e.Column != this.m_TreeView.Columns.GetColumnIndex(GameStrings.s_PickpocketableColumn))
          return;
        NWN2EquipmentSlot tag = e.TreeNode.Tag as NWN2EquipmentSlot;
        if (tag == null)
          return;
        NWN2InventoryItem inventoryItem = tag.Item;
        if (inventoryItem == null)
          return;
        inventoryItem.Pickpocketable = !inventoryItem.Pickpocketable;
      }
    }

    /// <summary>
    /// Forwards to TreeKeyDown subscribers, if there are any.
    /// </summary>
    private void TreeView_KeyDown(object sender, KeyEventArgs e)
    {
      if (this.treeKeyDown == null)
        return;
      this.treeKeyDown(sender, e);
    }

    /// <summary>
    /// Rebuilds all 18 rows. Row i gets the slot value 1 &lt;&lt; i, so index 0 gives 1, index 3
    /// gives 8 and index 17 gives 131072. Its tag is the Equipment entry for that slot when
    /// Equipment is set; with no Equipment the rows get labels but null tags. The slot column shows
    /// the localized name of the enum value.
    /// </summary>
    private void PopulateSlots()
    {
      try
      {
        // BeginUpdate is paired with EndUpdate in the finally block, so the list resumes painting
        // even if building a row throws.
        this.m_TreeView.BeginUpdate();
        this.m_TreeView.Nodes.Clear();
        for (int index = 0; index < 18; ++index)
        {
          GTLTreeNode node = new GTLTreeNode();
          this.m_TreeView.Nodes.Add(node);
          NWN2Game.InventorySlot slot = (NWN2Game.InventorySlot) (1 << index);
          if (this.Equipment != null)
            node.Tag = (object) this.Equipment[slot];
          // Sub-items must exist before the slot column text can be set by column name.
          CommonUtils.CreateSubItemsForTreeItem(node, this.m_TreeView);
          node.SubItems[GameStrings.s_SlotColumn].Text = OEILocalization.LocalizedEnumTypeConverter.GetLocalizedEnumString((Enum) slot);
        }
      }
      finally
      {
        this.m_TreeView.EndUpdate();
      }
      this.UpdateEquipmentList();
    }

    /// <summary>
    /// Refreshes the item, droppable and pickpocketable cells of row i from Equipment[i].Item for
    /// each equipment entry, and does nothing when Equipment is null. It reads the current slot
    /// contents, so it is called after every change to them.
    /// </summary>
    public void UpdateEquipmentList()
    {
      if (this.Equipment == null)
        return;
      try
      {
        this.m_TreeView.BeginUpdate();
        for (int index = 0; index < this.Equipment.Count; ++index)
        {
          GTLTreeNode node = this.m_TreeView.Nodes[index];
          NWN2InventoryItem inventoryItem = this.Equipment[index].Item;
          this.UpdateNode(node, inventoryItem);
        }
      }
      finally
      {
        this.m_TreeView.EndUpdate();
      }
    }

    /// <summary>
    /// Clears the item text and both boxes first, so an empty slot shows blank and unchecked. A
    /// blueprint item shows the localized name of the item blueprint found by its ResRef; it stays
    /// blank when the resource is missing or no blueprint is found. An instance item shows its own
    /// localized name. For any non-null item, both flags are copied into the boxes.
    /// </summary>
    private void UpdateNode(GTLTreeNode node, NWN2InventoryItem item)
    {
      try
      {
        // Raised before any CheckState write; the finally block clears it again, even on the early
        // return for a null item.
        this.updatingNode = true;
        node.SubItems[GameStrings.s_ItemColumn].Text = string.Empty;
        node.SubItems[GameStrings.s_DroppableColumn].CheckState = CheckState.Unchecked;
        node.SubItems[GameStrings.s_PickpocketableColumn].CheckState = CheckState.Unchecked;
        if (item == null)
          return;
        NWN2BlueprintInventoryItem inventoryItem1 = item as NWN2BlueprintInventoryItem;
        NWN2InstanceInventoryItem inventoryItem2 = item as NWN2InstanceInventoryItem;
        if (inventoryItem1 != null)
        {
          if (inventoryItem1.Item != null && !(inventoryItem1.Item is MissingResourceEntry))
          {
            NWN2ItemBlueprint itemBlueprint = NWN2GlobalBlueprintManager.FindBlueprint(NWN2ObjectType.Item, inventoryItem1.Item.ResRef, true, true, true) as NWN2ItemBlueprint;
            if (itemBlueprint != null)
              node.SubItems[GameStrings.s_ItemColumn].Text = itemBlueprint.LocalizedName[OEIShared.Utils.BWLanguages.CurrentLanguage];
          }
        }
        else if (inventoryItem2 != null && inventoryItem2.Item != null)
          node.SubItems[GameStrings.s_ItemColumn].Text = inventoryItem2.Item.LocalizedName[OEIShared.Utils.BWLanguages.CurrentLanguage];
        node.SubItems[GameStrings.s_DroppableColumn].CheckState = item.Droppable ? CheckState.Checked : CheckState.Unchecked;
        node.SubItems[GameStrings.s_PickpocketableColumn].CheckState = item.Pickpocketable ? CheckState.Checked : CheckState.Unchecked;
      }
      finally
      {
        this.updatingNode = false;
      }
    }

    /// <summary>
    /// Starts a drag of the selected items as one collection, allowing Copy or Move; nothing starts
    /// when CanCopy is false.
    /// </summary>
    private void TreeView_NodeDrag(object sender, GTLEventArgs e)
    {
      if (!this.CanCopy)
        return;
      OEICollectionWithEvents collectionWithEvents;
      string clipboardFormat;
      this.GetSelectedItems(out collectionWithEvents, out clipboardFormat);
      ArrayList arrayList = new ArrayList();
      // Slot indices are captured before DoDragDrop, which does not return until the drag ends.
      // Once it returns, those slots are emptied only if the target chose Move.
      for (int index = 0; index < this.Equipment.Count; ++index)
      {
        // Records the index of each slot whose item is found in the dragged collection; for
        // example, dragging the items in rows 0 and 4 records 0 and 4.
        if (this.Equipment[index].Item != null && collectionWithEvents.IndexOf((object) this.Equipment[index].Item) >= 0)
          arrayList.Add((object) index);
      }
      DragDropEffects dropEffect = this.m_TreeView.DoDragDrop((object) collectionWithEvents, DragDropEffects.Copy | DragDropEffects.Move);
      // With a Copy or None result the source slots keep their items.
      if (dropEffect == DragDropEffects.Move)
        foreach (int index in arrayList)
          this.Equipment[index].Item = (NWN2InventoryItem) null;
      this.UpdateEquipmentList();
    }

    /// <summary>
    /// Places dropped items into the slot under the pointer. Three payloads are handled: blueprint
    /// inventory items, instance inventory items and item blueprints. For each item, a Copy drop
    /// works on a serialization clone, and a valid item already in the slot is added to Inventory
    /// before being replaced. When several items are dropped, each one replaces the one before it,
    /// so the slot ends up holding the last.
    /// </summary>
    private void TreeView_DragDrop(object sender, DragEventArgs e)
    {
      Point pt = new Point(e.X, e.Y);
      // e.X and e.Y are screen coordinates; they are converted to the tree's client space before
      // hit-testing.
      Point point = this.m_TreeView.PointToClient(pt);
      GTLTreeNode nodeAt = this.m_TreeView.GetNodeAt(point.X, point.Y);
      NWN2EquipmentSlot tag = nodeAt.Tag as NWN2EquipmentSlot;
      if (e.Data.GetDataPresent(NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name))
      {
        NWN2BlueprintInventoryItemCollection inventoryItemCollection = e.Data.GetData(NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name) as NWN2BlueprintInventoryItemCollection;
        foreach (NWN2BlueprintInventoryItem inventoryItem1 in (CollectionBase) inventoryItemCollection)
        {
          NWN2BlueprintInventoryItem inventoryItem2 = inventoryItem1;
          if (e.Effect == DragDropEffects.Copy)
            inventoryItem2 = CommonUtils.SerializationClone((object) inventoryItem1) as NWN2BlueprintInventoryItem;
          // The slot's current valid item goes to the Inventory collection that matches its own
          // kind; after that, the dragged original (not the clone) is removed from Inventory and
          // the new item takes the slot.
          if (tag.Item != null && this.Inventory != null && tag.Item.ValidItem)
          {
            if (tag.Item is NWN2BlueprintInventoryItem)
              (this.Inventory as NWN2BlueprintInventoryItemCollection).Add(tag.Item as NWN2BlueprintInventoryItem);
            else if (tag.Item is NWN2InstanceInventoryItem)
              (this.Inventory as NWN2InstanceInventoryItemCollection).Add(tag.Item as NWN2InstanceInventoryItem);
          }
          (this.Inventory as NWN2BlueprintInventoryItemCollection).Remove((object) inventoryItem1);
          tag.Item = (NWN2InventoryItem) inventoryItem2;
        }
      }
      else if (e.Data.GetDataPresent(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name))
      {
        NWN2InstanceInventoryItemCollection inventoryItemCollection = e.Data.GetData(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name) as NWN2InstanceInventoryItemCollection;
        foreach (NWN2InstanceInventoryItem inventoryItem in (CollectionBase) inventoryItemCollection)
        {
          NWN2InstanceInventoryItem inventoryItem2 = inventoryItem;
          if (e.Effect == DragDropEffects.Copy)
            inventoryItem2 = CommonUtils.SerializationClone((object) inventoryItem) as NWN2InstanceInventoryItem;
          if (tag.Item != null && this.Inventory != null && tag.Item.ValidItem)
          {
            if (tag.Item is NWN2BlueprintInventoryItem)
              (this.Inventory as NWN2BlueprintInventoryItemCollection).Add(tag.Item as NWN2BlueprintInventoryItem);
            else if (tag.Item is NWN2InstanceInventoryItem)
              (this.Inventory as NWN2InstanceInventoryItemCollection).Add(tag.Item as NWN2InstanceInventoryItem);
          }
          (this.Inventory as NWN2InstanceInventoryItemCollection).Remove((object) inventoryItem);
          tag.Item = (NWN2InventoryItem) inventoryItem2;
        }
      }
      else if (e.Data.GetDataPresent(NWN2BlueprintCollection.ClipboardFormat.Name))
      {
        NWN2BlueprintCollection blueprintCollection = e.Data.GetData(NWN2BlueprintCollection.ClipboardFormat.Name) as NWN2BlueprintCollection;
        // Creature's runtime type decides the wrapping: a blueprint creature gets blueprint
        // inventory items that reference the blueprint's resource, and an instance creature gets
        // new item instances built from that resource.
        if (Creature is NWN2CreatureBlueprint)
        {
          foreach (NWN2ItemBlueprint itemBlueprint in (CollectionBase) blueprintCollection)
          {
            NWN2BlueprintInventoryItem inventoryItem = new NWN2BlueprintInventoryItem();
            inventoryItem.Item = itemBlueprint.Resource;
            if (e.Effect == DragDropEffects.Copy)
              inventoryItem = CommonUtils.SerializationClone((object) inventoryItem) as NWN2BlueprintInventoryItem;
            if (tag.Item != null && this.Inventory != null && tag.Item.ValidItem)
            {
              if (tag.Item is NWN2BlueprintInventoryItem)
                (this.Inventory as NWN2BlueprintInventoryItemCollection).Add(tag.Item as NWN2BlueprintInventoryItem);
              else if (tag.Item is NWN2InstanceInventoryItem)
                (this.Inventory as NWN2InstanceInventoryItemCollection).Add(tag.Item as NWN2InstanceInventoryItem);
            }
            tag.Item = (NWN2InventoryItem) inventoryItem;
            (this.Inventory as NWN2BlueprintInventoryItemCollection).Remove((object) inventoryItem);
          }
        }
        else if (Creature is NWN2CreatureInstance)
        {
          foreach (NWN2ItemBlueprint itemBlueprint in (CollectionBase) blueprintCollection)
          {
            NWN2InstanceInventoryItem inventoryItem = new NWN2InstanceInventoryItem();
            inventoryItem.Item = new NWN2ItemInstance(itemBlueprint.Resource);
            if (e.Effect == DragDropEffects.Copy)
              inventoryItem = CommonUtils.SerializationClone((object) inventoryItem) as NWN2InstanceInventoryItem;
            if (tag.Item != null && this.Inventory != null && tag.Item.ValidItem)
            {
              if (tag.Item is NWN2BlueprintInventoryItem)
                (this.Inventory as NWN2BlueprintInventoryItemCollection).Add(tag.Item as NWN2BlueprintInventoryItem);
              else if (tag.Item is NWN2InstanceInventoryItem)
                (this.Inventory as NWN2InstanceInventoryItemCollection).Add(tag.Item as NWN2InstanceInventoryItem);
            }
            tag.Item = (NWN2InventoryItem) inventoryItem;
          }
        }
      }
      // Rows are refreshed once, after all dropped items are placed.
      this.UpdateEquipmentList();
    }

    private void TreeView_DragEnter(object sender, DragEventArgs e)
    {
    }

    private void TreeView_DragLeave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Starts from None and returns early, refusing the drop, when the pointer is not over a tagged
    /// slot row, when the slot does not accept a dragged item, or when the slot already holds one
    /// of them. For item blueprints, the check uses a temporary blueprint inventory item built the
    /// same way a blueprint-creature drop builds one.
    /// </summary>
    private void TreeView_DragOver(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.None;
      Point point = this.m_TreeView.PointToClient(new Point(e.X, e.Y));
      GTLCoords gtlCoords = this.m_TreeView.InterpretCoords(point.X, point.Y);
      if (gtlCoords.Node == null)
        return;
      NWN2EquipmentSlot tag = gtlCoords.Node.Tag as NWN2EquipmentSlot;
      if (tag == null)
        return;
      if (e.Data.GetDataPresent(NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name) || e.Data.GetDataPresent(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name))
      {
        OEICollectionWithEvents collectionWithEvents = (OEICollectionWithEvents) null;
        collectionWithEvents = e.Data.GetData(NWN2BlueprintInventoryItemCollection.ClipboardFormat.Name) as OEICollectionWithEvents ?? e.Data.GetData(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name) as OEICollectionWithEvents;
        if (collectionWithEvents != null)
        {
          foreach (NWN2InventoryItem inventoryItem in (CollectionBase) collectionWithEvents)
          {
            if (!tag.AcceptsItem(inventoryItem))
              return;
          }
        }
        foreach (NWN2InventoryItem inventoryItem in (CollectionBase) collectionWithEvents)
        {
          if (tag.Item == inventoryItem)
            return;
        }
      }
      else if (e.Data.GetDataPresent(NWN2BlueprintCollection.ClipboardFormat.Name))
      {
        OEICollectionWithEvents collectionWithEvents = e.Data.GetData(NWN2BlueprintCollection.ClipboardFormat.Name) as OEICollectionWithEvents;
        if (collectionWithEvents == null)
          return;
        foreach (NWN2ItemBlueprint itemBlueprint in (CollectionBase) collectionWithEvents)
        {
          NWN2BlueprintInventoryItem inventoryItem = new NWN2BlueprintInventoryItem();
          inventoryItem.Item = itemBlueprint.Resource;
          if (!tag.AcceptsItem((NWN2InventoryItem) inventoryItem) || tag.Item == (NWN2InventoryItem) inventoryItem)
            return;
        }
      }
      // The effect becomes Copy when KeyState is exactly 1 (left button only, no modifier keys)
      // and Copy is allowed. Move then replaces it whenever Move is allowed, so a drag started by
      // NodeDrag, which allows both, ends as Move.
      if (e.KeyState == 1 && (e.AllowedEffect & DragDropEffects.Copy) != DragDropEffects.None)
        e.Effect = DragDropEffects.Copy;
      if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.None)
        return;
      e.Effect = DragDropEffects.Move;
    }

    /// <summary>
    /// Keeps the system's standard drag cursors.
    /// </summary>
    private void TreeView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
      e.UseDefaultCursors = true;
    }

    /// <summary>
    /// Escape cancels the drag, releasing the left mouse button (KeyState bit 1) drops, and
    /// anything else keeps the drag going.
    /// </summary>
    private void TreeView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
    {
      if (e.EscapePressed)
        e.Action = DragAction.Cancel;
      else if ((e.KeyState & 1) == 0)
        e.Action = DragAction.Drop;
      else
        e.Action = DragAction.Continue;
    }

    /// <summary>
    /// Setting it after Load rebuilds every row and tag at once; before Load, the value waits for
    /// Panel_Load.
    /// </summary>
    public NWN2EquipmentSlotCollection Equipment
    {
      get
      {
        return this.equipment;
      }
      set
      {
        this.equipment = value;
        if (!this.loaded)
          return;
        this.PopulateSlots();
      }
    }

    /// <summary>
    /// Receives items displaced from slots on drop and loses items dragged in from it; DragDrop
    /// casts it to the blueprint or instance collection type that matches each item.
    /// </summary>
    public OEICollectionWithEvents Inventory
    {
      get
      {
        return this.inventory;
      }
      set
      {
        this.inventory = value;
      }
    }

    /// <summary>
    /// Returns the tags of the selected rows, which are slot objects; rows built without Equipment
    /// contribute nulls.
    /// </summary>
    public ArrayList SelectedSlots
    {
      get
      {
        ArrayList arrayList = new ArrayList();
        foreach (GTLTreeNode selectedNode in this.m_TreeView.SelectedNodes)
          arrayList.Add(selectedNode.Tag);
        return arrayList;
      }
    }

    /// <summary>
    /// Only its runtime type is read, by DragDrop, to decide how dropped item blueprints are
    /// wrapped.
    /// </summary>
    public NWN2CreatureTemplate Creature
    {
      get
      {
        return this.creature;
      }
      set
      {
        this.creature = value;
      }
    }

    /// <summary>
    /// Both accessors are synchronized on the instance, so concurrent subscribe and unsubscribe
    /// calls cannot lose handlers.
    /// </summary>
    public event KeyEventHandler TreeKeyDown
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        this.treeKeyDown += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        this.treeKeyDown -= value;
      }
    }
  }
}

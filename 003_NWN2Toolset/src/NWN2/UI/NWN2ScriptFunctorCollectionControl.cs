/*
 * Edits an ordered list of script functors, either plain or conditional, in a tree list with a
 * toolbar and a script preview pane. The Functors property binds an OEICollectionWithEvents and
 * subscribes to its Inserted, Removed and Cleared events, so most edits (add, remove, cut, paste,
 * drop) change only the collection and the event handlers patch the tree rows to match. Each row's
 * Tag holds its functor, which is how rows are mapped back to collection items. Most handlers do
 * nothing until the Load handler sets m_isInited and performs the first full Refresh. Listeners
 * learn of every change through FunctorChanged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GTLCommon;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;
using Demeanor;

using OEIShared.IO;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ScriptFunctorCollectionControl : System.Windows.Forms.UserControl
	{
		private TD.SandBar.ToolBar m_toolBar;
		private TD.SandBar.ButtonItem m_addTool;
		private TD.SandBar.ButtonItem m_removeTool;
		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList m_treeList;
		private TD.SandBar.ButtonItem m_downTool;
		private TD.SandBar.ButtonItem m_upTool;
		private TD.SandBar.ButtonItem m_previewTool;
		private System.Windows.Forms.Splitter m_splitter;
		/// <summary>
		/// Shows the script of the first selected functor. The preview button hides or shows it,
		/// and UpdatePreview does nothing while it is hidden.
		/// </summary>
		private NWN2Toolset.NWN2.UI.NWN2ScriptPreviewer m_previewer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// The bound list. Its runtime type, NWN2ScriptFunctorCollection or
        /// NWN2ConditionalFunctorCollection, decides which columns show, which clipboard format is
        /// used and what kind of functor AddFunctor creates. Assign it only through Functors so the
        /// event subscriptions follow it.
        /// </summary>
        private OEICollectionWithEvents m_Collection = null;
        /// <summary>
        /// Set by the Load handler. Until then event handlers, clipboard members and Refresh return
        /// early, so the tree stays empty even if Functors was already assigned.
        /// </summary>
        private bool m_isInited = false;
        /// <summary>
        /// True while BuildNode sets a new row's initial check state, so that any AfterCheck raised
        /// meanwhile does not toggle the functor's Not flag.
        /// </summary>
        private bool m_building = false;

		public NWN2ScriptFunctorCollectionControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ScriptFunctorCollectionControl));
            GlacialComponents.Controls.GlacialTreeList.GTLColumn Column = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn Column1 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn Column2 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn Column3 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            this.m_toolBar = new TD.SandBar.ToolBar();
            this.m_addTool = new TD.SandBar.ButtonItem();
            this.m_removeTool = new TD.SandBar.ButtonItem();
            this.m_upTool = new TD.SandBar.ButtonItem();
            this.m_downTool = new TD.SandBar.ButtonItem();
            this.m_previewTool = new TD.SandBar.ButtonItem();
            this.m_treeList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.m_previewer = new NWN2ScriptPreviewer();
            this.SuspendLayout();
            // 
            // m_toolBar
            // 
            this.m_toolBar.Guid = new System.Guid(StringEncryptor.ᐁ("ᓊᒞᒠᒛᒡᓋᒡᒙᒖᓌᒠᒚᒞᒖᒝᒜᒝᒡᒖᓊᒡᒞᒝᒖᒚᒙᒞᓎᒠᒠᒚᓏᒡᒙᒛᓍ"));
            this.m_toolBar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.m_addTool,
            this.m_removeTool,
            this.m_upTool,
            this.m_downTool,
            this.m_previewTool});
            resources.ApplyResources(this.m_toolBar, StringEncryptor.ᐁ("ᓝᓘᓘᓕᒫᓊᓛᒚ"));
            this.m_toolBar.Name = StringEncryptor.ᐁ("ᓝᓘᓘᓕᒫᓊᓛᒚ");
            // 
            // m_addTool
            // 
            resources.ApplyResources(this.m_addTool, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒪᓍᓍ"));
            this.m_addTool.Activate += new System.EventHandler(this.AddButton_Click);
            // 
            // m_removeTool
            // 
            this.m_removeTool.Enabled = false;
            resources.ApplyResources(this.m_removeTool, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒻᓎᓖᓘᓟᓎ"));
            this.m_removeTool.Activate += new System.EventHandler(this.RemoveButton_Click);
            // 
            // m_upTool
            // 
            this.m_upTool.BeginGroup = true;
            resources.ApplyResources(this.m_upTool, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒶᓘᓟᓎᒾᓙ"));
            this.m_upTool.Activate += new System.EventHandler(this.MoveUpButton_Click);
            // 
            // m_downTool
            // 
            resources.ApplyResources(this.m_downTool, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒶᓘᓟᓎᒭᓘᓠᓗ"));
            this.m_downTool.Activate += new System.EventHandler(this.MoveDownButton_Click);
            // 
            // m_previewTool
            // 
            this.m_previewTool.BeginGroup = true;
            this.m_previewTool.Checked = true;
            resources.ApplyResources(this.m_previewTool, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒹᓛᓎᓟᓒᓎᓠ"));
            this.m_previewTool.Activate += new System.EventHandler(this.PreviewButton_Click);
            // 
            // m_treeList
            // 
            this.m_treeList.AllowDrop = true;
            Column.BackColor = System.Drawing.Color.Gray;
            Column.ForeColor = System.Drawing.Color.Gray;
            Column.ImageIndex = -1;
            Column.Name = StringEncryptor.ᐁ("ᒬᓘᓕᓞᓖᓗᒚ");
            resources.ApplyResources(Column, StringEncryptor.ᐁ("ᓐᓝᓕᒬᓘᓕᓞᓖᓗᒚ"));
            Column.Width = 40;
            Column1.EmbeddedControlType = GlacialComponents.Controls.GTLCommon.GEmbeddedControlTypes.Control;
            Column1.EmbeddedDisplayConditions = GlacialComponents.Controls.GTLCommon.GEmbeddedDisplayConditions.Always;
            Column1.ImageIndex = -1;
            Column1.Name = StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ");
            resources.ApplyResources(Column1, StringEncryptor.ᐁ("ᓐᓝᓕᒬᓘᓕᓞᓖᓗᒛ"));
            Column2.CheckBoxes = true;
            Column2.ImageIndex = -1;
            Column2.Name = StringEncryptor.ᐁ("ᒷᓘᓝ");
            resources.ApplyResources(Column2, StringEncryptor.ᐁ("ᓐᓝᓕᒬᓘᓕᓞᓖᓗᒜ"));
            Column2.Width = 50;
            Column3.EmbeddedControlType = GlacialComponents.Controls.GTLCommon.GEmbeddedControlTypes.Control;
            Column3.EmbeddedDisplayConditions = GlacialComponents.Controls.GTLCommon.GEmbeddedDisplayConditions.Always;
            Column3.ImageIndex = -1;
            Column3.Name = StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝ");
            resources.ApplyResources(Column3, StringEncryptor.ᐁ("ᓐᓝᓕᒬᓘᓕᓞᓖᓗᒝ"));
            Column3.Width = 750;
            this.m_treeList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            Column,
            Column1,
            Column2,
            Column3});
            resources.ApplyResources(this.m_treeList, StringEncryptor.ᐁ("ᓕᓒᓜᓝᒯᓞᓗᓌᓝᓘᓛᓜ"));
            this.m_treeList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
            this.m_treeList.MinimumItemHeight = 24;
            this.m_treeList.ItemHeight = 24;
            this.m_treeList.MultiSelect = true;
            this.m_treeList.Name = StringEncryptor.ᐁ("ᓕᓒᓜᓝᒯᓞᓗᓌᓝᓘᓛᓜ");
            this.m_treeList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
            this.m_treeList.SelectionColor = System.Drawing.SystemColors.Highlight;
            this.m_treeList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
            this.m_treeList.NodeDrag += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.treeList_OnNodeDrag);
            this.m_treeList.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.treeList_OnGiveFeedback);
            this.m_treeList.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeList_OnDragDrop);
            this.m_treeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList_OnKeyDown);
            this.m_treeList.AfterCheck += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.treeList_OnAfterCheck);
            this.m_treeList.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.treeList_OnSelectedIndexChanged);
            this.m_treeList.EmbeddedControlHide += new GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventHandler(this.treeList_EmbeddedControlHide);
            this.m_treeList.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.treeList_OnQueryContinueDrag);
            this.m_treeList.DragOver += new System.Windows.Forms.DragEventHandler(this.treeList_OnDragOver);
            this.m_treeList.EmbeddedControlShow += new GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventHandler(this.treeList_OnEmbeddedControlShow);
            // 
            // m_splitter
            // 
            resources.ApplyResources(this.m_splitter, StringEncryptor.ᐁ("ᓜᓙᓕᓒᓝᓝᓎᓛᒚ"));
            this.m_splitter.Name = StringEncryptor.ᐁ("ᓜᓙᓕᓒᓝᓝᓎᓛᒚ");
            this.m_splitter.TabStop = false;
            // 
            // m_previewer
            // 
            resources.ApplyResources(this.m_previewer, StringEncryptor.ᐁ("ᓙᓛᓎᓟᓒᓎᓠᒼᓌᓛᓒᓙᓝ"));
            this.m_previewer.Name = StringEncryptor.ᐁ("ᓙᓛᓎᓟᓒᓎᓠᒼᓌᓛᓒᓙᓝ");
            // 
            // NWN2ScriptFunctorCollectionControl
            // 
            this.Controls.Add(this.m_treeList);
            this.Controls.Add(this.m_splitter);
            this.Controls.Add(this.m_previewer);
            this.Controls.Add(this.m_toolBar);
            this.Name = StringEncryptor.ᐁ("ᒷᓀᒷᒛᒼᓌᓛᓒᓙᓝᒯᓞᓗᓌᓝᓘᓛᒬᓘᓕᓕᓎᓌᓝᓒᓘᓗᒬᓘᓗᓝᓛᓘᓕ");
            resources.ApplyResources(this, StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
            this.Load += new System.EventHandler(this.NWN2ScriptFunctorCollectionControl_Load);
            this.ResumeLayout(false);

		}
		#endregion

        [System.ComponentModel.Browsable(false)]
        public bool CanCut
        {
            get
            {
                // Cut and copy need a loaded control and at least one selected row. CanCopy
                // returns exactly this answer.
                if (CommonUtils.DesignMode || !m_isInited)
                    return false;

                if (m_treeList == null || m_treeList.SelectedNodes.Count <= 0)
                    return false;

                return true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool CanCopy
        {
            get
            {
                return CanCut;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool CanPaste
        {
            get
            {
                if (CommonUtils.DesignMode || !m_isInited)
                    return false;

                System.Windows.Forms.IDataObject clipboardData = Clipboard.GetDataObject();
                if (clipboardData == null)
                    return false;
                // Paste needs one of the two functor clipboard formats, and it must match the
                // exact type of the bound collection. Because the comparison uses == on GetType,
                // subclasses of either collection never accept a paste.
                if (!clipboardData.GetDataPresent(NWN2ScriptFunctorCollection.ClipboardFormat.Name) && 
                    !clipboardData.GetDataPresent(NWN2ConditionalFunctorCollection.ClipboardFormat.Name))
                    return false;

                // If both formats are present, only the script format is considered.
                if (clipboardData.GetDataPresent(NWN2ScriptFunctorCollection.ClipboardFormat.Name))
                {
                    if (m_Collection != null && m_Collection.GetType() == typeof(NWN2ScriptFunctorCollection))
                        return true;
                }
                else if (clipboardData.GetDataPresent(NWN2ConditionalFunctorCollection.ClipboardFormat.Name))
                {
                    if (m_Collection != null && m_Collection.GetType() == typeof(NWN2ConditionalFunctorCollection))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Packs the selected rows' functors, in selection order, into a new collection of the
        /// matching kind and reports its clipboard format name. The script branch is taken when the
        /// bound collection's type is NWN2ScriptFunctorCollection or one of its base types. Any
        /// other case, including a null collection, builds a conditional collection. With deepClone
        /// the items are serialization copies, so later edits in the list don't reach the
        /// clipboard. Without it they are the live functors, which treeList_OnNodeDrag needs so it
        /// can remove them by reference after a move.
        /// </summary>
        private void GetClipboardCollection(out OEICollectionWithEvents selectedFunctors, out string clipboardFormat, bool deepClone)
        {
            if (m_Collection != null && m_Collection.GetType().IsAssignableFrom(typeof(NWN2ScriptFunctorCollection)))
            {
                NWN2ScriptFunctorCollection clipboardFunctors = new NWN2ScriptFunctorCollection();
                selectedFunctors = clipboardFunctors;
                clipboardFormat = NWN2ScriptFunctorCollection.ClipboardFormat.Name;
                foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node in m_treeList.SelectedNodes)
                {
                    NWN2ScriptFunctor functor = node.Tag as NWN2ScriptFunctor;
                    if (deepClone)
                        clipboardFunctors.Add(CommonUtils.SerializationClone(functor) as NWN2ScriptFunctor);
                    else
                        clipboardFunctors.Add(functor);
                }
            }
            else
            {
                NWN2ConditionalFunctorCollection clipboardFunctors = new NWN2ConditionalFunctorCollection();
                selectedFunctors = clipboardFunctors;
                clipboardFormat = NWN2ConditionalFunctorCollection.ClipboardFormat.Name;
                foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node in m_treeList.SelectedNodes)
                {
                    NWN2ConditionalFunctor functor = node.Tag as NWN2ConditionalFunctor;
                    if (deepClone)
                        clipboardFunctors.Add(CommonUtils.SerializationClone(functor) as NWN2ConditionalFunctor);
                    else
                        clipboardFunctors.Add(functor);
                }
            }
        }

        public void Cut()
        {
            if (!CanCut)
                return;

            // Copies first, then removes. Each removal raises Removed, and its handler takes the
            // row out of the tree.
            Copy();

            // Tags are copied to a separate list first, so the removals, which change the tree's
            // rows, don't happen while SelectedNodes itself is being enumerated.
            ArrayList selectedFunctors = new ArrayList();
            foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node in m_treeList.SelectedNodes)
                selectedFunctors.Add(node.Tag);
            foreach (NWN2ScriptFunctor functor in selectedFunctors)
            {
                // Lookup is by reference. A functor no longer in the collection yields -1 and is
                // skipped.
                int index = m_Collection.IndexOf(functor);
                if (index >= 0)
                    m_Collection.RemoveAt(index);
            }
        }

        public void Copy()
        {
            if (CommonUtils.DesignMode || m_Collection == null || m_treeList == null || !m_isInited || !CanCopy)
                return;

            DataObject objData = new DataObject();
            OEICollectionWithEvents selectedFunctors = null;
            string clipboardFormat = null;
            // A deep clone, so the clipboard keeps a snapshot that is independent of further edits
            // in the list.
            GetClipboardCollection(out selectedFunctors, out clipboardFormat, true);

            objData.SetData(clipboardFormat, true, selectedFunctors);
            // Passing true keeps the data on the system clipboard after the application exits.
            Clipboard.SetDataObject(objData, true);
        }

        public void Paste()
        {
            if (CommonUtils.DesignMode || m_Collection == null || m_treeList == null || !m_isInited || !CanPaste)
                return;

            System.Windows.Forms.IDataObject clipboardData = Clipboard.GetDataObject();
            if (clipboardData.GetDataPresent(NWN2ScriptFunctorCollection.ClipboardFormat.Name))
            {
                NWN2ScriptFunctorCollection clipboardCollection = clipboardData.GetData(NWN2ScriptFunctorCollection.ClipboardFormat.Name) as NWN2ScriptFunctorCollection;

                int i = 0;
                // Insertion starts at the first selected row, pushing it down, or at the top when
                // nothing is selected. Example: with the first selected row at index 2, three
                // pasted functors go to 2, 3 and 4. Row 4 (index + i - 1) then becomes the only
                // selected and focused row.
                int index = 0;
                if (m_treeList.SelectedNodes.Count > 0)
                    index = (m_treeList.SelectedNodes[0] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Index;

                NWN2ScriptFunctorCollection myCollection = m_Collection as NWN2ScriptFunctorCollection;
                foreach (NWN2ScriptFunctor functor in clipboardCollection)
                {
                    // The selection step below relies on the Inserted handler having added one
                    // tree node for each insert at the same index.
                    myCollection.Insert(index + i, functor);
                    i++;
                }

                // When nothing was pasted, i is 0 and selectedNode is index - 1. The range check
                // skips selection only when that value is -1.
                int selectedNode = index + i - 1;
                if (m_treeList.Nodes.Count > selectedNode && selectedNode >= 0)
                {
                    m_treeList.ClearSelection();
                    m_treeList.Nodes[selectedNode].Selected = true;
                    m_treeList.FocusedNode = m_treeList.Nodes[selectedNode];
                    m_treeList.Nodes[selectedNode].EnsureVisible();
                }
            }
            else if (clipboardData.GetDataPresent(NWN2ConditionalFunctorCollection.ClipboardFormat.Name))
            {
                // Same steps as the script branch, for conditional functors.
                NWN2ConditionalFunctorCollection clipboardCollection = 
                    clipboardData.GetData(NWN2ConditionalFunctorCollection.ClipboardFormat.Name) as NWN2ConditionalFunctorCollection;

                int i = 0;
                int index = 0;
                if (m_treeList.SelectedNodes.Count > 0)
                    index = (m_treeList.SelectedNodes[0] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Index;

                NWN2ConditionalFunctorCollection myCollection = m_Collection as NWN2ConditionalFunctorCollection;
                foreach (NWN2ConditionalFunctor functor in clipboardCollection)
                {
                    myCollection.Insert(index + i, functor);
                    i++;
                }
                int selectedNode = index + i - 1;
                if (m_treeList.Nodes.Count > selectedNode && selectedNode >= 0)
                {
                    m_treeList.ClearSelection();
                    m_treeList.Nodes[selectedNode].Selected = true;
                    m_treeList.FocusedNode = m_treeList.Nodes[selectedNode];
                    m_treeList.Nodes[selectedNode].EnsureVisible();
                }
            }
        }

        private void treeList_OnDragDrop(object sender, DragEventArgs e)
        {
            if (CommonUtils.DesignMode || !m_isInited)
                return;

			if (m_Collection == null)
				return;

			// Drop coordinates arrive in screen space. They are converted to tree-list client
			// space to find the row under the cursor.
			System.Drawing.Point p = new System.Drawing.Point(e.X, e.Y);
			p = m_treeList.PointToClient(p);
			GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = m_treeList.GetNodeAt(p.X, p.Y);

            if (e.Data.GetDataPresent(NWN2ScriptFunctorCollection.ClipboardFormat.Name))
            {
                // The dropped data is serialization-cloned, so the inserted functors are new
                // objects. After a move within this same list, treeList_OnNodeDrag can then remove
                // the originals by reference and leave the copies in place.
                NWN2ScriptFunctorCollection clipboardCollection = 
                    CommonUtils.SerializationClone(e.Data.GetData(NWN2ScriptFunctorCollection.ClipboardFormat.Name)) as NWN2ScriptFunctorCollection;
                NWN2ScriptFunctorCollection myCollection = m_Collection as NWN2ScriptFunctorCollection;

                // Dropping on a row inserts before that row. Dropping on empty space appends.
                // Example: with three rows and no node under the cursor, index is 3 and the items
                // go to 3, 4 and so on.
                int index = m_treeList.Nodes.Count;
                if (node != null)
                    index = node.Index;
                int i = 0;
                foreach (NWN2ScriptFunctor functor in clipboardCollection)
                {
                    myCollection.Insert(index + i, functor);
                    i++;
                }
            }
            else if (e.Data.GetDataPresent(NWN2ConditionalFunctorCollection.ClipboardFormat.Name))
            {
                // Same steps as the script branch, for conditional functors.
                NWN2ConditionalFunctorCollection clipboardCollection = 
                    CommonUtils.SerializationClone(e.Data.GetData(NWN2ConditionalFunctorCollection.ClipboardFormat.Name)) as NWN2ConditionalFunctorCollection;
                NWN2ConditionalFunctorCollection myCollection = m_Collection as NWN2ConditionalFunctorCollection;

                int index = m_treeList.Nodes.Count;
                if (node != null)
                    index = node.Index;
                int i = 0;
                foreach (NWN2ConditionalFunctor functor in clipboardCollection)
                {
                    myCollection.Insert(index + i, functor);
                    i++;
                }
            }
		}

        private void treeList_OnQueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
            if (CommonUtils.DesignMode || !m_isInited)
                return;

            // Escape cancels the drag. Releasing the left button (bit 1 of KeyState cleared)
            // drops. Otherwise the drag continues.
            if (e.EscapePressed)
			{
				e.Action = DragAction.Cancel;
			}
			else
			{
                if ((e.KeyState & 1) == 0) // left mouse button
				{
					e.Action = DragAction.Drop;
				}
				else
				{
					e.Action = DragAction.Continue;
				}
			}
        }

        private void treeList_OnGiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
        {
            if (CommonUtils.DesignMode || !m_isInited)
                return;

			e.UseDefaultCursors = true;
        }

        private void treeList_OnDragOver(object sender, DragEventArgs e)
        {
            if (CommonUtils.DesignMode || !m_isInited)
                return;

            // Effect starts as None, so a missing collection or a mismatched format shows the
            // no-drop cursor.
            e.Effect = DragDropEffects.None;

			if (m_Collection == null)
				return;

            // Same format-to-collection matching as CanPaste, but with is, so subclasses of either
            // collection accept a drop here.
            bool canDrop = false;
            if (e.Data.GetDataPresent(NWN2ScriptFunctorCollection.ClipboardFormat.Name))
                canDrop = m_Collection is NWN2ScriptFunctorCollection;
            else if (e.Data.GetDataPresent(NWN2ConditionalFunctorCollection.ClipboardFormat.Name))
                canDrop = m_Collection is NWN2ConditionalFunctorCollection;

            if (canDrop)
            {
            	//Is the CTRL key pressed
				if ( (e.KeyState & 8) != 0 && (e.AllowedEffect & DragDropEffects.Copy) != 0 )
				{
					e.Effect = DragDropEffects.Copy;
				}
				//No CTRL, then if we are allowed to move, set Move Data
				else if ( (e.AllowedEffect & DragDropEffects.Move) != 0 )
				{
					e.Effect = DragDropEffects.Move;
				}
            }
        }

        private void treeList_OnNodeDrag(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
        {
            if (CommonUtils.DesignMode || !m_isInited)
                return;

            if (CanCut == false || m_Collection == null)
				return;

            OEICollectionWithEvents selectedFunctors = null;
            string clipboardFormat = null;
            // Live functors, not clones, so that after a Move these exact objects can be removed.
            GetClipboardCollection(out selectedFunctors, out clipboardFormat, false);

            // DoDragDrop blocks until the drag ends. A drop on this same list therefore finishes
            // its insertions before the call returns.
            DragDropEffects dde = m_treeList.DoDragDrop(
                selectedFunctors, 
                DragDropEffects.Copy | DragDropEffects.Move);

            //Remove Functor nodes only on a move
            if (dde == DragDropEffects.Move)
            {
                // Each original is located by reference, so the clones inserted by a drop stay.
                // The NWN2ScriptFunctor loop variable also covers conditional functors, because
                // NWN2ConditionalFunctor derives from it (AddFunctor assigns one to an
                // NWN2ScriptFunctor variable).
                foreach (NWN2ScriptFunctor src in selectedFunctors)
                    m_Collection.RemoveAt(m_Collection.IndexOf(src));
            }
        }

        /// <summary>
        /// Creates a row for one functor: one empty sub-item per column, the functor in Tag, and,
        /// for conditional functors, the check-box column's state taken from Not. The embedded
        /// And/Or button and script editor are filled in later by treeList_OnEmbeddedControlShow.
        /// </summary>
        private GlacialComponents.Controls.GlacialTreeList.GTLTreeNode BuildNode(NWN2ScriptFunctor functor)
        {
            try
            {
                m_building = true;
                GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = new GlacialComponents.Controls.GlacialTreeList.GTLTreeNode();
                node.Tag = functor;

                // One sub-item for every column keeps column indexes valid for the lookup below
                // and for the embedded controls.
                for (int i = 0; i < m_treeList.Columns.Count; i++)
                    node.SubItems.Add(string.Empty);

                if (functor is NWN2ConditionalFunctor)
                {
                    NWN2ConditionalFunctor condFunctor = functor as NWN2ConditionalFunctor;
                    GlacialComponents.Controls.GlacialTreeList.GTLSubItem Column1 = node.SubItems[m_treeList.Columns.GetColumnIndex(StringEncryptor.ᐁ("ᒷᓘᓝ"))];
                    Column1.CheckState = (condFunctor.Not ? CheckState.Checked : CheckState.Unchecked);
                }

                return node;
            }
            finally
            {
                // Runs even if building the row throws, so m_building never stays set.
                m_building = false;
            }
        }

        /// <summary>
        /// Linear search over Tag by reference. Returns null when no row holds the functor.
        /// </summary>
        private GlacialComponents.Controls.GlacialTreeList.GTLTreeNode FindNode(NWN2ScriptFunctor functor)
        {
            foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node in m_treeList.Nodes)
            {
                if (node.Tag == functor)
                {
                    return node;
                }
            }
            return null;
        }

        //A full refresh of the UI list
        private void Refresh()
        {	
            // Clears and rebuilds every row from the collection. The And/Or and check-box columns
            // show only for conditional collections.
            if (CommonUtils.DesignMode || !m_isInited || m_treeList == null)
                return;

            try
            {
                m_treeList.BeginUpdate();
                m_treeList.Nodes.Clear();
                // A null collection leaves the list empty. EndUpdate still runs through finally.
                if (m_Collection == null)
                    return;

                if (m_Collection is NWN2ConditionalFunctorCollection)
                {
                    m_treeList.Columns[StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")].Visible = true;
                    m_treeList.Columns[StringEncryptor.ᐁ("ᒷᓘᓝ")].Visible = true;
                }
                else
                {
                    m_treeList.Columns[StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")].Visible = false;
                    m_treeList.Columns[StringEncryptor.ᐁ("ᒷᓘᓝ")].Visible = false;
                }

                foreach (NWN2ScriptFunctor functor in m_Collection)
                {
                    m_treeList.Nodes.Add(BuildNode(functor));
                }
            }
            finally
            {
                m_treeList.EndUpdate();
            }
        }

        /// <summary>
        /// Keeps the tree in step with the collection. The new row goes to the same index as the
        /// new item, then the first-row button state is recomputed and listeners are notified.
        /// </summary>
        private void handle_FunctorListInserted(OEICollectionWithEvents sender, int index, object value)
        {
            if (!m_isInited)
                return;

            if (m_treeList != null)
                m_treeList.Nodes.Insert(index, BuildNode(value as NWN2ScriptFunctor));
            UpdateRowButtons();
            if (FunctorChanged != null)
                FunctorChanged(this, System.EventArgs.Empty);
        }

        private void handle_FunctorListRemoved(OEICollectionWithEvents sender, int index, object value)
        {
            if (!m_isInited)
                return;

            if (m_treeList == null)
                return;
            // The row is found by matching its Tag to the removed object, not by index. Only the
            // first match is removed.
            foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode nexttn in m_treeList.Nodes)
            {
                if (nexttn.Tag == value)
                {
                    m_treeList.Nodes.Remove(nexttn);
                    break;
                }
            }
            UpdateRowButtons();
            if (FunctorChanged != null)
                FunctorChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Empties the tree when the collection is cleared, then notifies listeners.
        /// </summary>
        private void handle_FunctorListCleared(OEICollectionWithEvents sender)
        {
            if (!m_isInited || m_treeList == null)
                return;

            m_treeList.Nodes.Clear();
            UpdateRowButtons();
            if (FunctorChanged != null)
                FunctorChanged(this, System.EventArgs.Empty);
        }

        private void AddButton_Click(object sender, System.EventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited)
                return;

			AddFunctor();
		}

		private void RemoveButton_Click(object sender, System.EventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited)
                return;

			RemoveSelectedFunctors();
		}

        private void MoveUpButton_Click(object sender, System.EventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited)
                return;

            if (m_Collection == null)
                return;

            // Functors are gathered first because the loop below removes and reinserts rows.
            ArrayList selectedFunctors = new ArrayList();
			for (int i = 0; i < m_treeList.SelectedNodes.Count; i++)
            {
                selectedFunctors.Add((m_treeList.SelectedNodes[i] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag);
            }

            // Each selected functor moves one step toward the front in the collection, then its
            // row is moved to match. Example: selected rows 1 and 2 become rows 0 and 1. When a
            // row is already at index 0 the loop stops, after the collection call for that item
            // has run, and later items in the selection are not handled.
            foreach (NWN2ScriptFunctor functor in selectedFunctors)
            {
                m_Collection.MoveTowardsFront(functor);

                GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = FindNode(functor);
                int nodeIndex = node.Index;
                if (nodeIndex <= 0)
                    break;
                m_treeList.Nodes.Remove(node);
                m_treeList.Nodes.Insert(nodeIndex - 1, node);

                UpdateRowButtons();
            }
            if (FunctorChanged != null)
                FunctorChanged(this, System.EventArgs.Empty);
		}

		private void MoveDownButton_Click(object sender, System.EventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited)
                return;

            if (m_Collection == null)
                return;

            ArrayList selectedFunctors = new ArrayList();
			// The selection is walked backwards. For a selection listed top to bottom, the lowest
			// item therefore moves first and makes room for the ones above it.
			for (int i = m_treeList.SelectedNodes.Count - 1; i >= 0; i--)
			{
                selectedFunctors.Add((m_treeList.SelectedNodes[i] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag);
			}

            foreach (NWN2ScriptFunctor functor in selectedFunctors)
            {
                m_Collection.MoveTowardsBack(functor);

                GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = FindNode(functor);
                int nodeIndex = node.Index;
                // A row already at the bottom ends the loop, after the collection call for that
                // item has run.
                if (nodeIndex >= m_treeList.Nodes.Count - 1)
                    break;
                m_treeList.Nodes.Remove(node);
                m_treeList.Nodes.Insert(nodeIndex + 1, node);

                UpdateRowButtons();
            }
            if (FunctorChanged != null)
                FunctorChanged(this, System.EventArgs.Empty);
		}

		private void treeList_OnSelectedIndexChanged(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited)
                return;

            UpdateSelectedItems();
		}

        private void UpdateSelectedItems()
        {
            // Remove, up and down are enabled only while something is selected. The preview
            // follows the first selected row.
            bool isItemSelected = m_treeList.SelectedNodes.Count > 0;
            m_removeTool.Enabled = isItemSelected;
            m_upTool.Enabled = isItemSelected;
            m_downTool.Enabled = isItemSelected;
            UpdatePreview();
        }

        private void treeList_EmbeddedControlHide(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventArgs e)
		{
		}

        /// <summary>
        /// Fills the control the tree list embeds in a cell. Conditional rows get an And/Or button,
        /// and every row gets an NWN2ScriptFunctorControl bound to its functor. The template types
        /// for both are set in the Load handler.
        /// </summary>
        private void treeList_OnEmbeddedControlShow(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEmbeddedControlEventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited)
                return;

            //The 'or' type functor
            if (e.Column == m_treeList.Columns.GetColumnIndex(StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")))
            {
                NWN2ConditionalFunctor functor = e.TreeNode.Tag as NWN2ConditionalFunctor;
                if (functor == null)
                    return;

                GlacialComponents.Controls.GlacialTreeList.GTLSubItem Column1 = e.TreeNode.SubItems[StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")];

                Button button = e.Control as Button;
                string AndText = RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒵᓘᓐᓒᓌᓊᓕᒸᓙᓎᓛᓊᓝᓘᓛᓈᒪᓗᓍ"));
                string OrText = RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒵᓘᓐᓒᓌᓊᓕᒸᓙᓎᓛᓊᓝᓘᓛᓈᒸᓛ"));

                // The button text comes from localized strings and reflects the current Condition.
                // OrFunctorButton_Click finds the functor through the button's Tag.
                e.Text = (functor.Condition == NWN2ConditionalType.And ? AndText : OrText);
                button.Text = e.Text;
                button.Click += OrFunctorButton_Click;
                button.Tag = functor;

                // The first row's button is disabled, as in UpdateRowButtons.
                if (e.TreeNode.Index == 0)
                    button.Enabled = false;
            }
            else if (e.Column == m_treeList.Columns.GetColumnIndex(StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝ")))
            {
                GlacialComponents.Controls.GlacialTreeList.GTLSubItem Column2 = e.TreeNode.SubItems[StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝ")];

                NWN2ScriptFunctorControl functorControl = e.Control as NWN2ScriptFunctorControl;
                // Edits in the embedded editor reach handle_FunctorChanged, which re-raises
                // FunctorChanged and refreshes the preview. Entering the editor selects its row
                // through FunctorControl_Enter.
                functorControl.FunctorChanged += new EventHandler(handle_FunctorChanged);
                functorControl.Functor = e.TreeNode.Tag as NWN2ScriptFunctor;
                functorControl.Tag = e.TreeNode.Tag as NWN2ScriptFunctor;

                functorControl.Enter += new EventHandler(FunctorControl_Enter);
                // Stretches the editor to the full column width and one row height.
                functorControl.Bounds = new Rectangle(functorControl.Location, new Size(m_treeList.Columns[e.Column].Width, m_treeList.RowHeight));

                // The editor's filter string depends on whether the list is conditional.
                if (m_Collection is NWN2ConditionalFunctorCollection)
                {
                    functorControl.FilterString = StringEncryptor.ᐁ("ᓐᓌ");
                }
                else
                {
                    functorControl.FilterString = StringEncryptor.ᐁ("ᓐᓊ");
                }
            }
		}

		private void treeList_OnAfterCheck(object Sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited || m_building)
                return;

			//The 'Not' type functor
			if (e.Column == m_treeList.Columns.GetColumnIndex(StringEncryptor.ᐁ("ᒷᓘᓝ")))
			{
				NWN2ConditionalFunctor functor = e.TreeNode.Tag as NWN2ConditionalFunctor;
                if (functor == null)
					return;
				// Toggles Not instead of reading the box's state, so each real check event flips
				// the flag once. m_building keeps BuildNode's initial state from counting as such
				// an event.
				functor.Not = !functor.Not;
                if (FunctorChanged != null)																		
                    FunctorChanged(this, System.EventArgs.Empty);
			}
		}

		private void PreviewButton_Click(object sender, System.EventArgs e)
		{
			if (CommonUtils.DesignMode || !m_isInited)
				return;

			m_previewer.Visible = !m_previewer.Visible;
			// The button's check mirrors the previewer's visibility. UpdatePreview loads the
			// selected script only when the previewer is visible.
			m_previewTool.Checked = m_previewer.Visible;
			UpdatePreview();
		}

		private void treeList_OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (CommonUtils.DesignMode || !m_isInited)
                return;

			// Only unmodified keys are handled. Delete goes through the confirmation in
			// RemoveSelectedFunctors, and Insert appends a new functor.
			if (e.Modifiers != 0)
				return;

			if (e.KeyCode == Keys.Delete)
				RemoveSelectedFunctors();
			else if (e.KeyCode == Keys.Insert)
				AddFunctor();
		}

        private void NWN2ScriptFunctorCollectionControl_Load(object sender, System.EventArgs e)
        {
            // Set before Refresh, which returns early while m_isInited is false.
            m_isInited = true;

            if (!CommonUtils.DesignMode)
            {
                // Templates are assigned before the first Refresh, so rows built from then on get
                // a button and a script editor.
                m_treeList.Columns[StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")].EmbeddedControlTemplateType = typeof(Button);
                m_treeList.Columns[StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝ")].EmbeddedControlTemplateType = typeof(NWN2.UI.NWN2ScriptFunctorControl);

                Refresh();
                UpdatePreview();
            }
        }

        private void OrFunctorButton_Click(object sender, System.EventArgs e)
        {
			if (CommonUtils.DesignMode || !m_isInited)
				return;

            Button button = sender as Button;
            NWN2ConditionalFunctor functor = button.Tag as NWN2ConditionalFunctor;
            if (functor == null)
                return;

            string AndText = RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒵᓘᓐᓒᓌᓊᓕᒸᓙᓎᓛᓊᓝᓘᓛᓈᒪᓗᓍ"));
            string OrText = RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒵᓘᓐᓒᓌᓊᓕᒸᓙᓎᓛᓊᓝᓘᓛᓈᒸᓛ"));
            // Flips And to Or and Or to And, then relabels the button to match.
            functor.Condition = (functor.Condition == NWN2ConditionalType.And ? NWN2ConditionalType.Or : NWN2ConditionalType.And);
            button.Text = (functor.Condition == NWN2ConditionalType.And ? AndText : OrText);
            if (FunctorChanged != null)
                FunctorChanged(this, System.EventArgs.Empty);
        }

        private void FunctorControl_Enter(object sender, System.EventArgs e)
        {
            // Clicking into a row's editor without Shift or Ctrl replaces the selection. With
            // either key held, the row is added to the current selection.
            if (((Control.ModifierKeys & Keys.Shift) == 0) && ((Control.ModifierKeys & Keys.Control) == 0))
                m_treeList.ClearSelection();

            NWN2ScriptFunctorControl functorControl = sender as NWN2ScriptFunctorControl;
            if (functorControl == null)
                return;

            GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = FindNode(functorControl.Functor);
            if (node != null)
            {
                node.Selected = true;
                UpdateSelectedItems();
            }
        }

        private void handle_FunctorChanged(object sender, System.EventArgs e)
        {
            if (FunctorChanged != null)
                FunctorChanged(this, System.EventArgs.Empty);
            UpdatePreview();
        }

        /// <summary>
        /// Appends a new functor of the kind that matches the collection, then selects only its
        /// row. The row comes from the Inserted handler. If no row is found, the selection is left
        /// as it was.
        /// </summary>
        private void AddFunctor()
        {
            if (m_Collection == null)
                return;

            NWN2ScriptFunctor newFunctor = null;

            if (m_Collection is NWN2ConditionalFunctorCollection)
            {
                NWN2ConditionalFunctorCollection collection = m_Collection as NWN2ConditionalFunctorCollection;
                newFunctor = new NWN2ConditionalFunctor();
                collection.Add(newFunctor as NWN2ConditionalFunctor);
            }
            else
            {
                NWN2ScriptFunctorCollection collection = m_Collection as NWN2ScriptFunctorCollection;
                newFunctor = new NWN2ScriptFunctor();
                collection.Add(newFunctor);
            }

            GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = FindNode(newFunctor);
            if (node != null)
            {
                foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode nexttn in m_treeList.Nodes)
                {
                    if (nexttn != node)
                        nexttn.Selected = false;
                    else
                        nexttn.Selected = true;
                }
            }
        }

        private void RemoveSelectedFunctors()
        {
            ArrayList selectedFunctors = new ArrayList();
            foreach (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node in m_treeList.SelectedNodes)
            {
                selectedFunctors.Add(node.Tag);
            }

            int index;
            // Nothing is asked when no row is selected. No is the dialog's default button, and
            // only Yes removes anything.
            if (selectedFunctors.Count > 0 &&
                MessageBox.Show(RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒼᓌᓛᓒᓙᓝᒯᓞᓗᓌᓝᓒᓘᓗᒬᓘᓗᓝᓛᓘᓕᓈᒻᓎᓖᓘᓟᓎᒼᓎᓕᓎᓌᓝᓎᓍᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")),
                                RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Removal goes by reference through the collection. The Removed handler deletes
                // each row.
                foreach (NWN2ScriptFunctor functor in selectedFunctors)
                {
                    index = m_Collection.IndexOf(functor);
                    if (index >= 0)
                        m_Collection.RemoveAt(index);
                }
            }
        }

        private void UpdatePreview()
        {
            // Runs only while the previewer is visible. With no selection the preview is cleared.
            if (m_previewer == null || !m_previewer.Visible)
                return;

            if (m_treeList == null || m_treeList.SelectedNodes.Count == 0)
            {
                m_previewer.PreviewTarget = null;
                return;
            }

            // Only the first selected row is previewed.
            NWN2ScriptFunctor functor = (m_treeList.SelectedNodes[0] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag as NWN2ScriptFunctor;
            IResourceEntry resource = (IResourceEntry)functor.Script;
            try
            {
                m_previewer.PreviewTarget = resource;
            }
            catch (Exception ex)
            {
                // An exception from assigning PreviewTarget is shown in a message box instead of
                // propagating, and validation still runs afterwards.
                MessageBox.Show(ex.ToString());
            }

            ValidateFunctor();
        }

        private void UpdateRowButtons()
        {
            // Enables the And/Or button on every row except the first. Rows whose button cell has
            // no control yet are skipped. treeList_OnEmbeddedControlShow handles the first-row
            // case when a control appears.
            if (!m_isInited || m_treeList == null)
                return;

            for (int i = 0; i < m_treeList.Nodes.Count; i++)
            {
                GlacialComponents.Controls.GlacialTreeList.GTLTreeNode node = m_treeList.Nodes[i];
                Control nodeControl = node.SubItems[StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")].Control;

                if (nodeControl == null)
                    continue;

                if (i == 0)
                    node.SubItems[StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")].Control.Enabled = false;
                else
                    node.SubItems[StringEncryptor.ᐁ("ᒪᓗᓍᒸᓛ")].Control.Enabled = true;
            }
        }

        /// <summary>
        /// Checks the previewed script text for a keyword that depends on the collection type,
        /// matching case-insensitively by lowering the text first. When the keyword is missing, it
        /// shows a localized warning and returns false. It returns true when there is nothing to
        /// check (no previewer, no target, null or empty text, no collection) or when the
        /// collection's exact type is neither of the two known ones.
        /// </summary>
        public bool ValidateFunctor()
		{
            if (m_previewer == null || !m_previewer.HasTarget() || m_previewer.PreviewText == null || m_Collection == null || m_previewer.PreviewText == String.Empty)
				return true;

            if (m_Collection.GetType() == typeof(NWN2ConditionalFunctorCollection))
            {
                if (!m_previewer.PreviewText.ToLower().Contains(StringEncryptor.ᐁ("ᓜᓝᓊᓛᓝᓒᓗᓐᓌᓘᓗᓍᓒᓝᓒᓘᓗᓊᓕ")))
                {
                    string infoString = RMManager.GetString(this.GetType(),
                                                            StringEncryptor.ᐁ(
                                                                "ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᒬᓘᓗᓍᓒᓝᓒᓘᓗᓊᓕᒼᓌᓛᓒᓙᓝᒸᓗᒷᓘᓍᓎᒶᓒᓜᓖᓊᓝᓌᓑ"));
                    System.Windows.Forms.MessageBox.Show(null, infoString, RMManager.GetString(this.GetType(),
                                                                                                StringEncryptor.ᐁ(
                                                                                                    "ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")),
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Warning,
                                                         System.Windows.Forms.MessageBoxDefaultButton.Button1,
                                                         System.Windows.Forms.MessageBoxOptions.ServiceNotification);
                    return false;
                }
            }
            else if (m_Collection.GetType() == typeof(NWN2ScriptFunctorCollection))
            {
                if (!m_previewer.PreviewText.ToLower().Contains(StringEncryptor.ᐁ("ᓖᓊᓒᓗ")))
                {
                    string infoString = RMManager.GetString(this.GetType(),
                                                            StringEncryptor.ᐁ(
                                                                "ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᒪᓌᓝᓒᓘᓗᒼᓌᓛᓒᓙᓝᒸᓗᒷᓘᓍᓎᒶᓒᓜᓖᓊᓝᓌᓑ"));
                    System.Windows.Forms.MessageBox.Show(null, infoString, RMManager.GetString(this.GetType(),
                                                                                                StringEncryptor.ᐁ(
                                                                                                    "ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")),
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Warning,
                                                         System.Windows.Forms.MessageBoxDefaultButton.Button1,
                                                         System.Windows.Forms.MessageBoxOptions.ServiceNotification);
                    return false;
                }
            }
            return true;
        }

        

        #region -= Properties =-
        /// <summary>
        /// Binds the list to edit. The setter moves the Inserted, Removed and Cleared subscriptions
        /// from the old collection to the new one, so only the bound collection drives the tree.
        /// Before Load only the binding happens, and Load performs the first Refresh.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OEICollectionWithEvents Functors
        {
            get
            {
                return m_Collection;
            }
            set
            {
                if (m_Collection != null)
                {
                    // Removing a freshly created delegate works because delegate removal matches
                    // by target and method.
                    m_Collection.Inserted -= new OEICollectionWithEvents.ChangeHandler(handle_FunctorListInserted);
                    m_Collection.Removed -= new OEICollectionWithEvents.ChangeHandler(handle_FunctorListRemoved);
                    m_Collection.Cleared -= new OEICollectionWithEvents.ClearHandler(handle_FunctorListCleared);
                }

                m_Collection = value;

                if (m_Collection != null)
                {
                    m_Collection.Inserted += new OEICollectionWithEvents.ChangeHandler(handle_FunctorListInserted);
                    m_Collection.Removed += new OEICollectionWithEvents.ChangeHandler(handle_FunctorListRemoved);
                    m_Collection.Cleared += new OEICollectionWithEvents.ClearHandler(handle_FunctorListCleared);
                }

                // After Load, rebinding rebuilds every row and reloads the preview.
                if (m_isInited)
                {
                    Refresh();
                    UpdatePreview();
                }
            }
        }

        public System.Drawing.Color ListBackColor
        {
            get { return m_treeList.BackColor; }
            set { m_treeList.BackColor = value; }
        }
        #endregion // Properties

        #region -= Events =-
        /// <summary>
        /// Raised with this control as sender after inserts, removals, clears, moves, And/Or and
        /// Not toggles, and edits made in an embedded script editor.
        /// </summary>
        public event EventHandler FunctorChanged;
        #endregion // Events
    }
}

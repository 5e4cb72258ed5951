/*
 * A user control that shows an item property collection as a one-column tree list and keeps the
 * list in step with the collection. Assigning Properties moves the Inserted, Removed and Cleared
 * handlers to the new collection and, once the control has loaded, rebuilds the rows. After that,
 * each change to the collection inserts or removes the row at the same index, so row order mirrors
 * collection order. Each row's Tag holds its property object, which copy, cut, drag and
 * RefreshProperty use to map rows back to data. Selection, double-click and key events are raised
 * again for the owner.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.IO;
using OEIShared.UI;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
    public class NWN2ItemPropertyCollectionPanel : System.Windows.Forms.UserControl, IClipboardSupport
    {
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
		#region Class Data
		
		//---------------------------------------------------------------------
		/// <summary>
		/// The designer container.
		/// </summary>
		private System.ComponentModel.IContainer components; 

		/// <summary>
		/// The only column is named Path, and Property_SetText writes each row's text into that
		/// sub-item.
		/// </summary>
		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList _gtlPropertiesTreeList;

		#endregion

		//---------------------------------------------------------------------
    	//---------------------------------------------------------------------
		#region Events

		public event EventHandler SelectionChanged;
		public event EventHandler TreeDoubleClick;
		public event KeyEventHandler TreeKeyDown;
    	
		//---------------------------------------------------------------------
    	private void OnSelectionChanged( object sender, GTSelectionChangedEventArgs e )
    	{
    		// The event is null when nobody subscribes, so this check avoids invoking a null
    		// delegate.
    		if ( this.SelectionChanged != null )
    			this.SelectionChanged( this, e );
		}
		
		//---------------------------------------------------------------------
    	private void OnTreeDoubleClick( object sender, EventArgs e )
    	{
    		if ( this.TreeDoubleClick != null )
    			this.TreeDoubleClick( this, e );
		}
		
		//---------------------------------------------------------------------
    	private void OnTreeKeyDown( object sender, KeyEventArgs e )
    	{
    		// Unlike the other two events, this passes on the original sender, the tree list, not
    		// this control.
    		if ( this.TreeKeyDown != null )
    			this.TreeKeyDown( sender, e );
		}
		#endregion
		//---------------------------------------------------------------------
		#region Construction
		public  NWN2ItemPropertyCollectionPanel()
		{
			InitializeComponent();
		}
		
		//---------------------------------------------------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Detaches the handlers from the collection so it stops calling into a disposed
				// control.
				this.Properties_UnRegHandlers();

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion	
		//---------------------------------------------------------------------
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
            this.components = new System.ComponentModel.Container();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn1 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ItemPropertyCollectionPanel));
            this._gtlPropertiesTreeList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
            this.SuspendLayout();
            // 
            // _gtlPropertiesTreeList
            // 
            this._gtlPropertiesTreeList.AllowDrop = true;
            gtlColumn1.ImageIndex = -1;
            gtlColumn1.Name = "Path";
            resources.ApplyResources(gtlColumn1, "gtlColumn1");
            gtlColumn1.Width = 323;
            this._gtlPropertiesTreeList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            gtlColumn1});
            resources.ApplyResources(this._gtlPropertiesTreeList, "_gtlPropertiesTreeList");
            this._gtlPropertiesTreeList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
            this._gtlPropertiesTreeList.Name = "_gtlPropertiesTreeList";
            this._gtlPropertiesTreeList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
            this._gtlPropertiesTreeList.SelectionColor = System.Drawing.SystemColors.Highlight;
            this._gtlPropertiesTreeList.SnapLastColumn = true;
            this._gtlPropertiesTreeList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
            this._gtlPropertiesTreeList.NodeDrag += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this._gtlTreeList_NodeDrag);
            this._gtlPropertiesTreeList.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this._gtlTreeList_GiveFeedback);
            this._gtlPropertiesTreeList.DragDrop += new System.Windows.Forms.DragEventHandler(this._gtlTreeList_DragDrop);
            this._gtlPropertiesTreeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this._gtlPropertiesTreeList_KeyDown);
            this._gtlPropertiesTreeList.DragEnter += new System.Windows.Forms.DragEventHandler(this._gtlTreeList_DragEnter);
            this._gtlPropertiesTreeList.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this._gtlTreeList_SelectedIndexChanged);
            this._gtlPropertiesTreeList.DoubleClick += new System.EventHandler(this._gtlTreeList_DoubleClick);
            this._gtlPropertiesTreeList.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this._gtlTreeList_QueryContinueDrag);
            this._gtlPropertiesTreeList.DragLeave += new System.EventHandler(this._gtlTreeList_DragLeave);
            this._gtlPropertiesTreeList.DragOver += new System.Windows.Forms.DragEventHandler(this._gtlPropertiesTreeList_DragOver);
            // 
            // NWN2ItemPropertyCollectionPanel
            // 
            this.Controls.Add(this._gtlPropertiesTreeList);
            this.Name = "NWN2ItemPropertyCollectionPanel";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.NWN2ItemPropertyCollectionPanel_Load);
            this.ResumeLayout(false);

		}
		#endregion
		//---------------------------------------------------------------------
		#region IClipboardSupport Members

		//---------------------------------------------------------------------
		// Takes a representation of what we have selected and puts out a
		// collection, the clipboard version of the selection and a string
		// to use as the data format when putting it on the clipboard.
		private bool GetUserDataFromSelectedBppi(out OEICollectionWithEvents collectionOut, out string strClipBoardType)
		{
			// The new collection holds the selected property objects themselves, not copies, in
			// the order of SelectedNodes.
			NWN2ItemPropertyCollection pcTemp = new NWN2ItemPropertyCollection();
			strClipBoardType = NWN2ItemPropertyCollection.ClipboardFormat.Name;
			foreach (GTLTreeNode cNode in _gtlPropertiesTreeList.SelectedNodes )
			{
				pcTemp.Add( cNode.Tag as NWN2ItemPropertyInfo );
			}

			collectionOut = pcTemp;
			// Always returns true, even when nothing is selected.
			return true;
		}


		#region Copy, Paste, Cut

		//---------------------------------------------------------------------
		public bool CanCopy
		{
			get 
			{
				// Cut and drag start both depend on this check.
				return _gtlPropertiesTreeList.SelectedNodes.Count> 0;
			}
		}

		//---------------------------------------------------------------------
		public void Copy()
		{
			DataObject cDataObj = new DataObject();
			OEICollectionWithEvents cCollection = null;
			string strFormat = string.Empty;
			if ( this.GetUserDataFromSelectedBppi(out cCollection, out strFormat) )
			{
				// The collection is stored under the property collection's clipboard format name,
				// which CanPaste and Paste look up.
				cDataObj.SetData( strFormat, true, cCollection );
				Clipboard.SetDataObject( cDataObj, true );
			}
		}

		//---------------------------------------------------------------------
		public bool CanCut
		{
			get { return this.CanCopy; }
		}

		//---------------------------------------------------------------------
		public void Cut()
		{
			// Copies before removing, so the cut items stay available on the clipboard.
			this.Copy();

			// Doing it this way because we create a new GTLTreeNode when
			// items are added back in.
			ArrayList arTemp = new ArrayList();
			// Tags are collected first because each Remove fires Properties_Removed, which deletes
			// tree rows and could change the selection being looped over.
			foreach ( GTLTreeNode cNode in _gtlPropertiesTreeList.SelectedNodes )
			{
				arTemp.Add(cNode.Tag);
			}
			foreach ( NWN2ItemPropertyInfo cProp in arTemp )
			{
				// Precondition: Properties must be set, because it is used here without a null
				// check.
				this.Properties.Remove( cProp );
			}

		}

		//---------------------------------------------------------------------
		public bool CanPaste
		{
			get
			{
				IDataObject iData = Clipboard.GetDataObject();
				
				// False when the clipboard is empty or holds no data in the property collection
				// format.
				if ( (iData == null) || 
					(!iData.GetDataPresent( NWN2ItemPropertyCollection.ClipboardFormat.Name ))
					)
					return false;

				// The cast yields null if data stored under that format is of another type.
				NWN2ItemPropertyCollection coll = iData.GetData( NWN2ItemPropertyCollection.ClipboardFormat.Name ) as NWN2ItemPropertyCollection;
				
				// Returns true only when a collection is attached for Paste to add to.
				if ( ( coll != null ) && ( this.Properties != null ) )
				{
					return true;
				}
				
				return false;
			}
		}

		//---------------------------------------------------------------------
		public void Paste()
		{
			// Relies on CanPaste having returned true, because iData and Properties are used
			// without null checks.
			IDataObject iData = Clipboard.GetDataObject();
				
			NWN2ItemPropertyCollection coll = iData.GetData( NWN2ItemPropertyCollection.ClipboardFormat.Name ) as NWN2ItemPropertyCollection;

			if ( coll != null )
			{
				// Passes the clipboard collection through SerializationClone before adding its
				// entries to Properties.
				coll = CommonUtils.SerializationClone(coll) as NWN2ItemPropertyCollection;
				foreach( NWN2ItemPropertyInfo cWP in coll )
				{
					this.Properties.Add( cWP );
				}
			}

		}

		#endregion
		
		#endregion
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		#region Properties
		//---------------------------------------------------------------------
		private bool _bLoaded = false;
		/// <summary>
		/// _bLoaded gates the rebuild in the Properties setter. Until Load runs, assigning
		/// Properties only swaps handlers, and this first fill draws the rows.
		/// </summary>
		private void NWN2ItemPropertyCollectionPanel_Load(object sender, EventArgs e)
		{
			_bLoaded = true;
			// We wouldn't want to wipe the data out by fussing with the designer
			if (!CommonUtils.DesignMode)
				this.FillPropertyTree();//if it's not null load it
		}

		//---------------------------------------------------------------------
		private NWN2ItemPropertyCollection _cProperties = null;
		
		//---------------------------------------------------------------------
		public NWN2ItemPropertyCollection Properties
		{
			get { return _cProperties; }
			set 
			{
				// Unregistering first stops the old collection from updating this tree. Assigning
				// the same collection again unregisters and then registers, so it keeps one set of
				// handlers.
				this.Properties_UnRegHandlers();
				_cProperties = value;
				this.Properties_RegHandlers();
				if (_bLoaded)
					this.FillPropertyTree();
			}
		}
		//---------------------------------------------------------------------
		public NWN2ItemPropertyCollection SelectedProperties
		{
			get 
			{
				// Returns the selected property objects themselves in a new collection; with no
				// selection the collection is empty.
				NWN2ItemPropertyCollection pcTemp = new NWN2ItemPropertyCollection();
				foreach( GTLTreeNode cNode in _gtlPropertiesTreeList.SelectedNodes )
					pcTemp.Add( cNode.Tag as NWN2ItemPropertyInfo );
				return pcTemp;
			}
		}

		#endregion
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		#region functions

		//---------------------------------------------------------------------
		private void Properties_RegHandlers()
		{
			if (_cProperties != null)
			{
				_cProperties.Inserted   += new OEICollectionWithEvents.ChangeHandler(Properties_Inserted);
				_cProperties.Removed    += new OEICollectionWithEvents.ChangeHandler(Properties_Removed);
                _cProperties.Cleared += new OEICollectionWithEvents.ClearHandler(Properties_Cleared);
			}
		}
		
		//---------------------------------------------------------------------
		private void Properties_UnRegHandlers()
		{
			if (_cProperties != null)
			{
				// Removing a newly built delegate works because delegate equality compares the
				// target and the method.
				_cProperties.Inserted   -= new OEICollectionWithEvents.ChangeHandler(Properties_Inserted);
				_cProperties.Removed    -= new OEICollectionWithEvents.ChangeHandler(Properties_Removed);
                _cProperties.Cleared -= new OEICollectionWithEvents.ClearHandler(Properties_Cleared);
			}
		}
		//---------------------------------------------------------------------
		private void FillPropertyTree()
		{
			try
			{
				_gtlPropertiesTreeList.BeginUpdate();
				// Clearing happens before the null check, so assigning null empties the tree. That
				// early return still reaches EndUpdate through finally.
				_gtlPropertiesTreeList.Nodes.Clear();

				if (_cProperties == null)
				{
					return;
				}

                GTLTreeNode cNode;
				
				// One row per property, in collection order, which the index-based insert and
				// remove handlers later rely on.
				foreach (NWN2ItemPropertyInfo cProperty in _cProperties )
				{
                    cNode = new GTLTreeNode();
					_gtlPropertiesTreeList.Nodes.Add(cNode);
					cNode.Tag = cProperty;	// point it back to the proper object
					CommonUtils.CreateSubItemsForTreeItem( cNode, _gtlPropertiesTreeList );
					Property_SetText( cNode, cProperty );

				}
			}
			finally
			{
				_gtlPropertiesTreeList.EndUpdate();
			}
		}

		//---------------------------------------------------------------------
		public void RefreshProperty( NWN2ItemPropertyInfo cInfo )
		{
			// Searches top-level rows by reference on Tag; a property that has no row is ignored.
			foreach( GTLTreeNode cNode2 in _gtlPropertiesTreeList.Nodes )
			{
				if (cNode2.Tag == cInfo)
				{
					Property_SetText(cNode2 , cInfo);
					break;
				}
			}
		}
		
		//---------------------------------------------------------------------
		private void Property_SetText( GTLTreeNode cNode, NWN2ItemPropertyInfo cInfo )
		{
			// The row shows the property's ToString, so after a property changes, RefreshProperty
			// redraws its text.
			cNode.SubItems["Path"].Text	= cInfo.ToString();
		}
		
		//---------------------------------------------------------------------
		private void Properties_Inserted(OEICollectionWithEvents Sender, int nIndex, object InsertedObject)
		{
			try
			{
				_gtlPropertiesTreeList.BeginUpdate();

				GTLTreeNode cNode = new GTLTreeNode();
				// Inserting at the collection's index keeps row i matched to item i, which
				// Properties_Removed depends on.
				_gtlPropertiesTreeList.Nodes.Insert(nIndex, cNode );
				cNode.Tag = InsertedObject;	// point it back to the proper object
				CommonUtils.CreateSubItemsForTreeItem( cNode, _gtlPropertiesTreeList );
				Property_SetText( cNode, InsertedObject as NWN2ItemPropertyInfo );
			}
			finally
			{
				_gtlPropertiesTreeList.EndUpdate();
			}
		}
		
		//---------------------------------------------------------------------
		private void Properties_Removed(OEICollectionWithEvents Sender, int nIndex, object RemovedObject)
		{
			try
			{
				_gtlPropertiesTreeList.BeginUpdate();
                // Removes by position, not by Tag. For example, removing index 2 from [A, B, C]
                // deletes the third row, which belongs to C.
                _gtlPropertiesTreeList.Nodes.Remove(_gtlPropertiesTreeList.Nodes[nIndex]);
			}
			finally
			{
				_gtlPropertiesTreeList.EndUpdate();
			}
		}
		#endregion
		//---------------------------------------------------------------------
    	//---------------------------------------------------------------------
		#region Drag n' Drop Handling
		
		private void _gtlTreeList_NodeDrag(object sender, GTLEventArgs e)
		{
			// With nothing selected, no drag starts.
			if (!this.CanCopy)
				return;

			OEICollectionWithEvents cCollection = null;
			string dummy = null;
			this.GetUserDataFromSelectedBppi( out cCollection, out dummy );
			
			// DoDragDrop blocks until the drag ends and returns the effect the drop target chose.
			DragDropEffects effect = _gtlPropertiesTreeList.DoDragDrop(cCollection, DragDropEffects.Move | DragDropEffects.Copy);
			// Only a Move removes the dragged objects from this collection; a Copy leaves it
			// unchanged.
			if (effect == DragDropEffects.Move)
			{
				foreach( NWN2ItemPropertyInfo cProperty in cCollection )
				{
					this.Properties.Remove(cProperty);
				}
			}
		
		}

		//---------------------------------------------------------------------
		private void _gtlTreeList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent( NWN2ItemPropertyCollection.ClipboardFormat.Name ))
			{
				NWN2ItemPropertyCollection cCollection = e.Data.GetData(NWN2ItemPropertyCollection.ClipboardFormat.Name) as NWN2ItemPropertyCollection;

				// A Copy drop adds cloned entries. A Move adds the dragged objects themselves, and
				// the drag source then removes them from its own collection.
				if (e.Effect == DragDropEffects.Copy)
					cCollection = CommonUtils.SerializationClone(cCollection) as NWN2ItemPropertyCollection;

				// Precondition: Properties must be set before anything is dropped here.
				foreach( NWN2ItemPropertyInfo cProperty in cCollection )
				{
					this.Properties.Add(cProperty);
				}				
	
			}
		}

		//---------------------------------------------------------------------
		private void _gtlTreeList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
		}

		//---------------------------------------------------------------------
		private void _gtlTreeList_DragLeave(object sender, System.EventArgs e)
		{
		}

		//---------------------------------------------------------------------
		private void _gtlPropertiesTreeList_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Starts at None so that data without the property collection format is refused.
			e.Effect = DragDropEffects.None;
			if( e.Data.GetDataPresent(NWN2ItemPropertyCollection.ClipboardFormat.Name) )
			{			
				if( ( e.AllowedEffect & DragDropEffects.Copy ) != 0 )
					e.Effect = DragDropEffects.Copy;
				// KeyState bit 8 is the Ctrl key. Without Ctrl, Move replaces Copy when it is
				// allowed; with Ctrl the effect stays Copy. A plain drag with Move and Copy
				// allowed therefore gives Move.
				if( ( ( e.KeyState&8) != 8 ) && ( ( e.AllowedEffect & DragDropEffects.Move ) != 0 ) )
					e.Effect = DragDropEffects.Move;
			}
		}

		//---------------------------------------------------------------------
		private void _gtlTreeList_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			e.UseDefaultCursors = true;
		}

		//---------------------------------------------------------------------
		private void _gtlTreeList_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			// KeyState bit 1 is the left mouse button. Escape cancels, releasing the button drops,
			// and anything else continues the drag.
			if (e.EscapePressed) 
			{
				e.Action = DragAction.Cancel;
			}
			else if ((e.KeyState & 1) == 0) 
			{
				e.Action = DragAction.Drop;
			}
			else 
			{
				e.Action = DragAction.Continue;
			}

		}

		#endregion
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		#region Event Handlers
		
		//---------------------------------------------------------------------
		private void _gtlTreeList_SelectedIndexChanged(object sender, GTSelectionChangedEventArgs e)
		{
			this.OnSelectionChanged( sender, e );
		}

		//---------------------------------------------------------------------
		private void _gtlTreeList_DoubleClick(object sender, System.EventArgs e)
		{
			this.OnTreeDoubleClick( sender, e );
		}

		//---------------------------------------------------------------------
		private void _gtlPropertiesTreeList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.OnTreeKeyDown( sender, e );
		}
		
		
		#endregion

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		private void Properties_Cleared(OEICollectionWithEvents Sender)
		{
			try
			{
				this._gtlPropertiesTreeList.BeginUpdate();
				// A cleared collection removes every row in one step, inside the same begin and
				// end update pair as the other handlers.
				this._gtlPropertiesTreeList.Nodes.Clear();
			}
			finally
			{
				this._gtlPropertiesTreeList.EndUpdate();
			}
		}
	}
}

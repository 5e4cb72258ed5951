/*
 * Edits a journal of categories and their entries through a tree list, a property grid and a
 * localized text editor, keeping the journal objects and the tree nodes in step. The add, delete,
 * cut, paste, drop and Endpoint-toggle handlers each make their change inside a
 * NWN2JournalRecordStateAction. The action is created before the change and given the modified
 * state after it, and its undo and redo handlers rebuild the tree from the journal. From
 * construction until close or dispose, the viewer subscribes to the journal's category collection
 * and to every category's entry collection, mainly so entries inserted into a category get a fresh
 * ID. The flags mbIgnoringIDSet, mbIgnoringEvents and mbModifyingCheck switch off that renumbering
 * or the checkbox handler while the code itself is making changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using NWN2Toolset;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Journal;
using NWN2Toolset.Actions;
using GlacialComponents.Controls.GlacialTreeList;
using OEIShared.Actions;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Every tree node's Tag refers to a journal category or entry, and that object's TreeNode
	/// refers back to the node. Root nodes are kept in the same order as Journal.Categories, so an
	/// index into one is used as an index into the other, and each entry node sits under its
	/// category's node. The add, delete and paste paths change the model and the nodes together.
	/// </summary>
	public class NWN2JournalViewer : System.Windows.Forms.UserControl, INWN2Viewer, OEIShared.UI.IClipboardSupport
	{
		// ****************************************************************
		// **				Constructor and InitializeComponent			**
		// ****************************************************************

		public NWN2JournalViewer(NWN2Toolset.NWN2.Data.Journal.NWN2Journal cJournal)
		{
			// This call is required by the Windows.Forms Designer.
			mcJournal = cJournal;
			InitializeComponent();
			// HookUpJournal reads Journal, which returns mcJournal, so the field must be assigned
			// before this call.
			HookUpJournal();
		}

		// ****************************************************************
		// **							Functions						**
		// ****************************************************************
	
		private void onLoad( object sender, System.EventArgs e )
		{
			try
			{
				// The tree font comes from the journal preferences here, and again each time the
				// preferences event subscribed below is raised.
				treeView.Font = NWN2ToolsetPreferences.Instance.Journal.Font;

				// Builds one root node per category with its entries beneath, then expands every
				// node.
				PopulateTree();
				treeView.ExpandAll();
			
				// This static event keeps a reference to the viewer until Dispose removes the same
				// handler.
				NWN2ToolsetJournalPreferences.JournalViewerPreferencesChanged += new System.EventHandler( OnGlobalPreferencesChanged );
			}
			catch( System.Exception exc )
			{
				// Any failure while loading is shown with the full exception text, and the viewer
				// stays open with whatever was built so far.
				MessageBox.Show( OEILocalization.RMManager.GetString( this.GetType() , @"The following error occurred while loading the viewer: " ) + exc.ToString() );
			}
		}

		public NWN2Toolset.NWN2.Data.Journal.NWN2Journal Journal
		{
			get { return mcJournal; }
		}


		protected override void Dispose( bool disposing )
		{
			// Removed whether or not disposing is true; a new delegate for the same method and
			// target matches the one added in onLoad.
			NWN2ToolsetJournalPreferences.JournalViewerPreferencesChanged -= new System.EventHandler( OnGlobalPreferencesChanged );

			if( disposing )
			{
				// Unhooks the category and entry collection events so the journal stops calling
				// into a disposed control.
				UnHookUpJournal();

				if(components != null)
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
			this.components  = new System.ComponentModel.Container();

			GlacialComponents.Controls.GlacialTreeList.GTLColumn Name = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(NWN2JournalViewer));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn Priority = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn Tag = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn XPReward = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn Endpoint = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn ID = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.treeView = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();


			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnuCut = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.mnuPaste = new System.Windows.Forms.MenuItem();
			this.mnuSeparator = new System.Windows.Forms.MenuItem();
			this.mnuAddEntry = new System.Windows.Forms.MenuItem();
			this.mnuAddCategory = new System.Windows.Forms.MenuItem();
			this.mnuDeleteSelected = new System.Windows.Forms.MenuItem();


			this.tabControl = new Crownwood.DotNetMagic.Controls.TabControl();
			this.dataPage = new Crownwood.DotNetMagic.Controls.TabPage();
			this.blueprintPropertyGrid = new NWN2PropertyGrid();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.text = new OEIShared.Utils.OEIExoLocStringEditControl();
			this.txToolBar = new TD.SandBar.ToolBar();
			this.txExpandAll = new TD.SandBar.ButtonItem();
			this.txCollapseAll = new TD.SandBar.ButtonItem();
			this.txExpandSelected = new TD.SandBar.ButtonItem();
			this.txCollapseSelected = new TD.SandBar.ButtonItem();
			this.txAddEntry = new TD.SandBar.ButtonItem();
			this.txAddCategory = new TD.SandBar.ButtonItem();
			this.txDeleteSelected = new TD.SandBar.ButtonItem();
			this.tabControl.SuspendLayout();
			this.dataPage.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.AllowColumnReorder = true;
			this.treeView.AllowDrop = true;
			Name.ImageIndex = -1;
			Name.Name = "Name";
			resources.ApplyResources(Name, "Name");
			Name.Width = 500;
			Priority.ImageIndex = -1;
			Priority.Name = "Priority";
			resources.ApplyResources(Priority, "Priority");
			Tag.ImageIndex = -1;
			Tag.Name = "Tag";
			resources.ApplyResources(Tag, "Tag");
			XPReward.ImageIndex = -1;
			XPReward.Name = "XPReward";
			resources.ApplyResources(XPReward, "XPReward");
			Endpoint.CheckBoxes = true;
			Endpoint.ImageIndex = -1;
			Endpoint.Name = "Endpoint";
			resources.ApplyResources(Endpoint, "Endpoint");
			ID.ImageIndex = -1;
			ID.Name = "ID";
			resources.ApplyResources(ID, "ID");
			this.treeView.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
																																																Name,
																																																Priority,
																																																Tag,
																																																XPReward,
																																																Endpoint,
																																																ID});
			this.treeView.ContextMenu = contextMenu;
			resources.ApplyResources(this.treeView, "treeView");
			this.treeView.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.treeView.Indent = 8;
			this.treeView.MultiSelect = true;
			this.treeView.Name = "treeView";
			this.treeView.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.treeView.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.treeView.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.treeView.NodeDrag += new GTLEventHandler(this.OnNodeDrag);
			this.treeView.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.OnGiveFeedback);
			this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.treeView.AfterCheck += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.OnAfterCheck);
			this.treeView.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.OnSelChanged);
			this.treeView.DoubleClick += new System.EventHandler(this.OnTextBoxDoubleClick);
			this.treeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			this.treeView.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.OnQueryContinueDrag);
			this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																	this.mnuCut,
																																	this.mnuCopy,
																																	this.mnuPaste,
																																	this.mnuSeparator,
																																	this.mnuAddEntry,
																																	this.mnuAddCategory,
																																	this.mnuDeleteSelected});
			this.contextMenu.Popup += new System.EventHandler(this.OnContextEnter);
			// 
			// mnuCut
			// 
			this.mnuCut.Index = 0;
			resources.ApplyResources(this.mnuCut, "mnuCut");
			this.mnuCut.Click += new System.EventHandler(this.OnCut);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Index = 1;
			resources.ApplyResources(this.mnuCopy, "mnuCopy");
			this.mnuCopy.Click += new System.EventHandler(this.OnCopy);
			// 
			// mnuPaste
			// 
			this.mnuPaste.Index = 2;
			resources.ApplyResources(this.mnuPaste, "mnuPaste");
			this.mnuPaste.Click += new System.EventHandler(this.OnPaste);
			// 
			// mnuSeparator
			// 
			this.mnuSeparator.Index = 3;
			resources.ApplyResources(this.mnuSeparator, "mnuSeparator");
			// 
			// mnuAddEntry
			// 
			this.mnuAddEntry.Index = 4;
			resources.ApplyResources(this.mnuAddEntry, "mnuAddEntry");
			this.mnuAddEntry.Click += new System.EventHandler(this.OnMenuUIAddEntriesClicked);
			// 
			// mnuAddCategory
			// 
			this.mnuAddCategory.Index = 5;
			resources.ApplyResources(this.mnuAddCategory, "mnuAddCategory");
			this.mnuAddCategory.Click += new System.EventHandler(this.OnMenuAddCategoryClicked);
			// 
			// mnuDeleteSelected
			// 
			this.mnuDeleteSelected.Index = 6;
			resources.ApplyResources(this.mnuDeleteSelected, "mnuDeleteSelected");
			this.mnuDeleteSelected.Click += new System.EventHandler(this.OnMenuDeleteSelectedClicked);
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Name = "tabControl";
			this.tabControl.OfficeDockSides = false;
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowDropSelect = false;
			this.tabControl.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
			this.tabControl.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
																																		this.dataPage});
			this.tabControl.TextTips = true;
			// 
			// dataPage
			// 
			this.dataPage.Controls.Add(this.blueprintPropertyGrid);
			this.dataPage.InactiveBackColor = System.Drawing.Color.Empty;
			this.dataPage.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.dataPage.InactiveTextColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.dataPage, "dataPage");
			this.dataPage.Name = "dataPage";
			this.dataPage.PageDimmed = false;
			this.dataPage.SelectBackColor = System.Drawing.Color.Empty;
			this.dataPage.SelectTextBackColor = System.Drawing.Color.Empty;
			this.dataPage.SelectTextColor = System.Drawing.Color.Empty;
			// 
			// blueprintPropertyGrid
			// 
			resources.ApplyResources(this.blueprintPropertyGrid, "blueprintPropertyGrid");
			this.blueprintPropertyGrid.Minimal = true;
			this.blueprintPropertyGrid.Name = "blueprintPropertyGrid";
			this.blueprintPropertyGrid.ShowBlueprintChangeToolbarButtons = true;
			this.blueprintPropertyGrid.ShowPreview = true;
			this.blueprintPropertyGrid.UndoObject = null;
			this.blueprintPropertyGrid.ValueChanged += new NWN2PropertyGrid.NWN2PropertyValueChangedHandler(this.OnPropertyChanged);
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tabControl);
			this.panel2.Controls.Add(this.splitter2);
			this.panel2.Controls.Add(this.panel3);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.text);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// text
			// 
			resources.ApplyResources(this.text, "text");
			this.text.LocalizedText = null;
			this.text.Multiline = true;
			this.text.Name = "text";
			this.text.PassThroughEnterAndEscape = false;
			this.text.LocalizedTextChanged += new System.EventHandler(this.OnTextEntryChanged);
			// 
			// txToolBar
			// 
			this.txToolBar.Guid = new System.Guid("2b349aa6-c36e-9ad1-1ab7-e73a59e0433e");
			this.txToolBar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																																			this.txExpandAll,
																																			this.txCollapseAll,
																																			this.txExpandSelected,
																																			this.txCollapseSelected,
																																			this.txAddEntry,
																																			this.txAddCategory,
																																			this.txDeleteSelected});
			resources.ApplyResources(this.txToolBar, "txToolBar");
			this.txToolBar.Name = "txToolBar";
			resources.ApplyResources(this.txExpandAll, "buttonItem7");
			this.txExpandAll.Activate += new System.EventHandler(this.OnExpandAll);
			resources.ApplyResources(this.txCollapseAll, "buttonItem8");
			this.txCollapseAll.Activate += new System.EventHandler(this.OnCollapseAll);
			resources.ApplyResources(this.txExpandSelected, "buttonItem9");
			this.txExpandSelected.Activate += new System.EventHandler(this.OnExpandSelected);
			resources.ApplyResources(this.txCollapseSelected, "buttonItem6");
			this.txCollapseSelected.Activate += new System.EventHandler(this.OnCollapseSelected);

			resources.ApplyResources(this.txAddEntry, "buttonItem2");
			this.txAddEntry.Activate += new System.EventHandler(this.UIAddEntries);

			resources.ApplyResources(this.txAddCategory, "buttonItem4");
			this.txAddCategory.Activate += new System.EventHandler(this.OnAddCategory);

			resources.ApplyResources(this.txDeleteSelected, "buttonItem5");
			this.txDeleteSelected.Activate += new System.EventHandler(this.OnDeleteSelected);
			// 
			// NWN2JournalViewer
			// 
			this.Controls.Add(this.treeView);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.txToolBar);
			this.Name = "NWN2JournalViewer";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.onLoad);
			this.tabControl.ResumeLayout(false);
			this.dataPage.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void OnViewerFocused()
		{
		}

		/// <summary>
		/// When bAutoSave is false, version control is consulted before and after serializing. A
		/// refusal from OnResourceSaving returns globalResult without saving and without setting
		/// mbSaveFailed, while autosaves skip both calls. An exception is shown and sets
		/// mbSaveFailed, which Close reads, and globalResult is still returned.
		/// </summary>
		public OEIShared.UI.OEIMessageBoxResult SaveContents( bool bAutoSave , OEIShared.UI.OEIMessageBoxResult globalResult )
		{
			try
			{
				mbSaveFailed = false;
				if (!bAutoSave && !NWN2ToolsetMainForm.VersionControlManager.OnResourceSaving(ViewedResource))
					return globalResult;

				Journal.OEISerialize();

				if (!bAutoSave)
					globalResult = NWN2ToolsetMainForm.VersionControlManager.OnResourceSaved(ViewedResource, globalResult);
			}
			catch( System.Exception exc )
			{
				MessageBox.Show( exc.ToString() );
				mbSaveFailed = true;
			}

			return globalResult;
		}

		public bool Close( bool bAttemptToSave )
		{
			try
			{
				// Events are unhooked before saving, so the viewer is already detached if the
				// close goes ahead.
				UnHookUpJournal();

				if( bAttemptToSave )
				{
					// The 0 is passed as the OEIMessageBoxResult argument, and the result is
					// discarded; only mbSaveFailed decides whether the close proceeds.
					SaveContents(false, 0);
					// A failed save keeps the viewer open, hooked up again, so its changes are
					// not lost.
					if( mbSaveFailed )
					{
						HookUpJournal();
						return false;
					}
				}

				return true;
			}
			catch( System.Exception exc )
			{
				MessageBox.Show( exc.ToString() );
			}

			// Reached only after a caught exception; the viewer reports it and refuses to close.
			return false;
		}

		// IClipboardSupport interface
		public bool CanCut { get { Control ctlFocused; if (OEIShared.Utils.CommonUtils.DoesFocusChainContainTypes(this, out ctlFocused, typeof(GlacialTreeList))) { GlacialTreeList tl = ctlFocused as GlacialTreeList; if (tl.SelectedNodes.Count > 0) return true; } return false; } }
		/// <summary>
		/// Copy uses the same test as cut: the focus chain must reach a GlacialTreeList with at
		/// least one selected node.
		/// </summary>
		public bool CanCopy { get { return CanCut; } }
		/// <summary>
		/// Category data can always be pasted, since categories go at the root. Entry data needs at
		/// least one category in the journal to receive it. No clipboard data, or neither journal
		/// format, gives false.
		/// </summary>
		public bool CanPaste { get { IDataObject iData = Clipboard.GetDataObject();
				if (iData == null || (!iData.GetDataPresent(NWN2JournalCategoryCollection.ClipboardFormat.Name) && !iData.GetDataPresent(NWN2JournalEntryCollection.ClipboardFormat.Name))) return false;
				if (iData.GetDataPresent(NWN2JournalCategoryCollection.ClipboardFormat.Name)) return true;
				if (Journal.Categories.Count > 0) return true;
				return false; } }


		/// <summary>
		/// Builds the clipboard collection from the selection, with categories taking priority over
		/// entries; a mixed selection asks whether to continue with categories only. Returns false
		/// only when the user answers No, leaving a null collection and an empty format. Example:
		/// two categories and three entries selected, answer Yes, gives a category collection of
		/// two. An empty selection takes the entry branch and returns an empty entry collection
		/// with true.
		/// </summary>
		bool GetDataSelected(out OEIShared.Utils.OEICollectionWithEvents outCollection, out string outFormat)
		{
			// Find out what kind of objects we have
			bool bHasCategories = false;
			bool bHasEntries = false;
			foreach (GTLTreeNode ti in treeView.SelectedNodes)
			{
				if (ti.Tag is NWN2JournalCategory)
					bHasCategories = true;
				else if (ti.Tag is NWN2JournalEntry)
					bHasEntries = true;
			}

			if (bHasCategories)
			{
				if (bHasEntries && (MessageBox.Show(OEILocalization.RMManager.GetString( this.GetType() , @"You have entries and categories selected.  Since you can only copy entries or categories, the entries will not be copied.  Proceed with the category copy?" ) , OEILocalization.RMManager.GetString( this.GetType() , @"Entries would not be copied" ) , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 ) == DialogResult.No ) )
				{
					outCollection = null;
					outFormat = string.Empty;
					return false;
				}
			}

			// First, go through the selected nodes and put them into a clipboard format
			if (bHasCategories)
			{
				outCollection = new NWN2JournalCategoryCollection();
				foreach (GTLTreeNode t in treeView.SelectedNodes)
				{
					if (t.Tag is NWN2JournalCategory)
						(outCollection as NWN2JournalCategoryCollection).Add( t.Tag as NWN2JournalCategory );
				}
				outFormat = NWN2JournalCategoryCollection.ClipboardFormat.Name;
				return true;
			}
			else
			{
				outCollection = new NWN2JournalEntryCollection();
				foreach (GTLTreeNode t in treeView.SelectedNodes)
				{
					if (t.Tag is NWN2JournalEntry)
						(outCollection as NWN2JournalEntryCollection).Add( t.Tag as NWN2JournalEntry );
				}
				outFormat = NWN2JournalEntryCollection.ClipboardFormat.Name;
				return true;
			}
		}

		/// <summary>
		/// Produces one line per selected node, ending in Environment.NewLine. Each column's
		/// subitem text is wrapped in double quotes, with commas between, in the order of
		/// treeView.Columns. With the six designer columns, each line has six quoted fields and
		/// five commas.
		/// </summary>
		string GetTextSelected()
		{
			// Go through and build a text string from the selected nodes
			System.Text.StringBuilder sTextData = new System.Text.StringBuilder();
			foreach (GTLTreeNode t in treeView.SelectedNodes)
			{
				// Copy information about the node into the string builder
				foreach (GTLColumn c in treeView.Columns)
				{
					sTextData.Append(@"""" + t.SubItems[c.Name].Text + @"""");
					if (treeView.Columns.IndexOf(c) < treeView.Columns.Count - 1)
						sTextData.Append(@",");
				}
				sTextData.Append(System.Environment.NewLine);
			}
			return sTextData.ToString();
		}

		public void Cut()
		{
			// The selection is put on the clipboard first, while its nodes still exist and are
			// selected.
			Copy();

			try
			{
			    // Created before anything is removed and given the modified state once the
			    // removals are done. The add, delete, paste, drop and checkbox handlers follow the
			    // same construct, change, RecordModifiedState, AddAction steps.
			    NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );

				treeView.BeginUpdate();
				// Remove each node
				foreach (GTLTreeNode t in new System.Collections.ArrayList(treeView.SelectedNodes))
				{
					// Remove from our data structure
					if (t.Tag is NWN2JournalCategory)
						Journal.Categories.Remove(t.Tag as NWN2JournalCategory);
					
					// An entry is removed through its ParentCategory, so the parent link must be
					// set; AddEntryUI sets it for every entry node it creates.
					if (t.Tag is NWN2JournalEntry)
						(t.Tag as NWN2JournalEntry).ParentCategory.Entries.Remove(t.Tag as NWN2JournalEntry);

					// Remove from the UI
					t.Remove();
				}

				journalAction.RecordModifiedState();
				journalAction.OnRedo += new EventHandler( OnMyRedo );
				journalAction.OnUndo += new EventHandler( OnMyUndo );
				ActionManager.Manager.AddAction( journalAction );
			}
			finally
			{
				treeView.EndUpdate();
			}
		}

		public void Copy()
		{
			// Copy from the GlacialTreeList control's selected nodes into our clipboard format
			DataObject data = new DataObject();
			OEICollectionWithEvents clip = null; string format = null;
			if (!GetDataSelected(out clip, out format))
				return;

			// Put objects into our clipboard format and into a string format
			data.SetData(format, true, clip);	//Our actual format
			// Plain text lets other programs receive the selection as quoted comma-separated
			// lines. Passing true to SetDataObject keeps the data on the clipboard after the
			// application exits.
			data.SetData(GetTextSelected());	//Plain text version
			Clipboard.SetDataObject(data, true);
		}

		public void Paste()
		{
		    NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );

			// Get the clipboard format
			IDataObject data = Clipboard.GetDataObject();
			// When both formats are present, categories are pasted. When neither is, the journal
			// is unchanged but an action is still added below.
			if (data.GetDataPresent(NWN2JournalCategoryCollection.ClipboardFormat.Name))
			{
				// The clipboard object goes through SerializationClone before insertion, so the
				// pasted objects are not the ones held in the clipboard data.
				NWN2JournalCategoryCollection clip = CommonUtils.SerializationClone( data.GetData( NWN2JournalCategoryCollection.ClipboardFormat.Name ) ) as NWN2JournalCategoryCollection;
				OnDoPasteCategories(clip);
			}
			else if (data.GetDataPresent(NWN2JournalEntryCollection.ClipboardFormat.Name))
			{
				NWN2JournalEntryCollection clip = CommonUtils.SerializationClone( data.GetData( NWN2JournalEntryCollection.ClipboardFormat.Name ) ) as NWN2JournalEntryCollection;
				OnDoPasteEntries(clip);
			}

			journalAction.RecordModifiedState();
			journalAction.OnRedo += new EventHandler( OnMyRedo );
			journalAction.OnUndo += new EventHandler( OnMyUndo );
			ActionManager.Manager.AddAction( journalAction );
		}

		void OnDoPasteCategories(NWN2JournalCategoryCollection cats)
		{
			// Insert the pasted list after the selected item
			int insIndex = -1;
			// The insertion point follows the first selected node's category. A category at index
			// 2, or an entry inside it, gives insIndex 3. With nothing selected, insIndex stays -1
			// and the categories are appended.
			if (treeView.SelectedNodes.Count > 0)
			{
				NWN2JournalCategory cat = null;

				GTLTreeNode tn = (treeView.SelectedNodes[0] as GTLTreeNode);
				cat = tn.Tag as NWN2JournalCategory;
				if (cat == null)
					cat = (tn.Tag as NWN2JournalEntry).ParentCategory;

				if (cat != null)
					insIndex = Journal.Categories.IndexOf(cat) + 1;
			}

			// Go through each category
			foreach (NWN2JournalCategory cat in cats)
			{
				// AddCategoryUI below gets the same index as this model insert, keeping root nodes
				// aligned with Journal.Categories.
				if (insIndex == -1)
					Journal.Categories.Add(cat);
				else
					Journal.Categories.Insert(insIndex, cat);

				// Set the category for each entry so they can see their parent
				foreach (NWN2JournalEntry ent in cat.Entries)
					ent.ParentCategory = cat;

				// Add the pasted category with all of its entries
				if (insIndex == -1)
					AddCategoryUI(cat);
				else
					AddCategoryUI(cat, insIndex);
			}

		}

		void OnDoPasteEntries(NWN2JournalEntryCollection entries)
		{
			// Each selected node receives the whole clip. Two selected entries in one category add
			// the clip twice, and each node receives its own copy of the entries.
			System.Collections.ArrayList selNodes = new System.Collections.ArrayList();
			// The selection is copied first because AddEntryUI clears it and selects each new
			// node, which would change SelectedNodes during the loop.
			foreach (GTLTreeNode sel in treeView.SelectedNodes)
				selNodes.Add(sel);
			foreach (GTLTreeNode ti in selNodes)
			{
				NWN2JournalEntryCollection clip = CommonUtils.SerializationClone( entries ) as NWN2JournalEntryCollection;
				// If the selected item is a category, add all entries to it
				if (ti.Tag is NWN2JournalCategory)
				{
					NWN2JournalCategory cat = ti.Tag as NWN2JournalCategory;
					foreach (NWN2JournalEntry ent in clip)
					{
						// Through the Inserted handler hooked on this collection,
						// OnInCategoryEntriesInserted gives the pasted entry an ID above every
						// other ID in the category.
						cat.Entries.Add(ent);
						AddEntryUI(ent, cat);
					}
				}

				// If the selected item is an entry, add all entries to its parent
				if (ti.Tag is NWN2JournalEntry)
				{
					NWN2JournalEntry ent = ti.Tag as NWN2JournalEntry;
					foreach (NWN2JournalEntry newEnt in clip)
					{
						// New entries go into the selected entry's parent category, appended at
						// the end rather than after the selected entry.
						ent.ParentCategory.Entries.Add(newEnt);
						AddEntryUI(newEnt, ent.ParentCategory);
					}
				}
			}
		}



		/// <summary>
		/// Undo actions and the viewed resource both resolve to the journal object.
		/// </summary>
		public object UndoAssociatedObject
		{
			get { return Journal; }
		}

		public object ViewedResource { get { return Journal; } }


		// --- Event proxies from journal ---
		//
		// Hook the journal up to all its changes so we can get an idea of what's been done
		//
		void HookUpJournal()
		{
			// A viewer without a journal subscribes to nothing.
			if (Journal == null)
				return;

			// Hook up our events
			Journal.Categories.Inserted += new OEICollectionWithEvents.ChangeHandler(OnInJournalCategoriesInserted);
			Journal.Categories.Removed += new OEICollectionWithEvents.ChangeHandler(OnInJournalCategoriesRemoved);
			Journal.Categories.Clearing += new OEICollectionWithEvents.ClearHandler(OnInJournalCategoriesClearing);

			// Go through all categories and hook up their stuff too
			foreach (NWN2JournalCategory cat in Journal.Categories)
			{
				// Existing categories get the same entry hookup as newly inserted ones; the
				// handler ignores the index, so 0 is passed for each.
				OnInJournalCategoriesInserted(Journal.Categories, 0, cat);
			}

		}

		void UnHookUpJournal()
		{
			if (Journal == null)
				return;

			// Go through all the categories and unhook their stuff
			foreach (NWN2JournalCategory cat in Journal.Categories)
			{
				// Mirrors HookUpJournal in reverse order: each category's entry handlers are
				// removed first, then the journal-level ones.
				OnInJournalCategoriesRemoved(Journal.Categories, 0, cat);
			}

			// Unhook our events
			Journal.Categories.Inserted -= new OEICollectionWithEvents.ChangeHandler(OnInJournalCategoriesInserted);
			Journal.Categories.Removed -= new OEICollectionWithEvents.ChangeHandler(OnInJournalCategoriesRemoved);
			Journal.Categories.Clearing -= new OEICollectionWithEvents.ClearHandler(OnInJournalCategoriesClearing);
		}

		void OnCategoryHookup(NWN2JournalCategory cat)
		{
			cat.Entries.Inserted += new OEICollectionWithEvents.ChangeHandler(OnInCategoryEntriesInserted);
			cat.Entries.Removed += new OEICollectionWithEvents.ChangeHandler(OnInCategoryEntriesRemoved);
			cat.Entries.Clearing += new OEICollectionWithEvents.ClearHandler(OnInCategoryEntriesClearing);
		}

		void OnCategoryUnHookup(NWN2JournalCategory cat)
		{
			cat.Entries.Inserted -= new OEICollectionWithEvents.ChangeHandler(OnInCategoryEntriesInserted);
			cat.Entries.Removed -= new OEICollectionWithEvents.ChangeHandler(OnInCategoryEntriesRemoved);
			cat.Entries.Clearing -= new OEICollectionWithEvents.ClearHandler(OnInCategoryEntriesClearing);
		}

		void OnInJournalCategoriesInserted(OEIShared.Utils.OEICollectionWithEvents cat, int index, object val)
		{
			NWN2JournalCategory newEnt = val as NWN2JournalCategory;
			if (newEnt == null)
				return;

			OnCategoryHookup(newEnt);
		}

		void OnInJournalCategoriesRemoved(OEIShared.Utils.OEICollectionWithEvents cat, int index, object val)
		{
			NWN2JournalCategory newEnt = val as NWN2JournalCategory;
			if (newEnt == null)
				return;

			OnCategoryUnHookup(newEnt);
		}

		/// <summary>
		/// Each category's entry handlers are removed before the journal's categories are cleared.
		/// </summary>
		void OnInJournalCategoriesClearing(OEIShared.Utils.OEICollectionWithEvents coll)
		{
			// Go through all the categories and unhook their stuff
			foreach (NWN2JournalCategory cat in coll)
			{
				OnCategoryUnHookup(cat);
			}
		}

		/// <summary>
		/// Set only during OnDragDrop, so dropped entries keep the IDs they were copied with
		/// instead of being renumbered.
		/// </summary>
		private bool mbIgnoringIDSet = false;
		void OnInCategoryEntriesInserted(OEIShared.Utils.OEICollectionWithEvents cat, int index, object val)
		{
			if (mbIgnoringIDSet)
				return;

			// Which cat?
			NWN2JournalCategory myCat = null;
			// The event passes only the entry collection, so its owning category is found by
			// comparing references. A collection not in the journal is ignored.
			foreach (NWN2JournalCategory nwnCat in Journal.Categories)
				if (nwnCat.Entries == cat)
				{
					myCat = nwnCat;
					break;
				}
			if (myCat == null)
				return;

			// Only listen to added entries
			NWN2JournalEntry addEnt = val as NWN2JournalEntry;

			// Seek out a new ID for this entry
			uint newID = 1;
			// Each other entry whose ID is at or above the running value raises it to that ID plus
			// 10, so the result ends above every other ID in the category. Example: IDs 5 then 12
			// take the value from 1 to 15, and 12 is below 15, so the entry gets 15. An empty
			// category, or one holding only ID 0, gives 1.
			foreach (NWN2JournalEntry ent in myCat.Entries)
			{
				if (ent != val && ent.ID >= newID)
					newID = ent.ID + 10;
			}
			addEnt.ID = newID;
		}
		void OnInCategoryEntriesRemoved(OEIShared.Utils.OEICollectionWithEvents cat, int index, object val)
		{

		}
		void OnInCategoryEntriesClearing(OEIShared.Utils.OEICollectionWithEvents coll)
		{

		}

		// --- End event proxies from journal ---


		void OnGlobalPreferencesChanged( object sender , System.EventArgs e )
		{
			// The sender is the preferences object that raised the event; its font is applied to
			// the tree.
			NWN2ToolsetJournalPreferences prefs = sender as NWN2ToolsetJournalPreferences;
			this.treeView.Font = prefs.Font;
		}

		/// <summary>
		/// Rebuilds every node from the journal. Used on load and after undo or redo, when the
		/// journal's contents may no longer match the existing nodes. BeginUpdate and EndUpdate
		/// hold repainting until the rebuild ends, even if it throws.
		/// </summary>
		void PopulateTree()
		{
			try
			{
				treeView.BeginUpdate();
				treeView.Nodes.Clear();

				// Go through all categories and add them and all their entries
				foreach (NWN2JournalCategory cat in Journal.Categories)
				{
					PopulateTreeForCategory( cat , null );
				}
			}
			finally
			{
				treeView.EndUpdate();
			}
		}

		void PopulateTreeForCategory( NWN2JournalCategory sentCat , GTLTreeNode parentNode )
		{
			GTLTreeNode catItem = new GTLTreeNode();

			// Add all our subitems now
			//
			OEIShared.Utils.CommonUtils.CreateSubItemsForTreeItem(catItem, treeView);

			// Add the treenode into the ui stuff
			sentCat.TreeNode = catItem;
			// The Tag and TreeNode links are set before PopulateNodeForCategory, which reaches the
			// node through cat.TreeNode.
			catItem.Tag = sentCat;
			treeView.Nodes.Add( catItem );

			// Now populate from the given entry
			PopulateNodeForCategory(sentCat);
			
			// All entries in the category get added
			foreach( NWN2JournalEntry nwnEntry in sentCat.Entries )
			{
					PopulateTreeForEntry( nwnEntry , catItem );
			}
		}

		void PopulateTreeForEntry( NWN2JournalEntry sentEntry , GTLTreeNode parentNode )
		{
			GTLTreeNode entItem = new GTLTreeNode();

			// Add all our subitems now
			//
			OEIShared.Utils.CommonUtils.CreateSubItemsForTreeItem(entItem, treeView);

			// Add the treenode into the ui stuff
			sentEntry.TreeNode = entItem;

			entItem.Tag = sentEntry;
			// The entry node goes under the given category node. Unlike AddEntryUI, this path
			// neither sets ParentCategory nor changes the selection.
			parentNode.Nodes.Add( entItem );

			// Now populate from the given entry
			PopulateNodeForEntry(sentEntry);
			
		}

		void PopulateNodeForCategory(NWN2JournalCategory cat)
		{
			GTLTreeNode catItem = cat.TreeNode;
			// The current language's string is used, with newlines stripped so the name fits on
			// one row.
			catItem.Text = StripCR( cat.Name.GetSafeString( BWLanguages.CurrentLanguage ).Value );

			// Column positions are looked up by name rather than assumed.
			int pColInd = treeView.Columns.GetColumnIndex("Priority");
			int endColInd = treeView.Columns.GetColumnIndex("Endpoint");
			int tagColInd = treeView.Columns.GetColumnIndex("Tag");
			int xpColInd = treeView.Columns.GetColumnIndex("XPReward");

			catItem.SubItems[pColInd].Text = cat.Priority.ToString();
			catItem.SubItems[tagColInd].Text = cat.Tag;
			catItem.SubItems[xpColInd].Text = cat.XP.ToString();

			// Put a check in endpoint if any entries is an endpoint
			catItem.SubItems[endColInd].CheckState = CheckState.Unchecked;
			// Endpoint is cleared first, then checked as soon as one entry is an endpoint; a
			// category with no entries stays unchecked.
			foreach (NWN2JournalEntry ent in cat.Entries)
			{
				if (ent.Endpoint)
				{
					catItem.SubItems[endColInd].CheckState = CheckState.Checked;
					break;
				}
			}
		}

		void PopulateNodeForEntry(NWN2JournalEntry ent)
		{
			try
			{
				// While this flag is set, OnAfterCheck returns at once. Setting the Endpoint check
				// below is then not taken as a user toggle that would flip ent.Endpoint again.
				mbIgnoringEvents = true;

				GTLTreeNode entItem = ent.TreeNode;
				entItem.Text = StripCR( ent.Text.GetSafeString( BWLanguages.CurrentLanguage ).Value );

				int endColInd = treeView.Columns.GetColumnIndex("Endpoint");
				int idColInd = treeView.Columns.GetColumnIndex("ID");

				entItem.SubItems[endColInd].CheckState = ent.Endpoint ? CheckState.Checked : CheckState.Unchecked;
				entItem.SubItems[idColInd].Text = ent.ID.ToString();
			}
			finally
			{
				mbIgnoringEvents = false;
			}
		}

		/// <summary>
		/// Refreshes a node's columns from its object, then all of its descendants recursively.
		/// Nodes whose Tag is neither kind are skipped, but their children are still visited.
		/// </summary>
		void PopulateNodeFromNode(GTLTreeNode node)
		{
			if (node.Tag is NWN2JournalCategory)
				PopulateNodeForCategory(node.Tag as NWN2JournalCategory);
			else if (node.Tag is NWN2JournalEntry)
				PopulateNodeForEntry(node.Tag as NWN2JournalEntry);

			foreach (GTLTreeNode t in node.Nodes)
				PopulateNodeFromNode(t);
		}

		string StripCR(string str)
		{
			// Only whole Environment.NewLine sequences are removed. On Windows that is "\r\n", so
			// a lone "\n" stays.
			return str.Replace(System.Environment.NewLine, "");
		}

		void OnAddCategory()
		{
			// Journal.AddCategory returns the new category, which then gets a node at the end of
			// the root.
			AddCategoryUI(Journal.AddCategory());
		}

		void AddCategoryUI(NWN2JournalCategory newCat)
		{
			AddCategoryUI(newCat, -1);
		}

		/// <summary>
		/// An index of -1 appends; any other value inserts at that root position, which callers
		/// keep equal to the category's index in Journal.Categories. Child nodes are built for
		/// entries already in the category, so pasted categories arrive complete.
		/// </summary>
		void AddCategoryUI(NWN2JournalCategory newCat, int index)
		{
			GTLTreeNode catItem = new GTLTreeNode();

			// Add all our subitems now
			//
			OEIShared.Utils.CommonUtils.CreateSubItemsForTreeItem(catItem, treeView);

			// Memory for the treeview node
			catItem.Tag = newCat;
			newCat.TreeNode = catItem;

			// Insert it into the tree
			try
			{
				treeView.BeginUpdate();

				if (index == -1)
					treeView.Nodes.Add(catItem);
				else
					treeView.Nodes.Insert(index, catItem);

				// AddEntryUI selects each entry node in turn and sets its ParentCategory to
				// newCat. The selection below then moves to the category node, so the category
				// ends up selected.
				foreach (NWN2JournalEntry ent in newCat.Entries)
					AddEntryUI(ent, newCat);


				// Populate the display node from data
				PopulateNodeForCategory(newCat);

				// Make it visible
				catItem.EnsureVisible();
				treeView.FocusedNode = catItem;
				treeView.ClearSelection();
				catItem.Selected = true;

				SetEverythingEnabled();
			}
			finally
			{
				treeView.EndUpdate();
			}
		}

		void OnAddEntry(NWN2JournalCategory cat)
		{
			// AddEntry on the category returns the new entry, whose node is appended after the
			// category's other children.
			NWN2JournalEntry newEnt = cat.AddEntry();
			AddEntryUI(newEnt, cat);
		}

		void AddEntryUI(NWN2JournalEntry newEnt, NWN2JournalCategory cat)
		{
			AddEntryUI(newEnt, cat, -1);
		}

		/// <summary>
		/// cat.TreeNode must already exist, since the entry node is added to its children. The new
		/// node becomes the only selected and focused node, and SetEverythingEnabled then loads it
		/// into the property grid and text box.
		/// </summary>
		void AddEntryUI(NWN2JournalEntry newEnt, NWN2JournalCategory cat, int index)
		{
			// Add it into the UI
			GTLTreeNode entItem = new GTLTreeNode();

			// Add all our subitems now
			//
			OEIShared.Utils.CommonUtils.CreateSubItemsForTreeItem(entItem, treeView);

			// Memory for the treeview node
			entItem.Tag = newEnt;
			newEnt.TreeNode = entItem;

			// Put the entry in the category
			// Do this so we can track the ID and sort.
			newEnt.ParentCategory = cat;

			// Add to the tree view
			if (index == -1)
				cat.TreeNode.Nodes.Add(entItem);
			else
				cat.TreeNode.Nodes.Insert(index, entItem);

			// Populate the display node from data
			PopulateNodeForEntry(newEnt);

			// Make it visible
			entItem.EnsureVisible();
			treeView.FocusedNode = entItem;
			treeView.ClearSelection();
			entItem.Selected = true;

			SetEverythingEnabled();
		}


		void DeleteUIElement(object o)
		{
			try
			{
				treeView.BeginUpdate();

				// Anything that is not a category is treated as an entry.
				if (o is NWN2JournalCategory)
				{
					NWN2JournalCategory cat = o as NWN2JournalCategory;
					Journal.Categories.Remove( cat );
					cat.TreeNode.Remove();
				}
				else
				{
					// An entry without a parent category only has its node removed.
					NWN2JournalEntry ent = o as NWN2JournalEntry;

					// If this entry is its own, then it won't have a category
					if (ent.ParentCategory != null)
						ent.ParentCategory.Entries.Remove(ent);

					ent.TreeNode.Remove();
				}
				SetEverythingEnabled();
			}
			finally
			{
				treeView.EndUpdate();
			}

		}

		bool PromptForDelete()
		{
			// With ConfirmDeletion off, deletion proceeds without asking; with it on, only OK
			// proceeds.
			if (NWN2ToolsetPreferences.Instance.Journal.ConfirmDeletion && MessageBox.Show(OEILocalization.RMManager.GetString( this.GetType() , @"Are you sure you want to remove the selection from the journal?  This action cannot be undone." ), OEILocalization.RMManager.GetString( this.GetType() , @"Warning" ), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				return false;

			return true;
		}

		void OnSelChanged( object sender , GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e )
		{
			SetEverythingEnabled();
		}

		/// <summary>
		/// Puts the selection into the property grid and text box; with nothing selected, both are
		/// cleared and the box is disabled. The grid receives every selected object, but the text
		/// box shows only the first one: the Name of a category or the Text of an entry. Example:
		/// an entry selected before a category shows the entry's text.
		/// </summary>
		void SetEverythingEnabled()
		{
			// If nothing is selected, we can't press anything
			if (treeView.SelectedNodes.Count == 0)
			{
				text.Enabled = false;
				text.LocalizedText = null;
				blueprintPropertyGrid.SelectedObjects = null;
				return;
			}

			// Copy all the selected nodes to the property grid lists
			object[] objs = new object[treeView.SelectedNodes.Count];
			for (int i = 0; i < treeView.SelectedNodes.Count; i++)
				objs[i] = (treeView.SelectedNodes[i] as GTLTreeNode).Tag;

			blueprintPropertyGrid.SelectedObjects = objs;

			text.Enabled = true;

			// Put the text into our text box
			NWN2JournalCategory cat = objs[0] as NWN2JournalCategory;
			NWN2JournalEntry ent = objs[0] as NWN2JournalEntry;
			if (cat != null)
				text.LocalizedText = cat.Name;
			else
				text.LocalizedText = ent.Text;
		}


		void OnExpandAll(object sender, System.EventArgs e)
		{
			treeView.ExpandAll();
		}

		void OnCollapseAll(object sender, System.EventArgs e)
		{
			treeView.CollapseAll();
		}

		void OnExpandSelected(object sender, System.EventArgs e)
		{
			foreach (GTLTreeNode ti in treeView.SelectedNodes)
			{
				ti.ExpandAll();
			}
		}

		void OnCollapseSelected(object sender, System.EventArgs e)
		{
			foreach (GTLTreeNode ti in treeView.SelectedNodes)
			{
				ti.CollapseAll();
			}
		}

		void UIAddEntries(object sender, System.EventArgs e)
		{
			NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );

			// Find out if a category is selected
			bool foundCat = false;
			// Each selected category receives one new entry.
			foreach (GTLTreeNode ti in treeView.SelectedNodes)
			{
				if (ti.Tag is NWN2JournalCategory)
				{
					OnAddEntry( ti.Tag as NWN2JournalCategory );
					foundCat = true;
				}
			}
			// If no category is selected, add the entry to the parent of whatever is currently selected
			if (!foundCat)
			{
				// Used only when no category is selected. Each selected entry adds one new entry
				// to its parent, so two selected entries in one category add two.
				foreach (GTLTreeNode ti in treeView.SelectedNodes)
				{
					if (ti.Parent != null && ti.Parent.Tag is NWN2JournalCategory)
					{
						OnAddEntry( ti.Parent.Tag as NWN2JournalCategory );
					}
				}
			}

			// Recorded even when nothing was added, for example with an empty selection.
			journalAction.RecordModifiedState();
			journalAction.OnRedo += new EventHandler( OnMyRedo );
			journalAction.OnUndo += new EventHandler( OnMyUndo );
			ActionManager.Manager.AddAction( journalAction );
		}

		void OnAddCategory(object sender, System.EventArgs e)
		{
			NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );

			// Add a root level
			OnAddCategory();

			journalAction.RecordModifiedState();
			journalAction.OnRedo += new EventHandler( OnMyRedo );
			journalAction.OnUndo += new EventHandler( OnMyUndo );
			ActionManager.Manager.AddAction( journalAction );

		}

		void OnDeleteSelected(object sender, System.EventArgs e)
		{
			// Nothing happens, and no action is recorded, with an empty selection or when the
			// prompt is declined.
			if (treeView.SelectedNodes.Count == 0 || !PromptForDelete())
				return;

			NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );

			// Tags are collected first because DeleteUIElement removes nodes, which changes
			// SelectedNodes.
			System.Collections.ArrayList objs = new System.Collections.ArrayList();
			foreach (GTLTreeNode ti in treeView.SelectedNodes)
			{
				if (ti.Tag != null)
					objs.Add(ti.Tag);
			}

			// Remove each selected category or entry
			foreach (object tagO in objs)
			{
				DeleteUIElement(tagO);
			}

			journalAction.RecordModifiedState();
			journalAction.OnRedo += new EventHandler( OnMyRedo );
			journalAction.OnUndo += new EventHandler( OnMyUndo );
			ActionManager.Manager.AddAction( journalAction );
		}

		void OnOnlySelEntryPropertyChanged(object sender, System.EventArgs e)
		{
		}

		void OnOnlySelCategoryPropertyChanged(object sender, System.EventArgs e)
		{
		}

		private void OnPropertyChanged(object sender, NWN2Toolset.NWN2.Views.NWN2PropertyValueChangedEventArgs e)
		{
			// The sender is the property grid, and each selected object's node is refreshed from
			// the model.
			NWN2PropertyGrid grid = sender as NWN2PropertyGrid;
			// Update all entries that changed
			foreach (object o in grid.SelectedObjects)
			{
				if (o is NWN2JournalCategory)
					PopulateNodeForCategory( o as NWN2JournalCategory );
				else
				{
					PopulateNodeForEntry( o as NWN2JournalEntry );
					// The parent category is refreshed too, since its Endpoint check depends on
					// its entries.
					PopulateNodeForCategory( (o as NWN2JournalEntry).ParentCategory );
				}
			}
		}

		// For the text box changing
		private void OnTextEntryChanged(object sender, System.EventArgs e)
		{
			// Update all entries
			foreach (object o in blueprintPropertyGrid.SelectedObjects)
			{
				NWN2JournalCategory cat = o as NWN2JournalCategory;
				NWN2JournalEntry ent = o as NWN2JournalEntry;
				// Every selected object's node is refreshed, although the text box shows only the
				// first one's string.
				if (cat != null)
					PopulateNodeForCategory( cat );
				else
					PopulateNodeForEntry( ent );
			}
		}

		private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Go ahead and delete
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				System.Collections.ArrayList objs = new System.Collections.ArrayList();
				foreach (GTLTreeNode t in treeView.SelectedNodes)
				{
					if (t.Tag != null)
						objs.Add(t.Tag);
				}

				// The prompt appears only when some selected node has a Tag; the deletion and its
				// action then follow the same steps as OnDeleteSelected.
				if (objs.Count > 0 && PromptForDelete())
				{
					NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );

					// Remove each selected category or entry
					foreach (object tagO in objs)
						DeleteUIElement(tagO);

					journalAction.RecordModifiedState();
					journalAction.OnRedo += new EventHandler( OnMyRedo );
					journalAction.OnUndo += new EventHandler( OnMyUndo );
					ActionManager.Manager.AddAction( journalAction );
				}

			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Return)
				text.Focus();

		}

		private void OnRefreshNodes(object sender, System.EventArgs e)
		{
			foreach (GTLTreeNode t in treeView.Nodes)
				PopulateNodeFromNode(t);
		}

		private void OnTextBoxDoubleClick(object sender, System.EventArgs e)
		{
			text.Focus();
		}

		/// <summary>
		/// Dragging needs the same conditions as cutting. GetDataSelected may ask about a mixed
		/// selection, and answering No cancels the drag.
		/// </summary>
		private void OnNodeDrag(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
		{
			// We have to have the ability to cut to move
			if (!CanCut)
				return;

			// Get the selected
			OEICollectionWithEvents coll = null; string format = null;
			if (!GetDataSelected(out coll, out format))
				return;

			// DoDragDrop returns only after the drop or a cancel. When it returns Move, OnDragDrop
			// has already inserted the copies, and the originals are deleted here.
			DragDropEffects dde = treeView.DoDragDrop(coll, DragDropEffects.Copy | DragDropEffects.Move);
			if (dde == DragDropEffects.Move)
			{
				// Delete the items
				foreach (object o in coll)
					DeleteUIElement(o);
			}
		}

		/// <summary>
		/// Set by PopulateNodeForEntry and read by OnAfterCheck.
		/// </summary>
		bool mbIgnoringEvents = false;
		private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
		}
		
		// Actually do the drag and drop
		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// Cleared in the finally block, so entry IDs are assigned normally again after the
				// drop, even on an early return or an exception.
				mbIgnoringIDSet = true;

				// The ID warning appears only when neither Ctrl nor Shift is held. Answering No
				// sets the effect to None, so the dragging side deletes no originals.
				if ((ModifierKeys & Keys.Control) == 0 && (ModifierKeys & Keys.Shift) == 0 && (MessageBox.Show(OEILocalization.RMManager.GetString( this.GetType() , @"If you are copying entries to two different categories, the IDs of these entries will be identical and may cause a conflict with the game.  If you are not pasting into different categories, you will not have a problem.  Do you wish to proceed with the paste?" ), OEILocalization.RMManager.GetString( this.GetType() , @"Continue with paste" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No))
				{
					e.Effect = DragDropEffects.None;
					return;
				}

				// Paste the data
				Point p = new Point(e.X, e.Y);
				// e.X and e.Y are screen coordinates. The node under the converted point is the
				// drop target, or null over empty space.
				p = treeView.PointToClient(p);
				GTLTreeNode t = treeView.GetNodeAt(p.X, p.Y);
				if (e.Data.GetDataPresent(NWN2JournalCategoryCollection.ClipboardFormat.Name))
				{
					// First, get the categories pasted
					NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );
					NWN2JournalCategoryCollection cats = CommonUtils.SerializationClone( e.Data.GetData( NWN2JournalCategoryCollection.ClipboardFormat.Name ) ) as NWN2JournalCategoryCollection;

					// Find the entry in the list that it will go after
					if (t != null)
					{
						// Insert the pasted list after the selected item
						int rootInsIndex = 0;
						// Categories go after the target category, or after the target entry's
						// parent. Example: a target at index 1 with dropped categories A and B
						// puts A at 2 and B at 3.
						if (t.Tag is NWN2JournalEntry)
							rootInsIndex = Journal.Categories.IndexOf((t.Tag as NWN2JournalEntry).ParentCategory) + 1;
						else
							rootInsIndex = Journal.Categories.IndexOf(t.Tag as NWN2JournalCategory) + 1;

						// Go through each category
						foreach (NWN2JournalCategory cat in cats)
						{
							Journal.Categories.Insert( rootInsIndex , cat );

							// The post-increment puts the next category after this one, with the
							// root node matching the model index. AddCategoryUI sets each entry's
							// ParentCategory through AddEntryUI.
							AddCategoryUI( cat , rootInsIndex++ );
						}

					}
					else
					{
						// Insert the pasted list at the top
						int insIndex = 0;

						// Go through each category
						foreach (NWN2JournalCategory cat in cats)
						{
							// Dropped on empty space, categories go to the top in their dragged
							// order, starting at index 0.
							Journal.Categories.Insert(insIndex , cat);

							// Set the category for each entry so they can see their parent
							foreach (NWN2JournalEntry ent in cat.Entries)
								ent.ParentCategory = cat;

							// Add the pasted category with all of its entries
							AddCategoryUI(cat , insIndex);
							insIndex++;
						}
					}

					journalAction.RecordModifiedState();
					journalAction.OnRedo += new EventHandler( OnMyRedo );
					journalAction.OnUndo += new EventHandler( OnMyUndo );
					ActionManager.Manager.AddAction( journalAction );
				}

				else if (e.Data.GetDataPresent(NWN2JournalEntryCollection.ClipboardFormat.Name))
				{
					NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );
					NWN2JournalEntryCollection entries = CommonUtils.SerializationClone( e.Data.GetData( NWN2JournalEntryCollection.ClipboardFormat.Name ) ) as NWN2JournalEntryCollection;

					// Entries dropped on empty space are not inserted, though an action is still
					// recorded below.
					if (t != null)
					{
						// Insert the pasted list after the selected item
						int index = 0;
						NWN2JournalCategory parentCat = null;
						if (t.Tag is NWN2JournalEntry)
						{
							NWN2JournalEntry selEnt = t.Tag as NWN2JournalEntry;
							parentCat = selEnt.ParentCategory;
							// A target entry at index 3 puts the dropped entries at 4, 5 and
							// onward; a target category puts them at its top, from index 0.
							index = parentCat.Entries.IndexOf(selEnt) + 1;
						}
						else
						{
							parentCat = t.Tag as NWN2JournalCategory;
						}

						foreach (NWN2JournalEntry ent in entries)
						{
							// Because mbIgnoringIDSet is set, the Inserted handler leaves the
							// dropped entries' IDs unchanged.
							parentCat.Entries.Insert(index , ent);

							// Add after the selected entry
							AddEntryUI(ent , parentCat , index++);
						}

					}

					journalAction.RecordModifiedState();
					journalAction.OnRedo += new EventHandler( OnMyRedo );
					journalAction.OnUndo += new EventHandler( OnMyUndo );
					ActionManager.Manager.AddAction( journalAction );
				}
			}
			finally
			{
				mbIgnoringIDSet = false;
			}
		}

		// Use the default cursors while dragging
		private void OnGiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			e.UseDefaultCursors = true;
		}

		// Part of drag and drop process, checks to see if the user hits escape or drops
		private void OnQueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			// User pressed escape
			if (e.EscapePressed)
			{
				e.Action = DragAction.Cancel;
			}
			else if ((e.KeyState & 1) == 0)		// Left mouse button not down
			{
				// Bit 1 of KeyState is the left mouse button, so releasing it drops.
				e.Action = DragAction.Drop;
			}
			else
			{
				e.Action = DragAction.Continue;
			}
		}
		
		// Check if the drop target is valid
		private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The effect starts as None and stays so over empty space or for data in neither
			// journal format.
			e.Effect = DragDropEffects.None;
			Point p = new Point(e.X, e.Y);
			p = treeView.PointToClient(p);

			GTLCoords coords = treeView.InterpretCoords(p.X, p.Y);
			if (coords.Node == null)
				return;

			if (e.Data.GetDataPresent(NWN2JournalCategoryCollection.ClipboardFormat.Name) || e.Data.GetDataPresent(NWN2JournalEntryCollection.ClipboardFormat.Name))
			{
				// KeyState bit 8 is Ctrl. With Ctrl held and Copy allowed, the drop is a copy;
				// otherwise it is a move when allowed, which makes OnNodeDrag delete the
				// originals.
				if (((e.KeyState & 8) != 0) && ((e.AllowedEffect & DragDropEffects.Copy) != 0))
				{
					e.Effect = DragDropEffects.Copy;
					return;
				}

				if ((e.AllowedEffect & DragDropEffects.Move) != 0)
					e.Effect = DragDropEffects.Move;

			}

		}

		private void OnContextEnter(object sender, System.EventArgs e)
		{
			mnuCut.Enabled = CanCut;
			mnuCopy.Enabled = CanCopy;
			mnuPaste.Enabled = CanPaste;
			// Add Entry is enabled only when a category is in the selection, even though
			// UIAddEntries can also add to an entry's parent.
			mnuAddEntry.Enabled = false;

			foreach (GTLTreeNode t in treeView.SelectedNodes)
			{
				// Entries can only be added when a category is selected
				if (t.Tag is NWN2JournalCategory)
				{
					mnuAddEntry.Enabled = true;
					break;
				}
				
			}
			// Delete is enabled for any non-empty selection.
			mnuDeleteSelected.Enabled = treeView.SelectedNodes.Count > 0;
		}

		private void OnCut(object sender, System.EventArgs e)
		{
			Cut();
		}

		private void OnCopy(object sender, System.EventArgs e)
		{
			Copy();
		}
		private void OnPaste(object sender, System.EventArgs e)
		{
			Paste();
		}

		private void OnMenuUIAddEntriesClicked(object sender, System.EventArgs e)
		{
			UIAddEntries(sender, e);
		}

		private void OnMenuAddCategoryClicked(object sender, System.EventArgs e)
		{
			OnAddCategory(sender, e);
		}

		private void OnMenuDeleteSelectedClicked(object sender, System.EventArgs e)
		{
			OnDeleteSelected(sender, e);
		}
		private void OnMyUndo(object sender, System.EventArgs e)
		{
			// Undo and redo rebuild the whole tree from the journal rather than patching
			// individual nodes.
			PopulateTree();
		}

		private void OnMyRedo(object sender, System.EventArgs e)
		{
			PopulateTree();
		}

		private Crownwood.DotNetMagic.Controls.TabPage dataPage;
		private OEIShared.Utils.OEIExoLocStringEditControl text;
		public Crownwood.DotNetMagic.Controls.TabPage TabPage;
		private System.ComponentModel.IContainer components;
		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList treeView;
		private NWN2Toolset.NWN2.Data.Journal.NWN2Journal mcJournal;
		// Set when the last SaveContents failed with an error.
		private bool mbSaveFailed;
		private Crownwood.DotNetMagic.Controls.TabControl tabControl;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private NWN2Toolset.NWN2.Views.NWN2PropertyGrid blueprintPropertyGrid;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem mnuCut;
		private System.Windows.Forms.MenuItem mnuCopy;
		private System.Windows.Forms.MenuItem mnuPaste;
		private System.Windows.Forms.MenuItem mnuSeparator;
		private System.Windows.Forms.MenuItem mnuAddEntry;
		private System.Windows.Forms.MenuItem mnuAddCategory;
		private System.Windows.Forms.MenuItem mnuDeleteSelected;
		private TD.SandBar.ToolBar txToolBar;
		private TD.SandBar.ButtonItem txExpandAll;
		private TD.SandBar.ButtonItem txCollapseAll;
		private TD.SandBar.ButtonItem txExpandSelected;
		private TD.SandBar.ButtonItem txCollapseSelected;
		private TD.SandBar.ButtonItem txAddEntry;
		private TD.SandBar.ButtonItem txAddCategory;
		private TD.SandBar.ButtonItem txDeleteSelected;
		/// <summary>
		/// Set while OnAfterCheck runs, so check changes made during its own refresh are ignored.
		/// </summary>
		private bool mbModifyingCheck = false;

		private void OnAfterCheck(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
		{
			if (mbModifyingCheck || mbIgnoringEvents)
				return;

			try
			{
				mbModifyingCheck = true;

				// Only the Endpoint column is handled; other checkbox columns are ignored.
				if (e.Column == treeView.Columns.GetColumnIndex("Endpoint"))
				{
					// Check if we are a category (if we are, undo)
					if (e.TreeNode.Tag is NWN2JournalCategory)
					{
						// A category's Endpoint box is derived from its entries in
						// PopulateNodeForCategory, so a user change to it is cancelled.
						e.Cancel = true;
					}

					if (e.TreeNode.Tag is NWN2JournalEntry)
					{
						// Undo action
						NWN2JournalRecordStateAction journalAction = new NWN2JournalRecordStateAction( Journal );

						NWN2JournalEntry ent = e.TreeNode.Tag as NWN2JournalEntry;
						// The model value is flipped rather than read from the box, then the entry
						// and category rows are redrawn from it.
						ent.Endpoint = !ent.Endpoint;
						PopulateNodeForEntry(ent);
						PopulateNodeForCategory(ent.ParentCategory);
						// Reassigning the same selection makes the grid show the new Endpoint
						// value.
						blueprintPropertyGrid.SelectedObjects = blueprintPropertyGrid.SelectedObjects;

						journalAction.RecordModifiedState();
						journalAction.OnRedo += new EventHandler( OnMyRedo );
						journalAction.OnUndo += new EventHandler( OnMyUndo );
						ActionManager.Manager.AddAction( journalAction );
					}
				}
			}
			finally
			{
				mbModifyingCheck = false;
			}
		}
	}
}

/*
 * Shows item properties from the "itemprops" 2DA table as a tree, with subtype table rows as child
 * nodes, and lets selected properties be copied or dragged out. Initialize rebuilds the tree on
 * Load outside design mode, and again when restriction settings change after load. When
 * restriction is on, it keeps only properties allowed for BaseItemType's row. Each node's Tag
 * holds an NWN2ItemPropertyInfo from CreateProperty, and clipboard, drag and SelectedProperties
 * all collect these tags from the selected nodes. Selection and double-click events are re-raised
 * with this control as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLCommon;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ItemPropertyPalette : System.Windows.Forms.UserControl, IClipboardSupport
	{
		private GlacialTreeList propertyTree;
		private TextBox filterTextBox; 
		private Label filterLabel;
		private System.ComponentModel.IContainer components;
		private EventHandler selectionChanged;
		private EventHandler treeDoubleClick;
		/// <summary>
		/// Set on Load, even in design mode; before that, the property setters only store values,
		/// so the tree is built once on Load.
		/// </summary>
		private bool initialized = false;
		private bool restrict = false;
		private TwoDAReference baseItemType = new TwoDAReference("baseitems", "Name", false);

		public NWN2ItemPropertyPalette()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ItemPropertyPalette));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn5 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.propertyTree = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.filterTextBox = new System.Windows.Forms.TextBox();
			this.filterLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// propertyTree
			// 
			resources.ApplyResources(this.propertyTree, "propertyTree");
			gtlColumn5.ImageIndex = -1;
			gtlColumn5.Name = "Name";
			gtlColumn5.SortDirection = GSortDirectionTypes.None;
			gtlColumn5.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.MergeSort;
			resources.ApplyResources(gtlColumn5, "gtlColumn5");
			gtlColumn5.Width = 243;
			this.propertyTree.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
																											 gtlColumn5});
			this.propertyTree.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.propertyTree.Name = "propertyTree";
			this.propertyTree.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.propertyTree.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.propertyTree.SnapLastColumn = true;
			this.propertyTree.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.propertyTree.NodeDrag += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.propertyTree_NodeDrag);
			this.propertyTree.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.propertyTree_SelectionChanged);
			this.propertyTree.DoubleClick += new System.EventHandler(this.propertyTree_DoubleClick);
			// 
			// filterTextBox
			// 
			resources.ApplyResources(this.filterTextBox, "filterTextBox");
			this.filterTextBox.Name = "filterTextBox";
			this.filterTextBox.Leave += new System.EventHandler(this.filterTextBox_Leave);
			// 
			// filterLabel
			// 
			resources.ApplyResources(this.filterLabel, "filterLabel");
			this.filterLabel.Name = "filterLabel";
			// 
			// NWN2ItemPropertyPalette
			// 
			this.Controls.Add(this.filterLabel);
			this.Controls.Add(this.filterTextBox);
			this.Controls.Add(this.propertyTree);
			this.Name = "NWN2ItemPropertyPalette";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.NWN2ItemPropertyPalette_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region IClipboardSupport impl

		/// <summary>
		/// Returns true even for an empty selection, in which case the collection is simply empty.
		/// </summary>
		bool GetClipboardData( out OEICollectionWithEvents collection, out string format )
		{
			NWN2ItemPropertyCollection properties = new NWN2ItemPropertyCollection();
			format = NWN2ItemPropertyCollection.ClipboardFormat.Name;
			foreach(GTLTreeNode node in propertyTree.SelectedNodes)
			{
				properties.Add(node.Tag as NWN2ItemPropertyInfo);
			}
			collection = properties;
			return true;
		}

		public bool CanCopy
		{
			get { return (propertyTree.SelectedNodes.Count > 0); }
		}

		/// <summary>
		/// Clipboard.SetDataObject with copy true keeps the data available after this application
		/// exits.
		/// </summary>
		public void Copy()
		{
			// create the DataObject
			DataObject dataObject = new DataObject();

			// get the selected properties out of the palette
			OEICollectionWithEvents collection = null;
			string format = String.Empty;
			if(!GetClipboardData(out collection, out format))
				return;

			// put the format and data into the DataObject
			dataObject.SetData(format, true, collection);

			// put the DataObject on the windows clipboard
			Clipboard.SetDataObject(dataObject, true);
		}

		/// <summary>
		/// Cut and paste are not supported; both report false and do nothing.
		/// </summary>
		public bool CanCut
		{
			get{ return false; }
		}

		public void Cut()
		{
		}

		public bool CanPaste
		{
			get{ return false; }
		}

		public void Paste()
		{
		}

		#endregion 

		#region Event handlers

		private void NWN2ItemPropertyPalette_Load(object sender, System.EventArgs e)
		{
			initialized = true;
			if (CommonUtils.DesignMode)
				return;

			Initialize();
		}

		private void Initialize()
		{
			try
			{
				// EndUpdate runs in finally, so redrawing resumes even if a table lookup throws.
				propertyTree.BeginUpdate();

				propertyTree.Nodes.Clear();
				TwoDAFile fileProperties = TwoDAManager.Instance.Get("itemprops");

				// Row i is added when restriction is off, when there is no base item reference, or
				// when that base item's row allows it; sorting happens once, after every node is
				// added.
				for (int i = 0; i < fileProperties.RowCount; i++)
				{
					if ((!RestrictPropertiesByBaseItemType) || 
						(BaseItemType == null) ||
						NWN2TemplateUtils.IsItemPropertyAllowed(i, BaseItemType.Row))
					{
						AddProperty(i);
					}
				}
				propertyTree.CollapseAll();
				propertyTree.Columns[0].Sort(propertyTree.Nodes);
			}
			finally
			{
				propertyTree.EndUpdate();
			}
		}
		
		/// <summary>
		/// Returns null without adding a node for a row with an empty Name. Otherwise it adds one
		/// child for each subtype row with a nonempty Name whose GenericIgnore is zero or
		/// unparsable. For example, "1" skips the row, while an empty value fails to parse, leaves
		/// 0 and keeps it.
		/// </summary>
		GlacialComponents.Controls.GlacialTreeList.GTLTreeNode AddProperty(int idx)
		{
			GTLTreeNode newNode = null;

			TwoDAFile fileProperties = TwoDAManager.Instance.Get("itemprops");
			TwoDAColumn colName = fileProperties["Name"];
			string subRadix = fileProperties["SubTypeResRef"][idx];
			if (colName[idx] == String.Empty)
			{
				return null;
			}

			newNode = new GTLTreeNode();
			propertyTree.Nodes.Add(newNode);
			CommonUtils.CreateSubItemsForTreeItem(newNode, propertyTree);

			// A failure to set the text is swallowed, leaving the node without a name.
			try
			{
				newNode.SubItems["Name"].Text = colName[idx];
			}
			catch(Exception)
			{
			}
			// The parent carries subtype index 0.
			newNode.Tag = CreateProperty(idx, 0);
			if (subRadix != String.Empty)
			{
				TwoDAFile fileSubProperties = TwoDAManager.Instance.Get(subRadix);
				TwoDAColumn colSubName = fileSubProperties["Name"];
				TwoDAColumn colGenIgnore = fileSubProperties["GenericIgnore"];
				int i = 0;
				for (i = 0; i < fileSubProperties.RowCount; i++)
				{
					if (colSubName[i] != String.Empty)
					{
						int nGenIgnore = 0;
						if (colGenIgnore != null)
						{
							nGenIgnore = 0;
							int.TryParse(colGenIgnore[i], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nGenIgnore);
							if (nGenIgnore != 0)
							{
								continue;
							}
						}

						GTLTreeNode childNode = new GTLTreeNode();
						newNode.Nodes.Add(childNode);
						childNode.Tag = CreateProperty(idx, i);
						CommonUtils.CreateSubItemsForTreeItem(childNode, propertyTree);
						if (colSubName[i] != String.Empty)
						{
							try
							{
								childNode.SubItems["Name"].Text = colSubName[i];
							}
							catch(Exception)
							{
							}
						}
					}
				}
			}
			return newNode;
		}


		/// <summary>
		/// Subtype.Row is set only when the property has a subtype table; e.g. (5, 3) with one
		/// gives PropertyName.Row 5 and Subtype.Row 3.
		/// </summary>
		NWN2ItemPropertyInfo CreateProperty(int idx, int subIdx)
		{
			TwoDAFile fileProperties = TwoDAManager.Instance.Get("itemprops");
			TwoDAColumn colSubTypes = fileProperties["SubTypeResRef"];
			NWN2ItemPropertyInfo property = new NWN2ItemPropertyInfo();
			property.PropertyName.Row = idx;
			if (colSubTypes[idx] != String.Empty)
			{
				property.Subtype.Row = subIdx;
			}
			return property;
		}

		/// <summary>
		/// Drags the collection object itself with the Copy effect, instead of a DataObject under
		/// the clipboard format.
		/// </summary>
		private void propertyTree_NodeDrag(object sender, GTLEventArgs e)
		{
			if (!CanCopy)
			{
				return;
			}

			OEICollectionWithEvents propertyCollection = null;
			string strFormat = null;
			GetClipboardData(out propertyCollection, out strFormat);
			propertyTree.DoDragDrop(propertyCollection, DragDropEffects.Copy);
		}

		private void propertyTree_SelectionChanged(object sender, GTSelectionChangedEventArgs e)
		{
			if (selectionChanged != null)
			{
				selectionChanged(this, e);
			}
		}

		private void propertyTree_DoubleClick(object sender, EventArgs e)
		{
			if (treeDoubleClick != null)
				treeDoubleClick(this, e);
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// Rebuilds right away once loaded.
		/// </summary>
		public bool RestrictPropertiesByBaseItemType
		{
			get { return restrict; }
			set 
			{ 
				restrict = value; 
				if (initialized)
					Initialize();
			}
		}

		public TwoDAReference BaseItemType
		{
			get { return baseItemType; }
			set 
			{ 
				// A rebuild is needed only when restriction is on, because otherwise the list does
				// not depend on the base item.
				baseItemType = value; 
				if ((initialized) && (RestrictPropertiesByBaseItemType))
					Initialize();
			}
		}

		public NWN2ItemPropertyCollection SelectedProperties
		{
			get
			{
				NWN2ItemPropertyCollection selected = new NWN2ItemPropertyCollection();
				foreach(GTLTreeNode node in propertyTree.SelectedNodes)
				{
					selected.Add(node.Tag as NWN2ItemPropertyInfo);
				}
				return selected;
			}
		}

		public event System.EventHandler SelectionChanged
		{
			add
			{
				selectionChanged += value;
			}
			remove
			{
				selectionChanged -= value;
			}
		}

		public event System.EventHandler TreeDoubleClick
		{
			add
			{
				treeDoubleClick += value;
			}
			remove
			{
				treeDoubleClick -= value;
			}
		}

		#endregion

		#region Filter hookups
		
		private void filterTextBox_Leave(object sender, System.EventArgs e)
		{
			// The filter runs on column 0 only when the box loses focus, not while typing.
			propertyTree.ApplyFilter(filterTextBox.Text, 0);
		}
	
		#endregion
	}
}

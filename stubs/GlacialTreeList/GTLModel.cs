// GlacialComponents.Controls: working replacement of the GlacialTreeList library; nodes, sub-items, columns and event arguments of the tree list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GlacialComponents.Controls.GTLCommon;

namespace GlacialComponents.Controls.GTLCommon
{
	public enum SortTypes { None, InsertionSort, MergeSort, QuickSort }

	public enum GSortDirectionTypes { None, Ascending, Descending, SortNone = None }

	public enum ItemComparerTypes { String, Int }

	public enum GEmbeddedControlTypes { None, Label, Button, TextBox, NumericUpDown, UpDown, Control }

	public enum GEmbeddedDisplayConditions { Always, OnClick, OnSelectedSubItem, Selected }
}

namespace GlacialComponents.Controls.GlacialTreeList
{
	public enum NodeSearchType { Column, FullText }

	public delegate void GTLEventHandler(object source, GTLEventArgs e);
	public delegate void GTSelectionChangedEventHandler(object source, GTSelectionChangedEventArgs e);
	public delegate void GTLEmbeddedControlEventHandler(object source, GTLEmbeddedControlEventArgs e);

	public class GTLEventArgs : EventArgs
	{
		private GTLTreeNode m_cTreeNode;
		private int m_iColumn;
		public bool Cancel;

		public GTLEventArgs(GTLTreeNode cTreeNode, int iColumn)
		{
			m_cTreeNode = cTreeNode;
			m_iColumn = iColumn;
		}

		public GTLTreeNode TreeNode { get { return m_cTreeNode; } }
		public int Column { get { return m_iColumn; } }
	}

	public class GTSelectionChangedEventArgs : EventArgs
	{
		private GTLTreeNode m_cTreeNode;
		private bool m_bOldState;
		private bool m_bNewState;

		public GTSelectionChangedEventArgs(GTLTreeNode cTreeNode, bool bOldState, bool bNewState)
		{
			m_cTreeNode = cTreeNode;
			m_bOldState = bOldState;
			m_bNewState = bNewState;
		}

		public GTLTreeNode TreeNode { get { return m_cTreeNode; } }
		public bool OldState { get { return m_bOldState; } }
		public bool NewState { get { return m_bNewState; } }
	}

	public class GTLEmbeddedControlEventArgs : EventArgs
	{
		private GTLTreeNode m_cTreeNode;
		private int m_iColumn;
		private Control m_cControl;
		public string Text;
		public bool TransferHandled;

		public GTLEmbeddedControlEventArgs(GTLTreeNode cTreeNode, int iColumn, Control cControl, string sText)
		{
			m_cTreeNode = cTreeNode;
			m_iColumn = iColumn;
			m_cControl = cControl;
			Text = sText;
		}

		public GTLTreeNode TreeNode { get { return m_cTreeNode; } }
		public int Column { get { return m_iColumn; } }
		public Control Control { get { return m_cControl; } }
	}

	/// <summary>What lies under a point of the tree list: the node (null if none) and the column (-1 if none).</summary>
	public class GTLCoords
	{
		public GTLTreeNode Node;
		public int Column = -1;
	}

	public class GTLSubItem
	{
		private string m_sText = "";
		private CheckState m_eCheckState = CheckState.Unchecked;
		internal GTLTreeNode m_cNode;
		internal Control m_cControl;
		public object Tag;
		public Image Image;
		public HorizontalAlignment ImageAlignment = HorizontalAlignment.Left;
		public Font Font;

		public GTLSubItem()
		{
		}

		public GTLSubItem(string sText)
		{
			m_sText = sText != null ? sText : "";
		}

		public string Text
		{
			get { return m_sText; }
			set
			{
				m_sText = value != null ? value : "";
				// an embedded label shows the sub-item's text
				if (m_cControl is Label)
					m_cControl.Text = m_sText;
				Changed();
			}
		}

		/// <summary>Check box state; a change raises the tree's AfterCheck, whether made by a click or by code.</summary>
		public CheckState CheckState
		{
			get { return m_eCheckState; }
			set
			{
				bool bChanged = m_eCheckState != value;
				m_eCheckState = value;
				Changed();
				GlacialTreeList cTree = m_cNode != null ? m_cNode.GlacialTreeList : null;
				if (bChanged && cTree != null)
					cTree.OnAfterCheck(new GTLEventArgs(m_cNode, m_cNode.SubItems.IndexOf(this)));
			}
		}

		public bool Checked
		{
			get { return m_eCheckState == CheckState.Checked; }
			set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
		}

		/// <summary>The embedded control now shown for this sub-item, or null.</summary>
		public Control Control
		{
			get { return m_cControl; }
		}

		/// <summary>Width this sub-item needs to show its text (and image).</summary>
		public int LastMaxWidth
		{
			get
			{
				Font cFont = Font;
				GlacialTreeList cTree = m_cNode != null ? m_cNode.GlacialTreeList : null;
				if (cFont == null)
					cFont = m_cNode != null && m_cNode.Font != null ? m_cNode.Font : (cTree != null ? cTree.Font : Control.DefaultFont);
				int iWidth = TextRenderer.MeasureText(m_sText, cFont).Width + 8 + (Image != null ? Image.Width : 0);
				if (cTree != null && m_cNode.SubItems.IndexOf(this) == 0)
					iWidth += cTree.TextIndent(m_cNode);
				return iWidth;
			}
		}

		private void Changed()
		{
			if (m_cNode != null)
				m_cNode.Changed(false);
		}
	}

	public class GTLSubItemCollection : IEnumerable
	{
		private List<GTLSubItem> m_cItems = new List<GTLSubItem>();
		private GTLTreeNode m_cNode;

		internal GTLSubItemCollection(GTLTreeNode cNode)
		{
			m_cNode = cNode;
		}

		public int Count { get { return m_cItems.Count; } }

		/// <summary>The sub-item of a column position, or null when the node has none there.</summary>
		public GTLSubItem this[int iIndex]
		{
			get { return iIndex >= 0 && iIndex < m_cItems.Count ? m_cItems[iIndex] : null; }
		}

		/// <summary>The sub-item of the column with this name, or null.</summary>
		public GTLSubItem this[string sColumnName]
		{
			get
			{
				GlacialTreeList cTree = m_cNode.GlacialTreeList;
				return cTree != null ? this[cTree.Columns.GetColumnIndex(sColumnName)] : null;
			}
		}

		public int IndexOf(GTLSubItem cItem)
		{
			return m_cItems.IndexOf(cItem);
		}

		public GTLSubItem Add(GTLSubItem cItem)
		{
			Insert(m_cItems.Count, cItem);
			return cItem;
		}

		public GTLSubItem Add(string sText)
		{
			return Add(new GTLSubItem(sText));
		}

		/// <summary>Puts a sub-item at a column position, first filling any gap before it with empty sub-items.</summary>
		public void Insert(int iIndex, GTLSubItem cItem)
		{
			while (m_cItems.Count < iIndex)
				Add("");
			cItem.m_cNode = m_cNode;
			m_cItems.Insert(iIndex, cItem);
			m_cNode.Changed(false);
		}

		public void Insert(int iIndex, string sText)
		{
			Insert(iIndex, new GTLSubItem(sText));
		}

		public IEnumerator GetEnumerator()
		{
			return m_cItems.GetEnumerator();
		}
	}

	public class GTLTreeNode
	{
		private GTLSubItemCollection m_cSubItems;
		private GTLTreeNodeCollection m_cNodes;
		internal GTLTreeNodeCollection m_cCollection;
		internal bool m_bSelected;
		internal bool m_bExpanded = true;
		internal bool m_bFilteredOut;
		public object Tag;
		public Color ForeColor = Color.Empty;
		public Color BackColor = Color.Empty;
		public Font Font;

		public GTLTreeNode()
		{
			m_cSubItems = new GTLSubItemCollection(this);
			m_cNodes = new GTLTreeNodeCollection(this);
		}

		public GTLTreeNode(string sText) : this()
		{
			Text = sText;
		}

		/// <summary>Makes a node with one empty sub-item per column.</summary>
		public GTLTreeNode(GTLColumnCollection cColumns) : this()
		{
			for (int i = 0; i < cColumns.Count; i++)
				m_cSubItems.Add("");
		}

		/// <summary>Text of the first column.</summary>
		public string Text
		{
			get { return m_cSubItems.Count > 0 ? m_cSubItems[0].Text : ""; }
			set
			{
				if (m_cSubItems.Count == 0)
					m_cSubItems.Add(value);
				else
					m_cSubItems[0].Text = value;
			}
		}

		public GTLSubItemCollection SubItems { get { return m_cSubItems; } }

		public GTLTreeNodeCollection Nodes { get { return m_cNodes; } }

		public GTLTreeNode Parent { get { return m_cCollection != null ? m_cCollection.Owner : null; } }

		public GlacialTreeList GlacialTreeList { get { return m_cCollection != null ? m_cCollection.Tree : null; } }

		public int Index { get { return m_cCollection != null ? m_cCollection.IndexOf(this) : -1; } }

		/// <summary>The next sibling, or null.</summary>
		public GTLTreeNode NextNode
		{
			get
			{
				int iIndex = Index;
				return iIndex >= 0 && iIndex + 1 < m_cCollection.Count ? m_cCollection[iIndex + 1] : null;
			}
		}

		internal int Level { get { return Parent != null ? Parent.Level + 1 : 0; } }

		public bool Selected
		{
			get { return m_bSelected; }
			set
			{
				GlacialTreeList cTree = GlacialTreeList;
				if (cTree != null)
					cTree.SetSelected(this, value);
				else
					m_bSelected = value;
			}
		}

		public void Collapse()
		{
			m_bExpanded = false;
			Changed(true);
		}

		public void ExpandAll()
		{
			SetExpandedAll(true);
			Changed(true);
		}

		public void CollapseAll()
		{
			SetExpandedAll(false);
			Changed(true);
		}

		internal void SetExpandedAll(bool bExpanded)
		{
			m_bExpanded = bExpanded;
			foreach (GTLTreeNode cNode in m_cNodes)
				cNode.SetExpandedAll(bExpanded);
		}

		/// <summary>Expands the parents and scrolls the tree so this node shows.</summary>
		public void EnsureVisible()
		{
			for (GTLTreeNode cParent = Parent; cParent != null; cParent = cParent.Parent)
				cParent.m_bExpanded = true;
			GlacialTreeList cTree = GlacialTreeList;
			if (cTree != null)
				cTree.EnsureVisible(this);
		}

		public void Remove()
		{
			if (m_cCollection != null)
				m_cCollection.Remove(this);
		}

		internal void Changed(bool bStructure)
		{
			GlacialTreeList cTree = GlacialTreeList;
			if (cTree != null)
				cTree.NodesChanged(bStructure);
		}
	}

	public class GTLTreeNodeCollection : IEnumerable
	{
		private List<GTLTreeNode> m_cNodes = new List<GTLTreeNode>();
		private GTLTreeNode m_cOwner;
		private GlacialTreeList m_cTree;

		public GTLTreeNodeCollection(GTLTreeNode cOwner)
		{
			m_cOwner = cOwner;
		}

		internal GTLTreeNodeCollection(GlacialTreeList cTree)
		{
			m_cTree = cTree;
		}

		internal GTLTreeNode Owner { get { return m_cOwner; } }

		internal GlacialTreeList Tree { get { return m_cTree != null ? m_cTree : (m_cOwner != null ? m_cOwner.GlacialTreeList : null); } }

		public int Count { get { return m_cNodes.Count; } }

		public GTLTreeNode this[int iIndex] { get { return m_cNodes[iIndex]; } }

		public int IndexOf(GTLTreeNode cNode)
		{
			return m_cNodes.IndexOf(cNode);
		}

		public int Add(GTLTreeNode cNode)
		{
			Insert(m_cNodes.Count, cNode);
			return m_cNodes.Count - 1;
		}

		/// <summary>Adds a new node with this text and returns it.</summary>
		public GTLTreeNode Add(string sText)
		{
			GTLTreeNode cNode = new GTLTreeNode(sText);
			Add(cNode);
			return cNode;
		}

		public void Insert(int iIndex, GTLTreeNode cNode)
		{
			// a node moves out of a tree, but a loose collection (one in no tree) keeps its nodes
			if (cNode.m_cCollection != null && cNode.m_cCollection.Tree != null)
				cNode.m_cCollection.Remove(cNode);
			m_cNodes.Insert(iIndex, cNode);
			cNode.m_cCollection = this;
			GlacialTreeList cTree = Tree;
			if (cTree != null)
				cTree.NodeAdded(cNode);
		}

		public void Remove(GTLTreeNode cNode)
		{
			GlacialTreeList cTree = Tree;
			if (cTree != null)
				cTree.NodeRemoving(cNode);
			m_cNodes.Remove(cNode);
			if (cNode.m_cCollection == this)
				cNode.m_cCollection = null;
			if (cTree != null)
				cTree.NodesChanged(true);
		}

		public void Clear()
		{
			while (m_cNodes.Count > 0)
				Remove(m_cNodes[m_cNodes.Count - 1]);
		}

		public IEnumerator GetEnumerator()
		{
			return m_cNodes.GetEnumerator();
		}

		internal void Sort(Comparison<GTLTreeNode> cComparison)
		{
			List<GTLTreeNode> cSorted = new List<GTLTreeNode>(m_cNodes);
			// List.Sort is not stable; the old position breaks ties so equal rows keep their order
			cSorted.Sort(delegate(GTLTreeNode a, GTLTreeNode b)
			{
				int iResult = cComparison(a, b);
				return iResult != 0 ? iResult : m_cNodes.IndexOf(a).CompareTo(m_cNodes.IndexOf(b));
			});
			m_cNodes = cSorted;
			foreach (GTLTreeNode cNode in m_cNodes)
				cNode.Nodes.Sort(cComparison);
		}
	}

	public class GTLColumn
	{
		private string m_sText = "";
		private int m_iWidth = 100;
		private bool m_bVisible = true;
		internal GlacialTreeList m_cTree;
		public string Name = "";
		public int ImageIndex = -1;
		public SortTypes SortType = SortTypes.None;
		public GSortDirectionTypes SortDirection = GSortDirectionTypes.None;
		public ItemComparerTypes ItemComparerType = ItemComparerTypes.String;
		public bool CheckBoxes;
		public GEmbeddedControlTypes EmbeddedControlType = GEmbeddedControlTypes.None;
		public GEmbeddedDisplayConditions EmbeddedDisplayConditions = GEmbeddedDisplayConditions.OnClick;
		public Type EmbeddedControlTemplateType;
		public Color BackColor = Color.Empty;
		public Color ForeColor = Color.Empty;

		public string Text
		{
			get { return m_sText; }
			set
			{
				m_sText = value;
				Changed();
			}
		}

		public int Width
		{
			get { return m_iWidth; }
			set
			{
				m_iWidth = value;
				Changed();
			}
		}

		public bool Visible
		{
			get { return m_bVisible; }
			set
			{
				m_bVisible = value;
				Changed();
			}
		}

		/// <summary>Sorts the nodes (and their children) by this column's text, in the current direction.</summary>
		public void Sort(GTLTreeNodeCollection cNodes)
		{
			// SortType is never read here. Every sort is List.Sort, with the old position breaking
			// ties, whereas GlacialTreeList runs the insertion, merge or quick sort that SortType
			// names.
			int iColumn = m_cTree != null ? m_cTree.Columns.IndexOf(this) : 0;
			int iSign = SortDirection == GSortDirectionTypes.Descending ? -1 : 1;
			cNodes.Sort(delegate(GTLTreeNode a, GTLTreeNode b)
			{
				string sA = a.SubItems[iColumn] != null ? a.SubItems[iColumn].Text : "";
				string sB = b.SubItems[iColumn] != null ? b.SubItems[iColumn].Text : "";
				int iA, iB;
				if (ItemComparerType == ItemComparerTypes.Int && int.TryParse(sA, out iA) && int.TryParse(sB, out iB))
					return iSign * iA.CompareTo(iB);
				return iSign * string.Compare(sA, sB, StringComparison.CurrentCultureIgnoreCase);
			});
			if (m_cTree != null)
				m_cTree.NodesChanged(true);
		}

		public void ToggleSortDirection()
		{
			SortDirection = SortDirection == GSortDirectionTypes.Descending ? GSortDirectionTypes.Ascending : GSortDirectionTypes.Descending;
		}

		private void Changed()
		{
			if (m_cTree != null)
				m_cTree.NodesChanged(true);
		}
	}

	public class GTLColumnCollection : IEnumerable
	{
		private List<GTLColumn> m_cColumns = new List<GTLColumn>();
		private GlacialTreeList m_cTree;

		internal GTLColumnCollection(GlacialTreeList cTree)
		{
			m_cTree = cTree;
		}

		public int Count { get { return m_cColumns.Count; } }

		public GTLColumn this[int iIndex] { get { return m_cColumns[iIndex]; } }

		public GTLColumn this[string sName]
		{
			get
			{
				int iIndex = GetColumnIndex(sName);
				return iIndex >= 0 ? m_cColumns[iIndex] : null;
			}
		}

		public List<GTLColumn> VisibleColumns
		{
			get { return m_cColumns.FindAll(delegate(GTLColumn c) { return c.Visible; }); }
		}

		/// <summary>Position of the column with this name, or -1.</summary>
		public int GetColumnIndex(string sName)
		{
			return m_cColumns.FindIndex(delegate(GTLColumn c) { return c.Name == sName; });
		}

		public int IndexOf(GTLColumn cColumn)
		{
			return m_cColumns.IndexOf(cColumn);
		}

		public void Add(GTLColumn cColumn)
		{
			cColumn.m_cTree = m_cTree;
			m_cColumns.Add(cColumn);
			m_cTree.NodesChanged(true);
		}

		public void AddRange(GTLColumn[] aColumns)
		{
			foreach (GTLColumn cColumn in aColumns)
				Add(cColumn);
		}

		public void Clear()
		{
			m_cColumns.Clear();
			m_cTree.NodesChanged(true);
		}

		public IEnumerator GetEnumerator()
		{
			return m_cColumns.GetEnumerator();
		}
	}
}

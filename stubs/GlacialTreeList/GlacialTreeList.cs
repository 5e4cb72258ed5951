// GlacialComponents.Controls: working replacement of the GlacialTreeList control, a multi-column tree list drawn on a plain WinForms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GlacialComponents.Controls.GTLCommon;

namespace GlacialComponents.Controls.GlacialTreeList
{
	/// <summary>
	/// Tree whose rows show one sub-item per column: the first column holds the tree lines,
	/// plus/minus boxes and the node text. Rows can be selected (one or many), checked per
	/// column, expanded, dragged (NodeDrag) and edited through embedded controls.
	/// </summary>
	public class GlacialTreeList : Control
	{
		private GTLTreeNodeCollection m_cNodes;
		private GTLColumnCollection m_cColumns;
		private List<GTLTreeNode> m_cSelected = new List<GTLTreeNode>();
		private List<GTLTreeNode> m_cRows = new List<GTLTreeNode>();
		private List<GTLSubItem> m_cEmbedded = new List<GTLSubItem>();
		private ArrayList m_cAllNodes;
		private VScrollBar m_cVScroll = new VScrollBar();
		private HScrollBar m_cHScroll = new HScrollBar();
		private GTLTreeNode m_cFocused;
		private GTLTreeNode m_cHotNode;
		private GTLTreeNode m_cDragNode;
		private GTLTreeNode m_cPendingSelect;
		private GTLSubItem m_cEditItem;
		private Point m_cMouseDown;
		private int m_iDragColumn = -1;
		private int m_iResizeColumn = -1;
		private int m_iResizeStart;
		private int m_iUpdate;
		private bool m_bDirty;
		private bool m_bMultiSelect;
		private int m_iItemHeight;
		private int m_iMinimumItemHeight;
		private int m_iIndent = 16;
		private BorderStyle m_eBorderStyle = BorderStyle.Fixed3D;

		public bool ShowPlusMinus = true;
		public bool ShowRootLines = true;
		public bool SnapLastColumn;
		public bool FastFind;
		public bool OptimizeForHighNodeCount;
		public bool AllowColumnReorder;
		public bool HotNodeTracking;
		public int LastSortColumnIndex = -1;
		public Color HotTrackingColor = SystemColors.HotTrack;
		public Color SelectedTextColor = SystemColors.HighlightText;
		public Color SelectionColor = SystemColors.Highlight;
		public Color UnfocusedSelectionColor = SystemColors.Control;

		public event GTSelectionChangedEventHandler SelectedIndexChanged;
		public event GTLEventHandler AfterCheck;
		public event GTLEventHandler NodeDrag;
		public event GTLEventHandler BeforeExpand;
		public event GTLEventHandler BeforeCollapse;
		public event GTLEmbeddedControlEventHandler AfterCellEdit;
		public event GTLEmbeddedControlEventHandler EmbeddedControlShow;
		public event GTLEmbeddedControlEventHandler EmbeddedControlHide;

		public GlacialTreeList()
		{
			m_cNodes = new GTLTreeNodeCollection(this);
			m_cColumns = new GTLColumnCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
			Padding = new Padding(2);
			m_cVScroll.Dock = DockStyle.Right;
			m_cHScroll.Dock = DockStyle.Bottom;
			m_cVScroll.Visible = false;
			m_cHScroll.Visible = false;
			m_cVScroll.ValueChanged += delegate { PlaceControls(); Invalidate(); };
			m_cHScroll.ValueChanged += delegate { PlaceControls(); Invalidate(); };
			Controls.Add(m_cVScroll);
			Controls.Add(m_cHScroll);
		}

		#region Properties

		public GTLTreeNodeCollection Nodes { get { return m_cNodes; } }

		public GTLColumnCollection Columns { get { return m_cColumns; } }

		/// <summary>The selected nodes in the order they were selected (a copy).</summary>
		public ArrayList SelectedNodes { get { return new ArrayList(m_cSelected); } }

		/// <summary>Every node of the tree, parents before their children.</summary>
		public ArrayList AllNodes
		{
			get
			{
				if (m_cAllNodes == null)
				{
					List<GTLTreeNode> cAll = new List<GTLTreeNode>();
					AddAll(m_cNodes, cAll, false);
					m_cAllNodes = new ArrayList(cAll);
				}
				return m_cAllNodes;
			}
		}

		public bool MultiSelect
		{
			get { return m_bMultiSelect; }
			set { m_bMultiSelect = value; }
		}

		public GTLTreeNode FocusedNode
		{
			get { return m_cFocused; }
			set
			{
				m_cFocused = value;
				if (value != null)
					value.EnsureVisible();
				Invalidate();
			}
		}

		/// <summary>The node shown in the first row of the view.</summary>
		public GTLTreeNode TopNode
		{
			get
			{
				UpdateRows();
				return m_cRows.Count > 0 ? m_cRows[Math.Min(m_cVScroll.Value, m_cRows.Count - 1)] : null;
			}
		}

		public int ItemHeight
		{
			get { return m_iItemHeight; }
			set
			{
				m_iItemHeight = value;
				NodesChanged(true);
			}
		}

		public int MinimumItemHeight
		{
			get { return m_iMinimumItemHeight; }
			set
			{
				m_iMinimumItemHeight = value;
				NodesChanged(true);
			}
		}

		public int RowHeight
		{
			get { return Math.Max(Math.Max(m_iItemHeight, m_iMinimumItemHeight), Font.Height + 4); }
		}

		public int Indent
		{
			get { return m_iIndent; }
			set
			{
				m_iIndent = value;
				Invalidate();
			}
		}

		public BorderStyle BorderStyle
		{
			get { return m_eBorderStyle; }
			set
			{
				m_eBorderStyle = value;
				Padding = new Padding(value == BorderStyle.None ? 0 : (value == BorderStyle.FixedSingle ? 1 : 2));
				Invalidate();
			}
		}

		private int HeaderHeight { get { return Font.Height + 8; } }

		/// <summary>Client area inside the border, less the scroll bars.</summary>
		private Rectangle ViewArea
		{
			get
			{
				Rectangle cArea = DisplayRectangle;
				cArea.Width -= m_cVScroll.Visible ? m_cVScroll.Width : 0;
				cArea.Height -= m_cHScroll.Visible ? m_cHScroll.Height : 0;
				return cArea;
			}
		}

		private Rectangle RowArea
		{
			get
			{
				Rectangle cArea = ViewArea;
				return new Rectangle(cArea.Left, cArea.Top + HeaderHeight, cArea.Width, Math.Max(0, cArea.Height - HeaderHeight));
			}
		}

		#endregion

		#region Public methods

		public void BeginUpdate()
		{
			m_iUpdate++;
		}

		public void EndUpdate()
		{
			if (m_iUpdate > 0)
				m_iUpdate--;
			if (m_iUpdate == 0)
				NodesChanged(true);
		}

		public override void Refresh()
		{
			m_bDirty = true;
			UpdateRows();
			base.Refresh();
		}

		public void ClearSelection()
		{
			foreach (GTLTreeNode cNode in m_cSelected)
				cNode.m_bSelected = false;
			m_cSelected.Clear();
			Invalidate();
		}

		public void ExpandAll()
		{
			foreach (GTLTreeNode cNode in m_cNodes)
				cNode.SetExpandedAll(true);
			NodesChanged(true);
		}

		public void CollapseAll()
		{
			foreach (GTLTreeNode cNode in m_cNodes)
				cNode.SetExpandedAll(false);
			NodesChanged(true);
		}

		public GTLTreeNode GetNodeAt(int iX, int iY)
		{
			return InterpretCoords(iX, iY).Node;
		}

		/// <summary>Finds the node and column under a point in client coordinates.</summary>
		public GTLCoords InterpretCoords(int iX, int iY)
		{
			UpdateRows();
			GTLCoords cCoords = new GTLCoords();
			Rectangle cArea = RowArea;
			if (!cArea.Contains(iX, iY))
				return cCoords;
			int iRow = (iY - cArea.Top) / RowHeight + m_cVScroll.Value;
			if (iRow < m_cRows.Count)
				cCoords.Node = m_cRows[iRow];
			Rectangle[] aColumns = ColumnBounds();
			for (int i = 0; i < aColumns.Length; i++)
			{
				if (aColumns[i].Width > 0 && iX >= aColumns[i].Left && iX < aColumns[i].Right)
					cCoords.Column = i;
			}
			return cCoords;
		}

		/// <summary>Widens a column to its widest cell, up to iMaxWidth.</summary>
		public void SnapColumnToMaxWidth(int iColumn, int iMaxWidth)
		{
			if (iColumn < 0 || iColumn >= m_cColumns.Count)
				return;
			int iWidth = 0;
			foreach (GTLTreeNode cNode in AllNodes)
			{
				if (cNode.SubItems[iColumn] != null)
					iWidth = Math.Max(iWidth, cNode.SubItems[iColumn].LastMaxWidth);
			}
			if (iWidth > 0)
				m_cColumns[iColumn].Width = Math.Min(iWidth, iMaxWidth);
		}

		/// <summary>Shows only the nodes whose text in one column contains sText (and their parents); an empty text shows all.</summary>
		public void ApplyFilter(string sText, int iColumn)
		{
			Filter(m_cNodes, sText.ToLower(), iColumn);
			NodesChanged(true);
		}

		/// <summary>Shows only the nodes with sText in any column (and their parents); an empty text shows all.</summary>
		public void ApplyFilter(string sText, NodeSearchType eSearchType)
		{
			Filter(m_cNodes, sText.ToLower(), eSearchType == NodeSearchType.FullText ? -1 : 0);
			NodesChanged(true);
		}

		#endregion

		#region Node bookkeeping

		internal void NodeAdded(GTLTreeNode cNode)
		{
			List<GTLTreeNode> cAdded = new List<GTLTreeNode>();
			cAdded.Add(cNode);
			AddAll(cNode.Nodes, cAdded, false);
			foreach (GTLTreeNode cAdd in cAdded)
			{
				if (cAdd.m_bSelected && !m_cSelected.Contains(cAdd))
					m_cSelected.Add(cAdd);
			}
			NodesChanged(true);
		}

		internal void NodeRemoving(GTLTreeNode cNode)
		{
			List<GTLTreeNode> cRemoved = new List<GTLTreeNode>();
			cRemoved.Add(cNode);
			AddAll(cNode.Nodes, cRemoved, false);
			foreach (GTLTreeNode cRemove in cRemoved)
			{
				if (cRemove.m_bSelected)
					m_cSelected.Remove(cRemove);
				cRemove.m_bSelected = false;
				if (cRemove == m_cFocused)
					m_cFocused = null;
				for (int i = 0; i < cRemove.SubItems.Count; i++)
				{
					if (cRemove.SubItems[i].m_cControl != null)
						HideControl(cRemove, i);
				}
			}
		}

		internal void SetSelected(GTLTreeNode cNode, bool bSelected)
		{
			if (bSelected && !cNode.m_bSelected)
			{
				if (!m_bMultiSelect)
					ClearSelection();
				m_cSelected.Add(cNode);
			}
			else if (!bSelected && cNode.m_bSelected)
				m_cSelected.Remove(cNode);
			cNode.m_bSelected = bSelected;
			Invalidate();
		}

		/// <summary>Called when nodes or columns change; bStructure means the rows shown may differ.</summary>
		internal void NodesChanged(bool bStructure)
		{
			if (bStructure)
			{
				m_bDirty = true;
				m_cAllNodes = null;
			}
			if (m_iUpdate > 0)
				return;
			if (bStructure)
				UpdateRows();
			Invalidate();
		}

		internal void EnsureVisible(GTLTreeNode cNode)
		{
			m_bDirty = true;
			UpdateRows();
			int iRow = m_cRows.IndexOf(cNode);
			if (iRow < 0)
				return;
			int iPage = Math.Max(1, RowArea.Height / RowHeight);
			if (iRow < m_cVScroll.Value)
				m_cVScroll.Value = iRow;
			else if (iRow >= m_cVScroll.Value + iPage)
				m_cVScroll.Value = Math.Min(m_cVScroll.Maximum, iRow - iPage + 1);
			Invalidate();
		}

		internal int TextIndent(GTLTreeNode cNode)
		{
			return (cNode.Level + (ShowPlusMinus ? 1 : 0)) * m_iIndent + 2;
		}

		private static void AddAll(GTLTreeNodeCollection cNodes, List<GTLTreeNode> cList, bool bShownOnly)
		{
			foreach (GTLTreeNode cNode in cNodes)
			{
				if (bShownOnly && cNode.m_bFilteredOut)
					continue;
				cList.Add(cNode);
				if (!bShownOnly || cNode.m_bExpanded)
					AddAll(cNode.Nodes, cList, bShownOnly);
			}
		}

		private static bool Filter(GTLTreeNodeCollection cNodes, string sText, int iColumn)
		{
			bool bAnyShown = false;
			foreach (GTLTreeNode cNode in cNodes)
			{
				bool bMatch = sText.Length == 0;
				for (int i = 0; i < cNode.SubItems.Count && !bMatch; i++)
				{
					if (iColumn < 0 || i == iColumn)
						bMatch = cNode.SubItems[i].Text.ToLower().Contains(sText);
				}
				bool bChildShown = Filter(cNode.Nodes, sText, iColumn);
				cNode.m_bFilteredOut = !(bMatch || bChildShown);
				bAnyShown |= !cNode.m_bFilteredOut;
			}
			return bAnyShown;
		}

		/// <summary>Rebuilds the list of shown rows and the scroll bars after a change.</summary>
		private void UpdateRows()
		{
			if (!m_bDirty)
				return;
			m_bDirty = false;
			m_cRows.Clear();
			AddAll(m_cNodes, m_cRows, true);
			int iPage = Math.Max(1, RowArea.Height / RowHeight);
			m_cVScroll.Visible = m_cRows.Count > iPage;
			m_cVScroll.LargeChange = iPage;
			m_cVScroll.Maximum = Math.Max(0, m_cRows.Count - 1);
			if (m_cVScroll.Value > Math.Max(0, m_cRows.Count - iPage))
				m_cVScroll.Value = Math.Max(0, m_cRows.Count - iPage);
			int iTotal = 0;
			foreach (GTLColumn cColumn in m_cColumns)
				iTotal += cColumn.Visible ? cColumn.Width : 0;
			m_cHScroll.Visible = iTotal > ViewArea.Width;
			m_cHScroll.Maximum = Math.Max(0, iTotal);
			m_cHScroll.LargeChange = Math.Max(1, ViewArea.Width);
			if (!m_cHScroll.Visible)
				m_cHScroll.Value = 0;
			PlaceControls();
		}

		/// <summary>Left edge and width of every column (width 0 when hidden) in client coordinates.</summary>
		private Rectangle[] ColumnBounds()
		{
			Rectangle cArea = ViewArea;
			Rectangle[] aBounds = new Rectangle[m_cColumns.Count];
			int iX = cArea.Left - m_cHScroll.Value;
			int iLast = -1;
			for (int i = 0; i < m_cColumns.Count; i++)
			{
				int iWidth = m_cColumns[i].Visible ? m_cColumns[i].Width : 0;
				aBounds[i] = new Rectangle(iX, cArea.Top, iWidth, cArea.Height);
				iX += iWidth;
				if (iWidth > 0)
					iLast = i;
			}
			if (SnapLastColumn && iLast >= 0 && iX < cArea.Right)
				aBounds[iLast].Width += cArea.Right - iX;
			return aBounds;
		}

		#endregion

		#region Embedded controls

		/// <summary>Places the controls of columns shown "Always" and the active editor over their cells.</summary>
		private void PlaceControls()
		{
			if (m_iUpdate > 0)
				return;
			List<GTLSubItem> cShown = new List<GTLSubItem>();
			Rectangle cArea = RowArea;
			Rectangle[] aColumns = ColumnBounds();
			int iRowHeight = RowHeight;
			for (int iRow = m_cVScroll.Value; iRow < m_cRows.Count && (iRow - m_cVScroll.Value) * iRowHeight < cArea.Height; iRow++)
			{
				GTLTreeNode cNode = m_cRows[iRow];
				int iY = cArea.Top + (iRow - m_cVScroll.Value) * iRowHeight;
				for (int c = 0; c < m_cColumns.Count; c++)
				{
					GTLSubItem cItem = cNode.SubItems[c];
					if (cItem == null || aColumns[c].Width == 0)
						continue;
					bool bAlways = m_cColumns[c].EmbeddedControlType != GEmbeddedControlTypes.None && m_cColumns[c].EmbeddedDisplayConditions == GEmbeddedDisplayConditions.Always;
					if (bAlways && cItem.m_cControl == null)
						ShowControl(cNode, c);
					if (cItem.m_cControl != null && (bAlways || cItem == m_cEditItem))
					{
						cItem.m_cControl.Bounds = new Rectangle(aColumns[c].Left + (c == 0 ? TextIndent(cNode) : 0), iY, aColumns[c].Width - (c == 0 ? TextIndent(cNode) : 0), iRowHeight);
						cItem.m_cControl.Visible = true;
						cShown.Add(cItem);
					}
				}
			}
			foreach (GTLSubItem cItem in m_cEmbedded)
			{
				if (!cShown.Contains(cItem))
					cItem.m_cControl.Visible = false;
			}
		}

		/// <summary>Creates the column's control over a sub-item (none for a Control column without a template type) and raises EmbeddedControlShow.</summary>
		private void ShowControl(GTLTreeNode cNode, int iColumn)
		{
			GTLColumn cColumn = m_cColumns[iColumn];
			GTLSubItem cItem = cNode.SubItems[iColumn];
			Type cType = cColumn.EmbeddedControlTemplateType;
			if (cType == null)
			{
				switch (cColumn.EmbeddedControlType)
				{
					case GEmbeddedControlTypes.Label: cType = typeof(Label); break;
					case GEmbeddedControlTypes.Button: cType = typeof(Button); break;
					case GEmbeddedControlTypes.NumericUpDown:
					case GEmbeddedControlTypes.UpDown: cType = typeof(NumericUpDown); break;
					case GEmbeddedControlTypes.Control: return;
					default: cType = typeof(TextBox); break;
				}
			}
			Control cControl = (Control)Activator.CreateInstance(cType);
			cControl.Visible = false;
			cItem.m_cControl = cControl;
			m_cEmbedded.Add(cItem);
			Controls.Add(cControl);
			GTLEmbeddedControlEventArgs cArgs = new GTLEmbeddedControlEventArgs(cNode, iColumn, cControl, cItem.Text);
			if (EmbeddedControlShow != null)
				EmbeddedControlShow(this, cArgs);
			cItem.Text = cArgs.Text;
			if (!cArgs.TransferHandled)
				cControl.Text = cArgs.Text;
		}

		private void HideControl(GTLTreeNode cNode, int iColumn)
		{
			GTLSubItem cItem = cNode.SubItems[iColumn];
			Control cControl = cItem.m_cControl;
			GTLEmbeddedControlEventArgs cArgs = new GTLEmbeddedControlEventArgs(cNode, iColumn, cControl, cControl.Text);
			if (EmbeddedControlHide != null)
				EmbeddedControlHide(this, cArgs);
			if (!cArgs.TransferHandled)
				cItem.Text = cArgs.Text;
			GEmbeddedControlTypes eType = m_cColumns[iColumn].EmbeddedControlType;
			if (AfterCellEdit != null && (eType == GEmbeddedControlTypes.TextBox || eType == GEmbeddedControlTypes.NumericUpDown || eType == GEmbeddedControlTypes.UpDown))
				AfterCellEdit(this, cArgs);
			if (cItem == m_cEditItem)
				m_cEditItem = null;
			m_cEmbedded.Remove(cItem);
			cItem.m_cControl = null;
			Controls.Remove(cControl);
			cControl.Dispose();
		}

		/// <summary>Shows the editor of a clicked cell (or of the column shown on selection); hides the previous one.</summary>
		private void BeginEdit(GTLTreeNode cNode, int iColumn)
		{
			if (iColumn < 0 || m_cColumns[iColumn].EmbeddedControlType == GEmbeddedControlTypes.None || m_cColumns[iColumn].EmbeddedDisplayConditions == GEmbeddedDisplayConditions.Always)
			{
				iColumn = -1;
				for (int c = 0; c < m_cColumns.Count && iColumn < 0; c++)
				{
					if (m_cColumns[c].EmbeddedControlType != GEmbeddedControlTypes.None && m_cColumns[c].EmbeddedDisplayConditions == GEmbeddedDisplayConditions.Selected)
						iColumn = c;
				}
			}
			GTLSubItem cItem = iColumn >= 0 ? cNode.SubItems[iColumn] : null;
			if (cItem != null && cItem == m_cEditItem)
				return;
			EndEdit();
			if (cItem == null)
				return;
			ShowControl(cNode, iColumn);
			if (cItem.m_cControl == null)
				return;
			m_cEditItem = cItem;
			PlaceControls();
			cItem.m_cControl.Focus();
		}

		private void EndEdit()
		{
			if (m_cEditItem != null)
				HideControl(m_cEditItem.m_cNode, m_cEditItem.m_cNode.SubItems.IndexOf(m_cEditItem));
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			UpdateRows();
			Graphics g = e.Graphics;
			Rectangle cArea = ViewArea;
			Rectangle cRows = RowArea;
			Rectangle[] aColumns = ColumnBounds();
			int iRowHeight = RowHeight;
			if (m_eBorderStyle != BorderStyle.None)
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			g.SetClip(cArea);
			for (int c = 0; c < aColumns.Length; c++)
			{
				if (aColumns[c].Width == 0)
					continue;
				Rectangle cHeader = new Rectangle(aColumns[c].Left, cArea.Top, aColumns[c].Width, HeaderHeight);
				ControlPaint.DrawButton(g, cHeader, ButtonState.Normal);
				TextRenderer.DrawText(g, m_cColumns[c].Text, Font, Rectangle.Inflate(cHeader, -3, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
			}
			g.SetClip(cRows);
			bool bFocused = ContainsFocus;
			for (int iRow = m_cVScroll.Value; iRow < m_cRows.Count && (iRow - m_cVScroll.Value) * iRowHeight < cRows.Height; iRow++)
			{
				GTLTreeNode cNode = m_cRows[iRow];
				Rectangle cRow = new Rectangle(cArea.Left, cRows.Top + (iRow - m_cVScroll.Value) * iRowHeight, cArea.Width, iRowHeight);
				if (cNode.m_bSelected)
					g.FillRectangle(new SolidBrush(bFocused ? SelectionColor : UnfocusedSelectionColor), cRow);
				else if (cNode.BackColor != Color.Empty)
					g.FillRectangle(new SolidBrush(cNode.BackColor), cRow);
				for (int c = 0; c < aColumns.Length; c++)
				{
					if (aColumns[c].Width > 0)
						PaintCell(g, cNode, c, new Rectangle(aColumns[c].Left, cRow.Top, aColumns[c].Width, iRowHeight));
				}
				if (cNode == m_cHotNode && HotNodeTracking)
					g.DrawRectangle(new Pen(HotTrackingColor), cRow.Left, cRow.Top, cRow.Width - 1, cRow.Height - 1);
				if (cNode == m_cFocused && bFocused)
					ControlPaint.DrawFocusRectangle(g, cRow);
			}
		}

		private void PaintCell(Graphics g, GTLTreeNode cNode, int iColumn, Rectangle cCell)
		{
			GTLColumn cColumn = m_cColumns[iColumn];
			GTLSubItem cItem = cNode.SubItems[iColumn];
			if (!cNode.m_bSelected && cColumn.BackColor != Color.Empty && cColumn.BackColor != BackColor)
				g.FillRectangle(new SolidBrush(cColumn.BackColor), cCell);
			int iLeft = cCell.Left + 2;
			if (iColumn == 0)
			{
				iLeft = cCell.Left + TextIndent(cNode);
				if (ShowPlusMinus && cNode.Nodes.Count > 0)
				{
					Rectangle cBox = PlusMinusBox(cNode, cCell);
					g.FillRectangle(SystemBrushes.Window, cBox);
					g.DrawRectangle(SystemPens.ControlDark, cBox);
					g.DrawLine(SystemPens.ControlText, cBox.Left + 2, cBox.Top + 4, cBox.Right - 2, cBox.Top + 4);
					if (!cNode.m_bExpanded)
						g.DrawLine(SystemPens.ControlText, cBox.Left + 4, cBox.Top + 2, cBox.Left + 4, cBox.Bottom - 2);
				}
			}
			if (cItem == null)
				return;
			if (cColumn.CheckBoxes)
			{
				Rectangle cCheck = new Rectangle(iLeft, cCell.Top + (cCell.Height - 13) / 2, 13, 13);
				ControlPaint.DrawCheckBox(g, cCheck, cItem.CheckState == CheckState.Checked ? ButtonState.Checked : (cItem.CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal));
				iLeft += 16;
			}
			if (cItem.Image != null)
			{
				int iHeight = Math.Min(cItem.Image.Height, cCell.Height);
				int iWidth = cItem.Image.Width * iHeight / Math.Max(1, cItem.Image.Height);
				int iX = cItem.ImageAlignment == HorizontalAlignment.Center ? cCell.Left + (cCell.Width - iWidth) / 2 : (cItem.ImageAlignment == HorizontalAlignment.Right ? cCell.Right - iWidth : iLeft);
				g.DrawImage(cItem.Image, new Rectangle(iX, cCell.Top + (cCell.Height - iHeight) / 2, iWidth, iHeight));
				if (cItem.ImageAlignment == HorizontalAlignment.Left)
					iLeft += iWidth + 2;
			}
			Font cFont = cItem.Font != null ? cItem.Font : (cNode.Font != null ? cNode.Font : Font);
			Color cColor = cNode.m_bSelected ? SelectedTextColor : (cNode.ForeColor != Color.Empty ? cNode.ForeColor : ForeColor);
			if (!cNode.m_bSelected && cNode.ForeColor == Color.Empty && cColumn.ForeColor != Color.Empty && cColumn.ForeColor != cColumn.BackColor)
				cColor = cColumn.ForeColor;
			TextRenderer.DrawText(g, cItem.Text, cFont, new Rectangle(iLeft, cCell.Top, Math.Max(0, cCell.Right - iLeft), cCell.Height), cColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		}

		private Rectangle PlusMinusBox(GTLTreeNode cNode, Rectangle cCell)
		{
			return new Rectangle(cCell.Left + cNode.Level * m_iIndent + (m_iIndent - 9) / 2 + 2, cCell.Top + (cCell.Height - 9) / 2, 8, 8);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			m_bDirty = true;
			UpdateRows();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion

		#region Mouse and keyboard

		/// <summary>
		/// The click takes effect (the row under the mouse selected, its box checked or its branch
		/// toggled) before MouseDown is raised, so a handler of MouseDown reads the clicked row.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			TakeMouseDown(e);
			base.OnMouseDown(e);
		}

		private void TakeMouseDown(MouseEventArgs e)
		{
			Focus();
			m_cMouseDown = e.Location;
			Rectangle[] aColumns = ColumnBounds();
			if (e.Y < RowArea.Top)
			{
				for (int c = 0; c < aColumns.Length; c++)
				{
					if (aColumns[c].Width > 0 && Math.Abs(e.X - aColumns[c].Right) <= 3)
					{
						m_iResizeColumn = c;
						m_iResizeStart = e.X - m_cColumns[c].Width;
					}
				}
				return;
			}
			GTLCoords cCoords = InterpretCoords(e.X, e.Y);
			GTLTreeNode cNode = cCoords.Node;
			if (cNode == null)
				return;
			int iColumn = cCoords.Column;
			if (iColumn == 0 && ShowPlusMinus && cNode.Nodes.Count > 0 && e.Button == MouseButtons.Left)
			{
				Rectangle cBox = PlusMinusBox(cNode, new Rectangle(aColumns[0].Left, RowArea.Top + (m_cRows.IndexOf(cNode) - m_cVScroll.Value) * RowHeight, aColumns[0].Width, RowHeight));
				if (Rectangle.Inflate(cBox, 3, 3).Contains(e.Location))
				{
					ToggleExpand(cNode);
					return;
				}
			}
			if (iColumn >= 0 && m_cColumns[iColumn].CheckBoxes && cNode.SubItems[iColumn] != null && e.Button == MouseButtons.Left)
			{
				int iLeft = aColumns[iColumn].Left + (iColumn == 0 ? TextIndent(cNode) : 2);
				if (e.X >= iLeft && e.X < iLeft + 15)
				{
					cNode.SubItems[iColumn].Checked = !cNode.SubItems[iColumn].Checked;
				}
			}
			bool bControl = (ModifierKeys & Keys.Control) != 0 && m_bMultiSelect;
			bool bShift = (ModifierKeys & Keys.Shift) != 0 && m_bMultiSelect;
			if (bControl)
				SelectByUser(cNode, !cNode.m_bSelected, false);
			else if (bShift && m_cFocused != null && m_cRows.Contains(m_cFocused))
			{
				int iFrom = m_cRows.IndexOf(m_cFocused);
				int iTo = m_cRows.IndexOf(cNode);
				ClearSelection();
				for (int i = Math.Min(iFrom, iTo); i <= Math.Max(iFrom, iTo); i++)
					SetSelected(m_cRows[i], true);
				OnSelectedIndexChanged(new GTSelectionChangedEventArgs(cNode, false, true));
			}
			else if (cNode.m_bSelected && m_cSelected.Count > 1)
				m_cPendingSelect = e.Button == MouseButtons.Left ? cNode : null;
			else
				SelectByUser(cNode, true, true);
			if (!bShift)
				m_cFocused = cNode;
			m_cDragNode = cNode;
			m_iDragColumn = iColumn;
			BeginEdit(cNode, iColumn);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_iResizeColumn >= 0 && e.Button == MouseButtons.Left)
			{
				m_cColumns[m_iResizeColumn].Width = Math.Max(8, e.X - m_iResizeStart);
				return;
			}
			Cursor = e.Y < RowArea.Top && Array.Exists(ColumnBounds(), delegate(Rectangle r) { return r.Width > 0 && Math.Abs(e.X - r.Right) <= 3; }) ? Cursors.VSplit : Cursors.Default;
			if (m_cDragNode != null && e.Button != MouseButtons.None && (Math.Abs(e.X - m_cMouseDown.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - m_cMouseDown.Y) > SystemInformation.DragSize.Height))
			{
				GTLTreeNode cNode = m_cDragNode;
				m_cDragNode = null;
				m_cPendingSelect = null;
				if (NodeDrag != null)
					NodeDrag(this, new GTLEventArgs(cNode, m_iDragColumn));
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (m_iResizeColumn < 0 && e.Y < RowArea.Top && e.Button == MouseButtons.Left)
			{
				int iColumn = InterpretCoords(e.X, RowArea.Top).Column;
				if (iColumn >= 0 && m_cColumns[iColumn].SortType != SortTypes.None)
				{
					m_cColumns[iColumn].Sort(m_cNodes);
					m_cColumns[iColumn].ToggleSortDirection();
					LastSortColumnIndex = iColumn;
				}
			}
			if (m_cPendingSelect != null)
				SelectByUser(m_cPendingSelect, true, true);
			m_cPendingSelect = null;
			m_cDragNode = null;
			m_iResizeColumn = -1;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			int iMax = Math.Max(0, m_cRows.Count - m_cVScroll.LargeChange);
			m_cVScroll.Value = Math.Max(0, Math.Min(iMax, m_cVScroll.Value - e.Delta / 40));
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			if (HotNodeTracking)
			{
				Point cPoint = PointToClient(new Point(e.X, e.Y));
				m_cHotNode = GetNodeAt(cPoint.X, cPoint.Y);
				Invalidate();
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || m_cRows.Count == 0)
				return;
			int iRow = m_cFocused != null ? m_cRows.IndexOf(m_cFocused) : -1;
			int iPage = Math.Max(1, RowArea.Height / RowHeight);
			switch (e.KeyCode)
			{
				case Keys.Up: iRow = Math.Max(0, iRow - 1); break;
				case Keys.Down: iRow = Math.Min(m_cRows.Count - 1, iRow + 1); break;
				case Keys.PageUp: iRow = Math.Max(0, iRow - iPage); break;
				case Keys.PageDown: iRow = Math.Min(m_cRows.Count - 1, iRow + iPage); break;
				case Keys.Home: iRow = 0; break;
				case Keys.End: iRow = m_cRows.Count - 1; break;
				case Keys.Left:
				case Keys.Right:
					if (m_cFocused != null && m_cFocused.Nodes.Count > 0 && m_cFocused.m_bExpanded == (e.KeyCode == Keys.Left))
						ToggleExpand(m_cFocused);
					else if (m_cFocused != null && e.KeyCode == Keys.Left && m_cFocused.Parent != null)
						iRow = m_cRows.IndexOf(m_cFocused.Parent);
					else
						return;
					break;
				default:
					return;
			}
			if (iRow < 0 || iRow >= m_cRows.Count)
				return;
			e.Handled = true;
			m_cFocused = m_cRows[iRow];
			SelectByUser(m_cFocused, true, !e.Shift || !m_bMultiSelect);
			EnsureVisible(m_cFocused);
		}

		private void ToggleExpand(GTLTreeNode cNode)
		{
			GTLEventArgs cArgs = new GTLEventArgs(cNode, 0);
			GTLEventHandler cHandler = cNode.m_bExpanded ? BeforeCollapse : BeforeExpand;
			if (cHandler != null)
				cHandler(this, cArgs);
			if (cArgs.Cancel)
				return;
			cNode.m_bExpanded = !cNode.m_bExpanded;
			NodesChanged(true);
		}

		/// <summary>Selection changed by a click or key: updates the selection and raises SelectedIndexChanged.</summary>
		private void SelectByUser(GTLTreeNode cNode, bool bSelect, bool bClearOthers)
		{
			bool bOld = cNode.m_bSelected;
			if (bClearOthers)
			{
				if (bOld && m_cSelected.Count == 1)
					return;
				ClearSelection();
			}
			else if (bOld == bSelect)
				return;
			SetSelected(cNode, bSelect);
			OnSelectedIndexChanged(new GTSelectionChangedEventArgs(cNode, bOld, bSelect));
		}

		protected internal virtual void OnAfterCheck(GTLEventArgs e)
		{
			if (AfterCheck != null)
				AfterCheck(this, e);
		}

		protected virtual void OnSelectedIndexChanged(GTSelectionChangedEventArgs e)
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, e);
		}

		#endregion
	}
}

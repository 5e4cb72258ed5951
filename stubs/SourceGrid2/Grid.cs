// SourceGrid2: working replacement of the SourceGrid2 grid library, a cell grid shown and edited through a WinForms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2.Cells;

namespace SourceGrid2
{
	public struct Position
	{
		public static readonly Position Empty = new Position(-1, -1);
		public int Row;
		public int Column;

		public Position(int iRow, int iColumn)
		{
			Row = iRow;
			Column = iColumn;
		}
	}

	public struct Range
	{
		public Position Start;
		public Position End;

		public Range(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			Start = new Position(iStartRow, iStartColumn);
			End = new Position(iEndRow, iEndColumn);
		}

		public int RowsCount
		{
			get { return Start.Equals(Position.Empty) ? 0 : End.Row - Start.Row + 1; }
		}

		public int ColumnsCount
		{
			get { return Start.Equals(Position.Empty) ? 0 : End.Column - Start.Column + 1; }
		}
	}

	public delegate void SelectionChangeEventHandler(object sender, SelectionChangeEventArgs e);

	public class SelectionChangeEventArgs : EventArgs
	{
		private Range m_cRange;

		public SelectionChangeEventArgs(Range cRange)
		{
			m_cRange = cRange;
		}

		public Range Range
		{
			get { return m_cRange; }
		}
	}

	public delegate void PositionCancelEventHandler(object sender, PositionCancelEventArgs e);

	public class PositionCancelEventArgs : CancelEventArgs
	{
		private Position m_cPosition;
		private ICellVirtual m_cCell;

		public PositionCancelEventArgs(Position cPosition, ICellVirtual cCell)
		{
			m_cPosition = cPosition;
			m_cCell = cCell;
		}

		public Position Position
		{
			get { return m_cPosition; }
		}

		public ICellVirtual Cell
		{
			get { return m_cCell; }
		}
	}

	public class RowInfo
	{
		private Grid m_cGrid;

		internal RowInfo(Grid cGrid)
		{
			m_cGrid = cGrid;
		}

		public int Index
		{
			get { return m_cGrid.m_cRows.IndexOf(this); }
		}
	}

	public class ColumnInfo
	{
		private Grid m_cGrid;
		private int m_iIndex;

		internal ColumnInfo(Grid cGrid, int iIndex)
		{
			m_cGrid = cGrid;
			m_iIndex = iIndex;
		}

		public int Width
		{
			get { return m_cGrid.m_cView.Columns[m_iIndex].Width; }
			set { m_cGrid.m_cView.Columns[m_iIndex].Width = value; }
		}
	}

	public class RowInfoCollection
	{
		private Grid m_cGrid;

		internal RowInfoCollection(Grid cGrid)
		{
			m_cGrid = cGrid;
		}

		public int Count
		{
			get { return m_cGrid.m_cRows.Count; }
		}

		public RowInfo this[int iIndex]
		{
			get { return m_cGrid.m_cRows[iIndex]; }
		}

		public void Insert(int iIndex)
		{
			m_cGrid.m_cRows.Insert(iIndex, new RowInfo(m_cGrid));
			m_cGrid.m_cCells.Insert(iIndex, new ICell[m_cGrid.Columns.Count]);
			m_cGrid.m_cView.Rows.Insert(iIndex, 1);
		}

		public void Remove(int iIndex)
		{
			m_cGrid.m_cRows.RemoveAt(iIndex);
			m_cGrid.m_cCells.RemoveAt(iIndex);
			m_cGrid.m_cView.Rows.RemoveAt(iIndex);
		}
	}

	public class ColumnInfoCollection
	{
		private Grid m_cGrid;

		internal ColumnInfoCollection(Grid cGrid)
		{
			m_cGrid = cGrid;
		}

		public int Count
		{
			get { return m_cGrid.m_cView.ColumnCount; }
		}

		public ColumnInfo this[int iIndex]
		{
			get { return new ColumnInfo(m_cGrid, iIndex); }
		}
	}

	public class Selection
	{
		private Grid m_cGrid;

		public event SelectionChangeEventHandler SelectionChange;

		internal Selection(Grid cGrid)
		{
			m_cGrid = cGrid;
		}

		/// <summary>Number of selected cells.</summary>
		public int Count
		{
			get { return m_cGrid.m_cView.SelectedCells.Count; }
		}

		public RowInfo[] SelectedRows
		{
			get
			{
				SortedDictionary<int, RowInfo> cRows = new SortedDictionary<int, RowInfo>();
				foreach (DataGridViewCell cCell in m_cGrid.m_cView.SelectedCells)
				{
					cRows[cCell.RowIndex] = m_cGrid.m_cRows[cCell.RowIndex];
				}
				RowInfo[] aRows = new RowInfo[cRows.Count];
				cRows.Values.CopyTo(aRows, 0);
				return aRows;
			}
		}

		internal void OnSelectionChange()
		{
			Range cRange = new Range(-1, -1, -1, -1);
			foreach (DataGridViewCell cCell in m_cGrid.m_cView.SelectedCells)
			{
				if (cRange.Start.Equals(Position.Empty))
				{
					cRange = new Range(cCell.RowIndex, cCell.ColumnIndex, cCell.RowIndex, cCell.ColumnIndex);
				}
				else
				{
					cRange = new Range(Math.Min(cRange.Start.Row, cCell.RowIndex), Math.Min(cRange.Start.Column, cCell.ColumnIndex),
						Math.Max(cRange.End.Row, cCell.RowIndex), Math.Max(cRange.End.Column, cCell.ColumnIndex));
				}
			}
			if (SelectionChange != null)
			{
				SelectionChange(m_cGrid, new SelectionChangeEventArgs(cRange));
			}
		}
	}

	/// <summary>
	/// Grid of cells. Row and column headers are ordinary (read-only) cells of the grid; the
	/// DataGridView's own headers are hidden.
	/// </summary>
	public class Grid : UserControl
	{
		internal DataGridView m_cView = new DataGridView();
		internal List<RowInfo> m_cRows = new List<RowInfo>();
		internal List<ICell[]> m_cCells = new List<ICell[]>();
		private RowInfoCollection m_cRowCollection;
		private ColumnInfoCollection m_cColumnCollection;
		private Selection m_cSelection;
		private int m_iFixedRows;
		private int m_iFixedColumns;
		private bool m_bUpdating;
		private Font m_cHeaderFont;

		public Grid()
		{
			m_cRowCollection = new RowInfoCollection(this);
			m_cColumnCollection = new ColumnInfoCollection(this);
			m_cSelection = new Selection(this);
			m_cView.Dock = DockStyle.Fill;
			m_cView.AllowUserToAddRows = false;
			m_cView.AllowUserToDeleteRows = false;
			m_cView.RowHeadersVisible = false;
			m_cView.ColumnHeadersVisible = false;
			m_cView.SelectionMode = DataGridViewSelectionMode.CellSelect;
			m_cView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			m_cView.CellEndEdit += new DataGridViewCellEventHandler(OnCellEndEdit);
			m_cView.SelectionChanged += new EventHandler(OnViewSelectionChanged);
			Controls.Add(m_cView);
		}

		public ICell this[int iRow, int iColumn]
		{
			get { return m_cCells[iRow][iColumn]; }
			set
			{
				m_cCells[iRow][iColumn] = value;
				ShowCell(iRow, iColumn);
			}
		}

		public RowInfoCollection Rows
		{
			get { return m_cRowCollection; }
		}

		public ColumnInfoCollection Columns
		{
			get { return m_cColumnCollection; }
		}

		public Selection Selection
		{
			get { return m_cSelection; }
		}

		public int FixedRows
		{
			get { return m_iFixedRows; }
			set
			{
				m_iFixedRows = value;
				ApplyFixed();
			}
		}

		public int FixedColumns
		{
			get { return m_iFixedColumns; }
			set
			{
				m_iFixedColumns = value;
				ApplyFixed();
			}
		}

		public Range CompleteRange
		{
			get
			{
				if (Rows.Count == 0 || Columns.Count == 0)
				{
					return new Range(-1, -1, -1, -1);
				}
				return new Range(0, 0, Rows.Count - 1, Columns.Count - 1);
			}
		}

		/// <summary>Sets the grid size, keeping the cells that still fit.</summary>
		public void Redim(int iRows, int iColumns)
		{
			m_bUpdating = true;
			if (iColumns == 0)
			{
				iRows = 0;
			}
			m_cView.RowCount = 0;
			m_cView.ColumnCount = iColumns;
			foreach (DataGridViewColumn cColumn in m_cView.Columns)
			{
				cColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			while (m_cRows.Count > iRows)
			{
				m_cRows.RemoveAt(m_cRows.Count - 1);
				m_cCells.RemoveAt(m_cCells.Count - 1);
			}
			while (m_cRows.Count < iRows)
			{
				m_cRows.Add(new RowInfo(this));
				m_cCells.Add(new ICell[iColumns]);
			}
			for (int i = 0; i < iRows; i++)
			{
				ICell[] aCells = m_cCells[i];
				Array.Resize(ref aCells, iColumns);
				m_cCells[i] = aCells;
			}
			m_cView.RowCount = iRows;
			for (int i = 0; i < iRows; i++)
			{
				for (int j = 0; j < iColumns; j++)
				{
					ShowCell(i, j);
				}
			}
			ApplyFixed();
			m_bUpdating = false;
		}

		public ICell GetCell(int iRow, int iColumn)
		{
			return m_cCells[iRow][iColumn];
		}

		public void SetFocusCell(ICell cCell)
		{
			for (int i = 0; i < m_cCells.Count; i++)
			{
				int j = Array.IndexOf(m_cCells[i], cCell);
				if (cCell != null && j >= 0)
				{
					m_cView.CurrentCell = m_cView[j, i];
					return;
				}
			}
			m_cView.CurrentCell = null;
		}

		public new void AutoSize()
		{
			m_cView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		}

		/// <summary>Sorts the rows of a range by the values in one column (comparer may be null).</summary>
		public void SortRangeRows(Range cRange, int iKeyColumn, bool bAscending, IComparer cComparer)
		{
			if (cRange.RowsCount <= 1)
			{
				return;
			}
			IComparer cValueComparer = cComparer != null ? cComparer : Comparer.Default;
			List<int> cOrder = new List<int>();
			for (int i = cRange.Start.Row; i <= cRange.End.Row; i++)
			{
				cOrder.Add(i);
			}
			List<ICell[]> cOld = new List<ICell[]>(m_cCells);
			List<RowInfo> cOldRows = new List<RowInfo>(m_cRows);
			cOrder.Sort(delegate(int a, int b)
			{
				ICell cA = cOld[a][iKeyColumn];
				ICell cB = cOld[b][iKeyColumn];
				object oA = cA != null ? cA.Value : null;
				object oB = cB != null ? cB.Value : null;
				int iResult;
				if (oA != null && oB != null && oA.GetType() != oB.GetType())
				{
					iResult = string.Compare(oA.ToString(), oB.ToString(), StringComparison.CurrentCulture);
				}
				else
				{
					iResult = cValueComparer.Compare(oA, oB);
				}
				if (iResult == 0)
				{
					iResult = a.CompareTo(b);
				}
				return bAscending ? iResult : -iResult;
			});
			m_bUpdating = true;
			for (int i = 0; i < cOrder.Count; i++)
			{
				int iRow = cRange.Start.Row + i;
				m_cCells[iRow] = cOld[cOrder[i]];
				m_cRows[iRow] = cOldRows[cOrder[i]];
				for (int j = 0; j < Columns.Count; j++)
				{
					ShowCell(iRow, j);
				}
			}
			m_bUpdating = false;
		}

		private void ShowCell(int iRow, int iColumn)
		{
			ICell cCell = m_cCells[iRow][iColumn];
			DataGridViewCell cViewCell = m_cView[iColumn, iRow];
			cViewCell.Value = cCell != null ? cCell.DisplayText : "";
			bool bHeader = cCell is Cells.Real.ColumnHeader || cCell is Cells.Real.RowHeader;
			cViewCell.ReadOnly = cCell == null || bHeader;
			if (bHeader || cViewCell.HasStyle)
			{
				if (m_cHeaderFont == null)
					m_cHeaderFont = new Font(Font, FontStyle.Bold);
				cViewCell.Style.BackColor = bHeader ? SystemColors.Control : Color.Empty;
				cViewCell.Style.Font = bHeader ? m_cHeaderFont : null;
			}
		}

		private void ApplyFixed()
		{
			for (int i = 0; i < m_cView.ColumnCount; i++)
			{
				m_cView.Columns[i].Frozen = i < m_iFixedColumns;
			}
			for (int i = 0; i < m_cView.RowCount; i++)
			{
				m_cView.Rows[i].Frozen = i < m_iFixedRows;
			}
		}

		private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			Cells.Real.Cell cCell = m_cCells[e.RowIndex][e.ColumnIndex] as Cells.Real.Cell;
			if (cCell == null)
			{
				return;
			}
			object oText = m_cView[e.ColumnIndex, e.RowIndex].Value;
			try
			{
				cCell.Value = cCell.ValueType == null ? oText : Convert.ChangeType(oText == null ? "" : oText, cCell.ValueType);
			}
			catch (Exception)
			{
			}
			ShowCell(e.RowIndex, e.ColumnIndex);
			PositionCancelEventArgs cArgs = new PositionCancelEventArgs(new Position(e.RowIndex, e.ColumnIndex), cCell);
			foreach (BehaviorModels.CustomEvents cBehavior in cCell.Behaviors)
			{
				cBehavior.OnEditEnded(this, cArgs);
			}
		}

		private void OnViewSelectionChanged(object sender, EventArgs e)
		{
			if (!m_bUpdating)
			{
				m_cSelection.OnSelectionChange();
			}
		}
	}
}

namespace SourceGrid2.Cells
{
	public interface ICellVirtual
	{
		object GetValue(Position cPosition);
		string GetDisplayText(Position cPosition);
	}

	public interface ICell : ICellVirtual
	{
		object Value { get; set; }
		string DisplayText { get; }
	}
}

namespace SourceGrid2.Cells.Real
{
	public class Cell : ICell
	{
		private object m_oValue;
		private Type m_cValueType;
		private List<BehaviorModels.CustomEvents> m_cBehaviors = new List<BehaviorModels.CustomEvents>();

		public Cell(object oValue, Type cValueType)
		{
			m_oValue = oValue;
			m_cValueType = cValueType;
		}

		public object Value
		{
			get { return m_oValue; }
			set { m_oValue = value; }
		}

		public Type ValueType
		{
			get { return m_cValueType; }
		}

		public string DisplayText
		{
			get { return m_oValue != null ? m_oValue.ToString() : ""; }
		}

		public List<BehaviorModels.CustomEvents> Behaviors
		{
			get { return m_cBehaviors; }
		}

		public object GetValue(Position cPosition)
		{
			return m_oValue;
		}

		public string GetDisplayText(Position cPosition)
		{
			return DisplayText;
		}
	}

	public class ColumnHeader : Cell
	{
		public ColumnHeader(string sText) : base(sText, typeof(string))
		{
		}

		/// <summary>
		/// This stub ignores both the visual model and the behaviour model and builds a plain
		/// string cell; in SourceGrid2 the two arguments give the header its look and attach its
		/// header behaviour, such as column resizing.
		/// </summary>
		public ColumnHeader(string sText, VisualModels.Header cVisualModel, BehaviorModels.ColumnHeader cBehaviorModel) : base(sText, typeof(string))
		{
		}
	}

	public class RowHeader : Cell
	{
		public RowHeader(object oValue) : base(oValue, oValue != null ? oValue.GetType() : null)
		{
		}
	}
}

namespace SourceGrid2.VisualModels
{
	/// <summary>Look of header cells (headers are always drawn in the control colour).</summary>
	public class Header
	{
		public static readonly Header ColumnHeader = new Header();
	}
}

namespace SourceGrid2.BehaviorModels
{
	/// <summary>Header behaviour: columns are resized by dragging their border.</summary>
	public class ColumnHeader
	{
		public static readonly ColumnHeader ResizeHeader = new ColumnHeader();
	}

	public class CustomEvents
	{
		public event PositionCancelEventHandler EditEnded;

		internal void OnEditEnded(object sender, PositionCancelEventArgs e)
		{
			if (EditEnded != null)
			{
				EditEnded(sender, e);
			}
		}
	}
}

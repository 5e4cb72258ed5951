// OEIShared.UI.SuperSourceGrid: working replacement of the maker's shared library (grid with numbered row headers)
using SourceGrid2.Cells.Real;

namespace OEIShared.UI
{
	public class SuperSourceGrid : SourceGrid2.Grid
	{
		// Appends a row of empty text cells and numbers the row headers again.
		public void AddRow()
		{
			int iRow = Rows.Count;
			Rows.Insert(iRow);
			for (int iColumn = 1; iColumn < Columns.Count; iColumn++)
				this[iRow, iColumn] = new Cell(string.Empty, typeof(string));
			SetupRowHeaderNumbers();
		}

		// Column 0 of each row below the fixed rows shows the row's number, counting from 0.
		public void SetupRowHeaderNumbers()
		{
			if (Columns.Count == 0)
				return;
			for (int iRow = FixedRows; iRow < Rows.Count; iRow++)
				this[iRow, 0] = new RowHeader(iRow - FixedRows);
		}
	}
}

/*
 * Shows a 2DA table in an editable grid with a header row and a row-number column, and lets rows
 * be added, deleted and saved. Load creates the grid and only then allows SetupTwoDAView to fill
 * it, so a File assigned before Load is shown once loading finishes. Save sorts the rows back into
 * index order, rebuilds the table's columns from the grid text, and writes the file into an
 * override directory. The viewer and clipboard interface members do nothing beyond returning fixed
 * values or the file.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using OEIShared.UI;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEILocalization;
using TD.SandBar;
using SourceGrid2;
using SourceGrid2.Cells.Real;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.UI;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Shows a 2DA table in an editable grid.
	/// </summary>
	public class NWN2TwoDAViewer : System.Windows.Forms.UserControl,
							  INWN2Viewer,
							  OEIShared.UI.IClipboardSupport
	{
		private OEIShared.UI.SuperSourceGrid myGrid;
		private TD.SandBar.ButtonItem myAddButton;
		private TD.SandBar.ButtonItem mySaveButton;
		private TD.SandBar.ButtonItem myDeleteButton;
		private TD.SandBar.ToolBar mySourceTools;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The table shown; null gives an empty, auto-sized grid.
		/// </summary>
		private TwoDAFile twoDA;
		public Crownwood.DotNetMagic.Controls.TabPage TabPage;

		/// <summary>
		/// Stays false until Load has created myGrid; SetupTwoDAView returns early while it is
		/// false.
		/// </summary>
		private bool m_bFinishedLoading = false;

		public NWN2TwoDAViewer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2TwoDAViewer));
			this.mySourceTools = new TD.SandBar.ToolBar();
			this.myAddButton = new TD.SandBar.ButtonItem();
			this.mySaveButton = new TD.SandBar.ButtonItem();
			this.myDeleteButton = new TD.SandBar.ButtonItem();
			this.SuspendLayout();
			// 
			// mySourceTools
			// 
			this.mySourceTools.Guid = new System.Guid("41ad25ad-99cc-4b2f-8ad0-61e4c3cbf1da");
			this.mySourceTools.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				   this.myAddButton,
																				   this.mySaveButton,
																				   this.myDeleteButton});
			resources.ApplyResources(this.mySourceTools, "mySourceTools");
			this.mySourceTools.Name = "mySourceTools";
			// 
			// myAddButton
			// 
			resources.ApplyResources(this.myAddButton, "myAddButton");
			this.myAddButton.Activate += new System.EventHandler(this.onClickAdd);
			// 
			// mySaveButton
			// 
			resources.ApplyResources(this.mySaveButton, "mySaveButton");
			this.mySaveButton.Activate += new System.EventHandler(this.onClickSave);
			// 
			// myDeleteButton
			// 
			this.myDeleteButton.Enabled = false;
			resources.ApplyResources(this.myDeleteButton, "myDeleteButton");
			this.myDeleteButton.Activate += new System.EventHandler(this.onClickDelete);
			// 
			// NWN2TwoDAViewer
			// 
			this.Controls.Add(this.mySourceTools);
			this.Name = "NWN2TwoDAViewer";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.NWN2TwoDAViewer_Load);
			this.ResumeLayout(false);

		}

		#region IViewer Members

		public void OnViewerFocused()
		{
		}

		/// <summary>
		/// No prompting: it returns the caller's result unchanged, and Close always allows closing.
		/// </summary>
		public OEIMessageBoxResult SaveContents( bool bAutoSave, OEIMessageBoxResult globalResult )
		{
			return globalResult;
		}
                
		public bool Close( bool bAttemptToSave )
		{
			return true;
		}

		#endregion

        #region IClipboardSupport Members

        public bool CanCut
        {
            get { return false; }
        }

        public bool CanCopy
        {
            get { return false; }
        }

        public bool CanPaste
        {
            get { return false; }
        }

        public void Cut()
        {
        }

        public void Copy()
        {
        }

        public void Paste()
        {
        }

        #endregion

        #region IUndoAssociatedViewer Members
        /// <summary>
        /// Both undo association and the viewed resource are the TwoDAFile itself.
        /// </summary>
        public object UndoAssociatedObject {
            get {
                return File;
            }
        }

        public object ViewedResource {
            get {
                return File;
            }
        }

        #endregion


        private void NWN2TwoDAViewer_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.SuspendLayout();

				//we must create the control this way because of the events
				myGrid = new SuperSourceGrid();
				Controls.Add(myGrid);
				myGrid.Dock = DockStyle.Fill;
				// One fixed title row and two fixed columns keep the row numbers in place while
				// scrolling.
				myGrid.FixedRows = 1;
				myGrid.FixedColumns = 2;
				myGrid.Selection.SelectionChange += new SourceGrid2.SelectionChangeEventHandler(this.cell_Changed);
				myGrid.BringToFront();

				m_bFinishedLoading = true;
				SetupTwoDAView();

				myGrid.Focus();
				// Focus goes to the first data cell, with a fallback to cell 0,0 if GetCell or
				// SetFocusCell throws.
				try
				{
					//sometimes the 1,1 column data is 0,0; sometimes its 0,1
					myGrid.SetFocusCell(myGrid.GetCell(1,1) as SourceGrid2.Cells.ICell);
				}
				catch ( System.Exception )
				{
					myGrid.SetFocusCell(myGrid.GetCell( 0, 0 ) as SourceGrid2.Cells.ICell);
				}
			}
			catch (System.Exception exception)
			{
				MessageBox.Show(
					RMManager.GetString(this.GetType() , "NWN2EffExceptionLoading") + exception.ToString());
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		void SetupTwoDAView()
		{
			if ( !m_bFinishedLoading )
			{
				return;
			}

			// Clears all existing cells before the grid is re-dimensioned for the new table.
			myGrid.Redim( 0, 0 );

			if ( twoDA == null )
			{
				myGrid.AutoSize();
				return;
			}

			// Adds one extra row for titles and one extra column for row numbers; for example, 10
			// rows by 3 columns becomes an 11 by 4 grid.
			myGrid.Redim(twoDA.RowCount+1, twoDA.Columns.Count+1);

			//column index header
			myGrid[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("-");

			//build the title row
			for (int j = 0 ; j < twoDA.Columns.Count ; j++)
			{
				TwoDAColumn column = twoDA.Columns[j];
				myGrid[0, j+1] = new SourceGrid2.Cells.Real.ColumnHeader(column.Title);
			}

			//build the rows
			for (int j = 0 ; j < twoDA.Columns.Count ; j++)
			{
				TwoDAColumn column = twoDA.Columns[j];

				for (int i = 0 ; i < twoDA.RowCount ; i++)
				{
					//row index header
					myGrid[i+1, 0] = new RowHeader(i);

					//normal cell value
					myGrid[i+1, j+1] = new Cell(column.LiteralValue(i), typeof(string));
				}
			}

			myGrid.AutoSize();
		}

		#region 2da properties

		public TwoDAFile File
		{
			get
			{
				return twoDA;
			}

			set
			{
				twoDA = value;
				SetupTwoDAView();
			}
        }

        #endregion

        #region events
        void cell_Changed(object sender, SourceGrid2.SelectionChangeEventArgs e_)
        {
            // Delete is enabled only while the selection is non-empty.
            myDeleteButton.Enabled = (myGrid.Selection.Count != 0);
        }

		#endregion

		#region toolbar buttons
		/// <summary>
		/// Sorts the data rows ascending by column 0 (the row numbers), excluding header row 0, so
		/// added or reordered rows are saved in index order. The columns are then rebuilt from
		/// display text, with titles from row 0 and values from rows 1 onward, skipping column 0.
		/// The file is written to BaseDirectory/repository directory/File.Name, preferring the user
		/// override directory over the override directory.
		/// </summary>
		void onClickSave()
		{
			//Reset the order back to the orignal
			SourceGrid2.Position originalPosition = myGrid.CompleteRange.Start;
			SourceGrid2.Range rangeToSort = new SourceGrid2.Range(originalPosition.Row + 1,myGrid.CompleteRange.Start.Column, myGrid.CompleteRange.End.Row,myGrid.CompleteRange.End.Column);
			myGrid.SortRangeRows(rangeToSort, 0, true, null);

			twoDA.Columns.Clear();
			for (int col = 1; col < myGrid.Columns.Count; col++)
			{
				TwoDAColumn column = new TwoDAColumn(myGrid[0,col].DisplayText, twoDA);
				for (int row = 1; row < myGrid.Rows.Count; row++)
				{
					column.Add(myGrid[row, col].DisplayText);
				}
				twoDA.Columns.Add(column);
			}

			NWN2ResourceManager instance = NWN2ResourceManager.Instance;

			DirectoryResourceRepository repository = instance.UserOverrideDirectory;
			if (repository == null)
				repository = instance.OverrideDirectory;

			if (repository != null)
			{
				twoDA.Save(Path.Combine(Path.Combine(instance.BaseDirectory, repository.DirectoryName), File.Name));
			}
			else
			{
				MessageBox.Show(RMManager.GetString(this.GetType(), "NWN2EffExceptionNeedOverride"));
			}
		}

		void onClickSave(object sender, System.EventArgs e)
		{
			onClickSave();
		}

		void onClickAdd(object sender, System.EventArgs e)
		{
			myGrid.AddRow();
		}

		/// <summary>
		/// Removes only the first selected row, then renumbers the row headers to close the gap.
		/// </summary>
		void onClickDelete(object sender, System.EventArgs e)
		{
			//Work with selection rather than the current selected cell, because current 
			//selected cell is null if the current cell is hidden.
			myGrid.Rows.Remove(myGrid.Selection.SelectedRows[0].Index);
			myGrid.SetupRowHeaderNumbers();
		}
		#endregion
	}
}

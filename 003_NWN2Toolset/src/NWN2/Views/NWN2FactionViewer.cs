/*
 * Edits a module's faction table: a list with a property grid for single factions, and a grid of
 * standings between pairs of factions. The grid and list are built when the control loads. They
 * are rebuilt from the data whenever the faction collection raises an insert, remove or clear
 * event, or whenever a faction property changes. Adding or removing a faction therefore only
 * changes the collection and lets those events refresh the display. Editing a grid cell writes the
 * standing straight into the faction data. SaveContents writes that data to the module's factions
 * file and records any failure for Close to check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;


using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.OEIMath;
using OEIShared.IO;
using OEIShared.IO.GFF;

using NWN2Toolset;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Factions;

using ExoNet;
using ExoNet.Common;

using SourceGrid2;
using SourceGrid2.Cells.Real;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Summary description for NWN2FactionViewer.
	/// </summary>
	public class NWN2FactionViewer : System.Windows.Forms.UserControl, INWN2Viewer, OEIShared.UI.IClipboardSupport
	{
		#region Window Data
		/// <summary>
		/// Designer component container, disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// The faction data being edited; it is set once in the constructor and is also what
		/// Faction, ViewedResource and UndoAssociatedObject return.
		/// </summary>
		private NWN2FactionData m_Faction = null;

		// Set when the last SaveContents failed with an error.
		private bool m_bSaveFailed;

		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.ColumnHeader columnName;
		/// <summary>
		/// Holds the create and remove buttons, which InitializeComponent wires to
		/// OnCreateNewFaction and OnRemoveFaction.
		/// </summary>
		private TD.SandBar.ToolBar toolBar1;
		private TD.SandBar.ButtonItem createFaction;
		private TD.SandBar.ButtonItem removeFaction;
		public Crownwood.DotNetMagic.Controls.TabPage TabPage;
		private System.Windows.Forms.Panel panel3;
		private Crownwood.DotNetMagic.Controls.StatusBarControl statusBarControl1;
		/// <summary>
		/// Shows the hostile, allied or neutral text that OnSelectionChange sets for the selected
		/// standing cell.
		/// </summary>
		private Crownwood.DotNetMagic.Controls.StatusPanel statusPanelCell;


		#endregion Window Data

		#region Control Data

		// A pointer to the grid that's housing the cell array
		private SuperSourceGrid m_Grid = null;

		#endregion Control Data

		/// <summary>
		/// Initialization
		/// </summary>
		public NWN2FactionViewer( NWN2FactionData cFaction )
		{
			m_Faction = cFaction;
			InitializeComponent();
		}


		/// <summary>
		/// Runs on the control's Load event, not in the constructor, and builds the grid before
		/// SetupGrid and PopulateList, which both use it.
		/// </summary>
		private void InitializeGrid(object sender, System.EventArgs e)
		{
			try
			{
				m_Grid = new SuperSourceGrid();
				panel3.Controls.Add(m_Grid);
				m_Grid.Dock = DockStyle.Fill;
				m_Grid.Selection.SelectionChange += new SelectionChangeEventHandler(OnSelectionChange);
				m_Grid.BringToFront();


                // Insert, remove and clear on the collection all lead to a full rebuild of the
                // grid and list, so later adds and removes need no display code of their own.
                if (m_Faction != null)
                {
                    m_Faction.Factions.Inserted += new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.Faction_CollectionChangeEvent);
                    m_Faction.Factions.Removed += new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.Faction_CollectionChangeEvent);
                    m_Faction.Factions.Cleared += new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(this.Faction_CollectionClearEvent);
                }

                SetupGrid();
				PopulateList();
			}
			catch ( Exception lEx )
			{
				MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), "InitializeGridException") + lEx.ToString( ));
			}
		}

		/// <summary>
		/// Clean Up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

            // These three lines undo the subscriptions made in InitializeGrid, so the collection
            // no longer calls into a disposed viewer.
            m_Faction.Factions.Inserted -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.Faction_CollectionChangeEvent);
            m_Faction.Factions.Removed -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(this.Faction_CollectionChangeEvent);
            m_Faction.Factions.Cleared -= new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(this.Faction_CollectionClearEvent);

			if( disposing )
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region INWN2Viewer Implementations

		/// <summary>
		/// Called whenever this viewer is focused, should set toolbar/menu active, load accelerator keys, and so on
		/// </summary>
		public void OnViewerFocused()
		{

		}

		/// <summary>
		/// Called to save the contents of this viewer
		/// </summary>
		/// <returns>Returns whether to continue the application shutdown</returns>
		public OEIMessageBoxResult SaveContents( bool bAutoSave, OEIMessageBoxResult globalResult )
		{
			try
			{
				m_bSaveFailed = false;
				// Only manual saves go through the version-control hooks; autosaves write the file
				// directly.
				if ( !bAutoSave )
				{
					// True means the user hasn't opted out of the resource being saved, so preempt it
					if ( !NWN2ToolsetMainForm.VersionControlManager.OnResourceSaving(ViewedResource))
					{
						// Return the global return result so dialogs don't pop up more than once
						return globalResult;
					}
				}
				// Writes the whole faction table to factions.fac in the module repository
				// directory, replacing that file's contents.
				m_Faction.OEISerialize(Path.Combine(NWN2ToolsetMainForm.App.Module.Repository.DirectoryName, "factions.fac"));
				
				if ( !bAutoSave )
				{
					// True means the user hasn't opted out of the resource being saved, so notify them
					globalResult = NWN2ToolsetMainForm.VersionControlManager.OnResourceSaved(ViewedResource, globalResult);
				}					

				return globalResult;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				// Close reads this flag after calling SaveContents, because this method reports
				// errors only through the message box and not through its return value.
				m_bSaveFailed = true;
			}
			return globalResult;
		}

		/// <summary>
		/// Called to try and close this viewer
		/// </summary>
		public bool Close( bool bAttemptToSave )
		{
			try 
			{
				// SaveContents catches its own exceptions; a failed save keeps the viewer open, so
				// its changes are not lost.
				if (bAttemptToSave)
				{
					SaveContents(false, new OEIMessageBoxResult());
					if (m_bSaveFailed)
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			return false;
		}

		#endregion INWN2Viewer Implementations

		#region IClipboardSupport Implementation

		/// <summary>
		/// The viewer offers no clipboard operations: all three Can properties return false and
		/// Cut, Copy and Paste do nothing.
		/// </summary>
		public bool CanCut
		{
			get
			{
				return false;
			}
		}
		
		public bool CanCopy
		{
			get
			{
				return false;
			}
		}
		
		public bool CanPaste
		{
			get
			{
				return false;
			}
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

		public object UndoAssociatedObject
		{
			get
			{
				return Faction;
			}
		}


		#endregion IClipboardSupport Implementation

		#region INWN2Viewer Properties

		public object ViewedResource
		{
			get
			{
				return Faction;
			}

		}


		#endregion INWN2Viewer Properties


		#region Event Handlers

		private void Faction_CollectionChangeEvent( OEICollectionWithEvents collection, int index, object obj )
		{
			SetupGrid();
			PopulateList();
		}

		private void Faction_CollectionClearEvent( OEICollectionWithEvents collection )
		{
			SetupGrid();
			PopulateList();
		}


		#endregion Event Handlers

		/// <summary>
		/// Sets up the grid with the faction information
		/// </summary>
		private void SetupGrid( )
		{
			// The grid has one row per faction and one extra column. Row 0 doubles as the header
			// row, so editable rows start at faction index 1, and column c shows faction c-1.
			m_Grid.Redim(m_Faction.Factions.Count, m_Faction.Factions.Count + 1);

			m_Grid[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", SourceGrid2.VisualModels.Header.ColumnHeader, SourceGrid2.BehaviorModels.ColumnHeader.ResizeHeader);
			m_Grid.Columns[0].Width = 100;
			SourceGrid2.BehaviorModels.CustomEvents editChanged = new SourceGrid2.BehaviorModels.CustomEvents();
			editChanged.EditEnded +=new PositionCancelEventHandler(OnGridUpdate);

			for (int i = 0; i < m_Faction.Factions.Count; ++i)
			{
				RowHeader rowHeader = new RowHeader(m_Faction.Factions[i].Name);
				SourceGrid2.Cells.Real.ColumnHeader colHeader = new SourceGrid2.Cells.Real.ColumnHeader(m_Faction.Factions[i].Name, SourceGrid2.VisualModels.Header.ColumnHeader, SourceGrid2.BehaviorModels.ColumnHeader.ResizeHeader);
				if (i > 0)
				{
					m_Grid[i, 0] = rowHeader;
				}
				m_Grid[0, i + 1] = colHeader;

				if (i > 0)
				{
					for (int j = 0; j < m_Faction.Factions.Count; ++j)
					{
						// The cell at row i, column j+1 shows the standing of faction i toward
						// faction j. For example, row 2, column 1 shows GetStanding(2, 0).
						Cell cell = new Cell(m_Faction.GetStanding(i,j), typeof(int));
						cell.Behaviors.Add(editChanged);
						m_Grid[i, j + 1] = cell;
					}
				}
			}
		}

		/// <summary>
		/// Sets up the list of different factions
		/// </summary>
		private void PopulateList()
		{
			listView1.Items.Clear();
			for (int i = 0; i < m_Faction.Factions.Count; ++i )
			{
				ListViewItem lstItem = listView1.Items.Add(m_Faction.Factions[i].Name);
				lstItem.Tag = m_Faction.Factions[i];
			}
		}

		/// <summary>
		/// Updates the list highlight
		/// </summary>
		private void UpdateListSelection(int index)
		{
			// The grid row is used directly as the list index, because PopulateList adds factions
			// in collection order.
			listView1.Items[index].Selected = true;
		}

		/// <summary>
		/// Updates the list highlight whenever grid selection changes
		/// </summary>
		private void OnSelectionChange(object sender, SelectionChangeEventArgs e)
		{
			// Any selection starting below the header row highlights the faction in that row.
			if (e.Range.RowsCount > 0 && !e.Range.Start.Equals(Position.Empty) && e.Range.Start.Row > 0)
			{
				UpdateListSelection(e.Range.Start.Row);
			}

			// The status text is set only for a single selected data cell. A standing at or below
			// the hostile threshold reads as hostile, one at or above the friendly threshold as
			// allied, and anything between as neutral.
			if (e.Range.RowsCount == 1 && e.Range.ColumnsCount == 1 && e.Range.Start.Row > 0 && e.Range.Start.Column > 0)
			{
				int currentRelation = m_Faction.GetStanding(e.Range.Start.Row, e.Range.Start.Column - 1);
				NWN2Faction Fact1 = m_Faction.Factions[e.Range.Start.Row];
				NWN2Faction Fact2 = m_Faction.Factions[e.Range.Start.Column - 1];
				if (currentRelation <= NWN2Faction.FACTION_STANDING_HOSTILE_THRESHDHOLD)
				{
					statusPanelCell.Text = string.Format(OEILocalization.RMManager.GetString(GetType(), "FactionHostile"), Fact1.Name, Fact2.Name);
				}
				else if (currentRelation >= NWN2Faction.FACTION_STANDING_FRIENDLY_THRESHOLD)
				{
					statusPanelCell.Text = string.Format(OEILocalization.RMManager.GetString(GetType(), "FactionAllied"), Fact1.Name, Fact2.Name);
				}
				else
				{
					statusPanelCell.Text = string.Format(OEILocalization.RMManager.GetString(GetType(), "FactionNeutral"), Fact1.Name, Fact2.Name);
				}
			}
			else
			{
				statusPanelCell.Text = "";
			}
		}

		/// <summary>
		/// Updates the list selection and property grid whenever the list selection changes
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( listView1.SelectedItems.Count == 0 )
			{
				propertyGrid1.SelectedObjects = null;
				removeFaction.Enabled = false;
				return;
			}
			// The Tag set in PopulateList holds the faction, so the property grid edits that
			// faction object directly.
			propertyGrid1.SelectedObjects = new Object[] { listView1.SelectedItems[0].Tag };
			removeFaction.Enabled = true;
		}

		/// <summary>
		/// Called whenever a propertygrid setting is changed.
		/// </summary>
		private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Rebuilt because faction names appear in the grid headers and list items.
			SetupGrid();
			PopulateList();
		}

		/// <summary>
		/// Called whenever a grid cell is updated
		/// </summary>
		private void OnGridUpdate( object sender, PositionCancelEventArgs e )
		{
			object oldVal = e.Cell.GetValue(e.Position);
			try
			{
				// Text that does not parse as an integer throws here; the empty catch block then
				// leaves the stored standing unchanged.
				int newVal = int.Parse(e.Cell.GetDisplayText(e.Position));
				// Column minus one maps the grid column back to the faction index, matching the
				// layout built in SetupGrid.
				m_Faction.SetStanding(e.Position.Row, e.Position.Column - 1, newVal);
			}
			catch ( Exception )
			{
			}
	
		}
				
		/// <summary>
		/// Called to add a faction
		/// </summary>
		private void OnCreateNewFaction(object sender, EventArgs e)
		{
			string strName = "New";
			bool bDefault = false;
			NWN2Faction newFaction = new NWN2Faction(strName, bDefault);
			// The new ID equals the count before the add. For example, with five factions the new
			// one gets ID 5. The Add call then fires Inserted, which rebuilds the grid and list.
			newFaction.ID = (uint)m_Faction.Factions.Count;
			m_Faction.Factions.Add(newFaction);
		}
		
		/// <summary>
		/// Called to remove a faction
		/// </summary>
		private void OnRemoveFaction(object sender, EventArgs e)
		{
			// Removal fires Removed, which rebuilds the display; factions marked Default are left
			// in place.
			if ( listView1.SelectedItems.Count > 0 )
			{
				ListViewItem lstItem = listView1.SelectedItems[0]; 
				NWN2Faction fac = lstItem.Tag as NWN2Faction;
				//We shouldn't allow them to remove the default factions
				if(!fac.Default)
					m_Faction.Factions.Remove( fac );
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2FactionViewer));
			this.panel2 = new System.Windows.Forms.Panel();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.createFaction = new TD.SandBar.ButtonItem();
			this.removeFaction = new TD.SandBar.ButtonItem();
			this.panel3 = new System.Windows.Forms.Panel();
			this.statusBarControl1 = new Crownwood.DotNetMagic.Controls.StatusBarControl();
			this.statusPanelCell = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.listView1);
			this.panel2.Controls.Add(this.splitter1);
			this.panel2.Controls.Add(this.propertyGrid1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName});
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnName
			// 
			resources.ApplyResources(this.columnName, "columnName");
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// propertyGrid1
			// 
			resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// toolBar1
			// 
			this.toolBar1.Guid = new System.Guid("d1d0d1da-d0da-d1d0-eada-d1d0d1ddb7dd");
			this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.createFaction,
            this.removeFaction});
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.Name = "toolBar1";
			// 
			// createFaction
			// 
			resources.ApplyResources(this.createFaction, "createFaction");
			this.createFaction.Activate += new System.EventHandler(this.OnCreateNewFaction);
			// 
			// removeFaction
			// 
			this.removeFaction.Enabled = false;
			resources.ApplyResources(this.removeFaction, "removeFaction");
			this.removeFaction.Activate += new System.EventHandler(this.OnRemoveFaction);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.statusBarControl1);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// statusBarControl1
			// 
			resources.ApplyResources(this.statusBarControl1, "statusBarControl1");
			this.statusBarControl1.Name = "statusBarControl1";
			this.statusBarControl1.SizingGrip = false;
			this.statusBarControl1.StatusPanels.AddRange(new Crownwood.DotNetMagic.Controls.StatusPanel[] {
            this.statusPanelCell});
			this.statusBarControl1.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2003;
			// 
			// statusPanelCell
			// 
			resources.ApplyResources(this.statusPanelCell, "statusPanelCell");
			this.statusPanelCell.AutoSizing = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusPanelCell.Name = "statusPanelCell";
			// 
			// NWN2FactionViewer
			// 
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.toolBar1);
			this.Name = "NWN2FactionViewer";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.InitializeGrid);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Accessors
		public NWN2FactionData Faction
		{
			get
			{
				return m_Faction;
			}
		}
		#endregion
	}
}

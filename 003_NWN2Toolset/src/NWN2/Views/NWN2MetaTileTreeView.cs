/*
 * Shows the meta tiles from the "mettilelist" 2DA as a tree, grouped under terrain names taken
 * from "gentilelist". LoadTileData rebuilds the tree and stores each tile's mettilelist row in its
 * leaf's Tag. GetSelectedTile turns a single selected leaf into a 2DA reference to that row. The
 * tree's key-up, double-click and selection events are re-raised with this control as the sender.
 * A plain click also raises SelectedIndexChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DWORD=System.UInt32;
using System.Collections.Generic;
using OEIShared.UI;
using GlacialComponents.Controls.GlacialTreeList;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Views
{
	public class NWN2MetaTileTreeView: System.Windows.Forms.UserControl
	{
		#region Events
		
		
		[OEILocalization.OEICategoryAttribute( typeof(NWN2ToolsetResourceDummy), "Key" )]
		public event KeyEventHandler TreeKeyUp;

		private void Tree_KeyUp( object oSender, KeyEventArgs eArgs )
		{
			if (TreeKeyUp != null)
				TreeKeyUp(this, eArgs);
		}
		
		[OEILocalization.OEICategoryAttribute( typeof(NWN2ToolsetResourceDummy), "Action" )]
		public event EventHandler TreeDoubleClick;

		private void Tree_DoubleClick( object oSender, System.EventArgs eArgs )
		{
			if (TreeDoubleClick != null)
				TreeDoubleClick(this, eArgs);
		}

		[OEILocalization.OEICategoryAttribute( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
		public new event GTSelectionChangedEventHandler SelectedIndexChanged;

		private void Tree_SelectedIndexChanged( object oSender, GTSelectionChangedEventArgs eArgs )
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, eArgs);
		}
		#endregion
		
		
		public NWN2MetaTileTreeView()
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
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
#region Designer code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn name_column = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2.Views.NWN2MetaTileTreeView));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn id_column = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn x_column = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn y_column = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.m_Tree = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.SuspendLayout();
			// 
			// name_column
			// 
			name_column.ImageIndex = -1;
			name_column.Name = "name_column";
			resources.ApplyResources(name_column, "name_column");
			name_column.Width = 200;
			// 
			// id_column
			// 
			id_column.ImageIndex = -1;
			id_column.Name = "id_column";
			resources.ApplyResources(id_column, "id_column");
			id_column.Width = 40;
			// 
			// x_column
			// 
			x_column.ImageIndex = -1;
			x_column.Name = "x_column";
			resources.ApplyResources(x_column, "x_column");
			x_column.Width = 40;
			// 
			// y_column
			// 
			y_column.ImageIndex = -1;
			y_column.Name = "y_column";
			resources.ApplyResources(y_column, "y_column");
			y_column.Width = 40;
			this.m_Tree.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            name_column,
            id_column,
            x_column,
            y_column});
			resources.ApplyResources(this.m_Tree, "m_Tree");
			this.m_Tree.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.m_Tree.Name = "m_Tree";
			this.m_Tree.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_Tree.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_Tree.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_Tree.Click += new System.EventHandler(this.Tree_DoClick);
			this.m_Tree.SelectedIndexChanged += new GTSelectionChangedEventHandler(this.Tree_SelectedIndexChanged);
			this.m_Tree.DoubleClick += new EventHandler(this.Tree_DoubleClick);
			this.m_Tree.KeyUp += new KeyEventHandler(this.Tree_KeyUp);
			// 
			// NWN2MetaTileTreeView
			// 
			this.Controls.Add(this.m_Tree);
			this.Name = "NWN2MetaTileTreeView";
			this.ResumeLayout(false);

		}
#endregion
		

		public void LoadTileData()
		{
			this.m_Tree.Nodes.Clear();
			TwoDAFile mettilelist = TwoDAManager.Instance.Get("mettilelist");
			TwoDAFile gentilelist = TwoDAManager.Instance.Get("gentilelist");
			TwoDAColumn subtileList = mettilelist.Columns["SUBTILELIST"];
			TwoDAColumn terrain = mettilelist.Columns["TERRAIN"];
			TwoDAColumn x = mettilelist.Columns["S_X"];
			TwoDAColumn y = mettilelist.Columns["S_Y"];
			TwoDAColumn genterrain = gentilelist.Columns["TERRAIN"];
			TwoDAColumn gensubtile = gentilelist.Columns["SUBTILELIST"];

			int nameindex = m_Tree.Columns.GetColumnIndex("name_column");
			int idindex = m_Tree.Columns.GetColumnIndex("id_column");
			int xindex = m_Tree.Columns.GetColumnIndex("x_column");
			int yindex = m_Tree.Columns.GetColumnIndex("y_column");

			for( int i = 0; i < mettilelist.RowCount; i++ )
			{
				// Rows with an empty TERRAIN value get no node.
				string terrainvalue = terrain[i].ToString();
				if( terrainvalue.Length == 0 )
					continue;

				string terrainname = string.Empty;
				int index = 0;
				// Finds the first gentilelist row with the same TERRAIN. For example, with TERRAIN
				// "3" on gentilelist row 2 whose SUBTILELIST is "Grass", the tile goes under
				// "Grass". With no match, index ends at RowCount, and if that read throws, the
				// group name stays empty.
				for( index = 0; index < gentilelist.RowCount; index++ )
				{
					if( genterrain[index].ToString() == terrainvalue )
						break;
				}
				try
				{
					terrainname = gensubtile[index];
				}
				catch( Exception )
				{
					//nothing
				}

				// Groups are matched by text among top-level nodes, so all tiles whose terrain
				// resolves to the same name share one parent.
				GTLTreeNode parent = GetNodeFromText( m_Tree.Nodes, terrainname );
				if( parent == null )
				{
					parent = new GTLTreeNode(terrainname);
					m_Tree.Nodes.Add(parent);
				}

				GTLTreeNode node = new GTLTreeNode();
				// The row index stored here is what GetSelectedTile reads back.
				node.Tag = i;

				string nodename = string.Empty;
				try
				{ 
					nodename = subtileList[i];
				}
				catch( Exception )
				{
					// A row whose subtile name cannot be read is skipped, but a parent created for
					// it stays in the tree.
					continue;
				}
				parent.Nodes.Add(node);
				// Cell values are placed by looking up the column index for each column name.
				node.SubItems.Insert( nameindex, nodename  );
				node.SubItems.Insert( idindex, terrain[i].ToString() );
				node.SubItems.Insert( xindex, x[i].ToString() );
				node.SubItems.Insert( yindex, y[i].ToString() );
			}
			m_Tree.CollapseAll();
		}

		public TwoDAReference GetSelectedTile()
		{
			// Only a single leaf qualifies, so group nodes and multiple selections return null.
			if( m_Tree.SelectedNodes.Count == 1 && 
				m_Tree.SelectedNodes[0] is GTLTreeNode && 
				((GTLTreeNode)m_Tree.SelectedNodes[0]).Nodes.Count == 0 )
			{
				int key = m_Tree.Columns.GetColumnIndex("name_column");
				TwoDAReference twodaref = new TwoDAReference("mettilelist", "SUBTILELIST", true);
				twodaref.Row = (int)((GTLTreeNode)m_Tree.SelectedNodes[0]).Tag;
				return twodaref;
			}
			return null;
		}
		
		/// <summary>
		/// Returns the first top-level node with exactly this text, or null; the loop runs once for
		/// each tile row.
		/// </summary>
		private GTLTreeNode GetNodeFromText( GTLTreeNodeCollection col, string val )
		{
				foreach( GTLTreeNode node in col )
				{
					if( node.Text == val )
					{
						return(node);
					}
				}
				return null;
		}

		
		/// <summary>
		/// Re-raises SelectedIndexChanged for the first selected node, passing its Selected state
		/// as both the old and the new value.
		/// </summary>
		private void Tree_DoClick( object sender, System.EventArgs e )
		{
			if( m_Tree.SelectedNodes == null || m_Tree.SelectedNodes.Count == 0 )
				return;

			if( SelectedIndexChanged != null)
			{
				GTLTreeNode selected = m_Tree.SelectedNodes[0] as GTLTreeNode;
				SelectedIndexChanged( this, new GTSelectionChangedEventArgs( selected, selected.Selected, selected.Selected ) );
			}
		}

		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList m_Tree;
		private System.ComponentModel.IContainer components;
	}
}

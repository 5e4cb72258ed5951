/*
 * A user control wraps a GlacialTreeList and fills it from the "tileset" table. Each tile row is
 * grouped under a parent node named after a matching "tilesetterrainappearance" row. LoadTileData
 * stores each tile's row number in the leaf node's Tag, and GetSelectedTile reads that Tag back
 * into a TwoDAReference, so it returns nothing useful until the tree has been loaded.
 * GetDefaultTile and GetDefaultTileColor read the tables directly and never touch the tree. The
 * tree's key-up, double-click and selection events are re-raised with this control as sender, and
 * a click re-raises the selection event for the first selected node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using GlacialComponents.Controls.GlacialTreeList;

using OEIShared.IO;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Summary description for NWN2TileTreeView.
	/// </summary>
	public class NWN2TileTreeView : System.Windows.Forms.UserControl
	{
		
		#region Member Vars

		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList glacialTreeList;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Backing delegates for the public events below; the On... handlers invoke them with this
		/// control as sender instead of the inner tree.
		/// </summary>
		KeyEventHandler	_TreeKeyUp;
		EventHandler	_TreeDoubleClick;
		GTSelectionChangedEventHandler  _SelectedIndexChanged;

		#endregion

		#region Constructors

		public NWN2TileTreeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Construction and Destruction
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			this.components = new System.ComponentModel.Container();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn1 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2TileTreeView));
            GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn2 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn3 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn4 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
            this.glacialTreeList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
            this.SuspendLayout();
            // 
            // gtlColumn1
            // 
            gtlColumn1.ImageIndex = -1;
            gtlColumn1.Name = "columnName";
            resources.ApplyResources(gtlColumn1, "gtlColumn1");
            gtlColumn1.Width = 150;
            // 
            // gtlColumn2
            // 
            gtlColumn2.ImageIndex = -1;
            gtlColumn2.Name = "columnSoundEffects";
            resources.ApplyResources(gtlColumn2, "gtlColumn2");
            gtlColumn2.Width = 50;
            // 
            // gtlColumn3
            // 
            gtlColumn3.ImageIndex = -1;
            gtlColumn3.Name = "columnImage";
            resources.ApplyResources(gtlColumn3, "gtlColumn3");
            gtlColumn3.Width = 40;
            // 
            // gtlColumn4
            // 
            gtlColumn4.ImageIndex = -1;
            gtlColumn4.Name = "columnModel";
            resources.ApplyResources(gtlColumn4, "gtlColumn4");
            gtlColumn4.Width = 80;
            // 
            // glacialTreeList
            // 
            this.glacialTreeList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            gtlColumn1,
            gtlColumn2,
            gtlColumn3,
            gtlColumn4});
            resources.ApplyResources(this.glacialTreeList, "glacialTreeList");
            this.glacialTreeList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
            this.glacialTreeList.Name = "glacialTreeList";
            this.glacialTreeList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
            this.glacialTreeList.SelectionColor = System.Drawing.SystemColors.Highlight;
            this.glacialTreeList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
            this.glacialTreeList.Click += new System.EventHandler(this.TreeClick);
            this.glacialTreeList.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.TreeSelectedIndexChanged);
            this.glacialTreeList.DoubleClick += new System.EventHandler(this.OnTreeDoubleClick);
            this.glacialTreeList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnTreeKeyUp);
            // 
            // NWN2TileTreeView
            // 
            this.Controls.Add(this.glacialTreeList);
            this.Name = "NWN2TileTreeView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		/// <summary>
		/// Clears and rebuilds the whole tree, so calling it again replaces rather than appends
		/// nodes.
		/// </summary>
		public void LoadTileData()
		{
			this.glacialTreeList.Nodes.Clear();

			TwoDAFile tdaTileset = TwoDAManager.Instance.Get("tileset");
			TwoDAFile tdaTerrainAppearance = TwoDAManager.Instance.Get("tilesetterrainappearance");

			TwoDAColumn tdaColTileName       = tdaTileset.Columns["Name"];
			TwoDAColumn tdaColSoundEffects   = tdaTileset.Columns["SoundEffects"];
			TwoDAColumn tdaColImage          = tdaTileset.Columns["Image"];
			TwoDAColumn tdaColModel          = tdaTileset.Columns["Model"];

			TwoDAColumn tdaTerrainAppearanceName = tdaTerrainAppearance.Columns["Name"];

			TwoDAColumn tilesetterrainappearance_TerrainModifier = tdaTerrainAppearance.Columns["TerrainModifier"];

			//
			// Go through the Tileset.2DA list
			//
			int iColumnName          = this.glacialTreeList.Columns.GetColumnIndex("columnName");
			int iColumnImage         = this.glacialTreeList.Columns.GetColumnIndex("columnImage");
			int iColumnModel         = this.glacialTreeList.Columns.GetColumnIndex("columnModel");
			int iColumnSoundEffects  = this.glacialTreeList.Columns.GetColumnIndex("columnSoundEffects");

			// Each pass turns one tileset row into one leaf, except rows with an empty Image cell.
			for( int i=0; i<tdaTileset.RowCount; i++ )
			{
				string strTileTerrainAppearance = tdaColImage[i].ToString();
				if( strTileTerrainAppearance.Length == 0 )
				{	// Don't even show up in the file list
					continue;
				}

				
				// 
				// Find the TileTerrainAppearance in the tdaTileTerrainAppearance
				//	 

				string	strTerrainModifier = string.Empty;
				int		iTerrainModifier = 0;
				// Linear search for the appearance row whose TerrainModifier cell equals the
				// tile's Image cell; if none matches, the index ends at RowCount, one past the
				// last row.
				for( iTerrainModifier=0; iTerrainModifier<tdaTerrainAppearance.RowCount; iTerrainModifier++ )
				{
					if( tilesetterrainappearance_TerrainModifier[iTerrainModifier].ToString() == strTileTerrainAppearance.ToString() )
					{
						break;
					}
				}
				
				// Any exception while reading the name is swallowed, leaving strTerrainModifier
				// empty, so an unmatched tile is grouped under a parent whose text is empty.
				try
				{
					strTerrainModifier = tdaTerrainAppearanceName[iTerrainModifier];
				}
				catch( Exception )
				{
				}

				//
				// Look for first node with equal text
				//
				GTLTreeNode treeNodeRegion = FindNodeText( this.glacialTreeList.Nodes, strTerrainModifier );
				// FindNodeText searches only the top level, so tiles whose terrain names are equal
				// share one parent node, created the first time that name appears.
				if( treeNodeRegion == null )
				{
					treeNodeRegion = new GTLTreeNode( strTerrainModifier );
					
					this.glacialTreeList.Nodes.Add( treeNodeRegion );
				}

				//
				// There is a node for the tileset
				//
				GTLTreeNode treeNodeTileset = new GTLTreeNode();
				treeNodeRegion.Nodes.Add( treeNodeTileset );

				// The tileset row index, later cast back with (int) in GetSelectedTile.
				treeNodeTileset.Tag = i;
				
				string strName = string.Empty;
				try
				{
					strName = tdaColTileName[i];
				}
				catch( Exception )
				{
				}

				System.Drawing.Bitmap bmpImage = null;
				try
				{
					// The bitmap path comes from the SoundEffects cell: a cell "abc" loads
					// BaseDirectory\tileset\abc.bmp. Any failure in loading or cloning leaves
					// bmpImage null.
					System.Drawing.Bitmap bmpRaw = new System.Drawing.Bitmap( System.IO.Path.Combine(ResourceManager.Instance.BaseDirectory, "tileset\\" + tdaColSoundEffects[i].ToString() + ".bmp") );
					bmpImage = bmpRaw.Clone() as System.Drawing.Bitmap;
					bmpRaw.Dispose();
				}
				catch
				{}

				// Sub-items are inserted at the indexes looked up by column name, in the same
				// order the four columns were added in InitializeComponent: name, sound effects,
				// image, model.
				treeNodeTileset.SubItems.Insert(iColumnName, strName);

				// Without a bitmap, the SoundEffects column shows the raw cell text instead of a
				// picture.
				if( bmpImage == null )
				{
					treeNodeTileset.SubItems.Insert(iColumnSoundEffects, tdaColSoundEffects[i].ToString());
				}
				else
				{
					// Multiplies both DPI values by 1.75, e.g. 96 becomes 168; the pixel data
					// itself is unchanged.
					bmpImage.SetResolution(bmpImage.HorizontalResolution*1.75f, bmpImage.VerticalResolution*1.75f);

					GTLSubItem subItem = new GTLSubItem();

					subItem.Image = bmpImage;
					subItem.ImageAlignment = System.Windows.Forms.HorizontalAlignment.Center;

					treeNodeTileset.SubItems.Insert(iColumnSoundEffects, subItem);
				}
				
				treeNodeTileset.SubItems.Insert(iColumnImage,       tdaColImage[i].ToString());
				treeNodeTileset.SubItems.Insert(iColumnModel,       tdaColModel[i].ToString());
			}

			// Groups start collapsed, and the row height is set to 35 only after all nodes are
			// added.
			this.glacialTreeList.CollapseAll();
			this.glacialTreeList.MinimumItemHeight = 35;
			this.glacialTreeList.ItemHeight = 35;
		}

		/// <summary>
		/// Returns a reference only when exactly one node is selected and it has no children,
		/// meaning a tile leaf rather than a terrain group; otherwise it returns null.
		/// </summary>
		public TwoDAReference GetSelectedTile()
		{
			if( this.glacialTreeList.SelectedNodes != null && this.glacialTreeList.SelectedNodes.Count == 1 )
			{
				GTLTreeNode treeNode = ( this.glacialTreeList.SelectedNodes[0] ) as GTLTreeNode;
				if( treeNode != null && treeNode.Nodes.Count == 0 )
				{
					int			iColumnName	= this.glacialTreeList.Columns.GetColumnIndex("columnName");
					TwoDAReference tile	= new TwoDAReference("tileset","Name", true);
					// Tag holds the tileset row set by LoadTileData.
					tile.Row = (int)treeNode.Tag;
					return tile;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first tileset row whose TerrainModifier cell is literally "****", or null
		/// when no row has that value.
		/// </summary>
		public TwoDAReference GetDefaultTile()
		{
			TwoDAFile	tdaTileSet = TwoDAManager.Instance.Get("tileset");
			TwoDAColumn tdaTerrainArea = tdaTileSet.Columns["TerrainModifier"];

			for( int iTile = 0; iTile < tdaTileSet.RowCount; iTile++ )
			{
				string cellTerrainArea = tdaTerrainArea[iTile].ToString();

				if( cellTerrainArea == "****" ) // the ultimate fallback
				{
					TwoDAReference tTile			= new TwoDAReference( "tileset", "Name", true );
					tTile.Row						= iTile;
					return tTile;
				}
			}

			return null;
		}


		/// <summary>
		/// Reads the tile's TerrainModifier cell from "tileset" or, when bMeta is true, from
		/// "metatileset". It then finds the first appearance row whose Name equals that cell. This
		/// matches on Name, while LoadTileData matches on the TerrainModifier column. If no row
		/// matches, both tints are left as they were.
		/// </summary>
		public void GetDefaultTileColor(TwoDAReference cTile, bool bMeta, ref OEIShared.Utils.OEITintSet cWallTint, ref OEIShared.Utils.OEITintSet cFloorTint)
		{
			TwoDAFile tdaTileset = null;
			if (!bMeta)
			{
				tdaTileset = TwoDAManager.Instance.Get("tileset");
			}
			else
			{
				tdaTileset = TwoDAManager.Instance.Get("metatileset");
			}
			TwoDAColumn colTerrainApperance = tdaTileset.Columns["TerrainModifier"];

			TwoDAFile tdaTerrainAppearance = TwoDAManager.Instance.Get("tilesetterrainappearance");
			string cellTerrainApperance = colTerrainApperance[cTile.Row];
			
			for( int iRow = 0; iRow < tdaTerrainAppearance.RowCount; iRow++ )
			{
				TwoDAColumn cTerrainApperance = tdaTerrainAppearance.Columns["Name"];
				if( cTerrainApperance[iRow] == cellTerrainApperance )
				{
					// Colors are parsed in order: wall 1, floor 1, wall 2, floor 2, wall 3, floor
					// 3. byte.Parse rejects text outside 0 to 255, such as "256". On the first
					// failure the remaining colors keep their old values, while earlier ones stay
					// assigned.
					try
					{
						byte A1 = byte.Parse(tdaTerrainAppearance.Columns["WallRed1"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						byte A2 = byte.Parse(tdaTerrainAppearance.Columns["WallGreen1"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						byte A3 = byte.Parse(tdaTerrainAppearance.Columns["WallBlue1"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						// The three-argument FromArgb yields a fully opaque color.
						cWallTint.Color1 = System.Drawing.Color.FromArgb(A1, A2, A3);

						A1 = byte.Parse(tdaTerrainAppearance.Columns["TileRed1"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A2 = byte.Parse(tdaTerrainAppearance.Columns["TileGreen1"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A3 = byte.Parse(tdaTerrainAppearance.Columns["TileBlue1"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						cFloorTint.Color1 = System.Drawing.Color.FromArgb(A1, A2, A3);

						A1 = byte.Parse(tdaTerrainAppearance.Columns["WallRed2"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A2 = byte.Parse(tdaTerrainAppearance.Columns["WallGreen2"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A3 = byte.Parse(tdaTerrainAppearance.Columns["WallBlue2"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						cWallTint.Color2 = System.Drawing.Color.FromArgb(A1, A2, A3);

						A1 = byte.Parse(tdaTerrainAppearance.Columns["TileRed2"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A2 = byte.Parse(tdaTerrainAppearance.Columns["TileGreen2"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A3 = byte.Parse(tdaTerrainAppearance.Columns["TileBlue2"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						cFloorTint.Color2 = System.Drawing.Color.FromArgb(A1, A2, A3);

						A1 = byte.Parse(tdaTerrainAppearance.Columns["WallRed3"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A2 = byte.Parse(tdaTerrainAppearance.Columns["WallGreen3"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A3 = byte.Parse(tdaTerrainAppearance.Columns["WallBlue3"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						cWallTint.Color3 = System.Drawing.Color.FromArgb(A1, A2, A3);

						A1 = byte.Parse(tdaTerrainAppearance.Columns["TileRed3"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A2 = byte.Parse(tdaTerrainAppearance.Columns["TileGreen3"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						A3 = byte.Parse(tdaTerrainAppearance.Columns["TileBlue3"][iRow], System.Globalization.NumberFormatInfo.InvariantInfo);
						cFloorTint.Color3 = System.Drawing.Color.FromArgb(A1, A2, A3);
					}
					catch (Exception )
					{}
					// Returns after the first matching row whether or not parsing succeeded.
					return;
				}
			}
		}

		/// <summary>
		/// Returns the first node in the given collection whose Text equals strSearch exactly. It
		/// does not descend into child nodes, and returns null when there is no match.
		/// </summary>
		private GTLTreeNode  FindNodeText(GTLTreeNodeCollection treeNodeColl, string strSearch)
		{
			foreach( GTLTreeNode treeNode in treeNodeColl  )
			{
				if( treeNode.Text == strSearch )
				{
					return treeNode;
				}
			}

			return null;
		}


		#region Events - Reraise

		#region KeyUp

		[OEILocalization.OEICategory( typeof(NWN2ToolsetResourceDummy), "Key")]
		public event KeyEventHandler TreeKeyUp
		{
			add
			{
				_TreeKeyUp+=value;
			}
			remove
			{
				_TreeKeyUp-=value;
			}
		}

		/// <summary>
		/// Re-raises with this control as sender so subscribers never see the inner tree.
		/// </summary>
		private void OnTreeKeyUp(object sender, KeyEventArgs e)
		{
			if( _TreeKeyUp != null )
			{
				_TreeKeyUp( this, e );
			}
		}

		#endregion

		#region DoubleClick

		[OEILocalization.OEICategory( typeof(NWN2ToolsetResourceDummy), "Action")]
		public event EventHandler TreeDoubleClick
		{
			add
			{
				_TreeDoubleClick+=value;
			}
			remove
			{
				_TreeDoubleClick-=value;
			}
		}

		/// <summary>
		/// Re-raises the inner tree's double click with this control as sender.
		/// </summary>
		private void OnTreeDoubleClick(object sender, EventArgs e)
		{
			if( _TreeDoubleClick != null )
			{
				_TreeDoubleClick( this, e );
			}
		}

		#endregion

		#region SelectedIndexChanged

		[OEILocalization.OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public event GTSelectionChangedEventHandler SelectedIndexChanged
		{
			add
			{
				_SelectedIndexChanged+=value;
			}
			remove
			{
				_SelectedIndexChanged-=value;
			}
		}

		/// <summary>
		/// Forwards the inner tree's selection change, keeping its event arguments but replacing
		/// the sender.
		/// </summary>
		private void TreeSelectedIndexChanged( object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
		{
			if( _SelectedIndexChanged != null )
			{
				_SelectedIndexChanged( this, e );
			}
		}
		#endregion

		#region SelectedIndexChanged - Hack to get GT to send updates to its nodes

		/// <summary>
		/// Returns early when nothing is selected, so subscribers only get an event with a node.
		/// </summary>
		private void TreeClick(object sender, EventArgs e)
		{
			if (this.glacialTreeList.SelectedNodes == null || this.glacialTreeList.SelectedNodes.Count == 0)
			{
				return;
			}
			// Click causes us to reraise the SelectedIndex changed event
			// We need to do this to make sure GT's Tree::Node system is
			// updated with whatever node the user has selected.

			if (_SelectedIndexChanged != null)
			{
				GTLTreeNode selectedTreeNode = (this.glacialTreeList.SelectedNodes[0]) as GTLTreeNode;

				// The node's current Selected state is passed for both arguments of the event.
				_SelectedIndexChanged(this, new GTSelectionChangedEventArgs(selectedTreeNode, selectedTreeNode.Selected,selectedTreeNode.Selected));
			}
		}
		#endregion
		#endregion
	}
}

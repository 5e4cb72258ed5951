/*
 * Shows two tile trees as tabs, one for regular tilesets and one for meta-tilesets, and turns a
 * single tile selection into a property-panel entry and a mouse ghost for painting in the active
 * area viewer. The constructor only builds the controls, so Initialize must be called afterwards
 * to load tile data, add the two tab pages and publish the default tile appearance. Both trees
 * share OnNodeSelected, which checks the active tab to choose between the "tileset" and
 * "metatileset" tables. Tabs cannot be closed, because every close request is cancelled.
 */
using System.ComponentModel;
using System.Drawing;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;

using OEIShared.IO.TwoDA;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views.Input;

namespace NWN2Toolset.NWN2.Views
{
	public class NWN2TileView : System.Windows.Forms.UserControl
	{

		private NWN2TileTreeView m_UserTiles;
		private TabbedGroups m_TileTabs;
		private System.ComponentModel.Container components = null;
		private NWN2MetaTileTreeView m_MetaTiles;

		#region construction

		public NWN2TileView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		//HACK: to get around WinForms.InitializeComponent crappy managing of depenedence order
		public void Initialize()
		{
			// Tile data is loaded before the pages are added and before GetDefaultTile is read, so
			// the default appearance comes from the loaded data.
			m_UserTiles.LoadTileData();
			m_MetaTiles.LoadTileData();

			TabPage MainTileTreePage = new TabPage(OEILocalization.RMManager.GetString(this.GetType(),"strYourTilesets"), m_UserTiles);
			m_TileTabs.ActiveLeaf.TabPages.Add(MainTileTreePage);

			TabPage MetaTilesPage = new TabPage(OEILocalization.RMManager.GetString(this.GetType(), "stryourMetaTileSets"), m_MetaTiles);
			m_TileTabs.ActiveLeaf.TabPages.Add(MetaTilesPage);

			// This is a static field of NWN2GameAreaTileData, so it is set for that type as a
			// whole rather than for one instance.
			NWN2GameAreaTileData.ms_cDefaultAppearance = m_UserTiles.GetDefaultTile();
			m_TileTabs.Style = VisualStyle.IDE;
		}


		#endregion

		#region interface

		/// <summary>
		/// Any active tab whose control is not the user tree falls through to the meta-tile tree.
		/// </summary>
		public TwoDAReference GetSelectedTile()
		{
			if (m_TileTabs.ActiveTabPage.Control == m_UserTiles)
			{
				return m_UserTiles.GetSelectedTile();
			}
			else
			{
				return m_MetaTiles.GetSelectedTile();
			}
		}

		#endregion
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2TileView));
			this.m_TileTabs = new Crownwood.DotNetMagic.Controls.TabbedGroups();
			this.m_MetaTiles = new NWN2MetaTileTreeView();
			this.m_UserTiles = new NWN2TileTreeView();
			((System.ComponentModel.ISupportInitialize)(this.m_TileTabs)).BeginInit();
			this.SuspendLayout();
			// 
			// m_TileTabs
			// 
			this.m_TileTabs.AllowDrop = true;
			this.m_TileTabs.AtLeastOneLeaf = true;
			resources.ApplyResources(this.m_TileTabs, "m_TileTabs");
			this.m_TileTabs.Name = "m_TileTabs";
			this.m_TileTabs.ProminentLeaf = null;
			this.m_TileTabs.ResizeBarColor = System.Drawing.SystemColors.Control;
			this.m_TileTabs.PageCloseRequest += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageCloseRequestHandler(this.OnPageClosed);
			// 
			// m_MetaTiles
			// 
			resources.ApplyResources(this.m_MetaTiles, "m_MetaTiles");
			this.m_MetaTiles.Name = "m_MetaTiles";
			this.m_MetaTiles.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.OnNodeSelected);
			// 
			// m_UserTiles
			// 
			resources.ApplyResources(this.m_UserTiles, "m_UserTiles");
			this.m_UserTiles.Name = "m_UserTiles";
			this.m_UserTiles.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.OnNodeSelected);
			// 
			// NWN2TileView
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_MetaTiles);
			this.Controls.Add(this.m_TileTabs);
			this.Controls.Add(this.m_UserTiles);
			this.Name = "NWN2TileView";
			((System.ComponentModel.ISupportInitialize)(this.m_TileTabs)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void OnNodeSelected(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e) 
		{
			// The mouse mode switches to tile selection even when the selection below is rejected.
			NWN2AreaViewer.MouseMode = MouseMode.SelectTiles;

			int iSelectCount = 0;
			foreach(GlacialComponents.Controls.GlacialTreeList.GTLTreeNode Node in e.TreeNode.GlacialTreeList.SelectedNodes)
			{
				if (Node.Tag is int)
				{
					iSelectCount++;
				}
			}

			// Zero or several tile nodes show only a message in an empty property panel and stop,
			// so past this point exactly one node has an int Tag.
			if (iSelectCount != 1)
			{
				NWN2ToolsetMainForm.App.CreateNewPropertyPanel(null,
					null, 
					false, 
					OEILocalization.RMManager.GetString(this.GetType(), "stryouveSelectedAFolderOrMultipleTilesetentriesPleaseSelectASingleTileToPlaceOnTheMapOrASingleFolderToOpenOrCloseIt") );
				return;
			}

			// The length is always 1 here.
			NWN2GameAreaTileData[] aTileData = new NWN2GameAreaTileData[iSelectCount];

			int index = 0;
			System.Text.StringBuilder cValueList = new System.Text.StringBuilder();
			foreach(GlacialComponents.Controls.GlacialTreeList.GTLTreeNode Node in e.TreeNode.GlacialTreeList.SelectedNodes)
			{
				if (Node.Tag is int)
				{
					NWN2GameAreaTileData cTileData = new NWN2GameAreaTileData(null);
					cTileData.Position = new Microsoft.DirectX.Vector3(0.0f, 0.0f, 0.0f);

					TwoDAReference cAppearance;

					if (m_TileTabs.ActiveTabPage.Control == m_UserTiles)
					{
						cAppearance = new TwoDAReference("tileset", "appearance", true);
					}
					else
					{
						cTileData.MetaTile = true;
						cAppearance = new TwoDAReference("metatileset", "appearance", true);
					}

					// The node's int Tag is the row index into the chosen 2DA table.
					cAppearance.Row = (int)Node.Tag;
					if (cAppearance != null)
					{
						cTileData.Appearance = cAppearance;
					}
					aTileData[index++] = cTileData;
					cValueList.Append(cTileData.Appearance.ToString());
				}
				else
				{
					// Any selected node without an int Tag aborts the whole selection. For
					// example, one tile plus one folder gives a count of 1 and passes the check
					// above, but this loop then returns before any panel or ghost is set up.
					return;
				}
			}

			NWN2ToolsetMainForm.App.CreateNewPropertyPanel(aTileData, NWN2ToolsetMainForm.App.Module, false, cValueList.ToString());

			NWN2AreaViewer viewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			// The ghost is built only when the active viewer is an area viewer. Paint mode below
			// is set either way.
			if (viewer != null)
			{

				NWN2GameAreaTileData cMouseGhost = new NWN2GameAreaTileData(viewer.Area);
				cMouseGhost.Position = new Microsoft.DirectX.Vector3(0.0f, 0.0f, 0.0f);
				TwoDAReference cAppearance;
				if (m_TileTabs.ActiveTabPage.Control == m_UserTiles)
				{
					cMouseGhost.MetaTile = false;
					cAppearance = new TwoDAReference("tileset", "appearance", true);
				}
				else
				{
					cMouseGhost.MetaTile = true;
					cAppearance = new TwoDAReference("metatileset", "appearance", true);
				}


				// Every selected node passed the int check and the count is one, so
				// SelectedNodes[0] is the single tile.
				cAppearance.Row = (int)(e.TreeNode.GlacialTreeList.SelectedNodes[0] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag;
				cMouseGhost.Appearance = cAppearance;


				OEITintSet cDefWallTint = new OEITintSet();
				OEITintSet cDefFloorTint = new OEITintSet();
				// Both tints start as new sets and are replaced through ref with the default wall
				// and floor colours for this appearance.
				m_UserTiles.GetDefaultTileColor(cAppearance, cMouseGhost.MetaTile, 
					ref cDefWallTint, ref cDefFloorTint);

				cMouseGhost.TintWall = cDefWallTint;
				cMouseGhost.TintFloor = cDefFloorTint;
				viewer.TileInput.MouseGhostTile = cMouseGhost;
				viewer.Focus();

			}

			TileInputReceiver.Mode = TileInputReceiver.TileMode.Paint;

		}

		/// <summary>
		/// Cancels every close request so both tile tabs stay open.
		/// </summary>
		private void OnPageClosed(Crownwood.DotNetMagic.Controls.TabbedGroups source, Crownwood.DotNetMagic.Controls.TGCloseRequestEventArgs e)
		{
			e.Cancel = true;
		}
	}
}

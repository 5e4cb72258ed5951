/*
 * Dialog that swaps one terrain texture for another in the active area. Both browsers are filled
 * from the same source. OK runs the replacement on the active area viewer's scene, then builds a
 * NWN2TerrainAction for that scene, records its state and registers it with ActionManager.
 */
using System;
using System.Windows.Forms;
using NWN2Toolset.NWN2.NetDisplay;
using OEIShared.NetDisplay;
using NWN2Toolset.Actions;
using OEIShared.Actions;

namespace NWN2Toolset.NWN2.Views
{
    public partial class NWN2TerrainTextureSwap : Form
    {
        public NWN2TerrainTextureSwap()
        {
            InitializeComponent();

            m_cNWN2Terrain2DArrayTo.Initialize( "2DA-Terrain-0", "terrainpainter" );

            m_cNWN2Terrain2DArrayFrom.Initialize( "2DA-Terrain-0", "terrainpainter" );
        }

        #region Member Functions

        private void m_cBtnOk_Click( object sender, EventArgs e )
        {
            // If the active viewer is not an NWN2AreaViewer, the as cast gives null and OK does
            // nothing.
            NWN2AreaViewer cViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
            if( cViewer != null )
            {
                // Source and target are passed as the ToString text of each browser's selected
                // item.
                NWN2NetDisplayManager.Instance.TerrainTextureReplace( cViewer.AreaNetDisplayWindow.Scene, m_cNWN2Terrain2DArrayFrom.SelectedItem.ToString(), m_cNWN2Terrain2DArrayTo.SelectedItem.ToString() );

                NWN2TerrainAction action = new NWN2TerrainAction( cViewer.AreaNetDisplayWindow.Scene );
                action.RecordModifiedState();
                OEIShared.Actions.ActionManager.Manager.AddAction( action as IEditAction );
            }
        }

        private void m_cBtnCancel_Click( object sender, EventArgs e )
        {
            Close();
        }

        private void m_cNWN2Terrain2DArrayTo_Load( object sender, EventArgs e )
        {
            
        }

        private void m_cLblFrom_Click( object sender, EventArgs e )
        {
            
        }

        #endregion
        #region Properties

        /// <summary>
        /// Write-only setter that preselects the source browser alone, leaving the target browser
        /// unchanged.
        /// </summary>
        public int SelectedIndex
		{
			set 
			{
				m_cNWN2Terrain2DArrayFrom.SelectedIndex = value;
			}
		}
        #endregion
    }
}

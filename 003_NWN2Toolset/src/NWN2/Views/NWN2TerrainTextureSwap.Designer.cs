using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.Views
{
	partial class NWN2TerrainTextureSwap
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( NWN2TerrainTextureSwap ) );
            this.m_cBtnOk = new System.Windows.Forms.Button();
            this.m_cBtnCancel = new System.Windows.Forms.Button();
            this.m_cLblTo = new System.Windows.Forms.Label();
            this.m_cLblFrom = new System.Windows.Forms.Label();
            this.m_cNWN2Terrain2DArrayFrom = new NWN2TextureBrowser();
            this.m_cNWN2Terrain2DArrayTo = new NWN2TextureBrowser();
            this.SuspendLayout();
            resources.ApplyResources( this.m_cBtnOk, "m_cBtnOk" );
            this.m_cBtnOk.Name = "m_cBtnOk";
            this.m_cBtnOk.Click += new System.EventHandler( this.m_cBtnOk_Click );
            resources.ApplyResources( this.m_cBtnCancel, "m_cBtnCancel" );
            this.m_cBtnCancel.Name = "m_cBtnCancel";
            this.m_cBtnCancel.Click += new System.EventHandler( this.m_cBtnCancel_Click );
            resources.ApplyResources( this.m_cLblTo, "m_cLblTo" );
            this.m_cLblTo.Name = "m_cLblTo";
            resources.ApplyResources( this.m_cLblFrom, "m_cLblFrom" );
            this.m_cLblFrom.Name = "m_cLblFrom";
            this.m_cLblFrom.Click += new System.EventHandler( this.m_cLblFrom_Click );
            resources.ApplyResources( this.m_cNWN2Terrain2DArrayFrom, "m_cNWN2Terrain2DArrayFrom" );
            this.m_cNWN2Terrain2DArrayFrom.Name = "m_cNWN2Terrain2DArrayFrom";
            resources.ApplyResources( this.m_cNWN2Terrain2DArrayTo, "m_cNWN2Terrain2DArrayTo" );
            this.m_cNWN2Terrain2DArrayTo.Name = "m_cNWN2Terrain2DArrayTo";
            this.m_cNWN2Terrain2DArrayTo.Load += new System.EventHandler( this.m_cNWN2Terrain2DArrayTo_Load );
            // 
            // NWN2TerrainTextureSwap
            // 
            resources.ApplyResources( this, "$this" );
            this.ControlBox = false;
            this.Controls.Add( this.m_cNWN2Terrain2DArrayTo );
            this.Controls.Add( this.m_cNWN2Terrain2DArrayFrom );
            this.Controls.Add( this.m_cLblFrom );
            this.Controls.Add( this.m_cLblTo );
            this.Controls.Add( this.m_cBtnCancel );
            this.Controls.Add( this.m_cBtnOk );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NWN2TerrainTextureSwap";
            this.ResumeLayout( false );

        }

		#endregion

		#region Member Variables

		private Button m_cBtnOk;

		private Button m_cBtnCancel;

		private Label m_cLblTo;

		private Label m_cLblFrom;

		private NWN2TextureBrowser m_cNWN2Terrain2DArrayFrom;

		private NWN2TextureBrowser m_cNWN2Terrain2DArrayTo;

		#endregion

	}
}

/*
 * Dialog that shows a processor plugin's Preferences object in a PropertyGrid, with OK and Cancel
 * buttons that close it with the matching DialogResult. Plugin can be set before or after the form
 * loads: OnLoad pushes the current plugin into the grid, and later assignments update the grid
 * directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using NWN2Toolset.Plugins;

namespace NWN2Toolset.NWN2.UI
{
    public class NWN2SimpleProcessorDialog : System.Windows.Forms.Form
    {
    	private System.Windows.Forms.PropertyGrid m_oPropertyGrid;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private INWN2ProcessorPlugin m_Plugin;
        /// <summary>
        /// Set in OnLoad. Until then, the Plugin setter only stores the value, and OnLoad fills the
        /// grid from it.
        /// </summary>
        private bool m_bLoaded = false;

        public NWN2SimpleProcessorDialog()
        {
            InitializeComponent();	//Required for Windows Form Designer support
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        #region Form Initialization
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2.UI.NWN2SimpleProcessorDialog));
			this.m_oPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_oPropertyGrid
			// 
			resources.ApplyResources(this.m_oPropertyGrid, "m_oPropertyGrid");
			this.m_oPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.m_oPropertyGrid.Name = "m_oPropertyGrid";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// NWN2SimpleProcessorDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.m_oPropertyGrid);
			this.Name = "NWN2SimpleProcessorDialog";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
        }

        #endregion

        private void OnLoad(object sender, System.EventArgs e)
        {
            m_bLoaded = true;

            // With no plugin assigned, the grid is cleared by selecting null.
            m_oPropertyGrid.SelectedObject = (Plugin != null) ? Plugin.Preferences : null;
        }

        public INWN2ProcessorPlugin Plugin
        {
            get { return m_Plugin; }
            set
            {
                m_Plugin = value; 
                if (m_bLoaded)
                {
                    m_oPropertyGrid.SelectedObject = (Plugin != null) ? Plugin.Preferences : null;
                }
            }
        }
    }
}

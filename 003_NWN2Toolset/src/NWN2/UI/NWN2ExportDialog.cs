/*
 * Wraps a resource set builder control, preset to filter conversations, between OK and Cancel
 * buttons whose DialogResult closes a form shown with ShowDialog. The control box is hidden, so
 * these buttons are the way out. Callers then read Exportables for the user's choices.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Blueprints;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ExportDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button button2;
		private ResourceSetBuilderControl resourceSetBuilderControl1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NWN2ExportDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ExportDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.resourceSetBuilderControl1 = new ResourceSetBuilderControl();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			resources.ApplyResources(this.m_okButton, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒸᒴ"));
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒸᒴ");
			// 
			// button2
			// 
			resources.ApplyResources(this.button2, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓊᓗᓌᓎᓕ"));
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓊᓗᓌᓎᓕ");
			// 
			// resourceSetBuilderControl1
			// 
			this.resourceSetBuilderControl1.FilterType = NWN2ExportFilterType.Conversations;
			resources.ApplyResources(this.resourceSetBuilderControl1, Demeanor.StringEncryptor.ᐁ("ᓛᓎᓜᓘᓞᓛᓌᓎᒼᓎᓝᒫᓞᓒᓕᓍᓎᓛᒬᓘᓗᓝᓛᓘᓕᒚ"));
			this.resourceSetBuilderControl1.Name = Demeanor.StringEncryptor.ᐁ("ᓛᓎᓜᓘᓞᓛᓌᓎᒼᓎᓝᒫᓞᓒᓕᓍᓎᓛᒬᓘᓗᓝᓛᓘᓕᒚ");
			// 
			// NWN2ExportDialog
			// 
			resources.ApplyResources(this, Demeanor.StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
			this.ControlBox = false;
			this.Controls.Add(this.resourceSetBuilderControl1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.m_okButton);
			this.Name = Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒮᓡᓙᓘᓛᓝᒭᓒᓊᓕᓘᓐ");
			this.Load += new System.EventHandler(this.NWN2ExportDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Forwards to the builder control on each read, so it reflects that control's current
        /// contents.
        /// </summary>
        public NWN2Toolset.NWN2.Data.NWN2ExportableCollection Exportables
        {
            get
            {
                return this.resourceSetBuilderControl1.Exportables;
            }
        }

        private void NWN2ExportDialog_Load(object sender, EventArgs e)
        {
        }
	}
}

/*
 * An About box that shows the executing assembly's version and opens the link label's text.
 * Designer code builds the controls from form resources. The Load handler appends the version to
 * the version label, and clicking the link starts a process whose file name is the link text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Summary description for NWN2AboutDialog.
	/// </summary>
	public class NWN2AboutDialog : System.Windows.Forms.Form
	{
        #region Fields
		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Label m_lblVersion;
		private System.Windows.Forms.LinkLabel m_lbDownloadLink;
        private System.Windows.Forms.PictureBox m_pbSplash;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #endregion
        #region Constructor
		public NWN2AboutDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
        #region Cleanup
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

		#endregion
        #region Designer Generated
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2AboutDialog));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_lblVersion = new System.Windows.Forms.Label();
            this.m_lbDownloadLink = new System.Windows.Forms.LinkLabel();
            this.m_pbSplash = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbSplash)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            // 
            // m_lblVersion
            // 
            resources.ApplyResources(this.m_lblVersion, "m_lblVersion");
            this.m_lblVersion.Name = "m_lblVersion";
            // 
            // m_lbDownloadLink
            // 
            resources.ApplyResources(this.m_lbDownloadLink, "m_lbDownloadLink");
            this.m_lbDownloadLink.Name = "m_lbDownloadLink";
            this.m_lbDownloadLink.TabStop = true;
            this.m_lbDownloadLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lbDownloadLink_LinkClicked);
            // 
            // m_pbSplash
            // 
            resources.ApplyResources(this.m_pbSplash, "m_pbSplash");
            this.m_pbSplash.InitialImage = null;
            this.m_pbSplash.Name = "m_pbSplash";
            this.m_pbSplash.TabStop = false;
            // 
            // NWN2AboutDialog
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.m_pbSplash);
            this.Controls.Add(this.m_lbDownloadLink);
            this.Controls.Add(this.m_lblVersion);
            this.Controls.Add(this.m_btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NWN2AboutDialog";
            this.Load += new System.EventHandler(this.NWN2AboutDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbSplash)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #region Events
        private void NWN2AboutDialog_Load(object sender, EventArgs e)
        {           
            System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName name = thisAssembly.GetName();
            Version v = name.Version;
            m_lblVersion.Text += v.ToString();
        }

        private void m_lbDownloadLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            // set up the Process object's start info, with a file name and
            // a couple of other properties
            p.StartInfo.FileName = this.m_lbDownloadLink.Text;
            // With UseShellExecute the shell picks the default handler for the text, such as a
            // browser for a web address, instead of running it as an executable. The "open" verb
            // asks for that handler's open action.
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.Verb = "open";
            // call Start to open the link with its default handler
            p.Start();

        }
        #endregion
	}
}

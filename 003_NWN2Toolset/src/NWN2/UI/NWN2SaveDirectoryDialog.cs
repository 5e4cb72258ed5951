/*
 * Modal dialog for choosing a directory name under the toolset's modules directory. The list is
 * filled with the names of existing subdirectories. Selecting one copies its name into the text
 * box, and that text alone decides whether OK is enabled. Pressing OK, activating a list item or
 * pressing Enter in the text box all go through ShouldClose, which asks a yes/no question when the
 * named directory already exists. DirectoryName gives the caller the chosen text after the dialog
 * closes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Demeanor;
using Microsoft.DirectX;
using OEILocalization;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2SaveDirectoryDialog : System.Windows.Forms.Form
	{
        #region Fields (5)

        private System.Windows.Forms.TextBox directoryName;
        private System.Windows.Forms.ListView moduleView;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button cancelButton;
        private System.ComponentModel.Container components;
        #endregion Fields

		public NWN2SaveDirectoryDialog()
		{
			InitializeComponent();

			// GetDirectories returns full paths, and Path.GetFileName keeps only the last segment
			// for display.
			string[] modules = Directory.GetDirectories(NWN2ToolsetMainForm.ModulesDirectory);
			foreach(string module in modules)
			{
				moduleView.Items.Add(Path.GetFileName(module));
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2SaveDirectoryDialog));
			this.directoryName = new System.Windows.Forms.TextBox();
			this.moduleView = new System.Windows.Forms.ListView();
			this.OKButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// directoryName
			// 
			resources.ApplyResources(this.directoryName, "directoryName");
			this.directoryName.Name = "directoryName";
			this.directoryName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.directoryName_KeyUp);
			this.directoryName.TextChanged += new System.EventHandler(this.directoryName_TextChanged);
			// 
			// moduleView
			// 
			resources.ApplyResources(this.moduleView, "moduleView");
			this.moduleView.Name = "moduleView";
			this.moduleView.UseCompatibleStateImageBehavior = false;
			this.moduleView.View = System.Windows.Forms.View.List;
			this.moduleView.ItemActivate += new System.EventHandler(this.moduleView_ItemActivate);
			this.moduleView.SelectedIndexChanged += new System.EventHandler(this.moduleView_SelectedIndexChanged);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Enabled = false;
			this.OKButton.Name = "OKButton";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			// 
			// NWN2SaveDirectoryDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.moduleView);
			this.Controls.Add(this.directoryName);
			this.Name = "NWN2SaveDirectoryDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public string DirectoryName
		{
			get
			{
				return directoryName.Text;
			}
			set
			{
				directoryName.Text = value;
			}
		}

		private void moduleView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A selection change can leave nothing selected, and then the typed text is kept.
			if(moduleView.SelectedIndices.Count > 0)
			{
				directoryName.Text = moduleView.SelectedItems[0].Text;
			}
		}

		private void directoryName_TextChanged(object sender, System.EventArgs e)
		{
			// OK is enabled only for non-empty text with no path, volume or directory separator
			// and no invalid path character. For example, "a/b" and "C:x" are both rejected.
			OKButton.Enabled = directoryName.Text != string.Empty;

			if(directoryName.Text.IndexOf(Path.PathSeparator) >= 0)
				OKButton.Enabled = false;
			
			if(directoryName.Text.IndexOf(Path.VolumeSeparatorChar) >= 0)
				OKButton.Enabled = false;

			if ( directoryName.Text.IndexOf(Path.DirectorySeparatorChar) >= 0 )
				OKButton.Enabled = false;

			if ( directoryName.Text.IndexOf(Path.AltDirectorySeparatorChar) >= 0 )
				OKButton.Enabled = false;

			if(directoryName.Text.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
				OKButton.Enabled = false;
		}

		/// <summary>
		/// Returns true only when the directory already exists and the user answers No; callers
		/// treat true as "keep the dialog open".
		/// </summary>
		private bool ShouldClose()
		{
			bool shouldClose = false;

			if(Directory.Exists(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, directoryName.Text)))
			{
				DialogResult result = MessageBox.Show(RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒼᓊᓟᓎᒭᓒᓛᓎᓌᓝᓘᓛᓢᒭᓒᓊᓕᓘᓐᓈᒬᓑᓎᓌᓔᒯᓘᓛᒬᓘᓗᓏᓕᓒᓌᓝᓜᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")), 
					RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNo);
																			   
				if(result == DialogResult.No)
				{
					shouldClose = true;
				}
			}
			
			return shouldClose;
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			if(ShouldClose())
			{
				// OK's DialogResult would close the form, so resetting it to None here keeps the
				// dialog open for another name.
				this.DialogResult = DialogResult.None;
			}
		}

		private void moduleView_ItemActivate(object sender, System.EventArgs e)
		{
			// Activation has already copied the item's name into the text box through the
			// selection handler, so the check applies to that name.
			if(!ShouldClose())
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void directoryName_KeyUp(object sender, KeyEventArgs e)
		{
			// Enter accepts the name only when OK is enabled, so the same text rules apply.
			if(e.KeyCode == Keys.Enter && OKButton.Enabled && !ShouldClose())
			{
				// Setting DialogResult on a modal form closes it with OK, just as the OK button
				// does.
				this.DialogResult = DialogResult.OK;
			}
		}

    }
}

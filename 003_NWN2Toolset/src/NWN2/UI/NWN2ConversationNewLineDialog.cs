/*
 * A dialog where the user enters one localized text line, confirmed by OK or dismissed by Cancel.
 * The edit control passes Enter and Escape through as events. Enter goes to OKButton_Clicked and
 * Escape to OEITextBlob_EscapePressed, which set DialogResult to OK or Cancel, so the keyboard
 * alone can finish the dialog. Callers preload and read the text through LocalizedText, which
 * forwards directly to the edit control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ConversationNewLineDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private OEIShared.Utils.OEIExoLocStringEditControl oeiTextBlobForDialog;
		public System.Windows.Forms.Label labelPrompt;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region construction
		public NWN2ConversationNewLineDialog()
		{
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ConversationNewLineDialog));
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.oeiTextBlobForDialog = new OEIShared.Utils.OEIExoLocStringEditControl();
            this.labelPrompt = new Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // oeiTextBlobForDialog
            // 
            resources.ApplyResources(this.oeiTextBlobForDialog, "oeiTextBlobForDialog");
            this.oeiTextBlobForDialog.LocalizedText = null;
            this.oeiTextBlobForDialog.Multiline = true;
            this.oeiTextBlobForDialog.Name = "oeiTextBlobForDialog";
            this.oeiTextBlobForDialog.PassThroughEnterAndEscape = true;
            this.oeiTextBlobForDialog.EscapePressed += new EventHandler(this.OEITextBlob_EscapePressed);
            this.oeiTextBlobForDialog.EnterPressed += new EventHandler(this.OKButton_Clicked);
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "dialogPrompt");
            this.labelPrompt.Name = "dialogPrompt";
            // 
            // NWN2ConversationNewLineDialog
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.oeiTextBlobForDialog);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Name = "NWN2ConversationNewLineDialog";
            this.ResumeLayout(false);

        }
		#endregion

		//---------------------------------------------------------------------
		private void OKButton_Clicked(object sender, System.EventArgs e)
		{
			// Reached from the edit control's EnterPressed event; the OK button has no click
			// handler and closes through its own DialogResult.
			this.DialogResult = DialogResult.OK;
		}
		
		//---------------------------------------------------------------------
		private void OEITextBlob_EscapePressed(object sender, System.EventArgs e)
		{
			// Escape from the text box ends the dialog the same way the Cancel button does.
			this.DialogResult = DialogResult.Cancel;
		}
		
		//---------------------------------------------------------------------
		public OEIExoLocString LocalizedText
		{
			get
			{
				return this.oeiTextBlobForDialog.LocalizedText;
			}
			set
			{
				this.oeiTextBlobForDialog.LocalizedText = value;
			}
		}
	}
}

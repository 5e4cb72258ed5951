/*
 * A modal dialog that asks for a set name and shows it in a label. The OK button and the Return
 * key accept; the Cancel button and Escape dismiss. The name is held in setName. SetName and the
 * text box only sync with each other after Load sets initialized. A FormClosing handler refuses an
 * OK close while the name is empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using OEIShared.Utils;
using OEIShared.IO;

using Drawing=System.Drawing;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Summary description for NWN2WaypointSetDialog.
	/// </summary>
	public class NWN2WaypointSetDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button KeepCurrentSetButton;
		private System.Windows.Forms.Button UseDefaultSetButton;
		private System.Windows.Forms.TextBox SetNameTextBox;
		private System.Windows.Forms.Label UseSetPromptLabel;
		private System.Windows.Forms.Label UseSetNameLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stays false until Load runs. Before that, SetName only stores the value, and Load later
		/// pushes it into the text box and label.
		/// </summary>
		private bool initialized = false;
		
		private string	setName = "";


		public NWN2WaypointSetDialog()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2WaypointSetDialog));
			this.KeepCurrentSetButton = new System.Windows.Forms.Button();
			this.UseDefaultSetButton = new System.Windows.Forms.Button();
			this.SetNameTextBox = new System.Windows.Forms.TextBox();
			this.UseSetPromptLabel = new System.Windows.Forms.Label();
			this.UseSetNameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// KeepCurrentSetButton
			// 
			resources.ApplyResources(this.KeepCurrentSetButton, "KeepCurrentSetButton");
			this.KeepCurrentSetButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.KeepCurrentSetButton.Name = "KeepCurrentSetButton";
			// 
			// UseDefaultSetButton
			// 
			resources.ApplyResources(this.UseDefaultSetButton, "UseDefaultSetButton");
			this.UseDefaultSetButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.UseDefaultSetButton.Name = "UseDefaultSetButton";
			// 
			// SetNameTextBox
			// 
			resources.ApplyResources(this.SetNameTextBox, "SetNameTextBox");
			this.SetNameTextBox.Name = "SetNameTextBox";
			this.SetNameTextBox.TextChanged += new System.EventHandler(this.SetNameTextBox_TextChanged);
			this.SetNameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SetNameTextBox_KeyDown);
			// 
			// UseSetPromptLabel
			// 
			resources.ApplyResources(this.UseSetPromptLabel, "UseSetPromptLabel");
			this.UseSetPromptLabel.Name = "UseSetPromptLabel";
			// 
			// UseSetNameLabel
			// 
			resources.ApplyResources(this.UseSetNameLabel, "UseSetNameLabel");
			this.UseSetNameLabel.Name = "UseSetNameLabel";
			// 
			// NWN2WaypointSetDialog
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.UseSetNameLabel);
			this.Controls.Add(this.UseSetPromptLabel);
			this.Controls.Add(this.SetNameTextBox);
			this.Controls.Add(this.UseDefaultSetButton);
			this.Controls.Add(this.KeepCurrentSetButton);
			this.Name = "NWN2WaypointSetDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NWN2WaypointSetDialog_Validating);
			this.Load += new System.EventHandler(this.NWN2WaypointSetDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

  		private void NWN2WaypointSetDialog_Load(object sender, System.EventArgs e)
		{
			initialized = true;	
			// In design mode, Load only marks the form initialized and leaves the text box and
			// label untouched.
			if (!CommonUtils.DesignMode)
			{
				// Writes setName into the text box. That assignment raises TextChanged, which now
				// copies the same text back and refreshes the label.
				SetNameTextBox_TextChanged();
				UpdateLabels();
			}
		}  

		private void NWN2WaypointSetDialog_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Wired to FormClosing, whose event args derive from CancelEventArgs. Only an OK close
			// with an empty name is refused; a Cancel close always goes through.
			if ( (this.SetName == string.Empty)
				&& (this.DialogResult == DialogResult.OK) )
			{
				MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "NWN2WaypointSetDialog_Validating.Message"),
								OEILocalization.RMManager.GetString(this.GetType(), "NWN2WaypointSetDialog_Validating.Caption"),
								MessageBoxButtons.OK, MessageBoxIcon.Error);

				// Cancelling the close keeps the dialog open so the user can type a name.
				e.Cancel = true;
			}
		}

		private void SetNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (initialized)
			{
				setName = SetNameTextBox.Text;
				UpdateLabels();
			}
		}

		private void SetNameTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyData == Keys.Return) 
			{
				// On a modal dialog, assigning DialogResult closes it, so Return goes through the
				// same closing check as the OK button.
				DialogResult = DialogResult.OK;
			}
			else if ( e.KeyData == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
			}
		}


		/// <summary>
		/// This parameterless overload copies the field into the control, the opposite direction
		/// from the event handler.
		/// </summary>
		private void SetNameTextBox_TextChanged()
		{
			SetNameTextBox.Text = setName;
		}

		private void UpdateLabels()
		{
			UseSetNameLabel.Text = this.SetName + @" is the default set." + this.SetName + @" is currently displayed";
		}



		public string SetName
		{
			get	
			{ 
				return setName; 
			}
			set 
			{
				// The value is stored at once but only reaches the controls once the form has
				// loaded.
				setName = value;
				if (initialized)
				{
					SetNameTextBox_TextChanged();
					UpdateLabels();
				}
			}
		}
	}
}

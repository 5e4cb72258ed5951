using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	partial class ArmorAccessoryEditControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Shows the name of the accessory slot
		/// </summary>
		private System.Windows.Forms.Label accessoryLabel;
		/// <summary>
		/// The tint buttons for the accessory
		/// </summary>
		private OEIShared.UI.TintButtonSet tintButtonSet;
		/// <summary>
		/// Holds the accessory combo box
		/// </summary>
		private System.Windows.Forms.Panel comboPanel;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2Toolset.NWN2.UI.ArmorAccessoryEditControl));
			this.accessoryLabel = new System.Windows.Forms.Label();
			this.tintButtonSet = new OEIShared.UI.TintButtonSet();
			this.comboPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// accessoryLabel
			// 
			resources.ApplyResources(this.accessoryLabel, "ade");
			this.accessoryLabel.Name = "ade";
			// 
			// tintButtonSet
			// 
			resources.ApplyResources(this.tintButtonSet, "adf");
			this.tintButtonSet.Name = "adf";
			this.tintButtonSet.Size = new System.Drawing.Size(132, 20);
			this.tintButtonSet.TabIndex = 1;
			// 
			// comboPanel
			// 
			resources.ApplyResources(this.comboPanel, "adg");
			this.comboPanel.Name = "adg";
			// 
			// ArmorAccessoryEditControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboPanel);
			this.Controls.Add(this.tintButtonSet);
			this.Controls.Add(this.accessoryLabel);
			this.Name = "ArmorAccessoryEditControl";
			this.Load += new System.EventHandler(this.ArmorAccessoryEditControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}

using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.IO;

namespace NWN2Toolset.NWN2.UI
{
	partial class NWN2CreatureCacheEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2CreatureCacheEditor));
			this.lstSelected = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.checkBoxMod = new System.Windows.Forms.CheckBox();
			this.checkBoxCampaign = new System.Windows.Forms.CheckBox();
			this.checkBoxGlobal = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.blueprintResourceEntryEditControl1 = new NWN2Toolset.NWN2.UI.BlueprintResourceEntryEditControl();
			this.SuspendLayout();
			//
			// lstSelected
			//
			resources.ApplyResources(this.lstSelected, "lstSelected");
			this.lstSelected.FormattingEnabled = true;
			this.lstSelected.Name = "lstSelected";
			this.lstSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lstSelected.Sorted = true;
			this.lstSelected.DoubleClick += new System.EventHandler(this.lstSelected_DoubleClick);
			//
			// btnOK
			//
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			// btnClear
			//
			resources.ApplyResources(this.btnClear, "btnClear");
			this.btnClear.Name = "btnClear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			//
			// btnAdd
			//
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			//
			// btnRemove
			//
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			//
			// checkBoxMod
			//
			resources.ApplyResources(this.checkBoxMod, "checkBoxMod");
			this.checkBoxMod.Checked = true;
			this.checkBoxMod.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxMod.Name = "checkBoxMod";
			this.checkBoxMod.UseVisualStyleBackColor = true;
			this.checkBoxMod.CheckedChanged += new System.EventHandler(this.checkBoxMod_CheckedChanged);
			//
			// checkBoxCampaign
			//
			resources.ApplyResources(this.checkBoxCampaign, "checkBoxCampaign");
			this.checkBoxCampaign.Checked = true;
			this.checkBoxCampaign.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxCampaign.Name = "checkBoxCampaign";
			this.checkBoxCampaign.UseVisualStyleBackColor = true;
			this.checkBoxCampaign.CheckedChanged += new System.EventHandler(this.checkBoxCampaign_CheckedChanged);
			//
			// checkBoxGlobal
			//
			resources.ApplyResources(this.checkBoxGlobal, "checkBoxGlobal");
			this.checkBoxGlobal.Checked = true;
			this.checkBoxGlobal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxGlobal.Name = "checkBoxGlobal";
			this.checkBoxGlobal.UseVisualStyleBackColor = true;
			this.checkBoxGlobal.CheckedChanged += new System.EventHandler(this.checkBoxGlobal_CheckedChanged);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			// blueprintResourceEntryEditControl1
			//
			resources.ApplyResources(this.blueprintResourceEntryEditControl1, "blueprintResourceEntryEditControl1");
			this.blueprintResourceEntryEditControl1.MultiSelect = true;
			this.blueprintResourceEntryEditControl1.Name = "blueprintResourceEntryEditControl1";
			this.blueprintResourceEntryEditControl1.ObjectType = NWN2.Data.Templates.NWN2ObjectType.Creature;
			this.blueprintResourceEntryEditControl1.Resource = null;
			this.blueprintResourceEntryEditControl1.ResourceCollection = ((OEIShared.IO.ResourceEntryCollection)(resources.GetObject("blueprintResourceEntryEditControl1.ResourceCollection")));
			this.blueprintResourceEntryEditControl1.ShowCampaignBlueprints = true;
			this.blueprintResourceEntryEditControl1.ShowGlobalBlueprints = true;
			this.blueprintResourceEntryEditControl1.ShowModuleBlueprints = true;
			this.blueprintResourceEntryEditControl1.DoubleClick += new System.EventHandler(this.blueprintResourceEntryEditControl1_DoubleClick);
			this.blueprintResourceEntryEditControl1.SelectionChanged += new System.EventHandler(this.blueprintResourceEntryEditControl1_SelectionChanged);
			//
			// NWN2CreatureCacheEditor
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBoxGlobal);
			this.Controls.Add(this.checkBoxCampaign);
			this.Controls.Add(this.checkBoxMod);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstSelected);
			this.Controls.Add(this.blueprintResourceEntryEditControl1);
			this.Name = "NWN2CreatureCacheEditor";
			this.Load += new System.EventHandler(this.NWN2CreatureCacheEditor_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ResourceEntryCollection collection = new ResourceEntryCollection();
		private BlueprintResourceEntryEditControl blueprintResourceEntryEditControl1;
		private System.Windows.Forms.ListBox lstSelected;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.CheckBox checkBoxMod;
		private System.Windows.Forms.CheckBox checkBoxCampaign;
		private System.Windows.Forms.CheckBox checkBoxGlobal;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
	}
}

namespace NWN2Toolset.NWN2.Dialogs
{
	partial class NWN2BlueprintSearchDialog
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox search_textbox;
		private System.Windows.Forms.Button next_button;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2BlueprintSearchDialog));
			this.search_textbox = new System.Windows.Forms.TextBox();
			this.next_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// search_textbox
			// 
			resources.ApplyResources(this.search_textbox, "search_textbox");
			this.search_textbox.Name = "search_textbox";
			this.search_textbox.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.search_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// next_button
			// 
			this.next_button.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.next_button, "next_button");
			this.next_button.Name = "next_button";
			this.next_button.UseVisualStyleBackColor = true;
			this.next_button.Click += new System.EventHandler(this.Next_Callback);
			// 
			// NWN2BlueprintSearchDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.next_button);
			this.Controls.Add(this.search_textbox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "NWN2BlueprintSearchDialog";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

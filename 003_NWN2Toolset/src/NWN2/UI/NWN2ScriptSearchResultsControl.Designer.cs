namespace NWN2Toolset.NWN2.UI
{
	partial class NWN2ScriptSearchResultsControl
	{
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnScript;
		private System.Windows.Forms.ColumnHeader columnText;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ScriptSearchResultsControl));
			this.listView = new System.Windows.Forms.ListView();
			this.columnScript = new System.Windows.Forms.ColumnHeader();
			this.columnText = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnScript,
				this.columnText});
			resources.ApplyResources(this.listView, "listView");
			this.listView.FullRowSelect = true;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
			// 
			// columnScript
			// 
			resources.ApplyResources(this.columnScript, "columnScript");
			// 
			// columnText
			// 
			resources.ApplyResources(this.columnText, "columnText");
			// 
			// NWN2ScriptSearchResultsControl
			// 
			this.Controls.Add(this.listView);
			this.Name = "NWN2ScriptSearchResultsControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
	}
}

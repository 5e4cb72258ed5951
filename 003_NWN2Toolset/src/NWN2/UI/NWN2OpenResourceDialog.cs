/*
 * A modal dialog for finding and opening conversation (.DLG) and compiled script (.NCS) resources
 * from every repository in the resource manager. DoSearchFilter rebuilds the list from the type
 * choice and the search text. Typing restarts a half-second timer, so a search runs only once
 * typing pauses; the search button, Return and a type change run it at once. Opening an item hides
 * the dialog and passes a conversation or script object for that entry to the main form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Cursor=OEIShared.UI.OEIWaitCursor;
using ScriptResource=NWN2Toolset.NWN2.Data.NWN2GameScript;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2OpenResourceDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.TextBox searchTextBox;
		private System.Windows.Forms.Label searchLabel;
		private System.Windows.Forms.Label typeLabel;
		private System.Windows.Forms.Button searchButton;
		private System.Windows.Forms.ListView resourceListView;
		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader repositoryColumnHeader;
		private System.Windows.Forms.ComboBox resourceTypeComboBox;
		private System.Windows.Forms.Button openButton;
		private System.Windows.Forms.Timer searchTimer;
		private System.Windows.Forms.Button cancelButton;
		
		public NWN2OpenResourceDialog()
		{
			this.InitializeComponent();
			
			// Index 0 lists both types, 1 only conversations and 2 only scripts. Moving the index
			// off -1 raises SelectedIndexChanged, so a first search already runs here.
			this.resourceTypeComboBox.SelectedIndex = 0;
		}
		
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
		
		public void Open()
		{
			this.DoSearchFilter();
			
			// Enabling and then stopping the timer leaves it idle, so no search is pending until
			// the text first changes.
			this.searchTimer.Enabled = true;
			this.searchTimer.Stop();
			
			this.searchTextBox.Select();
			
			this.ShowDialog();
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2OpenResourceDialog));
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.searchLabel = new System.Windows.Forms.Label();
			this.searchButton = new System.Windows.Forms.Button();
			this.resourceListView = new System.Windows.Forms.ListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.repositoryColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.resourceTypeComboBox = new System.Windows.Forms.ComboBox();
			this.openButton = new System.Windows.Forms.Button();
			this.typeLabel = new System.Windows.Forms.Label();
			this.searchTimer = new System.Windows.Forms.Timer(this.components);
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// searchTextBox
			// 
			resources.ApplyResources(this.searchTextBox, "ScriptTextBox");
			this.searchTextBox.Name = "chc";
			this.searchTextBox.TextChanged += new System.EventHandler(this.iSearchText_TextChanged);
			this.searchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OpenScript_KeyData);
			// 
			// searchLabel
			// 
			resources.ApplyResources(this.searchLabel, "chd");
			this.searchLabel.Name = "chd";
			// 
			// searchButton
			// 
			resources.ApplyResources(this.searchButton, "GotoSourceCode");
			this.searchButton.Name = "chf";
			this.searchButton.Click += new System.EventHandler(this.OnSearchResource);
			// 
			// resourceListView
			// 
			this.resourceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				   this.nameColumnHeader,
																				   this.repositoryColumnHeader});
			resources.ApplyResources(this.resourceListView, "chg");
			this.resourceListView.Name = "chg";
			this.resourceListView.UseCompatibleStateImageBehavior = false;
			this.resourceListView.View = System.Windows.Forms.View.Details;
			this.resourceListView.ItemActivate += new System.EventHandler(this.ResourceList_SelectedIndexChanged);
			// 
			// nameColumnHeader
			// 
			resources.ApplyResources(this.nameColumnHeader, "chh");
			// 
			// repositoryColumnHeader
			// 
			resources.ApplyResources(this.repositoryColumnHeader, "FileResRef");
			// 
			// resourceTypeComboBox
			// 
			this.resourceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resourceTypeComboBox.Items.AddRange(new object[] {
													 resources.GetString("chj.Items"),
													 resources.GetString("chj.Items1"),
													 resources.GetString("chj.Items2")});
			resources.ApplyResources(this.resourceTypeComboBox, "chj");
			this.resourceTypeComboBox.Name = "chj";
			this.resourceTypeComboBox.Sorted = true;
			this.resourceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ResourceType_SelectedIndexChanged);
			// 
			// openButton
			// 
			resources.ApplyResources(this.openButton, "FileSave");
			this.openButton.Name = "chk";
			this.openButton.Click += new System.EventHandler(this.OpenResource);
			// 
			// typeLabel
			// 
			resources.ApplyResources(this.typeLabel, "FileResRef");
			this.typeLabel.Name = "che";
			// 
			// searchTimer
			// 
			this.searchTimer.Interval = 500;
			this.searchTimer.Tick += new System.EventHandler(this.iSearchText_Tick);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "OEIButton1");
			this.cancelButton.Name = "chm";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// NWN2OpenResourceDialog
			// 
			this.AcceptButton = this.searchButton;
			this.CancelButton = this.cancelButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.typeLabel);
			this.Controls.Add(this.openButton);
			this.Controls.Add(this.resourceTypeComboBox);
			this.Controls.Add(this.resourceListView);
			this.Controls.Add(this.searchButton);
			this.Controls.Add(this.searchLabel);
			this.Controls.Add(this.searchTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NWN2OpenResourceDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OpenScript_KeyData);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region Where?
		private void OnSearchResource(object sender, EventArgs e)
		{
			this.DoSearchFilter();
		}
		
		/// <summary>
		/// Runs under a wait cursor and clears the list before filling it, so each call shows only
		/// the current results.
		/// </summary>
		private void DoSearchFilter() 
		{
			using( Cursor c = new Cursor() )
			{
				try
				{
					this.resourceListView.BeginUpdate();
					this.resourceListView.Items.Clear();
					
					foreach( OEIShared.IO.IResourceRepository currentRepository in OEIShared.IO.ResourceManager.Instance.Repositories )
					{
						// Entries are gathered per repository so that each row can name the
						// repository it came from.
						OEIShared.Utils.OEIGenericCollectionWithEvents<OEIShared.IO.IResourceEntry> results = new OEIShared.Utils.OEIGenericCollectionWithEvents<OEIShared.IO.IResourceEntry>();

						if( this.resourceTypeComboBox.SelectedIndex == 0 || this.resourceTypeComboBox.SelectedIndex == 1 )
						{
							OEIShared.Utils.OEIGenericCollectionWithEvents<OEIShared.IO.IResourceEntry> dlgResults = currentRepository.FindResourcesByType( OEIShared.Utils.BWResourceTypes.GetResourceType(".DLG") );
							for( int i = 0; i < dlgResults.Count; ++i )
							{
								results.Add( dlgResults[i] );
							}
						}
						
						if( this.resourceTypeComboBox.SelectedIndex == 0 || this.resourceTypeComboBox.SelectedIndex == 2 )
						{
							OEIShared.Utils.OEIGenericCollectionWithEvents<OEIShared.IO.IResourceEntry> ncsResults = currentRepository.FindResourcesByType( OEIShared.Utils.BWResourceTypes.GetResourceType(".NCS") );
							for( int i = 0; i < ncsResults.Count; ++i )
							{
								results.Add( ncsResults[i] );
							}
						}

						foreach( OEIShared.IO.IResourceEntry currentResource in results )
						{
							// Both sides are lowercased, so the filter is a case-insensitive
							// substring test on the ResRef. For example, "Gen" matches
							// "a_general". Empty text matches everything.
							if( this.searchTextBox.Text == "" || currentResource.ResRef.Value.ToLower().Contains( this.searchTextBox.Text.ToLower() ) )
							{
								// The entry is kept in Tag, and OpenResource reads it back from
								// there.
								ListViewItem l = new ListViewItem( currentResource.FullName );
								l.Tag = currentResource;
								l.SubItems.Add( currentRepository.Name );

								this.resourceListView.Items.Add( l );
							}
						}
					}
				}
				catch( Exception )
				{
				}
				finally
				{
					// The finally block sorts and ends the update even if the search throws, so
					// BeginUpdate is always matched by EndUpdate.
					if( this.resourceListView.Sorting == SortOrder.None ) 
					{
						this.resourceListView.Sorting = SortOrder.Ascending;
					}

					this.resourceListView.Sort();	
					this.resourceListView.EndUpdate();
				}
			}
		}

		
		
		
		/// <summary>
		/// Stops any pending timer search before searching, so one Return does not run the filter
		/// twice.
		/// </summary>
		private void NWN2OpenResourceDialog_KeyData(object sender, KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Return )
			{
				this.searchTimer.Stop();
				this.DoSearchFilter();
			}			
		}
		#endregion
		
		#region Can I?
		/// <summary>
		/// Enables the open button only while at least one row is selected.
		/// </summary>
		private void This_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.resourceListView.SelectedIndices.Count > 0 )
			{
				this.openButton.Enabled = true;
			}
			else
			{
				this.openButton.Enabled = false;
			}
		}
		#endregion
		
		#region Do This
		private void ResourceList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.OpenResource( sender, e );
		}

		/// <summary>
		/// Reached from the open button and from item activation (double-click or Enter on a row).
		/// </summary>
		private void OpenResource(object sender, EventArgs e)
		{
			if( this.resourceListView.SelectedItems.Count > 0 ) 
			{
				// The timer is disabled before hiding so that a late tick does not search a dialog
				// that is closing. Hiding the form ends the modal ShowDialog call in Open.
				this.searchTimer.Enabled = false;
				this.Hide();
			}

			foreach( ListViewItem selectedItem in this.resourceListView.SelectedItems ) 
			{
				OEIShared.IO.IResourceEntry r = selectedItem.Tag as OEIShared.IO.IResourceEntry;
				if( r != null )
				{
					// Rows of any other resource type are ignored. Each object gets the current
					// module before it is shown.
					if( r.ResourceType == OEIShared.Utils.BWResourceTypes.GetResourceType( ".NCS") )
					{
						ScriptResource s = new ScriptResource( r );
						s.Module = NWN2ToolsetMainForm.App.Module;
						NWN2ToolsetMainForm.App.ShowResource( s );
					}
					else if( r.ResourceType == OEIShared.Utils.BWResourceTypes.GetResourceType( ".DLG") )
					{
						Data.NWN2GameConversation d = new NWN2Toolset.NWN2.Data.NWN2GameConversation( r );
						d.Module = NWN2ToolsetMainForm.App.Module;
						NWN2ToolsetMainForm.App.ShowResource( d );
					}
				}
			}
		}
		
		
		
		
		
		
		
		
		
		/// <summary>
		/// Each keystroke restarts the 500 ms interval. For example, typing "abc" quickly runs one
		/// search, 500 ms after the "c".
		/// </summary>
		private void iSearchText_TextChanged(object sender, System.EventArgs e)
		{
			this.searchTimer.Stop();
			this.searchTimer.Start();
		}
		
		/// <summary>
		/// Stopping first makes each pause cause only one search.
		/// </summary>
		private void iSearchText_Tick(object sender, System.EventArgs e)
		{
			this.searchTimer.Stop();
			this.Invoke( new MethodInvoker( this.SearchTimerCallback ), null );
		}
		
		private void ResourceType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.DoSearchFilter();
		}
		
		/// <summary>
		/// Wired to both the text box and the form, so Escape closes the dialog from either.
		/// </summary>
		private void OpenScript_KeyData(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyData == Keys.Escape )
			{
				this.Close();
			}
		}
		
		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void SearchTimerCallback()
		{
			this.DoSearchFilter();
		}
		
		#endregion
	}
}

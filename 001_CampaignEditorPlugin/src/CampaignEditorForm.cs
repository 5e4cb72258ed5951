/*
 * Shows the campaign manager's campaigns as top-level nodes in a tree list, and each node's Tag
 * holds its campaign. Load builds the nodes and subscribes to the collection's insert, remove and
 * clear events and to each campaign's name change, so the tree follows later changes; Dispose
 * removes those subscriptions. Selecting a node shows it in the property grid and copies the
 * campaign's module names into an editable list box. That list is written back to the campaign
 * only when Save is pressed, just before the campaign serializes itself. The toolbar can also
 * point the open module at the selected campaign.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using GlacialComponents.Controls.GlacialTreeList;

using NWN2Toolset;

using NWN2Toolset.NWN2.Data.Campaign;
using OEIShared.UI;
using NWN2Toolset.Data;
using OEIShared.Utils;
using System.Collections.Generic;
using System.Text;
using OEILocalization;

namespace CampaignEditorPlugin
{
	public class CampaignEditorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds one top-level node per campaign. Node lookups compare each node's Tag with the
		/// campaign by reference.
		/// </summary>
		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList glacialTreeList1;
		private System.Windows.Forms.Splitter splitter1;
		private PropertyGrid propertyGrid;
		private Panel panel1;
		private TD.SandBar.ToolBar toolBar1;
		private TD.SandBar.ButtonItem buttonAddCampaign;
		private TD.SandBar.ButtonItem buttonRemoveCampaign;
		private TD.SandBar.ButtonItem buttonAddModule;
		private TD.SandBar.ButtonItem buttonRemoveModule;
		private TD.SandBar.ButtonItem buttonSetModuleCampaign;
		private TD.SandBar.ButtonItem buttonSaveCampaign;
		private System.ComponentModel.IContainer components;
		private Label labelModules;
		/// <summary>
		/// Working copy of the selected campaign's module names. It is rebuilt on every selection
		/// change and is discarded unless Save copies it into the campaign.
		/// </summary>
		private ListBox listBoxModules;
		private Button buttonDel;
		private Button buttonBrowse;
		private TextBox textBoxModName;
		private Button buttonAddModName;
		private SplitContainer splitContainer1;
		private Panel panel2;
		private Button buttonAddFiles;

		public CampaignEditorForm()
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
			// Mirrors Load, which also skips all campaign work in design mode. Detaching from
			// every campaign and from the collection stops the manager's events from still calling
			// into this closed form.
			if( !CommonUtils.DesignMode )
			{
				foreach ( NWN2Campaign cCampaign in NWN2CampaignManager.Instance.Campaigns )
				{
					RemoveCampaignEventHandlers( cCampaign );
				}
				RemoveCampaignCollectionEventHandlers();
			}

			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlColumn1 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CampaignEditorForm));
			this.glacialTreeList1 = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.panel2 = new System.Windows.Forms.Panel();
			this.labelModules = new System.Windows.Forms.Label();
			this.listBoxModules = new System.Windows.Forms.ListBox();
			this.buttonAddModName = new System.Windows.Forms.Button();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.textBoxModName = new System.Windows.Forms.TextBox();
			this.buttonDel = new System.Windows.Forms.Button();
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.buttonAddCampaign = new TD.SandBar.ButtonItem();
			this.buttonRemoveCampaign = new TD.SandBar.ButtonItem();
			this.buttonAddModule = new TD.SandBar.ButtonItem();
			this.buttonRemoveModule = new TD.SandBar.ButtonItem();
			this.buttonSetModuleCampaign = new TD.SandBar.ButtonItem();
			this.buttonSaveCampaign = new TD.SandBar.ButtonItem();
			this.buttonAddFiles = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// gtlColumn1
			// 
			gtlColumn1.ImageIndex = -1;
			gtlColumn1.Name = "Name";
			resources.ApplyResources(gtlColumn1, "gtlColumn1");
			gtlColumn1.Width = 499;
			this.glacialTreeList1.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            gtlColumn1});
			resources.ApplyResources(this.glacialTreeList1, "glacialTreeList1");
			this.glacialTreeList1.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.glacialTreeList1.Name = "glacialTreeList1";
			this.glacialTreeList1.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.glacialTreeList1.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.glacialTreeList1.SnapLastColumn = true;
			this.glacialTreeList1.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.glacialTreeList1.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.glacialTreeList1_AfterSelect);
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// propertyGrid
			// 
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid.Name = "propertyGrid";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.splitContainer1);
			this.panel1.Controls.Add(this.toolBar1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.propertyGrid);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.panel2);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buttonAddFiles);
			this.panel2.Controls.Add(this.labelModules);
			this.panel2.Controls.Add(this.listBoxModules);
			this.panel2.Controls.Add(this.buttonAddModName);
			this.panel2.Controls.Add(this.buttonBrowse);
			this.panel2.Controls.Add(this.textBoxModName);
			this.panel2.Controls.Add(this.buttonDel);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// labelModules
			// 
			resources.ApplyResources(this.labelModules, "labelModules");
			this.labelModules.Name = "labelModules";
			// 
			// listBoxModules
			// 
			resources.ApplyResources(this.listBoxModules, "listBoxModules");
			this.listBoxModules.FormattingEnabled = true;
			this.listBoxModules.Name = "listBoxModules";
			// 
			// buttonAddModName
			// 
			resources.ApplyResources(this.buttonAddModName, "buttonAddModName");
			this.buttonAddModName.Name = "buttonAddModName";
			this.buttonAddModName.UseVisualStyleBackColor = true;
			this.buttonAddModName.Click += new System.EventHandler(this.buttonAddModName_Click);
			// 
			// buttonBrowse
			// 
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// textBoxModName
			// 
			resources.ApplyResources(this.textBoxModName, "textBoxModName");
			this.textBoxModName.Name = "textBoxModName";
			// 
			// buttonDel
			// 
			resources.ApplyResources(this.buttonDel, "buttonDel");
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.UseVisualStyleBackColor = true;
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
			// 
			// toolBar1
			// 
			this.toolBar1.Guid = new System.Guid("7569060a-499d-4496-91ef-0d31a8ed959d");
			this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.buttonAddCampaign,
            this.buttonRemoveCampaign,
            this.buttonAddModule,
            this.buttonRemoveModule,
            this.buttonSetModuleCampaign,
            this.buttonSaveCampaign});
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Overflow = TD.SandBar.ToolBarOverflow.WrappableAndHideable;
			// 
			// buttonAddCampaign
			// 
			resources.ApplyResources(this.buttonAddCampaign, "buttonAddCampaign");
			this.buttonAddCampaign.Activate += new System.EventHandler(this.buttonAddCampaign_Activate);
			// 
			// buttonRemoveCampaign
			// 
			this.buttonRemoveCampaign.Enabled = false;
			resources.ApplyResources(this.buttonRemoveCampaign, "buttonRemoveCampaign");
			this.buttonRemoveCampaign.Activate += new System.EventHandler(this.buttonRemoveCampaign_Activate);
			// 
			// buttonAddModule
			// 
			this.buttonAddModule.Enabled = false;
			resources.ApplyResources(this.buttonAddModule, "buttonAddModule");
			this.buttonAddModule.Activate += new System.EventHandler(this.buttonAddModule_Activate);
			// 
			// buttonRemoveModule
			// 
			this.buttonRemoveModule.Enabled = false;
			resources.ApplyResources(this.buttonRemoveModule, "buttonRemoveModule");
			this.buttonRemoveModule.Activate += new System.EventHandler(this.buttonRemoveModule_Activate);
			// 
			// buttonSetModuleCampaign
			// 
			resources.ApplyResources(this.buttonSetModuleCampaign, "buttonSetModuleCampaign");
			this.buttonSetModuleCampaign.Activate += new System.EventHandler(this.buttonSetModuleCampaign_Activate);
			// 
			// buttonSaveCampaign
			// 
			this.buttonSaveCampaign.Enabled = false;
			resources.ApplyResources(this.buttonSaveCampaign, "buttonSaveCampaign");
			this.buttonSaveCampaign.Activate += new System.EventHandler(this.buttonSaveCampaign_Activate);
			// 
			// buttonAddFiles
			// 
			resources.ApplyResources(this.buttonAddFiles, "buttonAddFiles");
			this.buttonAddFiles.Name = "buttonAddFiles";
			this.buttonAddFiles.UseVisualStyleBackColor = true;
			this.buttonAddFiles.Click += new System.EventHandler(this.button1_Click);
			// 
			// CampaignEditorForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.glacialTreeList1);
			this.Name = "CampaignEditorForm";
			this.Load += new System.EventHandler(this.CampaignEditorForm_Load);
			this.panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void CampaignEditorForm_Load( object sender, EventArgs e )
		{
			if ( CommonUtils.DesignMode )
			{
				return;
			}

			try
			{
				// Batches the node additions into one redraw; the finally block ends the batch
				// even if a campaign throws.
				glacialTreeList1.BeginUpdate();   // don't tell anybody! (until EndUpdate())
				foreach ( NWN2Campaign cCampaign in NWN2CampaignManager.Instance.Campaigns )
				{
					// Each campaign gets its name handler here, so renames made while the form is
					// open update the node text.
					AddCampaignEventHandlers( cCampaign );
					GTLTreeNode cNode = CreateTreeNodeForCampaign( cCampaign );
					glacialTreeList1.Nodes.Add( cNode );
				}
			}
			finally
			{
				glacialTreeList1.EndUpdate();
			}

			// From here on, inserts and removals in the manager reach the tree only through these
			// handlers.
			AddCampaignCollectionEventHandlers();

			// Finds the campaign whose ID matches the open module's CampaignID. When the module
			// belongs to no listed campaign the result is null and nothing is preselected.
			NWN2Campaign cCampaignModuleIsInside = NWN2CampaignManager.Instance[NWN2ToolsetMainForm.App.Module.ModuleInfo.CampaignID];
			if ( cCampaignModuleIsInside != null )
			{
				GTLTreeNode cNode = GetTreeNodeForCampaign( cCampaignModuleIsInside );
				if ( cNode != null )
				{
					cNode.Selected = true;
					glacialTreeList1.FocusedNode = cNode;
				}
			}
		}

		/// <summary>
		/// The Tag is what GetTreeNodeForCampaign matches on, so it must stay the campaign object
		/// itself.
		/// </summary>
		private GTLTreeNode CreateTreeNodeForCampaign( NWN2Campaign cCampaign )
		{
			GTLTreeNode cNode = new GTLTreeNode();
			cNode.Text = cCampaign.Name;
			cNode.Tag = cCampaign;
			return cNode;
		}

		private void AddCampaignCollectionEventHandlers()
		{
			NWN2CampaignManager.Instance.Campaigns.Inserted += new OEICollectionWithEvents.ChangeHandler( HandleCampaignAdded );
			NWN2CampaignManager.Instance.Campaigns.Removed += new OEICollectionWithEvents.ChangeHandler( HandleCampaignRemoved );
			NWN2CampaignManager.Instance.Campaigns.Clearing += new OEICollectionWithEvents.ClearHandler( HandleCampaignsClearing );
		}

		private void RemoveCampaignCollectionEventHandlers()
		{
			// A fresh delegate still unsubscribes, because delegate equality compares target and
			// method rather than instance.
			NWN2CampaignManager.Instance.Campaigns.Inserted -= new OEICollectionWithEvents.ChangeHandler( HandleCampaignAdded );
			NWN2CampaignManager.Instance.Campaigns.Removed -= new OEICollectionWithEvents.ChangeHandler( HandleCampaignRemoved );
			NWN2CampaignManager.Instance.Campaigns.Clearing -= new OEICollectionWithEvents.ClearHandler( HandleCampaignsClearing );
		}

		private void AddCampaignEventHandlers( NWN2Campaign cCampaign )
		{
			cCampaign.NameChanged += HandleCampaignNameChanged;
		}

		private void RemoveCampaignEventHandlers( NWN2Campaign cCampaign )
		{
			cCampaign.NameChanged -= HandleCampaignNameChanged;
		}

		/// <summary>
		/// Inserts at the collection's own index so the tree order stays the same as the collection
		/// order.
		/// </summary>
		private void HandleCampaignAdded( OEICollectionWithEvents cList, int iIndex, object oValue )
		{
			NWN2Campaign cCampaign = oValue as NWN2Campaign;
			if ( cCampaign != null )
			{
				AddCampaignEventHandlers( cCampaign );
			}

			try
			{
				glacialTreeList1.BeginUpdate();
				GTLTreeNode cNode = CreateTreeNodeForCampaign( cCampaign );
				glacialTreeList1.Nodes.Insert( iIndex, cNode );
			}
			finally
			{
				glacialTreeList1.EndUpdate();
			}
		}

		/// <summary>
		/// Finds the node by its Tag rather than by iIndex, then drops it if found.
		/// </summary>
		private void HandleCampaignRemoved( OEICollectionWithEvents cList, int iIndex, object oValue )
		{
			NWN2Campaign cCampaign = oValue as NWN2Campaign;
			if ( cCampaign != null )
			{
				RemoveCampaignEventHandlers( cCampaign );
			}

			try
			{
				glacialTreeList1.BeginUpdate();
				GTLTreeNode cNode = GetTreeNodeForCampaign( cCampaign );
				if ( cNode != null )
				{
					glacialTreeList1.Nodes.Remove( cNode );
				}
			}
			finally
			{
				glacialTreeList1.EndUpdate();
			}
		}

		/// <summary>
		/// Runs before the collection empties, while cList still holds the campaigns whose name
		/// handlers must be detached.
		/// </summary>
		private void HandleCampaignsClearing( OEICollectionWithEvents cList )
		{
			foreach ( NWN2Campaign cCampaign in cList )
			{
				RemoveCampaignEventHandlers( cCampaign );
			}
		}

		/// <summary>
		/// The node is found through the sender campaign. Its text is set from args.NewName.
		/// </summary>
		private void HandleCampaignNameChanged( object sender, NameChangedEventArgs args )
		{
			NWN2Campaign cCampaign = sender as NWN2Campaign;
			GTLTreeNode cNode = GetTreeNodeForCampaign( cCampaign );
			if ( cNode != null )
			{
				cNode.Text = args.NewName;
			}
		}

		/// <summary>
		/// Linear scan over the top-level nodes by reference, returning null when no node matches.
		/// With three campaigns, at most three comparisons are made.
		/// </summary>
		private GTLTreeNode GetTreeNodeForCampaign( NWN2Campaign cCampaign )
		{
			foreach ( GTLTreeNode cNode in glacialTreeList1.Nodes )
			{
				if ( cNode.Tag == cCampaign )
				{
					return cNode;
				}
			}
			return null;
		}

		/// <summary>
		/// The tree is not touched here: adding to the collection raises Inserted, and
		/// HandleCampaignAdded creates the node.
		/// </summary>
		private void buttonAddCampaign_Activate( object sender, EventArgs e )
		{
			NWN2Campaign cCampaign = new NWN2Campaign();
			cCampaign.Name = "New Campaign";
			NWN2CampaignManager.Instance.Campaigns.Add( cCampaign );
		}

		private void buttonRemoveCampaign_Activate( object sender, EventArgs e )
		{
			// No is the default button. The button is enabled only while a campaign node is
			// selected, so SelectedNodes[0] exists. Removing from the collection raises Removed,
			// which drops the node and its handler.
			if ( MessageBox.Show( RMManager.GetString(this.GetType(), "ES_CampaignEditorForm_buttonRemoveCampaign_Activate_MessageBox"), RMManager.GetString(this.GetType(), "ES_Generic_Caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes )
			{
				NWN2Campaign cCampaign = ( glacialTreeList1.SelectedNodes[0] as GTLTreeNode ).Tag as NWN2Campaign;
				NWN2CampaignManager.Instance.Campaigns.Remove( cCampaign );
			}
		}

		/// <summary>
		/// Enables the campaign-only controls, then refills the module list from the selected
		/// campaign. The property grid shows any selected node's Tag, even when it is not a
		/// campaign.
		/// </summary>
		private void glacialTreeList1_AfterSelect( object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs args )
		{
			bool bIsSelected = glacialTreeList1.SelectedNodes.Count != 0;
			bool bIsCampaign = bIsSelected && ( ( glacialTreeList1.SelectedNodes[0] as GTLTreeNode ).Tag is NWN2Campaign );
			buttonRemoveCampaign.Enabled = bIsCampaign;
			buttonSaveCampaign.Enabled = bIsCampaign;

			buttonBrowse.Enabled = bIsCampaign;
			buttonDel.Enabled = bIsCampaign;
			buttonAddModName.Enabled = bIsCampaign;
			textBoxModName.Enabled = bIsCampaign;
			labelModules.Enabled = bIsCampaign;
			listBoxModules.Enabled = bIsCampaign;
			buttonAddFiles.Enabled = bIsCampaign;

			listBoxModules.Items.Clear();

			if ( bIsCampaign )
			{
				NWN2Campaign cCampaign = ( glacialTreeList1.SelectedNodes[0] as GTLTreeNode ).Tag as NWN2Campaign;
				// Fills the list from an array copy of Modules, so list edits leave the campaign
				// unchanged until Save.
				listBoxModules.Items.AddRange(cCampaign.Modules.ToArray());
			}

			if ( bIsSelected == false )
			{
				propertyGrid.SelectedObject = null;
				return;
			}

			propertyGrid.SelectedObject = ( glacialTreeList1.SelectedNodes[0] as GTLTreeNode ).Tag;
		}



		private void buttonAddModule_Activate( object sender, EventArgs e )
		{
		}

		private void buttonRemoveModule_Activate( object sender, EventArgs e )
		{
		}

		private void buttonSetModuleCampaign_Activate( object sender, EventArgs e )
		{
			NWN2Campaign cCampaign = null;
			if ( glacialTreeList1.SelectedNodes.Count > 0 )
			{
				cCampaign = ( glacialTreeList1.SelectedNodes[0] as GTLTreeNode ).Tag as NWN2Campaign;
			}
			// With no selection or a non-campaign node, this writes Guid.Empty and detaches the
			// module from any campaign.
			NWN2ToolsetMainForm.App.Module.ModuleInfo.CampaignID = cCampaign != null ? cCampaign.CampaignID : Guid.Empty;
			MessageBox.Show(RMManager.GetString(this.GetType(), "ES_CampaignEditorForm_buttonSetModuleCampaign_Activate_MessageBox"), RMManager.GetString(this.GetType(), "ES_Generic_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Information );
		}
		/// <summary>
		/// Replaces the campaign's Modules entirely with the list box contents, then serializes. A
		/// failure is shown with the exception text instead of being rethrown.
		/// </summary>
		private void buttonSaveCampaign_Activate( object sender, EventArgs e )
		{
			NWN2Campaign cCampaign = null;
			if ( glacialTreeList1.SelectedNodes.Count > 0 )
			{
				cCampaign = ( glacialTreeList1.SelectedNodes[0] as GTLTreeNode ).Tag as NWN2Campaign;
			}

			if( cCampaign != null )
			{
				cCampaign.Modules.Clear();
				// Every list entry is added as a string, so each cast succeeds.
				foreach (string s in listBoxModules.Items)
				{
					cCampaign.Modules.Add(s);
				}

				try
				{
					cCampaign.OEISerialize();
					MessageBox.Show(RMManager.GetString(this.GetType(), "ES_CampaignEditorForm_buttonSaveCampaign_Activate_MessageBox"));
				}
				catch ( System.Exception ex )
				{
					MessageBox.Show( RMManager.GetString(this.GetType(), "ES_CampaignEditorForm_buttonSaveCampaign_Activate_MessageBox2") + ex.ToString() );
				}
			}
		}

		/// <summary>
		/// Adds only the chosen folder's last name, so picking C:\X\Alpha adds "Alpha".
		/// </summary>
		private void buttonAdd_Click( object sender, EventArgs e )
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = NWN2ToolsetMainForm.ModulesDirectory;
			folderBrowserDialog.ShowNewFolderButton = true;

			if ( folderBrowserDialog.ShowDialog( this ) == DialogResult.OK )
			{
				System.IO.DirectoryInfo theFolder = new System.IO.DirectoryInfo( folderBrowserDialog.SelectedPath );
				listBoxModules.Items.Add( theFolder.Name );
			}
		}

		private void buttonDel_Click( object sender, EventArgs e )
		{
			if ( listBoxModules.SelectedItems.Count > 0 )
			{
				System.Collections.ArrayList selectedObjects = new System.Collections.ArrayList();
				// Copies the selection first, because removing items while enumerating
				// SelectedItems would change that collection during the loop.
				selectedObjects.AddRange( listBoxModules.SelectedItems );

				foreach ( object o in selectedObjects )
				{
					listBoxModules.Items.Remove( o );
				}
			}
		}

		private void buttonAddModName_Click( object sender, EventArgs e )
		{
			// Empty text is ignored; duplicate names are not checked.
			if ( textBoxModName.Text != "" )
			{
				listBoxModules.Items.Add( textBoxModName.Text );
				textBoxModName.Text = "";
			}
		}

		/// <summary>
		/// Adds each chosen .mod file by name with its extension: picking C:\X\Alpha.mod adds
		/// "Alpha.mod".
		/// </summary>
		private void button1_Click( object sender, EventArgs e )
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Mod Files (*.mod)|*.mod";
			dialog.Multiselect = true;
			if ( dialog.ShowDialog() == DialogResult.OK )
			{
				foreach ( string s in dialog.FileNames )
					listBoxModules.Items.Add( System.IO.Path.GetFileName( s ) );
			}
		}
	}
}

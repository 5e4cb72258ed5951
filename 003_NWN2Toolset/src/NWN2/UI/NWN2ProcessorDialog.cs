/*
 * Lets the user pick processor plugins, edit the selected plugin's preferences and choose the
 * resources they run on. On Load the list view is filled with the host's processor plugins, each
 * item tagged with its plugin, and selecting an item shows that plugin's Preferences in the
 * property grid. Callers then read ProcessorsToRun for the checked plugins. They read
 * ResourcesToProcess for the builder control's exportables, plus the active area's exportable
 * instances when the area box is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.UI 
{
	/// <summary>
	/// Summary description for ProcessorDialog.
	/// </summary>
	public class NWN2ProcessorDialog : System.Windows.Forms.Form
    {
        #region Fields
        /// <summary>
        /// Supplies the exportables for ResourcesToProcess. The designer sets its filter to
        /// conversations at the start.
        /// </summary>
        private ResourceSetBuilderControl resourceSetBuilderControl1;
		private System.Windows.Forms.GroupBox m_PluginsGroupBox;
        private System.Windows.Forms.GroupBox m_ItemsToProcessGroupbox;
        private System.Windows.Forms.GroupBox m_PropertiesGroupbox;
        private System.Windows.Forms.PropertyGrid m_PluginProperties;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.ListView m_PluginsListView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

#pragma warning disable 0414
        /// <summary>
        /// Set in the Load handler. ProcessorsToRun checks it so that it never reads list items
        /// before RefreshProcessorsList has filled them.
        /// </summary>
        private bool m_Loaded = false;
#pragma warning restore 0414
        private System.Windows.Forms.CheckBox m_IncludeArea;
        
        #endregion Fields

        #region Constructor/Dispose
		public NWN2ProcessorDialog()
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
        #endregion Constructor/Dispose
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ProcessorDialog));
            this.m_PluginsListView = new System.Windows.Forms.ListView();
            this.m_PluginsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_ItemsToProcessGroupbox = new System.Windows.Forms.GroupBox();
            this.m_PropertiesGroupbox = new System.Windows.Forms.GroupBox();
            this.m_PluginProperties = new System.Windows.Forms.PropertyGrid();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_IncludeArea = new System.Windows.Forms.CheckBox();
            this.resourceSetBuilderControl1 = new ResourceSetBuilderControl();
            this.m_PluginsGroupBox.SuspendLayout();
            this.m_ItemsToProcessGroupbox.SuspendLayout();
            this.m_PropertiesGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PluginsListView
            // 
            this.m_PluginsListView.CheckBoxes = true;
            resources.ApplyResources(this.m_PluginsListView, "m_PluginsListView");
            this.m_PluginsListView.Name = "m_PluginsListView";
            this.m_PluginsListView.UseCompatibleStateImageBehavior = false;
            this.m_PluginsListView.View = System.Windows.Forms.View.List;
            this.m_PluginsListView.SelectedIndexChanged += new System.EventHandler(this.NWN2ProcessorDialog_OnSelectedIndexChanged);
            // 
            // m_PluginsGroupBox
            // 
            resources.ApplyResources(this.m_PluginsGroupBox, "m_PluginsGroupBox");
            this.m_PluginsGroupBox.Controls.Add(this.m_PluginsListView);
            this.m_PluginsGroupBox.Name = "m_PluginsGroupBox";
            this.m_PluginsGroupBox.TabStop = false;
            // 
            // m_ItemsToProcessGroupbox
            // 
            resources.ApplyResources(this.m_ItemsToProcessGroupbox, "m_ItemsToProcessGroupbox");
            this.m_ItemsToProcessGroupbox.Controls.Add(this.resourceSetBuilderControl1);
            this.m_ItemsToProcessGroupbox.Name = "m_ItemsToProcessGroupbox";
            this.m_ItemsToProcessGroupbox.TabStop = false;
            // 
            // m_PropertiesGroupbox
            // 
            resources.ApplyResources(this.m_PropertiesGroupbox, "m_PropertiesGroupbox");
            this.m_PropertiesGroupbox.Controls.Add(this.m_PluginProperties);
            this.m_PropertiesGroupbox.Name = "m_PropertiesGroupbox";
            this.m_PropertiesGroupbox.TabStop = false;
            // 
            // m_PluginProperties
            // 
            resources.ApplyResources(this.m_PluginProperties, "m_PluginProperties");
            this.m_PluginProperties.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.m_PluginProperties.Name = "m_PluginProperties";
            // 
            // m_OkButton
            // 
            resources.ApplyResources(this.m_OkButton, "m_OkButton");
            this.m_OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OkButton.Name = "m_OkButton";
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Name = "m_CancelButton";
            // 
            // m_IncludeArea
            // 
            resources.ApplyResources(this.m_IncludeArea, "m_IncludeArea");
            this.m_IncludeArea.Name = "m_IncludeArea";
            // 
            // resourceSetBuilderControl1
            // 
            resources.ApplyResources(this.resourceSetBuilderControl1, "resourceSetBuilderControl1");
            this.resourceSetBuilderControl1.FilterType = NWN2ExportFilterType.Conversations;
            this.resourceSetBuilderControl1.Name = "resourceSetBuilderControl1";
            // 
            // NWN2ProcessorDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_IncludeArea);
            this.Controls.Add(this.m_ItemsToProcessGroupbox);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_PropertiesGroupbox);
            this.Controls.Add(this.m_PluginsGroupBox);
            this.Name = "NWN2ProcessorDialog";
            this.Load += new System.EventHandler(this.NWN2ProcessorDialog_OnLoad);
            this.m_PluginsGroupBox.ResumeLayout(false);
            this.m_ItemsToProcessGroupbox.ResumeLayout(false);
            this.m_PropertiesGroupbox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #region Window Handlers
        private void NWN2ProcessorDialog_OnLoad(object sender, EventArgs e)
        {
            m_Loaded = true;
            RefreshProcessorsList();
            // The area box is enabled only if the active viewer is an area viewer when the dialog
            // loads. ResourcesToProcess checks the active viewer again when it is read.
            m_IncludeArea.Enabled = NWN2ToolsetMainForm.App.GetActiveViewer() is NWN2Toolset.NWN2.Views.NWN2AreaViewer;
        }

        private void NWN2ProcessorDialog_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, the grid is cleared so it does not keep showing an earlier
            // plugin's preferences.
            if (m_PluginsListView.SelectedItems.Count == 0)
            {
                this.m_PluginProperties.SelectedObject = null;
                return;
            }

            // Only the first selected item is used. An item whose tag is not a processor plugin
            // also clears the grid.
            NWN2Toolset.Plugins.INWN2ProcessorPlugin plugin = m_PluginsListView.SelectedItems[0].Tag as NWN2Toolset.Plugins.INWN2ProcessorPlugin;
            if (plugin == null)
            {
                this.m_PluginProperties.SelectedObject = null;
                return;
            }

            // The grid edits the Preferences object in place, so changes reach the plugin as they
            // are made, and this dialog does not undo them on Cancel.
            this.m_PluginProperties.SelectedObject = plugin.Preferences;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Fills up a resource collection based on the ItemsToProcess control
        /// </summary>
        [Browsable(false)]
        public NWN2Toolset.NWN2.Data.NWN2ExportableCollection ResourcesToProcess
        {
            get
            {
                // A new collection is built on each read, so every read reflects the current
                // builder contents and checkbox state.
                NWN2Toolset.NWN2.Data.NWN2ExportableCollection rc = new NWN2Toolset.NWN2.Data.NWN2ExportableCollection();
                foreach (NWN2Toolset.NWN2.Data.INWN2Exportable exportable in this.resourceSetBuilderControl1.Exportables)
                {
                    rc.Add(exportable);
                }

                // Include the area too if asked for:
                if (m_IncludeArea.Checked)
                {
                    // If the active viewer is no longer an area viewer, the area is skipped even
                    // though the box is checked.
                    NWN2Toolset.NWN2.Views.NWN2AreaViewer av = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2Toolset.NWN2.Views.NWN2AreaViewer;
                    if (av != null)
                    {
                        // Walks every instance collection of the area and keeps only the instances
                        // that implement INWN2Exportable. Other instances are skipped.
                        foreach (NWN2Toolset.NWN2.Data.TypedCollections.NWN2InstanceCollection ic in av.Area.AllInstances)
                        {
                            foreach (NWN2Toolset.NWN2.Data.Instances.INWN2Instance il in ic)
                            {
                                if(il is NWN2Toolset.NWN2.Data.INWN2Exportable)
                                {
                                    rc.Add(il as NWN2Toolset.NWN2.Data.INWN2Exportable);
                                }
                            }
                        }
                    }
                }
                return rc;
            }
        }
        /// <summary>
        /// Returns the list of checked processors.  
        /// If the dialog wasn't loaded, will return an EMPTY collection.
        /// </summary>
        [Browsable(false)]
        public NWN2Toolset.Plugins.NWN2PluginCollection ProcessorsToRun
        {
            get
            {
                // Builds a new collection on each read and fills it only from items that are
                // checked and tagged with a plugin.
                NWN2Toolset.Plugins.NWN2PluginCollection plugins = new NWN2Toolset.Plugins.NWN2PluginCollection();
                if (m_Loaded)
                {
                    foreach (ListViewItem item in m_PluginsListView.Items)
                    {
                        if (item.Checked && item.Tag is NWN2Toolset.Plugins.INWN2Plugin)
                            plugins.Add(item.Tag as NWN2Toolset.Plugins.INWN2Plugin);
                    }
                }
                return plugins;
            }
        }
        #endregion
        #region Implementation
        private void RefreshProcessorsList()
        {
            // Clearing first means that a second Load rebuilds the list rather than doubling it.
            // Items are added in the host's plugin order, start unchecked, and carry their
            // processor as the Tag read by the selection handler and ProcessorsToRun.
            m_PluginsListView.Items.Clear();
            // insert all the plugins
            foreach (NWN2Toolset.Plugins.INWN2Plugin plugin in NWN2ToolsetMainForm.PluginHost.Plugins)
            {
                NWN2Toolset.Plugins.INWN2ProcessorPlugin processor = plugin as NWN2Toolset.Plugins.INWN2ProcessorPlugin;
                if (processor != null)
                {
                    ListViewItem item = new ListViewItem(plugin.DisplayName);
                    item.Tag = processor;
                    m_PluginsListView.Items.Add(item);
                }
            }        
        }
        #endregion
    }
}

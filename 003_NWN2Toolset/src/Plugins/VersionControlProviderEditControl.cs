/*
 * Lists every loaded plugin that implements INWN2VersionControlPlugin and tracks which one the
 * user has chosen. On load, outside design mode, the list is filled from the plugin host and then
 * the item matching SelectedProvider is selected. Changing the selection updates the stored
 * provider, and activating an item raises ProviderSelected. A provider assigned before load is
 * stored and applied when loading finishes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.UI;
using OEIShared.Utils;
using OEILocalization;

namespace NWN2Toolset.Plugins
{
	public class VersionControlProviderEditControl : UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;
		/// <summary>
		/// Raised only when an item is activated, not when the selection merely changes.
		/// </summary>
		public System.EventHandler ProviderSelected;
		private ListView m_cProviderListView;
		/// <summary>
		/// Stays false until OnFormLoad runs. Until then, setting SelectedProvider only stores the
		/// value.
		/// </summary>
		private bool m_bHasLoaded = false;
		INWN2VersionControlPlugin m_cSelectedProvider = null;
		
		public VersionControlProviderEditControl()
		{
			// This call is required by the Windows.Forms Designer.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionControlProviderEditControl));
			this.m_cProviderListView = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// m_cProviderListView
			// 
			resources.ApplyResources(this.m_cProviderListView, "m_cProviderListView");
			this.m_cProviderListView.MultiSelect = false;
			this.m_cProviderListView.Name = "m_cProviderListView";
			this.m_cProviderListView.UseCompatibleStateImageBehavior = false;
			this.m_cProviderListView.View = System.Windows.Forms.View.List;
			this.m_cProviderListView.ItemActivate += new System.EventHandler(this.OnProviderListViewItemActivate);
			this.m_cProviderListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedProviderListViewIndexChanged);
			// 
			// VersionControlProviderEditControl
			// 
			this.Controls.Add(this.m_cProviderListView);
			this.Name = "VersionControlProviderEditControl";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnFormLoad(object sender, System.EventArgs e)
		{
			// In design mode the plugin host is not queried and the list stays empty, but the
			// control is still marked as loaded.
			if (!CommonUtils.DesignMode)
			{
				this.PreLoadPlugins();
				this.PostLoadPlugins();
			}

			m_bHasLoaded = true;
		}

		private void OnSelectedProviderListViewIndexChanged(object sender, System.EventArgs e)
		{
			// Because MultiSelect is off, at most one item is selected. Clearing the selection
			// sets the provider to null.
			if (m_cProviderListView.SelectedItems.Count == 0)
			{
				m_cSelectedProvider = null;
			}
			else
			{
				m_cSelectedProvider = m_cProviderListView.SelectedItems[0].Tag as INWN2VersionControlPlugin;
			}
		}

		private void OnProviderListViewItemActivate(object sender, System.EventArgs e)
		{
			if (ProviderSelected != null)
				ProviderSelected(this, EventArgs.Empty);
		}

		private void PreLoadPlugins()
		{
			this.m_cProviderListView.Items.Clear();

			foreach (INWN2Plugin cPlugin in NWN2ToolsetMainForm.PluginHost.Plugins)
			{
				INWN2VersionControlPlugin cProviderPlugin = cPlugin as INWN2VersionControlPlugin;

				if (cProviderPlugin != null)
				{
					// Each item's Tag holds the plugin object itself, which lets the selection
					// handler and PostLoadPlugins map items back to providers.
					ListViewItem cItem = new ListViewItem();
					cItem.Text = cProviderPlugin.DisplayName;
					cItem.Tag = cProviderPlugin;

					this.m_cProviderListView.Items.Add(cItem);
				}
			}

		}

		private void PostLoadPlugins()
		{
			foreach(ListViewItem cItem in m_cProviderListView.Items)
			{
				// Items match SelectedProvider by reference through their Tag. Selecting an item
				// raises SelectedIndexChanged, which assigns the same provider again.
				if (cItem.Tag == SelectedProvider)
				{
					cItem.Selected = true;
				}
			}
		}

		public INWN2VersionControlPlugin SelectedProvider
		{
			get
			{
				return m_cSelectedProvider;
			}

			set
			{
				m_cSelectedProvider = value;

				// Before load there are no items yet, so the selection is deferred until
				// OnFormLoad calls PostLoadPlugins.
				if (m_bHasLoaded)
				{
					PostLoadPlugins();
				}
			}
		}



	}
}

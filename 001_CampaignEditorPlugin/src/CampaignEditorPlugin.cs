/*
 * Registers the campaign editor with the toolset's plugin host. Startup takes the menu item the
 * host made for this plugin and opens a new CampaignEditorForm each time it is activated. Display
 * and menu names come from localized resources.
 */
using System;
using TD.SandBar;
using NWN2Toolset.Plugins;
using OEILocalization;

namespace CampaignEditorPlugin
{
	public class CampaignEditorPlugin : INWN2Plugin
	{
		private TD.SandBar.MenuButtonItem m_cMenuItem;

		public CampaignEditorPlugin()
		{
		}

		/// <summary>
		/// This plugin keeps no preferences; assigned values are discarded.
		/// </summary>
		public object Preferences
		{
			get { return null; }
			set { }
		}

		public TD.SandBar.MenuButtonItem PluginMenuItem
		{
			// Stays null until Startup has run.
			get { return m_cMenuItem; }
		}

		public string DisplayName
		{
			get
			{
				return RMManager.Instance[GetType()].GetString("PluginName");
			}
		}

		public string MenuName
		{
			get
			{
				return RMManager.Instance[GetType()].GetString("MenuName");
			}
		}

		public void Unload(NWN2Toolset.Plugins.INWN2PluginHost cHost)
		{

		}

		public void Shutdown(NWN2Toolset.Plugins.INWN2PluginHost cHost)
		{
		}

		public string Name
		{
			get
			{
				return "Campaign Editor";
			}
		}

		public void Startup(NWN2Toolset.Plugins.INWN2PluginHost cHost)
		{
			m_cMenuItem = cHost.GetMenuForPlugin(this);
			m_cMenuItem.Activate += new EventHandler(HandleOpenCampaignEditor);
		}

		public void Load(NWN2Toolset.Plugins.INWN2PluginHost cHost)
		{

		}

		private void HandleOpenCampaignEditor(object sender, EventArgs e)
		{
			CampaignEditorForm cEditor = new CampaignEditorForm();
			// A new form each time reloads the current campaigns; ShowDialog blocks until it
			// closes.
			cEditor.ShowDialog();
		}
	}
}

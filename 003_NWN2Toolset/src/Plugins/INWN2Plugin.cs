using TD.SandBar;

namespace NWN2Toolset.Plugins
{
	/// <summary>
	/// Contract every add-on implements; the toolset calls Startup and Shutdown once per run, Load
	/// and Unload around each module or campaign.
	/// </summary>
	public interface INWN2Plugin
	{
		/// <summary>
		/// Called when the toolset is started
		/// </summary>
		/// <param name="cHost">The plugin host</param>
		void Startup( INWN2PluginHost cHost );

		/// <summary>
		/// Called when a module or campaign is completely loaded
		/// </summary>
		void Load( INWN2PluginHost cHost );

		/// <summary>
		/// Called when a module or campaign is unloading
		/// </summary>
		void Unload( INWN2PluginHost cHost );

		/// <summary>
		/// Called when the toolset is shutting down
		/// </summary>
		/// <param name="cHost">The plugin host</param>
		void Shutdown( INWN2PluginHost cHost );



		/// <summary>
		/// Get the menu that will host the items that were added to the host's menu through the GetMenuForPlugin call
		/// </summary>
		TD.SandBar.MenuButtonItem PluginMenuItem
		{
			get;
		}

		/// <summary>
		/// Settings object the host reads and assigns; its type is up to the plugin.
		/// </summary>
		object Preferences
		{
			get;
			set;
		}

		string Name
		{
			get;
		}

		string DisplayName
		{
			get;
		}

		string MenuName
		{
			get;
		}
	}
}

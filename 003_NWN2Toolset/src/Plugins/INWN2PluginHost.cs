/*
 * Plugin host interface that exposes the plugin collection and a menu per plugin.
 */
using TD.SandBar;

namespace NWN2Toolset.Plugins
{
	public interface INWN2PluginHost
	{
		NWN2PluginCollection Plugins { get; }

		TD.SandBar.MenuButtonItem GetMenuForPlugin( INWN2Plugin cPlugin );

	}
}

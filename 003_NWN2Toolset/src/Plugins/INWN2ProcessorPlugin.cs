/*
 * Plugin kind that adds a single Process call taking any object.
 */
namespace NWN2Toolset.Plugins
{
	public interface INWN2ProcessorPlugin : INWN2Plugin
	{
		bool Process( object oItem );

	}
}

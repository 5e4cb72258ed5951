/*
 * Verification depth passed to verify plugins, either Fast or Full.
 */
namespace NWN2Toolset.Plugins
{
	public enum NWN2ModuleVerificationType
	{
		Fast,
		Full
	}
}

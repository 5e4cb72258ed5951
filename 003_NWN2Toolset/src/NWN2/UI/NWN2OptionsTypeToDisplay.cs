/*
 * Selects which options page to display; None is 0, the zero default.
 */
namespace NWN2Toolset.NWN2.UI
{
	public enum NWN2OptionsTypeToDisplay
	{
		None,
		General,
		Graphics,
		Windows,
		Conversation,
		Journal,
		Script,
		Plugins,
		VersionControl
	}
}

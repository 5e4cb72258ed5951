/*
 * Empty class with only a parameterless constructor and no state.
 */
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	public class NWN2BehaviorPropertyTab
	{
		public NWN2BehaviorPropertyTab()
		{
		}
	}
}

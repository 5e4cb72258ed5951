/*
 * Pairs a module's name with where it is stored, for a list control.
 */
using System.Windows.Forms;
using NWN2Toolset.NWN2.IO;

namespace NWN2Toolset.NWN2.UI
{
	public struct ModuleListControlItem
	{
		public string Name;
		public ModuleLocationType LocationType;
	}
}

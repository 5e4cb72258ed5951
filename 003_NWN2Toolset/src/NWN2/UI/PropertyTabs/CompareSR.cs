using System;
using System.Collections.Generic;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	/// <summary>
	/// Orders the spells page's rule spells by their displayed name.
	/// </summary>
	internal class CompareSR : IComparer<SpellRules>
	{
		public int Compare(SpellRules x, SpellRules y)
		{
			return String.Compare(x.Spell.ToString(), y.Spell.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}
	}
}

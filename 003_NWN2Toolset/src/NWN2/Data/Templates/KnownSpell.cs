using System;

using NWN2Toolset.NWN2.Rules;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// A spell as the creature spells page lists it: the spell entry with its row, shown name and
	/// spell level.
	/// </summary>
	[Serializable]
	public class KnownSpell : NWN2SpellInfo
	{
		public int SpellID;
		public string SpellName = string.Empty;
		public byte SpellLevel;

		public KnownSpell()
		{
		}
	}

	/// <summary>
	/// A valid spell of the rules with its row in the spells table.
	/// </summary>
	public class SpellRules
	{
		public int Row;
		public CNWSpell Spell;

		public SpellRules()
		{
		}
	}
}

/*
 * KnownSA extends a special ability with a spell id, level and name, SARules pairs a row number
 * with a rules spell, and CompareSA orders SARules entries by the tag-stripped talk-table text of
 * each spell's name.
 */
using System;
using System.Collections.Generic;
using OEIShared.IO.TwoDA;
using OEIShared.IO.TalkTable;
using NWN2Toolset.NWN2.Data.Templates;
using System.ComponentModel;
using OEILocalization;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	[Serializable()]
	class KnownSA : NWN2SpecialAbilityInfo
	{

		#region Variables

		private int m_iSpellID;
		private int m_iSpellLevel;

		private String m_szSpellName;

		#endregion


		#region Properties

		[Browsable(false)]
		public int SpellID
		{
			get
			{
				return m_iSpellID;
			}
			set
			{
				m_iSpellID = value;
			}
		}

		[Browsable(false)]
		public int SpellLevel
		{
			get
			{
				return m_iSpellLevel;
			}
			set
			{
				m_iSpellLevel= value;
			}
		}

		[Browsable(false)]
		public String SpellName
		{
			get
			{
				return m_szSpellName;
			}
			set
			{
				m_szSpellName = value;
			}
		}

		#endregion
	}

	class SARules
	{
		public int Row;
		public NWN2Toolset.NWN2.Rules.CNWSpell Spell;
	}

	class CompareSA : IComparer<SARules>
	{
		public int Compare(SARules x, SARules y)
		{
			// GetSpellName yields a talk-table index, cast to uint for lookup; String.CompareTo is
			// culture-sensitive, so the order follows the current culture's rules rather than raw
			// character codes.
			return NWN2CreatureSpecialAbilitiesPage.StripTags(TalkTable.Instance[(uint)x.Spell.GetSpellName()].String).CompareTo(
				NWN2CreatureSpecialAbilitiesPage.StripTags(TalkTable.Instance[(uint)y.Spell.GetSpellName()].String));
		}
	}
}

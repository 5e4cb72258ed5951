/*
 * Describes one skill as a row of the "skills" 2DA plus a rank, shown as label(rank). The
 * collection is a typed list edited through a custom UI type editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

using NWN2Toolset.NWN2.UI;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2SkillInfo
	{
		TwoDAReference	m_cSkill = new TwoDAReference("skills", "Label", true);
		/// <summary>
		/// A byte, so ranks range from 0 to 255.
		/// </summary>
		byte			m_iRank = 0;

		public NWN2SkillInfo(int iIndex)
		{
			// The index is the 2DA row; Skill has no setter, so later changes go through this
			// reference's Row.
			m_cSkill.Row = iIndex;
		}

		public override string ToString()
		{
			return Skill.ToString() + "(" + Rank.ToString() + ")";
		}

		public override bool Equals(object obj)
		{
			NWN2SkillInfo theOtherThing = obj as NWN2SkillInfo;
			if (theOtherThing == null)
				return false;

			// Equal only when the skill reference and the rank both match.
			if(!Skill.Equals(theOtherThing.Skill))
				return false;

			if (Rank != theOtherThing.Rank)
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public TwoDAReference Skill
		{
			get { return m_cSkill; }
		}

		public byte Rank
		{
			get { return m_iRank; }
			set { m_iRank = value; }
		}
	}

	[Editor(typeof(NWN2SkillCollectionUITypeEditor), typeof(UITypeEditor))]
	[Serializable]
	public class NWN2SkillCollection : OEICollectionWithEvents
	{
		public NWN2SkillCollection()
		{
		}

		public int Add(NWN2SkillInfo cSkill)
		{
			return List.Add(cSkill);
		}
		public NWN2SkillInfo Remove(NWN2SkillInfo cSkill)
		{
			if (List.Contains(cSkill))
			{
				List.Remove(cSkill);
			}

			return cSkill;
		}

		public NWN2SkillInfo Remove(int iIndex)
		{
			// Read before RemoveAt so the removed entry can be returned.
			NWN2SkillInfo cSkill = this[iIndex];
			List.RemoveAt(iIndex);
			return cSkill;
		}

		public bool Contains(NWN2SkillInfo cSkill)
		{
			return List.Contains(cSkill);
		}

		public NWN2SkillInfo this[int iIndex]
		{
			// The "as" cast gives null for an element of another type.
			get { return List[iIndex] as NWN2SkillInfo; }
		}
	}
}

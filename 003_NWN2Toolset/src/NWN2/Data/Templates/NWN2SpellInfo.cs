/*
 * Adds a metamagic choice to a spell-like ability and keeps it in a one-byte "CasterLvl" GFF field
 * next to the base class's fields. The collection is a typed wrapper over the event-raising list,
 * and the indexer casts elements back to spell entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.UI;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2SpellInfo : NWN2SpellLikeAbilityInfo
	{
		NWN2MetamagicType		m_eMetamagic;
		
		public NWN2SpellInfo()
		{
		}

		public override string ToString()
		{
			return Spell.ToString();
		}

		public override bool Equals(object obj)
		{
			// The base class's comparison runs first, so metamagic only decides equality between
			// entries that already match there.
			if (!base.Equals(obj))
				return false;

			NWN2SpellInfo theOtherThing = obj as NWN2SpellInfo;
			if (theOtherThing == null)
				return false;

			if (!Metamagic.Equals(theOtherThing.Metamagic))
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static NWN2SpellInfo CreateFromStruct(GFFStruct cStruct)
		{
			NWN2SpellInfo cSpellInfo = new NWN2SpellInfo();
			cSpellInfo.ExportToStruct(cStruct);

			// Reads the same "CasterLvl" key that SaveToStruct writes; a missing field gives 0,
			// cast to the enum.
			cSpellInfo.Metamagic = (NWN2MetamagicType)cStruct.GetByteSafe("CasterLvl", 0);

			return cSpellInfo;
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cItemStruct = new GFFStruct();		
			// Struct type 3 tags a spell entry.
			cItemStruct.StructType = 3;
			// Base fields are added first, then the metamagic byte.
			AddFieldsToStruct(cItemStruct);
			// The enum is narrowed to one byte, so only values that fit in a byte are stored.
			cItemStruct.Fields.Add(GFFField.CreateGFFField("CasterLvl", (byte)Metamagic));
			return cItemStruct;
		}

		[OEILocalization.OEICategory(typeof(NWN2ToolsetResourceDummy), "SpellExtras")]
		public NWN2MetamagicType Metamagic
		{
			get { return m_eMetamagic; }
			set { m_eMetamagic = value; }
		}
	}

	[OEICollectionType(typeof(NWN2SpellInfo))]
	[Serializable]
	public class NWN2SpellCollection : OEICollectionWithEvents
	{
		public NWN2SpellCollection()
		{
		}

		public int Add(NWN2SpellInfo cSpell)
		{
			return List.Add(cSpell);
		}
		public NWN2SpellInfo Remove(NWN2SpellInfo cSpell)
		{
			if (List.Contains(cSpell))
			{
				List.Remove(cSpell);
			}

			// Returns the argument even when nothing was removed.
			return cSpell;
		}

		public NWN2SpellInfo Remove(int iIndex)
		{
			// Read before RemoveAt so the removed spell can be returned.
			NWN2SpellInfo cSpell = this[iIndex];
			List.RemoveAt(iIndex);
			return cSpell;
		}

		public bool Contains(NWN2SpellInfo cSpell)
		{
			return List.Contains(cSpell);
		}

		public NWN2SpellInfo this[int iIndex]
		{
			get { return List[iIndex] as NWN2SpellInfo; }
		}
	}
}

/*
 * Describes damage reduction for the toolset's property grid and round-trips it through GFF
 * structs. A reduction holds an amount, a raw flag field and a list of piercing entries. Each
 * entry pairs a row of the "DamageReduction" 2DA with a subtype object, and the class of that
 * subtype is picked from the row. Saving nests one struct per entry under the reduction's struct,
 * and loading rebuilds them in the same order. Subtypes encode their value as one short, which is
 * also what their equality compares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Rules;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NWN2DmgReduction
	{
		/// <summary>
		/// Persisted as the DAMAGEAMOUNT short and shown before the slash in ToString.
		/// </summary>
		short	m_iDamageAmount;
		/// <summary>
		/// Raw flag bits, saved and loaded whole as FLAGS, so bits other than the OR-logic one
		/// survive a round trip unchanged.
		/// </summary>
		short	m_iFlags;
		/// <summary>
		/// Starts as an empty collection, so ToString, Equals and SaveToStruct can walk it without
		/// a null check.
		/// </summary>
		NWN2DmgReductionTypeCollection	m_cPiercings = new NWN2DmgReductionTypeCollection();

		public NWN2DmgReduction()
		{
		}

		public override string ToString()
		{
			// One piercing entry with a magic bonus of 2 and an amount of 5 gives "5/(" + the 2DA
			// label + ":+2)".
			return DamageAmount.ToString() + "/" + Piercings.ToString();
		}

		public override bool Equals(object obj)
		{
			NWN2DmgReduction theOtherThing = obj as NWN2DmgReduction;
			if (theOtherThing == null)
				return false;

			if (m_iDamageAmount != theOtherThing.m_iDamageAmount)
				return false;

			if (m_iFlags != theOtherThing.m_iFlags)
				return false;

			// Cheap early reject on differing entry counts before the collection's own comparison
			// runs.
			if (Piercings.Count != theOtherThing.Piercings.Count)
				return false;

			if (!Piercings.Equals(theOtherThing.Piercings))
				return false;

			return true;

		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();
			// Struct type 2 tags a reduction; the nested entry structs use the same type.
			cStruct.StructType = 2;
			cStruct.Fields.Add(GFFField.CreateGFFField("DAMAGEAMOUNT", DamageAmount));
			cStruct.Fields.Add(GFFField.CreateGFFField("FLAGS", m_iFlags));

			GFFList cTypeList = new GFFList();
			// Entries are written in collection order, which is the order CreateFromStruct adds
			// them back.
			foreach (NWN2DmgReductionType cDmgReduction in m_cPiercings)
			{
				cTypeList.StructList.Add(cDmgReduction.SaveToStruct());
			}
			cStruct.Fields.Add(GFFField.CreateGFFField("PIERCINGS", cTypeList));

			return cStruct;
		}

		public static NWN2DmgReduction CreateFromStruct(GFFStruct cStruct)
		{
			NWN2DmgReduction cDmgReduction = new NWN2DmgReduction();
			// A missing field reads as 0 through the "Safe" getters, so a partial struct still
			// loads.
			cDmgReduction.DamageAmount = cStruct.GetShortSafe("DAMAGEAMOUNT", 0);
			// Written straight to the field so every stored bit is restored, not just the one
			// Uses_OR_Logic exposes.
			cDmgReduction.m_iFlags = cStruct.GetShortSafe("FLAGS", 0);

			GFFList cTypeList = cStruct.GetListSafe("PIERCINGS");
			foreach (GFFStruct cTypeStruct in cTypeList.StructList)
			{
				cDmgReduction.m_cPiercings.Add(NWN2DmgReductionType.CreateFromStruct(cTypeStruct));
			}

			return cDmgReduction;
		}

		public short DamageAmount
		{
			get { return m_iDamageAmount; }
			set { m_iDamageAmount = value; }
		}

		public bool Uses_OR_Logic
		{
			get
			{
				// Reads a single bit of m_iFlags; any other set bits don't affect the result.
				if ((m_iFlags & NWN2RulesLib.DMGREDUCTION_FLAG_USES_OR_LOGIC) != 0)
					return true;
				return false;
			}
			set
			{
				// Sets or clears only the OR-logic bit, leaving the other bits in m_iFlags as they
				// were.
				if (value)
					m_iFlags |= NWN2RulesLib.DMGREDUCTION_FLAG_USES_OR_LOGIC;
				else
					m_iFlags &= ~NWN2RulesLib.DMGREDUCTION_FLAG_USES_OR_LOGIC;
			}
		}

		public NWN2DmgReductionTypeCollection Piercings
		{
			get { return m_cPiercings; }
			// Replaces the collection reference itself; the old collection is no longer part of
			// this reduction.
			set { m_cPiercings = value; }
		}
	}

	[OEICollectionType(typeof(NWN2DmgReduction))]
	[Serializable]
	public class NWN2DmgReductionCollection : OEICollectionWithEvents
	{
		public NWN2DmgReductionCollection()
		{
		}

		public int Add(NWN2DmgReduction cDmgReduction)
		{
			return List.Add(cDmgReduction);
		}

		/// <summary>
		/// Returns the argument whether or not it was present, so callers can't use the result to
		/// tell if anything was removed.
		/// </summary>
		public NWN2DmgReduction Remove(NWN2DmgReduction cDmgReduction)
		{
			if (List.Contains(cDmgReduction))
			{
				List.Remove(cDmgReduction);
			}

			return cDmgReduction;
		}

		public NWN2DmgReduction Remove(int iIndex)
		{
			// Read before RemoveAt so the removed element can still be returned.
			NWN2DmgReduction cDmgReduction = this[iIndex];
			List.RemoveAt(iIndex);
			return cDmgReduction;
		}

		public bool Contains(NWN2DmgReduction cDmgReduction)
		{
			return List.Contains(cDmgReduction);
		}

		public NWN2DmgReduction this[int iIndex]
		{
			// The "as" cast yields null for an element of another type rather than throwing.
			get { return List[iIndex] as NWN2DmgReduction; }
		}
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NWN2DmgReductionType
	{
		/// <summary>
		/// The row in the "DamageReduction" 2DA; SetSubType maps it to the subtype class.
		/// </summary>
		TwoDAReference				m_cPiercingType = new TwoDAReference("DamageReduction", "Label", true);
		NWN2DmgReductionSubType		m_cSubType;

		public NWN2DmgReductionType()
		{
			// Starts as None so SubType is never null, even before a piercing type is chosen.
			m_cSubType = new NWN2DmgReductionSubType_None();
		}

		public override string ToString()
		{
			// None and non-ranged have no subtype value, so only the piercing label is shown;
			// other rows add ":" and the subtype text.
			DmgReduction_PiercingTYPES eType = (DmgReduction_PiercingTYPES)PiercingType.Row;

			if ((eType == DmgReduction_PiercingTYPES.DR_TYPE_NONE) ||
				(eType == DmgReduction_PiercingTYPES.DR_TYPE_NON_RANGED))
			{
				return "(" + PiercingType.ToString() + ")";
			}
			else
			{
				return "(" + PiercingType.ToString() + ":" + SubType.ToString() + ")";
			}
		}

		public override bool Equals(object obj)
		{
			NWN2DmgReductionType theOtherThing = obj as NWN2DmgReductionType;
			if (theOtherThing == null)
				return false;

			if (!PiercingType.Equals(theOtherThing.PiercingType))
				return false;

			if (!SubType.Equals(theOtherThing.SubType))
				return false;

			return true;

		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.StructType = 2;
			// The row is narrowed to a short for storage.
			cStruct.Fields.Add(GFFField.CreateGFFField("PIERCINGTYPE", (short)m_cPiercingType.Row));
			// The subtype's value goes through AsShort, e.g. a magic bonus of 3 saves as 3 and
			// None saves as 0.
			cStruct.Fields.Add(GFFField.CreateGFFField("SUBTYPE", m_cSubType.AsShort()));
			return cStruct;
		}

		public static NWN2DmgReductionType CreateFromStruct(GFFStruct cStruct)
		{
			NWN2DmgReductionType cDmgReductionType = new NWN2DmgReductionType();

			// Writes Row on the existing reference, which bypasses the PiercingType setter, so the
			// subtype isn't rebuilt here.
			cDmgReductionType.PiercingType.Row = cStruct.GetShortSafe("PIERCINGTYPE", 0);
			// Must run before SetFromShort: without it the subtype stays None, which ignores its
			// input, and the saved SUBTYPE value would be lost.
			cDmgReductionType.SetSubType();

			cDmgReductionType.SubType.SetFromShort(cStruct.GetShortSafe("SUBTYPE", 0));

			return cDmgReductionType;

		}

		private void SetSubType()
		{
			// Rows outside the listed enum values fall through to default and get a None subtype.
			switch ((DmgReduction_PiercingTYPES)m_cPiercingType.Row)
			{
				case DmgReduction_PiercingTYPES.DR_TYPE_DMGTYPE:
					m_cSubType = new NWN2DmgReductionSubType_DmgType();
					break;

				case DmgReduction_PiercingTYPES.DR_TYPE_MAGICBONUS:
					m_cSubType = new NWN2DmgReductionSubType_MagicBonus();
					break;

				case DmgReduction_PiercingTYPES.DR_TYPE_GMATERIAL:
					m_cSubType = new NWN2DmgReductionSubType_GMaterial();
					break;

				case DmgReduction_PiercingTYPES.DR_TYPE_ALIGNMENT:
					m_cSubType = new NWN2DmgReductionSubType_Alignment();
					break;

				case DmgReduction_PiercingTYPES.DR_TYPE_NON_RANGED:
				case DmgReduction_PiercingTYPES.DR_TYPE_NONE:
				default:
					m_cSubType = new NWN2DmgReductionSubType_None();
					break;
			}
		}


		/// <summary>
		/// Tells the property grid to re-read all properties, since changing the type swaps the
		/// SubType object.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public TwoDAReference PiercingType
		{
			get { return m_cPiercingType; }
			set
			{
				m_cPiercingType = value;
				// Each assignment replaces the subtype with a fresh default, e.g. switching to a
				// magic bonus resets it to +1 and drops any earlier damage type or material.
				SetSubType();
			}
		}

		public NWN2DmgReductionSubType SubType
		{
			get { return m_cSubType; }
			set { m_cSubType = value; }
		}

	}


	[OEICollectionType(typeof(NWN2DmgReductionType))]
	[Serializable]
	public class NWN2DmgReductionTypeCollection : OEICollectionWithEvents
	{
		public NWN2DmgReductionTypeCollection()
		{
		}

		public int Add(NWN2DmgReductionType cDmgReductionType)
		{
			return List.Add(cDmgReductionType);
		}

		public NWN2DmgReductionType Remove(NWN2DmgReductionType cDmgReductionType)
		{
			if (List.Contains(cDmgReductionType))
			{
				List.Remove(cDmgReductionType);
			}

			return cDmgReductionType;
		}

		public NWN2DmgReductionType Remove(int iIndex)
		{
			NWN2DmgReductionType cDmgReductionType = this[iIndex];
			List.RemoveAt(iIndex);
			return cDmgReductionType;
		}

		public bool Contains(NWN2DmgReductionType cDmgReductionType)
		{
			return List.Contains(cDmgReductionType);
		}

		public NWN2DmgReductionType this[int iIndex]
		{
			get { return List[iIndex] as NWN2DmgReductionType; }
		}

		public override string ToString()
		{
			// Entries are joined with no separator, e.g. "(A)(B:+1)"; an empty collection yields
			// "".
			string dr_list = "";
			for (int drIter = 0; drIter < Count; drIter++)
			{
				dr_list += List[drIter].ToString();
			}
			return dr_list;
		}
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class NWN2DmgReductionSubType
	{
		/// <summary>
		/// Decodes the single short value stored in the SUBTYPE field.
		/// </summary>
		internal abstract void SetFromShort(short NewVal);

		/// <summary>
		/// Encodes the subtype as the short written to SUBTYPE and used by Equals.
		/// </summary>
		internal abstract short AsShort();

		public NWN2DmgReductionSubType()
		{
		}

		public override bool Equals(object obj)
		{
			NWN2DmgReductionSubType theOtherThing = obj as NWN2DmgReductionSubType;
			if ( theOtherThing == null ) return false;

			// Only the encoded shorts are compared, so two subtypes of different classes with the
			// same short count as equal; NWN2DmgReductionType also compares the piercing row.
			if (AsShort() != theOtherThing.AsShort()) return false;

			return true;

		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

	}

	[Serializable]
	public class NWN2DmgReductionSubType_None : NWN2DmgReductionSubType
	{
		public NWN2DmgReductionSubType_None()
		{
		}

		public override string ToString()
		{
			// Empty, which is why the entry's ToString omits the colon part for None rows.
			return "";
		}

		internal override void SetFromShort(short NewVal)
		{
		}

		internal override short AsShort()
		{
			// Always 0, and SetFromShort discards whatever value is loaded.
			return 0;
		}

	}

	[Serializable]
	public class NWN2DmgReductionSubType_DmgType : NWN2DmgReductionSubType
	{
		/// <summary>
		/// The value is a row in the "iprp_damagetype" 2DA, stored and restored as that row number.
		/// </summary>
		TwoDAReference m_cDamageType = new TwoDAReference("iprp_damagetype", "Label", true);

		public NWN2DmgReductionSubType_DmgType()
		{
		}

		public override string ToString()
		{
			return m_cDamageType.ToString();
		}

		internal override void SetFromShort(short NewVal)
		{
			DamageType.Row = NewVal;
		}

		internal override short AsShort()
		{
			return (short)DamageType.Row;
		}

		public TwoDAReference DamageType
		{
			get { return m_cDamageType; }
			set { m_cDamageType = value; }
		}
	}

	[Serializable]
	public class NWN2DmgReductionSubType_GMaterial : NWN2DmgReductionSubType
	{
		/// <summary>
		/// The value is a row in the "iprp_matcost" 2DA.
		/// </summary>
		TwoDAReference m_cMaterial = new TwoDAReference("iprp_matcost", "Label", true);

		public NWN2DmgReductionSubType_GMaterial()
		{
		}

		public override string ToString()
		{
			return m_cMaterial.ToString();
		}

		internal override void SetFromShort(short NewVal)
		{
			Material.Row = NewVal;
		}

		internal override short AsShort()
		{
			return (short)Material.Row;
		}

		public TwoDAReference Material
		{
			get { return m_cMaterial; }
			set { m_cMaterial = value; }
		}
	}

	[Serializable]
	public class NWN2DmgReductionSubType_MagicBonus : NWN2DmgReductionSubType
	{
		/// <summary>
		/// Defaults to +1 so a new magic bonus subtype is never zero.
		/// </summary>
		short m_iMagicBonus = 1;

		public NWN2DmgReductionSubType_MagicBonus()
		{
		}

		public override string ToString()
		{
			return "+" + MagicBonus.ToString();
		}

		internal override void SetFromShort(short NewVal)
		{
			MagicBonus = NewVal;
		}

		internal override short AsShort()
		{
			return MagicBonus;
		}

		public short MagicBonus
		{
			get { return m_iMagicBonus; }
			// Values of 0 or below are ignored, so loading a missing SUBTYPE (read as 0) leaves
			// the bonus at 1.
			set { if (value > 0) m_iMagicBonus = value; }
		}
	}

	[Serializable]
	public class NWN2DmgReductionSubType_Alignment : NWN2DmgReductionSubType
	{
		TwoDAReference m_cAlignment = new TwoDAReference("iprp_damagecost", "Label", true);

		public NWN2DmgReductionSubType_Alignment()
		{
			// Defaults to row 1 rather than row 0.
			m_cAlignment.Row = 1;
		}

		public override string ToString()
		{
			return (m_cAlignment.ToString());
		}
		internal override void SetFromShort(short NewVal)
		{
			Align.Row = NewVal;
		}

		internal override short AsShort()
		{
			return (short)Align.Row;
		}

		public TwoDAReference Align
		{
			get { return m_cAlignment; }
			// A reference whose Row is 0 or less is ignored; SetFromShort writes Row on the
			// existing reference instead of going through this setter.
			set { if (value.Row > 0) m_cAlignment = value; }
		}
	}
}

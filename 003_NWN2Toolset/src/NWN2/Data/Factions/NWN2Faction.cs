/*
 * Holds one faction's name, global flag and numeric ID, and converts the name and flag to and from
 * a GFF struct. The ID never passes through the struct, so whatever builds a faction from a struct
 * has to assign the ID afterwards. Default is derived from the ID, with IDs 0 through 4 reserved
 * for the standard factions.
 */
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Factions
{
	[GroupEnabler("Default", true, false, "Name", "ID", "Global") ]
	[System.ComponentModel.TypeConverter(typeof(GroupEnablerTypeConverter))]
	public class NWN2Faction
	{
		/// <summary>
		/// A faction built without an ID keeps this value, so Default reports false for it because
		/// 0xffffffff lies outside 0 to 4.
		/// </summary>
		public static readonly uint INVALID_FACTION_ID = 0xffffffff;
		public static readonly uint STANDARD_FACTION_PC = 0;
		public static readonly uint STANDARD_FACTION_HOSTILE = 1;
		public static readonly uint STANDARD_FACTION_COMMONER = 2;
		public static readonly uint STANDARD_FACTION_MERCHANT = 3;
		public static readonly uint STANDARD_FACTION_DEFENDER = 4;
		public static readonly uint STANDARD_FACTION_FIRST = NWN2Faction.STANDARD_FACTION_PC;
		public static readonly uint STANDARD_FACTION_LAST = NWN2Faction.STANDARD_FACTION_DEFENDER;

		/// <summary>
		/// Standings run from 0 to 100, with 50 as neutral; nothing in this class compares against
		/// these thresholds.
		/// </summary>
		public static readonly int FACTION_STANDING_NEUTRAL = 50;
		public static readonly int FACTION_STANDING_HOSTILE_ABSOLUTE = 0;
		public static readonly int FACTION_STANDING_HOSTILE_THRESHDHOLD = 10;
		public static readonly int FACTION_STANDING_FRIENDLY_THRESHOLD = 90;
		public static readonly int FACTION_STANDING_FRIENDLY_ABSOLUTE = 100;
		public static readonly int FACTION_STANDING_MIN = NWN2Faction.FACTION_STANDING_HOSTILE_ABSOLUTE;
		public static readonly int FACTION_STANDING_MAX = NWN2Faction.FACTION_STANDING_FRIENDLY_ABSOLUTE;

		public bool m_bGlobal = false;
		public string m_sName = "";
		public uint m_uiID = NWN2Faction.INVALID_FACTION_ID;

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Faction"), OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2Faction_Name")]
		public string Name
		{
			get { return m_sName;}
			set { this.m_sName = value; }
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.ReadOnly(true)]
		public bool Default
		{
			get
			{
				// For example, ID 3 gives true and ID 5 gives false.
				return NWN2Faction.FactionIDIsDefault(m_uiID);
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Faction"), OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2Faction_Global")]
		public bool Global
		{
			get { return this.m_bGlobal; }
			set { this.m_bGlobal = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Faction"), System.ComponentModel.ReadOnly(true)]
		public uint ID
		{
			get { return this.m_uiID; }
			set { this.m_uiID = value; }
		}

		public NWN2Faction(string sName, bool bGlobal)
		{
			this.m_sName = sName;
			this.m_bGlobal = bGlobal;
		}

		public NWN2Faction(string sName, uint uID, bool bGlobal)
		{
			this.m_sName = sName;
			this.m_bGlobal = bGlobal;
			this.m_uiID = uID;
		}

		static public NWN2Faction CreateFromStruct(GFFStruct cStruct)
		{
			// Any non-zero word counts as global, and a missing field falls back to 0, so not
			// global.
			bool bGlobal = cStruct.GetWordSafe("GlobalFaction", 0) != 0;
			string sName = cStruct.GetStringSafe("FactionName");

			// The ID is not read, so the faction returns holding INVALID_FACTION_ID.
			return new NWN2Faction(sName, bGlobal);
		}
		public GFFStruct SaveToStruct()
		{
			GFFStruct cStruct = new GFFStruct();			
			// The flag is written as a ushort 1 or 0, which matches the word read back in
			// CreateFromStruct.
			cStruct.Fields.Add(GFFField.CreateGFFField("GlobalFaction", (ushort) (this.m_bGlobal ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("FactionName", this.m_sName));
			return cStruct;
		}

		static public bool FactionIDIsDefault(uint uID)
		{
			// Both bounds are inclusive.
			return ((NWN2Faction.STANDARD_FACTION_FIRST <= uID) && (uID <= NWN2Faction.STANDARD_FACTION_LAST));
		}
	}
}

namespace NWN2Toolset.NWN2.Rules
{
	// A list of ALL possible validity statuses for an NWN2 Object.
	// This enum should match the string of error message numbers in NWN2ObjectValidityDefinitions[] exactly.
	// If you add anything to this enum, you must also add an entry in the NWN2ObjectValidityDefinitions array.
	public enum NWN2_ObjectValidity
	{
		/// <summary>
		/// Values are indexes into the definitions array, so the order must match it entry for
		/// entry.
		/// </summary>
		Object_Invalid_Unknown = 0,
		Object_Valid,
		Object_Invalid_Type,
		Object_Creature_Invalid_CompanionScript,
		Object_Creature_Stats_Invalid_Race,
		Object_Creature_Stats_Invalid_SubRace,
		Object_Creature_Stats_Invalid_Mismatched_Race_SubRace,
		Object_Creature_Stats_Invalid_BaseAttribute,
		Object_Creature_Stats_Invalid_NumClasses,
		Object_Creature_Stats_Class_Invalid_Class,
		Object_Creature_Stats_Class_Invalid_Level,
		Object_Creature_Stats_Class_Invalid_SpellSchool,
		Object_Creature_Stats_Class_Invalid_Domain,
		/// <summary>
		/// Count equals 13 and must equal the length of the definitions array.
		/// </summary>
		ObjectValidity_Count
	};
}

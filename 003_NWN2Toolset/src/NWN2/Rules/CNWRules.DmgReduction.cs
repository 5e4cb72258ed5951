namespace NWN2Toolset.NWN2.Rules
{
	// Because damage reduction is complicated, it's represented as two separate fields within an object's ITEMPROPERTY structure: 
	// - SubType, which represents Power (or damage type)
	// - CostTable, which represents Max Damage reduced (or magic bonus) as well as Alignment, Material, etc.
	public enum DmgReduction_PiercingTYPES
	{
		/// <summary>
		/// DR_TYPE_MAX equals 7 and serves as a count bound for the types from 0 to 6.
		/// </summary>
		DR_TYPE_NONE = 0,
		DR_TYPE_DMGTYPE = 1,
		DR_TYPE_MAGICBONUS,
		DR_TYPE_EPIC,
		DR_TYPE_GMATERIAL,
		DR_TYPE_ALIGNMENT,
		DR_TYPE_NON_RANGED,
		DR_TYPE_MAX
	}
}

namespace NWN2Toolset.NWN2.Rules
{
	public enum FEAT_CATEGORY 
	{
		// ---- Feat Categories ----
		// NOTE: I want to make MISC be 0 because if some one accidentally 0's mem we don't hide things
		FEAT_CATEGORY_MISC = 0,
		/// <summary>
		/// FIRST_DISPLAYED is 1, so MISC (0) is left out of a display loop that starts there; MAX
		/// equals 15.
		/// </summary>
		FEAT_CATEGORY_GENERAL,
		FEAT_CATEGORY_PROFICIENCY,
		FEAT_CATEGORY_SPELLCASTING,
		FEAT_CATEGORY_METAMAGIC,
		FEAT_CATEGORY_ITEMCREATION,
		FEAT_CATEGORY_DIVINE,
		FEAT_CATEGORY_SKILLNSAVE,
		FEAT_CATEGORY_HISTORY,
		FEAT_CATEGORY_BACKGROUND,
		FEAT_CATEGORY_RACIALABILITY,
		FEAT_CATEGORY_CLASSABILITY,
		FEAT_CATEGORY_EPIC,
		FEAT_CATEGORY_HERITAGE,
		FEAT_CATEGORY_TEAMWORK,

		FEAT_CATEGORY_MAX,
		/// <summary>
		/// Both invalid names share -1.
		/// </summary>
		FEAT_CATEGORY_INVALID = -1,
		INVALID_FEAT_CATEGORY = -1,

		FEAT_CATEGORY_FIRST_DISPLAYED = 1
	};
}

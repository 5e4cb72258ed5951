namespace NWN2Toolset.NWN2.Rules
{
	// keep these genders at the top of the enumeration
	public enum GENDER_TYPE
	{
		MALE	= 0,
		FEMALE	= 1,
		BOTH	= 2,
		OTHER	= 3,	// Not Used
		/// <summary>
		/// NONE equals NUMBER_OF_GENDERS, which is 4.
		/// </summary>
		NUMBER_OF_GENDERS,

		NONE	= NUMBER_OF_GENDERS
	};
}

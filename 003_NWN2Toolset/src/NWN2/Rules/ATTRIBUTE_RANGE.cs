/*
 * Named integer bounds for ability scores: absolute 0 to 50, base 1 to 50, starting minimum 3.
 */
namespace NWN2Toolset.NWN2.Rules
{
	public enum ATTRIBUTE_RANGE
	{
		ATTRIBUTE_ABSOLUTE_MIN = 0,
		ATTRIBUTE_ABSOLUTE_MAX = 50,

		ATTRIBUTE_STARTING_MIN = 3,
		ATTRIBUTE_STARTING_NORMAL = 8,		//default value in character generation
		ATTRIBUTE_STARTING_PRIMARY = 11,

		ATTRIBUTE_BASE_MIN = 1,
		ATTRIBUTE_BASE_MAX = 50
	};
}

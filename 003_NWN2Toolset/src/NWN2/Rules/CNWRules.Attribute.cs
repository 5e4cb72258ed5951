/*
 * Six ability indexes, 0 to 5; NUMBER_OF_ATTRIBUTES is 6, and FIRST and LAST bound loops.
 */
namespace NWN2Toolset.NWN2.Rules
{
	public enum ATTRIBUTE
	{
		STRENGTH = 0,
		DEXTERITY,
		CONSTITUTION,
		INTELLIGENCE,
		WISDOM,
		CHARISMA,
		NUMBER_OF_ATTRIBUTES,

		INVALID_ATTRIBUTE = -1,
		FIRST = STRENGTH,
		LAST = CHARISMA
	};
}

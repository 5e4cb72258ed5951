/*
 * Saving throw kinds 1 to 3; SAVING_THROW_ALL shares 0 with NONE, and FIRST equals FORTITUDE at 1.
 */
namespace NWN2Toolset.NWN2.Rules
{
	public enum SAVING_THROW
	{
		SAVING_THROW_NONE,
		SAVING_THROW_FORTITUDE,
		SAVING_THROW_REFLEX,
		SAVING_THROW_WILL,
		SAVING_THROW_MAX,

		SAVING_THROW_ALL = SAVING_THROW_NONE,
		SAVING_THROW_FIRST = SAVING_THROW_FORTITUDE,
	};
}

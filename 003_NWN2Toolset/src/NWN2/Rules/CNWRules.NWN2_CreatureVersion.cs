/*
 * Creature data version numbers; CV_CURRENT aliases CV_0001, so both equal 1.
 */
namespace NWN2Toolset.NWN2.Rules
{
	public enum NWN2_CreatureVersion
	{
		CV_0001		= 1,
		CV_INVALID	= -1,
		CV_CURRENT	= CV_0001
	};
}

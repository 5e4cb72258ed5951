/*
 * Empty class with only a parameterless constructor and no state.
 */
namespace NWN2Toolset.NWN2.UI.Cursors
{
	public class NWN2CursorDummy
	{
		public NWN2CursorDummy()
		{

		}
	}
}

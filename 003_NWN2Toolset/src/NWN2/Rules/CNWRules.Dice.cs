namespace NWN2Toolset.NWN2.Rules
{
	public enum DIE_ROLL_MODE
	{	
		/// <summary>
		/// NORMAL is 0; MIN and MAX are separate values, not combinable flags.
		/// </summary>
		DIE_ROLL_MODE_NORMAL,

		// These two flags are mutually exclusive
		DIE_ROLL_MODE_MIN,
		DIE_ROLL_MODE_MAX,
	};
}

/*
 * Wraps one string so that ToString returns that value directly.
 */
using Demeanor;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Campaign
{
	internal struct StringStruct
	{
		public string Value;
		
		public override string ToString()
		{
			return Value;
		}
	}
}

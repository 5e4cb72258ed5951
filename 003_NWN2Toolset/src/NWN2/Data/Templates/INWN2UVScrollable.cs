/*
 * Exposes the texture UV scroll settings for objects that support them.
 */
using OEIShared.IO.GFF;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2UVScrollable
	{
		OEIUVScrollSet UVScroll { get; set; }
	}
}

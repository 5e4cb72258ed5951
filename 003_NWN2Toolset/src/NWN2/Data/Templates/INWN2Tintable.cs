/*
 * Exposes the OEITintSet that colors an object.
 */
using OEIShared.IO.GFF;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2Tintable
	{
		OEITintSet Tint { get; set; }
	}
}

/*
 * Flags combine with bitwise OR; for example, Script | Tint gives 0x009, selecting two property
 * kinds at once.
 */
using System;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Flags]
	public enum NWN2ExportablePropertyType
	{
		Script		= 0x001,
		Spell		= 0x002,
		Variables	= 0x004,
		Tint		= 0x008
	}
}

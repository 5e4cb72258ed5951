using System;
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Part of the legacy file format; used to determine whether a slot can hold varied or the same 
	///  spell when cast.
	/// </summary>
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum NWN2SpellFlags
	{
		/// <summary>
		/// Bit flags, so Readied | Unlimited = 0x05.
		/// </summary>
		None			= 0x00,
		Readied			= 0x01,
		Spontaneous		= 0x02,
		Unlimited		= 0x04
	}
}

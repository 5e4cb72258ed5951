using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Values must match flags from NWN2MetamagicTypeFlags values
	/// </summary>
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum NWN2MetamagicType
	{
		/// <summary>
		/// Single bits that follow a flag layout, but this enum has no Flags attribute, so each
		/// value is meant to be used on its own.
		/// </summary>
		None		= 0x00,
		Empower		= 0x01,
		Extend		= 0x02,
		Maximize	= 0x04,
		Quicken		= 0x08,
		Silent		= 0x10,
		Still		= 0x20
	}
}

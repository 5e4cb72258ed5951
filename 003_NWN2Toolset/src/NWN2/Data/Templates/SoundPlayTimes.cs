using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum SoundPlayTimes
	{
		// NOTE: These values need to be same as the values for NWN1 to support backwards compatibility
		UseHoursField	= 0,
		Day				= 1,
		Night			= 2,
		Always			= 3
	}
}

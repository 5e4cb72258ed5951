/*
 * Gender choices for creature templates, in the same order and with the same values as
 * GENDER_TYPE: Male is 0 and None is 4.
 */
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum CreatureGender
	{
		Male,
		Female,
		Both,
		Other,
		None
	}
}

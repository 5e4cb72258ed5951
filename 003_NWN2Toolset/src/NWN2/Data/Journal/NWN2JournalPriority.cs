/*
 * Ranks journal entries from Highest (0) to Lowest (4). It is serializable and edited through the
 * localized enum attributes.
 */
using System;
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Journal
{
	[Serializable]
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum NWN2JournalPriority
	{
		Highest,
		High,
		Medium,
		Low,
		Lowest
	}
}

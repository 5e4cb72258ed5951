/*
 * Where a door's transition leads: no link, another door or a waypoint; NoLink is 0, the zero
 * default.
 */
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum DoorTransitionType
	{
		NoLink,
		LinkToDoor,
		LinkToWaypoint
	}
}

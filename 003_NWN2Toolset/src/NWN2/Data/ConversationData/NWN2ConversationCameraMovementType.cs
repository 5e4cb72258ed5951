/*
 * Lists the camera movement choices for a conversation shot, edited through the
 * LocalizedEnumUITypeEditor and LocalizedEnumTypeConverter attributes.
 */
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum NWN2ConversationCameraMovementType
	{
		None,
		Track,
		Pan
	}
}

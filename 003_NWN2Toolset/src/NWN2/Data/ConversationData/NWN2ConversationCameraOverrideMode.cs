/*
 * Lists the conversation camera override modes: None, StaticCamera or UserDefined; None is 0, so a
 * zero-initialized value reads as None.
 */
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	public enum NWN2ConversationCameraOverrideMode
	{
		None,
		StaticCamera,
		UserDefined
	}
}

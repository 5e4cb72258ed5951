/*
 * Lists the conversation camera shot framings. Members take values in declaration order, from
 * CloseUp at 0 to Side at 12.
 */
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public enum NWN2ConversationCameraShotType
	{
		/// <summary>
		/// Description attributes attach readable, spaced text to members whose identifiers run
		/// words together.
		/// </summary>
		[Description("Close Up")]
		CloseUp,
		Medium,
		Long,
		[Description("Over The Shoulder")]
		OverTheShoulder,
		[Description("Two Shot")]
		TwoShot,
		Establishing,
		[Description("Top Down")]
		TopDown,
		[Description("Behind The Head")]
		BehindTheHead,
		[Description("Two Shot")]
		WormsEye,
		Torso,
		[Description("3/4th Shot")]
		ThreeFourthShot,
		[Description("Walk By")]
		WalkBy,
		Side
	}
}

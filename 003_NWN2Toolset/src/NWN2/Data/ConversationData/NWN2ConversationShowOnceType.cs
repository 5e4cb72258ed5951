/*
 * How often a conversation line may be shown: always, or once per conversation, speaker or module.
 * It is serializable and uses the localized enum converter and editor.
 */
using System;
using System.ComponentModel;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	[Serializable]
	[TypeConverter(typeof(LocalizedEnumTypeConverter))]
	[Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public enum NWN2ConversationShowOnceType
	{
		Always,
		OncePerConversation,
		OncePerSpeaker,
		OncePerModule
	}
}

/*
 * Kinds of conversation connector: Entry, Reply and StartingEntry, marked Serializable for binary
 * serialization.
 */
using System;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	[Serializable]
	public enum NWN2ConversationConnectorType
	{
		Entry,
		Reply,
		StartingEntry
	}
}

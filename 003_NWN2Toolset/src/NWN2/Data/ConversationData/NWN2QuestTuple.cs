/*
 * Stores a quest name and a numeric entry, edited through NWN2QuestTupleUITypeEditor and
 * serializable as a whole.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using NWN2Toolset.NWN2.UI;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	[Serializable()]
	[Editor(typeof(NWN2QuestTupleUITypeEditor), typeof(UITypeEditor))]
	public class NWN2QuestTuple
	{
		uint entry;
		string quest = string.Empty;

		public NWN2QuestTuple() {}

		public override string ToString()
		{
			// Only a non-empty quest produces text: quest "Q" with entry 5 gives "Q (5)", while an
			// empty quest gives empty text whatever the entry.
			if (quest != string.Empty)
			{
				return quest + " (" + entry.ToString() + ")";
			}
			return string.Empty;
		}
		public string Quest { get { return quest; } set { quest = value; } }
		public uint Entry { get { return entry; } set { entry = value; } }
	}
}

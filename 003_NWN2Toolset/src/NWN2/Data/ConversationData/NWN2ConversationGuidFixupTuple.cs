/*
 * Holds two GUIDs, Old and New, both set together by the constructor.
 */
using System;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	public struct NWN2ConversationGuidFixupTuple
	{
		public Guid Old, New;

		public NWN2ConversationGuidFixupTuple(Guid _old, Guid _new)
		{
			Old = _old;
			New = _new;
		}
	}
}

/*
 * Wraps a conversation and exposes only its Name, hidden from property grids, passing reads and
 * writes straight to it.
 */
using System.ComponentModel;

namespace NWN2Toolset.NWN2.Data.EditStubs
{
	public class NWN2GameConversationEditStub
	{
		NWN2GameConversation m_cGameConversation;

		public NWN2GameConversationEditStub( NWN2GameConversation cConv )
		{
			m_cGameConversation = cConv;
		}

		[Browsable(false)]
		public string Name
		{
			get
			{
				return m_cGameConversation.Name;
			}
			set
			{
				m_cGameConversation.Name = value;
			}
		}
	}
}

/*
 * Event data carrying the previous and the new game resource container. Both references are stored
 * exactly as passed and exposed read-only.
 */
using System;

namespace NWN2Toolset.NWN2.Data
{
	public class GameResourceContainerChangedEventArgs : EventArgs
	{
		private INWN2GameResourceContainer m_cOldContainer;
		private INWN2GameResourceContainer m_cNewContainer;

		public GameResourceContainerChangedEventArgs(INWN2GameResourceContainer cOldContainer, INWN2GameResourceContainer cNewContainer)
		{
			m_cOldContainer = cOldContainer;
			m_cNewContainer = cNewContainer;
		}

		public INWN2GameResourceContainer OldContainer
		{
			get
			{
				return m_cOldContainer;
			}
		}

		public INWN2GameResourceContainer NewContainer
		{
			get
			{
				return m_cNewContainer;
			}
		}

	}
}

/*
 * Gives each conversation connector an identity made of a process-wide counter value and its
 * conversation's data hash, which Equals compares together. The parameterless constructor leaves
 * the hash at 0, and the other constructor stamps the given conversation's hash.
 */
using System;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
    [Serializable]
    public class NWN2ConversationConnectorID
    {
        /// <summary>
        /// Static and shared by every ID in the process, so ID values are not scoped to one
        /// conversation.
        /// </summary>
        private static int s_cnIDGenerator = 0;

        public NWN2ConversationConnectorID()
        {
            m_cnGUID = s_cnIDGenerator++;
        }

        public NWN2ConversationConnectorID(NWN2GameConversation cConversation)
        {
            m_cnGUID = s_cnIDGenerator++;
            m_iConversationHash = cConversation.GetDataHashCode();
        }

        public override bool Equals(object obj)
        {
            NWN2ConversationConnectorID cOther = obj as NWN2ConversationConnectorID;
            if (cOther == null)
            {
                return false;
            }
            return m_iConversationHash == cOther.ConversationHash && m_cnGUID == cOther.ID;
        }

        /// <summary>
        /// Combines the conversation hash and ID, so IDs that are Equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Example: hash 10 and ID 3 give 3970 ^ 3 = 3969. unchecked lets the multiply wrap
            // instead of throwing.
            return unchecked((m_iConversationHash * 397) ^ m_cnGUID);
        }

        public int ConversationHash
        {
            get { return m_iConversationHash; }
            set { m_iConversationHash = value; }
        }

        public int ID
        {
            get { return m_cnGUID; }
            set { m_cnGUID = value; }
        }

        private int m_iConversationHash;
        private int m_cnGUID = s_cnIDGenerator++;
    }
}

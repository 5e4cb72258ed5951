using System;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
    /// <summary>
    /// Simple structure to dos the tracking of a general question, and all of the conversation lines getting the build up to it.
    /// </summary>
    [Serializable()]
    public struct NWN2MQNInfoTuple
    {
        /// <summary>
        /// Both fields are reference fields, so a default-constructed tuple holds null for each
        /// until assigned.
        /// </summary>
        public NWN2ConversationLine MainQuestionNode;

        public NWN2ConversationLine Target;
    }
}

using System.Drawing.Design;
using System.Linq;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data.ConversationData;


namespace NWN2Toolset.NWN2.Data
{
    /// <summary>
	/// Holds the data passed from a conversation connector changed event.
	/// </summary>
	public struct NWN2ConversationConnectorEventArgs
	{
		/// <summary>
		/// The collection reference is shared with the sender, not copied, so handlers see later
		/// edits to it.
		/// </summary>
		public NWN2ConversationConnectorCollection Connectors;

		public NWN2ConversationConnectorEventArgs( NWN2ConversationConnectorCollection cColl )
		{
			Connectors = cColl;
		}
	};
    /// <summary>
    /// Holds the data passed from a conversation line changed event.
    /// </summary>
    public struct NWN2ConversationLineEventArgs
    {
        /// <summary>
        /// Holds the sender's line collection by reference; a handler that edits it changes the
        /// sender's data.
        /// </summary>
        public NWN2ConversationLineCollection Lines;

        public NWN2ConversationLineEventArgs(NWN2ConversationLineCollection cColl)
        {
            Lines = cColl;
        }
    };
}

/*
 * Keeps conversations in a dictionary keyed by each conversation's Name. Add, Remove and Contains
 * go through the dictionary's own key lookup, while the string indexer scans all keys and matches
 * names without regard to case.
 */
using System;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>
	///  A dictionary of game conversations keyed by name, like NWN2GameAreaDictionary.
	/// </summary>
	public class NWN2GameConversationDictionary : OEIDictionaryWithEvents
	{
		public NWN2GameConversationDictionary()
		{
		}

		public NWN2GameConversation Add( NWN2GameConversation cConversation )
		{
			Dictionary.Add( cConversation.Name, cConversation );
			return ( cConversation );
		}

		/// <summary>
		/// Remove returns its argument whether or not that name was present, so the return value
		/// says nothing about success.
		/// </summary>
		public NWN2GameConversation Remove( NWN2GameConversation cConversation )
		{
			if( Dictionary.Contains( cConversation.Name ) == true )
			{
				Dictionary.Remove( cConversation.Name );
			}
			return ( cConversation );
		}

		public bool Contains( NWN2GameConversation cConversation )
		{
			return ( Dictionary.Contains( cConversation.Name ) );
		}

		public NWN2GameConversation this[String sName]
		{
			get
			{
				// This is a linear scan: the first key equal to sName, ignoring case, wins, and no
				// match gives null.
				foreach ( string sKey in Keys )
				{
					if ( String.Compare( sKey, sName, true ) == 0 )
					{
						return Dictionary[ sKey ] as NWN2GameConversation;
					}
				}
				return null;
			}
		}
	}
}

/*
 * Keeps scripts in a dictionary keyed by each script's Name at the time it is added. Add, Remove
 * and Contains use the dictionary's key lookup, while the string indexer walks every key instead.
 */
using System;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>
	///  A dictionary of game scripts keyed by name, like NWN2GameAreaDictionary.
	/// </summary>
	public class NWN2GameScriptDictionary : OEIDictionaryWithEvents
	{
		public NWN2GameScriptDictionary()
		{
		}

		public NWN2GameScript Add( NWN2GameScript cScript )
		{
			Dictionary.Add( cScript.Name, cScript );
			return ( cScript );
		}

		/// <summary>
		/// The key comes from the current Name, so a script renamed after Add is looked up under
		/// its new name, not the one it was added with.
		/// </summary>
		public NWN2GameScript Remove( NWN2GameScript cScript )
		{
			if( Dictionary.Contains( cScript.Name ) == true )
			{
				Dictionary.Remove( cScript.Name );
			}
			return ( cScript );
		}

		public bool Contains( NWN2GameScript cScript )
		{
			return ( Dictionary.Contains( cScript.Name ) );
		}

		public NWN2GameScript this[String sName]
		{
			get
			{
				// String.Compare with true ignores case, so "Foo" finds a key stored as "foo"; no
				// match returns null.
				foreach ( string sKey in Keys )
				{
					if ( String.Compare( sKey, sName, true ) == 0 )
					{
						return Dictionary[ sKey ] as NWN2GameScript;
					}
				}
				return null;
			}
		}
	}
}

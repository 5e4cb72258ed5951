using System;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>
	///  This class is a dictionary that represents a collection of game areas.  Members can be accessed
	///  by ResRef.  All areas must have different ResRefs to be in this list.
	/// </summary>
	public class NWN2GameAreaDictionary : OEIDictionaryWithEvents
	{
		/// <summary>
		///  Default constructor.
		/// </summary>
		public NWN2GameAreaDictionary()
		{
		}

		/// <summary>
		///  This function will add an area to the list, and return a reference to it.
		/// </summary>
		/// <param name="cArea">The area to add.</param>
		/// <returns>Returns a reference to the added area.</returns>
		public NWN2GameArea Add( NWN2GameArea cArea )
		{
			// The key is the area's Name at the time it is added. Renaming the area afterwards
			// leaves it stored under the old key.
			Dictionary.Add( cArea.Name, cArea );
			return ( cArea );
		}


		/// <summary>
		///  Removes the provided area if it's in the dictionary, and returns the removed area.
		/// </summary>
		/// <param name="cArea">The area to remove if it's in the list.</param>
		/// <returns>A reference to the removed area.</returns>
		public NWN2GameArea Remove( NWN2GameArea cArea )
		{
			// Uses an exact key match, unlike the indexer, which ignores case.
			if( Dictionary.Contains( cArea.Name ) == true )
			{
				Dictionary.Remove( cArea.Name );
			}
			return ( cArea );
		}
		
		/// <summary>
		///  Removes the provided area if it's in the dictionary, and returns the removed area.
		/// </summary>
		/// <param name="sName">The name of the area to remove if it's in the list.</param>
		/// <returns>A reference to the removed area.</returns>
		public NWN2GameArea Remove( String sName )
		{
			// Finds the area by name, ignoring case. The removal then uses the stored key that matched.
			NWN2GameArea	cArea = this[ sName ];
			if( cArea != null )
			{
				foreach ( string sAreaName in Keys )
				{
					if ( String.Compare( sAreaName, sName, true ) == 0 )
					{
						Dictionary.Remove( sAreaName );
						break;
					}
				}
			}
			return ( cArea );
		}
		
		/// <summary>
		///  This function checks whether an area is in this dictionary.
		/// </summary>
		/// <param name="cArea">The area to check the membership of.</param>
		/// <returns>True if the area is in the list, false otherwise.</returns>
		public bool Contains( NWN2GameArea cArea )
		{
			return ( Dictionary.Contains( cArea.Name ) );
		}
		
		/// <summary>
		///  Retrieves the game area with the ResRef that match's the passed parameter.
		/// </summary>
		/// <param name="sName">The ResRef of the GameArea being requested.</param>
		/// <returns>The GameArea with a matching ResRef, or null if none is found.</returns>
		public NWN2GameArea this[String sName]
		{
			get
			{
				// a simple Dictionary index has case issues so we need a more complicated lookup
				foreach ( string sAreaName in Keys )
				{
					// Scans every key, ignoring case, and returns the first match. Lookup cost
					// grows linearly with the number of areas.
					if ( String.Compare( sAreaName, sName, true ) == 0 )
					{
						return Dictionary[ sAreaName ] as NWN2GameArea;
					}
				}

				// An unknown name gives null rather than an exception.
				return null;
			}
		}
	}
}

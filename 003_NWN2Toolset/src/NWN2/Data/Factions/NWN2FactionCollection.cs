using System;
using System.Collections.Generic;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Factions
{
	/// <summary>
	/// a collection of NWN2Faction
	/// </summary>
	public class NWN2FactionCollection : OEICollectionWithEvents
	{
		/// <summary>
		/// Initializes a new instance of the NWN2FactionCollection class
		/// </summary>
		public NWN2FactionCollection() : base()
		{}

		/// <summary>
		/// Adds a Faction to the collection.
		/// </summary>
		/// <param name="cFaction">The Faction to add.</param>
		/// <returns>The position in the collection where the Faction was added.</returns>
		public int	Add( NWN2Faction cFaction )
		{
			return base.List.Add( cFaction );
		}
		/// <summary>
		/// Removes a Faction from the collection.
		/// </summary>
		/// <param name="cFaction">The Faction to remove.</param>
		public NWN2Faction	Remove( NWN2Faction cFaction )
		{
			// Removing a faction that is not in the list is a no-op, and the argument is returned
			// either way.
			if ( base.List.Contains( cFaction ) )
			{
				base.List.Remove( cFaction );
			}
			return cFaction;
		}

		public NWN2Faction	Remove( int iIndex )
		{
			// Reading the item before RemoveAt lets it be returned; an out-of-range index throws
			// before anything is removed.
			NWN2Faction	cFaction	= this[iIndex];
			base.List.RemoveAt( iIndex );
			return cFaction;
		}

		/// <summary>
		/// Determines whether a Faction is a member of the collection.
		/// </summary>
		/// <param name="cFaction">The Faction to check for membership.</param>
		/// <returns>boolean</returns>
		public bool Contains( NWN2Faction cFaction )
		{
			return base.List.Contains( cFaction );
		}

		/// <summary>
		/// Gets the Faction at the specified index.
		/// </summary>
		/// <param name="iIndex">The index of the Faction to get.</param>
		public NWN2Faction this[int iIndex]
		{
			// The as cast returns null for an item that is not an NWN2Faction instead of throwing.
			get { return base.List[iIndex] as NWN2Faction; }
		}
	}
}

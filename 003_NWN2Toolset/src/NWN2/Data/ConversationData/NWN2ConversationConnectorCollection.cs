/*
 * Keeps conversation connectors in a flat list that raises events, and can flatten a connector's
 * reply tree into that list. FromSubtree and FromSubtrees add each starting connector, then walk
 * its line's children depth-first through CopyTree. A walk stops at any connector whose Link flag
 * is set. The other members wrap the inherited List with typed add, insert, remove and lookup
 * calls, and a clipboard format named after the type's full name.
 */
using System;
using System.Windows.Forms;

using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	// =======================================================================
	[Serializable]
	public class NWN2ConversationConnectorCollection : OEICollectionWithEvents
	{
		public NWN2ConversationConnectorCollection()
		{
			
		}

		// -----------------------------------------------------------------------
		public static NWN2ConversationConnectorCollection FromSubtree( NWN2ConversationConnector cConnector )
		{
			NWN2ConversationConnectorCollection cSubtree = new NWN2ConversationConnectorCollection();
			cSubtree.Add( cConnector );

			// A link connector is added to the result, but its line's children are not followed,
			// so the copy stops at links.
			if ( cConnector.Link == false )
			{
				cSubtree.CopyTree( cConnector.Line.Children );
			}
			return cSubtree;
		}

		// -----------------------------------------------------------------------
		public static NWN2ConversationConnectorCollection FromSubtrees( NWN2ConversationConnectorCollection cSubtrees )
		{
			NWN2ConversationConnectorCollection cSubtree = new NWN2ConversationConnectorCollection();
			foreach ( NWN2ConversationConnector cConnector in cSubtrees )
			{
				cSubtree.Add( cConnector );

				if ( cConnector.Link == false )
				{
					cSubtree.CopyTree( cConnector.Line.Children );
				}
			}
			return cSubtree;
		}

		// -----------------------------------------------------------------------
		private void CopyTree( NWN2ConversationConnectorCollection cTree )
		{
			// This is a pre-order walk where each connector goes in before its descendants: A with
			// children B (which has child C) and D yields A, B, C, D.
			foreach ( NWN2ConversationConnector cConnector in cTree )
			{
				Add( cConnector );
				
				if ( cConnector.Link == false )
				{
					CopyTree( cConnector.Line.Children );
				}
			}
		}

		// -----------------------------------------------------------------------
		public int Add( NWN2ConversationConnector cConnector )
		{
			return List.Add( cConnector );
		}

		// -----------------------------------------------------------------------
		public void AddRange( NWN2ConversationConnectorCollection cCollection )
		{
			foreach ( NWN2ConversationConnector cConnector in cCollection )
			{
				List.Add( cConnector );
			}
		}

		// -----------------------------------------------------------------------
		public NWN2ConversationConnector Remove( NWN2ConversationConnector cConnector )
		{
			// Removing a connector that is not present does nothing, and the argument is returned
			// in either case.
			if ( List.Contains( cConnector ) == true ) 
			{
				List.Remove( cConnector );
			}
			return cConnector;
		}

		// -----------------------------------------------------------------------
		public void Insert( int iIndex, NWN2ConversationConnector cConnector )
		{
			List.Insert( iIndex, cConnector );
		}

		// -----------------------------------------------------------------------
		public NWN2ConversationConnector Remove( int iIndex )
		{
			// The connector is read before RemoveAt so that the removed item can be returned to
			// the caller.
			NWN2ConversationConnector cConnector = this[ iIndex ];
			List.RemoveAt( iIndex ); 
			return cConnector;
		}

		// -----------------------------------------------------------------------
		public bool Contains( NWN2ConversationConnector cConnector )
		{
			return List.Contains( cConnector );
		}

		// -----------------------------------------------------------------------
		public bool ContainsLine( Guid cGuid )
		{
			// This matches on the connector's line GUID rather than on the connector object. It
			// returns at the first hit, and an empty collection yields false.
			foreach ( NWN2ConversationConnector cConnector in this )
			{
				if ( cConnector.Line.LineGuid.Equals( cGuid ) )
				{
					return true;
				}
			}
			return false;
		}

		// -----------------------------------------------------------------------
		public NWN2ConversationConnector this [int iIndex]
		{
			get
			{
				// Because of the 'as' cast, an item that is not a connector comes back as null
				// instead of throwing.
				return List[ iIndex ] as NWN2ConversationConnector;
			}
		}

		// -------------------------------------------------------------------------
		static public DataFormats.Format ClipboardFormat
		{
			get
			{
				// The format is registered under the type's full name, so code that copies and
				// code that pastes resolve to the same clipboard format.
				return DataFormats.GetFormat( typeof( NWN2ConversationConnectorCollection ).FullName );
			}
		}
	}
}

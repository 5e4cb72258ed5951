using System;
using System.Collections.Generic;

using OEIShared.Utils;
using OEIShared.IO;

namespace NWN2Toolset.NWN2.Data.ConversationData
{
	/// <summary>
	/// Essentially a dynamically typed list of NWN2 conversation Lines.
	/// </summary>
	[Serializable]
	public class NWN2ConversationLineCollection : OEICollectionWithEvents
	{
		public NWN2ConversationLineCollection()
		{
		}

		/// <summary>
		/// Recursively adds all non-link nodes from the tree based at the start node
		/// to the collection.
		/// </summary>
		public static NWN2ConversationLineCollection FromSubtree(NWN2ConversationLine cLine)
		{
			// Create a new collection with just the start node and its non-link children.
			NWN2ConversationLineCollection cSubtree = new NWN2ConversationLineCollection();
			cSubtree.Add(cLine);
			// Recursively add the non-link children
			foreach(NWN2ConversationConnector cConnector in cLine.Children)
				if (cConnector.Link == false) cSubtree.AddChildren(cConnector.Line);
			return cSubtree;
		}

		/// <summary>
		/// Each listed line is walked as its own root, so a line reachable from two roots, or
		/// listed together with its own child, is added more than once.
		/// </summary>
		public static NWN2ConversationLineCollection FromSubtrees(NWN2ConversationLineCollection cSubtrees)
		{
			NWN2ConversationLineCollection cNewSubtrees = new NWN2ConversationLineCollection();

			foreach(NWN2ConversationLine cLine in cSubtrees)
				cNewSubtrees.AddChildren(cLine);

			return cNewSubtrees;
		}


		public int Add(NWN2ConversationLine cLine)
		{
			return List.Add(cLine);
		}

		/// <summary>
		/// Link connectors point back at lines owned elsewhere in the tree, so they are skipped;
		/// following them could add lines twice or recurse without end.
		/// </summary>
		private void AddChildren(NWN2ConversationLine cLine)
		{
			Add(cLine);

			foreach(NWN2ConversationConnector cConnector in cLine.Children)
				if (!cConnector.Link)
					AddChildren(cConnector.Line);
		}

		/// <summary>
		/// Removing a line that is not present leaves the list unchanged, and the same reference is
		/// returned either way.
		/// </summary>
		public NWN2ConversationLine Remove(NWN2ConversationLine cLine)
		{
			if (List.Contains(cLine))
				List.Remove(cLine);
			return cLine;
		}

		/// <summary>
		/// The line is read before RemoveAt so it can be returned; an index out of range throws
		/// before anything is removed.
		/// </summary>
		public NWN2ConversationLine Remove(int iIndex)
		{
			NWN2ConversationLine cLine = this[iIndex];
			List.RemoveAt(iIndex);
			return cLine;
		}
		public bool Contains(NWN2ConversationLine cLine)
		{
			return List.Contains(cLine);
		}
		
		public NWN2ConversationLine this[int iIndex]
		{
			get
			{
				return List[iIndex] as NWN2ConversationLine;
			}
		}
		
		/// <summary>
		/// Linear scan by line GUID; returns null when no line matches, so callers must check
		/// before use.
		/// </summary>
		public NWN2ConversationLine this[Guid cLineGuid]
		{
			get
			{
				foreach(NWN2ConversationLine cLine in this)
					if (cLine.LineGuid.Equals(cLineGuid))
						return cLine;
				return null;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Text;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>
	/// A collection of NWN2 Script Functors supporting the standard OEICollection methods.
	/// </summary>
	[Serializable]
	[OEICollectionType(typeof(NWN2ScriptFunctor))]
	public class NWN2ScriptFunctorCollection : OEICollectionWithEvents
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public NWN2ScriptFunctorCollection()
		{
		}

		/// <summary>
		/// ToString override for the whole collection
		/// </summary>
		public override string ToString()
		{
			StringBuilder csbActions = new StringBuilder();
			// Items are joined with ";" and no trailing separator: three actions give "a;b;c", and
			// an empty collection gives "".
			for (int i = 0; i < InnerList.Count; i++)
			{
				// A non-functor in InnerList would throw here, since the cast is direct.
				csbActions.Append(((NWN2ScriptFunctor)InnerList[i]).ToString());
				if ( i < InnerList.Count - 1)
					csbActions.Append(";");
			}
			return csbActions.ToString();
		}

		#region Public Interface
		/// <summary>
		/// Adds a NWN2ScriptFunctor, parametrized
		/// </summary>
		/// <param name="cFunctor">An instance of a NWN2ScriptFunctor</param>
		/// <returns>The index where the NWN2ScriptFunctor was inserted in the collection</returns>
		public int Add(NWN2ScriptFunctor cFunctor)
		{
			// Goes through List rather than InnerList so the base collection's change events are
			// raised.
			return List.Add( cFunctor );
		}

		/// <summary>
		/// Inserts a NWN2ScriptFunctor; parametrized
		/// </summary>
		/// <param name="iIndex">The number of a specific NWN2ScriptFunctor within the collection</param>
		/// <param name="cFunctor">An instance of an NWN2ScriptFunctor</param>
		/// <returns>The index where the NWN2ScriptFunctor was inserted in the collection</returns>
		public int Insert(int iIndex, NWN2ScriptFunctor cFunctor)
		{
			List.Insert( iIndex, cFunctor );
			// Returns the requested index, which List.Insert has already validated.
			return iIndex;
		}

		/// <summary>
		/// Removes a NWN2ScriptFunctor; parametrized
		/// </summary>
		/// <param name="cFunctor">An instance of a NWN2ScriptFunctor</param>
		/// <returns>The instance of the NWN2ScriptFunctor that was removed</returns>
		public NWN2ScriptFunctor Remove(NWN2ScriptFunctor cFunctor)
		{
			// Removing an absent item is a no-op, and the argument is returned either way, so the
			// result does not show whether anything was removed.
			if (List.Contains(cFunctor))
				List.Remove(cFunctor);
			return cFunctor;
		}

		/// <summary>
		/// Removes a NWN2ScriptFunctor; parametrized
		/// </summary>
		/// <param name="iIndex">The number of a specific NWN2ScriptFunctor within the collection</param>
		/// <returns>The instance of the NWN2ScriptFunctor that was removed</returns>
		public NWN2ScriptFunctor Remove(int iIndex)
		{
			// Read before removal because the index then refers to a different item or is out of
			// range.
			NWN2ScriptFunctor val = this[iIndex];
			List.RemoveAt(iIndex);
			return val;
		}

		/// <summary>
		/// Determines whether an item is present within the collection; parametrized
		/// </summary>
		/// <param name="cFunctor">The specific instance of a NWN2ScriptFunctor being searched for.</param>
		/// <returns>True if the item is present; False otherwise</returns>
		public bool Contains(NWN2ScriptFunctor cFunctor)
		{
			return( List.Contains( cFunctor ) );
		}

		#endregion
		/// <summary>
		/// Typed indexer for this collection, returning the item as a NWN2ScriptFunctor
		/// </summary>
		public new NWN2ScriptFunctor this[int iIndex]
		{
			get
			{
				// Uses "as", so a non-functor entry yields null instead of throwing.
				return List[iIndex] as NWN2ScriptFunctor;
			}
		}

		/// <summary>
		/// Clipboard format for the toolset.
		/// </summary>
		public static System.Windows.Forms.DataFormats.Format ClipboardFormat
		{
			get
			{
				// Keyed by the type's full name, so every call returns the same registered format
				// and copy and paste agree.
				return System.Windows.Forms.DataFormats.GetFormat(typeof(NWN2ScriptFunctorCollection).FullName);
			}
		}
	}
}

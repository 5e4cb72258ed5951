/*
 * Keeps an ordered, typed list of NWN2ConditionalFunctor objects and renders the whole list as one
 * expression by joining the functors with " OR ". It offers typed add, insert, remove and indexer
 * wrappers over the base list, plus a clipboard format keyed to the class name.
 */
using System;
using System.Windows.Forms;
using OEIShared.Utils;
using System.Text;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// -------------------------------------------------------------------------------------------------
	/// <summary>	A collection of conditional functors (IE, a collection of conditional expressions).   </summary>
	/// -------------------------------------------------------------------------------------------------
	[Serializable]
	[OEICollectionType(typeof(NWN2ConditionalFunctor), null)]
	public class NWN2ConditionalFunctorCollection : OEICollectionWithEvents
	{
		public NWN2ConditionalFunctorCollection()
		{

		}

		/// <summary>
		/// For three functors A, B and C this yields "A OR B OR C"; an empty collection yields an
		/// empty string.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			for(int i = 0; i < InnerList.Count; i++)
			{
				NWN2ConditionalFunctor functor = InnerList[i] as NWN2ConditionalFunctor;
				// Passes false only for the first functor and true for every later one, so each
				// functor can render differently depending on whether it follows another term.
				builder.Append(functor.ToString(i > 0));
				if(i < InnerList.Count - 1)
				{
					builder.Append(" OR ");
				}
			}
			return builder.ToString();
		}

		public int Add(NWN2ConditionalFunctor cFunctor)
		{
			return List.Add(cFunctor);
		}

		public int Insert(int iIndex, NWN2ConditionalFunctor cFunctor)
		{
			List.Insert(iIndex, cFunctor);
			// Returns the index it was given rather than a value from the list.
			return iIndex;
		}

		public NWN2ConditionalFunctor Remove(NWN2ConditionalFunctor cFunctor)
		{
			if(List.Contains(cFunctor))
			{
				List.Remove(cFunctor);
			}
			// Returns the argument whether or not it was in the list, so the result doesn't show
			// whether anything was removed.
			return cFunctor;
		}

		public NWN2ConditionalFunctor Remove(int iIndex)
		{
			// Reads the element before removing it so it can still be returned.
			NWN2ConditionalFunctor cFunctor = this[iIndex];
			this.List.RemoveAt(iIndex);
			return cFunctor;
		}

		public bool Contains(NWN2ConditionalFunctor cFunctor)
		{
			return List.Contains(cFunctor);
		}

		public NWN2ConditionalFunctor this[int iIndex]
		{
			get { return (List[iIndex] as NWN2ConditionalFunctor); }
		}

		public static DataFormats.Format ClipboardFormat
		{
			// The format is registered under the collection's full type name.
			get { return DataFormats.GetFormat(typeof(NWN2ConditionalFunctorCollection).FullName); }
		}
	}

}

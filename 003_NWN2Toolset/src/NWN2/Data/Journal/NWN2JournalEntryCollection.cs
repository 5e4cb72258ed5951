/*
 * Keeps journal entries in an event-raising collection that offers typed add, insert, remove and
 * indexed access, and gets a clipboard format named after the collection's full type name. A
 * separate serializable holder owns the journal's category collection.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using OEIShared.Utils;
using OEIShared.IO.GFF;

using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.Data.Journal
{
	[Serializable]
	public class NWN2JournalEntryCollection : OEICollectionWithEvents
    {
        public NWN2JournalEntryCollection()
		{
		}

		public new int Add(NWN2JournalEntry cEntry)
		{
			return List.Add(cEntry);
		}

		public void Insert(int iIndex, NWN2JournalEntry cEntry)
		{
			List.Insert(iIndex, cEntry);
		}

		/// <summary>
		/// Returns the argument whether or not it was in the list, so the result does not show
		/// whether anything was removed.
		/// </summary>
		public NWN2JournalEntry Remove(NWN2JournalEntry cEntry)
		{
			if (List.Contains(cEntry))
				List.Remove(cEntry);
			return cEntry;
		}

		public NWN2JournalEntry Remove(int iIndex)
		{
			// The entry is read before RemoveAt so it can still be returned once it has left the
			// list.
			NWN2JournalEntry cTemp = this[iIndex];
			List.RemoveAt(iIndex);
			return cTemp;
		}

		public bool Contains(NWN2JournalEntry cEntry)
		{
			return List.Contains(cEntry);
		}

		public NWN2JournalEntry this[int iIndex]
		{
			get
			{
				return List[iIndex] as NWN2JournalEntry;
			}
		}

        public static DataFormats.Format ClipboardFormat
        {
            get
            {
                // The format is looked up by the collection's full type name, so every caller
                // asking for it gets the same format.
                return (DataFormats.GetFormat(typeof(NWN2JournalEntryCollection).FullName));
            }
        }
    }

    [Serializable]
    public class NWN2JournalData
    {
        public NWN2JournalData()
        {
        }

        public NWN2JournalCategoryCollection m_cCategories = new NWN2JournalCategoryCollection();
    }
}

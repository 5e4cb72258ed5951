using System;
using System.Windows.Forms;
using OEIShared.IO.GFF;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Journal
{
	/// <summary>
	/// A typed collection of journal categories.
	/// </summary>
	[Serializable]
	public class NWN2JournalCategoryCollection : OEICollectionWithEvents
	{
		#region Public Methods
		/// <summary>
		/// Returns the index at which the category was added.
		/// </summary>
		public int Add(NWN2JournalCategory cCategory)
		{
			return List.Add(cCategory);
		}

        /// <summary>
        /// Inserting shifts the items at and after iIndex up by one.
        /// </summary>
        public void Insert(int iIndex, NWN2JournalCategory cCategory)
		{
			List.Insert(iIndex, cCategory);
		}

		/// <summary>
		/// Removing a category that is absent is a no-op; the argument is always returned, so the
		/// result does not show whether anything was removed.
		/// </summary>
		public NWN2JournalCategory Remove(NWN2JournalCategory cCategory)
		{
			// Remove it from the list if it exists
			if(List.Contains(cCategory))
			{
				List.Remove(cCategory);
			}

			// You must return what you removed
			return cCategory;
		}

		/// <summary>
		/// Hides the base Remove(int) to return the removed category; a bad index throws from the
		/// indexer before anything is removed.
		/// </summary>
		public new NWN2JournalCategory Remove(int iIndex)
		{
			// Grab the element
			NWN2JournalCategory cCategory = this[iIndex];

			// Remove it
			List.RemoveAt(iIndex);

			// You must return what you deleted
			return cCategory;
		}

		/// <summary>
		/// Membership follows the list's equality rules, so it matches by Equals, not necessarily
		/// by reference.
		/// </summary>
		public bool Contains(NWN2JournalCategory cCategory)
		{
			// If value is not of type NWN2JournalCategory, this will return false.
			return List.Contains(cCategory);
		}
		#endregion

		#region Indexer
		public NWN2JournalCategory this[int iIndex]
		{
			get
			{
				// Returns null, not an exception, if an element of another type was stored.
				return List[iIndex] as NWN2JournalCategory;
			}
		}
		#endregion

        /// <summary>
        /// Clipboard format keyed by this type's full name; renaming the type changes the format
        /// and breaks pasting data copied under the old name.
        /// </summary>
        public static DataFormats.Format ClipboardFormat
        {
            get
            {
                return DataFormats.GetFormat(typeof(NWN2JournalCategoryCollection).FullName);
            }
        }
	}
}

using System.Windows.Forms;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Blueprints;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>
	/// A typed collection of Blueprint.
	/// </summary>
	public class NWN2BlueprintCollection : OEICollectionWithEvents
    {
		#region Constructors

		public NWN2BlueprintCollection() : base()
		{
		}

		#endregion Constructors
		#region Public Methods
		public int Add(INWN2Blueprint cBlueprint)
		{

			// You must return the current index
			return List.Add(cBlueprint);
		}

		/// <summary>
		/// Removing an item that is absent is a no-op; the argument is returned either way, so the
		/// return value does not show whether anything was removed.
		/// </summary>
		public INWN2Blueprint Remove(INWN2Blueprint cBlueprint)
		{

			// Remove it from the list if it exists
			if(List.Contains(cBlueprint))
			{
				List.Remove(cBlueprint);
			}

			// You must return what you removed
			return cBlueprint;
		}

		/// <summary>
		/// Hides the base Remove(int) to return the removed blueprint; an index out of range throws
		/// from the indexer before anything is removed.
		/// </summary>
		public new INWN2Blueprint Remove(int iIndex)
		{
			// Grab the element
			INWN2Blueprint cBlueprint = this[iIndex];

			// Remove it
			List.RemoveAt(iIndex);

			// You must return what you deleted
			return cBlueprint;
		}

		public bool Contains(INWN2Blueprint cBlueprint)
		{

			// If value is not of type Blueprint, this will return false.
			return List.Contains(cBlueprint);
		}
		#endregion

		#region Indexer
		public INWN2Blueprint this[int iIndex]
		{
			get
			{
				// Returns null instead of throwing if the stored element is not a blueprint.
				return List[iIndex] as INWN2Blueprint;
			}
		}

		/// <summary>
		/// Linear search by resource name; returns the first match, or null when none matches, so
		/// duplicate names hide later entries.
		/// </summary>
		public INWN2Blueprint this[OEIResRef cResRef]
		{
			get
			{
				foreach(INWN2Blueprint bp in this)
				{
					if (bp.ResourceName.Equals(cResRef))
						return bp;
				}
				return null;
			}
		}
		#endregion

        /// <summary>
        /// Clipboard format named after this type's full name, so data copied as a blueprint
        /// collection is recognised only under the same type name.
        /// </summary>
        public static DataFormats.Format ClipboardFormat
        {
            get
            {
                return DataFormats.GetFormat(typeof(NWN2BlueprintCollection).FullName);
            }
        }
	}
}

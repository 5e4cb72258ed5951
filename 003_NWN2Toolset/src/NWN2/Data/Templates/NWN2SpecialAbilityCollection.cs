/*
 * Provides a typed list of special ability entries built on the event-raising collection base.
 * Adding, removing, containment and indexed access are forwarded to the underlying list, and the
 * indexer casts each element back to the entry type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[OEICollectionType(typeof(NWN2SpecialAbilityInfo))]
	[Serializable]
	public class NWN2SpecialAbilityCollection : OEICollectionWithEvents
	{
		public NWN2SpecialAbilityCollection()
		{
		}

		public int Add(NWN2SpecialAbilityInfo cAbility)
		{
			return List.Add(cAbility);
		}
		/// <summary>
		/// Returns the argument even if it wasn't present, so the result doesn't show whether
		/// anything was removed.
		/// </summary>
		public NWN2SpecialAbilityInfo Remove(NWN2SpecialAbilityInfo cAbility)
		{
			if (List.Contains(cAbility))
			{
				List.Remove(cAbility);
			}

			return cAbility;
		}

		public NWN2SpecialAbilityInfo Remove(int iIndex)
		{
			// Read before RemoveAt so the removed entry can still be returned.
			NWN2SpecialAbilityInfo cAbility = this[iIndex];
			List.RemoveAt(iIndex);
			return cAbility;
		}

		public bool Contains(NWN2SpecialAbilityInfo cAbility)
		{
			return List.Contains(cAbility);
		}

		public NWN2SpecialAbilityInfo this[int iIndex]
		{
			// Yields null rather than throwing when the stored element is another type.
			get { return List[iIndex] as NWN2SpecialAbilityInfo; }
		}
	}
}

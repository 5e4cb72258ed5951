/*
 * Typed wrapper over the inherited List of OEICollectionWithEvents, holding NWN2Campaign items.
 * Remove by value returns its argument whether or not it was present. The indexer casts with as,
 * so an item that is not a campaign reads as null.
 */
using System;
using System.Collections.Generic;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Campaign
{
	[OEICollectionType(typeof(NWN2Campaign))]
	public class NWN2CampaignCollection : OEICollectionWithEvents
	{
		public NWN2CampaignCollection()
		{ }

		public int Add(NWN2Campaign cCampaign)
		{
			return List.Add(cCampaign);
		}
		public NWN2Campaign Remove(NWN2Campaign cCampaign)
		{
			if (List.Contains(cCampaign))
			{
				List.Remove(cCampaign);
			}
			return cCampaign;
		}
		public NWN2Campaign Remove(int iIndex)
		{
			NWN2Campaign cCampaign = this[iIndex];
			List.RemoveAt(iIndex);
			return cCampaign;
		}
		public bool Contains(NWN2Campaign cCampaign)
		{
			return List.Contains(cCampaign);
		}

		new public NWN2Campaign this[int iIndex]
		{
			get
			{
				return List[iIndex] as NWN2Campaign;
			}
		}
	}
}

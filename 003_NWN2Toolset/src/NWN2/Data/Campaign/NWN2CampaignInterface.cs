/*
 * Declares the callback that receives both the old and the new active campaign.
 */
namespace NWN2Toolset.NWN2.Data.Campaign
{
    #region Using Directives


    #endregion

    public delegate void ActiveCampaignChangedHandler ( NWN2Campaign cOldCampaign, NWN2Campaign cNewCampaign );

}

/*
 * Plain data for GetShardsPopup: the shard and amount on offer, the missing-shards price, owned
 * and total counts, and which options to show.
 */
using BattleMechs.Client.Message.Gacha.Reward;

namespace MVCS.View.Workshop.Popups.GetShardsPopup
{
    public class GetShardsPopupData
    {
        public ContentItemInfo Purchase;
        public CurrencyCount Price;

        public long ShardsAmount;
        public long ShardsTotal;

        public bool CanCraft;
        public bool CanPurchaseIap;
        public bool CanPurchaseMissed;
    }
}

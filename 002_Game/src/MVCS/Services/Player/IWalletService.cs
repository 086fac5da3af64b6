/*
 * Player currency balances and shards. HasEnough and Withdraw answer at once, while
 * CheckEnoughMoney and TryBuy return RSG promises. The Apply overloads take server messages as
 * input: wallet state, workshop data, purchase verification and rewards.
 */
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Player;

namespace MVCS.Services.Player
{
    public interface IWalletService
    {
        bool HasEnough(CurrencyCount price);
        /// <summary>
        /// When strategy is omitted it is TryExchangeOrOpenBank, so callers get the
        /// exchange-or-bank fallback unless they pass None or OpenBank.
        /// </summary>
        RSG.IPromise CheckEnoughMoney(CurrencyCount price, string convertionReason, string convertionSource,
            FailStrategy strategy = FailStrategy.TryExchangeOrOpenBank);
        RSG.IPromise TryBuy(CurrencyCount price, string convertionReason = "", string convertionSource = "");
        void Deposit(CurrencyCount currencyCount);
        bool Withdraw(CurrencyCount currencyCount);
        long Get(Price.CurrencyType currency);
        void UpdateShard(string shardId, long amount);
        void Apply(PlayerWalletState messagePlayerWalletState);
        void Apply(WorkshopMessage workshop, bool fireUpdateEvent);
        void Apply(VerifyPurchaseResponse vpr);
        void Apply(PlayerRewardMessage reward);

        Wallet.SharedBuyItemState SharedBuyState { get; }
    }
}

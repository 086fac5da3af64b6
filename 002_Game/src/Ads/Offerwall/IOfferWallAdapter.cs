/*
 * Offerwall ad abstraction that takes a player id and reports long rewards and availability
 * changes through subscribed callbacks.
 */
using System;

namespace Ads.Offerwall
{
    public interface IOfferWallAdapter
    {
        bool Available { get; }

        void Init(string playerId);

        void Subscribe(Action<long> onRewardReceived, Action<bool> onAvailabilityChanged);

        void Unsubscribe();

        void PollReward();

        void Show();
    }
}

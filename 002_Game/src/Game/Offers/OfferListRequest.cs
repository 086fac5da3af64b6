/*
 * Request that fetches the offer list through the REST client's offer resource; the retry count
 * and timeouts given to the constructor go to the Request base.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Message.Offer;
using Game.Core;
using Game.Requests;

namespace Game.Offers
{
    internal class OfferListRequest : Request<OfferListMessage, OfferListRequest>
    {
        public OfferListRequest(OnSuccess onSuccess, OnFailure onFailure, int retryCount, float[] timeouts)
            : base(onSuccess, onFailure, retryCount, timeouts)
        {
        }

        protected override Holder DoRequest(Action<OfferListMessage> onSuccess, ErrorCallback onFailure)
        {
            return RestApiClient.OfferResource.GetOfferList(onSuccess, onFailure);
        }
    }
}

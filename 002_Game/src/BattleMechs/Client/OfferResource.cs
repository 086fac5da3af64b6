/*
 * Wraps the server's "offer" resource: it fetches the offer list, marks offers and popups as read,
 * and buys an offer. Each call passes its request to the base class's DoGet or DoPost and returns
 * that request's Holder. Results and failures reach the caller only through the given callbacks.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Offer;
using Game.Core;
using Scripts.Utils;

namespace BattleMechs.Client
{
    public class OfferResource : AbstractResource
    {
        public OfferResource() : base("offer")
        {
        }

        public Holder GetOfferList(Action<OfferListMessage> action, ErrorCallback onError)
        {
            return DoGet<OfferListMessage>("list", action, onError);
        }

        public Holder MarkAsRead(Dictionary<string, OfferAnalytics> offerIds, HashSet<string> popupIds, Action<OfferMarkAsReadMessage> action, ErrorCallback onError)
        {
            var msg = new OfferMarkAsReadMessage();
            if (null != offerIds)
            {
                msg.offers = new List<OfferMarkAsReadMessage.OfferData>();
                // Each offer is sent as an id paired with its analytics. A null dictionary or set
                // leaves that field of the message unset.
                var list = new List<string>(offerIds.Keys);
                foreach (var id in list)
                {
                    msg.offers.Add( new OfferMarkAsReadMessage.OfferData() { id = id, analytics = offerIds[id] } );
                }
            }
            if (null != popupIds)
            {
                msg.popups = new List<string>(popupIds);
            }
            // The success callback gets the message that was sent, not a parsed server answer,
            // because this post has no typed response.
            return DoPost("mark-as-read", msg, () => action.SafeInvoke(msg), onError);
        }
        
        public Holder PurchaseOffer(string id, OfferAnalytics analytics, Action<VerifyPurchaseResponse> action, ErrorCallback onError)
        {
            var request = new OfferBuyMessage {id = id, analytics = analytics};
            return DoPost("purchase", request, action, onError);
        }
    }
}

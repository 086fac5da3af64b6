/*
 * A purchase that can be launched and cancelled and, when finished, reports itself, a result and
 * the verify response.
 */
using BattleMechs.Client.Message;
using System;

namespace Game.Offers
{
    public interface IPurchase
    {
        event Action<IPurchase, PurchaseResult, VerifyPurchaseResponse> Finished;
        void Launch();
        void Cancel ();
    }
}

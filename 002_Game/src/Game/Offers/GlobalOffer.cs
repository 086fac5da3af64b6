/*
 * An offer that is live only inside the inclusive window from Start to End in its data: Read or
 * Unread inside it, Invalidated outside, with checks scheduled at the window edges.
 */
using System;
using BattleMechs.Client.Message.Offer;

namespace Game.Offers
{
    internal class GlobalOffer : Offer
    {
        private long _lastComputeTime;

        public GlobalOffer()
        {
        }

        public long Start
        {
            get { return Data.Start; }
        }

        public long End
        {
            get { return Data.End; }
        }

        public override long GetTtl(long time)
        {
            // An End before Start gives a zero duration; with Start 1000, End 4000 and time 2500
            // the result is 3000 minus 1500, so 1500.
            return ComputeTtl(time, Start, Math.Max(End - Start, 0));
        }

        protected override OfferState ComputeState(long time, int playerLevel)
        {
            var state = OfferState.Invalidated;
            // GetNextUpdateTime reads this to tell whether the window has not yet opened.
            _lastComputeTime = time;
            if (time >= Start && time <= End)
            {
                state = Read ? OfferState.Read : OfferState.Unread;
            }
            return state;
        }

        protected override long? GetNextUpdateTime()
        {
            // Invalidated before the window opens means the next check is at Start; invalidated
            // after it means no further check.
            if (State == OfferState.Invalidated)
                return _lastComputeTime < Start ? Start : null;
            return End;
        }
    }
}

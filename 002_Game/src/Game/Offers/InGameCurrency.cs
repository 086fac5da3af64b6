/*
 * Immutable in-game currency price pairing a currency type string with an amount; IsAvailable is
 * always true, so Offer.IsReadyToShow never waits on it.
 */
namespace Game.Offers
{
    public class InGameCurrency : IOfferPrice
    {
        private readonly long _amount;
        private readonly string _type;

        public InGameCurrency(string type, long amount)
        {
            _amount = amount;
            _type = type;
        }

        public bool IsAvailable
        {
            get { return true; }
        }

        public long Amount
        {
            get { return _amount; }
        }

        public string Type
        {
            get { return _type; }
        }
    }
}

/*
 * Base for all offers wrapping a server OfferMessage: AttachData builds the item list, prices,
 * purchase model, SKU and serialized template from the message, and DetachData resets them. State
 * lives in one field changed only through SetState, which raises StateChanged on a real change;
 * UpdateState lets the subclass compute it unless Invalidate has pinned it, then returns the
 * subclass's next update time. Purchase count and first read time are written back into the
 * message data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleMechs.Client.Message.Offer;
using BattleMechs.Client.Message.Offer.Item;

namespace Game.Offers
{
    public abstract class Offer : Wrapper<OfferMessage>, IOffer
    {
        private const char Divisor = '-';
        private const int RoundFactor = 5;

        public event Action<IOffer> PurchaseCountChanged;
        public event Action<IOffer> StateChanged;

        public string Id
        {
            get { return Data.Id; }
        }

        public string Type
        {
            get { return Data.Type; }
        }

        public IOfferPrice RealPrice
        {
            get { return _realPrice; }
        }

        public IOfferPrice FakePrice
        {
            get { return _fakePrice; }
        }

        public float Discount
        {
            get
            {
                // A positive server discount is a whole percentage turned into a fraction, so 25
                // becomes 0.25; otherwise the discount computed from the prices is used.
                return ServerDiscount > 0
                    ? ServerDiscount/100f
                    : _discount;
            }
        }

        public string StyleType
        {
            get { return Data.StyleType; }
        }

        public string Template
        {
            get { return _template; }
        }

        public int ServerDiscount
        {
            get { return Data.Discount; }
        }

        public virtual string DiscountKey
        {
            get { return "feature/offer/discount"; }
        }

        public virtual bool ShowFakePrice
        {
            get { return true; }
        }

        public List<IOfferItem> Items
        {
            // Returns a copy; before data is attached _items is null and the List constructor
            // throws.
            get { return new List<IOfferItem>(_items); }
        }

        public bool Read
        {
            get { return ReadTime.HasValue; }
        }

        public long? ReadTime
        {
            get { return Data.FirstReadTime; }
        }

        public OfferState State
        {
            get { return _state; }
        }

        public OfferPurchaseModel PurchaseModel
        {
            get { return _purchaseModel; }
        }

        public string Sku
        {
            get { return _sku; }
        }

        public int PurchaseCount
        {
            get { return Data.BuyCount; }
        }

        public int MaxPurchaseCount
        {
            get { return Data.MaxBuyCount; }
        }

        public bool Sold
        {
            // A maximum of zero or below means unlimited, so such an offer is never sold out; with
            // a maximum of 3 it is sold once the count reaches 3.
            get { return !UnlimitedPurchase && PurchaseCount >= MaxPurchaseCount; }
        }

        public bool UnlimitedPurchase
        {
            get { return MaxPurchaseCount <= 0; }
        }

        public void Invalidate()
        {
            // The flag keeps later UpdateState calls at Invalidated until DetachData clears it.
            _invalidated = true;
            SetState(OfferState.Invalidated);
        }

        public long? UpdateState(long time, int playerLevel)
        {
            SetState(_invalidated
                ? OfferState.Invalidated
                : ComputeState(time, playerLevel));

            // The next update time comes from the subclass even when the state was forced to
            // Invalidated.
            return GetNextUpdateTime();
        }

        public virtual void SetReadTime(long time)
        {
            // Only the first read time is kept; later calls leave it unchanged.
            if (ReadTime != null)
            {
                return;
            }
            Data.FirstReadTime = time;
        }

        public bool UpdatePrices(MoneyController.Product realProduct, MoneyController.Product fakeProduct)
        {
            // Only offers whose purchase model is still Undefined get prices rebuilt with store
            // products; true is returned only when new prices were applied.
            if (_purchaseModel != OfferPurchaseModel.Undefined)
            {
                return false;
            }
            var prices = PriceFactory.CreatePrices(this, Data.Price, realProduct, fakeProduct);
            if (prices == null)
            {
                return false;
            }
            _realPrice = prices.Actual;
            _fakePrice = prices.Fake;
            _discount = prices.Discount;

            return true;
        }

        public void SetPurchaseCount(int value)
        {
            if (Data.BuyCount != value)
            {
                Data.BuyCount = value;
                if (PurchaseCountChanged != null)
                {
                    PurchaseCountChanged.Invoke(this);
                }
            }
        }

        public bool IsReadyToShow()
        {
            // The real price must exist and be available; a missing fake price counts as ready,
            // but one that exists must be available too.
            var isRealPriceReady = _realPrice != null && _realPrice.IsAvailable;
            var isFakePriceReady = _fakePrice == null || (_fakePrice != null && _fakePrice.IsAvailable);
            return isRealPriceReady && isFakePriceReady;
        }

        public abstract long GetTtl(long time);

        protected abstract OfferState ComputeState(long time, int playerLevel);

        protected long DurationInMilliseconds
        {
            // Multiplies the data's duration by 60,000: a duration of 90 gives 5,400,000
            // milliseconds.
            get { return Data.Duration*60L*1000L; }
        }

        protected abstract long? GetNextUpdateTime();

        private void SetState(OfferState state)
        {
            if (_state != state)
            {
                _state = state;
                if (StateChanged != null)
                {
                    StateChanged.Invoke(this);
                }
            }
        }

        protected long ComputeTtl(long time, long start, long duration)
        {
            // Remaining time is duration minus elapsed time, clamped at zero both ways: a time
            // before start counts as nothing elapsed, a time past the end gives 0; start 100,
            // duration 50, time 130 gives 20.
            return Math.Max(duration - Math.Max(time - start, 0), 0);
        }

        /// <summary>
        /// Joins the numbers with '-', so [3, 1, 4] becomes "3-1-4"; null gives an empty string and
        /// a single value gets no divider.
        /// </summary>
        private static string Serialize(IList<int> template)
        {
            if (template == null)
            {
                return string.Empty;
            }

            var count = template.Count;
            var builder = new StringBuilder();
            for (var i = 0; i < count; ++i)
            {
                builder.Append(template[i].ToString());
                if (i < count - 1)
                {
                    builder.Append(Divisor);
                }
            }
            return builder.ToString();
        }

        private OfferState _state = OfferState.Invalidated;

        private OfferPurchaseModel _purchaseModel = OfferPurchaseModel.Undefined;

        private List<IOfferItem> _items;
        private IOfferPrice _realPrice;
        private IOfferPrice _fakePrice;
        private float _discount;
        private string _template;
        private bool _invalidated;
        private string _sku;

        protected override void AttachData()
        {
            // OfferItemFactory returns null for a message with no known payload, and that null is
            // added to the list as is.
            _items = new List<IOfferItem>();
            List<OfferItemMessage> items = Data.Items;
            if (items != null)
            {
                foreach (var i in items)
                {
                    _items.Add(OfferItemFactory.CreateOfferItem(i));
                }
            }

            // Prices are first built without store products; UpdatePrices can rebuild them later
            // once products are known.
            var prices = PriceFactory.CreatePrices(this, Data.Price);
            if (prices != null)
            {
                _realPrice = prices.Actual;
                _fakePrice = prices.Fake;
                _purchaseModel = prices.PurchaseModel;
                _discount = prices.Discount;
                // With an Undefined purchase model the real price is taken to be a Real, and its
                // SKU is kept.
                if (_purchaseModel == OfferPurchaseModel.Undefined && _realPrice != null)
                {
                    var real = _realPrice as Real;
                    _sku = real.Sku;
                }
            }
            _template = Serialize(Data.Template);
        }

        protected override void DetachData()
        {
            // Every field returns to its initial value so the wrapper can take new data;
            // subscribers to the two events stay attached.
            _state = OfferState.Invalidated;
            _purchaseModel = OfferPurchaseModel.Undefined;
            _items = null;
            _realPrice = null;
            _fakePrice = null;
            _template = null;
            _invalidated = false;
            _sku = null;
            _discount = 0f;
        }

        public virtual float ComputeDiscount(float price, float prevPrice)
        {
            // No discount unless the price dropped; otherwise the fractional drop is rounded, so
            // 100 down to 80 gives 0.2.
            if (prevPrice <= price)
            {
                return 0f;
            }
            var discount = (double) (prevPrice - price)/prevPrice;
            return RoundDiscount(discount);
        }

        protected static float RoundDiscount(double discount)
        {
            // Rounds to a multiple of 0.05 with a floor of 0.05: 0.23 gives 0.046, rounded to
            // 0.05, times 5 is 0.25; 0.01 gives 0.002, raised to 0.01, so 0.05.
            var rounded = Math.Max(Math.Round(discount/RoundFactor, 2, MidpointRounding.AwayFromZero), 0.01);
            return (float) rounded*RoundFactor;
        }
    }
}

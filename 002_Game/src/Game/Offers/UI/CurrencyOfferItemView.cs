/*
 * Shows a currency offer item. Startup loads the sprite lookup config from Resources. Each show
 * with a changed model asks that config for the icon and image matching the model's type and
 * amount, then writes the amount as text. OnShow relies on the _config reference set in Startup,
 * and Cleanup drops it.
 */
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Offers.UI
{
    public class CurrencyOfferItemView : View<CurrencyOfferItem>, IOfferItemView
    {
        [SerializeField] private Image _currencyIcon;
        [SerializeField] private Image _currencyImage;
        [SerializeField] private Text _count;

        private CurrencyOfferItemViewConfig _config;

        private const string ConfigPath = "UI/Offers/CurrencyOfferItemViewConfig";

        void IOfferItemView.SetModel(IOfferItem model)
        {
            SetModel((CurrencyOfferItem)model);
        }

        protected override void Startup()
        {
            base.Startup();
            _config = Resources.Load<CurrencyOfferItemViewConfig>(ConfigPath);
        }

        protected override void Cleanup()
        {
            _config = null;
            base.Cleanup();
        }

        protected override void OnShow()
        {
            base.OnShow();
            if (!ModelChanged)
            {
                return;
            }

            // With a null model both sprites stay null and the count text becomes empty, so the
            // previous item's visuals are cleared rather than left behind.
            Sprite currencyIcon = null;
            Sprite currencyImage = null;
            if (_model != null)
            {
                _config.GetImageAndIcon(_model.Type, _model.Amount, out currencyIcon, out currencyImage);
            }
                
            _currencyIcon.sprite = currencyIcon;
            // Only the image slot is null-checked, so a prefab may leave it unassigned; the icon
            // and count fields are used unchecked.
            if (_currencyImage != null)
            {
                _currencyImage.sprite = currencyImage;
            }
            _count.text = _model != null ? _model.Amount.ToString() : string.Empty;
        }

        void IOfferItemView.Destroy()
        {
            Destroy();
        }
    }
}

/*
 * Popup for selling one kind of shard in steps of DefaultDiff. Start reads the shard's server
 * price and fills the view. The plus and minus handlers keep the amount to sell between 0 and the
 * wallet count, and every change goes through RecalculatePrice to refresh the total and the button
 * states. Selling locks the controls while the request runs, and the response resets the amount to
 * 0. While enabled, the popup subscribes to shard-change mail and refills when its own shard's
 * count changes.
 */
namespace GameUI
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using BattleMechs.Client.Message.Chest;
    using Game.Mail;
    using Scripts.Utils;
    using Game.Core;
    using Game.Shards;

    public class ShardsSellPopup : Window, IMailSubscriber<WalletManyShardsChangedMailMessage>
    {
        private const string PopupPrefabPath = "UI/Popups/Shards/ShardsSellPopup";
        /// <summary>
        /// Step applied by the plus and minus buttons and shown on their labels.
        /// </summary>
        private const int DefaultDiff = 500;

        [Header("Buttons")]
        [SerializeField]
        private Text _plusButtonText;
        [SerializeField]
        private Button _plusButton;
        [SerializeField]
        private Text _minusButtonText;
        [SerializeField]
        private Button _minusButton;
        [SerializeField]
        private Button _okButton;

        [Header("Wait Animators")]
        [SerializeField]
        private Animator _waitForResponseAnimator;

        [Header("Fields")]
        [SerializeField]
        private ChangeIconById _currentPriceImage;
        [SerializeField]
        private Text _currentShardsText;
        [SerializeField]
        private Text _currentPriceText;
        [SerializeField]
        private Text _totalShardsCountText;
        [SerializeField]
        private Text _shardTitleText;
        [SerializeField]
        private Image _shardIconImage;

        private string _shardId;
        private int _currentCountToSell;
        private int _maxCountToSell;
        /// <summary>
        /// Per-shard price read from the shards service in Start; RecalculatePrice multiplies it by
        /// the amount.
        /// </summary>
        private Price _price;
        private Holder _holder;

        public static void Create(string shardId)
        {
            ShardsSellPopup popup = UIUtils.InstantinateElement(PopupPrefabPath).GetComponent<ShardsSellPopup>();
            popup.Setup(shardId);
        }

        public void Setup(string shardId)
        {
            // Only stores the id; the price and the view are filled in Start.
            _shardId = shardId;
        }

        public override void Start()
        {
            base.Start();

            var price = PlayerContext.ShardsService.GetShardServerInfo(_shardId);
            _plusButtonText.text = "+" + DefaultDiff;
            _minusButtonText.text = "-" + DefaultDiff;

            SetupPrice(price);
        }

        public override void OnStateUpdateToShown()
        {
            base.OnStateUpdateToShown();
            // Posts an OptionalResourceMailMessage for this shard's currency each time the popup
            // becomes shown.
            MailMessenger.AddMessageToInbox(new OptionalResourceMailMessage(Price.CurrencyType.Generic(_shardId)));
        }

        /// <summary>
        /// The subscription follows the enabled state, so wallet mail is only handled while the
        /// object is active.
        /// </summary>
        private void OnEnable()
        {
            MailMessenger.Subscribe(this);
        }

        private void OnDisable()
        {
            MailMessenger.Unsubscribe(this);
        }

        private void SetupPrice(Price price)
        {
            _price = price;
            Fill();
        }

        private void Fill()
        {
            // The wallet count, cast to int, is the cap on the amount to sell.
            _maxCountToSell = (int) MenuContext.Wallet.GetCurrencyCount(Price.CurrencyType.Generic(_shardId));
            _totalShardsCountText.text = _maxCountToSell.ToString();

            PlayerContext.ShardsService.SetShardLocalizedName(_shardTitleText, _shardId);
            RecalculatePrice();
            PlayerContext.ShardsService.SetSpriteForShard(_shardId, _shardIconImage);
        }

        private void RecalculatePrice()
        {
            _currentShardsText.text = _currentCountToSell.ToString();
            long sc = _price.Money.GetValueOrDefault(Price.CurrencyType.SOFT);
            long hc = _price.Money.GetValueOrDefault(Price.CurrencyType.HARD);

            // Soft currency wins when both prices are set. For example, a soft price of 3 per
            // shard with 1000 selected shows 3000. If neither price is positive, the icon and
            // price text keep their previous values.
            if (sc > 0)
            {
                ChangeIconById.Change("sc", _currentPriceImage.gameObject);
                _currentPriceText.text = (sc * _currentCountToSell).ToString();
            }
            else if (hc > 0)
            {
                ChangeIconById.Change("hc", _currentPriceImage.gameObject);
                _currentPriceText.text = (hc * _currentCountToSell).ToString();
            }

            ActualizeSellButtonState();
            ActualizePlusMinusButtonsState();
        }

        public void OnMinusClicked()
        {
            _currentCountToSell -= DefaultDiff;
            // Clamped at zero, so 300 minus 500 gives 0.
            _currentCountToSell = Mathf.Max(_currentCountToSell, 0);
            RecalculatePrice();
        }

        public void OnPlusClicked()
        {
            _currentCountToSell += DefaultDiff;
            // Clamped at the wallet count, so with 1200 owned, 1000 plus 500 gives 1200.
            _currentCountToSell = Mathf.Min(_maxCountToSell, _currentCountToSell);
            RecalculatePrice();
        }

        public void OnSellClicked()
        {
            // Nothing is sent for a zero amount.
            if (_currentCountToSell <= 0)
                return;

            SetWaiting();
            _holder = PlayerContext.ShardsService.SellShard(_shardId, _currentCountToSell,
                (WalletUpdateMessage response) =>
                {
                    // The response is only applied while SafeCheck on the holder returns true for
                    // the request this popup still holds.
                    if (_holder.SafeCheck())
                    {
                        SetIdle();
                        _currentCountToSell = 0;
                        RecalculatePrice();
                    }
                });
        }

        public void MailReceived(WalletManyShardsChangedMailMessage message)
        {
            // Mail that only concerns other shard ids is ignored.
            bool hasRelatedShards = message.ChangedShards.Any(x => x.id == _shardId);
            if (hasRelatedShards)
                Fill();
        }

        public override void OnHide()
        {
            _holder.SafeRelease();
            base.OnHide();
        }

        private void SetWaiting()
        {
            // Every control is locked and the wait animator runs until the sell response arrives.
            _okButton.interactable = false;
            _minusButton.interactable = false;
            _plusButton.interactable = false;
            _waitForResponseAnimator.gameObject.SetActive(true);
            _waitForResponseAnimator.StartPlayback();
        }

        private void SetIdle()
        {
            ActualizeSellButtonState();
            ActualizePlusMinusButtonsState();
            _minusButton.interactable = true;
            _plusButton.interactable = true;
            _waitForResponseAnimator.gameObject.SetActive(false);
        }

        private void ActualizePlusMinusButtonsState()
        {
            // Minus is enabled only above zero, and plus only below the wallet count.
            _minusButton.interactable = _currentCountToSell > 0;
            _plusButton.interactable = _currentCountToSell < _maxCountToSell;
        }

        private void ActualizeSellButtonState()
        {
            _okButton.interactable = _currentCountToSell > 0;
        }
    }
}

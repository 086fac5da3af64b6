/*
 * Runs the Halloween chest screen: it shows the chest with prices for one or many openings, asks
 * the festival to open chests, then spins a looping carousel onto each won prize in turn. The
 * chest-opening callback fills two reward lists. One is used up prize by prize as each spin ends,
 * and the other is kept for a summary popup. The carousel pulls its cells from this screen through
 * the data-provider methods, which cycle over the Rewards catalogue, so Rewards must be set before
 * a roll. _rollModeOn separates the chest view from the roll view and decides whether Back, or a
 * message that the festival has ended, leaves the screen.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Mail;
using UnityEngine;
using UnityEngine.UI;
using MoneyController = Game.MoneyController;

namespace GameUI
{
    public class HalloweenScreenPart : BaseUIScreenPart, IMailSubscriber<FestivalUpdatedMailMessage>, IDataProvider
    {
        /// <summary>
        /// Localization key for the all-in button label, formatted with the number of chests.
        /// </summary>
        private const string HalloweenOpenAllTag = "events/halloween/open_all";
        
        /// <summary>
        /// Tag passed to analytics for the window view and for social clicks.
        /// </summary>
        private const string AnalyticsTag = "chest";

        #region Inspector Variables

        [SerializeField] private ItemsRendererToTexture _itemRenderer;

        [SerializeField] private RawImage _chestImage;

        [SerializeField] private GameObject _mainContent;
        
        [SerializeField] private GameObject _rollContent;
        
        [SerializeField] private GameObject _chestContent;

        [SerializeField] private PumpkinsPanel _pumpkins;
        
        [Header("Social buttons")] 
        [SerializeField] private GameObject _fbButton;
        
        [SerializeField] private GameObject _vkButton;
        
        [SerializeField] private GameObject _lineButton;

        [Header("Buy buttons")] 
        [SerializeField] private Button _oneButton;
        
        [SerializeField] private Text _onePrice;
        
        [SerializeField] private Button _allInButton;
        
        [SerializeField] private Text _allInPrice;
        
        [SerializeField] private Text _allInCount;

        [SerializeField] private Button _buyPumpkinsButton;
        
        [Header("Carousel properties")] 
        [SerializeField] private GameObject _skipRollButton;

        [SerializeField] private CycledRollList _scroll;
        
        [SerializeField] private float _normalSpeed;

        [SerializeField] private AnimationCurve _stopCurve;
        
        [SerializeField] private float _infiniteSpeed;

        [SerializeField] private AnimationCurve _infiniteCurve;
        
        #endregion

        /// <summary>
        /// Delay after the last spin ends before the single prize or the summary popup is shown.
        /// </summary>
        private const float ShowPrizeAnimationTime = 1.5f;
        
        /// <summary>
        /// Delay between hiding the prize on Back and returning to the chest view.
        /// </summary>
        private const float HidePrizeAnimationTime = 1f;

        /// <summary>
        /// Upper bound on chests opened by one all-in request, for example 120 pumpkins at a price
        /// of 2 gives 60, which is clamped to 50.
        /// </summary>
        private const int ChestOpeningLimit = 50;
        
        /// <summary>
        /// Renderer copy created on the first show and reactivated on later shows. OnDestroy
        /// destroys it.
        /// </summary>
        private GameObject _chestObject;

        /// <summary>
        /// Clone of the final carousel cell left on screen after the last spin. It clears itself
        /// when its show animation ends, and Back plays its hide animation.
        /// </summary>
        private HalloweenRollElement _prize;

        /// <summary>
        /// Set by ShowRoll, cleared by ShowChest and by MailReceived. It picks between returning to
        /// the chest and leaving the screen.
        /// </summary>
        private bool _rollModeOn;

        /// <summary>
        /// Queue of prizes still to be rolled. The head is the prize currently spinning, and it is
        /// removed when its roll finishes; going back to the chest view drops the rest.
        /// </summary>
        private Collection<RewardItemMessage> _leftRewards = new Collection<RewardItemMessage>();

        /// <summary>
        /// Every prize from the current opening, kept for the summary popup. It is cleared once the
        /// last prize or the summary has been shown, and when a new opening starts.
        /// </summary>
        private Collection<RewardItemMessage> _allRewards = new Collection<RewardItemMessage>();

        /// <summary>
        /// Catalogue of possible prizes that the carousel cycles through and that Roll searches to
        /// find where to stop.
        /// </summary>
        public AllRewardMessage Rewards
        {
            private get;
            set;
        }

        public Dictionary<RewardItemMessage, RenderTexture> Textures
        {
            private get;
            set;
        }

        #region BaseScreenPart

        protected override void OnShowActions()
        {
            base.OnShowActions();
            MailMessenger.Subscribe<FestivalUpdatedMailMessage>(this);
            ApplicationContext.MoneyController.onProductBoughtSuccess += OnProductBoughtSuccess;
            
            // On the first show the renderer is cloned and pointed at the chest image.
            if (_chestObject == null)
            {
                _chestObject = Instantiate(_itemRenderer.gameObject);
                _chestObject.GetComponent<ItemsRendererToTexture>().uiTexSprite = _chestImage;    
            }
            else
            {
                _chestObject.SetActive(true);
            }
            
            ShowChest();
            
            // Social button by language: "ru" shows VK, "ja" shows LINE, and any other language
            // shows Facebook. Only the chosen one is switched on here.
            switch (Localization.language)
            {
                case "ru":
                    _vkButton.SetActive(true);
                    break;
                case "ja":
                    _lineButton.SetActive(true);
                    break;
                default:
                    _fbButton.SetActive(true);
                    break;
            }

            Refresh();
            
            // Clearing and then attaching makes the carousel rebuild its cells from GetData.
            _scroll.Clear();
            _scroll.AttachDataProvider(this);
            
            AnalyticsUtils.TrackHalloweenWindow(AnalyticsTag);
        }

        protected override void OnDestroy()
        {
            ApplicationContext.MoneyController.onProductBoughtSuccess -= OnProductBoughtSuccess;
            MailMessenger.Unsubscribe<FestivalUpdatedMailMessage>(this);
            if (_chestObject != null)
            {
                Destroy(_chestObject);    
            }
            
            base.OnDestroy();
        }

        #endregion

        #region Actions

        /// <summary>
        /// In the roll view, Back hides any prize left on screen, locks the buy buttons, hides the
        /// pumpkin button, then returns to the chest after HidePrizeAnimationTime. In the chest
        /// view it leaves the screen. Invoke finds ShowChest by its name string, so renaming that
        /// method breaks this call without a compile error.
        /// </summary>
        public void OnBackButtonClick()
        {
            if (_rollModeOn)
            {
                if (_prize != null)
                {
                    _prize.PlayHideAnimation();
                }
                
                SetButtonsLock(true);
                _pumpkins.SetButtonActive(false);
                Invoke("ShowChest", HidePrizeAnimationTime);
            }
            else
            {
                Exit();   
            }
        }

        public void OnInfoButtonClick()
        {
            AnalyticsUtils.TrackHalloweenSocialClick(AnalyticsTag);
            
            // The festival supplies the link that the info button opens in the browser.
            string link = MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetSocialLink();
            Application.OpenURL(link);
        }

        public void OnBuyPumpkinsButtonClick()
        {
            PumpkinsPopup.Create();
        }

        public void OnHistoryButtonClick()
        {
            CoreGameUI.ShowLoadingSplash();
            MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetRewardHistory(GetRewardHistorySuccess, HalloweenRequestFail);
        }

        /// <summary>
        /// Emptying the queue makes RollFinished treat the spin in progress as the last one. Its
        /// prize is then shown as final, and the summary still lists every prize because
        /// _allRewards is kept.
        /// </summary>
        public void OnSkipRollButtonClick()
        {
            _leftRewards.Clear();
            _skipRollButton.SetActive(false);
        }
        
        /// <summary>
        /// If the balance is below one chest price, the pumpkin purchase popup opens instead.
        /// All-in opens floor(balance / price) chests, clamped to 1..50; for example, 7 pumpkins at
        /// 3 each opens 2.
        /// </summary>
        public void OnOpenChestButtonClick(bool allIn)
        {
            if (MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetCurrencyCount() < MenuContext.FestivalManager.OpenChestPrice)
            {
                OnBuyPumpkinsButtonClick();
            }
            else
            {
                if (_prize != null)
                {
                    _prize.PlayHideAnimation();
                }
                
                if (allIn)
                {
                    int count = (int) (MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetCurrencyCount() / MenuContext.FestivalManager.OpenChestPrice);
                    ShowRoll(Mathf.Clamp(count, 1, ChestOpeningLimit));
                }
                else
                {
                    ShowRoll(1);
                }
            }
        }

        #endregion

        #region LocalCallbacks

        private void GetRewardHistorySuccess(PlayerRewardHistoryMessage history)
        {
            HalloweenHistoryPopup.CreateHistory(history);
        }

        /// <summary>
        /// Shared failure handler for the history and chest requests. It hides the splash and shows
        /// an error popup whose confirmation leaves the screen.
        /// </summary>
        private void HalloweenRequestFail(int status, ResponseError code, ErrorMessage message)
        {
            CoreGameUI.HideLoadingSplash();
            UniversalPopup.CreateSimple(Localization.GetText("Loading error"), () => Exit());
        }
        
        #endregion
        
        #region Private interface
        
        /// <summary>
        /// Asks the festival to update equipment before returning to the previous screen.
        /// </summary>
        private void Exit()
        {
            MenuContext.FestivalManager.GetFestival<HalloweenFestival>().UpdateEquipment();
            CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen();
        }
        
        /// <summary>
        /// Passing true disables the one, all-in and buy-pumpkins buttons.
        /// </summary>
        private void SetButtonsLock(bool value)
        {
            _oneButton.interactable = !value;
            _allInButton.interactable = !value;
            _buyPumpkinsButton.interactable = !value;
        }

        /// <summary>
        /// Also called by name through Invoke from Back. It drops any unrolled prizes, brings back
        /// the chest and main panels, unlocks buttons and refreshes prices.
        /// </summary>
        private void ShowChest()
        {
            _rollModeOn = false;
            _leftRewards.Clear();
            _rollContent.SetActive(false);
            _chestContent.SetActive(true);
            _mainContent.SetActive(true);
            
            SetButtonsLock(false);
            _pumpkins.SetButtonActive(true);
            Refresh();
        }

        /// <summary>
        /// _allRewards is cleared so the summary covers only this opening. The loading splash stays
        /// up until Roll or the failure handler hides it.
        /// </summary>
        private void ShowRoll(int count)
        {
            _rollModeOn = true;
            _allRewards.Clear();
            _chestContent.SetActive(false);
            _mainContent.SetActive(false);
            _rollContent.SetActive(true);
            
            
            _pumpkins.SetButtonActive(false);
            CoreGameUI.ShowLoadingSplash();
            MenuContext.FestivalManager.GetFestival<HalloweenFestival>().OpenChest(OpenChestSuccess, HalloweenRequestFail, count); 
        }
        
        /// <summary>
        /// Called by name after a single-prize opening. Roll mode stays on, so the next Back
        /// returns to the chest.
        /// </summary>
        private void ShowLastReward()
        {
            _skipRollButton.SetActive(false);
            _mainContent.SetActive(true);
            _pumpkins.SetButtonActive(true);
            Refresh();
            _allRewards.Clear();
        }
        
        /// <summary>
        /// Called by name after a multi-prize opening. Closing the popup runs OnBackButtonClick,
        /// which returns to the chest while roll mode is on.
        /// </summary>
        private void ShowAllRewards()
        {
            _skipRollButton.SetActive(false);
            _mainContent.SetActive(true);
            HalloweenHistoryPopup.CreateOpenAll(_allRewards, ()=> OnBackButtonClick());
            _allRewards.Clear();
        }

        /// <summary>
        /// The all-in button is enabled only when the balance covers at least two chests. With
        /// balance 10 and price 3 the count is 3, the label shows 9, and the button is enabled.
        /// With balance 5 and price 3 the quotient is 1, so it shows price*2 with count 2 and stays
        /// disabled. A zero price takes the last branch, which avoids dividing by zero.
        /// </summary>
        private void Refresh()
        {
            long playerBank = MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetCurrencyCount();
            long price = MenuContext.FestivalManager.OpenChestPrice;
            
            _pumpkins.Refresh();
            
            _onePrice.text = UIUtils.GetFormattedStringForMoney(price);

            if (price != 0)
            {
                if (playerBank / price > 1)
                {
                    int count = Mathf.Clamp((int)(playerBank / price), 1, ChestOpeningLimit);
                    _allInPrice.text = UIUtils.GetFormattedStringForMoney(count * price);
                    _allInCount.text = Localization.GetFormattedText(HalloweenOpenAllTag, count);
                    _allInButton.interactable = true;
                }
                else
                {
                    _allInPrice.text = UIUtils.GetFormattedStringForMoney(price * 2);
                    _allInCount.text = Localization.GetFormattedText(HalloweenOpenAllTag, 2);
                    _allInButton.interactable = false;
                }
            }
            else
            {
                _allInCount.text = Localization.GetFormattedText(HalloweenOpenAllTag, 0);
                _allInPrice.text = "0";
                _allInButton.interactable = false;
            }
        }
        
        #endregion
        
        #region IDataProvider

        /// <summary>
        /// The callback is not stored, so the carousel is never told of data updates.
        /// </summary>
        public void RegisterDataUpdatedCallback(System.Action<int, int> callback)
        {
            // do nothing
        }

        /// <summary>
        /// Returning false means no further data is fetched; the list is endless only because
        /// GetData wraps positions.
        /// </summary>
        public bool TryToLoadMoreData(int sign, int start, System.Action finished)
        {
            return false;
        }

        /// <summary>
        /// Maps any carousel position, negative ones included, onto the catalogue. With 8 items,
        /// position 10 gives index 2, and position -3 gives -3 % 8 = -3, then Abs gives 3. Negative
        /// positions mirror the order rather than continue it, so -1 maps to 1, not 7.
        /// </summary>
        public BaseListElementData GetData(int pos)
        {
            var data = new HalloweenRollElementData();
            
            data.index = pos;
            var reward = Rewards.items[System.Math.Abs(pos % Rewards.items.Count)];

            data.reward = reward;
            return data;
        }

        /// <summary>
        /// Every index counts as loaded because GetData can build any position.
        /// </summary>
        public bool IsDataPresent(int index)
        {
            return true;
        }

        #endregion

        #region RollCallbacks

        /// <summary>
        /// The won items are added to both lists. More than one prize sets the looping curve and
        /// speed and shows the skip button. A single prize gets the normal stopping curve and
        /// speed. Rolling starts from the head of the queue.
        /// </summary>
        private void OpenChestSuccess(PlayerRewardMessage reward)
        {
            _pumpkins.Refresh();
            _leftRewards.AddRange(reward.items);
            _allRewards.AddRange(reward.items);

            if (_leftRewards.Count > 1)
            {
                _scroll.gameObject.GetComponent<CycledRollListData>().StopCurve = _infiniteCurve;
                _scroll.gameObject.GetComponent<CycledRollListData>().InitialSpeed = _infiniteSpeed;
                _skipRollButton.SetActive(true);
            }
            else
            {
                _scroll.gameObject.GetComponent<CycledRollListData>().StopCurve = _stopCurve;
                _scroll.gameObject.GetComponent<CycledRollListData>().InitialSpeed = _normalSpeed;
            }
            
            Roll(_leftRewards[0]);
        }
        
        /// <summary>
        /// Finds the catalogue index of a prize by comparing six fields. The last matching entry
        /// wins, and no match leaves index 0. The carousel then scrolls there and calls
        /// RollFinished.
        /// </summary>
        private void Roll(RewardItemMessage item)
        {
            CoreGameUI.HideLoadingSplash();

            int index = 0;
            
            for (int i = 0; i < Rewards.items.Count; i++)
            {
                bool check = true;
                check &= Rewards.items[i].deltaHard == item.deltaHard;
                check &= Rewards.items[i].deltaSoft == item.deltaSoft;
                check &= Rewards.items[i].deltaRp == item.deltaRp;
                check &= Rewards.items[i].mechType == item.mechType;
                check &= Rewards.items[i].equipmentType == item.equipmentType;
                check &= Rewards.items[i].rarity == item.rarity;
                if (check)
                {
                    index = i;
                }
            }
            _scroll.ScrollToElement(RollFinished, Rewards.items.Count, index);
        }

        /// <summary>
        /// Removes the finished prize from the head of the queue, then either spins to the next one
        /// or keeps the final cell on screen.
        /// </summary>
        private void RollFinished(BaseListElement element)
        {
            if (_leftRewards.Count > 0)
            {
                _leftRewards.RemoveAt(0);
            }
                
            HalloweenRollElement el = element as HalloweenRollElement;
            if (_leftRewards.Count > 0)
            {
                // An intermediate prize is cloned over the carousel at the same position and size,
                // plays its show animation and destroys itself afterwards.
                var prize = Instantiate(el);
                prize.transform.SetParent(transform, false);
                prize.transform.position = el.transform.position;
                (prize.transform as RectTransform).sizeDelta = (el.transform as RectTransform).sizeDelta;
                    
                prize.PlayShowAnimation(true, () => Destroy(prize.gameObject));
                // When only one prize remains, the stop curve is swapped in so the final spin
                // decelerates onto it.
                if (_leftRewards.Count == 1)
                {
                    _scroll.gameObject.GetComponent<CycledRollListData>().StopCurve = _stopCurve;
                }
                Roll(_leftRewards[0]);
            }
            else
            {
                _prize = Instantiate(el);
                _prize.transform.SetParent(transform, false);
                _prize.transform.position = el.transform.position;
                (_prize.transform as RectTransform).sizeDelta = (el.transform as RectTransform).sizeDelta;
                // The callback clears _prize so later Back or open clicks skip the hide animation
                // on a destroyed clone.
                _prize.PlayShowAnimation(false, () =>
                {
                    if (_prize != null)
                    {
                        Destroy(_prize.gameObject);
                        _prize = null;
                    }
                });
                // More than one prize in this opening leads to the summary popup; otherwise only
                // the last prize is shown.
                if (_allRewards != null && _allRewards.Count > 1)
                {
                    Invoke("ShowAllRewards", ShowPrizeAnimationTime);
                }
                else
                {
                    Invoke("ShowLastReward", ShowPrizeAnimationTime);
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Prices and the all-in count depend on the balance, so a purchase triggers a refresh.
        /// </summary>
        private void OnProductBoughtSuccess(MoneyController.Product product, VerifyPurchaseResponse responce)
        {
            Refresh();
        }
        
        /// <summary>
        /// Reacts only when the Halloween festival is reported as no longer active. During a roll
        /// it just clears roll mode, so the roll plays out and the next Back leaves the screen.
        /// Otherwise it leaves immediately.
        /// </summary>
        public void MailReceived(FestivalUpdatedMailMessage mailMessage)
        {
            if (mailMessage.FesivalType == "HALLOWEEN" && !MenuContext.FestivalManager.IsFestivalActive<HalloweenFestival>())
            {
                if (_rollModeOn)
                {
                    _rollModeOn = false;
                }
                else
                {
                    Exit();
                }
            } 
        }
    }
}

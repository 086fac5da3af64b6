/*
 * Popup for promoting a mech or a piece of equipment to its next rank. CreatePromotionPopup stores
 * the item and the analytics source. OnShow fills the texts and the current and next blocks by
 * upgrade type, and sets the button price and the time line. TryPromoteItem takes one of three
 * routes: an instant fast upgrade, a hand-off to UpgradeFast when another upgrade is running, or a
 * timed upgrade. While the server request is pending, a spinner shows, the OK button is locked and
 * Close is ignored. The success, error and cancel callbacks release that lock.
 */
using BattleMechs.Client;
using BattleMechs.Client.Flow;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class PromotionPopup : Window
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private Text _timeNeed;

        [SerializeField]
        private ItemNameAndLevelBlock _current;

        [SerializeField]
        private ItemNameAndLevelBlock _next;

        [SerializeField]
        private EquipmentRenderer _render;

        [SerializeField]
        private Animator _waitForserverResponseAnimation;

        [SerializeField]
        private ShopActionButtonController _okButton;

        /// <summary>
        /// Set by the factory and cleared after the hand-off to UpgradeFast. TryPromoteItem treats
        /// null as nothing to promote and just hides the popup.
        /// </summary>
        private IUpgradableItem _selectedItem;

        private string _source;

        private const string AnalyticsSourceKey = "promo/";

        public const string KeyMK = "feature/promote/postfix";
        private const string KeyMechTitle = "feature/promote/titilerobot";
        public const string KeyMechDescription = "feature/promote/textrobot";
        private const string KeyEquipTitle = "feature/promote/titileweapon";
        public const string KeyEquipDescription = "feature/promote/textweapon";
        public const string KeyPromote = "feature/promote/rankup";
        public const string KeySkipUpgradeError = "error/skip_upgrade";
        private const string KeyTime = "hangar/upgrade_time";
        private const string KeyInstant = "feature/promote/instant";

        /// <summary>
        /// While this is true, Close returns early, so the popup cannot close while a request is
        /// pending.
        /// </summary>
        private bool _waitForServerResponse = false;

        public static PromotionPopup CreatePromotionPopup(IUpgradableItem item, string source)
        {
            var popup = UIUtils.InstantinateElement("UI/Popups/PromotionPopup").GetComponent<PromotionPopup>();
            popup._selectedItem = item;
            popup._source = source;

            return popup;
        }

        public override void OnShow()
        {
            // Any type other than MECH is treated as equipment.
            if (_selectedItem.GetUpgradeType() == UpgradeType.MECH)
            {
                UpdateMechInfo();
            }
            else
            {
                UpdateEquipInfo();
            }

            var time = _selectedItem.UpgradeTime;

            string timeString;

            // An upgrade time below float.Epsilon counts as instant. The button then shows the
            // hard-currency fast-upgrade cost.
            if (time < float.Epsilon)
            {
                _okButton.SetToPriceState(Localization.GetText(KeyPromote, true), _selectedItem.FastUpgradeHCCost, Price.CurrencyType.HARD);

                timeString = Localization.GetText(KeyInstant);
            }
            else
            {

                // A positive hard cost takes priority. For example, a hard cost of 0 and a soft
                // cost of 500 shows 500 in soft currency.
                if (_selectedItem.UpgradeHCCost > 0)
                {
                    _okButton.SetToPriceState(Localization.GetText(KeyPromote, true), _selectedItem.UpgradeHCCost, Price.CurrencyType.HARD);
                }
                else
                {
                    _okButton.SetToPriceState(Localization.GetText(KeyPromote, true), _selectedItem.UpgradeSCCost, Price.CurrencyType.SOFT);
                }

                timeString = UIUtils.GetStringForSeconds(time);
            }

            // Joins the localized time label with either the instant text or the formatted
            // duration.
            _timeNeed.text = string.Format("{0} {1}", Localization.GetText(KeyTime), timeString);
        }

        public override void Close()
        {
            if (_waitForServerResponse)
            {
                return;
            }

            base.Close();
        }

        public void TryPromoteItem()
        {
            if (_selectedItem == null)
            {
                OnHideButtonClick();
                return;
            }

            if (_selectedItem.UpgradeTime < float.Epsilon)
            {
                WaitForServerResponse(true);
                BlockOkButton(true);

                // The analytics source gets the "promo/" prefix, so a source of "hangar" becomes
                // "promo/hangar".
                MenuContext.UpgradeController.FastUpgrade(_selectedItem, AnalyticsSourceKey + _source, OnSkipUpgradeSuccess, OnSkipUpgradeError);
            }
            else
            {
                if (MenuContext.UpgradeController.HasOtherUpgrade(_selectedItem))
                {
                    // Close runs before any wait state is set, so it is not blocked. The item is
                    // handed to UpgradeFast and then cleared.
                    Close();
                    MenuContext.UpgradeController.UpgradeFast(_selectedItem);
                    _selectedItem = null;
                }
                else
                {
                    WaitForServerResponse(true);
                    BlockOkButton(true);

                    // Uses the same success and error handlers as the instant path. A cancel only
                    // unlocks the popup.
                    MenuContext.UpgradeController.StartUpgrade(_selectedItem, AnalyticsSourceKey + _source, OnSkipUpgradeSuccess, OnSkipUpgradeError, OnCancel);
                }
            }
        }

        public void ShowPromotionStatList()
        {
            // The popup is closed first. The stats popup still receives the stored item and
            // source.
            Close();

            PromotionStatsListPopup.CreatePromotionPopup(_selectedItem, _source);
        }

        private void UpdateMechInfo()
        {
            var mech = _selectedItem as MechFullInfo;

            // Looks up the first and the top mech of the next rank, keeping type and skin. The
            // bonus compares the current mech's balance with that top mech's balance.
            var startMech = ShopMechsService.GetStartMech(mech.TypeId, mech.Rank + 1, mech.SkinId);
            var topMech = ShopMechsService.GetTopMech(mech.TypeId, mech.Rank + 1, mech.SkinId);

            _render.RenderMech(mech);

            _title.text = Localization.GetText(KeyMechTitle);

            var mechLvl = Localization.GetText(KeyMK, true) + (_selectedItem.Rank + 1);
            var step1 = Localization.GetText(KeyMechDescription);

            _current.Set(_selectedItem);
            // The next block shows the entry-level item of the next rank, not the top one.
            _next.Set(startMech);

            // The localized description is a format string that takes {0} as the rank label and
            // {1} as the bonus.
            var text = string.Format(step1, mechLvl, PromotionUtils.GetMechBonus(mech.GetBalance(), topMech.GetBalance()));
            _description.text = text;
        }

        private void UpdateEquipInfo()
        {
            var equip = _selectedItem as EquipmentFullInfo;

            var startEquip = EquipmentAdapter.GetStartEquipment(equip.TypeId, equip.Rank + 1);
            var topEquip = EquipmentAdapter.GetTopEquipment(equip.TypeId, equip.Rank + 1);

            _render.RenderEquipment(_selectedItem.TypeId);

            _title.text = Localization.GetText(KeyEquipTitle);

            string equipLvl = Localization.GetText(KeyMK, true) + (_selectedItem.Rank + 1);
            var step1 = Localization.GetText(KeyEquipDescription);

            _current.Set(_selectedItem);
            _next.Set(startEquip);

            var text = string.Format(step1, equipLvl, PromotionUtils.GetEquipBonus(equip.GetBalance(), topEquip.GetBalance()));
            _description.text = text;
        }

        private void OnSkipUpgradeSuccess(IUpgradableItem item)
        {
            // The wait flag must be cleared before Close, or the Close guard would keep the popup
            // open.
            WaitForServerResponse(false);
            BlockOkButton(false);

            Close();
        }

        private void OnSkipUpgradeError(int status, BattleMechs.Client.Message.ResponseError code, ErrorMessage message)
        {
            WaitForServerResponse(false);
            BlockOkButton(false);

            switch (code)
            {
                // NOT_ENOUGH_MONEY shows no popup here. Every other error code shows the generic
                // skip-upgrade error.
                case ResponseError.NOT_ENOUGH_MONEY:
                    break;
                default:
                    ErrorPopup.Create(Localization.GetText(KeySkipUpgradeError), null);
                    break;
            }
        }

        private void OnCancel()
        {
            WaitForServerResponse(false);
            BlockOkButton(false);
        }

        private void WaitForServerResponse(bool isWait)
        {
            _waitForServerResponse = isWait;
            _waitForserverResponseAnimation.gameObject.SetActive(isWait);
        }

        private void BlockOkButton(bool isBlocked)
        {
            _okButton.BaseButton.interactable = !isBlocked;
            // Besides disabling clicks, this also hides the button's ComplexStateGroup while it is
            // blocked.
            _okButton.ComplexStateGroup.SetActive(!isBlocked);
        }
    }
}

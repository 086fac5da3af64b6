/*
 * Pre-battle block that shows the player's buffs in one of three states. These are active buffs as
 * icons, a prompt when only stored free buffs exist, and an empty panel, plus a locked panel for
 * deathmatch queues. Refresh runs on each buff shop status update. It picks the panel, along with
 * the shop mode and filter that the add button opens. Queue-selection mail only toggles the locked
 * state.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message.Buff;
using Game.Core;
using Game.Localization;
using Game.Mail;
using MVCS.Model;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Components.Widgets;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Buffs
{
    public class BattleBuffsView : MonoBehaviour, IMailSubscriber<ModeQueueSelectedMailMessage>
    {
        [SerializeField] private GameObject _activePanel;
        [SerializeField] private RectTransform _activeBuffsContainer;
        [SerializeField] private GameObject _inactivePanel;
        [SerializeField] private GameObject _countExceeded;
        [SerializeField] private Text _count;
        [SerializeField] private Text _labelActive;
        [SerializeField] private Text _labelInactive;
        /// <summary>
        /// Cap on icons shown; the small variant lowers it to 2.
        /// </summary>
        [SerializeField] private int _maxActiveBuffsCount = 3;
        [SerializeField] private Text _buttonText;
        [SerializeField] private TextWidget _freeBuffsCounter;
        [SerializeField] private GameObject _lockedPanel;
        [SerializeField] private Text _lockedText;
        
        private List<BuffInfo> _activeBuffs;
        private List<StoredBuff> _storedBuffs;
        private BuffShopMode _mode;
        private BuffShopFilter _filter;

        private const string PrefabPath = "UI/Popups/Buffs/BuffsForBattleBlock";
        private const string FreeBuffsAvailableCount = "!";
        private const string FreeBuffsAvailableTag = "buffs/modes/available";
        private const string ActiveBuffsTag = "buffs/startMatch/activeOn";
        private const string FreeBuffsAvailableButtonTag = "buffs/shop/button1";
        private const string ActiveBuffsButtonTag = "buffs/startMatch/button";
        private const string LockedTextKey = "modes/general/skirmishbooster";
        /// <summary>
        /// Set from the last selected queue; when true, both buff panels are hidden.
        /// </summary>
        private bool _isLocked;

        /// <summary>
        /// Parenting with worldPositionStays false keeps the prefab's local layout. Only the small
        /// variant refreshes at once; otherwise the content waits for the next status update.
        /// </summary>
        public static void Create(Transform transfrom, bool small = false)
        {
            var buffViewTemplate = UIUtils.InstantinateElement(PrefabPath);
            var buffView = buffViewTemplate.GetComponent<BattleBuffsView>();
            buffView.transform.SetParent(transfrom, false);
            if (small)
            {
                buffView.SetupSmallVariant();
            }
        }

        /// <summary>
        /// Closes chat, then opens the shop with the mode and filter chosen by the last Refresh.
        /// </summary>
        public void OnAddClick()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.chatUiManager.Close();
            MenuContext.ShowBuffShopSignal.Dispatch(_mode, _filter);
        }

        private void OnEnable()
        {
            MenuContext.BuffShopService.OnStatusUpdated += Refresh;
            MailMessenger.Subscribe<ModeQueueSelectedMailMessage>(this);
        }

        /// <summary>
        /// The service may already be gone during teardown, hence the null check.
        /// </summary>
        private void OnDisable()
        {
            if(MenuContext.BuffShopService!=null)
                MenuContext.BuffShopService.OnStatusUpdated -= Refresh;
            MailMessenger.Unsubscribe<ModeQueueSelectedMailMessage>(this);
        }

        /// <summary>
        /// The two panel conditions are complements. So when unlocked, exactly one of the active
        /// and inactive panels shows, and when locked, only the locked panel does.
        /// </summary>
        private void SetupVisibility(string text)
        {
            _activePanel.TrySetActive((!_activeBuffs.IsNullOrEmpty() || !_storedBuffs.IsNullOrEmpty()) && !_isLocked);
            _inactivePanel.TrySetActive(_activeBuffs.IsNullOrEmpty() && _storedBuffs.IsNullOrEmpty()&& !_isLocked);
            _lockedPanel.TrySetActive(_isLocked);
            _lockedText.TrySetText(text);
        }

        /// <summary>
        /// Does nothing while active buffs are still null. Active buffs take priority over stored
        /// ones. With neither, only the mode and filter change, and the inactive panel from
        /// SetupVisibility stays up. Each call resets the locked text to empty.
        /// </summary>
        private void Refresh()
        {
            _activeBuffs = MenuContext.BuffShopService.ActiveBuffs;
            _storedBuffs = MenuContext.BuffShopService.Stored;
            if (_activeBuffs == null) return;
            
            SetupVisibility(string.Empty);
            if (_activeBuffs.Count > 0) {
                _mode = BuffShopMode.Active;
                _filter = BuffShopFilter.Active;
                SetupActivePanel();
            } else
            if (MenuContext.BuffShopService.Stored.IsNullOrEmpty()) 
            {
                _mode = BuffShopMode.Battle;
                _filter = BuffShopFilter.All;
            } else
            {
                _mode = BuffShopMode.Active;
                _filter = BuffShopFilter.Stored;
                SetupFreePanel();
            }
        }

        /// <summary>
        /// Example with the cap of 3 and five active buffs: the count reads 5, the exceeded marker
        /// shows, and three icons are built.
        /// </summary>
        private void SetupActivePanel()
        {
            ClearList();
            _countExceeded.TrySetActive(_activeBuffs.Count > _maxActiveBuffsCount);
            _count.TrySetText(_activeBuffs.Count.ToString());
            for (int i = 0, buffsToShow = Mathf.Min(_activeBuffs.Count, _maxActiveBuffsCount); i < buffsToShow; i++)
            {
                var buff = _activeBuffs[i];
                var element = BattleBuffElement.Create(buff.GetIconId());
                element.transform.SetParent(_activeBuffsContainer.transform, false);
            }

            _labelActive.TrySetText(Localization.GetText(ActiveBuffsTag));
            _buttonText.TrySetText(Localization.GetText(ActiveBuffsButtonTag));
        }

        /// <summary>
        /// The count shows a fixed marker instead of a number. The counter sums the stored amounts,
        /// limits them through GetStringWithUpperLimit at 100, and hides when the sum is zero.
        /// </summary>
        private void SetupFreePanel()
        {
            ClearList();
            _count.TrySetText(FreeBuffsAvailableCount);
            _labelActive.TrySetText(Localization.GetText(FreeBuffsAvailableTag));
            _buttonText.TrySetText(Localization.GetText(FreeBuffsAvailableButtonTag));

            var availableBuffsCount = MenuContext.BuffShopService.Stored.SumIt(buff => buff.Amount);
            _freeBuffsCounter.Value.TrySetText(UIUtils.GetStringWithUpperLimit(availableBuffsCount, 100));
            _freeBuffsCounter.TrySetActive(availableBuffsCount>0);
        }

        /// <summary>
        /// Unity's Destroy takes effect at frame end, so children can be destroyed while the
        /// container is being iterated.
        /// </summary>
        private void ClearList()
        {
            _activeBuffsContainer.sizeDelta = Vector2.zero;
            foreach (RectTransform rectTransform in _activeBuffsContainer)
                Destroy(rectTransform.gameObject);
        }

        private void SetupSmallVariant()
        {
            _maxActiveBuffsCount = 2;
            _labelActive.TrySetActive(false);
            _labelInactive.TrySetActive(false);
            Refresh();
        }


        /// <summary>
        /// A null queue leaves the lock unchanged. Only deathmatch queues lock the block, and the
        /// text names the queue in upper case.
        /// </summary>
        public void MailReceived(ModeQueueSelectedMailMessage message)
        {
            if (message.Queue == null) return;
            
            _isLocked = message.Queue != null && message.Queue.GameType == GameType.DeathMatch;
            var text = string.Format(Localization.GetText(LockedTextKey), ModeNamingUtils.QueueTitle(message.Queue).ToUpper());
            SetupVisibility(text);
        }
    }
}

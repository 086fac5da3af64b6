/*
 * Holds the content of a compensation message and displays it as a popup listing compensated items
 * and rewards. When there are more compensated items than _maxVisibleItems, horizontal scrolling
 * and arrows are enabled. Create instantiates the prefab and fills it. Closing removes the message
 * from the inbox by its id before the window closes.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using Sirenix.OdinInspector;
using GameUI.UI_3._0.Components;
using UnityEngine;
using UnityEngine.UI;
using Localization = Game.Localization.Localization;

namespace UI_2._0.Popups.Compensation
{
    public class CompensationPopupData
    {
        public List<ContentItemInfo> CompensatedItems;
        public List<ContentItemInfo> Rewards;
        public string Title;
        public string Description;
        public string InboxId;
    }

    public class GenericCompensationPopup : GameUI.Window
    {
        private const string PrefabPath = "UI/Popups/GenericCompensationPopup";
        [Title("Сколько компенсируемых предметов влезает до появления стрелок")]
        [SerializeField] private int _maxVisibleItems = 5;
        [Required] [SerializeField] private Text _title;
        [Required] [SerializeField] private Text _description;
        [Required] [SerializeField] private ContentItemDataGroup _compensatedItems;
        [Required] [SerializeField] private ContentItemDataGroup _rewardItems;
        [Required] [SerializeField] private GameObject _leftArrow;
        [Required] [SerializeField] private GameObject _rightArrow;
        [Required] [SerializeField] private ScrollRect _scroll;

        private const float ScrollThreshold = 0.05f;
        
        private string _inboxId;
        private int _numItems;

        public static void Create(CompensationPopupData data)
        {
            var prefab = UIUtils.InstantinateElement(PrefabPath);
            var popup = prefab.GetComponent<GenericCompensationPopup>();
            popup.SetData(data);
        }

        protected override void Awake()
        {
            base.Awake();

            // Arrow visibility is recalculated on every scroll movement.
            _scroll.onValueChanged.MapListener(x => { UpdateArrows(); });
        }

        private void SetData(CompensationPopupData data)
        {
            _numItems = data.CompensatedItems.Count;
            _inboxId = data.InboxId;
            _title.TrySetText(Localization.Localize(data.Title));
            _description.TrySetText(Localization.Localize(data.Description));
            _rewardItems.SetData(data.Rewards);
            _compensatedItems.SetData(data.CompensatedItems);
            _scroll.horizontalNormalizedPosition = 0;
            // Scrolling is enabled only when there are more items than fit. For example, 5 items
            // with a maximum of 5 leave the scroll disabled and both arrows hidden.
            _scroll.enabled = _numItems > _maxVisibleItems;
            UpdateArrows();
        }

        public void MoveScroll(int positionDelta)
        {
            // The step is 1 divided by the item count times positionDelta, and the result is
            // clamped to the range 0–1. With 10 items, a delta of 1 moves +0.1, a delta of -1
            // moves -0.1, and a delta of 2 moves only +0.05.
            var delta = 1f / (_numItems * positionDelta);
            var target = Mathf.Clamp(_scroll.horizontalNormalizedPosition + delta, 0, 1);
            _scroll.horizontalNormalizedPosition = target;
        }

        private void UpdateArrows()
        {
            var scrollEnabled = _numItems > _maxVisibleItems;
            // The left arrow appears once the position passes 0.05, and the right arrow shows
            // while the position is below 0.95.
            _leftArrow.TrySetActive(scrollEnabled && _scroll.horizontalNormalizedPosition > ScrollThreshold);
            _rightArrow.TrySetActive(scrollEnabled && _scroll.horizontalNormalizedPosition < 1 - ScrollThreshold);
        }

        public override void Close()
        {
            // Removes the read inbox entry before the base class closes the window.
            Game.Core.MenuContext.CompensationNotificationService.RemoveReadInbox(_inboxId);
            base.Close();
        }
    }
}

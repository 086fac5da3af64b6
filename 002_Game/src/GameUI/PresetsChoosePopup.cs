/*
 * Popup for choosing or buying a hangar preset. When the player already holds the store's maximum
 * number of presets, Create swaps in the no-resources dialog behaviour. It then runs Init to fill
 * the panel. OnShow and OnHide subscribe and unsubscribe the panel's Selected and Bought events as
 * a pair. Selecting checks the index, switches presets and closes the popup. Buying switches to
 * the last preset and closes with a tooltip, or refills the panel if the switch fails.
 */
using System;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameUI.Presets;
using UnityEngine;

namespace GameUI
{
    /// <summary> Popup for selecting and purchasing of hangar preset </summary>
    public class PresetsChoosePopup : Window
    {
        [SerializeField]
        private PresetsChoosePanel _panel;

        [SerializeField]
        private DialogBehaviour _behaviourNoResources;

        private const string BaloonTooltipKey = "hangars/purchased_text";
        /// <summary>
        /// This value is passed to the tooltip message as a duration in milliseconds.
        /// </summary>
        private const float BaloonTooltipDurationMilliseconds = 2000.0f;

        /// <summary> Create hangar preset choose popup </summary>
        public static PresetsChoosePopup Create()
        {
            var popup = UIUtils.InstantinateElement("UI/Popups/PresetsChoosePopup").GetComponent<PresetsChoosePopup>();

            // Only an exact match with the store maximum switches the behaviour.
            if (Player.PresetsServerData.Count == Player.PresetsServerData.MaxPresetsInStore)
            {
                popup.BaseBehaviourPrefab = popup._behaviourNoResources;
            }

            popup.Init();
            return popup;
        }

        /// <inheritdoc/>
        public override void OnShow()
        {
            base.OnShow();

            _panel.Selected += OnSelected;
            _panel.Bought += OnBought;
        }

        private void OnBought()
        {
            // A new purchase is taken to be the last preset, so with 3 presets it tries index 2.
            if (MenuContext.GaragePresetsService.TryChangeSet(Player.ServerPlayerData.HangarPresetsCount - 1))
            {
                Close();

                MailMessenger.AddMessageToInbox(new BaloonTooltipMalMessage(BaloonTooltipKey, BaloonTooltipDurationMilliseconds, false));
            }
            else
            {
                // If the switch fails, the panel is rebuilt from the current player data and the
                // popup stays open.
                Init();
            }
        }

        private void OnSelected(int i)
        {
            // An index the service rejects is logged, and the popup stays open unchanged.
            if (!MenuContext.GaragePresetsService.CanSelectPreset(i))
            {
                Debug.LogError("Preset change failed. Unsupported index " + i + " passed");
                return;
            }

            MenuContext.GaragePresetsService.TryChangeSet(i);
            _panel.MarkSelected(i);
            Close();
        }

        /// <inheritdoc/>
        public override void OnHide()
        {           
            _panel.Selected -= OnSelected;
            _panel.Bought -= OnBought;

            base.OnHide();
        }

        private void Init()
        {
            _panel.Init(PresetsChoosePanel.Type.ShowAll, MenuContext.GaragePresetsService.ActivePreset, new PresetsPlayerSource(), PresetsChoosePanel.SinglePresetBehaviour.ShowSingle);
        }

        public void OnInfoClicked()
        {
            UniversalPopup.Create(new UniversalPopupParameters
            {
                CaptionText = Localization.GetText("hangars/name"),
                MainText = Localization.GetText("hangars/desc"),
                HideButton = true,
                OnHideAction = null,
                DialogType = UniversalPopupParameters.PopupType.InterruptDialogs
            });
        }
    }
}

/*
 * Confirmation dialog built on UniversalPopup that shows a player's level and name, with a clan
 * tag if there is one, above a cancel and an OK button. Create fills the popup parameters, spawns
 * the prefab and stores the player, the loading flag and the type, which Start then applies. Start
 * and LockCloseButtons rely on the button order set in Create: index 0 is cancel and index 1 is
 * OK.
 */
namespace GameUI
{
    using BattleMechs.Client.Api.V1.Clans;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class ConfirmationPopupWithPlayerInfo : UniversalPopup
    {
        [SerializeField]
        private GameObject _playerInfoPanel;
        [SerializeField]
        private Text _level;
        [SerializeField]
        private Text _name;
        [SerializeField]
        private Text _timerText;
        [SerializeField]
        private Image _duelImage;

        private bool _showLoadingOnOkClick;

        private PlayerProfile _player;
        private PopupType _type;

        public enum PopupType
        {
            Squad,
            Duel,
        }

        /// <summary>
        /// instantHide becomes HideAfterAnyButtonClick, so by default the popup stays open after a
        /// click, for example while OK shows its loading state.
        /// </summary>
        public static UniversalPopup Create(string mainText, string caption, PlayerProfile player, Action onOkClicked, string okText,
            Action onCancelClicked, string cancelText, ButtonDecisionColor okButtonColor = ButtonDecisionColor.Good, bool instantHide = false
            , bool showLoadingOnOkClick = true, PopupType type = PopupType.Squad)
        {
            var parameters = new UniversalPopupParameters
            {
                CaptionText = caption,
                MainText = mainText,
                HideButton = true,
                HideAfterAnyButtonClick = instantHide,
                Buttons = new ButtonForPopupParameters[]
                {
                    new ButtonForPopupParameters
                    {
                        // Cancel must stay first in this array because LockCloseButtons disables
                        // the button at index 0.
                        OnClick = onCancelClicked,
                        Sound = UISounds.Cancel,
                        Text = cancelText,
                        PropagateBehaviorOnHideClick = true
                    },
                    new ButtonForPopupParameters
                    {
                        Text = okText,
                        Decision = okButtonColor,
                        OnClick = onOkClicked,
                        Sound = UISounds.Click,
                    },
                }
            };

            // The cast requires the prefab at this path to carry a ConfirmationPopupWithPlayerInfo
            // component.
            var popup = (ConfirmationPopupWithPlayerInfo)Create(parameters, "UI/Popups/ConfirmationPopupWithPlayerInfo");
            popup._player = player;
            popup._showLoadingOnOkClick = showLoadingOnOkClick;
            popup._type = type;

            return popup;
        }

        public override void Start()
        {
            base.Start();
            // With no player, the whole info panel is hidden.
            if (_player == null)
            {
                _playerInfoPanel.SetActive(false);
            }
            else
            {
                _level.text = _player.Player.Level.ToString();

                // A clan member is shown as "[ABBR] Name"; without a clan only the name appears.
                _name.text = _player.Clan == null ?
                    _player.Player.Name : 
                    string.Format("[{0}] {1}", _player.Clan.Details.Abbreviation, _player.Player.Name);
            }

            ButtonForPopup button;
            // Adds ShowLoading to the OK button's click, so that button shows its loading state
            // when pressed.
            if (_showLoadingOnOkClick && ButtonsContainer.TryGetButtonByIndex(1, out button))
            {
                button.OnClick += button.ShowLoading;
            }

            // The duel image is shown only for PopupType.Duel.
            _duelImage.gameObject.SetActive(_type == PopupType.Duel);
        }

        public void SetTimer(string time)
        {
            _timerText.text = time;
            // A null or empty string hides the timer text.
            _timerText.gameObject.SetActive(!string.IsNullOrEmpty(time));
        }

        /// <summary>
        /// Toggles whether the hide button, if present, and the cancel button at index 0 can be
        /// clicked; the OK button is not affected.
        /// </summary>
        public void LockCloseButtons(bool lockButtons)
        {
            if (_hideButton != null)
            {
                _hideButton.GetComponent<Button>().interactable = !lockButtons;
            }
            ButtonForPopup button;
            if (ButtonsContainer.TryGetButtonByIndex(0, out button))
            {
                button.Button.interactable = !lockButtons;
            }
        }
    }
}

/*
 * Popup view used both to create a clan and to rename one, holding the name and abbreviation
 * fields, a country selector and a caption. A mediator fills these through the read-only
 * properties. At Start it adds a Cancel button and then an OK button, and keeps OK's loading and
 * enabled state in step with the fields through their OnStateChanged events. Clicking OK only
 * dispatches OnOkButton, so the listener decides what happens next. OkButtonProperties has to be
 * filled before Start, because Start passes it to AddButton.
 */
using System.Collections;
using BattleMechs.Client.Api.V1.Clans;
using ClanUtils;
using Game;
using Game.Localization;
using Game.Notification;
using Solvovel.App.Components.Buttons;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Localization = Game.Localization.Localization;

namespace GameUI
{
	public class CreateClanPopup : WindowLinkView
	{
        private const string CreateClanPrefabPath = "UI/Popups/CreateClanPopup";
        [SerializeField] private SelectCountryWidget _selectCountry;
        [SerializeField] private ClanPropertiesInputField _clanAbbrField;
        [SerializeField] private ClanPropertiesInputField _clanNameField;
        [SerializeField] private Text _captionText;
        [SerializeField] private HorizontalButtonsForPopup buttons;
        private const string CloseTag = "Cancel";

        /// <summary>
        /// Supplied from outside through SetClanProperties and passed back out to the rename
        /// request.
        /// </summary>
        private ChangeClanPropertiesCommand _clanProperties;
        private Coroutine _waitToStartAnimation;
        private ButtonForPopup _okButton;
        private Price _submitPrice;


        public ChangeClanPropertiesCommand ClanProperties
        {
            get { return _clanProperties; }
        }

        public SelectCountryWidget SelectCountry
        {
            get { return _selectCountry; }
        }

        public ClanPropertiesInputField ClanAbbrField
        {
            get { return _clanAbbrField; }
        }

        public ClanPropertiesInputField ClanNameField
        {
            get { return _clanNameField; }
        }

        public Text CaptionText
        {
            get { return _captionText; }
        }

        public ButtonForPopup OkButton
        {
            get { return _okButton; }
        }

        public Signal OnOkButton = new Signal();

        /// <summary>
        /// The mediator sets Text and Price on this object, and Start then uses it to build the OK
        /// button.
        /// </summary>
        public ButtonForPopupParameters OkButtonProperties = new ButtonForPopupParameters
        {
            Decision = ButtonDecisionColor.Good,
            Sound = UISounds.Click
        };


        public static CreateClanPopup Create()
        {
            return UIUtils.InstantinateElement(CreateClanPrefabPath).GetComponent<CreateClanPopup>();
        }

        public void SetClanProperties(ChangeClanPropertiesCommand clanProperties)
        {
            _clanProperties = clanProperties;
        }

        public override void Start()
        {
            base.Start();

            buttons.AddButton(new ButtonForPopupParameters()
            {
                Text = Localization.Localize(CloseTag).ToUpper(),
                OnClick = OnCancelButtonClick,
                Sound = UISounds.Cancel,
            });

            // OnClick is set here rather than in the initializer because the initializer cannot
            // reference an instance method.
            OkButtonProperties.OnClick = OnOKButtonClick;
            _okButton = buttons.AddButton(OkButtonProperties);
            // Run once before any field reports a change, so the OK button starts in the correct
            // state.
            ToggleButton();
            _clanAbbrField.OnStateChanged += ToggleButton;
            _clanNameField.OnStateChanged += ToggleButton;
        }

        public override void OnDestroy()
        {
	        // Unity objects compare equal to null once they are destroyed, so unsubscribing is
	        // skipped when a field is already gone.
	        if (_clanAbbrField != null)
	        {
		        _clanAbbrField.OnStateChanged -= ToggleButton;
	        }

	        if (_clanNameField != null)
	        {
		        _clanNameField.OnStateChanged -= ToggleButton;
	        }

	        base.OnDestroy();
        }

        public override void OnOKButtonClick()
        {
            OnOkButton.Dispatch();
        }

        private void ToggleButton()
        {
            // Loading in either field shows the spinner. Otherwise OK is disabled while both
            // fields are unchanged, and enabled only when both are valid. For example, in rename
            // mode both fields start Unchanged, so OK stays off until one of them is edited.
            if (_clanAbbrField.State == ClanPropsFieldState.Loading || _clanNameField.State == ClanPropsFieldState.Loading)
            {
                _okButton.ShowLoading();
            }
            else
            {
                _okButton.HideLoading();
                if (_clanAbbrField.IsUnchanged() && _clanNameField.IsUnchanged())
                {
                    _okButton.Button.interactable = false;
                }
                else
                {
                    _okButton.Button.interactable = _clanAbbrField.IsValid() && _clanNameField.IsValid();
                }
            }
        }

        /// <summary>
        /// Acts as a toggle. The first focus change starts a one-frame wait, and a second change
        /// before that frame ends cancels it. A focus loss followed by a focus gain in the same
        /// frame therefore never reaches the base handler.
        /// </summary>
        public override void OnInputFocusChanged()
        {
            if (_waitToStartAnimation == null)
            {
                _waitToStartAnimation = StartCoroutine(CheckIfFocused());
            }
            else
            {
                StopCoroutine(_waitToStartAnimation);
                _waitToStartAnimation = null;
            }
        }

        private IEnumerator CheckIfFocused()
        {
            yield return new WaitForEndOfFrame();
            // Cleared before the base call so that the next focus change starts a fresh wait
            // instead of cancelling a finished one.
            _waitToStartAnimation = null;
            base.OnInputFocusChanged();
        }
	}
}

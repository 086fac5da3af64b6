/*
 * Mediator that drives the country popup. It listens for flag selection, popup initialization and
 * OK on the view. When initialized, it applies the mode texts, picks a default country if none was
 * given, and marks the selected flag. It moves that flag to the front of the list and pushes the
 * list to the data group. Each later pick re-marks the same reordered array. OK reports the
 * selection, or an empty string when filtering is switched off.
 */
using System;
using System.Collections.Generic;
using GameUI;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan
{
    using Zenject;

    public class SelectCountryPopupMediator : IMediator
    {
        [Inject]
        SelectCountryPopup _view;

        FlagIconInfo[] _flagListToRender;
        
        const string SelectClanModeTitle = "clan/country_filter_choose_header";
        const string SelectPlayerModeTitle = "clan/country_player_choose_header";
        const string FilterModeTitle = "clan/country_filter_header";

        const string SelectClanModeDescription = "clan/country_filter_choose_text";
        const string SelectPlayerModeDescription = "clan/country_player_choose_text";
        const string FilterPlayerModeDescription = "clan/country_filter_text";

        public void OnRegister()
        {
            // The three signal bindings are tied to the view's lifetime through DisposeWith. The
            // toggle listener is added directly and is not disposed here.
            _view.Flags.OnSelected.MapListener(OnCountrySelected).DisposeWith(_view); 
            _view.OnPopupInitialized.MapListener(OnPopupInited).DisposeWith(_view);
            _view.OkButtonClick.MapListener(OnOkButtonClick).DisposeWith(_view);
            _view.FilterToggle.onValueChanged.AddListener(OnFilterToggleValueChanged);
        }

        void OnFilterToggleValueChanged(bool value)
        {
            // The locked overlay is shown while the filter toggle is off.
            _view.LockedState.gameObject.SetActive(!value);
        }

        public void OnRemove()
        {
        }

        void OnOkButtonClick()
        {
            // The toggle is read in every mode. In filter mode, turning it off makes OK return an
            // empty string, meaning no filter.
            _view.OnCountrySelected.SafeInvoke(_view.FilterToggle.isOn ? _view.SelectedCountry : string.Empty);
        }

        void OnPopupInited()
        {
            // SetupMode runs before the default is filled in. This lets filter mode turn its
            // toggle on only when the caller actually passed a country.
            SetupMode();
            if (_view.SelectedCountry.IsNullOrEmpty())
            {
                // With no current selection, the name from GetIconInfo(null) becomes the starting
                // choice.
                _view.SelectedCountry = _view.Flags.GetIconInfo(null).Name;
            }

            _flagListToRender = _view.Flags.GetIconList;

            int indexSelected = SetCountrySelected();

            List<FlagIconInfo> flagList = new List<FlagIconInfo>(_flagListToRender);
            // Moves the selected flag to the front. For [A,B,C,D,E] with D at index 3, inserting
            // gives [D,A,B,C,D,E], and removing index 4 leaves [D,A,B,C,E]. An index of 0 or -1,
            // meaning none found, leaves the order as it is.
            if (indexSelected > 0)
            {
                flagList.Insert(0, _flagListToRender[indexSelected]);
                flagList.RemoveAt(indexSelected + 1);
            }

            // The reordered array replaces the field, so later calls to SetCountrySelected work on
            // the order the user sees.
            _flagListToRender = flagList.ToArray();

            _view.ListContainerDataGroup.SetData(_flagListToRender);
        }

        void SetupMode()
        {
            switch (_view.Mode)
            {
                case SelectCountryPopup.CountrySelectionMode.SelectClanCountry:
                    _view.FilterGameObject.gameObject.SetActive(false);
                    _view.PopupTitle.text = Game.Localization.Localization.Localize(SelectClanModeTitle);
                    _view.PopupDescription.text = Game.Localization.Localization.Localize(SelectClanModeDescription);
                    break;
                case SelectCountryPopup.CountrySelectionMode.SelectPlayerCountry:
                    _view.FilterGameObject.gameObject.SetActive(false);
                    _view.PopupTitle.text = Game.Localization.Localization.Localize(SelectPlayerModeTitle);
                    _view.PopupDescription.text = Game.Localization.Localization.Localize(SelectPlayerModeDescription);
                    break;
                case SelectCountryPopup.CountrySelectionMode.SelectFilter:
                    _view.FilterGameObject.gameObject.SetActive(true);
                    _view.PopupTitle.text = Game.Localization.Localization.Localize(FilterModeTitle);
                    _view.PopupDescription.text = Game.Localization.Localization.Localize(FilterPlayerModeDescription);
                    // Setting the toggle here raises its value-changed listener when the value
                    // changes, which updates the locked overlay.
                    _view.FilterToggle.isOn = !_view.SelectedCountry.IsNullOrEmpty();

                    break;
                default:
                    break;
            }
        }

        void OnCountrySelected(string shortName)
        {
            // The list is not reordered on a pick. Only the flags are re-marked and the same array
            // is re-sent to the data group.
            _view.SelectedCountry = shortName;
            SetCountrySelected();
            _view.ListContainerDataGroup.SetData(_flagListToRender);
        }

        int SetCountrySelected()
        {
            int indexSelected = -1;
            for (int i = 0; i < _flagListToRender.Length; i++)
            {
                FlagIconInfo element = _flagListToRender[i];
                // The assignment inside the condition sets IsSelected on every element, clearing
                // it on those that do not match. If several names match, the last matching index
                // is returned.
                if (element.IsSelected = element.Name == _view.SelectedCountry)
                {
                    indexSelected = i;
                }
            }

            return indexSelected;
        }
    }
}

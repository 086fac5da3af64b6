/*
 * View for the country-selection popup, which is used to pick a clan country, a player country, or
 * a country filter. Create instantiates the prefab. Init stores the mode, the current selection
 * and a result callback, then dispatches OnPopupInitialized, which the mediator handles to fill
 * the list. The mediator must therefore be registered before Init is called. The OK button
 * dispatches OkButtonClick before the base window handling runs.
 */
using System;
using BattleMechs.Client.Api.V1.Users;
using Solvovel.App.MVCS.Mediation;
using GameUI;
using strange.extensions.context.impl;
using strange.extensions.mediation;
using strange.extensions.signal.impl;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan
{
    public class SelectCountryPopup : WindowView
    {
        /// <summary>
        /// The mode decides the title and description, and whether the filter toggle is shown. Only
        /// SelectFilter shows it.
        /// </summary>
        public enum CountrySelectionMode
        {
            SelectClanCountry,
            SelectPlayerCountry,
            SelectFilter
        }

        public Signal OkButtonClick = new Signal();
        public Signal OnPopupInitialized = new Signal();
        public FlagIconCollection Flags { get { return _flags; } }

        [SerializeField] FlagIconCollection _flags;

        [SerializeField] public Text PopupTitle;
        [SerializeField] public Text PopupDescription;
        [SerializeField] public Toggle FilterToggle;
        [SerializeField] public GameObject LockedState;
        [SerializeField] public GameObject FilterGameObject;
        [SerializeField] public CountryListDataGroupWidget ListContainerDataGroup;
        /// <summary>
        /// The mediator updates this as the user picks rows, so it always holds the latest choice,
        /// not only the initial one.
        /// </summary>
        [HideInInspector] public string SelectedCountry;
        [HideInInspector] public CountrySelectionMode Mode;
        /// <summary>
        /// Called with the chosen country name on OK, or with an empty string when the filter
        /// toggle is off.
        /// </summary>
        public Action<string> OnCountrySelected;
        
        const string PrefabPath = "UI/Popups/SelectCountryPopup";

        public static SelectCountryPopup Create()
        {
            return UIUtils.InstantinateElement(PrefabPath, null).GetComponent<SelectCountryPopup>();
        }

        public void Init(CountrySelectionMode mode, string currentSelectedCountry, Action<string> onCountrySelected)
        {
            Mode = mode;
            SelectedCountry = currentSelectedCountry;
            OnCountrySelected = onCountrySelected;
            // Dispatched last, so listeners see the mode, selection and callback that were just
            // set.
            OnPopupInitialized.Dispatch();
        }

        public override void OnOKButtonClick()
        {
            // The signal goes out before base.OnOKButtonClick, so the mediator reports the
            // selection before the window's own OK handling runs.
            OkButtonClick.Dispatch();
            base.OnOKButtonClick();
        }
    }
}

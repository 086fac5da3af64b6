/*
 * A static details popup for the buff shop. The view maps its close and OK buttons to one
 * OnCloseClick signal, and the mediator answers that signal by closing the window.
 * BuffShopMediator opens it through Create when the shop's details button is clicked.
 */
using GameUI;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace MVCS.View.Buffs {
    public class BuffShopDetailsPopupMediator : IMediator {
        [Inject] private BuffShopDetailsPopupView _view;

        public void OnRegister() {
            _view.OnCloseClick.MapListener(CloseClickHandler).DisposeWith(_view);
        }

		/// <summary>
		/// Empty because the close subscription is disposed together with the view.
		/// </summary>
		public void OnRemove() { }

        private void CloseClickHandler() {
            _view.Close();
        }
    }

    public class BuffShopDetailsPopupView : WindowLinkView {
        /// <summary>
        /// Both buttons dispatch the same signal, so either one just closes the popup.
        /// </summary>
        [SerializeField] private Button _closeButton, _okButton;

        private const string PrefabPath = "UI/Popups/BuffShopDetailsPopup";
        
        public readonly Signal OnCloseClick = new Signal();

        public static void Create() {
            UIUtils.InstantinateElement(PrefabPath);
        }

        protected override void OnRegister() {
            _closeButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
            _okButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
        }
    }
}

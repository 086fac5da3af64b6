/*
 * Scratch cards popup view and its mediator. The view is instantiated from a per-store prefab path
 * and raises two signals, which the mediator forwards to the scratch cards service. The signal
 * subscriptions are tied to the view and released in OnRemove.
 */
using System;
using Game.Core;
using GameUI;
using MVCS.Services.ScratchCards;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using Zenject;

using Object = UnityEngine.Object;

namespace MVCS.View.ScratchCards.ScratchCardsPopup {
    public class ScratchCardsPopup : WindowLinkView {
        private const string ScratchCardsPathSelectorPath = "UI/Popups/ScratchCards/ScratchCardsPathSelector";

        public Signal OnShowDetails = new Signal();
        public Signal OnShowStores = new Signal();

        /// <summary>
        /// Returns null instead of throwing when the selector asset is missing, when the current
        /// store has no path, or when instantiation yields nothing, so callers have to check the
        /// result.
        /// </summary>
        public static ScratchCardsPopup Create() {
            var selector = Resources.Load<ScratchCardsPathSelector>(ScratchCardsPathSelectorPath);
            if (selector == null) {
                return null;
            }

            var popupPath = selector.GetPopupPathForCurrentPlatform();
            if (string.IsNullOrEmpty(popupPath)) {
                return null;
            }
            var popupResource = UIUtils.InstantinateElement(popupPath);
            return popupResource == null ? null : popupResource.GetComponent<ScratchCardsPopup>();
        }

        public void ShowDetails() {
            OnShowDetails.Dispatch();
        }

        public void ShowStores() {
            OnShowStores.Dispatch();
        }
    }

    public class ScratchCardsPopupMediator : IMediator {
        [Inject]
        private ScratchCardsPopup _view;

        [Inject]
        private IScratchCardsService _scratchCardsService;

        /// <summary>
        /// The injected fields must be filled before this runs. Each subscription is registered
        /// with the view so that OnRemove can release it.
        /// </summary>
        public void OnRegister() {
            _view.OnShowDetails.MapListener(ShowDetails).DisposeWith(_view);
            _view.OnShowStores.MapListener(ShowStores).DisposeWith(_view);
        }

        public void OnRemove() {
            _view.DisposeBy();
        }

        private void ShowDetails() {
            _scratchCardsService.OpenScratchCardsLinkDescription();
        }

        private void ShowStores() {
            _scratchCardsService.OpenScratchCardsLink();
        }
    }
}

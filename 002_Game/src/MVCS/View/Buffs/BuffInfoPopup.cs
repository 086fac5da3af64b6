/*
 * Shows details of one buff in a popup. The mediator receives the buff through the container id
 * "ChoosenBuffId". It wires the close signal and then fills the view. The view turns the buff into
 * a localized hint, personal and clanmate percentages, and a duration. A null buff falls back to a
 * generic reward hint with the description block hidden.
 */
using System;
using GameUI;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace MVCS.View.Buffs {
    public class BuffInfoPopupMediator : IMediator {
        /// <summary>
        /// BuffShopMediator.BuffClickHandler rebinds this id to the clicked buff just before
        /// calling BuffInfoPopupView.Create, so injection picks up that buff.
        /// </summary>
        [Inject(Id = "ChoosenBuffId")]
        private BattleMechs.Client.Message.Buff.BuffInfo _buff;
        [Inject] private BuffInfoPopupView _view;

        public void OnRegister() {
            _view.OnCloseClick.MapListener(CloseClickHandler).DisposeWith(_view);
            _view.SetData(_buff);
        }

        /// <summary>
        /// Nothing to release here; the close subscription is disposed together with the view.
        /// </summary>
        public void OnRemove() { }

        private void CloseClickHandler() {
            _view.Close();
        }
    }

    public class BuffInfoPopupView : WindowLinkView {
        [SerializeField] private Button _closeButton, _okButton;
        [SerializeField] private Text _hint;
        [SerializeField] private BuffInfoElement _buffInfoElement;

        [Header("Description block")]
        [SerializeField] private GameObject _descriptionContainer;
        [SerializeField] private Text _duration;
        [SerializeField] private Text _personalEffect;
        [SerializeField] private GameObject _personalContainer;
        [SerializeField] private Text _clanmateEffect;
        [SerializeField] private GameObject _clanmateContainer;

        private const string PrefabPath = "UI/Popups/BuffInfoPopup";

        private const string DescriptionTagPrefix = "buffs/infoWindow/{0}";
        private const string DefaultLocKey = "buffs/reward";

        public readonly Signal OnCloseClick = new Signal();

        public static void Create() {
            BuffInfoPopupView view = UIUtils.InstantinateElement(PrefabPath).GetComponent<BuffInfoPopupView>();
        }

        protected override void OnRegister() {
            _closeButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
            _okButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
        }

        /// <summary>
        /// The info element is filled before the null check, so it also receives a null buff.
        /// </summary>
        public void SetData(BattleMechs.Client.Message.Buff.BuffInfo buff) {
            _buffInfoElement.SetData(buff, 1);

            if (ReferenceEquals(buff, null)) {
                _descriptionContainer.TrySetActive(false);

                _hint.TrySetText(Game.Localization.Localization.GetText(DefaultLocKey, false));
                return;
            }

            // The key is built from the buff kind, for example Kind "X" gives
            // "buffs/infoWindow/X".
            _hint.TrySetText(Game.Localization.Localization.GetText(string.Format(DescriptionTagPrefix, buff.Kind), false));

            _personalEffect.TrySetText(string.Format("{0}%", Math.Abs(buff.Percentage)));
            // A zero percentage hides its whole row; nonzero values are shown without sign.
            _personalContainer.TrySetActive(buff.Percentage != 0);
            _clanmateEffect.TrySetText(string.Format("{0}%", Math.Abs(buff.ClanPercentage)));
            _clanmateContainer.TrySetActive(buff.ClanPercentage != 0);

            // Duration is treated as milliseconds and truncated to whole seconds for display.
            _duration.TrySetText(UIUtils.GetPromoStringForSeconds(buff.Duration / 1000));
        }
    }
}

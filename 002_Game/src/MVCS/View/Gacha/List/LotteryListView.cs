using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using Game.Localization;
using GameUI;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Gacha.List
{
    /// <summary>
    /// The lottery list screen: one row per gacha container (a copy of the row template), the
    /// picked set's name and description, its open button, and a read-more link.
    /// </summary>
    public class LotteryListView : ScreenPartView
    {
        [SerializeField] private Button _backButton;
        [SerializeField] private Button _readMoreButton;
        [SerializeField] private Button _setButton;
        [SerializeField] private RectTransform _list;
        [SerializeField] private Button _rowTemplate;
        [SerializeField] private Text _setName;
        [SerializeField] private Text _setDescription;

        public readonly Signal OnBackButtonClick = new Signal();
        public readonly Signal OnReadMoreButtonClick = new Signal();
        public readonly Signal OnSetButtonClick = new Signal();
        public readonly Signal<GachaContainerSettings> OnSetSelected = new Signal<GachaContainerSettings>();

        private readonly List<GachaContainerSettings> _containers = new List<GachaContainerSettings>();
        private readonly List<Button> _rows = new List<Button>();

        protected override void OnRegister()
        {
            base.OnRegister();
            _backButton.onClick.MapListener(OnBackButtonClick.Dispatch).DisposeWith(this);
            _readMoreButton.onClick.MapListener(OnReadMoreButtonClick.Dispatch).DisposeWith(this);
            _setButton.onClick.MapListener(OnSetButtonClick.Dispatch).DisposeWith(this);
            _rowTemplate.TrySetActive(false);
            // No set is picked until a row is.
            _setButton.interactable = false;
        }

        /// <summary>
        /// Rebuilds the rows in the order given.
        /// </summary>
        public void SetData(List<GachaContainerSettings> containers)
        {
            foreach (var row in _rows)
            {
                Destroy(row.gameObject);
            }
            _rows.Clear();
            _containers.Clear();

            foreach (var container in containers)
            {
                var row = Instantiate(_rowTemplate, _list, false);
                row.TrySetActive(true);
                row.GetComponentInChildren<Text>(true).TrySetText(Localization.GetText(container.Name));
                var picked = container;
                row.onClick.MapListener(() => OnSetSelected.Dispatch(picked)).DisposeWith(this);
                _rows.Add(row);
                _containers.Add(container);
            }
        }

        /// <summary>
        /// The read-more button shows only when the happening has a link.
        /// </summary>
        public void SetLink(ExternalLinks link)
        {
            _readMoreButton.TrySetActive(link != null && !string.IsNullOrEmpty(link.link));
        }

        /// <summary>
        /// Picks the row of the container with the id, as a click on it would; an unknown id
        /// picks nothing.
        /// </summary>
        public void SelectContainer(string containerId)
        {
            var container = _containers.Find(x => x.Id == containerId);
            if (container != null)
            {
                OnSetSelected.Dispatch(container);
            }
        }

        /// <summary>
        /// Shows the picked set and marks its row as the one not clickable.
        /// </summary>
        public void SetupSetView(GachaContainerSettings settings)
        {
            _setName.TrySetText(Localization.GetText(settings.Name));
            _setDescription.TrySetText(Localization.GetText(settings.Description));
            _setButton.interactable = true;
            for (var i = 0; i < _rows.Count; i++)
            {
                _rows[i].interactable = _containers[i] != settings;
            }
        }
    }
}

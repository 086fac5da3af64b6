/*
 * Mediator for a league selection popup. OnRegister hooks the view's selection change and OK
 * button, then requests the clan leagues. When the leagues arrive, each becomes a list element
 * bound to the view's LeagueSelection, and the list centers on the currently selected league. OK
 * resolves the view's SelectLeagueResult with the current selection. OnRemove unhooks the
 * selection handler and cancels the pending request.
 */
using MVCS.Services.Player;
using System.Collections.Generic;
using UI_2._0.Components.Infinite_scroll_rect;
using UI_2._0.Utils;
using UnityEngine;
using BattleMechs.Client.Api.V1.Leagues;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Zenject;

namespace UI_2._0.Specials.Clan
{
    public class SelectLeaguePopupMediator : IMediator
    {
        [Inject] SelectLeaguePopup _view;
        [Inject] private ILeagueService _leagueService;
        private readonly List<LeagueSelectionListElement> _dataContainer = new List<LeagueSelectionListElement>();

        private RSG.Promise<List<DivisionInfo>> _divisionsPromise;
        private List<DivisionInfo> _leagueList;

        public void OnRegister()
        {
            _view.LeagueSelection.Changed += OnLeagueSelected;
            _view.OkButtonClick.MapListener(OnOkButtonClick).DisposeWith(_view);
            _divisionsPromise = _leagueService.GetLeagues(LeagueManager.LeagueType.Clan);
            _divisionsPromise.Done(OnLeagueListRecieved);
        }

        public void OnRemove()
        {
            _view.LeagueSelection.Changed -= OnLeagueSelected;
            _divisionsPromise.May(x => x.Cancel());
        }

        private void OnOkButtonClick()
        {
            _view.SelectLeagueResult.Resolve(_view.LeagueSelection.Value);
        }

        private void OnLeagueListRecieved(List<DivisionInfo> leagues)
        {
            // This stays 0 when no league matches the current selection.
            int indexCenter = 0;
            _leagueList = leagues;
            // Elements are added in reverse order, so the center index is counted from the end.
            // For example, with 5 leagues and the match at i = 1, the element sits at position 3.
            for (int i = _leagueList.Count - 1; i >= 0; i--)
            {
                DivisionInfo division = _leagueList[i];
                _dataContainer.Add(new LeagueSelectionListElement(division, _view.LeagueSelection));
                if (division.League == _view.LeagueSelection.Value)
                    indexCenter = _leagueList.Count - 1 - i;
            }
            _view.ListContainerDataGroup.SetData(_dataContainer);
            _view.ListContainerDataGroup.CenterOn(indexCenter);
        }

        private void OnLeagueSelected()
        {
            // The same element list is pushed to the view again on every selection change.
            _view.ListContainerDataGroup.SetData(_dataContainer);
        }
    }
}

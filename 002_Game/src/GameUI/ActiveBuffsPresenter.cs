/*
 * Presenter for the active-buffs popup. Init wires the cancel and shown events, registers the view
 * with the battle navigator and hides it, and each show refills the list from the local player's
 * buffs.
 */
using System;
using BattleMechs.Client.Message.Buff;
using Game.Core;

namespace GameUI
{
    public class ActiveBuffsPresenter : IBattlePresenter
    {
        private readonly IActiveBuffsView _view;

        public ActiveBuffsPresenter(IActiveBuffsView view)
        {
            _view = view;
        }

        public void Init()
        {
            _view.OnCancelClickEvent += CancelClicked;
            _view.OnShowed += Showed;
            MatchContext.BattleViewsNavigator.Register(_view);

            _view.Hide();
        }

        public void Terminate()
        {

        }

        private void CancelClicked(object sender, EventArgs e)
        {
            _view.Hide();
        }

        private void Showed(object sender, EventArgs e)
        {
            // With no network player the list is left as it was, and only the foreground call
            // runs.
            if (PhotonNetwork.player != null)
            {
                Game.Match.Services.Models.PlayerGameInfoModel pgi = MatchContext.PlayerGameInfoService.GetModel(PhotonNetwork.player.ID);
                // A missing model passes null, which FillList treats as a request to keep the
                // current rows.
                _view.FillList(pgi != null ? pgi.BuffsCollectionModel.Buffs : null);
            }
            _view.DidEnterForeground();
        }
    }
}

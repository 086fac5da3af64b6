/*
 * Drives the buff conflict popup by showing the active buff beside the new one from the conflict
 * message. On buy, it replaces the active buff with the new one.
 */
using System;
using BattleMechs.Client.Message.Buff;
using Game.Core;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Zenject;

namespace MVCS.View.Buffs
{
    public class BuffConflictPopupMediator : IMediator
    {
        [Inject(Id = "ConflictedBuffIds")] private BuffActivateConflictMessage _conflictMessage;
        [Inject] private BuffConflictPopupView _view;
        [Inject] private IBuffShopService _service;

        private BuffInfo _active;
        private BuffInfo _conflict;

        /// <summary>
        /// DisposeWith ties the listeners to the view, so OnRemove has nothing to undo. Both buffs
        /// are found by id in the service before the view gets them.
        /// </summary>
        public void OnRegister()
        {
            _view.OnCloseClick.MapListener(CloseClickHandler).DisposeWith(_view);
            _view.OnBuyClick.MapListener(BuyClickHandler).DisposeWith(_view);
            _active = _service.Find(x => x.Id.Equals(_conflictMessage.CurrentBuffId.id));
            _conflict = _service.Find(x => x.Id.Equals(_conflictMessage.NewBuffId.id));
            _view.SetData(_active, _conflict);
        }

        public void OnRemove()
        {
        }

        private void CloseClickHandler()
        {
            _view.Close();
        }

        /// <summary>
        /// Closes the popup first, then has the service swap the active buff for the new one.
        /// </summary>
        private void BuyClickHandler()
        {
            _view.Close();
            _service.Replace(_active.Id,_conflict.Id);
        }
    }
}

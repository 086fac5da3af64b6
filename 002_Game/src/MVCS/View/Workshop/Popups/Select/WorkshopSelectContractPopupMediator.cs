/*
 * Connects the contract picker popup to WorkshopService for the shard id injected under
 * SelectForShard. On register it fills the view from that shard's model entry. Picking a contract
 * stores it as the shard's new contract and closes the popup.
 */
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using MVCS.Services;
using UnityEngine.UI;
using Zenject;

namespace MVCS.View.Workshop.Popups.Select
{
    public class WorkshopSelectContractPopupMediator : IMediator
    {
        [Inject] private WorkshopSelectContractPopup _view;
        [Inject] private WorkshopService _workshopService;
        [Inject(Id = WorkshopDataId.SelectForShard)] private string _shardId;


        public void OnRegister()
        {
            // Both subscriptions are tied to the view's lifetime, so they end when the view is
            // disposed.
            _view.OnClose.MapListener(() => _view.Close()).DisposeWith(_view);
            _view.OnSelected.MapListener(SelectNewDefaultContractHandler).DisposeWith(_view);
            var data = _workshopService.Model.Components[_shardId];
            _view.SetData(data);
        }


        private void SelectNewDefaultContractHandler(string contractId)
        {
            _workshopService.Model.SelectNewContract(_shardId, contractId);
            _view.Close();
        }


        public void OnRemove()
        {
        }
    }
}

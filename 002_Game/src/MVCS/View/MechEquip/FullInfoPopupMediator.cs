using Game.Core;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Zenject;

namespace MVCS.View.MechEquip
{
    /// <summary>
    /// Shows the item that ShowMechInfoCommand bound under GameConstants.SelectedFullInfo, and
    /// closes the popup on its close button.
    /// </summary>
    public class FullInfoPopupMediator : IMediator
    {
        [Inject(Id = GameConstants.SelectedFullInfo)]
        private IUpgradableItem _item;
        [Inject] private FullInfoPopupView _view;

        public void OnRegister()
        {
            _view.OnCloseClick.MapListener(_view.Close).DisposeWith(_view);
            _view.SetData(_item);
        }

        public void OnRemove()
        {
        }
    }
}

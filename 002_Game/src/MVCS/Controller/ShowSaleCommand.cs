/*
 * Rebinds the injected sellable items under the id ItemsOnSale, which SalePopupMediator injects,
 * before creating the sale popup, so the popup reads the list just bound.
 */
using System.Collections.Generic;
using MVCS.View.MechEquip;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Installer;
using Zenject;

namespace MVCS.Controller
{
    public class ShowSaleCommand : ICommand
    {
        [Inject(Id = MVCSInstallerKeys.ContextContainer)]
        private DiContainer _container;

        [Inject] private List<ISellableItem> _items;

        public void Execute()
        {
			_container.RebindId<List<ISellableItem>>("ItemsOnSale").FromInstance(_items);
			SalePopupView.Create();
        }
    }
}

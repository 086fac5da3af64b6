/*
 * Rebinds the chosen quantity under the id ItemsForSaleQuantity, which
 * SaleConfirmationPopupMediator reads, then opens the confirmation popup; the binding must come
 * before creation.
 */
using MVCS.View.MechEquip;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Installer;
using Zenject;

namespace MVCS.Controller
{
	public class ShowSaleConfirmationCommand : ICommand
	{
		[Inject(Id = MVCSInstallerKeys.ContextContainer)]
		private DiContainer _container;

		[Inject] private int _quantity;

		public void Execute()
		{
			_container.RebindId<int>("ItemsForSaleQuantity").FromInstance(_quantity);
			SaleConfirmationPopupView.Create();
		}
	}
}

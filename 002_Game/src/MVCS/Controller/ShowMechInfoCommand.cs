/*
 * Publishes the injected item in the context container under the id SelectedFullInfo, replacing
 * any earlier binding, then opens the full-info popup.
 */
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Installer;
using MVCS.View.MechEquip;
using Zenject;

namespace MVCS.Controller
{
	public class ShowMechInfoCommand : ICommand
	{
		[Inject(Id =MVCSInstallerKeys.ContextContainer)]
		private DiContainer _container;

		[Inject] private IUpgradableItem _info;
		
		public void Execute()
		{
			_container.RebindId<IUpgradableItem>("SelectedFullInfo").FromInstance(_info);
			FullInfoPopupView.Create();
		}
	}
}

/*
 * Example scene setup. It binds the view to its mediator, signals to commands, and model parts by
 * id, and then dispatches the startup signal.
 */
using Solvovel.App.MVCS.Installer;
using UnityEngine;
using Zenject;

namespace Solvovel.MVCS.Example
{
	public class MvcsExampleMainSceneInstaller : MvcsInstaller
	{
		[SerializeField] private GameObject _dialogPrefab;
		[SerializeField] private Transform _uiRoot;

		protected override void Install()
		{
			BindView();
			BindController();
			BindModel();
			// Startup runs last so that every binding its command injects already exists.
			StartUp();
		}

		private void BindModel()
		{
			Container.Bind<MvcsExampleWhatHappendModel>().AsSingle();
			Container.Bind<Transform>().WithId(MvcsExampleUIParts.UiRoot).FromInstance(_uiRoot);
			Container.Bind<GameObject>().WithId(MvcsExampleUIParts.Dialog).FromInstance(_dialogPrefab);
		}

		private void BindController()
		{
			Container.Bind<MvcsExampleSmthingHappendSignal>().AsSingle();
			_commandBinder.Bind<MvcsExampleAskWhatsUpSignal, MvcsExampleAskWhatsUpCommand>();
			_commandBinder.Bind<MvcsExampleStartUpSignal, MvcsExampleStartUpCommand>();
		}

		private void BindView()
		{
			_mediatorBinder.Bind<MvcsExampleView, MvcsExampleMediator>();
		}

		private void StartUp()
		{
			// The binder's Bind call registered this signal as a single instance, so this resolves
			// the same object that carries the command subscription.
			var startupSignal = Container.Resolve<MvcsExampleStartUpSignal>();
			startupSignal.Dispatch();
		}
	}
}

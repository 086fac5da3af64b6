/*
 * Scene installer that registers its container under ContextContainer, gives the mediation and
 * command binders each their own sub-container, and then calls Install. Subclasses bind their
 * views, commands and models in Install, where both binders are already resolved.
 */
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Mediation;
using Zenject;

namespace Solvovel.App.MVCS.Installer
{
	public class MvcsInstaller : MonoInstaller
	{
		protected IMediationBinder _mediatorBinder;
		protected ICommandBinder _commandBinder;

		public override void InstallBindings()
		{
			// Binders living in sub-containers inject this id to reach the outer scene container.
			Container.Bind<DiContainer>().WithId(MVCSInstallerKeys.ContextContainer).FromInstance(Container).AsSingle();
			_mediatorBinder = this.InstallSystem<MediationBinder>();
			_commandBinder = this.InstallSystem<SignalCommandBinder>();

			Install();
		}

		protected virtual void Install()
		{
		}

		public TSystem InstallSystem<TSystem>()
		{
			Container.BindInterfacesAndSelfTo<TSystem>()
				.FromSubContainerResolve()
				.ByMethod(subContainer =>
				{
					subContainer.BindInterfacesAndSelfTo<TSystem>().AsSingle();
				})
				.AsSingle();
			// Resolving here creates the system at once, so Install can use it.
			return Container.Resolve<TSystem>();
		}
	}
}

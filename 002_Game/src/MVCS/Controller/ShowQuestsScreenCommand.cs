using GameUI;
using MVCS.Services;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Installer;
using Zenject;

namespace MVCS.Controller
{
	/// <summary>
	/// Shows the quests screen on the asked tab: the tab is bound for the screen's mediator
	/// (QuestsScreen.TabIntent) before the screen is shown.
	/// </summary>
	public class ShowQuestsScreenCommand : ICommand
	{
		[Inject(Id = MVCSInstallerKeys.ContextContainer)]
		private DiContainer _container;

		[Inject]
		private IScreenManager _screenManager;

		[Inject]
		private string _tab;

		public void Execute()
		{
			_container.RebindId<string>(MVCS.View.Quests.QuestsScreen.TabIntent).FromInstance(_tab);
			_screenManager.ShowScreen(ScreensManager.Screens.Quests);
		}
	}
}

using GameUI;
using MVCS.Services;
using MVCS.Services.Happenings;
using MVCS.Services.Happenings.Containers;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Installer;
using BattleMechs.Client.Message.Gacha;
using UnityEngine;
using Zenject;

namespace MVCS.Controller
{
	/// <summary>
	/// Shows the gacha screen of a lottery's container: the happening and its container are bound
	/// for the screen's mediator (LuckyHappeningKeys) before the screen is shown. Only the
	/// fixed-list gacha has a screen; the other containers' view (LotteryGachaView) waits.
	/// </summary>
	public class ShowLotteryGachaCommand : ICommand
	{
		[Inject(Id = MVCSInstallerKeys.ContextContainer)]
		private DiContainer _container;

		[Inject]
		private IScreenManager _screenManager;

		[Inject]
		private IHappeningService _happenings;

		[Inject]
		private LotteryContainerQualifiedId _id;

		public void Execute()
		{
			var happening = _happenings.GetHappeningByPreset<LuckyHappening>(HappeningPreset.Type.Lottery);
			var container = happening != null && happening.Settings.Id == _id.HappeningId
				? happening.GachaContainers.Find(x => x.Id == _id.ContainerId)
				: null;
			if (container == null || container.GachaViewType != GachaViewType.FIXED_LIST_GACHA)
			{
				Debug.LogError("ShowLotteryGachaCommand: no gacha screen for " + _id.HappeningId + "/" + _id.ContainerId);
				return;
			}
			_container.Rebind<LuckyHappening>().FromInstance(happening);
			_container.RebindId<GachaContainerSettings>(LuckyHappeningKeys.LuckyContainer).FromInstance(container);
			_container.RebindId<string>(LuckyHappeningKeys.SelectedGachaContainer).FromInstance(container.Id);
			_screenManager.ShowScreen(ScreensManager.Screens.Lottery);
		}
	}
}

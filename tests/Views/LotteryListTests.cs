/*
 * Builds the lottery list screen with a row template, a set button and labels, and lets its
 * mediator fill it from a LuckyHappening with two gacha sets. The remembered set id "old" is bound
 * in the container. The gacha signal records every set it is asked to show. Each test instance
 * builds its own screen. Dispose destroys the screen and runs a frame so the destruction completes
 * and the mediator goes with it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using GameUI;
using MVCS.Controller;
using MVCS.Services;
using MVCS.Services.Happenings;
using MVCS.Services.Happenings.Containers;
using MVCS.View.Gacha.List;
using Solvovel.App.MVCS.Mediation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests.Views
{
	/// <summary>
	/// The lottery list served by its mediator: new sets first, then by order; the remembered set
	/// is picked again, and opening the picked set asks for its gacha screen.
	/// </summary>
	public class LotteryListTests : IDisposable
	{
		/// <summary>
		/// Every screen request is ignored, and CurrentScreen is always null.
		/// </summary>
		private sealed class Screens : IScreenManager
		{
			public UIScreen CurrentScreen { get { return null; } }
			public void ShowScreen(ScreensManager.Screens screen, Dictionary<string, string> parameters = null) { }
			public void ShowPreviousScreen(bool force = false) { }
			public void ChangeLoadingSplashVisibility(bool visible) { }
		}

		private readonly GameObject _screen;
		private readonly RectTransform _list;
		private readonly Button _setButton;
		private readonly Text _setName;
		/// <summary>
		/// Every ShowLotteryGachaSignal dispatch adds its id here.
		/// </summary>
		private readonly List<LotteryContainerQualifiedId> _shown = new List<LotteryContainerQualifiedId>();

		public LotteryListTests()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			// The happening is "spring", with both of its range times set to 0.
			var settings = new HappeningSettings(new GarageBadgeMessage
			{
				Id = "spring", DateRangeWithId = new DateRangeWithId { fromTime = 0, toTime = 0 }
			});
			// "old" has order 1, and "fresh" has order 5 and is marked new. The test expects
			// "fresh" at the top even though its order is higher.
			var happening = new LuckyHappening(settings, new List<GachaContainerSettings>
			{
				new GachaContainerSettings { Id = "old", Name = "set_old", Order = 1 },
				new GachaContainerSettings { Id = "fresh", Name = "set_fresh", Order = 5, IsNew = true }
			});
			var showGacha = new ShowLotteryGachaSignal();
			// The listener puts the dispatched id straight into _shown, so the test sees it
			// without waiting for a frame.
			showGacha.AddListener(_shown.Add);

			var container = new DiContainer();
			container.Bind<LuckyHappening>().FromInstance(happening);
			container.Bind<ShowLotteryGachaSignal>().FromInstance(showGacha);
			container.Bind<UpdateLastViewedLotterySignal>().FromInstance(new UpdateLastViewedLotterySignal());
			container.Bind<IScreenManager>().FromInstance(new Screens());
			// This is the set the screen should pick when it opens.
			container.Bind<string>().WithId(LuckyHappeningKeys.SelectedGachaContainer).FromInstance("old");
			var binder = container.Instantiate<MediationBinder>();
			binder.Bind<LotteryListView, LotteryListMediator>();
			container.Bind<IMediationBinder>().FromInstance(binder);

			_screen = new GameObject("LotteryList");
			_screen.SetActive(false);
			var view = _screen.AddComponent<LotteryListView>();
			_list = Child("_list").AddComponent<RectTransform>();
			// The row template is a button with a "label" text child, and the rows in _list are
			// read back through that text.
			var row = Child("_rowTemplate");
			row.AddComponent<Button>();
			Child("label", row.transform).AddComponent<Text>();
			_setButton = Child("_setButton").AddComponent<Button>();
			_setName = Child("_setName").AddComponent<Text>();
			Set(view, "_list", _list);
			Set(view, "_rowTemplate", row.GetComponent<Button>());
			Set(view, "_setButton", _setButton);
			Set(view, "_setName", _setName);
			Set(view, "_backButton", Child("_backButton").AddComponent<Button>());
			Set(view, "_readMoreButton", Child("_readMoreButton").AddComponent<Button>());
			Set(view, "_setDescription", Child("_setDescription").AddComponent<Text>());
			container.Inject(view);
			_screen.SetActive(true);
			EngineLoop.RunFrame();
		}

		/// <summary>
		/// Removing the screen removes its mediator, which stops listening for festival mail.
		/// </summary>
		public void Dispose()
		{
			UnityEngine.Object.Destroy(_screen);
			// Unity finishes a Destroy at the end of a frame, so this frame makes the removal take
			// effect.
			EngineLoop.RunFrame();
		}

		private GameObject Child(string name, Transform parent = null)
		{
			var child = new GameObject(name);
			// With no parent given, the child goes under the screen.
			child.transform.SetParent(parent ?? _screen.transform, false);
			return child;
		}

		private static void Set(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void TheRememberedSetIsPickedAndOpeningItAsksForItsGacha()
		{
			var labels = new List<string>();
			foreach (Transform row in _list)
				labels.Add(row.GetComponentInChildren<Text>(true).text);
			Assert.Equal(new[] { "set_fresh", "set_old" }, labels);
			// The remembered set is selected, so the open button is enabled and the name label
			// shows that set.
			Assert.True(_setButton.interactable);
			Assert.Equal("set_old", _setName.text);

			// The click is invoked without a frame, so the id must be in _shown right after it.
			_setButton.onClick.Invoke();

			var shown = Assert.Single(_shown);
			Assert.Equal("spring", shown.HappeningId);
			Assert.Equal("old", shown.ContainerId);
		}
	}
}

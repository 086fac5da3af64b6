/*
 * Builds the buff shop screen with its mode and filter widgets, list and labels, fills private
 * fields by reflection, and lets its mediator serve it from a container. The shop service reads a
 * resource with two buffs of different types and one stored "speed" buff that hasn't been seen.
 * Resources.AssetLoader is pointed at a hand-made list element so the list can create rows.
 * Dispose puts back the static state changed here: the asset loader and
 * MenuContext.ZenjectContainer. The test switches to the Defence tab and checks the rows listed
 * and that tab's unseen counter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;
using Game.Core;
using GameUI;
using MVCS;
using MVCS.Model;
using MVCS.Services;
using MVCS.View.Buffs;
using MVCS.View.Gacha.Buffs.Widgets;
using RSG;
using Solvovel.App.MVCS.Installer;
using Solvovel.App.MVCS.Mediation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests.Views
{
	/// <summary>
	/// The buff shop screen served by its mediator: a mode tab lists that type's buffs, and the
	/// tabs count the buffs the player hasn't seen yet.
	/// </summary>
	public class BuffShopTests : IDisposable
	{
		/// <summary>
		/// Every call resolves at once with the same Player object.
		/// </summary>
		private sealed class BuffResource : IBuffShopResource
		{
			/// <summary>
			/// One stored "speed" buff with one unseen, and no active buffs.
			/// </summary>
			public readonly PlayerBuffInfoMessage Player = new PlayerBuffInfoMessage
			{
				StoredBuffs = new Collection<StoredBuff> { new StoredBuff { id = "speed", Amount = 1, NewBuffs = 1 } },
				ActiveBuffs = new Collection<ActiveBuff>()
			};

			public IPromise<BuffsInfoMessage> All()
			{
				// "armor" is a Battle buff shown in the shop, and "speed" is a Defence buff with
				// ShowInShop false.
				return Promise<BuffsInfoMessage>.Resolved(new BuffsInfoMessage
				{
					BuffInfos = new Collection<BuffInfo>
					{
						new BuffInfo { Id = "armor", Type = "Battle", Duration = 60000, ShowInShop = true },
						new BuffInfo { Id = "speed", Type = "Defence", Duration = 60000, ShowInShop = false }
					},
					PlayerBuffs = Player
				});
			}

			public IPromise<PlayerBuffInfoMessage> Status() { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
			public IPromise<PlayerBuffInfoMessage> Replace(string active, string conflict) { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
			public IPromise<PlayerBuffInfoMessage> Activate(string buffId) { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
			public IPromise<PlayerBuffInfoMessage> DisableAll() { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
			public IPromise<PlayerBuffInfoMessage> MarkAsRead(IList<string> storedIds, IList<string> activeIds) { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
		}

		/// <summary>
		/// Counts back requests in Backs and ignores everything else. CurrentScreen is always null.
		/// </summary>
		private sealed class Screens : IScreenManager
		{
			public int Backs;
			public UIScreen CurrentScreen { get { return null; } }
			public void ShowScreen(ScreensManager.Screens screen, Dictionary<string, string> parameters = null) { }
			public void ShowPreviousScreen(bool force = false) { Backs++; }
			public void ChangeLoadingSplashVisibility(bool visible) { }
		}

		/// <summary>
		/// Captured at construction so Dispose can restore the loader the process had before.
		/// </summary>
		private readonly Func<string, Type, UnityEngine.Object> _hostLoader = Resources.AssetLoader;
		private readonly GameObject _screen;
		private readonly RectTransform _list;
		private readonly Button _defenceTab;
		private readonly Text _defenceCounter;
		private readonly Button _shortFilter;

		public BuffShopTests()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			var shop = new BuffShopService(new BuffResource());
			shop.Initialize();

			var element = new GameObject("BuffListElement");
			element.AddComponent<BuffListElement>();
			// Only the list element path returns an object, and every other path loads null.
			Resources.AssetLoader = (path, type) => path == "UI/ListElements/BuffListElement" ? element : null;

			var container = new DiContainer();
			// The container binds itself under the context key, so code asking for that key gets
			// this same container.
			container.Bind<DiContainer>().WithId(MVCSInstallerKeys.ContextContainer).FromInstance(container);
			container.Bind<IBuffShopService>().FromInstance(shop);
			container.Bind<IScreenManager>().FromInstance(new Screens());
			// The screen opens on the Battle mode with the All filter.
			container.Bind<BuffShopMode>().WithId("BuffShopModeId").FromInstance(BuffShopMode.Battle);
			container.Bind<BuffShopFilter>().WithId("BuffShopFilterId").FromInstance(BuffShopFilter.All);
			var binder = container.Instantiate<MediationBinder>();
			binder.Bind<BuffShopView, BuffShopMediator>();
			container.Bind<IMediationBinder>().FromInstance(binder);
			MenuContext.ZenjectContainer = container;

			_screen = new GameObject("BuffShop");
			// The screen stays inactive until its fields are set and the view is injected, so its
			// start-up code sees a complete object.
			_screen.SetActive(false);
			var view = _screen.AddComponent<BuffShopView>();
			_list = Child("_list").AddComponent<RectTransform>();
			var modes = Child("_modes").AddComponent<BuffShopModesWidget>();
			var filters = Child("_filters").AddComponent<BuffShopFiltersWidget>();
			var modeTabs = new List<BuffShopModesWidget.ModeTab>();
			// There is one tab per enum value, each with a button, a selected marker and a counter
			// named after the value, such as "DefenceTab", "DefenceSelected" and "DefenceCounter".
			foreach (BuffShopMode mode in Enum.GetValues(typeof(BuffShopMode)))
			{
				var tab = new BuffShopModesWidget.ModeTab { Mode = mode, Button = Child(mode + "Tab").AddComponent<Button>(), Selected = Child(mode + "Selected"), Counter = Child(mode + "Counter").AddComponent<Text>() };
				modeTabs.Add(tab);
				// The Defence tab's button and counter are kept for the test to click and read.
				if (mode == BuffShopMode.Defence)
				{
					_defenceTab = tab.Button;
					_defenceCounter = tab.Counter;
				}
			}
			var filterTabs = new List<BuffShopFiltersWidget.FilterTab>();
			foreach (BuffShopFilter filter in Enum.GetValues(typeof(BuffShopFilter)))
			{
				var tab = new BuffShopFiltersWidget.FilterTab { Filter = filter, Button = Child(filter + "Filter").AddComponent<Button>(), Selected = Child(filter + "FilterSelected"), Counter = Child(filter + "FilterCounter").AddComponent<Text>() };
				filterTabs.Add(tab);
				if (filter == BuffShopFilter.Short)
					_shortFilter = tab.Button;
			}
			Set(modes, "_tabs", modeTabs);
			Set(filters, "_tabs", filterTabs);
			Set(view, "_modes", modes);
			Set(view, "_filters", filters);
			Set(view, "_list", _list);
			Set(view, "_backButton", Child("_backButton").AddComponent<Button>());
			Set(view, "_detailsButton", Child("_detailsButton").AddComponent<Button>());
			Set(view, "_title", Child("_title").AddComponent<Text>());
			Set(view, "_emptyListLbl", Child("_emptyListLbl").AddComponent<Text>());
			// An empty array, so no labels for the active-buff count are set.
			Set(view, "_activeBuffsCount", new Text[0]);
			container.Inject(view);
			_screen.SetActive(true);
			// The first frame lets the mediator attach before Show is called.
			EngineLoop.RunFrame();
			view.Show(null);
		}

		public void Dispose()
		{
			Resources.AssetLoader = _hostLoader;
			MenuContext.ZenjectContainer = null;
		}

		private GameObject Child(string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(_screen.transform, false);
			return child;
		}

		private static void Set(object target, string name, object value)
		{
			// GetField on the runtime type finds private fields that type declares itself, not
			// private fields of a base class. A missing name throws a NullReferenceException here.
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// Collects the Id of each row under _list, in child order.
		/// </summary>
		private List<string> Listed()
		{
			var ids = new List<string>();
			foreach (Transform row in _list)
				ids.Add(row.GetComponent<BuffListElement>().Id);
			return ids;
		}

		[Fact]
		public void AModeTabListsItsTypesBuffsAndCountsTheUnseenOnes()
		{
			// Clicking the tab and running a frame lets the mediator rebuild the list for Defence.
			_defenceTab.onClick.Invoke();
			EngineLoop.RunFrame();

			// Only "speed" is a Defence buff, so it is the single row.
			Assert.Equal(new[] { "speed" }, Listed());
			Assert.True(_shortFilter.gameObject.activeSelf);
			// The counters are refreshed by hand here. The Defence counter should show the stored
			// speed buff's one unseen item and be visible.
			_screen.GetComponent<BuffShopView>().UpdateModeCounters();
			Assert.Equal("1", _defenceCounter.text);
			Assert.True(_defenceCounter.gameObject.activeSelf);
		}
	}
}

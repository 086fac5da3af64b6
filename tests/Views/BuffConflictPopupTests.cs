/*
 * Builds the buff conflict popup by hand, fills its private fields by reflection, and injects it
 * from a container that binds the popup's view to its mediator. The tests then check what the
 * mediator shows and what it does. The shop service reads a resource that answers from fixed data
 * and records every Replace request, so a test can see which pair of buffs a purchase asked to
 * swap. xUnit makes a fresh instance for each test, so the constructor runs once per test, and
 * Dispose clears the static container the constructor set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;
using Game.Core;
using MVCS;
using MVCS.View.Buffs;
using RSG;
using Solvovel.App.MVCS.Mediation;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;
using Xunit;
using Zenject;

namespace Tests.Views
{
	/// <summary>
	/// The buff conflict popup, a linked window served by its mediator: it compares the running buff
	/// with the new one, and buying replaces the running buff and closes the popup.
	/// </summary>
	public class BuffConflictPopupTests : IDisposable
	{
		/// <summary>
		/// Every call resolves at once with the same Player object, so a change made to Player
		/// shows in every later answer.
		/// </summary>
		private sealed class BuffResource : IBuffShopResource
		{
			public readonly List<string> Replaced = new List<string>();
			public PlayerBuffInfoMessage Player = new PlayerBuffInfoMessage();

			public IPromise<BuffsInfoMessage> All()
			{
				var now = ServerTimeUtils.currentServerTime;
				// There are two armor buffs: the running one at 10% for 90000 with a price of 0,
				// and the new one at 20% for 60000 costing 300 in HARD.
				return Promise<BuffsInfoMessage>.Resolved(new BuffsInfoMessage
				{
					BuffInfos = new Collection<BuffInfo>
					{
						Buff("armor", 10, 90000, 0),
						Buff("armor-2", 20, 60000, 300)
					},
					PlayerBuffs = Player
				});
			}

			public IPromise<PlayerBuffInfoMessage> Replace(string active, string conflict)
			{
				// Recorded as "active>conflict", such as "armor>armor-2", which the buy test
				// compares against.
				Replaced.Add(active + ">" + conflict);
				return Promise<PlayerBuffInfoMessage>.Resolved(Player);
			}

			public IPromise<PlayerBuffInfoMessage> Status() { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
			public IPromise<PlayerBuffInfoMessage> Activate(string buffId) { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
			public IPromise<PlayerBuffInfoMessage> DisableAll() { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
			public IPromise<PlayerBuffInfoMessage> MarkAsRead(IList<string> storedIds, IList<string> activeIds) { return Promise<PlayerBuffInfoMessage>.Resolved(Player); }
		}

		private readonly BuffResource _resource = new BuffResource();
		private readonly GameObject _popup;
		private readonly BuffConflictPopupView _view;

		private static BuffInfo Buff(string id, int percentage, long duration, long price)
		{
			return new BuffInfo
			{
				Id = id, Type = "Battle", Kind = "Armor", Percentage = percentage, Duration = duration,
				Prices = new Collection<IdWithLong> { new IdWithLong { id = "HARD", value = price } }
			};
		}

		public BuffConflictPopupTests()
		{
			EngineLoop.Reset();
			// Armor runs until 120000 past the current server time. Player is shared with the
			// resource's answers, so they include this.
			_resource.Player.ActiveBuffs = new Collection<ActiveBuff>
			{
				new ActiveBuff { id = "armor", ActiveTill = ServerTimeUtils.currentServerTime + 120000 }
			};
			Tests.Core.GameApp.Running();
			var shop = new BuffShopService(_resource);
			shop.Initialize();

			var container = new DiContainer();
			container.Bind<IBuffShopService>().FromInstance(shop);
			// The popup gets its two buff ids from this message, which is bound under the id
			// "ConflictedBuffIds".
			container.Bind<BuffActivateConflictMessage>().WithId("ConflictedBuffIds").FromInstance(new BuffActivateConflictMessage
			{
				CurrentBuffId = new BeanWithId { id = "armor" },
				NewBuffId = new BeanWithId { id = "armor-2" }
			});
			var binder = container.Instantiate<MediationBinder>();
			// A BuffConflictPopupView gets a BuffConflictPopupMediator. The binder is then bound
			// too, so the view can reach it through injection.
			binder.Bind<BuffConflictPopupView, BuffConflictPopupMediator>();
			container.Bind<IMediationBinder>().FromInstance(binder);
			// This is static, so Dispose must reset it or the next test would start with this
			// container.
			MenuContext.ZenjectContainer = container;

			_popup = new GameObject("BuffConflictPopup");
			// The object stays inactive while components and fields are set, so Unity runs none of
			// the view's Awake or OnEnable until everything is in place.
			_popup.SetActive(false);
			_view = _popup.AddComponent<BuffConflictPopupView>();
			// Each control is a child named after its field, so Get can find it again by that
			// name.
			foreach (var name in new[] { "_closeButton", "_cancelButton", "_buyButton", "_getForFreeButton" })
				Set(name, Child(name).AddComponent<Button>());
			foreach (var name in new[] { "_time", "_newTime", "_personal", "_newPersonal", "_clan", "_newClan", "_price" })
				Set(name, Child(name).AddComponent<Text>());
			Set("_color", _popup.AddComponent<TintSwitcher>());
			Set("_goodChangeColor", Color.blue);
			Set("_badChangeColor", Color.red);
			container.Inject(_view);
			// Activating runs the view's start-up, and the frame lets the mediator attach and fill
			// the texts.
			_popup.SetActive(true);
			EngineLoop.RunFrame();
		}

		public void Dispose()
		{
			MenuContext.ZenjectContainer = null;
		}

		private GameObject Child(string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(_popup.transform, false);
			return child;
		}

		private void Set(string name, object value)
		{
			// GetField returns null for a name the view doesn't declare, so a renamed field fails
			// here with a NullReferenceException.
			typeof(BuffConflictPopupView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_view, value);
		}

		private T Get<T>(string name) where T : Component
		{
			return _popup.transform.Find(name).GetComponent<T>();
		}

		[Fact]
		public void MediatorComparesTheBuffsAndBuyingReplacesTheRunningOne()
		{
			// The new buff gives 20% against the running 10% and lasts 60000 against 90000. The
			// test expects the good color for the first and the bad color for the second.
			Assert.Equal("20%", Get<Text>("_newPersonal").text);
			Assert.Equal(Color.blue, Get<Text>("_newPersonal").color);
			Assert.Equal(Color.red, Get<Text>("_newTime").color);
			Assert.Equal("300", Get<Text>("_price").text);
			// With a price of 300, the buy button is shown and the free button is hidden.
			Assert.True(Get<Button>("_buyButton").gameObject.activeSelf);
			Assert.False(Get<Button>("_getForFreeButton").gameObject.activeSelf);

			Get<Button>("_buyButton").onClick.Invoke();
			// Two frames pass before the checks, which gives the reply and the popup's closing
			// time to complete.
			EngineLoop.RunFrame();
			EngineLoop.RunFrame();

			Assert.Equal(new[] { "armor>armor-2" }, _resource.Replaced);
			// Unity's == reports a destroyed component as null, so this holds once the popup is
			// gone.
			Assert.True(_view == null);
		}

		[Fact]
		public void ClosingRemovesTheMediatorSoTheViewsSignalsGoNowhere()
		{
			Get<Button>("_closeButton").onClick.Invoke();
			EngineLoop.RunFrame();
			EngineLoop.RunFrame();
			Assert.True(_view == null);

			// The C# object still exists after Unity destroys it, so its signal can still be
			// fired. With the mediator removed, nothing reaches Replace.
			_view.OnBuyClick.Dispatch();

			Assert.Empty(_resource.Replaced);
		}
	}
}

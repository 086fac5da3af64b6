using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BattleMechs.Client.Message;
using Game.Core;
using MVCS.Services.Player;
using MVCS.View.Buffs;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Mediation;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests.Installer
{
	/// <summary>
	/// The menu's installer as the Menu scene loads it: its container reaches MenuContext, a signal
	/// runs its command, the wallet service tells the loaded player's money, and every [Inject] of
	/// the game's files finds its binding.
	/// </summary>
	[Collection("Network")]
	public class GameInstallerTests : IDisposable
	{
		// The game started as example/ starts it, up to the Menu with the stand-in's player.
		private readonly Tests.Offers.MenuStart _start = new Tests.Offers.MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		private static DiContainer Container
		{
			get { return MenuContext.ZenjectContainer; }
		}

		[Fact]
		public void SalePopupSignalOfMenuContextRunsItsCommand()
		{
			var items = new List<ISellableItem>();

			// The command binds the items for the sale popup, then creates the popup, whose view
			// isn't shipped yet: only the binding is looked at.
			Record.Exception(() => MenuContext.ShowSalePopupSignal.Dispatch(items));

			Assert.Same(items, Container.ResolveId<List<ISellableItem>>("ItemsOnSale"));
		}

		[Fact]
		public void MenuContextHandsOnNothingOnceTheMenuSceneIsGone()
		{
			Assert.NotNull(MenuContext.BuffShopService);

			EngineLoop.Reset();

			Assert.Null(MenuContext.ZenjectContainer);
			Assert.Null(MenuContext.BuffShopService);
		}

		[Fact]
		public void WalletServiceReportsTheLoadedPlayersBalance()
		{
			var wallet = Container.Resolve<IWalletService>();

			Assert.Equal(_start.Host.Server.Player.softMoney, wallet.Get(Price.CurrencyType.SOFT));
			Assert.Equal(_start.Host.Server.Player.hardMoney, wallet.Get(Price.CurrencyType.HARD));
		}

		[Fact]
		public void MediatorBuiltWithoutItsOpenersBindingIsReported()
		{
			// The buff info popup's mediator needs the buff that the shop binds before opening it.
			var error = Assert.Throws<InvalidOperationException>(() => Container.Instantiate<BuffInfoPopupMediator>());

			Assert.Contains("ChoosenBuffId", error.Message);
			Assert.Contains(typeof(BuffInfoPopupMediator).Name, error.Message);
		}

		/// <summary>
		/// Values that whoever opens a view binds just before, and a command's signal values.
		/// </summary>
		private static bool GivenAtRunTime(Type owner, Type member, object id)
		{
			if (typeof(IMediator).IsAssignableFrom(owner))
			{
				return typeof(IView).IsAssignableFrom(member) || id != null
					|| member == typeof(MVCS.Services.Happenings.Containers.LuckyHappening);
			}
			// The shard selection screen's mediator binds its view and request for the strategy it builds.
			if (typeof(MVCS.View.Workshop.ShardSelectionStrategies.AbstractWorkshopShardSelectionScreenMediatorStrategy).IsAssignableFrom(owner))
			{
				return typeof(IView).IsAssignableFrom(member) || id != null;
			}
			return typeof(ICommand).IsAssignableFrom(owner) && id == null;
		}

		[Fact]
		public void EveryInjectOfTheGamesFilesResolves()
		{
			var missing = new List<string>();
			var resolveId = typeof(DiContainer).GetMethod("ResolveId");
			var types = typeof(GameInstallerTests).Assembly.GetReferencedAssemblies()
				.Select(Assembly.Load)
				.Single(x => x.GetName().Name == "Game")
				.GetTypes()
				.Where(x => !x.IsAbstract && x.Namespace != "Solvovel.MVCS.Example");
			foreach (var type in types)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					var members = t.GetFields(flags).Select(x => new { Member = (MemberInfo)x, Type = x.FieldType })
						.Concat(t.GetProperties(flags).Select(x => new { Member = (MemberInfo)x, Type = x.PropertyType }));
					foreach (var member in members)
					{
						var inject = member.Member.GetCustomAttribute<InjectAttribute>();
						if (inject == null || inject.Optional || GivenAtRunTime(type, member.Type, inject.Id))
							continue;
						try
						{
							resolveId.MakeGenericMethod(member.Type).Invoke(Container, new[] { inject.Id });
						}
						catch (TargetInvocationException e)
						{
							missing.Add(type.Name + "." + member.Member.Name + ": " + e.InnerException.Message);
						}
					}
				}
			}

			Assert.Empty(missing);
		}
	}
}

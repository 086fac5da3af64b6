using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Network;
using MVCS.Services.Player;
using MVCS.View.Buffs;
using Solvovel.App.MVCS.Commands;
using Solvovel.App.MVCS.Mediation;
using Tests.Core;
using Tests.Zenrivan;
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
	public class GameInstallerTests : IDisposable
	{
		public GameInstallerTests()
		{
			EngineLoop.Reset();
			GameApp.Running();
			MenuScene.Load();
		}

		public void Dispose()
		{
			// A join left in flight would refuse the next test's client.
			PhotonNetwork.Disconnect();
			EngineLoop.RunFrames(2);
			EngineLoop.Reset();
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
			EngineLoop.Reset();
			GameApp.Running();
			// Scene 0's network manager and task runner, which the menu's services ask.
			var networkManager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			networkManager.masterServers = new[] { "127.0.0.1:5055" };
			networkManager.Init();
			new GameObject("Client").AddComponent<Client>();
			using (var server = new LocalServer())
			{
				// Scene 0 loads the player before the menu.
				var player = new FullPlayer { id = "p1", softMoney = 1250, hardMoney = 40 };
				server.Files["player/fullinfo"] = Encoding.UTF8.GetBytes(AbstractResource.Serialize(player));
				RestApiClient.API_URL = server.Url("").TrimEnd('/');
				Player.Load(null, null);
				for (var i = 0; i < 400 && !(Player.isLoaded && Player.serverPlayerData.id == "p1"); i++)
				{
					EngineLoop.RunFrame();
					Thread.Sleep(5);
				}
			}

			MenuScene.Load();
			var wallet = Container.Resolve<IWalletService>();

			try
			{
				Assert.Equal(1250, wallet.Get(Price.CurrencyType.SOFT));
				Assert.Equal(40, wallet.Get(Price.CurrencyType.HARD));
			}
			finally
			{
				// The other tests start with no player loaded.
				typeof(Player).GetProperty("isLoaded").GetSetMethod(true).Invoke(null, new object[] { false });
			}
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

using System;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// A league season ended before the start, as example/ starts the game on the game server
	/// stand-in: the league manager offers its reward, and the player's OK claims it (the server's
	/// signed transaction registered, the money paid once).
	/// </summary>
	[Collection("Network")]
	public class SeasonRewardTests : IDisposable
	{
		private readonly long _seasonMillis = GameServer.Server.SeasonMillis;
		private readonly MenuStart _start;

		public SeasonRewardTests()
		{
			GameServer.Server.SeasonMillis = 0;
			_start = new MenuStart();
		}

		public void Dispose()
		{
			_start.Dispose();
			GameServer.Server.SeasonMillis = _seasonMillis;
		}

		[Fact]
		public void SeasonEndRewardIsClaimed()
		{
			long soft = _start.Host.Server.Player.softMoney;
			_start.Until(() => MenuStart.Press("UniversalPopup.Ok"));
			_start.Until(() => MenuContext.Wallet.Get(global::Price.CurrencyType.SOFT) > soft);

			Assert.Equal(soft + 500, MenuContext.Wallet.Get(global::Price.CurrencyType.SOFT));
			Assert.Equal(soft + 500, _start.Host.Server.Player.softMoney);
			Assert.False(MenuContext.LeagueManager.HasEndSeasonReward(LeagueManager.LeagueType.Personal));
		}
	}
}

using System;
using Game.Actor;
using Game.Match;
using Tests.Offers;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The developer's cheats panel, from the start as example/ runs it: its "Cheats" button opens
	/// the list, whose "Springfield BOT" loads the map and puts in the panel's bot match, where the
	/// player's mech fights the bots, without a search.
	/// </summary>
	[Collection("Network")]
	public class CheatsPanelTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void TheCheatsPanelStartsItsBotMatch()
		{
			Assert.Equal("gui Cheats: clicked", _start.Host.GuiClick("Cheats"));
			Assert.Equal("gui Springfield BOT: clicked", _start.Host.GuiClick("Springfield BOT"));

			_start.Until(() => PlayerActor.instance != null && PlayerActor.instance.actorState == ActorState.Active);
			Assert.Equal("Springfield", SceneManager.GetActiveScene().name);
			var match = Assert.IsType<KOHBotMatch>(Match.instance);
			Assert.Equal(MatchState.InProgress, match.matchState);
			Assert.NotEmpty(match.bots);
		}
	}
}

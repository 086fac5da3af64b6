/*
 * Starts the hangar menu through MenuStart and clicks the battle transition button with a test
 * step. With the server's single default mode queue, the button goes straight into matchmaking for
 * KingOfTheHill. With an extra skirmish queue, it raises the choose-mode popup signal instead and
 * queues nothing.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.GameMode;
using Game.Core;
using GameUI;
using Tests.Offers;
using Xunit;

namespace Tests.Nav
{
	/// <summary>
	/// The hangar's transition buttons (InternalTransitionButton over InternalButtonService), named
	/// after the server stand-in's button settings, from the start as example/ runs it.
	/// </summary>
	[Collection("Network")]
	public class HangarNavTests : IDisposable
	{
		/// <summary>
		/// A default start is made for each test; a test that needs other server settings disposes
		/// this one and makes its own, and Dispose always tears down whichever is current.
		/// </summary>
		private MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void WithASkirmishQueueTooTheBattleButtonAsksForTheChoiceInsteadOfSearching()
		{
			_start.Dispose();
			_start = new MenuStart(host => host.Server.ModeQueues.Add(new GameModeQueueParams { GameType = "GAME_TYPE_SKIRMISH", Modes = new List<string> { "FREE_FOR_ALL" } }));
			string asked = null;
			MenuContext.ShowChooseModePopupSignal.AddListener((squad, source) => asked = source);

			// RunStep returns a line ending in ": passed" when the click step succeeded.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.BattleTransition"));
			_start.Host.Wait(1f);
			Assert.Equal("NewsSlide", asked);
			Assert.Null(_start.Host.Server.QueuedFor);
			// The screen still lists Garage, showing that the menu stayed in the hangar.
			Assert.Contains("\n    Garage\n", _start.Host.Screen());
		}

		[Fact]
		public void TheBattleButtonSearchesTheServersOnlyModeQueueWithoutAChoice()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.BattleTransition"));
			_start.WaitFor(() => MatchMakingController.Matchmaker.State == MatchmakerState.Joined);
			Assert.Equal(MatchmakerState.Joined, MatchMakingController.Matchmaker.State);
			Assert.Equal(BattleMechs.Client.Api.V1.Matchmaking2.GameMode.KingOfTheHill, _start.Host.Server.QueuedFor);
			// The popup's source "NewsSlide" is also what matchmaking records as its analytics
			// source.
			Assert.Equal("NewsSlide", ApplicationContext.RuntimeStorageService.MatchMakingAnalyticsSource);
		}
	}
}

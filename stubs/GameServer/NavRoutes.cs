// Stands in for the game server's hangar navigation settings: the hangar's transition buttons and the mode queues, carried by the garage's custom params.
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.GameMode;

namespace GameServer
{
	internal sealed partial class Routes
	{
		/// <summary>
		/// The hangar's buttons by name, each with the place it goes to (InternalButtonService's
		/// links), and one mode queue (King of the Hill with bots), so the battle transition starts
		/// the search without a choice.
		/// </summary>
		private void AddNavRoutes()
		{
			var customParams = Data.Garage.customParamsMessage;
			customParams.ButtonSettings = new List<ButtonSettingsMessage>
			{
				Button("hangar_quests", "quests_daily"),
				Button("hangar_workshop", "workshop"),
				Button("hangar_buffs", "buffs"),
				Button("hangar_leagues", "leagues"),
				Button("hangar_clans", "clans"),
				Button("hangar_battle", "battle_mode"),
			};
			customParams.Workshop20Enabled = true;
			customParams.GameModeQueues = new GameModeQueueParamsMessage
			{
				Queues = new List<GameModeQueueParams>
				{
					new GameModeQueueParams { GameType = "GAME_TYPE_WITH_BOTS", Modes = new List<string> { "KING_OF_THE_HILL" } }
				}
			};
		}

		private static ButtonSettingsMessage Button(string name, string link)
		{
			return new ButtonSettingsMessage { Name = name, InternalLink = link, IconId = link, TermKey = "button_" + link };
		}
	}

	public sealed partial class Server
	{
		/// <summary>
		/// The mode queues the garage's custom params carry (changed before the player loads).
		/// </summary>
		public List<GameModeQueueParams> ModeQueues
		{
			get { lock (_routes) return _routes.Data.Garage.customParamsMessage.GameModeQueues.Queues; }
		}
	}
}

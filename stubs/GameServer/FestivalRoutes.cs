// Stands in for the game server's festival handlers: the festival settings with one running perma gacha.
using System;
using BattleMechs.Client.Message;

namespace GameServer
{
	internal sealed partial class Routes
	{
		/// <summary>
		/// The id of the perma gacha festival the settings name; it runs from a day ago for thirty days.
		/// </summary>
		public const string PermaGachaId = "perma_gacha";

		private void AddFestivalRoutes()
		{
			_handlers["festival/settings"] = (p, read) => FestivalSettings();
			_handlers["festival/raredrop/list"] = (p, read) => new RareItemsDropMessage { list = new Collection<DropItem>() };
		}

		/// <summary>
		/// The festivals from level 1: a perma gacha paid in soft currency, with one gold chest left.
		/// </summary>
		private static FestivalClientSettings FestivalSettings()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			var gacha = new FestivalParamsMessage
			{
				id = PermaGachaId,
				type = "PERMA_GACHA",
				fromTime = now - 24L * 3600 * 1000,
				toTime = now + 30L * 24 * 3600 * 1000,
				currencyId = "SOFT",
				goldChestsAvailable = 1
			};
			return new FestivalClientSettings
			{
				festivals = new Collection<FestivalParamsMessage> { gacha },
				festivalFromLevel = 1
			};
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace Game.Match
{
	/// <summary>
	/// King of the Hill against bots (prefab Matches/KOHBotMatch): once the match starts, the master
	/// client puts the bots in, each a mech of its type on the other team with its pilot
	/// (BotMechController).
	/// </summary>
	public class KOHBotMatch : KingOfTheHillMatch
	{
		/// <summary>
		/// The mech type of each bot.
		/// </summary>
		[SerializeField]
		private string[] _botMechs = new string[0];

		private readonly List<Mech> _bots = new List<Mech>();

		/// <summary>
		/// The bots put in, live or destroyed.
		/// </summary>
		public IList<Mech> bots
		{
			get { return _bots; }
		}

		protected override void MatchStarted()
		{
			base.MatchStarted();
			if (!PhotonNetwork.isMasterClient)
			{
				return;
			}

			foreach (var mechType in _botMechs)
			{
				var bot = SpawnMech(mechType, team.next);
				if (bot != null)
				{
					bot.gameObject.AddComponent<BotMechController>();
					_bots.Add(bot);
				}
			}
		}
	}
}

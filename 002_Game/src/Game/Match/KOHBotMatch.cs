using System.Collections;
using System.Collections.Generic;
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Match
{
	/// <summary>
	/// King of the Hill against bots (prefab Matches/KOHBotMatch): once the match starts, the master
	/// client puts the bots in, each a mech of its type on the other team with its pilot
	/// (BotMechController). The bot team destroyed ends the match for kills, a victory, once the
	/// server's botTeamDestructionTimeout (seconds) has passed.
	/// </summary>
	public class KOHBotMatch : KingOfTheHillMatch
	{
		/// <summary>
		/// The mech type of each bot.
		/// </summary>
		[SerializeField]
		private string[] _botMechs = new string[0];

		private readonly List<Mech> _bots = new List<Mech>();
		private int _botsDestroyed;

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
					var damage = Iface.FindIface<IDamageController>(bot);
					if (damage != null)
					{
						damage.DestructedEvent += OnBotDestructed;
					}
				}
			}
		}

		private void OnBotDestructed(IDamageController damageController, DamageInfo damageInfo)
		{
			damageController.DestructedEvent -= OnBotDestructed;
			_botsDestroyed++;
			if (matchState == MatchState.InProgress && _botsDestroyed == _bots.Count)
			{
				StartCoroutine(FinishForKills());
			}
		}

		private IEnumerator FinishForKills()
		{
			var timeout = global::Player.CustomParamsData != null ? global::Player.CustomParamsData.BotTeamDestructionTimeout : 0;
			yield return new WaitForSeconds(timeout);
			if (matchState == MatchState.InProgress)
			{
				MatchFinished(MatchState.Victory);
			}
		}
	}
}

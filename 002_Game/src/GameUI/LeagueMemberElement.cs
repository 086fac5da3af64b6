/*
 * League scoreboard row that opens a player profile popup on click, with "League" as the source.
 */
using UnityEngine;
using BattleMechs.Client.Api.V1.Leagues;
using Extensions;
using Game.Core;
using BattleMechs.Client.Api.V1.Clans;

namespace GameUI
{
	public abstract class LeagueMemberElement : MonoBehaviour
	{
		protected ScoreboardEntry _score;

		private const string LeagueClanSource = "League";

		public abstract void Setup(int index, ScoreboardEntry score);
		
		public void OnClick()
		{
			ClanPlayerProfileWrapper clanProfile = new ClanPlayerProfileWrapper(_score);
			string playerId = _score.Player.Id;
			// When the local player's clan also holds this player, the clan's own member profile
			// is shown instead, with the league score attached.
			if (MenuContext.ClanController.IsClanMember && MenuContext.ClanController.MyClanInstance.IsPlayerClanMember(playerId))
			{
				clanProfile = MenuContext.ClanController.MyClanInstance.GetClanMemberById(playerId);
				clanProfile.Score = _score;
			}
			ClanPlayerBasePopup.Create(clanProfile, LeagueClanSource);
		}
	}
}

/*
 * Client for the "battle" folder: each method posts an XML message through AbstractResource.DoPost
 * and returns its holder, with the typed result going to the given callback. The territory-control
 * calls submit a battle log or fetch a result by battle id, and UpgradeRewardByAd reports a
 * watched video ad and expects a wallet state back.
 */
using UnityEngine;
using Game.Core;
using BattleMechs.Client.Message;
using BattleMechs.Client;
using BattleMechs.Client.Message.Battle;

namespace BattleMechs.Client
{
	public class BattleResource : AbstractResource
	{
		public BattleResource() : base("battle") { }

		public Holder TerritoryControlSubmit(BattleLog log, System.Action<BattleResultMessage> action, ErrorCallback onError)
		{
			return DoPost<BattleResultMessage>("territorycontrol/submit", log, action, onError);
		}

		public Holder TerritoryControlResult(string battleId, System.Action<BattleResultMessage> action, ErrorCallback onError)
		{
			return DoPost<BattleResultMessage>("territorycontrol/result", new BeanWithId(battleId), action, onError);
		}

		public Holder UpgradeRewardByAd(string battleId, VideoAdInGame placement, System.Action<BattleMechs.Client.Message.Player.PlayerWalletState> action, ErrorCallback onError)
		{
			// The placement is sent as the enum member's name through ToString.
			var message = new VideoAdWatchedMessage { id = battleId, Placement = placement.ToString() };
			return DoPost<BattleMechs.Client.Message.Player.PlayerWalletState>("video-ad", message, action, onError);
		}
	}
}

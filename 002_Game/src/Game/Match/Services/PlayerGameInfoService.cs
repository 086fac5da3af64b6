using System.Collections.Generic;
using BattleMechs.Client.Message.Buff;
using Game.Core;
using Game.Match.Services.Models;

namespace Game.Match.Services
{
	/// <summary>
	/// The match's players by their number in the room (MatchContext.PlayerGameInfoService): each
	/// player's buffs as the server sent them (ClientPlayerBuffInfo, whose SessionId is that number).
	/// </summary>
	public class PlayerGameInfoService : Service
	{
		private readonly Dictionary<int, PlayerGameInfoModel> _models = new Dictionary<int, PlayerGameInfoModel>();

		/// <summary>
		/// The player's model, or null when the server sent nothing of it.
		/// </summary>
		public PlayerGameInfoModel GetModel(int playerId)
		{
			PlayerGameInfoModel model;
			return _models.TryGetValue(playerId, out model) ? model : null;
		}

		/// <summary>
		/// Takes a player's buffs; a later message replaces them.
		/// </summary>
		public void Apply(ClientPlayerBuffInfo info)
		{
			var model = GetModel(info.SessionId);
			if (model == null)
			{
				model = new PlayerGameInfoModel();
				_models[info.SessionId] = model;
			}
			model.BuffsCollectionModel.Buffs = info.BuffsList;
		}

		public override void End()
		{
			_models.Clear();
		}
	}
}

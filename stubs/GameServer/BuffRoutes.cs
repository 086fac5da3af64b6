// Stands in for the game server's buff shop: the buffs on sale and the player's (none held yet).
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;

namespace GameServer
{
	/// <summary>
	/// Two battle buffs on sale; the player holds and runs none.
	/// </summary>
	internal sealed partial class Routes
	{
		private readonly PlayerBuffInfoMessage _playerBuffs = new PlayerBuffInfoMessage
		{
			StoredBuffs = new Collection<StoredBuff>(),
			ActiveBuffs = new Collection<ActiveBuff>()
		};

		private void AddBuffRoutes()
		{
			_handlers["buff/shop"] = (p, read) => new BuffsInfoMessage
			{
				BuffInfos = new Collection<BuffInfo>
				{
					new BuffInfo { Id = "buff-soft-1h", Type = "Battle", Kind = "SOFT", Duration = 3600000, Percentage = 20, ShowInShop = true },
					new BuffInfo { Id = "buff-exp-1d", Type = "Battle", Kind = "EXP", Duration = 86400000, Percentage = 50, ShowInShop = true }
				},
				PlayerBuffs = _playerBuffs
			};
			_handlers["buff/get"] = (p, read) => _playerBuffs;
		}
	}
}

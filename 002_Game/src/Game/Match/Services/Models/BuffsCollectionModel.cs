using BattleMechs.Client.Message.Buff;

namespace Game.Match.Services.Models
{
	/// <summary>
	/// The buffs a player fights with, as the match's server sent them.
	/// </summary>
	public class BuffsCollectionModel
	{
		public ClientBuffInfo[] Buffs { get; set; }
	}
}

// Stands in for the game server's data: the one player, its garage and the balance, read from the data folder.
using System.IO;
using System.Xml.Serialization;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;

namespace GameServer
{
	/// <summary>
	/// The stand-in's one player and what the server tells every player, read from the data
	/// folder: player.xml (FullPlayer), garage.xml (GarageMessage: parameters and type lists),
	/// balance.xml (BalanceMessage). Changes stay in memory.
	/// </summary>
	public sealed class PlayerData
	{
		public PlayerData(string folder)
		{
			Player = Read<FullPlayer>(folder, "player.xml");
			Garage = Read<GarageMessage>(folder, "garage.xml");
			Balance = Read<BalanceMessage>(folder, "balance.xml");
		}

		public FullPlayer Player { get; private set; }

		public GarageMessage Garage { get; private set; }

		public BalanceMessage Balance { get; private set; }

		private static T Read<T>(string folder, string file)
		{
			using (var stream = File.OpenRead(Path.Combine(folder, file)))
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}
	}
}

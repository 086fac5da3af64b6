// Stands in for the game server's data: the one player, its garage, the balance, the offers and the store's products, read from the data folder.
using System.IO;
using System.Xml.Serialization;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;
using BattleMechs.Client.Message.Offer;

namespace GameServer
{
	/// <summary>
	/// The stand-in's one player and what the server tells every player, read from the data
	/// folder: player.xml (FullPlayer), garage.xml (GarageMessage: parameters and type lists),
	/// balance.xml (BalanceMessage), offers.xml (OfferListMessage: the player's offers and offer
	/// popups), products.xml (ProductListMessage: the app store's products). Changes stay in memory.
	/// </summary>
	public sealed class PlayerData
	{
		public PlayerData(string folder)
		{
			Player = Read<FullPlayer>(folder, "player.xml");
			Garage = Read<GarageMessage>(folder, "garage.xml");
			Balance = Read<BalanceMessage>(folder, "balance.xml");
			Offers = Read<OfferListMessage>(folder, "offers.xml");
			Products = Read<ProductListMessage>(folder, "products.xml");
		}

		public FullPlayer Player { get; private set; }

		public GarageMessage Garage { get; private set; }

		public BalanceMessage Balance { get; private set; }

		public OfferListMessage Offers { get; private set; }

		public ProductListMessage Products { get; private set; }

		private static T Read<T>(string folder, string file)
		{
			using (var stream = File.OpenRead(Path.Combine(folder, file)))
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}
	}
}

/*
 * Wallet balances under the XML type playerWalletStateMessage. Soft is a long, while exp, hard and
 * the two point counts are int.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Player
{
	[MessagePackObject(true)]
	[XmlType("playerWalletStateMessage")]
	public class PlayerWalletState
	{
		[XmlElement("exp")]
		public int Exp;
		[XmlElement("hard")]
		public int Hard;
		[XmlElement("soft")]
		public long Soft;
		[XmlElement("researchPoints")]
		public int ResearchPoints;
		[XmlElement("influencePoints")]
		public int InfluencePoints;
	}
}

/*
 * Empty XML request whose only content is the inherited GachaMessage fields.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha;
  
	[XmlType("gachaGetAllMessage")]
	public class GachaGetAllMessage : GachaMessage
	{
	}

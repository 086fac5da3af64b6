/*
 * Empty XML request, set apart only by its XML type name and the inherited GachaMessage fields.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha;
  
	[XmlType("gachaResetMessage")]
public class GachaResetMessage : GachaMessage
{
}

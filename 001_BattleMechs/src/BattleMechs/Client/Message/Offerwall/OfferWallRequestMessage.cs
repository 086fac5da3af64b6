/*
 * XML request carrying one long SoftAmount value.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Offerwall;
  
	[XmlType("offerWallRequestMessage")]
	public class OfferWallRequestMessage
	{
    [XmlElement("softAmount")]
		public long SoftAmount;
	}

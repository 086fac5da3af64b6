/*
 * Numeric tuning values for the workshop: time, sell, price, commission, exchange-rate and cancel
 * factors, a minimum conversion price, and a 2D list of doubles.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopConstants")]
	public class WorkshopConstants
	{
		[XmlElement(ElementName="double2DListMessage")]
		public Double2DListMessage Double2DListMessage;
		[XmlElement("timeModifier")]
		public double TimeModifier;
		[XmlElement(ElementName="sellPriceModifier")]
		public double SellPriceModifier;
		[XmlElement("priceModifier")]
		public double PriceModifier;
		[XmlElement("commission")]
		public double Commission;
		/// <summary>
		/// The only integer value here; all the other factors are double.
		/// </summary>
		[XmlElement("minConversionPrice")]
		public long MinConversionPrice;
		[XmlElement("hardToSoftExchangeRate")]
		public double HardToSoftExchangeRate;
		[XmlElement("cancelCoefficient")]
		public double CancelCoefficient;
	}
}

/*
 * Carries a purchase receipt, its signature, the store and a battle id, each as its own XML
 * element.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "registerPurchaseMessage")]
	[Serializable]
	public class RegisterPurchaseMessage
	{
		[XmlElement]
		public String receipt;
		[XmlElement]
		public String signature;
		[XmlElement]
		public String battleId;
		[XmlElement]
		public Message.Store store;

		public RegisterPurchaseMessage() {}

		/// <summary>
		/// The parameter order (receipt, signature, store, battleId) differs from the field order,
		/// so check the order at call sites.
		/// </summary>
		public RegisterPurchaseMessage(string receipt, string signature, Message.Store store, string battleId)
		{
			this.receipt = receipt;
			this.signature = signature;
			this.store = store;
			this.battleId = battleId;
		}
	}
}

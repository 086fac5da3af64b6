/*
 * Purchase registration: receipt, signature, store, receiver and battle ids, store user id, offer
 * analytics, attribution data, hardware id, transaction id and sku. The eight-argument constructor
 * sets every field except storeUserId, offerAnalytics and appsflyerData, which are assigned
 * afterwards. The Obsolete constructors fill subsets of the fields and raise compiler warnings
 * where they are used.
 */
using System;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Offer;
using ProtoBuf;

namespace BattleMechs.Client.Message{
	[ProtoContract]
    [XmlType("registerPurchaseMessage")]
	public class RegisterPurchaseMessage : AbstractMessage {

		public RegisterPurchaseMessage() {
		}

		[Obsolete("Deprecated, use constructor with full batch of params or default one")]
		public RegisterPurchaseMessage(string receipt, string signature, Store store, string battleId) {
			this.receipt = receipt;
			this.signature = signature;
			this.store = store;
			this.battleId = battleId;
		}

		[Obsolete("Deprecated, use constructor with full batch of params or default one")]
        public RegisterPurchaseMessage(string receiverId, string receipt, string signature, Store store) {
			this.receiverId = receiverId;
			this.receipt = receipt;
            this.signature = signature;
            this.store = store;
        }

		/// <summary>
		/// Leaves HardwareId, TransactionId and Sku null.
		/// </summary>
		[Obsolete("Deprecated, use constructor with full batch of params or default one")]
		public RegisterPurchaseMessage(string receipt, string signature, Store store,string receiverId, string battleId) {
			this.receipt = receipt;
			this.signature = signature;
			this.store = store;
			this.receiverId = receiverId;
			this.battleId = battleId;
		}

		/// <summary>
		/// The only non-obsolete constructor that fills HardwareId, TransactionId and Sku in one
		/// call.
		/// </summary>
		public RegisterPurchaseMessage(string receipt, string signature, Store store,string receiverId, string battleId, string hardwareId, string transactionId, string sku) {
			this.receipt = receipt;
			this.signature = signature;
			this.store = store;
			this.receiverId = receiverId;
			this.battleId = battleId;
			HardwareId = hardwareId;
			TransactionId = transactionId;
			Sku = sku;
		}

		[ProtoMember(1),XmlElement]
		public string receipt;
		[ProtoMember(2),XmlElement]
		public string signature;
		[ProtoMember(3),XmlElement]
		public string battleId;
		[ProtoMember(4),XmlElement]
		public Store store;
		[ProtoMember(5),XmlElement]
		public string receiverId;
		[ProtoMember(6),XmlElement]
		public string storeUserId;
		[ProtoMember(7),XmlElement]
		public OfferAnalytics offerAnalytics;
        [ProtoMember(8),XmlElement]
        public AppsflyerData appsflyerData;

		[ProtoMember(9),XmlElement("hardwareId")]
		public string HardwareId;
		[ProtoMember(10),XmlElement("transactionId")]
		public string TransactionId;
        [ProtoMember(11), XmlElement("sku")]
        public string Sku;
	}
    
    /// <summary>
    /// Attribution data nested in this message; it has only an XML mapping, with a single deviceId
    /// element.
    /// </summary>
    [XmlType("appsflyerData")]
	public class AppsflyerData {
		[XmlElement("deviceId")]
		public string DeviceId;
	}
}

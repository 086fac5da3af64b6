/*
 * Message carrying a single string id that serves as a base for many message types. The
 * ProtoInclude list lets protobuf-net encode each listed subclass through this base. getMessage
 * builds an instance and can attach analytics.
 */
using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
	/// <summary>
	/// Each ProtoInclude tag from 100 to 121 must stay unique and unchanged, because protobuf-net
	/// writes the tag into the stream to pick the subtype.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(100, typeof(AddAndEquipMessage))]
	[ProtoInclude(101, typeof(Battle.BattleLog))]
	[ProtoInclude(102, typeof(FullPlayer))]
	[ProtoInclude(103, typeof(FullTypeMessage))]
	[ProtoInclude(104, typeof(IdWithSlotMessage))]
	[ProtoInclude(105, typeof(InvitePlatoonMessage))]
	[ProtoInclude(106, typeof(PlayerSystem))]
	[ProtoInclude(107, typeof(RepairMessage))]
	[ProtoInclude(108, typeof(SubscriptionRequestMessage))]
	[ProtoInclude(109, typeof(SuggestionMessage))]
	[ProtoInclude(110, typeof(TypeMessage))]
	[ProtoInclude(111, typeof(UpgradableBean))]
	[ProtoInclude(112, typeof(VerifyPremium))]
	[ProtoInclude(113, typeof(IdWithType))]
	[ProtoInclude(114, typeof(PlayerViewMessage))]
	[ProtoInclude(115, typeof(RateAppMessage))]
	[ProtoInclude(116, typeof(BundleMessage))]
	[ProtoInclude(117, typeof(SkinResponseMessage))]
	[ProtoInclude(118, typeof(SkinTypeMessage))]
	[ProtoInclude(119, typeof(SkinMessage))]
	[ProtoInclude(120, typeof(IdWithString))]
	[ProtoInclude(121, typeof(IdWithLong))]
	[XmlType("beanWithId")]
	[MessagePackObject(true)]
	public class BeanWithId : AbstractMessage
	{
		[ProtoMember(1)]
		public string id;

		public BeanWithId()
		{
		}

		public BeanWithId(string id)
			: this()
		{
			this.id = id;
		}

		/// <summary>
		/// A null or empty source leaves the inherited analyticBundle unset. For example,
		/// getMessage("a", "") returns only the id "a".
		/// </summary>
		public static BeanWithId getMessage(string id, string source)
		{
			BeanWithId b = new BeanWithId(id);
			if (!string.IsNullOrEmpty(source))
			{
				b.analyticBundle = new AnalyticBundle(source);
			}

			return b;
		}
	}
}

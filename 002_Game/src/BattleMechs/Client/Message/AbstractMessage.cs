using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message {
    /// <summary>
    /// Base of the messages that carry analytics and the quests an action completed. The
    /// ProtoInclude tags pick the subtype on decode; never renumber or reuse one.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(BeanWithId))]
    [ProtoInclude(101, typeof(BeanWithInt))]
    [ProtoInclude(102, typeof(BeanWithLong))]
    [ProtoInclude(103, typeof(GarageRequestMessage))]
    [ProtoInclude(104, typeof(LabCheckpointInfo))]
    [ProtoInclude(105, typeof(LaboratoryMessage))]
    [ProtoInclude(106, typeof(QuestInfo))]
    [ProtoInclude(107, typeof(QuestList))]
    [ProtoInclude(108, typeof(ResearchInfo))]
    [ProtoInclude(109, typeof(BadgeResponseMessage))]
    [ProtoInclude(110, typeof(RegisterPurchaseMessage))]
    [ProtoInclude(111, typeof(Offer.OfferBuyMessage))]
    public class AbstractMessage {
		/// <summary>
		/// When this is left null, XmlSerializer leaves the element out of the output.
		/// </summary>
		[ProtoMember(1)]
		public AnalyticBundle analyticBundle;

		/// <summary>
		/// Ids of the quests the request completed; null or empty when none.
		/// </summary>
		[ProtoMember(2)]
		[XmlElement]
		public Collection<string> completedQuests;
    }

	[ProtoContract]
	public class AnalyticBundle {
        [ProtoMember(1)]
        public String source;

		public AnalyticBundle() {
		}

		public AnalyticBundle(string source) {
			this.source = source;
		}
	}
}

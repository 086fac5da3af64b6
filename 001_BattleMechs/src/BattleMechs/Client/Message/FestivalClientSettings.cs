/*
 * Bundles festival client settings for protobuf as fields 1 to 7: two preloader flags, one or many
 * FestivalParamsMessage entries, date ranges, a chest price as an IdWithLong and a from-level;
 * MessagePack keys them by field name.
 */
using MessagePack;
using ProtoBuf;
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("festivalClientSettings")]
    [MessagePackObject(keyAsPropertyName: true)]
    [System.Obsolete]
    public class FestivalClientSettings
    {
        [ProtoMember(1)]
        public bool preLoaderEnabled;
        [ProtoMember(2)]
        public bool preLoaderIconsAndTextEnabled;
        [ProtoMember(3)]
        [XmlElement]
        [Obsolete]
        public FestivalParamsMessage activeFestivalPeriod;
        [ProtoMember(4)]
        [XmlElement]
        public Collection<FestivalParamsMessage> festivals;
        [ProtoMember(5)]
        [XmlElement]
        [Obsolete]
        public Collection<DateRangeWithId> activeCurrencies;
        [ProtoMember(6)]
        [XmlElement]
        public IdWithLong festivalChestPrice;
        [ProtoMember(7)]
        public int festivalFromLevel;
    }
}

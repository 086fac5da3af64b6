/*
 * Abstract base for the thirteen battle event subtypes, so XML and protobuf can both carry any of
 * them through a BattleEvent reference.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read each subtype through xsi:type. Each
    /// ProtoInclude number marks one subtype inside the base message, so 100 to 112 must stay fixed
    /// and must not reuse the base member tag 1.
    /// </summary>
    [ProtoContract] 
    [XmlInclude(typeof(FlagStolenEvent))]
    [XmlInclude(typeof(BattleFinishedEvent))]
    [XmlInclude(typeof(FlagStealingStartEvent))]
    [XmlInclude(typeof(FlagStealingEndEvent))]
    [XmlInclude(typeof(FlagInstalledEvent))]
    [XmlInclude(typeof(FlagInstallationStartEvent))]
    [XmlInclude(typeof(FlagInstallationEndEvent))]
    [XmlInclude(typeof(CriticalDamageEvent))]
    [XmlInclude(typeof(ReconnectEvent))]
    [XmlInclude(typeof(SpawnEvent))]
    [XmlInclude(typeof(BattleAbortedEvent))]
    [XmlInclude(typeof(MechDestroyedEvent))]
    [XmlInclude(typeof(MechDamageEvent))]
    [ProtoInclude(100, typeof(BattleAbortedEvent))]
    [ProtoInclude(101, typeof(BattleFinishedEvent))]
    [ProtoInclude(102, typeof(CriticalDamageEvent))]
    [ProtoInclude(103, typeof(FlagInstallationEndEvent))]
    [ProtoInclude(104, typeof(FlagInstallationStartEvent))]
    [ProtoInclude(105, typeof(FlagInstalledEvent))]
    [ProtoInclude(106, typeof(FlagStealingEndEvent))]
    [ProtoInclude(107, typeof(FlagStealingStartEvent))]
    [ProtoInclude(108, typeof(FlagStolenEvent))]
    [ProtoInclude(109, typeof(MechDamageEvent))]
    [ProtoInclude(110, typeof(MechDestroyedEvent))]
    [ProtoInclude(111, typeof(ReconnectEvent))]
    [ProtoInclude(112, typeof(SpawnEvent))]
    public abstract class BattleEvent
    {
        /// <summary>
        /// Value named millis, sent as tag 1 of the base message for every subtype.
        /// </summary>
        [ProtoMember(1)]
        public long millis;
    }
}

/*
 * Obsolete list of mode settings plus a showTimer flag; the list is written as repeated XML
 * elements.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [Obsolete]
    [ProtoContract]
    [XmlType("modeParamsMessage")]
    [MessagePackObject(true)]
    public class ModeParamsMessage
    {
        [ProtoMember(1)]
        [XmlElement]
        public Collection<ModeParams> modeParamsList;

        [ProtoMember(2)]
        public bool showTimer;
    }
}

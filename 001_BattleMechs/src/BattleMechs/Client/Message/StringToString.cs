/*
 * Generic string key and value pair, using protobuf tags 1 and 2 and MessagePack by name.
 */
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message {
    [ProtoContract, MessagePackObject(true)]
    public class StringToString {
        [ProtoMember(1)]
        public string key;
        [ProtoMember(2)]
        public string value;
    }
}

/*
 * Protobuf-only pair of a string key in field 1 and an int value in field 2.
 */
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    public class StringToInt
    {
        [ProtoMember(1)]
        public string key;
        [ProtoMember(2)]
        public int value;
    }
}

/*
 * Maps an integer slot key to an IdWithType item; GetSlots and GetDefaultEquipments build these
 * pairs.
 */
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract, MessagePackObject(true)]
    public class SlotsKeyValuePair {
        [ProtoMember(1)]
        public int key;
        [ProtoMember(2)]
        public IdWithType value;

    }
}

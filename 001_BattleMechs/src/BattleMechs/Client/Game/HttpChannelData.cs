/*
 * Protobuf shapes for a mech and its equipment. Mech holds string ids, a level, a power and a list
 * of Equipment entries. Each Equipment records its own ids, level and int slot. All fields are
 * optional and use tags starting at 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Game
{
    [ProtoContract]
    public class Equipment
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string TypeId { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public int Slot { get; set; }
    }
    
    [ProtoContract]
    public class Mech
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string TypeId { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public List<Equipment> Equipment { get; set; }

        [ProtoMember(5)]
        public int Power { get; set; }
    }
}

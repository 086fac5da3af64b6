using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Game
{
    /// <summary>
    /// A mech in a preset: its inventory id, type, level, rank, skin and garage slot, the
    /// equipment and modules mounted on it, and how many spawns and resurrections it has left in
    /// the match.
    /// </summary>
    [ProtoContract]
    public class PresetMech
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string ItemId { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public int Rank { get; set; }

        [ProtoMember(5)]
        public int SlotNumber { get; set; }

        [ProtoMember(6)]
        public string SkinId { get; set; }

        [ProtoMember(7)]
        public List<PresetMechEquip> Equip { get; set; }

        [ProtoMember(8)]
        public List<PresetMechEquip> Modules { get; set; }

        [ProtoMember(9)]
        public int SpawnsCount { get; set; }

        [ProtoMember(10)]
        public int ResurrectionsCount { get; set; }
    }
}

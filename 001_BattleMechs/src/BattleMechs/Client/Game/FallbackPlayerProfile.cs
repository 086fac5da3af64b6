/*
 * Protobuf snapshot of a player's level, premium flag and list of Mechs; all fields are optional.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Game
{
    [ProtoContract]
    public class FallbackPlayerProfile
    {
        [ProtoMember(1)]
        public int Level { get; set; }

        [ProtoMember(2)]
        public bool Premium { get; set; }

        [ProtoMember(3)]
        public List<Mech> Mechs { get; set; }
    }
}

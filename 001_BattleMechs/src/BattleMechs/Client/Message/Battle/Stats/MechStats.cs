/*
 * Five float mech stats, sent over protobuf only, held in readonly fields that the five-argument
 * constructor sets once.
 */
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Stats
{
    [ProtoContract]
    public class MechStats
    {
        /// <summary>
        /// Shared instance with all five fields at 1. Readonly fields keep code from changing it
        /// through this reference.
        /// </summary>
        public static readonly MechStats NotModified = new MechStats(1, 1, 1, 1, 1);
        
        [ProtoMember(1)]
        public readonly float HpMech;
        
        [ProtoMember(2)]
        public readonly float HpShields;
        
        [ProtoMember(3)]
        public readonly float Damage;
        
        [ProtoMember(4)]
        public readonly float Speed;

        [ProtoMember(5)]
        public readonly float AbilityCooldown;
        
        /// <summary>
        /// Leaves every field at 0. Serializers that build objects through a parameterless
        /// constructor need this overload.
        /// </summary>
        public MechStats()
        {
        }

        public MechStats(float hpMech, float hpShields, float damage, float speed, float abilityCooldown)
        {
            HpMech = hpMech;
            HpShields = hpShields;
            Damage = damage;
            Speed = speed;
            AbilityCooldown = abilityCooldown;
        }

        public override string ToString()
        {
            return $"HpMech={HpMech}, HpShields={HpShields}, Damage={Damage}, Speed={Speed}";
        }
    }
    
}

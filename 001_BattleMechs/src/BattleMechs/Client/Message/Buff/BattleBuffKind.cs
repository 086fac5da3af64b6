using ProtoBuf;

namespace BattleMechs.Client.Message.Buff
{
    /// <summary>
    /// The kind of a battle buff. No caller names a member; callers only print the value (icon and
    /// localization keys), so the values pass through protobuf as plain numbers.
    /// </summary>
    [ProtoContract(EnumPassthru = true)]
    public enum BattleBuffKind
    {
    }
}

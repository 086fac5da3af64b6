/*
 * Maps a string key to a ProposalItemInfoMessage; VerifyPurchaseResponse lists these as items
 * entries.
 */
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    public class ItemsKeyValuePair
    {
        [ProtoMember(1)] public string key;
        [ProtoMember(2)] public ProposalItemInfoMessage value;
    }
}

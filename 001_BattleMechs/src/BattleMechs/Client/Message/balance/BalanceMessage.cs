/*
 * Wraps balance data with a signature string for both XML and MessagePack. Nothing in this class
 * checks the signature.
 */
using MessagePack;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.balance
{
    [XmlType("balanceMessage")]
    [MessagePackObject(true)]
    public class BalanceMessage
    {
        [XmlElement("data")]
        public BalanceData Data;
        [XmlElement("signature")]
        public string Signature;
    }
}

/*
 * Converts MasterServersMessage objects to and from a one-entry MessagePack map whose "Servers"
 * entry holds a string-keyed dictionary of NetAddress values; nil stands for a null message.
 * Serialize calls the message's OnBeforeSerialize hook before writing anything. Deserialize calls
 * OnAfterDeserialize only once the new object has its Servers value, so each hook sees the data in
 * its finished state. Neither hook runs for a null message or for nil input.
 */
using System.Collections.Generic;
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class MasterServersMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.MasterServersMessage>
    {

        /// <summary>
        /// Maps the encoded name "Servers" to index 0, which is the only case label in Deserialize.
        /// </summary>
        private readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds "Servers" pre-encoded as a MessagePack string, so the write is a plain byte copy.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;

        public MasterServersMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Servers", 0 },
            };

            this.____stringByteKeys = new byte[][]
            {
                global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Servers"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.MasterServersMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // Runs after the null check and before the header is written, so any change it makes
            // to Servers is what gets encoded.
            value.OnBeforeSerialize();


            int startOffset = offset;            
            // A one-byte fixmap header with count 1, matching the single name/value pair written
            // below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 1);

            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // The dictionary is encoded by the formatter the resolver returns for
            // Dictionary<string, NetAddress>. GetFormatterWithVerify throws if the resolver has
            // none.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::BattleMechs.Client.Message.NetAddress>>().Serialize(ref bytes, offset, value.Servers, formatterResolver);

            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.MasterServersMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            global::System.Collections.Generic.Dictionary<string, global::BattleMechs.Client.Message.NetAddress> ____result_Servers = default(global::System.Collections.Generic.Dictionary<string, global::BattleMechs.Client.Message.NetAddress>);

            // Here offset advances inside the loop body rather than in the for header: before
            // continue in the skip branch, and after the switch for known names.
            for (int i = 0; i < length; i++)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Skips the entire value of an unrecognised name, nested content included, so
                    // extra entries from a writer do not break reading.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    offset += readSize;
                    continue;
                }

                switch (key)
                {
                    case 0:
                        ____result_Servers = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::BattleMechs.Client.Message.NetAddress>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }

                offset += readSize;
            }

            // Total bytes consumed, including the map header, so the caller can step past this
            // message.
            readSize = offset - startOffset;
            
            var ____result = new global::BattleMechs.Client.Message.MasterServersMessage() { Servers = ____result_Servers };
            // Runs on the finished object. If no "Servers" entry was present, Servers is still
            // null when the hook runs.
            ____result.OnAfterDeserialize();
            return ____result;
        }
    }
}

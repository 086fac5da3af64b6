/*
 * Converts gacha reward item lists to and from a one-pair MessagePack map whose only key is Items.
 * Serialize writes the header, the pre-encoded key and then the list through the resolver's list
 * formatter. Deserialize walks whatever pairs arrive, keeps the value under Items and skips
 * everything else, so an empty map yields a message whose Items is null.
 */
using System.Collections.Generic;
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha {
    public sealed class RewardItemsMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Gacha.RewardItemsMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// A single pre-encoded key; "Items" is 5 bytes, so the entry is 6 bytes with its fixstr
        /// header.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public RewardItemsMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Items", 0 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Items")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Gacha.RewardItemsMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // One pair, so the header is the single byte 0x81.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 1);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // The list and each element are written by whichever formatters the resolver supplies
            // for those types.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage>>().Serialize(ref bytes, offset, value.Items, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Gacha.RewardItemsMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage> items = null;

            // Loops over the sender's pair count, which may be zero or more than one.
            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Any key other than Items has its value skipped without being decoded.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            items = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Steps past the value, whichever branch measured it.
                offset += readSize;
            }

            // Total bytes consumed from the start of the map.
            readSize = offset - startOffset;

            var ____result = new global::BattleMechs.Client.Message.Gacha.RewardItemsMessage();
            ____result.Items = items;
            return ____result;
        }
    }

}

#pragma warning disable 168
#pragma warning restore 168

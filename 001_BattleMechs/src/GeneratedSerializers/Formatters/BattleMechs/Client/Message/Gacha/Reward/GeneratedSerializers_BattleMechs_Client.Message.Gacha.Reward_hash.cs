/*
 * Converts gacha reward content descriptions, and the two reward message shapes that embed them,
 * to and from MessagePack maps keyed by property names. The item-description formatter handles six
 * scalar fields; the two reward formatters write their own fields and pass the nested description
 * to whichever formatter the resolver supplies for that type. Every formatter keeps a key-byte
 * lookup for reading and pre-encoded key strings for writing, indexed identically. Each writes its
 * pairs in index order but reads them in any order, skipping unknown keys and leaving defaults for
 * absent ones. Indexes are local to each formatter, so the same key name can sit at different
 * indexes.
 */
using System;
using MessagePack;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha.Reward {
    /// <summary>
    /// Formats a six-pair item description: two strings, a 64-bit Value, an optional 64-bit
    /// MinValue and two 32-bit integers.
    /// </summary>
    public sealed class ContentItemInfoFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public ContentItemInfoFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Type", 0 },
                { "Id", 1 },
                { "Value", 2 },
                { "MinValue", 3 },
                { "PromotionLevel", 4 },
                { "HangarSlot", 5 }
            };

            // Entries follow the mapping order; "PromotionLevel" is 14 bytes and encodes as 15
            // with its fixstr header.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Type"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Id"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Value"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("MinValue"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("PromotionLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("HangarSlot")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Six pairs give the header byte 0x86; this count, both key tables and the switch must
            // all change together when a field is added, and the fixmap form stops at 15 pairs.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 6);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Type, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // Value is written directly as an integer, while MinValue below goes through the
            // resolver because it is nullable.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.Value);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // The MinValue key is written even when the value is null, so the header count of six
            // always matches the pairs written.
            offset += formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref bytes, offset, value.MinValue, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // PromotionLevel and HangarSlot are written as 32-bit integers and read back with
            // ReadInt32.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.PromotionLevel);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.HangarSlot);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            string type = null;
            string id = null;
            // Numeric fields default to 0 and MinValue to null when their keys are missing from
            // the map.
            long value = default(long);
            long? min_value = null;
            int promotion_level = default(int);
            int hangar_slot = default(int);

            // Walks the sender's pairs, which need not be six or in the written order.
            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Unknown keys have their whole value skipped, so the next iteration starts on
                    // a key.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            type = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            value = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                            break;
                        case 3:
                            // MinValue is decoded by the resolver's formatter for long?, the same
                            // type used when writing it.
                            min_value = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 4:
                            promotion_level = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 5:
                            hangar_slot = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Every branch set readSize to the size of the value just handled.
                offset += readSize;
            }

            // Reports bytes consumed for the whole map, header included.
            readSize = offset - startOffset;

            // Properties are assigned only here, so a repeated key keeps its last value.
            var ____result = new global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo();
            ____result.Type = type;
            ____result.Id = id;
            ____result.Value = value;
            ____result.MinValue = min_value;
            ____result.PromotionLevel = promotion_level;
            ____result.HangarSlot = hangar_slot;
            return ____result;
        }
    }

    /// <summary>
    /// Formats a reward entry: status, rarity, main-reward flag, id and a nested item description.
    /// </summary>
    public sealed class GachaRewardMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public GachaRewardMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Status", 0 },
                { "Rarity", 1 },
                { "IsMainReward", 2 },
                { "Id", 3 },
                { "ContentItemInfo", 4 }
            };

            // "ContentItemInfo" is 15 bytes and encodes as 16 with its fixstr header; indexes 0 to
            // 4 match the switch cases below.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Status"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Rarity"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("IsMainReward"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Id"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ContentItemInfo")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Five pairs give the header byte 0x85, which must match the pairs written below.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Status, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Rarity, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // The flag is written directly as a one-byte marker rather than through the resolver.
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.IsMainReward);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // The nested description is written as its own map inside this one, and its full
            // length is added to offset like any other value.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>().Serialize(ref bytes, offset, value.ContentItemInfo, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            string status = null;
            string rarity = null;
            // IsMainReward stays false and the other fields null when their keys are absent.
            bool is_main_reward = default(bool);
            string id = null;
            global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo content_item_info = null;

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // An unknown key's value is skipped in full, nested maps included.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            status = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            rarity = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            is_main_reward = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        case 3:
                            id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 4:
                            // The nested description is decoded recursively, and readSize covers
                            // its entire map, so the next key is read right after it.
                            content_item_info = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Moves past the value handled in this iteration.
                offset += readSize;
            }

            // Total bytes consumed by this map, from its header to its last pair.
            readSize = offset - startOffset;

            // Built after the loop; duplicate keys resolve to the last value read.
            var ____result = new global::BattleMechs.Client.Message.Gacha.Reward.GachaRewardMessage();
            ____result.Status = status;
            ____result.Rarity = rarity;
            ____result.IsMainReward = is_main_reward;
            ____result.Id = id;
            ____result.ContentItemInfo = content_item_info;
            return ____result;
        }
    }
    /// <summary>
    /// Formats a reward holding only an id and a nested item description, the keys
    /// GachaRewardMessage keeps at indexes 3 and 4 but here at 0 and 1.
    /// </summary>
    public sealed class CommonRewardMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Gacha.Reward.CommonRewardMessage>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public CommonRewardMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Id", 0 },
                { "ContentItemInfo", 1 }
            };

            // Index 0 is "Id" and index 1 "ContentItemInfo", matching the mapping above and the
            // switch below.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Id"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ContentItemInfo")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Gacha.Reward.CommonRewardMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Two pairs give the header byte 0x82.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            // The nested description is written by the resolver's formatter for its type, as in
            // the reward formatter above.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>().Serialize(ref bytes, offset, value.ContentItemInfo, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Gacha.Reward.CommonRewardMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The loop runs for as many pairs as the sender wrote, not the two this type knows.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            string id = null;
            global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo content_item_info = null;

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Because unknown keys are skipped, a map written by the gacha reward
                    // formatter reads here with Id and ContentItemInfo kept and Status, Rarity and
                    // IsMainReward dropped.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            id = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            content_item_info = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Advances past the value just read or skipped.
                offset += readSize;
            }

            // Bytes consumed for the whole map, for the caller to advance by.
            readSize = offset - startOffset;

            // Fields whose keys never appeared are left null.
            var ____result = new global::BattleMechs.Client.Message.Gacha.Reward.CommonRewardMessage();
            ____result.Id = id;
            ____result.ContentItemInfo = content_item_info;
            return ____result;
        }
    }

}

#pragma warning disable 168
#pragma warning restore 168

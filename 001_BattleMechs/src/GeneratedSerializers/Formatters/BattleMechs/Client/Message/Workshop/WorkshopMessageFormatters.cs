/*
 * Converts five workshop message types to and from MessagePack maps keyed by property name, with
 * one formatter class per type. Each formatter builds two tables once in its constructor: a
 * name-to-index lookup for reading, and pre-encoded key strings for writing. Serialize writes a
 * map header, then each key followed by its value in a fixed order. Deserialize walks the incoming
 * map entry by entry, dispatches on the looked-up index and skips names it does not know. Strings,
 * lists and nested messages go to formatters obtained from the caller's resolver, and both methods
 * report how many bytes they wrote or consumed so the caller can continue right after.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop
{
    /// <summary>
    /// Maps WorkshopLastOrderMessage to a one-entry map holding ComponentId; a null message becomes
    /// a single nil byte instead of a map.
    /// </summary>
    public sealed class WorkshopLastOrderMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage>
    {
        /// <summary>
        /// Lookup from raw UTF-8 key bytes to the case number used by the switch in Deserialize;
        /// these numbers must match the case labels, or a value would be stored into the wrong
        /// local.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Key names already encoded as MessagePack strings with their length header included, so
        /// Serialize can copy them with WriteRaw instead of encoding them on every call; entry i
        /// must hold the name mapped to i above, or a written message will not read back into the
        /// same properties.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Both tables are built once per instance, shared by every later call and never
        /// reassigned, since the fields are readonly.
        /// </summary>
        public WorkshopLastOrderMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ComponentId", 0 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ComponentId")
            };
        }

        /// <summary>
        /// Writes at offset and returns the number of bytes written; bytes is passed by ref because
        /// the MessagePackBinary write helpers grow the buffer by replacing the array when it is
        /// too small. Worked example: a message whose ComponentId is null takes 1 header byte, 12
        /// key bytes (a one-byte string header plus 11 characters) and 1 nil byte, so 14 in total.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null message is written as nil, one byte, with no map at all.
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // Kept so the return value can be computed as a difference after all the writes have
            // advanced offset.
            var startOffset = offset;
            // The fixed-map header packs the entry count into its single byte and does not check
            // it, so the form fits only counts up to 15; the count written must equal the number
            // of key/value pairs that follow, or a reader will misalign.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 1);
            // Keys are emitted in the same order on every call, but Deserialize matches entries by
            // name, so readers do not depend on this order.
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The string goes through the resolver's string formatter, which writes nil when
            // ComponentId is null.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ComponentId, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one message starting at offset and sets readSize to the bytes consumed, from the
        /// map header through the last value, so the caller can move to the next item.
        /// </summary>
        public global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil in place of a map stands for a null message; nil is a single byte, so readSize
            // is 1.
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // ReadMapHeader accepts any map header form, not only the fixed form that Serialize
            // writes, so maps with longer headers are also read.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            // The local starts at its default, so a missing key leaves ComponentId null; for
            // example, an empty map yields a message with ComponentId null and readSize 1.
            var componentId__ = default(string);

            // One iteration per key/value pair; readSize is reused as scratch for each key and
            // value and is replaced by the total after the loop.
            for (int i = 0; i < length; i++)
            {
                // The key is taken as a raw byte segment and looked up directly, without first
                // being turned into a string.
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Names not in the table are skipped whole by ReadNextBlock, including any nested
                // maps or arrays. For example, a map with an extra key before ComponentId still
                // reads, and its value is ignored.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // If the same key occurs twice, the later value overwrites the earlier
                            // one.
                            componentId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Every branch must leave readSize at the size of the value just handled;
                // otherwise the key's size would be added again and the next key would be read
                // from the middle of a value.
                offset += readSize;
            }

            // Turns readSize from per-element scratch into the total span consumed by this
            // message.
            readSize = offset - startOffset;
            // The object is created only after all entries are read, through a parameterless
            // constructor and property setters.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage();
            ____result.ComponentId = componentId__;

            return ____result;
        }
    }
    
    /// <summary>
    /// Maps WorkshopComponentItemsMessage to a seven-entry map: a string id, two int32 counts, two
    /// lists of IdWithLong, a 64-bit Duration and a boolean.
    /// </summary>
    public sealed class WorkshopComponentItemsMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>
    {
        /// <summary>
        /// Name-to-case lookup; its values 0 to 6 must match the case labels in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded keys indexed in the same order as the lookup's values.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public WorkshopComponentItemsMessageFormatter()
        {
            // Each name's number is both its case label when reading and its slot in the
            // encoded-key table when writing.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ItemId", 0 },
                { "AvailableFromLevel", 1 },
                { "Amount", 2 },
                { "Price", 3 },
                { "BuyPrice", 4 },
                { "Duration", 5 },
                { "Available", 6 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ItemId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("AvailableFromLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Amount"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Price"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("BuyPrice"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Duration"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Available")
            };
        }

        /// <summary>
        /// Returns the bytes written from offset; a null message costs one nil byte.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Seven still fits the single-byte header. Adding a field means updating this count,
            // both tables and the switch in Deserialize together, and staying within 15 entries
            // while this header form is used.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 7);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // A null ItemId is written as nil by the string formatter.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ItemId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // AvailableFromLevel and Amount are written as int32 values and read back with
            // ReadInt32.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.AvailableFromLevel);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Amount);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            // Price and BuyPrice are written by whatever formatter the resolver returns for List
            // of IdWithLong; GetFormatterWithVerify throws if the resolver has none.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.Price, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.BuyPrice, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // Duration is the only 64-bit field here and is read back with ReadInt64.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.Duration);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            // Available is written as a MessagePack boolean, read back with ReadBoolean.
            offset += MessagePackBinary.WriteBoolean(ref bytes, offset, value.Available);
            return offset - startOffset;
        }

        /// <summary>
        /// Same map walk as the other formatters; readSize ends as the total bytes consumed.
        /// </summary>
        public global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The entry count comes from the input, not from the seven this formatter writes, so
            // fewer or extra entries are both handled.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            var itemId__ = default(string);
            var availableFromLevel__ = default(int);
            var amount__ = default(int);
            // When the map lacks Price or BuyPrice, those properties stay null rather than empty
            // lists; likewise Duration stays 0 and Available false.
            var price__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>);
            var buyPrice__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>);
            var duration__ = default(long);
            var available__ = default(bool);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unknown names are skipped whole, so extra fields in the input do not stop the
                // read.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            itemId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            availableFromLevel__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 2:
                            amount__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 3:
                            // The list formatter reports the full encoded length, elements
                            // included, through readSize, so the next key is found after the whole
                            // list.
                            price__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 4:
                            buyPrice__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 5:
                            duration__ = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                            break;
                        case 6:
                            available__ = MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Advances past the value just read or skipped; each case above sets readSize
                // before reaching this point.
                offset += readSize;
            }

            // Total span of this message, header included.
            readSize = offset - startOffset;
            // Properties are assigned only after the loop, so a failure partway through the map
            // never yields a partly filled object.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage();
            ____result.ItemId = itemId__;
            ____result.AvailableFromLevel = availableFromLevel__;
            ____result.Amount = amount__;
            ____result.Price = price__;
            ____result.BuyPrice = buyPrice__;
            ____result.Duration = duration__;
            ____result.Available = available__;

            return ____result;
        }
    }
    
    /// <summary>
    /// Maps WorkshopComponentMessage to an eight-entry map that includes a list of IdWithLong
    /// prices and a nested list of WorkshopComponentItemsMessage.
    /// </summary>
    public sealed class WorkshopComponentMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage>
    {
        /// <summary>
        /// Name-to-case lookup; values 0 to 7 must match the case labels in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Encoded keys indexed to match the lookup's values, used by Serialize.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public WorkshopComponentMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ShardId", 0 },
                { "ShardType", 1 },
                { "AvailableFromPlayerLevel", 2 },
                { "TotalAmount", 3 },
                { "TotalPurchasePrices", 4 },
                { "Components", 5 },
                { "DefaultPackId", 6 },
                { "Tier", 7 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardType"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("AvailableFromPlayerLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("TotalAmount"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("TotalPurchasePrices"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Components"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("DefaultPackId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Tier")
            };
        }

        /// <summary>
        /// Returns the bytes written; the nested Components list adds however many bytes its
        /// element formatter writes for each item.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Eight entries still fit the single-byte header; the count must equal the key/value
            // pairs written below.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 8);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // ShardId and ShardType are strings; each one is written as nil when null.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ShardId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ShardType, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.AvailableFromPlayerLevel);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.TotalAmount);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            // TotalPurchasePrices is written by the resolver's formatter for List of IdWithLong.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.TotalPurchasePrices, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // Components is written with the formatter the resolver returns for List of
            // WorkshopComponentItemsMessage, so each element is encoded by whatever formatter that
            // resolver supplies for the element type, such as the one defined above.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>>().Serialize(ref bytes, offset, value.Components, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.DefaultPackId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            // Tier is written last; since reading matches by name, its position does not affect
            // Deserialize.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Tier);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one message and reports its full encoded length, nested component lists included,
        /// through readSize.
        /// </summary>
        public global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The header gives how many key/value pairs to read, whatever form it was written in.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            var shardId__ = default(string);
            var shardType__ = default(string);
            var availableFromPlayerLevel__ = default(int);
            var totalAmount__ = default(int);
            var totalPurchasePrices__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>);
            // Without a Components key, Components stays null rather than an empty list.
            var components__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>);
            var defaultPackId__ = default(string);
            var tier__ = default(int);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unmatched names are skipped whole, nested data included, so the walk stays
                // aligned on the next key.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            shardId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            shardType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            availableFromPlayerLevel__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 3:
                            totalAmount__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 4:
                            totalPurchasePrices__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 5:
                            // The nested list is read through the resolver, and its readSize
                            // covers every element, so the outer walk resumes after the entire
                            // list.
                            components__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 6:
                            defaultPackId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 7:
                            tier__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Each branch has set readSize to the length of its value, which keeps offset on
                // the next key.
                offset += readSize;
            }

            // Span from the map header to the end of the last value.
            readSize = offset - startOffset;
            // Built after the loop through a parameterless constructor and setters; Tier and the
            // counts are 0 when their keys are absent.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage();
            ____result.ShardId = shardId__;
            ____result.ShardType = shardType__;
            ____result.AvailableFromPlayerLevel = availableFromPlayerLevel__;
            ____result.TotalAmount = totalAmount__;
            ____result.TotalPurchasePrices = totalPurchasePrices__;
            ____result.Components = components__;
            ____result.DefaultPackId = defaultPackId__;
            ____result.Tier = tier__;

            return ____result;
        }
    }
    
    /// <summary>
    /// Maps WorkshopComponentStatusMessage to a three-entry map: ShardId, an int32 AvailableAmount
    /// and LastPackId.
    /// </summary>
    public sealed class WorkshopComponentStatusMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage>
    {
        /// <summary>
        /// Name-to-case lookup; values 0 to 2 must match the case labels in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Encoded keys in the same index order as the lookup.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public WorkshopComponentStatusMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "ShardId", 0 },
                { "AvailableAmount", 1 },
                { "LastPackId", 2 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("AvailableAmount"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("LastPackId")
            };
        }

        /// <summary>
        /// Returns the bytes written; a null message is written as one nil byte.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Three pairs follow, and the header count must match them.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ShardId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.AvailableAmount);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // LastPackId is written as nil when null.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.LastPackId, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads a status map; readSize ends as the total bytes consumed.
        /// </summary>
        public global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            // Absent keys leave ShardId and LastPackId null and AvailableAmount 0.
            var shardId__ = default(string);
            var availableAmount__ = default(int);
            var lastPackId__ = default(string);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Names outside the three known keys are skipped whole.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            shardId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            availableAmount__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 2:
                            lastPackId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Advances by the size set in whichever branch ran.
                offset += readSize;
            }

            // Total span of the map, header included.
            readSize = offset - startOffset;
            // The status object is filled only once every entry has been read.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage();
            ____result.ShardId = shardId__;
            ____result.AvailableAmount = availableAmount__;
            ____result.LastPackId = lastPackId__;

            return ____result;
        }
    }
    
    /// <summary>
    /// Maps WorkshopSlotStatusMessage to an eleven-entry map, the largest in this group, mixing
    /// int32 fields, strings, two 64-bit times and a list of IdWithLong skip prices.
    /// </summary>
    public sealed class WorkshopSlotStatusMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>
    {
        /// <summary>
        /// Name-to-case lookup; values 0 to 10 must match the case labels in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Encoded keys indexed to match the lookup's values, written in the order Serialize uses.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public WorkshopSlotStatusMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "SlotId", 0 },
                { "ItemId", 1 },
                { "AvailableFromLevel", 2 },
                { "ShardId", 3 },
                { "ReadyTime", 4 },
                { "Amount", 5 },
                { "SkipPrices", 6 },
                { "LastOrderedItemId", 7 },
                { "SourceShardId", 8 },
                { "SourceShardAmount", 9 },
                { "StartTime", 10 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("SlotId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ItemId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("AvailableFromLevel"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ShardId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ReadyTime"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Amount"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("SkipPrices"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("LastOrderedItemId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("SourceShardId"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("SourceShardAmount"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("StartTime")
            };
        }

        /// <summary>
        /// Returns the bytes written from offset; the size grows with the string lengths and the
        /// SkipPrices list.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Eleven is within the single-byte fixed-map limit of 15, leaving room for four more
            // entries before this header form stops fitting.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 11);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // SlotId is written as an int32 and read back with ReadInt32.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.SlotId);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // ItemId, ShardId, LastOrderedItemId and SourceShardId each go through the string
            // formatter and are written as nil when null.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ItemId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.AvailableFromLevel);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ShardId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            // ReadyTime and StartTime are 64-bit values, written with WriteInt64 and read back
            // with ReadInt64.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.ReadyTime);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.Amount);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            // SkipPrices is written by the resolver's formatter for List of IdWithLong.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Serialize(ref bytes, offset, value.SkipPrices, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.LastOrderedItemId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.SourceShardId, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.SourceShardAmount);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[10]);
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.StartTime);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads a slot status map and reports its full length through readSize, including the
        /// SkipPrices list.
        /// </summary>
        public global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The entry count comes from the input, so maps with fewer keys than the eleven
            // written here are still accepted.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            // Every absent key leaves its property at the default: 0 for the ints and longs, null
            // for the strings and SkipPrices.
            var slotId__ = default(int);
            var itemId__ = default(string);
            var availableFromLevel__ = default(int);
            var shardId__ = default(string);
            var readyTime__ = default(long);
            var amount__ = default(int);
            var skipPrices__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>);
            var lastOrderedItemId__ = default(string);
            var sourceShardId__ = default(string);
            var sourceShardAmount__ = default(int);
            var startTime__ = default(long);

            for (int i = 0; i < length; i++)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Any name outside the eleven known keys is skipped whole by ReadNextBlock.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            slotId__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 1:
                            itemId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            availableFromLevel__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 3:
                            shardId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 4:
                            readyTime__ = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                            break;
                        case 5:
                            amount__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 6:
                            // The list length, elements included, is returned through readSize, so
                            // the walk resumes after the whole list.
                            skipPrices__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.IdWithLong>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 7:
                            lastOrderedItemId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 8:
                            sourceShardId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 9:
                            sourceShardAmount__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 10:
                            startTime__ = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Advances by the size set in whichever branch ran; a branch that left readSize
                // unset would reuse the key's size.
                offset += readSize;
            }

            // Total span from the map header through the last value.
            readSize = offset - startOffset;
            // All eleven properties are assigned after the loop, so each holds either the last
            // value read for its key or its default.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage();
            ____result.SlotId = slotId__;
            ____result.ItemId = itemId__;
            ____result.AvailableFromLevel = availableFromLevel__;
            ____result.ShardId = shardId__;
            ____result.ReadyTime = readyTime__;
            ____result.Amount = amount__;
            ____result.SkipPrices = skipPrices__;
            ____result.LastOrderedItemId = lastOrderedItemId__;
            ____result.SourceShardId = sourceShardId__;
            ____result.SourceShardAmount = sourceShardAmount__;
            ____result.StartTime = startTime__;

            return ____result;
        }
    }
    
}

/*
 * Encodes WorkshopMessage objects as a 14-entry MessagePack map keyed by member name and decodes
 * such maps back. Three int level and experience values are written directly by MessagePackBinary;
 * the wallet state, five lists of workshop entries, the level-up message, the video ad state, the
 * constants, analyticBundle and completedQuests are each delegated to the formatter the resolver
 * supplies for their declared type. The constructor's key lookup and pre-encoded key array share
 * one index order, which is also the write order in Serialize and the case numbering in
 * Deserialize. Decoding accepts any key order, skips unknown keys, and builds the result only
 * after the map is fully read.
 */
using MessagePack;
using MessagePack.Formatters;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    /// <summary>
    /// Apart from the two read-only tables set in the constructor it keeps no state, so each call
    /// depends only on its arguments.
    /// </summary>
    public sealed class WorkshopMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.WorkshopMessage>
    {
        /// <summary>
        /// Turns the raw bytes of an incoming key into an index 0–13 that selects a case in
        /// Deserialize; keys are compared byte for byte, so the lowercase "analyticBundle" and the
        /// PascalCase names must be matched exactly.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public WorkshopMessageFormatter()
        {
            // Positions here must line up with the array below and with the case labels; inserting
            // a key in the middle means renumbering every later entry and case.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "WorkshopLevel", 0 }
                , { "WorkshopExperience", 1 }
                , { "WorkshopLevelUpExperience", 2 }
                , { "PlayerWalletState", 3 }
                , { "Components", 4 }
                , { "ComponentStatus", 5 }
                , { "Slots", 6 }
                , { "ConversionSlots", 7 }
                , { "LevelUpMessage", 8 }
                , { "LastOrders", 9 }
                , { "VideoAd", 10 }
                , { "Constants", 11 }
                , { "analyticBundle", 12 }
                , { "completedQuests", 13 }
            };
            
            // Keys are encoded once here so that each Serialize call only copies bytes.
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopLevel")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopExperience")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("WorkshopLevelUpExperience")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("PlayerWalletState")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("Components")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("ComponentStatus")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("Slots")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("ConversionSlots")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("LevelUpMessage")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("LastOrders")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("VideoAd")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("Constants")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")
            };
        }

        /// <summary>
        /// Writes one map at offset and returns the bytes added; through the ref parameter the
        /// buffer may be replaced by a larger copy.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.WorkshopMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null message costs one nil byte and reads back as null.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;

            // Fourteen pairs follow, one below the 15-entry ceiling of a fixed map header; a
            // further member would need a header that can hold a larger count.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 14);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // The three int members take 1 to 5 bytes each, depending on size: a level of 3 fits
            // in 1 byte, an experience of 1000 needs 3.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.WorkshopLevel);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.WorkshopExperience);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.WorkshopLevelUpExperience);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // Nested message types are written by the resolver's formatter for that type;
            // GetFormatterWithVerify throws if the resolver has none rather than returning null.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Player.PlayerWalletState>().Serialize(ref bytes, offset, value.PlayerWalletState, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // Lists are passed whole to the resolver's List<T> formatter, which decides how the
            // elements and a null list are written.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage>>().Serialize(ref bytes, offset, value.Components, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage>>().Serialize(ref bytes, offset, value.ComponentStatus, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>>().Serialize(ref bytes, offset, value.Slots, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            // ConversionSlots has the same declared type as Slots, so both use the same formatter
            // and are told apart only by their keys.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>>().Serialize(ref bytes, offset, value.ConversionSlots, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage>().Serialize(ref bytes, offset, value.LevelUpMessage, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage>>().Serialize(ref bytes, offset, value.LastOrders, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>().Serialize(ref bytes, offset, value.VideoAd, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Workshop.WorkshopConstants>().Serialize(ref bytes, offset, value.Constants, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            // completedQuests uses Collection<string>, a different type from the List<T> members
            // above, so it resolves to its own formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Serialize(ref bytes, offset, value.completedQuests, formatterResolver);
            // Total written, from the map header through the completedQuests value.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.WorkshopMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // One nil byte stands for a null message; readSize is set to 1 so the caller steps
            // over it.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // Reads the map header in whatever size form the input uses and stores its length in
            // readSize for the next line.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            // Each local starts at 0 or null; a key the input lacks keeps that default, and it is
            // still assigned to the new object after the loop, replacing any value the constructor
            // set.
            int ____result__WorkshopLevel = default(int);
            int ____result__WorkshopExperience = default(int);
            int ____result__WorkshopLevelUpExperience = default(int);
            global::BattleMechs.Client.Message.Player.PlayerWalletState ____result__PlayerWalletState = default(global::BattleMechs.Client.Message.Player.PlayerWalletState);
            System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage> ____result__Components = default(System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage>);
            System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage> ____result__ComponentStatus = default(System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage>);
            System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage> ____result__Slots = default(System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>);
            System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage> ____result__ConversionSlots = default(System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>);
            global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage ____result__LevelUpMessage = default(global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage);
            System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage> ____result__LastOrders = default(System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage>);
            global::BattleMechs.Client.Message.VideoAdStateMessage ____result__VideoAd = default(global::BattleMechs.Client.Message.VideoAdStateMessage);
            global::BattleMechs.Client.Message.Workshop.WorkshopConstants ____result__Constants = default(global::BattleMechs.Client.Message.Workshop.WorkshopConstants);
            global::BattleMechs.Client.Message.AnalyticBundle ____result__analyticBundle = default(global::BattleMechs.Client.Message.AnalyticBundle);
            global::BattleMechs.Client.Message.Collection<string> ____result__completedQuests = default(global::BattleMechs.Client.Message.Collection<string>);
            
            // Each pass handles one pair: offset moves past the key inside the body, and past the
            // value via readSize in the increment clause, so every branch must leave readSize
            // equal to its value's length.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // Reads the key as a segment of the input buffer, without building a string.
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int _;
                // For keys not in the table, ReadNextBlock returns the length of the following
                // value, nested structures included, so skipping it keeps the loop on the next
                // key.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out _))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // Input order is free; if a key repeats, the last occurrence is kept because each
                // case only assigns.
                switch (_)
                {
                    case 0 :
                        // ReadInt32 takes the integer at whatever width it was encoded.
                        ____result__WorkshopLevel = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 1 :
                        ____result__WorkshopExperience = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 2 :
                        ____result__WorkshopLevelUpExperience = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 3 :
                        // Nested formatters report their own byte length through readSize, which
                        // is how the loop skips their contents.
                        ____result__PlayerWalletState = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Player.PlayerWalletState>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 4 :
                        ____result__Components = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 5 :
                        ____result__ComponentStatus = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 6 :
                        ____result__Slots = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 7 :
                        // Same formatter as for Slots, reached through a different key.
                        ____result__ConversionSlots = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 8 :
                        ____result__LevelUpMessage = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 9 :
                        ____result__LastOrders = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 10 :
                        ____result__VideoAd = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 11 :
                        ____result__Constants = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Workshop.WorkshopConstants>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 12 :
                        ____result__analyticBundle = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 13 :
                        // Last key index; its value is read like the others and placed by the loop
                        // increment.
                        ____result__completedQuests = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }
            
            // Bytes consumed from the header to the last value, so the caller can read on from the
            // next position.
            readSize = offset - startOffset;
            // The result is built only after every pair has been read, which needs a public
            // parameterless constructor on WorkshopMessage and settable members.
            var ____result = new global::BattleMechs.Client.Message.WorkshopMessage();
            ____result.WorkshopLevel = ____result__WorkshopLevel;
            ____result.WorkshopExperience = ____result__WorkshopExperience;
            ____result.WorkshopLevelUpExperience = ____result__WorkshopLevelUpExperience;
            ____result.PlayerWalletState = ____result__PlayerWalletState;
            ____result.Components = ____result__Components;
            ____result.ComponentStatus = ____result__ComponentStatus;
            ____result.Slots = ____result__Slots;
            ____result.ConversionSlots = ____result__ConversionSlots;
            ____result.LevelUpMessage = ____result__LevelUpMessage;
            ____result.LastOrders = ____result__LastOrders;
            ____result.VideoAd = ____result__VideoAd;
            ____result.Constants = ____result__Constants;
            ____result.analyticBundle = ____result__analyticBundle;
            ____result.completedQuests = ____result__completedQuests;
            return ____result;
        }
    }
}

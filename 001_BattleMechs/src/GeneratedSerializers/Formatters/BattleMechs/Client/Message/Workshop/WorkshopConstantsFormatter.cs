/*
 * Converts a WorkshopConstants object to and from a MessagePack map of eight named entries. These
 * are one nested Double2DListMessage, six doubles and one long. Serialize writes every entry in a
 * fixed order from pre-encoded keys, and the nested object goes through a formatter from the
 * resolver. Deserialize reads entries in any order, skips unknown keys, and keeps zero for any
 * number whose key is absent. The two static tables tie each key name to one number, and that
 * number drives both the write order and the switch in Deserialize.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop
{
    using global::System;
    using global::MessagePack;

    public sealed class WorkshopConstantsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopConstants>
    {
        /// <summary>
        /// The numbers must match the indexes in ____stringByteKeys and the case labels below.
        /// Renumbering one without the others sends values to the wrong fields.
        /// </summary>
        private static readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
        {
            { "Double2DListMessage", 0 },
            { "TimeModifier", 1 },
            { "SellPriceModifier", 2 },
            { "PriceModifier", 3 },
            { "Commission", 4 },
            { "MinConversionPrice", 5 },
            { "HardToSoftExchangeRate", 6 },
            { "CancelCoefficient", 7 },
        };

        /// <summary>
        /// Keys stored as finished MessagePack strings, copied verbatim by Serialize in index
        /// order.
        /// </summary>
        private static readonly byte[][] ____stringByteKeys = new []
        {
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Double2DListMessage"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("TimeModifier"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("SellPriceModifier"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("PriceModifier"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Commission"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("MinConversionPrice"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("HardToSoftExchangeRate"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("CancelCoefficient"),
        };

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopConstants value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Eight pairs fit the short map header, giving the single byte 0x88, and the count
            // must equal the eight writes that follow.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 8);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The nested value goes through the resolver's formatter for its type. A null nested
            // value is expected to come out as nil, so the pair is still written and the count
            // holds.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Double2DListMessage>().Serialize(ref bytes, offset, value.Double2DListMessage, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // Each double is written in MessagePack's float encoding, so no precision is lost
            // between the two ends.
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.TimeModifier);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.SellPriceModifier);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.PriceModifier);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.Commission);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            // Only MinConversionPrice is an integer here, and it goes through the integer writer
            // rather than the float one.
            offset += global::MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.MinConversionPrice);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.HardToSoftExchangeRate);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.CancelCoefficient);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Workshop.WorkshopConstants Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker is one byte, so readSize is 1 and the result is null.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // Defaults apply to any key the input omits. A map holding only "Commission", for
            // example, yields zero for every other number and a null nested object.
            global::BattleMechs.Client.Message.Double2DListMessage __Double2DListMessage__ = default(global::BattleMechs.Client.Message.Double2DListMessage);
            double __TimeModifier__ = default(double);
            double __SellPriceModifier__ = default(double);
            double __PriceModifier__ = default(double);
            double __Commission__ = default(double);
            long __MinConversionPrice__ = default(long);
            double __HardToSoftExchangeRate__ = default(double);
            double __CancelCoefficient__ = default(double);

            // The step clause moves offset past the value just read, using readSize as set by the
            // chosen branch.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unknown keys have their value skipped whole, so input with extra entries still
                // parses.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // The nested formatter reports in readSize the full size of the nested
                        // object, however large.
                        __Double2DListMessage__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Double2DListMessage>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __TimeModifier__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 2:
                        __SellPriceModifier__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 3:
                        __PriceModifier__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 4:
                        __Commission__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 5:
                        // Read as a 64-bit integer, matching the integer writer in Serialize.
                        __MinConversionPrice__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 6:
                        __HardToSoftExchangeRate__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    case 7:
                        __CancelCoefficient__ = global::MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            
            // Covers the map header and every key/value pair, so an enclosing reader can continue
            // after this map.
            readSize = offset - startOffset;
            
            // Assigned only after the loop, so the object is created once and its setters run once
            // each, in a fixed order.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopConstants();
            ____result.Double2DListMessage = __Double2DListMessage__;
            ____result.TimeModifier = __TimeModifier__;
            ____result.SellPriceModifier = __SellPriceModifier__;
            ____result.PriceModifier = __PriceModifier__;
            ____result.Commission = __Commission__;
            ____result.MinConversionPrice = __MinConversionPrice__;
            ____result.HardToSoftExchangeRate = __HardToSoftExchangeRate__;
            ____result.CancelCoefficient = __CancelCoefficient__;
            return ____result;
        }
    }
}

/*
 * Turns ProductMessage objects into a 13-entry MessagePack map keyed by member names and reads
 * such maps back. The constructor builds a byte-level key lookup for reading and pre-encoded keys
 * for writing, both in one index order. Serialize writes price, amount and disabledByServer with
 * MessagePackBinary's own double, int and bool writers, and sends the nine string members and
 * localizedPrices through formatters taken from the resolver. Deserialize accepts the keys in any
 * order, skips any it does not recognise, and fills a new ProductMessage only once the whole map
 * has been consumed.
 */
using MessagePack;
using MessagePack.Formatters;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class ProductMessageFormatter : IMessagePackFormatter<global::BattleMechs.Client.Message.ProductMessage>
    {
        /// <summary>
        /// Key bytes to index 0–12; each index must equal the matching case label in Deserialize
        /// and the slot of the same key in ____stringByteKeys.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Pre-encoded MessagePack strings in the same order as ____keyMapping; Serialize indexes
        /// into them by position, so an entry moved here without moving its write call would label
        /// the wrong value.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public ProductMessageFormatter()
        {
            // Lookup runs directly on the raw UTF-8 bytes of a key read from input, so matching is
            // exact and case-sensitive: "Price" would not find index 8.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "sku", 0 }
                , { "title", 1 }
                , { "pluralTitle", 2 }
                , { "description", 3 }
                , { "imageUrl", 4 }
                , { "usdPrice", 5 }
                , { "curr", 6 }
                , { "priceText", 7 }
                , { "price", 8 }
                , { "localizedPrices", 9 }
                , { "productType", 10 }
                , { "amount", 11 }
                , { "disabledByServer", 12 }
            };
            
            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("sku")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("title")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("pluralTitle")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("description")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("imageUrl")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("usdPrice")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("curr")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("priceText")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("price")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("localizedPrices")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("productType")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("amount")
                , MessagePack.MessagePackBinary.GetEncodedStringBytes("disabledByServer")
            };
        }

        /// <summary>
        /// Returns the byte count written starting at offset; the caller's array may be swapped for
        /// a larger one through the ref parameter.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.ProductMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // A null product is written as a single nil byte, which Deserialize maps back to
                // null.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;

            // The 13 here must match the 13 key/value pairs below; a fixed map header allows at
            // most 15, so only two more members fit before another header form is needed.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 13);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // String members go through the resolver's string formatter; GetFormatterWithVerify
            // throws instead of returning null when the resolver has no formatter for the type.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.sku, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.title, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.pluralTitle, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.description, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.imageUrl, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.usdPrice, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.curr, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.priceText, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            // price is a double and always takes 9 bytes (type byte plus 8), unlike usdPrice and
            // priceText, which are written as strings.
            offset += MessagePack.MessagePackBinary.WriteDouble(ref bytes, offset, value.price);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            // The element type of localizedPrices is handled by whatever formatter the resolver
            // returns for Collection<PriceInfoMessage>.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.PriceInfoMessage>>().Serialize(ref bytes, offset, value.localizedPrices, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.productType, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            // WriteInt32 picks the shortest integer form for the value, so amount 5 takes 1 byte,
            // 200 takes 2 and 300 takes 3.
            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.amount);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            // Booleans take exactly one byte.
            offset += MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.disabledByServer);
            // Difference from startOffset covers the map header, every key and every value.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.ProductMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil byte in place of a map yields null and a readSize of 1.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // Reads whichever map header form the input uses and leaves its size in readSize so
            // the next line steps past it.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            // Every result starts at its type's default; any key absent from the input keeps that
            // null, 0 or false, which is then assigned over the fields of the new object.
            string ____result__sku = default(string);
            string ____result__title = default(string);
            string ____result__pluralTitle = default(string);
            string ____result__description = default(string);
            string ____result__imageUrl = default(string);
            string ____result__usdPrice = default(string);
            string ____result__curr = default(string);
            string ____result__priceText = default(string);
            double ____result__price = 0D;
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.PriceInfoMessage> ____result__localizedPrices = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.PriceInfoMessage>);
            string ____result__productType = default(string);
            int ____result__amount = 0;
            bool ____result__disabledByServer = default(bool);
            
            // One key/value pair per pass: the key's length is added in the body, and the length
            // of the value that follows is added by the loop's increment from readSize.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // Yields a segment over the input buffer rather than a new string, so looking up
                // the key allocates nothing.
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int _;
                // An unrecognised key still has a value after it; ReadNextBlock measures that
                // whole value, nested structures included, so it can be skipped and the next key
                // lines up.
                if (!this.____keyMapping.TryGetValueSafe(stringKey, out _))
                {
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                
                // Keys may appear in any order, and a repeated key simply overwrites the earlier
                // value.
                switch (_)
                {
                    case 0 :
                        ____result__sku = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 1 :
                        ____result__title = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 2 :
                        ____result__pluralTitle = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 3 :
                        ____result__description = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 4 :
                        ____result__imageUrl = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 5 :
                        ____result__usdPrice = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 6 :
                        ____result__curr = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 7 :
                        ____result__priceText = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 8 :
                        // ReadDouble sets readSize to the width of the number as encoded, which
                        // the loop increment then adds.
                        ____result__price = MessagePack.MessagePackBinary.ReadDouble(bytes, offset, out readSize);
                        continue;
                    case 9 :
                        ____result__localizedPrices = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.PriceInfoMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 10 :
                        ____result__productType = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 11 :
                        // ReadInt32 reads the number in whatever integer width was encoded.
                        ____result__amount = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 12 :
                        ____result__disabledByServer = MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        continue;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }
            
            // Total bytes from the map header through the last value, letting a caller resume
            // reading right after this product.
            readSize = offset - startOffset;
            // The object is created only after the map is fully read, so ProductMessage needs a
            // public parameterless constructor and settable members.
            var ____result = new global::BattleMechs.Client.Message.ProductMessage();
            ____result.sku = ____result__sku;
            ____result.title = ____result__title;
            ____result.pluralTitle = ____result__pluralTitle;
            ____result.description = ____result__description;
            ____result.imageUrl = ____result__imageUrl;
            ____result.usdPrice = ____result__usdPrice;
            ____result.curr = ____result__curr;
            ____result.priceText = ____result__priceText;
            ____result.price = ____result__price;
            ____result.localizedPrices = ____result__localizedPrices;
            ____result.productType = ____result__productType;
            ____result.amount = ____result__amount;
            ____result.disabledByServer = ____result__disabledByServer;
            return ____result;
        }
    }
}

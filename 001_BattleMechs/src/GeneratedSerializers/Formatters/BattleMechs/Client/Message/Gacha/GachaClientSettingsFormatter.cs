/*
 * Converts GachaClientSettings to and from a MessagePack map keyed by property name, with three
 * entries: Gachas, PermaGachaBonusSettings and Popups. The constructor builds two tables in the
 * same index order: a key-to-index lookup used when reading, and pre-encoded key strings used when
 * writing. Serialize writes the map header, then each key followed by its value, and hands every
 * member to the formatter the resolver supplies. Deserialize reads the entries in whatever order
 * they arrive, holds them in locals, and builds the object only after the whole map has been
 * consumed.
 */
using MessagePack;
using MessagePack.Formatters;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha;
using BattleMechs.Client.Message.Popup;

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Gacha
{
    public sealed class GachaClientSettingsFormatter : IMessagePackFormatter<GachaClientSettings>
    {
        /// <summary>
        /// Matches the UTF-8 bytes of each known key to its index, so Deserialize can identify keys
        /// without building strings. These indices must line up with the positions in
        /// ____stringByteKeys and with the switch cases below.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public GachaClientSettingsFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "Gachas", 0 },
                { "PermaGachaBonusSettings", 1 },
                { "Popups", 2 },
            };

            // Each entry is the complete MessagePack string encoding, header included, so
            // Serialize can copy it verbatim. "Gachas" has six ASCII characters and becomes 7
            // bytes: a one-byte short-string header plus the text.
            ____stringByteKeys = new byte[][]{
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Gachas"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("PermaGachaBonusSettings"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Popups"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, GachaClientSettings value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // The single-byte map header can only hold counts up to 15, and 3 fits. The count must
            // equal the number of key/value pairs written below, so adding a property means
            // raising it here too.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<GachaContainerSettings>>().Serialize(ref bytes, offset, value.Gachas, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<PermaGachaBonusSettings>().Serialize(ref bytes, offset, value.PermaGachaBonusSettings, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<Collection<PopupMessage>>().Serialize(ref bytes, offset, value.Popups, formatterResolver);
            // Returns the number of bytes written, not the new offset. The array may have been
            // enlarged by the writes, which is why it is passed by ref.
            return offset - startOffset;
        }

        public GachaClientSettings Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil takes a single byte, so one byte is reported as consumed and null is returned.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            Collection<GachaContainerSettings> __Gachas__ = default(Collection<GachaContainerSettings>);
            PermaGachaBonusSettings __PermaGachaBonusSettings__ = default(PermaGachaBonusSettings);
            Collection<PopupMessage> __Popups__ = default(Collection<PopupMessage>);

            for (int i = 0; i < length; i++)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // A key this type does not declare has its value skipped whole by ReadNextBlock,
                // which keeps the loop aligned on the next key.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            __Gachas__ = formatterResolver.GetFormatterWithVerify<Collection<GachaContainerSettings>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            __PermaGachaBonusSettings__ = formatterResolver.GetFormatterWithVerify<PermaGachaBonusSettings>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            __Popups__ = formatterResolver.GetFormatterWithVerify<Collection<PopupMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Every branch sets readSize to the encoded size of the value it handled, so this
                // advance lands on the next key. If a key appears twice, the later value
                // overwrites the earlier one.
                offset += readSize;
            }

            readSize = offset - startOffset;
            // Keys absent from the input leave their members at default, which is null for all
            // three members here.
            var ____result = new GachaClientSettings();
            ____result.Gachas = __Gachas__;
            ____result.PermaGachaBonusSettings = __PermaGachaBonusSettings__;
            ____result.Popups = __Popups__;
            return ____result;
        }
    }
}

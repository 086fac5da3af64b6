/*
 * Converts RegularChestStatusMessage to and from a three-entry MessagePack map keyed by property
 * names. The three values are a RegularChestInfoLite, a collection of ChestRewardMessage and an
 * IdWithLong. A formatter obtained from the resolver encodes and decodes each of them, so this
 * formatter only frames them with keys. Deserialize matches keys through a byte lookup built in
 * the constructor. It tolerates any order, missing keys and unknown keys, and assigns the
 * properties to a fresh instance after the map ends.
 */
using MessagePack;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Chest
{
    public sealed class RegularChestStatusMessageFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Chest.RegularChestStatusMessage>
    {
        /// <summary>
        /// Turns an incoming key's bytes into 0, 1 or 2, the same numbers used by the encoded-key
        /// array and by the switch in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Encoded forms of the three key names, written verbatim before each value.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public RegularChestStatusMessageFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "RegularChestInfoLite", 0 },
                { "ChestRewardMessages", 1 },
                { "Division", 2 },
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePack.MessagePackBinary.GetEncodedStringBytes("RegularChestInfoLite"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("ChestRewardMessages"),
                MessagePack.MessagePackBinary.GetEncodedStringBytes("Division"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Chest.RegularChestStatusMessage value, MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // Null is encoded as one nil byte.
                return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // The header count 3 has to equal the pairs written next; the fixmap header is a
            // single byte.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // The resolver must supply a formatter for each nested type; GetFormatterWithVerify
            // throws when the resolver returns none.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Chest.RegularChestInfoLite>().Serialize(ref bytes, offset, value.RegularChestInfoLite, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // Each nested formatter returns its own written length, which moves offset to where
            // the next key goes.
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Chest.ChestRewardMessage>>().Serialize(ref bytes, offset, value.ChestRewardMessages, formatterResolver);
            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Serialize(ref bytes, offset, value.Division, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Chest.RegularChestStatusMessage Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Reading one nil byte means the message was null.
            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The entry count from the header drives the loop, not the three known fields.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Each stays null if its key never appears in the data.
            global::BattleMechs.Client.Message.Chest.RegularChestInfoLite __RegularChestInfoLite__ = default(global::BattleMechs.Client.Message.Chest.RegularChestInfoLite);
            global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Chest.ChestRewardMessage> __ChestRewardMessages__ = default(global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Chest.ChestRewardMessage>);
            global::BattleMechs.Client.Message.IdWithLong __Division__ = default(global::BattleMechs.Client.Message.IdWithLong);

            // readSize holds the key size inside the body and then the value size, which the loop
            // increment adds.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Values under unknown keys are skipped as one element, nested content
                    // included.
                    readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // Nested decoding reports its own consumed length through readSize, so the
                        // offset advances by exactly the encoded size of the RegularChestInfoLite,
                        // however large.
                        __RegularChestInfoLite__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Chest.RegularChestInfoLite>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __ChestRewardMessages__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.Chest.ChestRewardMessage>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __Division__ = formatterResolver.GetFormatterWithVerify<global::BattleMechs.Client.Message.IdWithLong>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total consumed bytes, header included.
            readSize = offset - startOffset;

            // The instance is created only after every entry is read; repeated keys keep the last
            // value.
            var __result__ = new global::BattleMechs.Client.Message.Chest.RegularChestStatusMessage();
            __result__.RegularChestInfoLite = __RegularChestInfoLite__;
            __result__.ChestRewardMessages = __ChestRewardMessages__;
            __result__.Division = __Division__;

            return __result__;
        }
    }
}

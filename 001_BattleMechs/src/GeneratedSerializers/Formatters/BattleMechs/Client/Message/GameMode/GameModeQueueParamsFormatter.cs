/*
 * Converts a GameModeQueueParams object to and from a MessagePack map of eleven named entries:
 * booleans, strings, a nullable long and a list of strings. Serialize writes every entry in a
 * fixed order, null ones included, so the output always has all eleven keys. Deserialize reads
 * keys in whatever order they arrive and matches each against the shared key table. It skips
 * entries it does not recognise and builds the object only after the whole map has been consumed.
 * Strings, the nullable long and the list are handled by formatters fetched from the resolver, so
 * those formatters must be registered there.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.GameMode
{
    using global::System;
    using global::MessagePack;

    public sealed class GameModeQueueParamsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.GameMode.GameModeQueueParams>
    {
        /// <summary>
        /// The numbers 0 to 10 must match both the indexes in ____stringByteKeys and the case
        /// labels in Deserialize. Adding a property means extending all three together and raising
        /// the header count in Serialize.
        /// </summary>
        private static readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
        {
            { "LeagueScoresEnabled", 0 },
            { "NewEnabled", 1 },
            { "PictureId", 2 },
            { "DescriptionKey", 3 },
            { "ButtonKey", 4 },
            { "ColorScheme", 5 },
            { "TimeFinishMs", 6 },
            { "IconSize", 7 },
            { "ShowTimer", 8 },
            { "GameType", 9 },
            { "Modes", 10 },
        };

        /// <summary>
        /// Pre-encoded key strings in the same order as the numbers in ____keyMapping. Serialize
        /// picks them by index.
        /// </summary>
        private static readonly byte[][] ____stringByteKeys = new []
        {
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("LeagueScoresEnabled"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("NewEnabled"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("PictureId"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("DescriptionKey"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ButtonKey"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ColorScheme"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("TimeFinishMs"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("IconSize"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ShowTimer"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("GameType"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Modes"),
        };

        /// <summary>
        /// The writers can enlarge and replace the buffer, which is why it is passed by ref. The
        /// return value is the number of bytes this call appended after offset.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.GameMode.GameModeQueueParams value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // Eleven entries still fit the short map header's limit of 15, giving the single byte
            // 0x8B. The count must match the eleven pairs written below, or a reader will
            // mis-frame everything after this map.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 11);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.LeagueScoresEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.NewEnabled);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // The string formatter writes nil for a null string, so a null PictureId still
            // produces a key/value pair and keeps the header count right.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.PictureId, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.DescriptionKey, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ButtonKey, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.ColorScheme, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            // A null TimeFinishMs is written as nil and read back as null, so "no value" stays
            // distinct from zero.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Nullable<long>>().Serialize(ref bytes, offset, value.TimeFinishMs, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.IconSize, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.ShowTimer);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[9]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.GameType, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[10]);
            // The list formatter writes each string in order, or nil when Modes is null.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref bytes, offset, value.Modes, formatterResolver);
            // The byte count written, measured from the start position because the buffer may have
            // been replaced and offset has moved.
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.GameMode.GameModeQueueParams Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A null object is the one-byte nil marker, so readSize is 1 and no map is read.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // Reads the entry count and sets readSize to the header's length, which the next line
            // uses to step past it.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            // Each local holds its default until its key appears. A map without "ShowTimer", for
            // example, yields ShowTimer false, and one without "Modes" yields a null list.
            bool __LeagueScoresEnabled__ = default(bool);
            bool __NewEnabled__ = default(bool);
            string __PictureId__ = default(string);
            string __DescriptionKey__ = default(string);
            string __ButtonKey__ = default(string);
            string __ColorScheme__ = default(string);
            global::System.Nullable<long> __TimeFinishMs__ = default(global::System.Nullable<long>);
            string __IconSize__ = default(string);
            bool __ShowTimer__ = default(bool);
            string __GameType__ = default(string);
            global::System.Collections.Generic.List<string> __Modes__ = default(global::System.Collections.Generic.List<string>);

            // The step clause adds the size of the value read in that pass. Every path through the
            // body, the skip path included, must leave readSize holding that value's size.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // Returns the key's raw bytes as a segment of the buffer, so matching the key
                // needs no string allocation.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                // offset now points at the value paired with this key.
                offset += readSize;
                int key;
                // Unknown keys are skipped rather than rejected. For a key "Extra" holding true,
                // the key read consumes 6 bytes, ReadNextBlock gives 1 for the boolean, and the
                // step moves past it with no field set.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __LeagueScoresEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 1:
                        __NewEnabled__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 2:
                        __PictureId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __DescriptionKey__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __ButtonKey__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        __ColorScheme__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 6:
                        // Reads either an integer or nil, leaving __TimeFinishMs__ as a long or as
                        // null.
                        __TimeFinishMs__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<long>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 7:
                        __IconSize__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 8:
                        __ShowTimer__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 9:
                        __GameType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        __Modes__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            
            // For an empty map (the byte 0x80), length is 0, the loop never runs, readSize becomes
            // 1 and every field keeps its default.
            readSize = offset - startOffset;
            
            // The object is built only after the loop, through a parameterless constructor and
            // property setters. A read that throws partway therefore returns no partly filled
            // object.
            var ____result = new global::BattleMechs.Client.Message.GameMode.GameModeQueueParams();
            ____result.LeagueScoresEnabled = __LeagueScoresEnabled__;
            ____result.NewEnabled = __NewEnabled__;
            ____result.PictureId = __PictureId__;
            ____result.DescriptionKey = __DescriptionKey__;
            ____result.ButtonKey = __ButtonKey__;
            ____result.ColorScheme = __ColorScheme__;
            ____result.TimeFinishMs = __TimeFinishMs__;
            ____result.IconSize = __IconSize__;
            ____result.ShowTimer = __ShowTimer__;
            ____result.GameType = __GameType__;
            ____result.Modes = __Modes__;
            return ____result;
        }
    }
}

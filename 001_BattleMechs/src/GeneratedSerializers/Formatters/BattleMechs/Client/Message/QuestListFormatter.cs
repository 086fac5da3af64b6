/*
 * Converts QuestList objects to and from MessagePack maps of nine named entries: two skip
 * counters, a quest collection, video-ad state, a next-update time, clan league data, a reward
 * list, an analytic bundle and completed quest names. The constructor pairs each key name with one
 * index in a lookup used for reading and in a byte table used for writing. Serialize writes all
 * nine pairs in index order. Deserialize reads keys in any order, skips unknown ones and leaves
 * missing fields at their constructor defaults.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message
{
    public sealed class QuestListFormatter : MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.QuestList>

    {

        /// <summary>
        /// Maps the exact UTF-8 bytes of an incoming key to index 0–8, so a key that differs in
        /// letter case, such as "videoAd", is treated as unknown.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;

        /// <summary>
        /// Holds complete MessagePack-encoded key strings, indexed the same way as the mapping, so
        /// they can be copied into the output unchanged.
        /// </summary>
        readonly byte[][] ____stringByteKeys;


        public QuestListFormatter()

        {

            // The order here must match the byte table below and the cases in Deserialize, because
            // all three share these indices.
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()

            {

                { "freeSkips", 0 }

                , { "skipPrice", 1 }

                , { "quests", 2 }

                , { "VideoAd", 3 }

                , { "NextUpdate", 4 }

                , { "ClanLeague", 5 }

                , { "ClanLeagueUpdateRewards", 6 }

                , { "analyticBundle", 7 }

                , { "completedQuests", 8 }

            }

;

            this.____stringByteKeys = new byte[][]

            {

                MessagePack.MessagePackBinary.GetEncodedStringBytes("freeSkips")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("skipPrice")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("quests")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("VideoAd")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("NextUpdate")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("ClanLeague")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("ClanLeagueUpdateRewards")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("analyticBundle")

                , MessagePack.MessagePackBinary.GetEncodedStringBytes("completedQuests")

            }

;

        }


        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.QuestList value, MessagePack.IFormatterResolver formatterResolver)

        {

            // A null list is written as one nil byte and the method returns 1.
            if (value == null) return MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            

            var startOffset = offset;

            // This writes the count into a single header byte, which is a valid fixmap header only
            // for counts up to 15. Nine fits, but growing past 15 fields would need the general
            // map header writer. The count must also equal the number of pairs written below.
            offset += MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 9);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.freeSkips);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);

            offset += MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.skipPrice);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);

            // The quests are written by the resolver's formatter for Collection<QuestInfo>, so the
            // layout of each element comes from whatever formatter the resolver supplies for that
            // type.
            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.QuestInfo>>(formatterResolver).Serialize(ref bytes, offset, value.quests, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>(formatterResolver).Serialize(ref bytes, offset, value.VideoAd, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);

            // NextUpdate is a 64-bit integer written in the shortest MessagePack form that holds
            // it.
            offset += MessagePack.MessagePackBinary.WriteInt64(ref bytes, offset, value.NextUpdate);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref bytes, offset, value.ClanLeague, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>(formatterResolver).Serialize(ref bytes, offset, value.ClanLeagueUpdateRewards, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>(formatterResolver).Serialize(ref bytes, offset, value.analyticBundle, formatterResolver);

            offset += MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);

            offset += MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>(formatterResolver).Serialize(ref bytes, offset, value.completedQuests, formatterResolver);

            // Returns the bytes written from startOffset, including the header and all nine keys.
            return offset - startOffset;

        }


        /// <summary>
        /// Reads one QuestList and sets readSize to the total bytes consumed, so a caller can
        /// continue right after it.
        /// </summary>
        public global::BattleMechs.Client.Message.QuestList Deserialize(byte[] bytes, int offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)

        {

            if (MessagePack.MessagePackBinary.IsNil(bytes, offset))

            {

                // A nil value is a single byte, so one byte is consumed and null is returned.
                readSize = 1;

                return null;

            }


            var startOffset = offset;

            // The loop runs over the count the payload declares, not the nine keys known here.
            var length = MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);

            offset += readSize;

            

            var ____result = new global::BattleMechs.Client.Message.QuestList();


            for (int i = 0; i < length; i++)

            {

                var key = MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);

                offset += readSize;

                int keyMapping;

                if (!this.____keyMapping.TryGetValueSafe(key, out keyMapping))

                {

                    // The whole value of an unknown key is skipped, including nested structures,
                    // so the next read starts at a key.
                    offset += MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);

                    // readSize still holds the key's length here, so skipping the shared add below
                    // is what keeps offset from moving twice.
                    continue;

                }


                // Keys may come in any order, and a repeated key overwrites the value read
                // earlier.
                switch (keyMapping)

                {

                    case 0:

                        ____result.freeSkips = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 1:

                        ____result.skipPrice = MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);

                        break;

                    case 2:

                        // Each element of the collection is read by the resolver's
                        // Collection<QuestInfo> formatter, which reports the collection's full
                        // size in readSize.
                        ____result.quests = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<global::BattleMechs.Client.Message.QuestInfo>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 3:

                        ____result.VideoAd = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.VideoAdStateMessage>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 4:

                        ____result.NextUpdate = MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);

                        break;

                    case 5:

                        ____result.ClanLeague = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 6:

                        ____result.ClanLeagueUpdateRewards = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 7:

                        ____result.analyticBundle = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.AnalyticBundle>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    case 8:

                        ____result.completedQuests = MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::BattleMechs.Client.Message.Collection<string>>(formatterResolver).Deserialize(bytes, offset, formatterResolver, out readSize);

                        break;

                    default:

                        // This skips the value of any index that has no case, setting readSize so
                        // the shared advance below keeps offset aligned.
                        readSize = MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);

                        break;

                }

                // readSize now holds the size of the value just handled.
                offset += readSize;

            }


            // The total consumed covers the map header plus every key and value, including skipped
            // ones.
            readSize = offset - startOffset;

            return ____result;

        }

    }

}

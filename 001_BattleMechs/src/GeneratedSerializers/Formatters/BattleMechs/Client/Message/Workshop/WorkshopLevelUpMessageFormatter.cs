/*
 * Converts a WorkshopLevelUpMessage to and from a MessagePack map with two list entries. Rewards
 * holds ContentItemInfo objects and ComponentItemsIdList holds strings. Both lists go through list
 * formatters from the resolver, and those call the element formatter for each item, so the
 * ContentItemInfo formatter must also be resolvable. Deserialize accepts the keys in any order,
 * skips unknown ones, and leaves a list null when its key is absent or sent as nil.
 */
namespace GeneratedSerializers.Formatters.BattleMechs.Client.Message.Workshop
{
    using global::System;
    using global::MessagePack;

    public sealed class WorkshopLevelUpMessageFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage>
    {
        /// <summary>
        /// Key numbers must match the indexes in ____stringByteKeys and the case labels in
        /// Deserialize.
        /// </summary>
        private static readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
        {
            { "Rewards", 0 },
            { "ComponentItemsIdList", 1 },
        };

        /// <summary>
        /// Keys pre-encoded as MessagePack strings so Serialize can copy their bytes directly.
        /// </summary>
        private static readonly byte[][] ____stringByteKeys = new []
        {
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Rewards"),
            global::MessagePack.MessagePackBinary.GetEncodedStringBytes("ComponentItemsIdList"),
        };

        public int Serialize(ref byte[] bytes, int offset, global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }
            
            var startOffset = offset;
            // The header byte 0x82 promises exactly the two pairs written below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // Each ContentItemInfo becomes a nested value through its own formatter, and a null
            // list is written as nil.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Serialize(ref bytes, offset, value.Rewards, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref bytes, offset, value.ComponentItemsIdList, formatterResolver);
            return offset - startOffset;
        }

        public global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A null message is one nil byte, so readSize is 1.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;
            
            global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo> __Rewards__ = default(global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>);
            global::System.Collections.Generic.List<string> __ComponentItemsIdList__ = default(global::System.Collections.Generic.List<string>);

            // Each branch leaves readSize at the size of the value it read, and the step clause
            // adds it to offset before the next key.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // An unrecognised key has its whole value skipped, so added fields in the input do
                // not break reading.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __Rewards__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __ComponentItemsIdList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            
            // Size of the whole map, which an enclosing formatter uses to advance past it.
            readSize = offset - startOffset;
            
            // Built after all entries are read, using a parameterless constructor and public
            // setters.
            var ____result = new global::BattleMechs.Client.Message.Workshop.WorkshopLevelUpMessage();
            ____result.Rewards = __Rewards__;
            ____result.ComponentItemsIdList = __ComponentItemsIdList__;
            return ____result;
        }
    }
}

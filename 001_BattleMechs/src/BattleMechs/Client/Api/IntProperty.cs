/*
 * Optional int and bool values for protobuf messages. Each one pairs an IsSpecified flag (field 1)
 * with a Value (field 2), so an absent value can be told apart from a real 0 or false. None builds
 * the unset form and With builds the set form. The implicit conversions let a plain int or bool
 * stand wherever the wrapper is expected.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api
{
    [ProtoContract]
    public class IntProperty : IOptionalProperty<int>
    {
        public static IntProperty None()
        {
            return new IntProperty
            {
                IsSpecified = false,
                Value = default(int)
            };
        }

        public static IntProperty With(int value)
        {
            return new IntProperty
            {
                IsSpecified = true,
                Value = value
            };
        }

        [ProtoMember(1)]
        public bool IsSpecified { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }

        /// <summary>
        /// Assigning a literal, as in IntProperty p = 0, gives IsSpecified true with Value 0, not
        /// the None form.
        /// </summary>
        public static implicit operator IntProperty(int value)
        {
            return With(value);
        }
    }

    [ProtoContract]
    public class BoolProperty : IOptionalProperty<bool>
    {
        public static BoolProperty None()
        {
            return new BoolProperty
            {
                IsSpecified = false,
                Value = default(bool)
            };
        }

        public static BoolProperty With(bool value)
        {
            return new BoolProperty
            {
                IsSpecified = true,
                Value = value
            };
        }

        [ProtoMember(1)]
        public bool IsSpecified { get; set; }

        [ProtoMember(2)]
        public bool Value { get; set; }

        public static implicit operator BoolProperty(bool value)
        {
            return With(value);
        }
    }
}

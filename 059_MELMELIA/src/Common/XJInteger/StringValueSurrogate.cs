/*
 * Protobuf surrogate that stores a StringValue as its plain string Value, with implicit
 * conversions in both directions.
 */
using ProtoBuf;

namespace MELMELIA.Common.XJInteger
{
    [ProtoContract(SkipConstructor = true)]
    public class StringValueSurrogate
    {
        [ProtoMember(1)]
        public readonly string Value;

        public StringValueSurrogate(StringValue value)
        {
            Value = value.Value;
        }

        public static implicit operator StringValue(StringValueSurrogate surrogate)
        {
            if (surrogate is null)
            {
                return default;
            }
            // Relies on an implicit conversion from string to StringValue; a null surrogate
            // instead yields default(StringValue).
            return surrogate.Value;
        }

        public static implicit operator StringValueSurrogate(StringValue value)
        {
            return new StringValueSurrogate(value);
        }
    }
}

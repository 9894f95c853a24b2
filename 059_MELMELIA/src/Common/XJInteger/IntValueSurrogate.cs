/*
 * Protobuf surrogate storing an IntValue as its bit width plus the bytes from GetByteArrayValue.
 * It is rebuilt through the IntValue constructor that takes that byte array and width.
 */
using ProtoBuf;

namespace MELMELIA.Common.XJInteger
{
    [ProtoContract(SkipConstructor = true)]
    public class IntValueSurrogate
    {
        [ProtoMember(1)]
        public readonly uint Width;
        [ProtoMember(2)]
        public readonly byte[] Data;

        private IntValueSurrogate(IntValue integer)
        {
            Width = integer.Width;
            Data = integer.GetByteArrayValue();
        }

        public static implicit operator IntValue(IntValueSurrogate surrogate)
        {
            if (surrogate is null)
            {
                return default;
            }
            // A zero width comes back as default(IntValue), as a null surrogate does, without the
            // constructor being called.
            if (surrogate.Width == 0)
            {
                return default;
            }
            return new IntValue(surrogate.Data, surrogate.Width);
        }

        public static implicit operator IntValueSurrogate(IntValue integer)
        {
            return new IntValueSurrogate(integer);
        }
    }
}

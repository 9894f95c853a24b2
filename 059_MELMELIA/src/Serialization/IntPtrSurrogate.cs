/*
 * Stands in for IntPtr during protobuf serialization by storing the pointer as one 64-bit field.
 * The implicit conversions move values in and out, and a null surrogate converts back to zero.
 */
using System;
using ProtoBuf;

namespace MELMELIA.Serialization
{
    [ProtoContract(SkipConstructor = true)]
    internal class IntPtrSurrogate
    {
        [ProtoMember(1)] public readonly long Value;

        private IntPtrSurrogate(IntPtr loc)
        {
            Value = loc.ToInt64();
        }

        public static implicit operator nint(IntPtrSurrogate surrogate)
        {
            if (surrogate == null)
            {
                return 0;
            }

            return new IntPtr(surrogate.Value);
        }

        public static implicit operator IntPtrSurrogate(nint loc)
        {
            return new IntPtrSurrogate(loc);
        }
    }
}

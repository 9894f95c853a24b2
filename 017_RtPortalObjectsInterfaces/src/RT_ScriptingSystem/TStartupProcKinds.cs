/*
 * Holds a set of TStartupProcKind values as a raw byte buffer that can be marshalled to unmanaged
 * code, and passes packing, adding and membership checks to SetConverter. Equality and hashing
 * work directly on those bytes. An instance whose RawData is null, such as a default struct, is
 * treated as unallocated.
 */
namespace RT_ScriptingSystem
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Basic;

    public struct TStartupProcKinds
    {
        /// <summary>
        /// Marshalled as a fixed array of one byte, so the unmanaged layout holds exactly one byte.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TStartupProcKinds(params TStartupProcKind[] values) => RawData = SetConverter<TStartupProcKind>.SetToByteArray(values);

        public static implicit operator TStartupProcKinds(SetWrapper<TStartupProcKind> source) => new TStartupProcKinds { RawData = source.RawData };

        public static bool operator ==(TStartupProcKinds left, TStartupProcKinds right) => left.Equals(right);

        public static bool operator !=(TStartupProcKinds left, TStartupProcKinds right) => !left.Equals(right);

        public void Set(TStartupProcKind value) => SetConverter<TStartupProcKind>.SetValue(value, ref RawData);

        public TStartupProcKind[] GetValues() => SetConverter<TStartupProcKind>.ByteArrayToSet(RawData);

        public bool ContainsValue(TStartupProcKind value) => SetConverter<TStartupProcKind>.ContainsValue((byte)value, RawData);

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            return (obj is TStartupProcKinds) && Equals((TStartupProcKinds)obj);
        }

        public bool Equals(TStartupProcKinds value)
        {
            // Two default instances both have null RawData, so they compare unequal, and ==
            // returns false for them.
            if (!Allocated || !value.Allocated)
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
                return 0;

            // Example: the single byte 5 hashes to (495*397)^5 = 196515^5 = 196518.
            return RawData.Aggregate(495, (current, item) => (current * 397) ^ item);
        }

        public bool Allocated => (RawData != null);

        bool RawDataEquals(byte[] value)
        {
            // The length check comes first so that value[index] below never reads past the end of
            // value.
            if (RawData.Length != value.Length)
                return false;

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

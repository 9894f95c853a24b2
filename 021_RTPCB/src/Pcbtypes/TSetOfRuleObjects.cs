/*
 * Holds a set of TRuleObjectId values as one marshalled byte so it can be passed to unmanaged code
 * and queried from C#. The constructor and the SetWrapper conversion fill RawData, while Set,
 * GetValues and ContainsValue hand it to SetConverter. The equality members compare RawData byte
 * by byte.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Basic;

namespace Pcbtypes
{
    [StructLayout(LayoutKind.Sequential)]
    public struct TSetOfRuleObjects
    {
        /// <summary>
        /// Embedded as a single byte when marshalled; RawData is null in a default struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TSetOfRuleObjects(params TRuleObjectId[] values)
        {
            RawData = SetConverter<TRuleObjectId>.SetToByteArray(values);
        }

        public static implicit operator TSetOfRuleObjects(SetWrapper<TRuleObjectId> source)
        {
            return new TSetOfRuleObjects { RawData = source.RawData };
        }

        public static bool operator ==(TSetOfRuleObjects left, TSetOfRuleObjects right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TSetOfRuleObjects left, TSetOfRuleObjects right)
        {
            return !left.Equals(right);
        }

        public void Set(TRuleObjectId value)
        {
            SetConverter<TRuleObjectId>.SetValue(value, ref RawData);
        }

        public TRuleObjectId[] GetValues()
        {
            return SetConverter<TRuleObjectId>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TRuleObjectId value)
        {
            // The conversion to byte keeps only the low eight bits of the enum's value.
            return SetConverter<TRuleObjectId>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            return obj is TSetOfRuleObjects && Equals((TSetOfRuleObjects)obj);
        }

        public bool Equals(TSetOfRuleObjects value)
        {
            // Null on either side returns false, so == between two default structs is false.
            if (!Allocated || !value.Allocated)
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
                return 0;

            // Seed 495 times 397, then XOR the byte: a byte of 1 gives 196515 XOR 1 = 196514.
            return RawData.Aggregate(495, (current, item) => current * 397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
                return false;

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    };
};

using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TModificationKind values.
    /// This implementation works only with up to 120 (inclusive) defined values in TModificationKind enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TModificationKindSet
    {
        /// <summary>
        /// Stores a set of TModificationKind values where each Byte represents 8 binary values (15 x 8 = 120).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TModificationKindSet instance containing specified TModificationKind values.
        /// </summary>
        /// <param name="values">The TModificationKind values which should be initialized in the set, the order of values doesn't matter.</param>
        public TModificationKindSet(params TModificationKind[] values)
        {
            // Packs the values into the fifteen-byte RawData; the order does not matter.
            this.RawData = Basic.SetConverter<TModificationKind>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TModificationKindSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TModificationKindSet type</returns>
        public static implicit operator TModificationKindSet(Basic.SetWrapper<TModificationKind> source)
        {
            // Takes the wrapper's RawData as is; a null leaves the result not Allocated.
            var target = new TModificationKindSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Goes through Equals, so unallocated instances never compare equal.
        /// </summary>
        public static bool operator ==(TModificationKindSet left, TModificationKindSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TModificationKindSet left, TModificationKindSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TModificationKind value to this set.
        /// </summary>
        /// <param name="value">TModificationKind value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TModificationKind value)
        {
            // The ref argument lets SetValue write into this instance's field.
            Basic.SetConverter<TModificationKind>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TModificationKind values set to TRUE</returns>
        public TModificationKind[] GetValues()
        {
            return Basic.SetConverter<TModificationKind>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TModificationKind value is contained in the set.
        /// </summary>
        /// <param name="value">TModificationKind value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TModificationKind value, FALSE if the set doesn't contain the specified TModificationKind value</returns>
        public bool ContainsValue(TModificationKind value)
        {
            // Only the low eight bits of the enum value are used for the lookup.
            return Basic.SetConverter<TModificationKind>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only a boxed TModificationKindSet can match.
            return (obj is TModificationKindSet) ? Equals((TModificationKindSet)obj) : false;
        }

        public bool Equals(TModificationKindSet value)
        {
            // Both sides need RawData; otherwise the result is false.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Unallocated instances all hash to 0.
            if (!Allocated)
                return 0;

            // Fifteen rounds of (current * 397) ^ byte from seed 495, wrapping on overflow. For
            // example, a first byte of 0 gives 196515.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // A length mismatch means unequal, and the check keeps the indexed read safe.
            if (RawData.Length != value.Length)
                return false;

            // Equal when every position holds the same byte.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

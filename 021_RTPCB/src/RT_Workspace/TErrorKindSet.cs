using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TErrorKind values.
    /// This implementation works only with up to 128 (inclusive) defined values in TErrorKind enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TErrorKindSet
    {
        /// <summary>
        /// Stores a set of TErrorKind values where each Byte represents 8 binary values (16 x 8 = 128).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TErrorKindSet instance containing specified TErrorKind values.
        /// </summary>
        /// <param name="values">The TErrorKind values which should be initialized in the set, the order of values doesn't matter.</param>
        public TErrorKindSet(params TErrorKind[] values)
        {
            // Builds the sixteen-byte RawData. Repeated values set the same bit only once in
            // effect.
            this.RawData = Basic.SetConverter<TErrorKind>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TErrorKindSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TErrorKindSet type</returns>
        public static implicit operator TErrorKindSet(Basic.SetWrapper<TErrorKind> source)
        {
            // A null RawData from the wrapper leaves the result not Allocated.
            var target = new TErrorKindSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Through Equals, two default instances compare unequal.
        /// </summary>
        public static bool operator ==(TErrorKindSet left, TErrorKindSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TErrorKindSet left, TErrorKindSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TErrorKind value to this set.
        /// </summary>
        /// <param name="value">TErrorKind value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TErrorKind value)
        {
            // Passed by ref so the bit change stays in this struct instance.
            Basic.SetConverter<TErrorKind>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TErrorKind values set to TRUE</returns>
        public TErrorKind[] GetValues()
        {
            return Basic.SetConverter<TErrorKind>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TErrorKind value is contained in the set.
        /// </summary>
        /// <param name="value">TErrorKind value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TErrorKind value, FALSE if the set doesn't contain the specified TErrorKind value</returns>
        public bool ContainsValue(TErrorKind value)
        {
            // Only the low byte of the enum value takes part in the lookup.
            return Basic.SetConverter<TErrorKind>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // TErrorKinds is a separate struct and never equals a TErrorKindSet here.
            return (obj is TErrorKindSet) ? Equals((TErrorKindSet)obj) : false;
        }

        public bool Equals(TErrorKindSet value)
        {
            // False whenever either RawData is null.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Hash 0 stands for every unallocated instance.
            if (!Allocated)
                return 0;

            // Sixteen rounds of (current * 397) ^ byte from 495, wrapping on overflow. For
            // example, a leading byte of 1 gives 196514.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Different lengths are unequal, and the check keeps value[index] in bounds.
            if (RawData.Length != value.Length)
                return false;

            // Equal only if every position matches.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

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
    public struct TErrorKinds
    {
        /// <summary>
        /// Stores a set of TErrorKind values where each Byte represents 8 binary values (16 x 8 = 128).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TErrorKinds instance containing specified TErrorKind values.
        /// </summary>
        /// <param name="values">The TErrorKind values which should be initialized in the set, the order of values doesn't matter.</param>
        public TErrorKinds(params TErrorKind[] values)
        {
            // Fills the sixteen-byte RawData from the values; the order of the values does not
            // matter.
            this.RawData = Basic.SetConverter<TErrorKind>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TErrorKinds type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TErrorKinds type</returns>
        public static implicit operator TErrorKinds(Basic.SetWrapper<TErrorKind> source)
        {
            // The new instance holds the wrapper's RawData as is; a null leaves it not Allocated.
            var target = new TErrorKinds();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Uses Equals, under which unallocated instances never match, not even each other.
        /// </summary>
        public static bool operator ==(TErrorKinds left, TErrorKinds right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TErrorKinds left, TErrorKinds right)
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
            // The ref argument makes SetValue update this instance's field rather than a copy.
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
            // The byte cast keeps the low eight bits of the enum value.
            return Basic.SetConverter<TErrorKind>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only a boxed TErrorKinds compares, so a TErrorKindSet with the same bytes is still
            // unequal here.
            return (obj is TErrorKinds) ? Equals((TErrorKinds)obj) : false;
        }

        public bool Equals(TErrorKinds value)
        {
            // Requires RawData on both sides before comparing bytes.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // 0 for a missing RawData, matching the rule that such instances equal nothing.
            if (!Allocated)
                return 0;

            // Seed 495, then (current * 397) ^ byte for each of the sixteen bytes, wrapping on
            // overflow. The first step with byte 0 gives 196515.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // The length check protects the indexed read below.
            if (RawData.Length != value.Length)
                return false;

            // Any differing byte makes the sets unequal.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

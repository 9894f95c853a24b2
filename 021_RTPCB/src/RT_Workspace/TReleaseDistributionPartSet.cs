using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TReleaseDistributionPart values.
    /// This implementation works only with up to 8 (inclusive) defined values in TReleaseDistributionPart enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TReleaseDistributionPartSet
    {
        /// <summary>
        /// Stores a set of TReleaseDistributionPart values where each Byte represents 8 binary values (1 x 8 = 8).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TReleaseDistributionPartSet instance containing specified TReleaseDistributionPart values.
        /// </summary>
        /// <param name="values">The TReleaseDistributionPart values which should be initialized in the set, the order of values doesn't matter.</param>
        public TReleaseDistributionPartSet(params TReleaseDistributionPart[] values)
        {
            // Packs the values into the one-byte RawData. Repeated values end up as a single set
            // bit.
            this.RawData = Basic.SetConverter<TReleaseDistributionPart>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TReleaseDistributionPartSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TReleaseDistributionPartSet type</returns>
        public static implicit operator TReleaseDistributionPartSet(Basic.SetWrapper<TReleaseDistributionPart> source)
        {
            // The instance starts default and takes the wrapper's RawData; a null keeps it not
            // Allocated.
            var target = new TReleaseDistributionPartSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Through Equals, instances without RawData never compare equal, not even to each other.
        /// </summary>
        public static bool operator ==(TReleaseDistributionPartSet left, TReleaseDistributionPartSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TReleaseDistributionPartSet left, TReleaseDistributionPartSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TReleaseDistributionPart value to this set.
        /// </summary>
        /// <param name="value">TReleaseDistributionPart value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TReleaseDistributionPart value)
        {
            // Passed by ref so the update lands in this struct rather than in a copy.
            Basic.SetConverter<TReleaseDistributionPart>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TReleaseDistributionPart values set to TRUE</returns>
        public TReleaseDistributionPart[] GetValues()
        {
            return Basic.SetConverter<TReleaseDistributionPart>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TReleaseDistributionPart value is contained in the set.
        /// </summary>
        /// <param name="value">TReleaseDistributionPart value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TReleaseDistributionPart value, FALSE if the set doesn't contain the specified TReleaseDistributionPart value</returns>
        public bool ContainsValue(TReleaseDistributionPart value)
        {
            // The byte cast is lossless for a set that holds at most eight values.
            return Basic.SetConverter<TReleaseDistributionPart>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only a boxed TReleaseDistributionPartSet can be equal.
            return (obj is TReleaseDistributionPartSet) ? Equals((TReleaseDistributionPartSet)obj) : false;
        }

        public bool Equals(TReleaseDistributionPartSet value)
        {
            // Requires RawData on both sides before comparing.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Every unallocated instance hashes to 0.
            if (!Allocated)
                return 0;

            // One byte b hashes to 196515 ^ b. For example, b = 6 gives 196517.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // The length check keeps the indexed comparison in bounds.
            if (RawData.Length != value.Length)
                return false;

            // True when no position differs.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of THighlightMethod values.
    /// This implementation works only with up to 8 (inclusive) defined values in THighlightMethod enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct THighlightMethodSet
    {
        /// <summary>
        /// Stores a set of THighlightMethod values where each Byte represents 8 binary values (1 x 8 = 8).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new THighlightMethodSet instance containing specified THighlightMethod values.
        /// </summary>
        /// <param name="values">The THighlightMethod values which should be initialized in the set, the order of values doesn't matter.</param>
        public THighlightMethodSet(params THighlightMethod[] values)
        {
            // Builds the one-byte RawData; the order of the values and any repeats do not matter.
            this.RawData = Basic.SetConverter<THighlightMethod>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to THighlightMethodSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of THighlightMethodSet type</returns>
        public static implicit operator THighlightMethodSet(Basic.SetWrapper<THighlightMethod> source)
        {
            // A null RawData in the wrapper leaves the result not Allocated.
            var target = new THighlightMethodSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Uses Equals, so two default instances are not equal.
        /// </summary>
        public static bool operator ==(THighlightMethodSet left, THighlightMethodSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(THighlightMethodSet left, THighlightMethodSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a THighlightMethod value to this set.
        /// </summary>
        /// <param name="value">THighlightMethod value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(THighlightMethod value)
        {
            // The ref argument keeps the change in this instance's field.
            Basic.SetConverter<THighlightMethod>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All THighlightMethod values set to TRUE</returns>
        public THighlightMethod[] GetValues()
        {
            return Basic.SetConverter<THighlightMethod>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific THighlightMethod value is contained in the set.
        /// </summary>
        /// <param name="value">THighlightMethod value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified THighlightMethod value, FALSE if the set doesn't contain the specified THighlightMethod value</returns>
        public bool ContainsValue(THighlightMethod value)
        {
            // The byte cast covers all eight possible values without loss.
            return Basic.SetConverter<THighlightMethod>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Other types are unequal even when their bytes match.
            return (obj is THighlightMethodSet) ? Equals((THighlightMethodSet)obj) : false;
        }

        public bool Equals(THighlightMethodSet value)
        {
            // False if either side has no RawData.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Unallocated instances hash to 0.
            if (!Allocated)
                return 0;

            // One byte b hashes to 196515 ^ b. For example, b = 4 gives 196519.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Guards value[index] against a shorter array.
            if (RawData.Length != value.Length)
                return false;

            // Equal only if all bytes match.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

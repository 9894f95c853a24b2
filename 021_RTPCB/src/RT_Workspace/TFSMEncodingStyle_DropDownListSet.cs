using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TFSMEncodingStyle_DropDownList values.
    /// This implementation works only with up to 8 (inclusive) defined values in TFSMEncodingStyle_DropDownList enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TFSMEncodingStyle_DropDownListSet
    {
        /// <summary>
        /// Stores a set of TFSMEncodingStyle_DropDownList values where each Byte represents 8 binary values (1 x 8 = 8).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TFSMEncodingStyle_DropDownListSet instance containing specified TFSMEncodingStyle_DropDownList values.
        /// </summary>
        /// <param name="values">The TFSMEncodingStyle_DropDownList values which should be initialized in the set, the order of values doesn't matter.</param>
        public TFSMEncodingStyle_DropDownListSet(params TFSMEncodingStyle_DropDownList[] values)
        {
            // Builds the single-byte RawData from the given values. Duplicates set the same bit
            // again, and the order does not matter.
            this.RawData = Basic.SetConverter<TFSMEncodingStyle_DropDownList>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TFSMEncodingStyle_DropDownListSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TFSMEncodingStyle_DropDownListSet type</returns>
        public static implicit operator TFSMEncodingStyle_DropDownListSet(Basic.SetWrapper<TFSMEncodingStyle_DropDownList> source)
        {
            // A null RawData in the wrapper gives an instance whose Allocated is false.
            var target = new TFSMEncodingStyle_DropDownListSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Both operators go through Equals. Unallocated instances are never equal, so a == b can
        /// be false when both are default.
        /// </summary>
        public static bool operator ==(TFSMEncodingStyle_DropDownListSet left, TFSMEncodingStyle_DropDownListSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TFSMEncodingStyle_DropDownListSet left, TFSMEncodingStyle_DropDownListSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TFSMEncodingStyle_DropDownList value to this set.
        /// </summary>
        /// <param name="value">TFSMEncodingStyle_DropDownList value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TFSMEncodingStyle_DropDownList value)
        {
            // Passed by ref so the bit lands in this instance's field; on a copied struct the
            // change stays with the copy.
            Basic.SetConverter<TFSMEncodingStyle_DropDownList>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TFSMEncodingStyle_DropDownList values set to TRUE</returns>
        public TFSMEncodingStyle_DropDownList[] GetValues()
        {
            // The result depends on ByteArrayToSet reading RawData as laid out above: the first
            // byte holds the first eight values.
            return Basic.SetConverter<TFSMEncodingStyle_DropDownList>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TFSMEncodingStyle_DropDownList value is contained in the set.
        /// </summary>
        /// <param name="value">TFSMEncodingStyle_DropDownList value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TFSMEncodingStyle_DropDownList value, FALSE if the set doesn't contain the specified TFSMEncodingStyle_DropDownList value</returns>
        public bool ContainsValue(TFSMEncodingStyle_DropDownList value)
        {
            // Narrowing to byte is lossless here because a one-byte set covers at most eight
            // values.
            return Basic.SetConverter<TFSMEncodingStyle_DropDownList>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // A type test on the boxed value keeps other set types, even with identical bytes,
            // from comparing equal.
            return (obj is TFSMEncodingStyle_DropDownListSet) ? Equals((TFSMEncodingStyle_DropDownListSet)obj) : false;
        }

        public bool Equals(TFSMEncodingStyle_DropDownListSet value)
        {
            // An unallocated side short-circuits to false before any byte comparison.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Every instance without RawData hashes to the same 0.
            if (!Allocated)
                return 0;

            // With one byte b the hash is (495 * 397) ^ b = 196515 ^ b. For example, b = 5 gives
            // 196518.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Guards the indexed comparison below against arrays of unequal size.
            if (RawData.Length != value.Length)
                return false;

            // True only when every byte matches at the same position.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TFSMCodingStyle_DropDownList values.
    /// This implementation works only with up to 8 (inclusive) defined values in TFSMCodingStyle_DropDownList enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TFSMCodingStyle_DropDownListSet
    {
        /// <summary>
        /// Stores a set of TFSMCodingStyle_DropDownList values where each Byte represents 8 binary values (1 x 8 = 8).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TFSMCodingStyle_DropDownListSet instance containing specified TFSMCodingStyle_DropDownList values.
        /// </summary>
        /// <param name="values">The TFSMCodingStyle_DropDownList values which should be initialized in the set, the order of values doesn't matter.</param>
        public TFSMCodingStyle_DropDownListSet(params TFSMCodingStyle_DropDownList[] values)
        {
            // Converts the values into the one-byte bit array; the order and any repeats do not
            // change the outcome.
            this.RawData = Basic.SetConverter<TFSMCodingStyle_DropDownList>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TFSMCodingStyle_DropDownListSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TFSMCodingStyle_DropDownListSet type</returns>
        public static implicit operator TFSMCodingStyle_DropDownListSet(Basic.SetWrapper<TFSMCodingStyle_DropDownList> source)
        {
            // Copies RawData from the wrapper into a fresh default instance; a null stays null and
            // leaves the result not Allocated.
            var target = new TFSMCodingStyle_DropDownListSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Routed through Equals, so two instances without RawData are not equal under ==.
        /// </summary>
        public static bool operator ==(TFSMCodingStyle_DropDownListSet left, TFSMCodingStyle_DropDownListSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TFSMCodingStyle_DropDownListSet left, TFSMCodingStyle_DropDownListSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TFSMCodingStyle_DropDownList value to this set.
        /// </summary>
        /// <param name="value">TFSMCodingStyle_DropDownList value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TFSMCodingStyle_DropDownList value)
        {
            // The ref argument lets SetValue write straight into this struct's RawData field.
            Basic.SetConverter<TFSMCodingStyle_DropDownList>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TFSMCodingStyle_DropDownList values set to TRUE</returns>
        public TFSMCodingStyle_DropDownList[] GetValues()
        {
            // Returns the values whose bits are set in RawData.
            return Basic.SetConverter<TFSMCodingStyle_DropDownList>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TFSMCodingStyle_DropDownList value is contained in the set.
        /// </summary>
        /// <param name="value">TFSMCodingStyle_DropDownList value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TFSMCodingStyle_DropDownList value, FALSE if the set doesn't contain the specified TFSMCodingStyle_DropDownList value</returns>
        public bool ContainsValue(TFSMCodingStyle_DropDownList value)
        {
            // The value is cast to byte for the lookup; eight values fit, so nothing is lost.
            return Basic.SetConverter<TFSMCodingStyle_DropDownList>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Anything that is not a boxed TFSMCodingStyle_DropDownListSet is unequal.
            return (obj is TFSMCodingStyle_DropDownListSet) ? Equals((TFSMCodingStyle_DropDownListSet)obj) : false;
        }

        public bool Equals(TFSMCodingStyle_DropDownListSet value)
        {
            // False whenever either side has no RawData, which keeps the comparison below from
            // reading a null array.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Unallocated sets share hash 0.
            if (!Allocated)
                return 0;

            // With one byte b: 196515 ^ b. For example, b = 2 gives 196513.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Unequal lengths mean unequal sets, and this check keeps value[index] in bounds.
            if (RawData.Length != value.Length)
                return false;

            // Equal when no position differs.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

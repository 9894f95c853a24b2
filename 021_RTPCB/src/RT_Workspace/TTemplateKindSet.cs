using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TTemplateKind values.
    /// This implementation works only with up to 32 (inclusive) defined values in TTemplateKind enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TTemplateKindSet
    {
        /// <summary>
        /// Stores a set of TTemplateKind values where each Byte represents 8 binary values (4 x 8 = 32).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TTemplateKindSet instance containing specified TTemplateKind values.
        /// </summary>
        /// <param name="values">The TTemplateKind values which should be initialized in the set, the order of values doesn't matter.</param>
        public TTemplateKindSet(params TTemplateKind[] values)
        {
            // The order of the values passed in does not matter; each value only sets its own bit
            // in the four-byte RawData.
            this.RawData = Basic.SetConverter<TTemplateKind>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TTemplateKindSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TTemplateKindSet type</returns>
        public static implicit operator TTemplateKindSet(Basic.SetWrapper<TTemplateKind> source)
        {
            // RawData is taken as the wrapper holds it; if that is null, the result is not
            // Allocated.
            var target = new TTemplateKindSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Delegates to Equals, so an instance without RawData compares unequal to every instance,
        /// even another default one.
        /// </summary>
        public static bool operator ==(TTemplateKindSet left, TTemplateKindSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TTemplateKindSet left, TTemplateKindSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TTemplateKind value to this set.
        /// </summary>
        /// <param name="value">TTemplateKind value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TTemplateKind value)
        {
            // RawData is passed by ref so SetValue works on this struct's field; calling Set on a
            // copy leaves the original unchanged.
            Basic.SetConverter<TTemplateKind>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TTemplateKind values set to TRUE</returns>
        public TTemplateKind[] GetValues()
        {
            return Basic.SetConverter<TTemplateKind>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TTemplateKind value is contained in the set.
        /// </summary>
        /// <param name="value">TTemplateKind value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TTemplateKind value, FALSE if the set doesn't contain the specified TTemplateKind value</returns>
        public bool ContainsValue(TTemplateKind value)
        {
            // The byte cast keeps only the low eight bits of the enum value.
            return Basic.SetConverter<TTemplateKind>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only a boxed TTemplateKindSet can be equal. Other types, and null, give false.
            return (obj is TTemplateKindSet) ? Equals((TTemplateKindSet)obj) : false;
        }

        public bool Equals(TTemplateKindSet value)
        {
            // Both sides must hold RawData before the bytes are compared; otherwise the result is
            // false.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // 0 for an unallocated set keeps hashing total even when RawData is null.
            if (!Allocated)
                return 0;

            // Seed 495; each byte gives current * 397 XOR byte, wrapping on overflow. For bytes
            // {1, 0}: 495 * 397 ^ 1 = 196514, then 196514 * 397 ^ 0.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Differing lengths are unequal, and checking this first keeps value[index] in range.
            if (RawData.Length != value.Length)
                return false;

            // Byte-by-byte comparison; the first differing byte makes Any true and the result
            // false.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TSystemParameterKind values.
    /// This implementation works only with up to 40 (inclusive) defined values in TSystemParameterKind enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TSystemParameterKindSet
    {
        /// <summary>
        /// Stores a set of TSystemParameterKind values where each Byte represents 8 binary values (5 x 8 = 40).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TSystemParameterKindSet instance containing specified TSystemParameterKind values.
        /// </summary>
        /// <param name="values">The TSystemParameterKind values which should be initialized in the set, the order of values doesn't matter.</param>
        public TSystemParameterKindSet(params TSystemParameterKind[] values)
        {
            // The values are handed to SetToByteArray in the order given, so the caller's order
            // does not affect which bits end up in RawData.
            this.RawData = Basic.SetConverter<TSystemParameterKind>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TSystemParameterKindSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TSystemParameterKindSet type</returns>
        public static implicit operator TSystemParameterKindSet(Basic.SetWrapper<TSystemParameterKind> source)
        {
            // Starts from a default instance so RawData takes whatever the wrapper holds,
            // including null. A null RawData leaves the result not Allocated.
            var target = new TSystemParameterKindSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Equality is decided by the Equals overload below. An instance without RawData is
        /// therefore never equal to anything, including another default instance.
        /// </summary>
        public static bool operator ==(TSystemParameterKindSet left, TSystemParameterKindSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TSystemParameterKindSet left, TSystemParameterKindSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TSystemParameterKind value to this set.
        /// </summary>
        /// <param name="value">TSystemParameterKind value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TSystemParameterKind value)
        {
            // RawData is passed by ref so SetValue can write the bit into this struct's own field
            // rather than into a copy.
            Basic.SetConverter<TSystemParameterKind>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TSystemParameterKind values set to TRUE</returns>
        public TSystemParameterKind[] GetValues()
        {
            return Basic.SetConverter<TSystemParameterKind>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TSystemParameterKind value is contained in the set.
        /// </summary>
        /// <param name="value">TSystemParameterKind value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TSystemParameterKind value, FALSE if the set doesn't contain the specified TSystemParameterKind value</returns>
        public bool ContainsValue(TSystemParameterKind value)
        {
            // The value is narrowed to a byte before the lookup. Only enum values from 0 to 255
            // are checked as given; higher values wrap.
            return Basic.SetConverter<TSystemParameterKind>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // A boxed TSystemParameterKindSet goes to the typed overload. Any other type is
            // unequal.
            return (obj is TSystemParameterKindSet) ? Equals((TSystemParameterKindSet)obj) : false;
        }

        public bool Equals(TSystemParameterKindSet value)
        {
            // Either side lacking RawData makes the result false, so equality only ever compares
            // two real arrays.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // Unallocated instances all hash to 0, which is consistent with Equals never matching
            // them.
            if (!Allocated)
                return 0;

            // Folds each byte as (current * 397) XOR byte, with int overflow wrapping. For the
            // single byte 5: 495 * 397 = 196515, and 196515 ^ 5 = 196518.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // The length check comes first so value[index] below cannot run past the end of the
            // shorter array.
            if (RawData.Length != value.Length)
                return false;

            // Equal only if no index holds differing bytes. Two empty arrays of equal length
            // compare equal.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

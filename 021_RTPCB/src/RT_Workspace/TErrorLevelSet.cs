using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TErrorLevel values.
    /// This implementation works only with up to 8 (inclusive) defined values in TErrorLevel enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TErrorLevelSet
    {
        /// <summary>
        /// Stores a set of TErrorLevel values where each Byte represents 8 binary values (1 x 8 = 8).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TErrorLevelSet instance containing specified TErrorLevel values.
        /// </summary>
        /// <param name="values">The TErrorLevel values which should be initialized in the set, the order of values doesn't matter.</param>
        public TErrorLevelSet(params RT_ClientServerInterface.TErrorLevel[] values)
        {
            // The values are RT_ClientServerInterface.TErrorLevel, packed into one byte in any
            // order.
            this.RawData = Basic.SetConverter<RT_ClientServerInterface.TErrorLevel>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TErrorLevelSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TErrorLevelSet type</returns>
        public static implicit operator TErrorLevelSet(Basic.SetWrapper<RT_ClientServerInterface.TErrorLevel> source)
        {
            // A null RawData from the wrapper gives an instance whose Allocated is false.
            var target = new TErrorLevelSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Delegates to Equals, so two default instances are unequal.
        /// </summary>
        public static bool operator ==(TErrorLevelSet left, TErrorLevelSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TErrorLevelSet left, TErrorLevelSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TErrorLevel value to this set.
        /// </summary>
        /// <param name="value">TErrorLevel value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(RT_ClientServerInterface.TErrorLevel value)
        {
            // The ref argument keeps the bit change in this instance rather than in a copy.
            Basic.SetConverter<RT_ClientServerInterface.TErrorLevel>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TErrorLevel values set to TRUE</returns>
        public RT_ClientServerInterface.TErrorLevel[] GetValues()
        {
            return Basic.SetConverter<RT_ClientServerInterface.TErrorLevel>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TErrorLevel value is contained in the set.
        /// </summary>
        /// <param name="value">TErrorLevel value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TErrorLevel value, FALSE if the set doesn't contain the specified TErrorLevel value</returns>
        public bool ContainsValue(RT_ClientServerInterface.TErrorLevel value)
        {
            // The cast to byte suffices because a one-byte set holds eight values.
            return Basic.SetConverter<RT_ClientServerInterface.TErrorLevel>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // A non-TErrorLevelSet object, even one with the same bytes, is unequal.
            return (obj is TErrorLevelSet) ? Equals((TErrorLevelSet)obj) : false;
        }

        public bool Equals(TErrorLevelSet value)
        {
            // Either side missing RawData gives false.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // 0 serves as the hash for every unallocated instance.
            if (!Allocated)
                return 0;

            // One byte b hashes to 196515 ^ b. For example, b = 1 gives 196514.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Checked first so value[index] stays in range.
            if (RawData.Length != value.Length)
                return false;

            // Equal only when every byte matches.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

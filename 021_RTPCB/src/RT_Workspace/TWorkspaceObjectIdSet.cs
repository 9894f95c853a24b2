using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TWorkspaceObjectId values.
    /// This implementation works only with up to 152 (inclusive) defined values in TWorkspaceObjectId enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TWorkspaceObjectIdSet
    {
        /// <summary>
        /// Stores a set of TWorkspaceObjectId values where each Byte represents 8 binary values (19 x 8 = 152).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TWorkspaceObjectIdSet instance containing specified TWorkspaceObjectId values.
        /// </summary>
        /// <param name="values">The TWorkspaceObjectId values which should be initialized in the set, the order of values doesn't matter.</param>
        public TWorkspaceObjectIdSet(params TWorkspaceObjectId[] values)
        {
            // Packs the values into the nineteen-byte RawData in any order.
            this.RawData = Basic.SetConverter<TWorkspaceObjectId>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TWorkspaceObjectIdSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TWorkspaceObjectIdSet type</returns>
        public static implicit operator TWorkspaceObjectIdSet(Basic.SetWrapper<TWorkspaceObjectId> source)
        {
            // A null RawData from the wrapper leaves the result not Allocated.
            var target = new TWorkspaceObjectIdSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Goes through Equals, so default instances never compare equal.
        /// </summary>
        public static bool operator ==(TWorkspaceObjectIdSet left, TWorkspaceObjectIdSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TWorkspaceObjectIdSet left, TWorkspaceObjectIdSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TWorkspaceObjectId value to this set.
        /// </summary>
        /// <param name="value">TWorkspaceObjectId value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TWorkspaceObjectId value)
        {
            // The ref argument lets SetValue update this instance's own RawData.
            Basic.SetConverter<TWorkspaceObjectId>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TWorkspaceObjectId values set to TRUE</returns>
        public TWorkspaceObjectId[] GetValues()
        {
            return Basic.SetConverter<TWorkspaceObjectId>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TWorkspaceObjectId value is contained in the set.
        /// </summary>
        /// <param name="value">TWorkspaceObjectId value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TWorkspaceObjectId value, FALSE if the set doesn't contain the specified TWorkspaceObjectId value</returns>
        public bool ContainsValue(TWorkspaceObjectId value)
        {
            // Casting to byte keeps the low eight bits; the 152 set positions all fit within that
            // range.
            return Basic.SetConverter<TWorkspaceObjectId>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Other types give false even with identical bytes.
            return (obj is TWorkspaceObjectIdSet) ? Equals((TWorkspaceObjectIdSet)obj) : false;
        }

        public bool Equals(TWorkspaceObjectIdSet value)
        {
            // False unless both sides have RawData.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // 0 for every instance without RawData.
            if (!Allocated)
                return 0;

            // Nineteen rounds of (current * 397) ^ byte from seed 495, with wrapping int overflow.
            // The first round with byte 1 gives 196514.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Checked first so value[index] cannot overrun.
            if (RawData.Length != value.Length)
                return false;

            // Equal only when all nineteen positions match.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

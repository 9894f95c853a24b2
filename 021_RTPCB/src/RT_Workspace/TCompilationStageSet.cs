using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Stores a set of TCompilationStage values.
    /// This implementation works only with up to 8 (inclusive) defined values in TCompilationStage enum. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TCompilationStageSet
    {
        /// <summary>
        /// Stores a set of TCompilationStage values where each Byte represents 8 binary values (1 x 8 = 8).
        /// The first element of array represents first 8 binary values in the set, the second element of array holds values from 9th to 16th
        /// and so forth. If a value in the set should be TRUE then the bit corresponding to the value is set to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        /// <summary>
        /// Initializes a new TCompilationStageSet instance containing specified TCompilationStage values.
        /// </summary>
        /// <param name="values">The TCompilationStage values which should be initialized in the set, the order of values doesn't matter.</param>
        public TCompilationStageSet(params TCompilationStage[] values)
        {
            // Converts the values into one byte; the order of the values is irrelevant.
            this.RawData = Basic.SetConverter<TCompilationStage>.SetToByteArray(values);
        }

        /// <summary>
        /// Performs an implicit type cast from the type Basic.SetWrapper to TCompilationStageSet type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TCompilationStageSet type</returns>
        public static implicit operator TCompilationStageSet(Basic.SetWrapper<TCompilationStage> source)
        {
            // Takes the wrapper's RawData as is; a null makes the result not Allocated.
            var target = new TCompilationStageSet();
            target.RawData = source.RawData;
            return target;
        }

        /// <summary>
        /// Uses Equals, so instances without RawData never compare equal, even to each other.
        /// </summary>
        public static bool operator ==(TCompilationStageSet left, TCompilationStageSet right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TCompilationStageSet left, TCompilationStageSet right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Adds a TCompilationStage value to this set.
        /// </summary>
        /// <param name="value">TCompilationStage value to be added to the set.
        /// If the set already contains the specific value, then it is unchanged.</param>
        public void Set(TCompilationStage value)
        {
            // The ref argument lets SetValue modify this instance's field directly.
            Basic.SetConverter<TCompilationStage>.SetValue(value, ref RawData);
        }

        /// <summary>
        /// Gets an array of values contained in the set.
        /// </summary>
        /// <returns>All TCompilationStage values set to TRUE</returns>
        public TCompilationStage[] GetValues()
        {
            return Basic.SetConverter<TCompilationStage>.ByteArrayToSet(this.RawData);
        }

        /// <summary>
        /// Gets whether a specific TCompilationStage value is contained in the set.
        /// </summary>
        /// <param name="value">TCompilationStage value to be evaluated</param>
        /// <returns>TRUE if the set contains the specified TCompilationStage value, FALSE if the set doesn't contain the specified TCompilationStage value</returns>
        public bool ContainsValue(TCompilationStage value)
        {
            // The cast to byte is lossless for the at most eight values this set holds.
            return Basic.SetConverter<TCompilationStage>.ContainsValue((Byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Only a boxed TCompilationStageSet can match.
            return (obj is TCompilationStageSet) ? Equals((TCompilationStageSet)obj) : false;
        }

        public bool Equals(TCompilationStageSet value)
        {
            // Both RawData arrays must exist before the bytes are compared.
            if ((!Allocated) || (!value.Allocated))
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            // All unallocated instances hash to 0.
            if (!Allocated)
                return 0;

            // One byte b hashes to 196515 ^ b. For example, b = 3 gives 196512.
            return RawData.Aggregate(495, (current, item) => current*397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            // Guards the indexed comparison against a length mismatch.
            if (RawData.Length != value.Length)
                return false;

            // True when no byte differs.
            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Wrapper class
    /// </summary>
    public class TErrorKindSetReference : Basic.SetReference<TErrorKind>
    {
        /// <summary>
        /// Initializes a new TErrorKindSetReference instance containing specified TErrorKind values. The order of values doesn't matter.
        /// </summary>
        /// <param name="values">the values that will be automatically added to the set</param>
        public TErrorKindSetReference(params TErrorKind[] values)
            : base(values)
        { }

        /// <summary>
        /// Performs an implicit type cast from the type TErrorKindSetReference to TErrorKindSetReference.Data type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TErrorKindSetReference.Data type</returns>
        public static implicit operator Data(TErrorKindSetReference source)
        {
            // Data receives the same pointer, not a copy of the set, so both refer to one set.
            var target = new Data();
            target.Pointer = source.Pointer;
            return target;
        }

        /// <summary>
        /// Sequential layout holding only the pointer lets Data stand in for a set pointer in a
        /// marshalled structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Data
        {
            public IntPtr Pointer;

            /// <summary>
            /// Retreives batch of TErrorKind values contained in this set.
            /// </summary>
            /// <returns>array of TErrorKind values</returns>
            public TErrorKind[] GetValues()
            {
                // Each call reads the values afresh through the pointer; a stale pointer gives no
                // valid result.
                return Basic.SetReference<TErrorKind>.GetValues(Pointer);
            }
        }
    }
}

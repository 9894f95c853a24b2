using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Wrapper class
    /// </summary>
    public class TErrorKindsReference : Basic.SetReference<TErrorKind>
    {
        /// <summary>
        /// Initializes a new TErrorKindsReference instance containing specified TErrorKind values. The order of values doesn't matter.
        /// </summary>
        /// <param name="values">the values that will be automatically added to the set</param>
        public TErrorKindsReference(params TErrorKind[] values)
            : base(values)
        { }

        /// <summary>
        /// Performs an implicit type cast from the type TErrorKindsReference to TErrorKindsReference.Data type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TErrorKindsReference.Data type</returns>
        public static implicit operator Data(TErrorKindsReference source)
        {
            // Only the pointer is copied, so Data and this reference point to the same set and
            // Data is valid only as long as that set is.
            var target = new Data();
            target.Pointer = source.Pointer;
            return target;
        }

        /// <summary>
        /// Sequential layout with a single IntPtr, so Data can be passed where a set pointer is
        /// expected.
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
                // Reads the values through the pointer on every call, so it reflects the current
                // contents and depends on the pointer still being valid.
                return Basic.SetReference<TErrorKind>.GetValues(Pointer);
            }
        }
    }
}

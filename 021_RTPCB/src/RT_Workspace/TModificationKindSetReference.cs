using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Wrapper class
    /// </summary>
    public class TModificationKindSetReference : Basic.SetReference<TModificationKind>
    {
        /// <summary>
        /// Initializes a new TModificationKindSetReference instance containing specified TModificationKind values. The order of values doesn't matter.
        /// </summary>
        /// <param name="values">the values that will be automatically added to the set</param>
        public TModificationKindSetReference(params TModificationKind[] values)
            : base(values)
        { }

        /// <summary>
        /// Performs an implicit type cast from the type TModificationKindSetReference to TModificationKindSetReference.Data type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TModificationKindSetReference.Data type</returns>
        public static implicit operator Data(TModificationKindSetReference source)
        {
            // Copies only the pointer, so Data refers to the same set as this reference and lives
            // only as long as that set.
            var target = new Data();
            target.Pointer = source.Pointer;
            return target;
        }

        /// <summary>
        /// A sequential struct with one IntPtr, so it marshals as a bare pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Data
        {
            public IntPtr Pointer;

            /// <summary>
            /// Retreives batch of TModificationKind values contained in this set.
            /// </summary>
            /// <returns>array of TModificationKind values</returns>
            public TModificationKind[] GetValues()
            {
                // Reads through the pointer on each call, so the result matches the set's current
                // contents.
                return Basic.SetReference<TModificationKind>.GetValues(Pointer);
            }
        }
    }
}

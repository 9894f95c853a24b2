using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Wrapper class
    /// </summary>
    public class TSystemParameterKindSetReference : Basic.SetReference<TSystemParameterKind>
    {
        /// <summary>
        /// Initializes a new TSystemParameterKindSetReference instance containing specified TSystemParameterKind values. The order of values doesn't matter.
        /// </summary>
        /// <param name="values">the values that will be automatically added to the set</param>
        public TSystemParameterKindSetReference(params TSystemParameterKind[] values)
            : base(values)
        { }

        /// <summary>
        /// Performs an implicit type cast from the type TSystemParameterKindSetReference to TSystemParameterKindSetReference.Data type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TSystemParameterKindSetReference.Data type</returns>
        public static implicit operator Data(TSystemParameterKindSetReference source)
        {
            // Shares the pointer with this reference; the set itself is not copied, so Data
            // depends on that set remaining valid.
            var target = new Data();
            target.Pointer = source.Pointer;
            return target;
        }

        /// <summary>
        /// Data carries nothing but the set pointer and is laid out sequentially so it can be
        /// marshalled as one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Data
        {
            public IntPtr Pointer;

            /// <summary>
            /// Retreives batch of TSystemParameterKind values contained in this set.
            /// </summary>
            /// <returns>array of TSystemParameterKind values</returns>
            public TSystemParameterKind[] GetValues()
            {
                // Reads the TSystemParameterKind values through Pointer each time, so later
                // changes to the set are visible.
                return Basic.SetReference<TSystemParameterKind>.GetValues(Pointer);
            }
        }
    }
}

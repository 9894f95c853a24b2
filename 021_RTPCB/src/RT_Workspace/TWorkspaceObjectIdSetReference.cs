using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Wrapper class
    /// </summary>
    public class TWorkspaceObjectIdSetReference : Basic.SetReference<TWorkspaceObjectId>
    {
        /// <summary>
        /// Initializes a new TWorkspaceObjectIdSetReference instance containing specified TWorkspaceObjectId values. The order of values doesn't matter.
        /// </summary>
        /// <param name="values">the values that will be automatically added to the set</param>
        public TWorkspaceObjectIdSetReference(params TWorkspaceObjectId[] values)
            : base(values)
        { }

        /// <summary>
        /// Performs an implicit type cast from the type TWorkspaceObjectIdSetReference to TWorkspaceObjectIdSetReference.Data type.
        /// </summary>
        /// <param name="source">Instance to be casted</param>
        /// <returns>Instance of TWorkspaceObjectIdSetReference.Data type</returns>
        public static implicit operator Data(TWorkspaceObjectIdSetReference source)
        {
            // Data gets the same pointer, not a copy of the set, and stays valid only as long as
            // that set does.
            var target = new Data();
            target.Pointer = source.Pointer;
            return target;
        }

        /// <summary>
        /// One IntPtr laid out sequentially, so Data marshals exactly as the set pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Data
        {
            public IntPtr Pointer;

            /// <summary>
            /// Retreives batch of TWorkspaceObjectId values contained in this set.
            /// </summary>
            /// <returns>array of TWorkspaceObjectId values</returns>
            public TWorkspaceObjectId[] GetValues()
            {
                // Reads the current TWorkspaceObjectId values through the pointer on every call.
                return Basic.SetReference<TWorkspaceObjectId>.GetValues(Pointer);
            }
        }
    }
}

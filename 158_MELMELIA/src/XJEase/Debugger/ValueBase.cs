using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;
using Microsoft.Samples.Debugging.CorMetadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>
    /// Base for reading script values from the paused process. Initialise must run before the
    /// importer fields are used; it loads all three importers together, once.
    /// </summary>
    internal class ValueBase
    {
        private const uint TruncateBytes = 128;
        protected readonly DebuggerState m_state;
        protected CorMetadataImport m_commonImporter;
        protected CorMetadataImport m_xjeaseImporter;
        protected CorMetadataImport m_mscorlibImporter;

        public ValueBase(DebuggerState state)
        {
            m_state = state;
        }

        protected virtual void Initialise()
        {
            if (m_commonImporter == null)
            {
                m_commonImporter = m_state.GetMetadataImporter(m_state.CommonModule);
                m_xjeaseImporter = m_state.GetMetadataImporter(m_state.XJEaseModule);
                m_mscorlibImporter = m_state.GetMetadataImporter(m_state.MscorlibModule);
            }
        }

        /// <summary>
        /// Applies each subscript in turn, going one array level deeper per step. Yields null once
        /// any level cannot be resolved. An empty path returns the input unchanged.
        /// </summary>
        protected CorValue FollowAccessPath(CorValue arrayValue, IEnumerable<int> accessPath)
        {
            // accessPath is an enumeration of array subscripts, most significant first
            CorValue result = arrayValue;
            foreach (int subscript in accessPath)
            {
                if (result == null)
                    return null;
                result = FollowSubscript(result.Dereference(), subscript);
            }
            return result;
        }

        /// <summary>
        /// A script array stores its elements as a native array of chunk arrays. The subscript is
        /// located by skipping whole chunks. E.g. chunk lengths {4, 4, 2} with subscript 9: skip 4,
        /// skip 4, giving element 1 of the third chunk.
        /// </summary>
        private CorValue FollowSubscript(CorValue xjEaseArrayValue, int subscript)
        {
            if(xjEaseArrayValue == null)
            {
                return null;
            }

            // Extract the native array object from the XJEase array
            CorValue arrayValue = GetArrayFromXJEaseArray(xjEaseArrayValue);
            CorArrayValue array = arrayValue.CastToArrayValue();

            if (array == null)
                return null;

            // For a one-dimensional array this is the element count, i.e. the number of chunks.
            int dimensions = array.GetDimensions()[0];
            int element = subscript;

            // The native array holds a sequence of sub-arrays; the element is found by
            // walking the sub-arrays in order until the one containing the subscript is reached.
            for (int i = 0; i < dimensions; i++)
            {
                var value = array.GetElementAtPosition(i);
                var subscriptValue = value.Dereference();
                // The sub-array is a native array type
                var subscriptPart = subscriptValue.CastToArrayValue();

                int subscriptDimensions = subscriptPart.GetDimensions()[0];
                if (element < subscriptDimensions)
                {
                    return subscriptPart.GetElementAtPosition(element);
                }
                element -= subscriptDimensions;
            }
            // Subscript beyond the total length of all chunks.
            return null;
        }

        protected int GetXJEaseArraySize(CorValue arrayValue)
        {
            // Size is taken from the m_width field, not from the chunk lengths.
            CorValue val = DereferenceField(arrayValue, m_xjeaseImporter, "m_width", CorElementType.ELEMENT_TYPE_I4);
            return (int)val.CastToGenericValue().GetValue();
        }

        private CorValue GetArrayFromXJEaseArray(CorValue arrayValue)
        {
            CorValue val = DereferenceField(arrayValue, m_xjeaseImporter, "m_array", CorElementType.ELEMENT_TYPE_SZARRAY);
            return val.Dereference();
        }

        /// <summary>
        /// The value passed must be of an object reference type, which this call will dereference
        /// and then return the named field from in the specified importer's metadata.
        /// </summary>
        protected CorValue DereferenceField(CorValue value, CorMetadataImport importer,
            string fieldName, CorElementType fieldElementType)
        {
            // Returns null if the type or field is not found in the given importer, or if the
            // field's element type differs from the one expected.
            Type t = importer.GetType(value.ExactType.Class.Token);
            if(t == null)
            {
                return null;
            }
            FieldInfo fi = t.GetFields().FirstOrDefault(f => f.Name == fieldName);
            if (fi == null)
            {
                return null;
            }
            CorObjectValue arrayObject = value.CastToObjectValue();
            CorValue val = arrayObject.GetFieldValue(value.ExactType.Class, fi.MetadataToken);
            if (val.Type != fieldElementType)
            {
                return null;
            }
            return val;
        }
    }
}

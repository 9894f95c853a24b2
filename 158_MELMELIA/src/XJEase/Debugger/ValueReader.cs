/*
 * Reads XJEase integer and string values out of a paused debuggee process and returns them as
 * DebuggerValue results. The lookup methods rebuild the decoder table, find a local or field
 * through Metadata, may walk an index path into nested arrays, and pass the resulting CorValue to
 * ReadValue. ReadValue picks a decoder by the class token of the value's exact type. Each decoder
 * pulls the bit width and the backing uint array out of the object's fields, and ReadRemoteBytes
 * copies the raw bytes straight out of process memory. In the lookup methods a missing variable or
 * a COM error becomes DebuggerValue.Invalid, or zero for array sizes, rather than an exception.
 */
using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;
using System;
using System.Runtime.InteropServices;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;
using System.Collections.Concurrent;
using System.Collections.Generic;
using MELMELIA.Common.XJInteger;
using System.Linq;
using MELMELIA.XJEase.Debugger.Extensions;

namespace MELMELIA.XJEase.Debugger
{
    internal class ValueReader : ValueBase
    {
        /// <summary>
        /// Byte cap that ReadRemoteBytes applies when the caller allows truncation: a very wide
        /// value yields at most 128 bytes (1024 bits) of content while its full width is still
        /// reported.
        /// </summary>
        private const uint TruncateBytes = 128u;

        public ValueReader(DebuggerState state) : base(state)
        {
        }

        public DebuggerValue ReadLocal(string name, bool allowTruncate)
        {
            try
            {
                // Rebuilds m_decoders on every call, so ReadValue always has a table before any
                // lookup runs.
                Initialise();
                CorValue foundLocalVar = Metadata.FindLocal(m_state, name);
                if (foundLocalVar == null)
                    return DebuggerValue.Invalid;

                // The local is dereferenced here before ReadValue, which dereferences again before
                // handing the object to a decoder.
                return ReadValue(foundLocalVar.Dereference(), allowTruncate);
            }
            catch (COMException)
            {
                // A COM failure while inspecting the debuggee reports an invalid value instead of
                // propagating to the caller.
                return DebuggerValue.Invalid;
            }
        }

        public DebuggerValue ReadField(string name, bool allowTruncate)
        {
            try
            {
                Initialise();
                CorValue foundField = Metadata.FindField(m_state, name);
                if (foundField == null)
                    return DebuggerValue.Invalid;

                return ReadValue(foundField, allowTruncate);
            }
            catch (COMException)
            {
                return DebuggerValue.Invalid;
            }
        }

        /// <summary>
        /// Returns null as soon as any step fails: the name is not found, either dereference yields
        /// nothing, or the access path cannot be followed. The element reached by the path is
        /// dereferenced once more, so callers get the object itself rather than a reference to it.
        /// </summary>
        private CorValue GetPathValue(string name, bool local, IEnumerable<int> accessPath)
        {
            CorValue var = local ? Metadata.FindLocal(m_state, name) : Metadata.FindField(m_state, name);
            if (var == null)
                return null;

            var = var.Dereference();
            if (var == null)
                return null;

            var = FollowAccessPath(var, accessPath);
            if (var == null)
                return null;

            return var.Dereference();
        }

        public int ReadArraySize(string name, bool local, IEnumerable<int> accessPath)
        {
            try
            {
                Initialise();

                var var = GetPathValue(name, local, accessPath);
                // A missing variable or an unresolvable path reports size 0, the same result as a
                // COM failure.
                if (var == null)
                    return 0;

                return GetXJEaseArraySize(var);
            }
            catch (COMException)
            {
                return 0;
            }
        }

        public DebuggerValue ReadArrayValue(string name, bool local, IEnumerable<int> accessPath, bool allowTruncate)
        {
            try
            {
                Initialise();

                var var = GetPathValue(name, local, accessPath);
                if (var == null)
                    return DebuggerValue.Invalid;

                return ReadValue(var, allowTruncate);
            }
            catch (COMException)
            {
                return DebuggerValue.Invalid;
            }
        }

        public void ReadBus(string name, out IntValue readValue, out IntValue writeValue, out IntValue dirValue)
        {
            Initialise();

            readValue = default(IntValue);
            writeValue = default(IntValue);
            dirValue = default(IntValue);
        }

        #region implementation

        delegate DebuggerValue Decoder(CorValue value, bool allowTruncate);
        /// <summary>
        /// Keyed by the metadata type tokens of IntValue, StringValue and their builders. The
        /// immutable types keep their data in a nested Data struct, while the builders hold m_width
        /// or m_length and m_data directly, so each kind needs its own decoder.
        /// </summary>
        Dictionary<int, Decoder> m_decoders;

        protected override void Initialise()
        {
            // Runs first, ahead of the token lookups below that use m_commonImporter.
            base.Initialise();

            m_decoders = new Dictionary<int, Decoder>()
            {
                {m_commonImporter.GetTypeTokenFromName(typeof(IntValue).FullName), (v, t) => ReadImmutableValue(v, ExpressionType.Integer, t)},
                {m_commonImporter.GetTypeTokenFromName(typeof(StringValue).FullName), (v, t) => ReadImmutableValue(v, ExpressionType.String, t)},
                {m_commonImporter.GetTypeTokenFromName(typeof(IntValueBuilder).FullName), (v, t) => ReadMutableValue(v, ExpressionType.Integer, t)},
                {m_commonImporter.GetTypeTokenFromName(typeof(StringValueBuilder).FullName), (v, t) => ReadMutableValue(v, ExpressionType.String, t)},
            };
        }

        /// <summary>
        /// The decoder is chosen from the class token of the value's exact type, and it receives
        /// the dereferenced value, not the reference.
        /// </summary>
        private DebuggerValue ReadValue(CorValue value, bool allowTruncate)
        {
            if (value == null)
                return DebuggerValue.Invalid;

            var type = value.ExactType;
            var importer = m_state.GetMetadataImporter(type.Class.Module);
            var dereferencedValue = value.Dereference();
            if (dereferencedValue == null)
                return DebuggerValue.Invalid;

            // Only the four classes registered in Initialise can be decoded; any other class
            // yields Invalid.
            if (!m_decoders.TryGetValue(type.Class.Token, out var decoder))
                return DebuggerValue.Invalid;

            return decoder(dereferencedValue, allowTruncate);
        }

        /// <summary>
        /// Reads Data.Width as the bit width and takes the bytes from Data.Buffer, a uint array.
        /// When Buffer is null, the bytes come from the inline Data.Builtin struct instead.
        /// </summary>
        private DebuggerValue ReadImmutableValue(CorValue value, ExpressionType type, bool allowTruncate)
        {
            var dataField = DereferenceField(value, m_commonImporter, "Data", CorElementType.ELEMENT_TYPE_VALUETYPE);
            if (dataField == null)
                return DebuggerValue.Invalid;

            var widthField = DereferenceField(dataField, m_commonImporter, "Width", CorElementType.ELEMENT_TYPE_U4);
            if (widthField == null)
                return DebuggerValue.Invalid;

            uint width = (uint)widthField.CastToGenericValue().GetValue();

            var bufferField = DereferenceField(dataField, m_commonImporter, "Buffer", CorElementType.ELEMENT_TYPE_SZARRAY);
            if (bufferField == null)
                return DebuggerValue.Invalid;

            var bufferValue = bufferField.CastToReferenceValue();
            if (bufferValue == null)
                return DebuggerValue.Invalid;

            long address;
            uint bytesAvailable;

            if (bufferValue.IsNull)
            {
                // If the array is null, it's sufficient to use the builtin value
                // (this is true even if 'length' is non-zero)
                bytesAvailable = 2;
                // bytesAvailable counts 32-bit words, because ReadRemoteBytes multiplies it by 4.
                // With Builtin, a width of 12 bits reads min(2, 8) = 2 bytes from Builtin's
                // address, and no more than 8 bytes are ever read from it.
                var builtinField = DereferenceField(dataField, m_commonImporter, "Builtin", CorElementType.ELEMENT_TYPE_VALUETYPE);
                if (builtinField == null)
                    return DebuggerValue.Invalid;

                address = builtinField.Address;
            }
            else
            {
                // Otherwise, read from the array
                if (!GetArrayPointer(bufferValue, out address, out bytesAvailable))
                    return DebuggerValue.Invalid;
            }

            return ReadRemoteBytes(address, width, bytesAvailable, type, allowTruncate);
        }

        /// <summary>
        /// For strings, each unit of m_length becomes 8 bits, so a length of 5 gives width 40 and
        /// ReadRemoteBytes reads 5 bytes. Integer builders store their width in bits directly in
        /// m_width.
        /// </summary>
        private DebuggerValue ReadMutableValue(CorValue value, ExpressionType type, bool allowTruncate)
        {
            uint width;
            if (type == ExpressionType.String)
            {
                var lengthField = DereferenceField(value, m_commonImporter, "m_length", CorElementType.ELEMENT_TYPE_U4);
                if (lengthField == null)
                    return DebuggerValue.Invalid;
                width = (uint)lengthField.CastToGenericValue().GetValue() * 8;
            }
            else
            {
                var widthField = DereferenceField(value, m_commonImporter, "m_width", CorElementType.ELEMENT_TYPE_U4);
                if (widthField == null)
                    return DebuggerValue.Invalid;
                width = (uint)widthField.CastToGenericValue().GetValue();
            }

            var dataField = DereferenceField(value, m_commonImporter, "m_data", CorElementType.ELEMENT_TYPE_SZARRAY);
            if (dataField == null)
                return DebuggerValue.Invalid;

            var dataReference = dataField.CastToReferenceValue();
            if (dataReference == null)
                return DebuggerValue.Invalid;

            // Both builder kinds keep their contents in m_data, a uint array whose element count
            // limits how many bytes can be read.
            if (!GetArrayPointer(dataReference, out long address, out uint bytesAvailable))
                return DebuggerValue.Invalid;

            return ReadRemoteBytes(address, width, bytesAvailable, type, allowTruncate);
        }

        /// <summary>
        /// words is a count of uint elements, not of bytes. The result carries the bytes that were
        /// read together with the untruncated bit width.
        /// </summary>
        private DebuggerValue ReadRemoteBytes(long address, uint width, uint words, ExpressionType type, bool allowTruncate)
        {
            if (address == 0)
                return DebuggerValue.Invalid;

            // The byte count is the smaller of the width rounded up to whole bytes and the array's
            // capacity. For example, width 2000 with a 100-word array gives min(250, 400) = 250
            // bytes, which truncation reduces to 128.
            uint buflen = Math.Min((width + 7) / 8, words * 4);
            if (allowTruncate && buflen > TruncateBytes)
                buflen = TruncateBytes;

            var buffer = new byte[buflen];
            // A zero width gives an empty buffer, so nothing is read from the process.
            if (buflen > 0)
            {
                m_state.Process.ReadMemory(address, buffer);
            }

            if (type == ExpressionType.String)
                return new DebuggerValue(new StringValue(buffer, (int)buflen), width);

            // The IntValue holds buflen * 8 bits, which can be fewer than width after truncation,
            // while DebuggerValue keeps the full width.
            return new DebuggerValue(new IntValue(buffer, buflen * 8), width);
        }

        /// <summary>
        /// Succeeds only for a non-null, single-dimension array of uint. It returns the element
        /// count and the address of element 0, where the array's contiguous storage begins.
        /// </summary>
        private bool GetArrayPointer(CorReferenceValue arrayRef, out long address, out uint length)
        {
            address = 0;
            length = 0;

            var underlyingValue = arrayRef.Dereference();
            if (underlyingValue == null)
                return false;

            var arr = underlyingValue.CastToArrayValue();
            if (arr == null || arr.Rank != 1 || arr.ElementType != CorElementType.ELEMENT_TYPE_U4)
                return false;

            length = (uint)arr.Count;
            var firstElement = arr.GetElementAtPosition(0);
            // Reading from this address covers the whole array, because SZARRAY elements are
            // stored contiguously.
            address = firstElement.Address;
            return true;
        }

        #endregion
    }
}

/*
 * Writes new XJEase integer and string values into locals, fields or array elements of a paused
 * debuggee. After the destination is found through Metadata, WriteValue picks a writer by the
 * class token of the object the destination currently holds. Each writer converts the supplied
 * value with ValueConverter, builds a fresh object inside the debuggee through function
 * evaluations on DebugEngine, and then either copies its bytes over a struct destination or points
 * a reference destination at it. COM errors raised during lookup and dispatch are rethrown as
 * DebuggerException.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Debugger.Extensions;
using MELMELIA.XJEase.Runtime;
using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;

namespace MELMELIA.XJEase.Debugger
{
    internal class ValueWriter : ValueBase
    {
        public ValueWriter(DebugEngine engine, DebuggerState state) : base(state)
        {
            m_engine = engine;
        }

        public Task SetLocal(string name, IXJEaseValue value)
        {
            try
            {
                Initialise();

                var foundLocal = Metadata.FindLocal(m_state, name);
                if (foundLocal == null)
                    throw new DebuggerException($"Local variable '{name}' not found");

                // The writers are async, so a COMException thrown inside them faults the returned
                // Task instead of reaching the catch below. That catch covers only lookup and
                // dispatch.
                return WriteValue(foundLocal, value);
            }
            catch (COMException e)
            {
                throw new DebuggerException("Failed to set variable: " + e.Message, e);
            }
        }

        public Task SetField(string name, IXJEaseValue value)
        {
            try
            {
                Initialise();

                var foundField = Metadata.FindField(m_state, name);
                if (foundField == null)
                    throw new DebuggerException($"Variable '{name}' not found");

                return WriteValue(foundField, value);
            }
            catch (COMException e)
            {
                throw new DebuggerException("Failed to set variable: " + e.Message, e);
            }
        }

        public Task SetArrayValue(string name, bool local, IEnumerable<int> accessPath, IXJEaseValue newValue)
        {
            try
            {
                Initialise();

                var var = local ? Metadata.FindLocal(m_state, name) : Metadata.FindField(m_state, name);
                // Unlike the reader, the element reached by the path is not dereferenced here,
                // because WriteValue dereferences it itself.
                var = var.Dereference();

                var elem = FollowAccessPath(var, accessPath);

                return WriteValue(elem, newValue);
            }
            catch (COMException e)
            {
                throw new DebuggerException("Failed to set array element: " + e.Message, e);
            }
        }

        #region implementation

        /// <summary>
        /// Runs the function evaluations that create the new objects inside the debuggee.
        /// </summary>
        private readonly DebugEngine m_engine;

        /// <summary>
        /// Keyed by the same four type tokens as the reader's decoders. The value types are
        /// overwritten in place and the builder classes are replaced by reference.
        /// </summary>
        private Dictionary<int, Writer> m_writers;
        private delegate Task Writer(CorValue dest, IXJEaseValue value);

        protected override void Initialise()
        {
            base.Initialise();

            m_writers = new Dictionary<int, Writer>()
            {
                {m_commonImporter.GetTypeTokenFromName(typeof(IntValue).FullName), WriteImmutableIntAsync},
                {m_commonImporter.GetTypeTokenFromName(typeof(StringValue).FullName), WriteImmutableStringAsync},
                {m_commonImporter.GetTypeTokenFromName(typeof(IntValueBuilder).FullName), WriteMutableIntAsync},
                {m_commonImporter.GetTypeTokenFromName(typeof(StringValueBuilder).FullName), WriteMutableStringAsync}
            };
        }

        /// <summary>
        /// The writer is chosen by the class of the object the destination currently holds, so that
        /// object decides whether an integer or a string conversion is attempted. Unsupported
        /// classes throw.
        /// </summary>
        private Task WriteValue(CorValue dstValue, IXJEaseValue value)
        {
            var obj = dstValue.Dereference().CastToObjectValue();
            var cls = obj.ExactType.Class;
            if (m_writers.TryGetValue(cls.Token, out var writer))
            {
                return writer(dstValue, value);
            }
            else
            {
                throw new DebuggerException(string.Format("Could not write to variable: it is not a supported type"));
            }
        }

        /// <summary>
        /// Creates a remote byte[] holding the integer's bytes, constructs an IntValue from it in
        /// the debuggee, and copies that struct over the destination.
        /// </summary>
        private async Task WriteImmutableIntAsync(CorValue dest, IXJEaseValue srcValue)
        {
            if (!ValueConverter.TryConvertTo<IntValue>(srcValue, out var intValue))
                throw new DebuggerException("Could not write to variable: type mismatch");

            var remoteByteArray = await CreateRemoteByteArrayAsync(intValue.GetByteArrayValue());
            var ctor = this.GetConstructor<IntValue>(typeof(byte[]));
            var remoteData = await m_engine.Evaluate(eval => eval.NewParameterizedObject(ctor, new CorType[] { }, new[] { remoteByteArray }));
            // The result of the constructor evaluation is boxed, so its contents are copied byte
            // for byte over the destination struct.
            CopyStructValue(dest, remoteData);
        }

        private async Task WriteImmutableStringAsync(CorValue dest, IXJEaseValue srcValue)
        {
            if (!ValueConverter.TryConvertTo<StringValue>(srcValue, out var stringValue))
                throw new DebuggerException("Could not write to variable: type mismatch");

            // Two evaluations are needed: the remote string has to exist before it can be passed
            // to the StringValue(string) constructor.
            var remoteStringValue = await m_engine.Evaluate(eval => eval.NewString(stringValue.Value));
            var ctor = this.GetConstructor<StringValue>(typeof(string));
            var remoteData = await m_engine.Evaluate(eval => eval.NewParameterizedObject(ctor, new CorType[] { }, new[] { remoteStringValue }));
            CopyStructValue(dest, remoteData);
        }

        private async Task WriteMutableIntAsync(CorValue dest, IXJEaseValue srcValue)
        {
            if (!ValueConverter.TryConvertTo<IntValue>(srcValue, out var intValue))
                throw new DebuggerException("Could not write to variable: type mismatch");

            var remoteByteArray = await CreateRemoteByteArrayAsync(intValue.GetByteArrayValue());
            var ctor = this.GetConstructor<IntValueBuilder>(typeof(byte[]));
            var builder = await m_engine.Evaluate(eval => eval.NewParameterizedObject(ctor, new CorType[] { }, new[] { remoteByteArray }));
            // Builders are reference types, so the destination is made to refer to the new
            // builder, and the existing object is not modified.
            AssignReferenceValue(dest, builder);
        }

        private async Task WriteMutableStringAsync(CorValue dest, IXJEaseValue srcValue)
        {
            if (!ValueConverter.TryConvertTo<StringValue>(srcValue, out var stringValue))
                throw new DebuggerException("Could not write to variable: type mismatch");

            var remoteStringValue = await m_engine.Evaluate(eval => eval.NewString(stringValue.Value));
            var ctor = this.GetConstructor<StringValueBuilder>(typeof(string));
            var builder = await m_engine.Evaluate(eval => eval.NewParameterizedObject(ctor, new CorType[] { }, new[] { remoteStringValue }));
            AssignReferenceValue(dest, builder);
        }

        /// <summary>
        /// Allocates a one-dimensional byte[] of the same length in the debuggee by function
        /// evaluation, then fills it by writing the bytes directly into process memory at the
        /// address of element 0.
        /// </summary>
        private async Task<CorValue> CreateRemoteByteArrayAsync(byte[] srcBuffer)
        {
            int byteType = m_mscorlibImporter.GetTypeTokenFromName(typeof(byte).FullName);
            var cls = m_state.MscorlibModule.GetClassFromToken(byteType);
            var type = cls.GetParameterizedType(CorElementType.ELEMENT_TYPE_CLASS, new CorType[0]);

            var remoteArray = await m_engine.Evaluate(eval => eval.NewParameterizedArray(type, 1, srcBuffer.Length, 0));
            var array = remoteArray.Dereference().CastToArrayValue();

            // An empty array has no element 0 to take an address from, so the write is skipped and
            // the empty array is returned.
            if (srcBuffer.Length > 0)
            {
                var arrayStart = array.GetElementAtPosition(0);
                m_state.Process.WriteMemory(arrayStart.Address, srcBuffer);
            }
            return remoteArray;
        }

        /// <summary>
        /// Requires the source to unbox to a struct and the destination, after any byref is
        /// followed, to be a value type. It copies srcContents.Size raw bytes, so the new struct's
        /// layout replaces the old one in place.
        /// </summary>
        private void CopyStructValue(CorValue dest, CorValue srcValue)
        {
            var srcDeref = srcValue.Dereference();

            // If the 'value' is really a struct and we are an unboxed value, then copy real 'value'.
            var srcContents = srcDeref.Unbox();

            // A byref destination is followed to the storage it points at, so the copy lands in
            // the variable itself.
            if (dest.Type == CorElementType.ELEMENT_TYPE_BYREF)
            {
                dest = dest.CastToReferenceValue().Dereference();
            }

            if (srcContents == null || dest.Type != CorElementType.ELEMENT_TYPE_VALUETYPE)
            {
                throw new DebuggerException("Unexpected types setting value");
            }

            byte[] bytes = new byte[srcContents.Size];
            m_state.Process.ReadMemory(srcContents.Address, bytes);
            m_state.Process.WriteMemory(dest.Address, bytes);
        }

        /// <summary>
        /// Requires both the source and the destination (after any byref is followed) to be class
        /// references. It copies the object pointer, so the destination then refers to the newly
        /// created object.
        /// </summary>
        private void AssignReferenceValue(CorValue dest, CorValue srcValue)
        {
            var srcRef = srcValue.CastToReferenceValue();

            if (dest.Type == CorElementType.ELEMENT_TYPE_BYREF)
            {
                dest = dest.CastToReferenceValue().Dereference();
            }

            var destRef = dest.CastToReferenceValue();

            if (srcRef == null || destRef == null || dest.Type != CorElementType.ELEMENT_TYPE_CLASS)
            {
                throw new DebuggerException("Unexpected types setting value");
            }

            destRef.Value = srcRef.Value;
        }

        /// <summary>
        /// Reflection on the debugger's own copy of T finds the constructor's MetadataToken, which
        /// is then resolved in the debuggee's common module. This works only while both sides load
        /// the same assembly metadata, so that their tokens match.
        /// </summary>
        private CorFunction GetConstructor<T>(params System.Type[] parameterTypes)
        {
            int type = m_commonImporter.GetTypeTokenFromName(typeof(T).FullName);
            var moduleType = m_commonImporter.GetType(type);

            var ctor = typeof(T).GetConstructor(parameterTypes);
            // Type.GetConstructor finds only public instance constructors whose parameter types
            // match exactly; anything else throws here.
            if (ctor == null)
                throw new DebuggerException($"Internal error: could not find appropriate constructor for type {typeof(T).Name}");

            return m_state.CommonModule.GetFunctionFromToken(ctor.MetadataToken);
        }

        #endregion
    }
}

/*
 * Extension helpers that turn names into CorValues within the state's selected frame, using symbol
 * readers and metadata. FindLocal looks for a method parameter by name first and then searches
 * locals in every nested symbol scope. FindField dereferences argument 0 and searches fields on
 * the classes that GetFieldTargets yields. IsXJEaseValue tells whether a value's class is IntValue
 * or StringValue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.SymbolStore;
using System.Linq;
using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;
using Microsoft.Samples.Debugging.CorMetadata;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Debugger
{
    internal static class Metadata
    {
        // Finds the value of a local or parameter variable.
        public static CorValue FindLocal(this DebuggerState state, string name)
        {
            CorFrame frame = state.SelectedFrame;
            CorFunction func = frame.Function;

            ISymbolReader r = state.GetSymbolReader(state.GeneratedModule);
            // Symbols are always read from GeneratedModule. A method without symbols there gives
            // null.
            ISymbolMethod method = r.GetMethod(new SymbolToken(func.Token), (int) func.Version);
            if (method == null)
                return null;

            frame.GetIP(out uint _, out var _);

            CorValue local = null;

            CorMetadataImport i = state.GetMetadataImporter(frame.Function.Module);
            var methodInfo = i.GetMethodInfo(frame.Function.Token);
            var parms = methodInfo.GetParameters();
            // A parameter with the name takes priority over a local of the same name.
            var parm = parms.FirstOrDefault(p => p.Name == name);

            if (parm == null)
            {
                var rootScope = method.RootScope;
                var variable = rootScope.GetAllLocals().FirstOrDefault(sym => sym.Name == name);
                if (variable != null)
                    local = frame.GetLocalVariable(variable.AddressField1);
            }
            else
            {
                int idx = parm.Position;
                int numParams = frame.GetArgumentCount();
                // A position beyond the frame's argument count leaves local null.
                if (idx < numParams)
                    local = frame.GetArgument(idx);
            }

            return local;
        }

        // Finds the value of a memory-mapped symbol.
        public static CorValue FindField(this DebuggerState state, string name)
        {
            CorFrame frame = state.SelectedFrame;

            // Methods should always get 'self' as the first parameter.
            if (frame.GetArgumentCount() == 0)
                return null;
            
            CorFunction func = frame.Function;

            // We'll first read the object, which might be a sub-type of DeviceBase
            // that actually contains the mapped symbols.
            CorValue self = frame.GetArgument(0);
            // Argument 0 is a reference, so it is dereferenced to reach the object's fields.
            self = self.Dereference();

            // Targets are tried in yield order, and the first class that declares a field of that
            // name supplies the value.
            foreach (var tgt in GetFieldTargets(state, self))
            {
                CorMetadataImport i = state.GetMetadataImporter(tgt.Class.Module);
                var type = i.GetType(tgt.Class.Token);
                var field = type.GetFields().FirstOrDefault(f => f.Name == name);
                if (field != null)
                    return tgt.Instance.GetFieldValue(tgt.Class, field.MetadataToken);
            }

            return null;
        }

        private struct TrialFieldTarget
        {
            public readonly CorClass Class;
            public readonly CorObjectValue Instance;

            public TrialFieldTarget(CorClass @class, CorObjectValue instance)
            {
                Class = @class;
                Instance = instance;
            }
        }

        /// <summary>
        /// This lazy sequence yields the object's exact class, then its direct base. If that base
        /// is DeviceBase, it continues with the object held in the Circuit field and that object's
        /// base class. Only the direct base is compared, by full name, since a metadata Type's Name
        /// carries the full name.
        /// </summary>
        private static IEnumerable<TrialFieldTarget> GetFieldTargets(DebuggerState state, CorValue thisValue)
        {
            CorObjectValue objValue = thisValue.CastToObjectValue();

            CorClass thisClass = thisValue.ExactType.Class;
            yield return new TrialFieldTarget(thisClass, objValue);

            // If this class is a subclass of DeviceBase, we'll look for the
            // symbols on our Circuit field
            CorClass baseClass = thisValue.ExactType.Base.Class;
            yield return new TrialFieldTarget(baseClass, objValue);

            CorMetadataImport i = state.GetMetadataImporter(baseClass.Module);
            Type baseClassType = i.GetType(baseClass.Token);
            if (baseClassType.Name != typeof(DeviceBase).FullName)
                yield break;

            // look for the symbol on our circuit field
            CorMetadataImport ti = state.GetMetadataImporter(thisClass.Module);
            Type thisClassType = ti.GetType(thisClass.Token);
            // With no Circuit field, or a null value in it, the sequence ends after the first two
            // targets.
            var circuitField = thisClassType.GetFields().FirstOrDefault(f => f.Name == "Circuit");
            if (circuitField != null)
            {
                CorValue circuitValue = objValue.GetFieldValue(thisClass, circuitField.MetadataToken);
                if (circuitValue != null)
                {
                    circuitValue = circuitValue.Dereference();
                    CorObjectValue circuitObjValue = circuitValue.CastToObjectValue();
                    yield return new TrialFieldTarget(circuitValue.ExactType.Class, circuitObjValue);

                    CorClass x = circuitValue.ExactType.Base.Class;
                    yield return new TrialFieldTarget(x, circuitObjValue);
                }
            }
        }

        // Returns all local variables in scope.
        public static IEnumerable<ISymbolVariable> GetAllLocals(this ISymbolScope scope)
        {
            // Depth-first: a scope's own locals come before those of its children. If a name is
            // reused in nested scopes, FindLocal's FirstOrDefault takes the outer one.
            ISymbolVariable[] allRoot = scope.GetLocals();
            foreach (ISymbolVariable v in allRoot)
                yield return v;

            ISymbolScope[] children = scope.GetChildren();
            foreach (ISymbolScope child in children)
            {
                var descendants = GetAllLocals(child);
                foreach (var d in descendants)
                    yield return d;
            }
        }

        // Whether a particular value probably represents an XJE value
        // like Bit or String.
        public static bool IsXJEaseValue(this DebuggerState state, CorValue value)
        {
            CorClass cls;
            if (value.Type == CorElementType.ELEMENT_TYPE_CLASS)
            {
                cls = value.ExactType.Class;
            }
            else if (value.Type == CorElementType.ELEMENT_TYPE_BYREF)
            {
                if (value.ExactType.FirstTypeParameter.Type != CorElementType.ELEMENT_TYPE_CLASS)
                    return false;
                cls = value.ExactType.FirstTypeParameter.Class;
            }
            else
            {
                return false;
            }

            CorMetadataImport i = state.GetMetadataImporter(cls.Module);
            Type xjeValueType = i.GetType(cls.Token);
            // Matching is by type name, so any class in the target with either full name is
            // accepted.
            return xjeValueType.FullName == typeof(IntValue).FullName
                   || xjeValueType.FullName == typeof(StringValue).FullName;
        }
    }
}

/*
 * Builds CodeDOM method-call expressions for XJEase syscalls and holds debug-only checks for the
 * expressions given to them. Each nested static class names a receiver. Each of its methods
 * returns a call such as Io.PrintString(value, format) whose target is a bare field reference with
 * no object, and it forwards its arguments in the order given. A few builders tag their result
 * with an ExpressionType through OfXJEaseType. The Check helpers are compiled in only when DEBUG
 * is defined; they inspect expression shapes or XJEase types and throw InternalCompilerException
 * through ThrowInternalError. CheckTargetField keeps a per-thread cache of field names it has
 * already verified.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.XJEase.Annotations;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Class to check argument types passed to certain XJEase syscalls to ensure that returned function structures are
    /// generated correctly and all passed arguments are valid. Note that it assumes these arguments have already passed
    /// static verification, so can only be invalid if our code or the XJE function definitions are not correct.
    /// </summary>
    internal static class Syscalls
    {
        /// <summary>
        /// Builders for calls on the Io receiver; each passes value then format as the call's two
        /// arguments and tags no result type.
        /// </summary>
        public static class Io
        {
            public static CodeMethodInvokeExpression PrintString(
                CodeExpression value,
                CodeExpression format)
            {
                // A field reference with a null target object renders as the bare name, so C#
                // generation gives Io.PrintString(value, format).
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Io"), "PrintString"), value, format);
            }

            public static CodeMethodInvokeExpression PrintInt(
                CodeExpression value,
                CodeExpression format)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Io"), "PrintInt"), value, format);
            }

            /// <summary>
            /// TestDetailsString and TestDetailsInt use the same value, format argument layout as
            /// the two Print builders and differ only in the invoked name.
            /// </summary>
            public static CodeMethodInvokeExpression TestDetailsString(
                CodeExpression value,
                CodeExpression format)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Io"), "TestDetailsString"), value, format);
            }

            public static CodeMethodInvokeExpression TestDetailsInt(
                CodeExpression value,
                CodeExpression format)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Io"), "TestDetailsInt"), value, format);
            }
        }

        /// <summary>
        /// Builders for calls on the Jtag receiver; none of them tags a result type.
        /// </summary>
        public static class Jtag
        {
            public static CodeMethodInvokeExpression Flush()
            {
                // The shared EmptyArgs array gives the call no arguments, so it renders as
                // Jtag.Flush(); StartHoldoff and EndHoldoff below work the same way.
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Jtag"), "Flush"), EmptyArgs);
            }

            public static CodeMethodInvokeExpression StartHoldoff()
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Jtag"), "StartHoldoff"), EmptyArgs);
            }

            public static CodeMethodInvokeExpression EndHoldoff()
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Jtag"), "EndHoldoff"), EmptyArgs);
            }

            /// <summary>
            /// ExternalSafe and Safe each forward a single location expression unchanged.
            /// </summary>
            public static CodeMethodInvokeExpression ExternalSafe(CodeExpression location)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Jtag"), "ExternalSafe"), location);
            }

            public static CodeMethodInvokeExpression Safe(CodeExpression location)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Jtag"), "Safe"), location);
            }
        }

        /// <summary>
        /// Builders for calls on the RawJtag receiver; only ChainLoad, DeviceLoad and Safe tag
        /// their result as ExpressionType.Integer, and the rest leave it untagged.
        /// </summary>
        public static class RawJtag
        {
            public static CodeMethodInvokeExpression Start()
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "Start"), EmptyArgs);
            }

            public static CodeMethodInvokeExpression End(
                CodeExpression succeeded)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "End"), succeeded);
            }

            /// <summary>
            /// SetDrChainLength and SetIrChainLength differ only in the invoked name; each forwards
            /// one length expression.
            /// </summary>
            public static CodeMethodInvokeExpression SetDrChainLength(
                CodeExpression length)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "SetDrChainLength"), length);
            }

            public static CodeMethodInvokeExpression SetIrChainLength(
                CodeExpression length)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "SetIrChainLength"), length);
            }

            public static CodeMethodInvokeExpression ChainStore(
                CodeExpression isDr,
                CodeExpression value,
                CodeExpression range)
            {
                // Arguments are emitted in the order isDr, value, range; this method does not
                // check them, so callers must supply them in that order.
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "ChainStore"), isDr, value, range);
            }

            public static CodeMethodInvokeExpression ChainLoad(
                CodeExpression isDr)
            {
                // Tagged as Integer, the same ExpressionType value that CheckIntegerParameter
                // requires when it reads a type back with GetXJEaseType.
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "ChainLoad"), isDr)
                    .OfXJEaseType(ExpressionType.Integer);
            }

            public static CodeMethodInvokeExpression DeviceStoreValue(
                CodeExpression isDr,
                CodeExpression deviceRef,
                CodeExpression value,
                CodeExpression width)
            {
                // Arguments are emitted as isDr, deviceRef, value, width, whereas
                // DeviceStoreOpcode below puts deviceRef first and has no isDr.
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "DeviceStoreValue"),
                    isDr, deviceRef, value, width);
            }

            public static CodeMethodInvokeExpression DeviceStoreOpcode(
                CodeExpression deviceRef,
                CodeExpression opcode)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "DeviceStoreOpcode"),
                    deviceRef, opcode);
            }

            public static CodeMethodInvokeExpression DeviceLoad(
                CodeExpression isDr,
                CodeExpression deviceRef)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "DeviceLoad"),
                    isDr, deviceRef)
                    .OfXJEaseType(ExpressionType.Integer);
            }

            /// <summary>
            /// Scan and Scan2 build identical argument lists and differ only in the invoked name;
            /// the GotoState/GotoState2 and InState/InState2 pairs below follow the same pattern.
            /// </summary>
            public static CodeMethodInvokeExpression Scan(
                CodeExpression isDr,
                CodeExpression state)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "Scan"),
                    isDr, state);
            }

            public static CodeMethodInvokeExpression Scan2(
                CodeExpression isDr,
                CodeExpression state)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "Scan2"),
                    isDr, state);
            }

            public static CodeMethodInvokeExpression GotoState(
                CodeExpression state)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "GotoState"),
                    state);
            }

            public static CodeMethodInvokeExpression GotoState2(
                CodeExpression state)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "GotoState2"),
                    state);
            }

            public static CodeMethodInvokeExpression InState(
                CodeExpression state)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "InState"),
                    state);
            }

            public static CodeMethodInvokeExpression InState2(
                CodeExpression state)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "InState2"),
                    state);
            }

            /// <summary>
            /// Wait and SetFrequency each forward one expression and leave the result untagged.
            /// </summary>
            public static CodeMethodInvokeExpression Wait(
                CodeExpression clocks)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "Wait"), clocks);
            }

            public static CodeMethodInvokeExpression SetFrequency(
                CodeExpression freq)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "SetFrequency"), freq);
            }

            public static CodeMethodInvokeExpression Safe(
                CodeExpression deviceRef)
            {
                // Unlike Jtag.Safe, which takes a location and is untagged, this Safe takes a
                // device reference and its result is tagged Integer.
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "RawJtag"), "Safe"), deviceRef)
                    .OfXJEaseType(ExpressionType.Integer);
            }
        }

        /// <summary>
        /// Builders for calls on the SetDefaultStatements receiver; each forwards a pin or set
        /// expression followed by a location.
        /// </summary>
        public static class SetDefaultStatements
        {
            public static CodeMethodInvokeExpression ResetDefault(
                CodeExpression pinRefs,
                CodeExpression location)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "SetDefaultStatements"), "ResetDefault"), pinRefs, location);
            }

            public static CodeMethodInvokeExpression SetDefault(
                CodeExpression sets,
                CodeExpression location)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "SetDefaultStatements"), "SetDefault"), sets, location);
            }
        }
        
        
        /// <summary>
        /// Builder for calls on the SetStatements receiver.
        /// </summary>
        public static class SetStatements
        {
            public static CodeMethodInvokeExpression SetStatementsLine(
                CodeExpression sets,
                CodeExpression location)
            {
                // Tagged explicitly with ExpressionType.Invalid rather than left untagged; in this
                // file Invalid is also the type that the bus, file-location and array checks let
                // through.
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "SetStatements"), "SetStatementsLine"), sets, location)
                    .OfXJEaseType(ExpressionType.Invalid);
            }
        }

        /// <summary>
        /// Parameterless builders for the Swd receiver; both use EmptyArgs, so they render as
        /// Swd.StartSwdBlock() and Swd.EndSwdBlock().
        /// </summary>
        public static class Swd
        {
            public static CodeMethodInvokeExpression StartSwdBlock()
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Swd"), "StartSwdBlock"), EmptyArgs);
            }

            public static CodeMethodInvokeExpression EndSwdBlock()
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Swd"), "EndSwdBlock"), EmptyArgs);
            }
        }

        /// <summary>
        /// Builders for calls on the Sys receiver; PinFrequency and PinVoltage are the only ones
        /// tagged Integer.
        /// </summary>
        public static class Sys
        {
            /// <summary>
            /// Forwards one frequency expression and leaves the result untagged, unlike
            /// PinFrequency.
            /// </summary>
            public static CodeMethodInvokeExpression SetOscOutputFrequency(CodeExpression freq)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Sys"), "SetOscOutputFrequency"), freq);
            }

            public static CodeMethodInvokeExpression PinFrequency(CodeExpression pinNum, CodeExpression time)
            {
                // pinNum comes before time in the generated argument list.
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Sys"), "PinFrequency"), pinNum, time)
                    .OfXJEaseType(ExpressionType.Integer);
            }

            public static CodeMethodInvokeExpression PinVoltage(CodeExpression pinNum)
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Sys"), "PinVoltage"), pinNum)
                    .OfXJEaseType(ExpressionType.Integer);
            }
            
            /// <summary>
            /// IncModuleDepth and DecModuleDepth take no arguments and render with empty
            /// parentheses through EmptyArgs.
            /// </summary>
            public static CodeMethodInvokeExpression IncModuleDepth()
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Sys"), "IncModuleDepth"), EmptyArgs);
            }

            public static CodeMethodInvokeExpression DecModuleDepth()
            {
                return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(null, "Sys"), "DecModuleDepth"), EmptyArgs);
            }
        }

        /// <summary>
        /// Cache for CheckTargetField that maps a CircuitBase field name to the interface type
        /// found on that field. ThreadStatic gives each thread its own dictionary, which starts out
        /// null on every thread.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, Type> m_targetFields;

        /// <summary>
        /// Asserts that the CircuitBase XJE field indicated by the string passed exists and implements its target interface.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckTargetField(string field)
        {
            // Created lazily on first use on each thread, because a ThreadStatic field has no
            // per-thread initializer.
            if (m_targetFields == null)
            {
                m_targetFields = new Dictionary<string, Type>();
            }

            Type fieldType;
            if (m_targetFields.TryGetValue(field, out fieldType))
            {
                // Result already retrieved to speed up repeated checks, return immediately
                return;
            }

            // Matches the exact, case-sensitive name among CircuitBase's public fields (GetFields
            // with no flags returns public instance and static fields); FirstOrDefault yields null
            // when none matches.
            var fieldInfo = typeof(CircuitBase).GetFields().FirstOrDefault(f => f.Name == field);
            if (fieldInfo == null)
            {
                ThrowInternalError("CircuitBase field " + field + " does not exist");
                // Never reached, because ThrowInternalError always throws; the same holds for the
                // return after the interface check.
                return;
            }
            // The interface name is derived from the field name: for example, a field named Jtag
            // must have a type that implements an interface named ITargetJtag.
            string interfaceName = "ITarget" + field;
            // GetInterface looks up the name among the interfaces implemented by the field's
            // declared type and returns null when none has that name.
            fieldType = fieldInfo.FieldType.GetInterface(interfaceName);
            if (fieldType == null)
            {
                ThrowInternalError("CircuitBase field " + field + " does not implement " + interfaceName);
                return;
            }

            // Stores the interface type, not the field type. Only names that pass both checks
            // reach this line, so a failing name is looked up again on every call.
            m_targetFields[field] = fieldType;
        }

        [Conditional("DEBUG")]
        private static void CheckBoolParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Only literal primitives are checked, so any other expression kind, such as a
            // variable reference, passes. A primitive passes only if its value is exactly a bool,
            // so the literal 1 fails.
            CodePrimitiveExpression boolExpr = expr as CodePrimitiveExpression;
            if (boolExpr != null && boolExpr.Value.GetType() != typeof(bool))
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be a bool");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckBusParameter(string syscall, string paramName, CodeFieldReferenceExpression expr)
        {
            // Accepts an expression whose XJEase type is Bus or Invalid; any other type, such as
            // Integer, throws.
            if (expr.GetXJEaseType() != ExpressionType.Invalid && expr.GetXJEaseType() != ExpressionType.Bus)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be a bus reference");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckFileParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Requires exactly ExpressionType.File; unlike the bus check, Invalid is not accepted
            // here.
            if (expr.GetXJEaseType() != ExpressionType.File)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type FILE");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckFileLocationParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Two conditions must both hold: the expression's XJEase type is Invalid, and the
            // check below finds it to be a direct construction of FileLocation.
            if (expr.GetXJEaseType() != ExpressionType.Invalid)
            {
                ThrowInternalError(string.Format("Parameter {0}.{1} should be of type FileLocation, but found {2}", syscall, paramName, expr.GetXJEaseType()));
            }

            CodeObjectCreateExpression locationExpr = expr as CodeObjectCreateExpression;
            // Compares CreateType.BaseType with the simple name FileLocation, so a reference
            // written with a namespace-qualified name would not match. A null locationExpr
            // short-circuits before CreateType is read.
            if (locationExpr == null || locationExpr.CreateType.BaseType != typeof(FileLocation).Name)
            {
                // GenerateCode renders the offending expression as source text for the error
                // message.
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be a FileLocation construction, but found '" + expr.GenerateCode() + "'");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckIntegerParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Requires exactly ExpressionType.Integer, the value that ChainLoad, DeviceLoad,
            // RawJtag.Safe, PinFrequency and PinVoltage pass to OfXJEaseType.
            if (expr.GetXJEaseType() != ExpressionType.Integer)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type INT");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckOptBitRangeParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Accepts either a null literal, which means no range, or a direct construction of
            // BitRange; any other literal, such as the int 0, throws.
            CodePrimitiveExpression primExpr = expr as CodePrimitiveExpression;
            if (primExpr != null)
            {
                if (primExpr.Value != null)
                {
                    ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type BitRange?");
                }
                else
                {
                    // Null primitive is interpreted as 'no range'
                    return;
                }
            }

            CodeObjectCreateExpression boundsExpr = expr as CodeObjectCreateExpression;
            if (boundsExpr == null)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type BitRange?");
            }

            // ThrowInternalError always throws, so this line is never reached with a null
            // boundsExpr. The comparison is by the simple name "BitRange" only.
            if (boundsExpr.CreateType.BaseType != "BitRange")
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type BitRange?");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckStringParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Requires exactly ExpressionType.String.
            if (expr.GetXJEaseType() != ExpressionType.String)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type STRING");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckUintParameter(string syscall, string paramName, CodePrimitiveExpression expr)
        {
            // Checks the literal's runtime type, not its value: a boxed int 5 fails even though it
            // is non-negative, while a value typed uint, such as 5u, passes.
            if (expr.Value.GetType() != typeof(uint))
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be a uint");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckStringArrayParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Both conditions are needed: the expression's type is Array, and ArrayIsOfType
            // accepts String as the element type. Because ArrayIsOfType also accepts Invalid, an
            // array whose element type is Invalid passes.
            if (expr.GetXJEaseType() != ExpressionType.Array || !ArrayIsOfType(expr, ExpressionType.String))
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be a string array");
            }
        }

        [Conditional("DEBUG")]
        private static void CheckIntArrayParameter(string syscall, string paramName, CodeExpression expr)
        {
            // Same two-part test as the string-array check, with Integer as the element type.
            if (expr.GetXJEaseType() != ExpressionType.Array || !ArrayIsOfType(expr, ExpressionType.Integer))
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be an int array");
            }
        }

        /// <summary>
        /// Reads the element type with GetArrayType and treats Invalid as a match for any expected
        /// type, so an Invalid element type satisfies both the String and the Integer array checks.
        /// </summary>
        private static bool ArrayIsOfType(CodeExpression arrayExpr, ExpressionType expectedType)
        {
            ExpressionType exprType = arrayExpr.GetArrayType();
            return exprType == expectedType || exprType == ExpressionType.Invalid;
        }

        [Conditional("DEBUG")]
        private static void CheckEnumParameter<T>(string syscall, string paramName, CodeExpression expr) where T : struct
        {
            // Expects the shape TypeName.Member: a field reference whose target is a type
            // reference. A variable or a literal passed here throws.
            CodeFieldReferenceExpression fieldRefExpr = expr as CodeFieldReferenceExpression;
            if (fieldRefExpr == null)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type " + typeof(T).Name);
            }

            // ThrowInternalError always throws, so fieldRefExpr is non-null whenever this line
            // runs; the guard on enumTypeRef protects the Type read below in the same way.
            CodeTypeReferenceExpression enumTypeRef = fieldRefExpr.TargetObject as CodeTypeReferenceExpression;
            if (enumTypeRef == null)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be of type " + typeof(T).Name);
            }

            CodeTypeReference enumType = enumTypeRef.Type;
            // The type must be named exactly typeof(T).Name, with no array rank and no type
            // arguments. Only the simple name is compared, so the namespace is ignored.
            if (enumType.BaseType != typeof(T).Name || enumType.ArrayRank != 0 || enumType.TypeArguments.Count != 0)
            {
                ThrowInternalError(string.Format("Parameter {0}.{1} should be of type {2}, not {3}", syscall, paramName, typeof(T).Name, enumTypeRef));
            }

            T tmp;
            // The member name is parsed against T with Enum.TryParse, which matches
            // case-sensitively, so a differently cased name throws.
            if (!Enum.TryParse(fieldRefExpr.FieldName, out tmp))
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " has invalid enum value for " + typeof(T).Name + ": " + fieldRefExpr.FieldName);
            }
        }

        [Conditional("DEBUG")]
        private static void CheckOutParameter(string syscall, string paramName, CodeDirectionExpression expr)
        {
            // Only FieldDirection.Out passes; both In and Ref throw.
            if (expr.Direction != FieldDirection.Out)
            {
                ThrowInternalError("Parameter " + syscall + "." + paramName + " should be an out parameter");
            }
        }

        private static void ThrowInternalError(string message)
        {
            // Always throws, so code placed after a call to this method in the Check helpers runs
            // only when no error was raised.
            throw new InternalCompilerException(message);
        }

        /// <summary>
        /// Shared zero-length argument array used by every parameterless builder, so each such call
        /// renders with empty parentheses. It is never written to in this class.
        /// </summary>
        private static readonly CodeExpression[] EmptyArgs = new CodeExpression[] {};

        /// <summary>
        /// Returns the array it receives unchanged, with no copy, so the caller and the result
        /// share one array.
        /// </summary>
        private static CodeExpression[] MakeArgsArray(CodeExpression[] paramsArgs) => paramsArgs;
    }
}

/*
 * Reduces the parser's function-related productions into CodeDom trees and symbol-table entries.
 * Parameter, declaration and definition reductions build VariableSymbol and FunctionSymbol
 * objects; ReduceTopLevelFunctions then checks each one against any existing symbol of the same
 * name, registers it, and has CodeGen emit a method when it has a body. Calls become
 * CodeMethodInvokeExpression nodes whose arguments are the inputs followed by the outputs, and
 * each call is recorded in m_symbols as a FunctionCallSite. Expression calls go through
 * ReduceFunctionExpression, which takes the single output's shape from the definition or from an
 * earlier unresolved call site. CALL statements resolve a "board.device" string to a component and
 * invoke the function on that device's generated class through TestDevices.Get. ApiSetBackValue
 * builds the statements that copy a native out-value from a local back into an XJEase variable.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Compilation.Parser.DocTags;
using Syscalls = MELMELIA.XJEase.Target.Syscalls;
using MELMELIA.XJEase.Engine;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using MELMELIA.NetClasses;

namespace MELMELIA.XJEase.Compilation
{
    internal partial class XJEaseParser
    {
        /// <summary>
        /// Builds the statements that assign the local named localVariable, of .NET type `type`, to
        /// the XJEase variable parameterSymbol.CodeName. XJEase array symbols are handled first, by
        /// the symbol's own type, before the .NET type is looked at at all.
        /// </summary>
        private static XJEaseStatement ApiSetBackValue(Type type, string localVariable, VariableSymbol parameterSymbol)
        {
            // Strips one level of by-ref or array: int& gives int, byte[] gives byte, byte[]&
            // gives byte[]; a plain type stays as it is.
            Type t = type.GetElementType() == null ? type : type.GetElementType();

            // Convert XJEaseArray<IntValue> back to IntValue[]
            if (parameterSymbol.Type == ExpressionType.Array)
            {
                // Integer arrays are converted with ToIntValueArray; every other array element
                // type falls to ToStringValueArray.
                if (parameterSymbol.ArrayType == ExpressionType.Integer)
                {
                    return new XJEaseStatement(
                        (CodeStatement)new CodeAssignStatement(
                        new CodeVariableReferenceExpression(parameterSymbol.CodeName),
                        new CodeMethodInvokeExpression(
                         new CodeTypeReferenceExpression(typeof(XJEaseArray<IntValue>)),
                         "ToIntValueArray", new CodeVariableReferenceExpression(localVariable))));
                }
                else
                {
                    return new XJEaseStatement(
                        (CodeStatement)new CodeAssignStatement(
                        new CodeVariableReferenceExpression(parameterSymbol.CodeName),
                        new CodeMethodInvokeExpression(
                         new CodeTypeReferenceExpression(typeof(XJEaseArray<StringValue>)),
                         "ToStringValueArray", new CodeVariableReferenceExpression(localVariable))));
                }
            }

            // type.IsArray catches byte[] directly, while t.IsArray catches a by-reference byte[]
            // (byte[]&), whose element type t is itself an array.
            if (type.IsArray || t.IsArray)
            {
                //If the parameter is an array then it must be byte[] and the XJEase
                //variable must be an integer (because it is internal to the function)
                Type subtype = t.GetElementType() == null ? t : t.GetElementType();
                // Both paths end at the element type: byte[] gives t = byte and subtype = byte;
                // byte[]& gives t = byte[] and subtype = byte.
                if (subtype == typeof(byte))
                {
                    // The generated code first replaces a null local with a zero-length byte
                    // array, so the IntValue constructor is never handed null.
                    return new XJEaseStatement(
                        new CodeConditionStatement(
                            new CodeBinaryOperatorExpression(
                                new CodeVariableReferenceExpression(localVariable),
                                CodeBinaryOperatorType.IdentityEquality,
                                new CodePrimitiveExpression(null)),
                            new CodeAssignStatement(
                                new CodeVariableReferenceExpression(localVariable),
                                new CodeArrayCreateExpression(
                                    new CodeTypeReference(typeof(byte[])),
                                    new CodePrimitiveExpression(0)))),
                        new CodeAssignStatement(
                            new CodeVariableReferenceExpression(parameterSymbol.CodeName),
                            new CodeObjectCreateExpression(
                                new CodeTypeReference(typeof(IntValue).Name),
                                new CodeVariableReferenceExpression(localVariable))));
                }
                else
                {
                    // Any other array element type is reported through Trace.Fail, and no
                    // copy-back statement is produced.
                    Trace.Fail("Array is not a byte array");
                    return XJEaseStatement.Empty;
                }
            }
            else if (t == typeof(string))
            {
                // A null string result is turned into "" before it is wrapped, so the XJEase
                // variable always receives a StringValue.
                return new XJEaseStatement(
                    new CodeConditionStatement(
                        new CodeBinaryOperatorExpression(
                            new CodeVariableReferenceExpression(localVariable),
                            CodeBinaryOperatorType.ValueEquality,
                            new CodePrimitiveExpression(null)),
                        new CodeAssignStatement(
                            new CodeVariableReferenceExpression(localVariable),
                            new CodePrimitiveExpression(""))),
                    new CodeAssignStatement(
                        new CodeVariableReferenceExpression(parameterSymbol.CodeName),
                        new CodeObjectCreateExpression(
                            new CodeTypeReference(typeof(StringValue).Name),
                            new CodeVariableReferenceExpression(localVariable))));
            }
            else if (t == typeof(bool))
            {
                // A bool is passed to the IntValue constructor as it is, with no cast and no width
                // argument.
                return new CodeAssignStatement(
                        new CodeVariableReferenceExpression(parameterSymbol.CodeName),
                        new CodeObjectCreateExpression(
                            new CodeTypeReference(typeof(IntValue).Name),
                            new CodeVariableReferenceExpression(localVariable)));
            }
            else
            {
                // The width follows the .NET size, and signed values are cast to an unsigned type
                // so their bits are kept. For example, an int local of -1 becomes (uint)4294967295
                // with width 32, and a short of -1 becomes 4294967295 with width 16. Any other
                // type keeps width 0 and gets no cast.
                uint width = 0;
                Type cast = null;

                if (t == typeof(ulong) || t == typeof(long))
                {
                    width = 64;
                    cast = typeof(ulong);
                }
                else if (t == typeof(uint) || t == typeof(int))
                {
                    width = 32;
                    cast = typeof(uint);
                }
                else if (t == typeof(ushort) || t == typeof(short))
                {
                    width = 16;
                    cast = typeof(uint);
                }
                else if (t == typeof(byte) || t == typeof(sbyte))
                {
                    width = 8;
                    cast = typeof(uint);
                }

                // Without a matching integer type, the local is passed uncast.
                CodeExpression castExpr = (CodeExpression)new CodeVariableReferenceExpression(localVariable);
                if (cast != null)
                    castExpr = new CodeCastExpression(new CodeTypeReference(cast), castExpr);

                // Uses the two-argument IntValue constructor, whose second argument is the width
                // chosen above.
                return new CodeAssignStatement(
                        new CodeVariableReferenceExpression(parameterSymbol.CodeName),
                        new CodeObjectCreateExpression(
                            new CodeTypeReference(typeof(IntValue).Name),
                            castExpr,
                            new CodePrimitiveExpression(width)));
            }
        }

        /// <summary>
        /// Appends stmt to stmtList, with the source location for lineNo, and returns the list that
        /// CodeGen produces.
        /// </summary>
        private List<CodeStatement> ReduceStatements(List<CodeStatement> stmtList, XJEaseStatement stmt, int lineNo)
        {
            return CodeGen.AppendToStatementList(stmtList, stmt, MakeLocation(lineNo));
        }

        /// <summary>
        /// Parses the doc-comment lines into a new tag collection. Warnings found during parsing
        /// are forwarded to the compiler's warning list, and the collection is returned for
        /// ReduceTopLevelFunctions to apply.
        /// </summary>
        private XJEaseFunctionDocTagCollection ReduceXJEaseFunctionDoc(List<string> lines)
        {
            XJEaseFunctionDocTagCollection docTags = new XJEaseFunctionDocTagCollection();
            XJEaseDoc.Parse(lines, docTags);
            
            docTags.Warnings.ForEach(w => AddWarning(w));

            return docTags;
        }

        /// <summary>
        /// Registers each valid function of one declaration group. A group without an explicit
        /// scope defaults to Internal. An existing symbol with the same name decides whether the
        /// new one replaces it, is skipped, or is rejected with an error.
        /// </summary>
        private void ReduceTopLevelFunctions(DefinitionModifiers modifiers, List<FunctionDefinition> functions, XJEaseFunctionDocTagCollection functionDocTags)
        {
            Visibility groupVisibility = modifiers.Visibility ?? Visibility.Internal;

            foreach (FunctionDefinition definition in functions.Where(f => f.IsValid))
            {
                FunctionSymbol function = definition.Function;
                Visibility visibility = groupVisibility;

                // const on a function only raises a warning; the function is still registered.
                if (modifiers.Const.GetValueOrDefault())
                    EmitWarning(WarningId.ConstFunction, function.Location);

                if (m_mode == CompilerMode.Device)
                {
                    // In a device file a global function is recorded as device-public and then
                    // stored as Internal. Only this function's copy of the visibility is
                    // reassigned, so later functions in the same group start from the group scope.
                    if (visibility == Symbols.Visibility.Global)
                    {
                        function.IsDevicePublic = true;
                        visibility = Visibility.Internal;
                    }
                }

                // Only the first symbol found under this name is compared.
                FunctionSymbol existingFunction = m_symbols.FindFunction(function.Name).FirstOrDefault() as FunctionSymbol;

                if (existingFunction != null)
                {
                    // A declaration paired with a definition is reconciled only when both have the
                    // same visibility. A signature mismatch reports errors and skips the new
                    // function. A matching definition replaces the existing symbol. A matching
                    // second declaration is dropped. With differing visibilities nothing is
                    // reported here, and the new function is added as well.
                    if (existingFunction.IsDeclaration || function.IsDeclaration)
                    {
                        if (existingFunction.Visibility == visibility)
                        {
                            // Signature mismatches are filed as circuit-structure errors in
                            // circuit files and as syntax errors elsewhere.
                            ErrorCategory category = IsCircuitFile ? ErrorCategory.CircuitStructure : ErrorCategory.Syntax;
                            // allowCoerce lets parameter types that can be coerced count as
                            // matching.
                            IEnumerable<Error> errors = existingFunction.MatchArgumentTypes(
                                function.Location,
                                function.Inputs.Select(s => FunctionParameterType.Create(s)).ToList(),
                                function.Outputs.Select(s => FunctionParameterType.Create(s)).ToList(),
                                category,
                                allowCoerce: true);

                            if (errors.Any())
                            {
                                foreach (Error error in errors)
                                    AddError(error);

                                continue;
                            }
                            else if (!function.IsDeclaration)
                            {
                                m_symbols.RemoveFunction(existingFunction);
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    else if (existingFunction is BuiltinFunctionSymbol builtin)
                    {
                        // A user function can never take the name of a built-in one.
                        SyntaxError(function.Location, $"Function declaration - {builtin.ToLink()} is a built-in function.");
                        continue;
                    }
                    else if (existingFunction.Visibility != Symbols.Visibility.Global || m_mode != CompilerMode.Device)
                    {
                        // Two bodies with the same name are rejected, except in a device file when
                        // the existing one is Global; that case falls through and adds the new
                        // function.
                        SyntaxError(function.Location, $"Function declaration - {function.Name} already defined at {existingFunction.Location.Innermost.ToLink()}.");
                        continue;
                    }
                }

                // The visibility is fixed only here; both declaration reductions create symbols
                // with Visibility.None.
                function.Visibility = visibility;
                function.HasExplicitVisibility = modifiers.Visibility.HasValue;
                if (modifiers.Visibility.HasValue)
                    AddCompatVersion(XJEaseCompatVersion.v3_1_9, "One or more functions have been declared with an explicit scope");

                // Declarations are added as well, so later calls resolve to them, but only
                // definitions get a generated method.
                m_symbols.AddFunctionDeclaration(function);

                if (!function.IsDeclaration)
                    CodeGen.CreateMethod(function, definition.Statements);

                // The same doc-tag collection is applied to every function in the group.
                IEnumerable<Warning> warnings = function.ApplyXJEaseDocSettings(functionDocTags);
                foreach (Warning warning in warnings)
                    AddWarning(warning);
            }
        }

        private FunctionDefinition ReduceFunctionDeclaration(string name, int lineNo, IEnumerable<VariableSymbol> inputs, IEnumerable<VariableSymbol> outputs)
        {
            // Visibility.None is a placeholder until ReduceTopLevelFunctions assigns the group's
            // scope.
            FunctionSymbol function = new FunctionSymbol(name, MakeLocation(lineNo), Visibility.None, isDeclaration: true, inputs, outputs);
            return new FunctionDefinition(function);
        }

        private FunctionDefinition ReduceFunctionDefinition(string name, int lineNo, IEnumerable<VariableSymbol> inputs, IEnumerable<VariableSymbol> outputs)
        {
            // Unlike a declaration, a definition also enters its parameters as function-scope
            // variables, so the body can refer to them.
            FunctionSymbol function = new FunctionSymbol(name, MakeLocation(lineNo), Visibility.None, isDeclaration:false, inputs, outputs);

            // Add parameters as declared variables for the function
            foreach (VariableSymbol s in inputs.Concat(outputs))
            {
                // A name already present in function scope, such as an output that repeats an
                // input name, is reported and not added again. The FunctionSymbol still lists
                // every parameter.
                if (m_symbols.GetVariable(s.Name, Visibility.Function) != null)
                {
                    SyntaxError(s.Location, $"Parameter redefinition '{s.Name}'");
                    continue;
                }

                m_symbols.AddVariableDeclaration(s);
            }

            return new FunctionDefinition(function);
        }

        private VariableSymbol ReduceParameterDeclaration(string name, int lineNo, ExpressionType type, uint arrayDepth, uint? width)
        {
            // An array parameter records Array as its type and the declared type as its element
            // type; a scalar uses Invalid as its element type and depth 0.
            if (arrayDepth > 0)
            {
                return CreateFunctionVariableSymbol(name, MakeLocation(lineNo), ExpressionType.Array, width, type, arrayDepth);
            }

            return CreateFunctionVariableSymbol(name, MakeLocation(lineNo), type, width, ExpressionType.Invalid, 0);
        }

        private FunctionVariableSymbol CreateFunctionVariableSymbol(string name, FileLocation location, ExpressionType type, uint? width, ExpressionType arrayType, uint depth, bool isConst = false)
        {
            // The cast assumes CreateVariableSymbol returns a FunctionVariableSymbol for
            // Visibility.Function; any other result throws InvalidCastException.
            return (FunctionVariableSymbol)CreateVariableSymbol(name, location, type, width, arrayType, depth, Visibility.Function, isConst);
        }

        private CodeExpression ReduceFunctionCall(string name, List<CodeExpression> inArgs, List<CodeExpression> outArgs, int lineNo, FunctionCallType callType)
        {
            // Built-ins are compiled by their own reducer. Every other name, even one not found
            // yet, is recorded as a call site so that it can be resolved later.
            FunctionSymbol function = m_symbols.FindFunction(name).FirstOrDefault() as FunctionSymbol;
            if (function is BuiltinFunctionSymbol builtinFunction)
            {
                return ReduceBuiltinFunctionCall(name, inArgs, outArgs, lineNo, callType);
            }

            FunctionCallSite call = CreateFunctionInvocation(name, inArgs, outArgs, lineNo, callType);
            m_symbols.RecordFunctionCall(call);

            return call.Invocation;
        }

        private FunctionCallSite CreateFunctionInvocation(string name, List<CodeExpression> inArgs, List<CodeExpression> outArgs, int lineNo, FunctionCallType callType)
        {
            // For expression call types the outputs are left out of the argument list.
            CodeExpression[] args = MakeFunctionArgList(inArgs, outArgs, callType.IsExpression());

            // A null target object makes this an unqualified call to the method with this name.
            CodeMethodInvokeExpression invoke = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(null, name), args);
            return new FunctionCallSite(name, invoke, MakeLocation(lineNo), inArgs, outArgs, callType, m_lexer.DisplayFilename);
        }

        /// <summary>
        /// Lays out inputs followed by outputs; a null list counts as empty. For example, 2 inputs
        /// and 1 output give 3 slots with the output at index 2, or 2 slots when squashSingleReturn
        /// is set.
        /// </summary>
        private static CodeExpression[] MakeFunctionArgList(List<CodeExpression> inArgs, List<CodeExpression> outArgs, bool squashSingleReturn = false)
        {
            int inArgsCount = inArgs?.Count ?? 0;
            int totalArgC = inArgsCount + ((outArgs == null || squashSingleReturn) ? 0 : outArgs.Count);

            CodeExpression[] args = new CodeExpression[totalArgC];

            if (inArgs != null)
            {
                for (int i = 0; i < inArgs.Count; ++i)
                    args[i] = inArgs[i];
            }

            if (outArgs != null && !squashSingleReturn)
            {
                for (int i = 0; i < outArgs.Count; ++i)
                    args[inArgsCount + i] = outArgs[i];
            }

            return args;
        }

        /// <summary>
        /// Compiles a function used as a value. The function must have exactly one output, and that
        /// output's type, width and array shape become the expression's annotations.
        /// </summary>
        private CodeExpression ReduceFunctionExpression(string name, List<CodeExpression> inArgs, int lineNo, FunctionCallType callType = FunctionCallType.Expression)
        {
            FunctionSymbol definition;

            // The function being defined is matched first, so a recursive call uses its own
            // signature.
            if (m_currentFunction != null && m_currentFunction.Function.Name == name)
            {
                definition = m_currentFunction.Function;
            }
            else
            {
                definition = m_symbols.FindFunction(name).FirstOrDefault() as FunctionSymbol;
            }

            ExpressionType outputType;
            uint outputWidth;
            uint outputArrayDepth;
            ExpressionType outputArrayType;

            if (definition == null)
            {
                // An undeclared name is accepted only if the current local scope already holds an
                // unresolved call to it; that call's outputs then supply the result type.
                FunctionCallSite earlyCallSite = m_symbols.CurrentLocalScope.FunctionCalls.FirstOrDefault(call => call.Definition == null && call.FunctionName == name);
                if (earlyCallSite == null)
                {
                    SyntaxError($"{name} must be declared before use.");
                    // DummyRight returns a placeholder expression of the given type, so parsing
                    // can continue after the error.
                    return CodeGen.DummyRight(ExpressionType.Integer);
                }

                // Zero outputs give an Integer placeholder; more than one gives a placeholder of
                // the first output's type.
                if (earlyCallSite.Outputs.Count != 1)
                {
                    SyntaxError($"{name} has {earlyCallSite.Outputs.Count.ToAmountString("output")}. Functions used in expressions must have exactly one output.");

                    if (earlyCallSite.Outputs.Count == 0)
                        return CodeGen.DummyRight(ExpressionType.Integer);
                    else
                        return CodeGen.DummyRight(earlyCallSite.Outputs[0].Type);
                }

                outputType = earlyCallSite.Outputs[0].Type;
                outputWidth = earlyCallSite.Outputs[0].Width;
                outputArrayDepth = earlyCallSite.Outputs[0].Depth;
                outputArrayType = earlyCallSite.Outputs[0].ArrayType;
            }
            else
            {
                if (definition.Outputs.Count != 1)
                {
                    SyntaxError($"{name} has {definition.Outputs.Count.ToAmountString("output")}. Functions used in expressions must have exactly one output.");

                    if (definition.Outputs.Count == 0)
                        return CodeGen.DummyRight(ExpressionType.Integer);
                    else
                        return CodeGen.DummyRight(definition.Outputs[0].Type);
                }

                outputType = definition.Outputs[0].Type;
                outputWidth = definition.Outputs[0].Width;
                outputArrayDepth = definition.Outputs[0].Depth;
                outputArrayType = definition.Outputs[0].ArrayType;
            }

            // A variable named "result" stands in as the single output argument, typed to match
            // the function's output.
            CodeVariableReferenceExpression codeVar = new CodeVariableReferenceExpression("result").OfXJEaseType(outputType);

            if (outputType == ExpressionType.Array)
            {
                ArrayExpression.ToCodeExpression(codeVar, outputArrayDepth, outputArrayType);
            }

            List<CodeExpression> outArgs = new List<CodeExpression>() { codeVar };

            // When the call type is an expression, MakeFunctionArgList leaves the placeholder out
            // of the arguments, but it is still stored as the call site's output.
            CodeExpression invoke = ReduceFunctionCall(name, inArgs, outArgs, lineNo, callType).OfXJEaseType(outputType);
            // A width of 0 means no width annotation is added.
            if (outputWidth > 0)
                invoke.OfWidth(outputWidth);

            if (outputType == ExpressionType.Array)
            {
                invoke.WithArrayDepth(outputArrayDepth);
                invoke.WithArrayType(outputArrayType);
            }

            return invoke;
        }

        private CodeStatement ReduceCallStatement(CodeExpression deviceExpr, string function, List<CodeExpression> inArgs, List<CodeExpression> outArgs, int lineNo)
        {
            // The device must be known at compile time; every error path here returns null and no
            // statement.
            if (!deviceExpr.IsConst() || deviceExpr.GetXJEaseType() != ExpressionType.String)
            {
                SyntaxError(MakeLocation(lineNo), $"Device reference in CALL must be a constant string.");
                return null;
            }

            // CALL is only accepted when compiling the project file, not a device file.
            if (m_mode == CompilerMode.Device)
            {
                SyntaxError(MakeLocation(lineNo), $"Functions can only be CALL'd from the project file.");
                return null;
            }

            string deviceStr = deviceExpr.UnwrapConstString().Value;

            NCComponent device = FindDevice(deviceStr, MakeLocation(lineNo));
            if (device == null)
                return null;

            // A test device is tried first. If none is found, or it has no device file, the first
            // variant entry for the component is used.
            DeviceCompileState info = m_circuitState.TestDevices.GetDevice(device);
            if (info == null || info.Device.DeviceFile == null)
            {
                info = m_circuitState.VariantDevices[device].FirstOrDefault();
                if (info == null)
                {
                    SyntaxError(MakeLocation(lineNo), $"Function call - device {deviceStr} is not a test device.");
                    return null;
                }
            }

            DeviceFileState deviceInfo = m_circuitState.DeviceFiles[info.Device.DeviceFile];
            if (deviceInfo == null)
            {
                SyntaxError(MakeLocation(lineNo), $"Function call - device {deviceStr} is not a test device.");
                return null;
            }

            // DEVICE_NAME::DEVICE_REF
            CodeMethodInvokeExpression deviceExpression = new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(
                    new CodePropertyReferenceExpression(
                        CodeGenerator.ThisExpression,
                        "TestDevices"),
                    "Get",
                    new CodeTypeReference(deviceInfo.CodeClassName)),
                CodeGen.GetConstantString(device.Board.Name),
                CodeGen.GetConstantString(device.Reference));

            // DEVICE_NAME::DEVICE_REF::Function(in1, in2, &out1, &out2);
            CodeMethodInvokeExpression callStatement = new CodeMethodInvokeExpression(deviceExpression, function, MakeFunctionArgList(inArgs, outArgs));
            // The call site records the component, a null display filename, and inputs followed by
            // outputs, which are never squashed here.
            m_symbols.RecordFunctionCall(new FunctionCallSite(function, callStatement, MakeLocation(lineNo), inArgs, outArgs, FunctionCallType.StatementDoubleBrackets, null, device));

            return callStatement.ToStatement();
        }

        /// <summary>
        /// Accepts "device" or "board.device" and splits at the first dot, so "B1.U5" gives board
        /// B1 and device U5, and "A.B.C" gives board A and device "B.C". Each failure reports its
        /// own error and returns null.
        /// </summary>
        private NCComponent FindDevice(string deviceStr, FileLocation location)
        {
            NCCircuit circuit = m_circuitState.Project.NCCircuit;
            int delimIndex = deviceStr.IndexOf('.');

            NCBoard board = null;

            string deviceName = null;

            if (delimIndex < 0)
            {
                deviceName = deviceStr;

                // Without a board name, the device must exist on exactly one board.
                NCComponent result = circuit.SearchComponent(null, deviceName, out int count);
                if (count > 1)
                {
                    SyntaxError(location, $"Function call - More than one board has a device called {deviceName} - please add the board name.");
                }
                else if (count == 0)
                {
                    SyntaxError(location, $"Function call - Unable to find device {deviceName}. This device does not exist on any board.");
                }
                else
                {
                    board = result.Board;
                }
            }
            else
            {
                string boardName = deviceStr.Remove(delimIndex);
                deviceName = deviceStr.Substring(delimIndex + 1);

                board = circuit.GetBoardByName(boardName);
                if (board == null)
                {
                    SyntaxError(location, $"Function call - Unable to find board {boardName}.");
                }
            }

            // The error has already been reported, so null is enough here.
            if (board == null)
                return null;

            // A component missing from the board is reported, and null is returned.
            NCComponent component = board.GetComponent(deviceName);
            if (component == null)
            {
                SyntaxError(location, $"Function call - Unable to find device {deviceName}. This device does not exist on board {board.Name}.");
            }

            return component;
        }

        private CodeExpression ReduceFunctionCallReturnArg(string name)
        {
            // allowConst lets a constant symbol be named in the output position.
            CodeExpression varExpr = ReduceSymbolExpression(name, 0, allowConst: true);
            // The reference is passed by ref and keeps the variable's XJEase type and width;
            // arrays also carry their array-reference details.
            CodeDirectionExpression dirExpr = new CodeDirectionExpression(FieldDirection.Ref, varExpr).OfXJEaseType(varExpr).OfWidth(varExpr);
            if (dirExpr.GetXJEaseType() == ExpressionType.Array)
                dirExpr.AsArrayReference(varExpr);

            return dirExpr;
        }

        /// <summary>
        /// Supplying a format selects PRINT_FORMAT over PRINT. The two lambdas give
        /// CompilePrintFunction the integer and string syscalls to use for each argument.
        /// </summary>
        private CodeStatement[] ReducePrintFunction(int lineNo, List<CodeExpression> args, CodeExpression format = null)
        {
            string name = format == null ? "PRINT" : "PRINT_FORMAT";
            return CompilePrintFunction(lineNo, name, (ival, fmt) => Syscalls.Io.PrintInt(ival, fmt),
                (sval, fmt) => Syscalls.Io.PrintString(sval, fmt), args, format);
        }

        /// <summary>
        /// Same shape as ReducePrintFunction, but it emits the test-details syscalls.
        /// </summary>
        private CodeStatement[] ReduceTestDetailsFunction(int lineNo, List<CodeExpression> args, CodeExpression format = null)
        {
            string name = format == null ? "TEST_DETAILS" : "TEST_DETAILS_FORMAT";
            return CompilePrintFunction(lineNo, name, (ival, fmt) => Syscalls.Io.TestDetailsInt(ival, fmt),
                (sval, fmt) => Syscalls.Io.TestDetailsString(sval, fmt), args, format);
        }
    }
}

/*
 * Part of the parser class that turns builtin function calls into code expressions.
 * ReduceBuiltinFunctionCall first runs any pre-resolve handler for the function name. It then
 * builds a call site and resolves it against the current scope, and records compatibility-version
 * requirements for how the call was written. Last, it runs any post-resolve handler, which may
 * return a replacement expression such as a folded constant. When no replacement comes back, the
 * site's own invocation is used and unresolved sites are recorded in the symbol table. The
 * handlers share the parser's circuit state, file preamble, symbol table and file registration,
 * and many of them only validate or warn and then return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using System.IO;
using MELMELIA;
using MELMELIA.Common;
using MELMELIA.Common.Common.Licensing;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif.Serialisation;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses;
using MELMELIA.Stapl;
using MELMELIA.Svf;
using MELMELIA.Svf.Serialisation;
using MELMELIA.Utility;
using MELMELIA.XJEase.Compilation.Constants;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Runtime.Types;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;
using MELMELIA.XJEase.Target.StaplSvf;
using MELMELIA.IO;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Compilation
{
    internal partial class XJEaseParser : IDisposable
    {
        /// <summary>
        /// Pre-resolve handlers run before the call site is resolved, and their return value is
        /// discarded.
        /// </summary>
        private readonly Dictionary<string, BuiltinFunctionHandler> m_preResolveHandlers;
        /// <summary>
        /// Post-resolve handlers run only when the call resolves to a BuiltinFunctionSymbol; a
        /// non-null return replaces the whole call expression.
        /// </summary>
        private readonly Dictionary<string, BuiltinFunctionHandler> m_postResolveHandlers;
        private readonly XJEaseLexer m_lexer;
        private readonly CircuitFileState m_circuitState;
        private readonly FileState m_fileState;
        private readonly SymbolTable m_symbols;
        private Stack<ControlFlowConstruct> m_controlFlowStack;
        private readonly string m_mainFilename;
        private const int DefaultMaxErrors = 50;
        private int m_currentLineNo;
        private bool m_complete;
        private CodeExpression m_testListItem;
        private readonly CompilerMode m_mode;
        private readonly AdditionalFileRegistration m_additionalFileRegistration;
        private int m_holdoffDepth = 0;
        private int m_jtagBlockDepth = 0;
        private int m_swdBlockDepth = 0;
        private readonly ICircuitQueryAdapter m_circuitQueryAdapter;
        private readonly CircuitQuery m_circuitQuery;
        private bool m_isDisposed;
        private const string ReturnVariableName = "returnVal";
        private FunctionDefinition m_currentFunction;
        private TestList m_lastTestList;
        private FlattenedTestList m_flattenedTestList;
        private const int NoCode = 245;
        private const string yyversion = "1.0-melmelia17";
        private const int StackDepth = 2000;
        private const int StateCount = 587;
        private const int RuleCount = 317;
        private const int ErrorSymbol = 158;
        private const int ActionCount = 906;
        private const int AcceptAction = 905;
        private const int ErrorAction = 904;
        private int errcnt;
        private XJEaseStackEntry top;
        private XJEaseStackEntry[] stack;
        private TextWriter m_writer;

        #region Parser functions and intialisation

        /// <summary>
        /// Maps the plural link functions to preprocessors by circuit item type; each
        /// TEST_DETAILS_*S_LINK name shares the preprocessor of the matching PRINT_*S_LINK name.
        /// </summary>
        private Dictionary<string, BuiltinFunctionHandler> InitialisePreResolveHandlers()
        {
            return new Dictionary<string, BuiltinFunctionHandler>
            {
                ["PRINT_DEVICES_LINK"] = PreprocessPrintDevicesLink,
                ["PRINT_NETS_LINK"] = PreprocessPrintNetsLink,
                ["PRINT_PINS_LINK"] = PreprocessPrintPinsLink,
                ["TEST_DETAILS_DEVICES_LINK"] = PreprocessPrintDevicesLink,
                ["TEST_DETAILS_NETS_LINK"] = PreprocessPrintNetsLink,
                ["TEST_DETAILS_PINS_LINK"] = PreprocessPrintPinsLink,
            };
        }

        /// <summary>
        /// Several names share one handler: HAS_PASSED, HAS_RUN and RESULTOF go to
        /// HandleFunctionConditionFunction, the four SWD_* names go to HandleSwdFunction, and the
        /// singular TEST_DETAILS_*_LINK names reuse the PRINT_*_LINK handlers. Names missing from
        /// this table get no extra checking or folding after resolution.
        /// </summary>
        private Dictionary<string, BuiltinFunctionHandler> InitialisePostResolveHandlers()
        {
            return new Dictionary<string, BuiltinFunctionHandler>
            {
                ["ABSOLUTE_PATH"] = HandleAbsolutePath,
                ["ASC"] = HandleAsc,
                ["BIN"] = HandleBin,
                ["CHAR"] = HandleChar,
                ["CHECKCHAIN"] = HandleCheckChain,
                ["CONNTEST"] = HandleConntest,
                ["DEC"] = HandleDec,
                ["FEOF"] = HandleFeof,
                ["FERROR"] = HandleFerror,
                ["FOPEN"] = HandleFopen,
                ["FORMAT"] = HandleFormat,
                ["GETKEY"] = HandleGetKey,
                ["GETFREQ"] = HandleGetFreq,
                ["GET_BROKEN_CHAIN_DETECTION"] = HandleGetBrokenChainDetection,
                ["GET_BSDL_IDCODE"] = HandleGetBsdlIdcode,
                ["GET_BSDL_IR_LENGTH"] = HandleGetBdslIrLength,
                ["GET_BSDL_IR_OPCODE"] = HandleGetBdslIrOpcode,
                ["GET_BSDL_IR_CAPTURE"] = HandleGetBsdlIrCapture,
                ["GET_DEVICE_TYPE"] = HandleGetDeviceType,
                ["GET_JTAG_DEVICE"] = HandleGetJtagDevice,
                ["GET_JTAG_DEVICE_COUNT"] = HandleGetJtagDeviceCount,
                ["GET_NET_FROM_PIN"] = HandleGetNetFromPin,
                ["GET_OSC_OUTPUT_FREQ"] = HandleGetOscOutputFreq,
                ["GET_PIN"] = HandleGetPin,
                ["GET_PIN_COUNT_ON_DEVICE"] = HandleGetPinCountOnDevice,
                ["GET_PIN_COUNT_ON_NET"] = HandleGetPinCountOnNet,
                ["GET_PIN_INFO"] = HandleGetPinInfo,
                ["GET_PIN_ON_DEVICE"] = HandleGetPinOnDevice,
                ["GET_PIN_ON_NET"] = HandleGetPinOnNet,
                ["HAS_PASSED"] = HandleFunctionConditionFunction,
                ["HAS_RUN"] = HandleFunctionConditionFunction,
                ["HEX"] = HandleHex,
                ["INPUTBOX"] = HandleInputBox,
                ["IS_BSDL_IR_SUPPORTED"] = HandleIsBsdlIrSupported,
                ["LOG"] = HandleLog,
                ["MESSAGEBOX"] = HandleMessageBox,
                ["MESSAGEBOX_ASYNC"] = HandleAsyncMessageBox,
                ["NOW"] = HandleNow,
                ["PINNUM"] = HandlePinnum,
                ["PRINT_DEVICE_LINK"] = HandlePrintDeviceLink,
                ["PRINT_NET_LINK"] = HandlePrintNetLink,
                ["PRINT_PIN_LINK"] = HandlePrintPinLink,
                ["READABLE"] = HandleReadable,
                ["RESULTOF"] = HandleFunctionConditionFunction,
                ["RUNSTAPL"] = HandleRunStapl,
                ["RUNSVF"] = HandleRunSvf,
                ["SET_BROKEN_CHAIN_DETECTION"] = HandleSetBrokenChainDetection,
                ["STRTOINT"] = HandleStrtoint,
                ["SWD_RAW_RECEIVE"] = HandleSwdFunction,
                ["SWD_RAW_SEND"] = HandleSwdFunction,
                ["SWD_READ"] = HandleSwdFunction,
                ["SWD_WRITE"] = HandleSwdFunction,
                ["TEST_DETAILS_DEVICE_LINK"] = HandlePrintDeviceLink,
                ["TEST_DETAILS_NET_LINK"] = HandlePrintNetLink,
                ["TEST_DETAILS_PIN_LINK"] = HandlePrintPinLink,
                ["WAITKEY"] = HandleWaitKey,
                ["WRITEABLE"] = HandleWriteable,
            };
        }

        /// <summary>
        /// Returns either a handler's replacement expression or the invocation of the call site;
        /// the order of pre-handler, resolve, compat, post-handler and record must be kept so that
        /// compat requirements are noted even for calls that get folded away.
        /// </summary>
        private CodeExpression ReduceBuiltinFunctionCall(string functionName,
            List<CodeExpression> inputs, List<CodeExpression> outputs, int lineNo, FunctionCallType callType)
        {
            // Null input or output lists become empty lists here, so handlers can read
            // Inputs.Count safely; CreateFunctionInvocation still receives the lists as passed in.
            var call = new BuiltinFunctionCall(functionName, inputs ?? new List<CodeExpression>(0),
                outputs ?? new List<CodeExpression>(0), lineNo, callType);

            // The pre-resolve handler runs even when the name later resolves to something other
            // than a builtin.
            if (m_preResolveHandlers.TryGetValue(functionName, out var handler))
                handler(call);

            var site = CreateFunctionInvocation(functionName, inputs, outputs, lineNo, callType);

            // A new resolver is made for each call, bound to the current circuit state, and the
            // call is resolved in whatever scope is current at reduction time.
            var resolver = new FunctionCallResolver(m_circuitState);
            IFunctionSymbol rawSymbol = resolver.ResolveCallSite(site, m_symbols.CurrentScope);

            // If resolution yields no symbol or a non-builtin symbol, the invocation is returned
            // at once, skipping compat checks, post-resolve handlers and recording.
            var builtinSymbol = rawSymbol as BuiltinFunctionSymbol;
            if (builtinSymbol == null)
                return site.Invocation;

            // Compat is computed before the post-resolve handler, so a constant-folded call such
            // as ASC on a literal string still adds its compatibility requirements to the
            // preamble.
            CalculateBuiltinFunctionCompat(site, builtinSymbol);

            if (m_postResolveHandlers.TryGetValue(functionName, out var postHandler))
            {
                // For example, HandleAsc given one constant string returns a wrapped constant, and
                // that constant becomes the result, so the call site is never recorded.
                CodeExpression resultExpr = postHandler(call);
                if (resultExpr != null)
                    return resultExpr;
            }

            // Only sites that are still not fully resolved are recorded with the symbol table;
            // resolved ones are just returned.
            if (site.ResolvedState != FunctionCallSite.State.Resolved)
                m_symbols.RecordFunctionCall(site);

            return site.Invocation;
        }

        /// <summary>
        /// Compares the syntactic form of the call with the forms the builtin originally allowed,
        /// and adds a v3_13 compatibility requirement to the preamble for any form it did not
        /// originally support. A builtin that has its own CompatVersion is also recorded against
        /// the lexer's display filename, whatever the call form.
        /// </summary>
        private void CalculateBuiltinFunctionCompat(FunctionCallSite call, BuiltinFunctionSymbol builtin)
        {
            // Local helper so that every case adds its requirement to the same file preamble.
            void AddCompat(CompatVersionInfo<XJEaseCompatVersion> info) => m_fileState.Preamble.AddXJEaseCompatVersion(info);

            if (builtin.CompatVersion != null)
                m_fileState.Preamble.AddBuiltinFunctionCompat(builtin, m_lexer.DisplayFilename);

            switch (call.Type)
            {
                // Expression and bare-in-expression calls share one test and one message: both
                // need OriginallyInExpression.
                case FunctionCallType.Expression:
                    if (!builtin.OriginallyInExpression)
                        AddCompat(XJEaseCompatVersion.v3_13.ToInfo(
                            $@"XJEase code uses the '{builtin.Name}' function in an expression.",
                            call.DisplayFilename));
                    break;
                case FunctionCallType.BareInExpression:
                    if (!builtin.OriginallyInExpression)
                        AddCompat(XJEaseCompatVersion.v3_13.ToInfo(
                            $@"XJEase code uses the '{builtin.Name}' function in an expression.",
                            call.DisplayFilename));
                    break;
                // Example: a builtin with OriginallyInStatement2 true and OriginallyInStatement1
                // false, written with single brackets, gets the single-brackets message; a builtin
                // with neither flag gets the general statement message instead.
                case FunctionCallType.StatementSingleBrackets:
                    if (!builtin.OriginallyInStatement1 && !builtin.OriginallyInStatement2)
                        AddCompat(XJEaseCompatVersion.v3_13.ToInfo(
                            $@"XJEase code uses the '{builtin.Name}' function in a statement.",
                            call.DisplayFilename));
                    else if (!builtin.OriginallyInStatement1)
                        AddCompat(XJEaseCompatVersion.v3_13.ToInfo(
                            $@"XJEase code uses the '{builtin.Name}' function in a statement with a single set of brackets.",
                            call.DisplayFilename));
                    break;
                // Mirrors the single-bracket case, with the roles of OriginallyInStatement1 and
                // OriginallyInStatement2 swapped.
                case FunctionCallType.StatementDoubleBrackets:
                    if (!builtin.OriginallyInStatement1 && !builtin.OriginallyInStatement2)
                        AddCompat(XJEaseCompatVersion.v3_13.ToInfo(
                            $@"XJEase code uses the '{builtin.Name}' function in a statement.",
                            call.DisplayFilename));
                    else if (!builtin.OriginallyInStatement2)
                        AddCompat(XJEaseCompatVersion.v3_13.ToInfo(
                            $@"XJEase code uses the '{builtin.Name}' function in a statement with a double set of brackets.",
                            call.DisplayFilename));
                    break;
            }
        }

        /// <summary>
        /// Among all functions named by the symbol, takes the first builtin that may be written
        /// bare and reduces it as a zero-argument expression call of type BareInExpression. Returns
        /// false with a null expression when none qualifies, so the caller can treat the word some
        /// other way.
        /// </summary>
        private bool TryReduceBareBuiltinFunctionCall(string symbol, int lineNo, out CodeExpression expr)
        {
            BuiltinFunctionSymbol builtinFunction = m_symbols
                .FindFunction(symbol)
                .OfType<BuiltinFunctionSymbol>()
                .FirstOrDefault(f => f.CanBeBare);

            if (builtinFunction == null)
            {
                expr = null;
                return false;
            }

            expr = ReduceFunctionExpression(builtinFunction.Name, new List<CodeExpression>(0), lineNo, FunctionCallType.BareInExpression);
            return true;
        }

        /// <summary>
        /// The statement form is stricter than the expression form: the bare builtin must also take
        /// no inputs and no outputs. Otherwise a syntax error is reported and an empty statement
        /// returned. A match is reduced as a single-bracket statement, so the compat check treats
        /// it that way.
        /// </summary>
        private XJEaseStatement ReduceBareBuiltinFunctionStatement(string symbol, int lineNo)
        {
            BuiltinFunctionSymbol builtinFunction = m_symbols
                .FindFunction(symbol)
                .OfType<BuiltinFunctionSymbol>()
                .FirstOrDefault(f => f.CanBeBare && f.Inputs.Count == 0 && f.Outputs.Count == 0);

            if (builtinFunction == null)
            {
                SyntaxError(CurrentLocation, $"Unexpected '{symbol}'");
                return XJEaseStatement.Empty;
            }

            CodeExpression expr = ReduceBuiltinFunctionCall(builtinFunction.Name,
                new List<CodeExpression>(0), new List<CodeExpression>(0), lineNo, FunctionCallType.StatementSingleBrackets);
            return new CodeExpressionStatement(expr);
        }

        #endregion

        #region Builtin Functions

        /// <summary>
        /// Warns only when the function appears as a bareword inside an expression; bracketed uses
        /// of the same function pass silently.
        /// </summary>
        private void CheckDeprecatedBareUsage(in BuiltinFunctionCall call, DeprecatedVersion depVersion)
        {
            if (call.Type == FunctionCallType.BareInExpression)
            {
                DeprecatedWarning(depVersion,
                    MakeLocation(call.LineNo), $"Use of bareword {call.FunctionName} is deprecated. Use {call.FunctionName}() instead.");
            }
        }

        /// <summary>
        /// These thin wrappers pass a circuit item type to the shared helpers: the plural link
        /// functions go to the pre-resolve helper and the singular ones to the post-resolve helper.
        /// </summary>
        private CodeExpression PreprocessPrintDevicesLink(in BuiltinFunctionCall call)
        {
            return PreprocessPrintItemsLinkFunction(call, CircuitItemType.Device);
        }
        private CodeExpression HandlePrintNetLink(in BuiltinFunctionCall call)
        {
            return HandlePrintItemLinkFunction(call, CircuitItemType.Net);
        }
        private CodeExpression PreprocessPrintNetsLink(in BuiltinFunctionCall call)
        {
            return PreprocessPrintItemsLinkFunction(call, CircuitItemType.Net);
        }
        private CodeExpression HandlePrintPinLink(in BuiltinFunctionCall call)
        {
            return HandlePrintItemLinkFunction(call, CircuitItemType.Pin);
        }
        private CodeExpression PreprocessPrintPinsLink(in BuiltinFunctionCall call)
        {
            return PreprocessPrintItemsLinkFunction(call, CircuitItemType.Pin);
        }
        
        /// <summary>
        /// Folds ABSOLUTE_PATH only for a constant string argument, resolving it through the
        /// project's IO context. A statement-form call still resolves the path, which validates it,
        /// but returns null. With no argument, nothing is checked.
        /// </summary>
        private CodeExpression HandleAbsolutePath(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 1)
                return null;

            CodeExpression input = call.Inputs[0];
            if (input.GetXJEaseType() == ExpressionType.String && input.IsConst())
            {
                var ioContext = m_circuitState.Project.Io;
                string relativePath = input.UnwrapConstString().Value;
                try
                {
                    string absolutePath = ioContext.ResolveAbsolutePath(relativePath);
                    // Only expression-form calls are replaced by the resolved path string; a
                    // statement has no value to substitute.
                    if (call.Type.IsExpression())
                        return new StringValue(absolutePath).WrapExpression(CodeGen);
                }
                catch (InvalidFilenameException err)
                {
                    SyntaxError(MakeLocation(call.LineNo), $"{err.Message}");
                    // After an invalid filename has been reported, the call is replaced by its
                    // original argument expression, not by a resolved path.
                    return input;
                }
            }
            return null;
        }

        /// <summary>
        /// Folds only when there is exactly one argument and it is a constant string; any other
        /// count or a runtime value leaves the call for run time.
        /// </summary>
        private CodeExpression HandleAsc(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count != 1)
                return null;

            CodeExpression input = call.Inputs[0];
            if (input.GetXJEaseType() == ExpressionType.String && input.IsConst())
            {
                StringValue str = input.UnwrapConstString();
                return str.Asc().WrapExpression(CodeGen);
            }
            return null;
        }

        /// <summary>
        /// BIN and DEC share one formatter and differ only in the radix passed: 2 here, 10 for DEC.
        /// </summary>
        private CodeExpression HandleBin(in BuiltinFunctionCall call)
        {
            return HandleFormatIntFunction(call, 2);
        }

        /// <summary>
        /// Like ASC in reverse: exactly one constant integer argument is folded through
        /// IntValue.Char.
        /// </summary>
        private CodeExpression HandleChar(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count != 1)
                return null;

            CodeExpression input = call.Inputs[0];
            if (input.GetXJEaseType() == ExpressionType.Integer && input.IsConst())
            {
                IntValue num = input.UnwrapConstInt();
                return num.Char().WrapExpression(CodeGen);
            }
            return null;
        }

        /// <summary>
        /// CHECKCHAIN and CONNTEST only check through IsOperationValid that the operation is
        /// allowed where it appears; they never fold.
        /// </summary>
        private CodeExpression HandleCheckChain(in BuiltinFunctionCall call)
        {
            IsOperationValid("use 'CHECKCHAIN'", call.LineNo, false, false);
            return null;
        }

        private CodeExpression HandleConntest(in BuiltinFunctionCall call)
        {
            IsOperationValid("use 'CONNTEST'", call.LineNo, false, false);
            return null;
        }

        private CodeExpression HandleDec(in BuiltinFunctionCall call)
        {
            return HandleFormatIntFunction(call, 10);
        }

        /// <summary>
        /// FEOF, FERROR and GETKEY share the same rule: bareword use in an expression is deprecated
        /// as of v1_2.
        /// </summary>
        private CodeExpression HandleFeof(in BuiltinFunctionCall call)
        {
            CheckDeprecatedBareUsage(call, DeprecatedVersion.v1_2);
            return null;
        }

        private CodeExpression HandleFerror(in BuiltinFunctionCall call)
        {
            CheckDeprecatedBareUsage(call, DeprecatedVersion.v1_2);
            return null;
        }

        /// <summary>
        /// Needs at least the filename and mode arguments; both are passed to the additional-file
        /// registration so a file that may be opened can be noted. The call itself is never
        /// replaced.
        /// </summary>
        private CodeExpression HandleFopen(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 2)
                return null;

            CodeExpression filenameExpr = call.Inputs[0];
            CodeExpression modeExpr = call.Inputs[1];
            m_additionalFileRegistration.RecordFopenPossibleFileUse(filenameExpr, modeExpr);
            return null;
        }

        /// <summary>
        /// Folds FORMAT only when the number is a constant integer and the format is a constant
        /// string.
        /// </summary>
        private CodeExpression HandleFormat(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 2)
                return null;

            CodeExpression numExpr = call.Inputs[0];
            CodeExpression formatExpr = call.Inputs[1];
            if (numExpr.GetXJEaseType() == ExpressionType.Integer && numExpr.IsConst()
                && formatExpr.GetXJEaseType() == ExpressionType.String && formatExpr.IsConst())
            {
                try
                {
                    IntValue num = numExpr.UnwrapConstInt();
                    string formattedInt = num.Format(formatExpr.UnwrapConstString().Value);
                    return new StringValue(formattedInt).WrapExpression(CodeGen);
                }
                catch (FormatException err)
                {
                    // A bad format string becomes a syntax error, and execution falls through to
                    // return null, so the call is not replaced.
                    SyntaxError(err);
                }
            }
            return null;
        }

        /// <summary>
        /// Only checks that the call sits in a context CheckInRawJtag accepts; there is no argument
        /// check.
        /// </summary>
        private CodeExpression HandleGetBrokenChainDetection(in BuiltinFunctionCall call)
        {
            CheckInRawJtag(call.LineNo, "'GET_BROKEN_CHAIN_DETECTION'");
            return null;
        }

        /// <summary>
        /// GET_BSDL_IDCODE and GET_BSDL_IR_CAPTURE only validate that the first argument names a
        /// JTAG device; the validation result is ignored and nothing is folded.
        /// </summary>
        private CodeExpression HandleGetBsdlIdcode(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 1)
                return null;

            CodeExpression devName = call.Inputs[0];
            ValidateCircuitItemRef(call.LineNo, devName, CircuitItemType.JtagDevice);
            return null;
        }

        /// <summary>
        /// Folds to the device's BSDL instruction length when the device name is constant and the
        /// call is an expression. A failed device validation stops before any BSDL lookup.
        /// </summary>
        private CodeExpression HandleGetBdslIrLength(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 1)
                return null;

            CodeExpression devName = call.Inputs[0];
            if (!ValidateCircuitItemRef(call.LineNo, devName, CircuitItemType.JtagDevice))
                return null;

            if (devName.IsConst() && call.Type.IsExpression())
            {
                ComponentBsdlInfo bsdlInfo = GetDeviceBsdlInfo(devName);
                return CodeGen.GetConstantInteger(bsdlInfo.InstructionLen);
            }
            return null;
        }

        /// <summary>
        /// Needs a device and an opcode name. With both constant, it looks the opcode up in the
        /// device's BSDL instructions.
        /// </summary>
        private CodeExpression HandleGetBdslIrOpcode(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 2)
                return null;

            CodeExpression devName = call.Inputs[0];
            CodeExpression opcodeName = call.Inputs[1];

            if (!ValidateCircuitItemRef(call.LineNo, devName, CircuitItemType.JtagDevice))
                return null;

            if (devName.IsConst() && opcodeName.IsConst())
            {
                ComponentBsdlInfo bsdlInfo = GetDeviceBsdlInfo(devName, out bool isError) ;
                string opcode = opcodeName.UnwrapConstString().Value;
                NCJtagInstruction instruction = bsdlInfo.Instructions[opcode];

                // When GetDeviceBsdlInfo reports an error, the call is left alone with no further
                // message, whatever the opcode lookup found.
                if (isError)
                    return null;

                // An unknown opcode is reported even for statement-form calls; a known opcode is
                // folded to its opcode value only in expression form.
                if (instruction == null)
                {
                    SyntaxError(MakeLocation(call.LineNo),
                        $"The opcode '{opcode}' is not defined for device '{devName.UnwrapConstString().Value}'.");
                }
                else if (call.Type.IsExpression())
                {
                    return instruction.Opcode.WrapExpression(CodeGen);
                }
            }
            return null;
        }

        private CodeExpression HandleGetBsdlIrCapture(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 1)
                return null;

            CodeExpression devName = call.Inputs[0];
            ValidateCircuitItemRef(call.LineNo, devName, CircuitItemType.JtagDevice);
            return null;
        }

        /// <summary>
        /// Folds to a boolean from the device's instruction set when both arguments are constant
        /// and the call is an expression. An unknown opcode is not an error here; it simply folds
        /// to false.
        /// </summary>
        private CodeExpression HandleIsBsdlIrSupported(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 2)
                return null;

            CodeExpression devName = call.Inputs[0];
            CodeExpression opcodeName = call.Inputs[1];

            if (!ValidateCircuitItemRef(call.LineNo, devName, CircuitItemType.JtagDevice))
                return null;

            if (devName.IsConst() && opcodeName.IsConst() && call.Type.IsExpression())
            {
                ComponentBsdlInfo bsdlInfo = GetDeviceBsdlInfo(devName);
                string opcode = opcodeName.UnwrapConstString().Value;
                bool isSupported = bsdlInfo.Instructions.Contains(opcode);
                return isSupported.WrapExpression(CodeGen);
            }
            return null;
        }

        /// <summary>
        /// Validates the device reference only when an argument is present; a call with no
        /// arguments passes silently.
        /// </summary>
        private CodeExpression HandleGetDeviceType(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count >= 1)
            {
                CodeExpression devNameExpr = call.Inputs[0];
                ValidateCircuitItemRef(call.LineNo, devNameExpr, CircuitItemType.Device);
            }
            return null;
        }

        /// <summary>
        /// Only the single-bracket statement form adds the ImprovedFreqFunctions compatibility
        /// requirement.
        /// </summary>
        private CodeExpression HandleGetOscOutputFreq(in BuiltinFunctionCall call)
        {
            if (call.Type == FunctionCallType.StatementSingleBrackets)
                AddCompatVersion(XJEaseCompatVersion.ImprovedFreqFunctions,
                    "The code uses GET_OSC_OUTPUT_FREQUENCY with brackets around its argument");
            return null;
        }

        /// <summary>
        /// Same compatibility rule as GET_OSC_OUTPUT_FREQ; in addition, the raw-JTAG context is
        /// checked only when a chain is defined.
        /// </summary>
        private CodeExpression HandleGetFreq(in BuiltinFunctionCall call)
        {
            if (call.Type == FunctionCallType.StatementSingleBrackets)
                AddCompatVersion(XJEaseCompatVersion.ImprovedFreqFunctions,
                    "The code uses GETFREQ with brackets around its argument");
            if (IsChainDefined())
                CheckInRawJtag(call.LineNo, "'GETFREQ' function");
            return null;
        }

        /// <summary>
        /// Both indices are checked only when at least two arguments are given; calls with fewer
        /// arguments are not checked here.
        /// </summary>
        private CodeExpression HandleGetJtagDevice(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count >= 2)
            {
                CodeExpression chainExpr = call.Inputs[0];
                CodeExpression devExpr = call.Inputs[1];

                VerifyIndexExpression(call.LineNo, chainExpr, "JTAG chain index");
                VerifyIndexExpression(call.LineNo, devExpr, "JTAG device index");
            }

            return null;
        }

        /// <summary>
        /// Checks the chain index when the argument is present.
        /// </summary>
        private CodeExpression HandleGetJtagDeviceCount(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count >= 1)
            {
                CodeExpression chainExpr = call.Inputs[0];
                VerifyIndexExpression(call.LineNo, chainExpr, "JTAG chain index");
            }
            return null;
        }

        private CodeExpression HandleGetKey(in BuiltinFunctionCall call)
        {
            CheckDeprecatedBareUsage(call, DeprecatedVersion.v1_2);
            return null;
        }

        /// <summary>
        /// A bus-typed argument is validated as a bus pin reference, and a constant string as a pin
        /// name; non-constant strings and other types are not checked at compile time.
        /// </summary>
        private CodeExpression HandleGetNetFromPin(in BuiltinFunctionCall call)
        {
            if (call.Inputs.Count < 1)
                return null;

            CodeExpression pinRefExpr = call.Inputs[0];
            if (pinRefExpr.GetXJEaseType() == ExpressionType.Bus)
            {
                ValidateBusPinReference(pinRefExpr, call.LineNo);
            }
            else if (pinRefExpr.GetXJEaseType() == ExpressionType.String && pinRefExpr.IsConst())
            {
                ValidateCircuitItemRef(call.LineNo, pinRefExpr, CircuitItemType.Pin);
            }

            return null;
        }
        #endregion
    }
}

/*
 * Checks parser arguments and builds CodeDom output for JTAG states, device references, SWD
 * blocks, pin frequency and voltage queries, test function names, variable declarations and
 * identifier lookups. Errors are reported through SyntaxError, and a placeholder (RTI, -1, null or
 * a DummyRight expression) is returned so that parsing can carry on. The pin reducers turn a PIO
 * name or a pin usage into a constant pin number and then hand it to the integer form, so the type
 * checks live in one place. Declarations check for duplicates and const arrays, register a symbol
 * and then emit a field or a local declaration, with initialisers normalised by
 * GetVariableInitialiser. SwdBlockStart and ReduceSwdBlock share m_swdBlockDepth and must be
 * called in pairs.
 */
using System.CodeDom;
using System;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Errors;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Symbols;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.PinMap;
namespace MELMELIA.XJEase.Compilation
{
    internal partial class XJEaseParser : IDisposable
    {
        /// <summary>
        /// Returns a usable state in every case: the parsed member, or RTI once an error has been
        /// reported. The type check runs first, so an argument that is not a string produces only
        /// one error.
        /// </summary>
        private JtagState ParseJtagState(int lineNo, CodeExpression stateExpr, string functionName)
        {
            if (!ValidateJtagStateArg(lineNo, stateExpr, functionName))
            {
                return JtagState.RTI;
            }
            string jtagStateName = stateExpr.UnwrapConstString().Value;
            // UNKNOWN is rejected; RTI is a valid state and is also the fallback value after an
            // error is reported. Parsing ignores case, so "shift-dr" style names only need to
            // match an enum member.
            if (!Enum.TryParse(jtagStateName, true, out JtagState jtagState) || jtagState == JtagState.UNKNOWN)
            {
                SyntaxError(MakeLocation(lineNo), $"Invalid JTAG state: '{jtagStateName}'.");
                return JtagState.RTI;
            }
            return jtagState;
        }
        /// <summary>
        /// Checks only the XJEase type of the expression. The error names the calling function so
        /// the message points at the call the user wrote.
        /// </summary>
        private bool ValidateJtagStateArg(int lineNo, CodeExpression stateExpr, string functionName)
        {
            if (stateExpr.GetXJEaseType() != ExpressionType.String)
            {
                SyntaxError(MakeLocation(lineNo), $"'{functionName}' argument must be a string.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reports separately whether the target is not a variable at all or is a symbol that
        /// cannot be assigned; both cases return false.
        /// </summary>
        private bool IsAssignableExpression(int lineNo, CodeExpression lhs)
        {
            VariableSymbol lhsVar = lhs.GetVariableSymbol();
            if (lhsVar == null)
            {
                SyntaxError(MakeLocation(lineNo), $"Cannot assign to a non-variable expression.");
                return false;
            }
            if (!lhsVar.IsAssignable)
            {
                SyntaxError(MakeLocation(lineNo), $"Cannot assign to non-variable symbol '{lhsVar.Name}'.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the scan-order index of one named device. It returns -1 with no error when the
        /// expression is not constant, and -1 with an error when the text does not parse, so
        /// callers must treat -1 as having no checkable device.
        /// </summary>
        private int CheckDeviceRef(int lineNo, CodeExpression deviceRefExpr)
        {
            if (!deviceRefExpr.IsConst())
            {
                return -1;
            }
            try
            {
                string expr = deviceRefExpr.UnwrapConstString().Value;
                DeviceRangeParser parser = new DeviceRangeParser(m_circuitQueryAdapter);
                // A ParseException from the single-device parse is turned into a syntax error at
                // this line, carrying the exception's message unchanged.
                parser.ParseSingleDevice(expr);
                return parser.FirstDeviceScanOrder;
            }
            catch (ParseException e)
            {
                SyntaxError(MakeLocation(lineNo), $"{e.Message}");
                return -1;
            }
        }
        /// <summary>
        /// An index outside the chain is treated as an internal compiler fault rather than a user
        /// error, so callers should only pass an index that CheckDeviceRef returned other than -1.
        /// </summary>
        private void VerifyJtagInstruction(int lineNo, int deviceIndex, string insName)
        {
            IList<NCComponent> devices = m_circuitState.Project.Chain.ChainOrder;
            if (deviceIndex < 0 || deviceIndex >= devices.Count)
            {
                throw new InternalCompilerException();
            }
            // The scan index counts from the opposite end of ChainOrder: with three devices, index
            // 0 selects devices[2] and index 2 selects devices[0].
            NCComponent device = devices[devices.Count - deviceIndex - 1];
            NCJtagInstruction ins = device.Bsdl.Instructions[insName];
            // A missing instruction only reports an error; nothing is returned, so compilation of
            // the statement continues.
            if (ins == null)
            {
                SyntaxError(MakeLocation(lineNo), $"Instruction '{insName}' not found for device '{device.ToLink()}'.");
            }
        }
        private bool IsChainDefined()
        {
            var project = m_circuitState.Project;
            return project.Chain.IsChainComplete;
        }
        /// <summary>
        /// The depth is raised even when the SWD pins are missing, so it stays balanced with the
        /// decrement in ReduceSwdBlock.
        /// </summary>
        private void SwdBlockStart(int lineNo)
        {
            this.CheckSwdSetUp(lineNo);
            m_swdBlockDepth++;
        }
        private XJEaseStatement ReduceSwdBlock(List<CodeStatement> nestedStmts)
        {
            // The generated shape is a StartSwdBlock call followed by try { nested statements }
            // finally { EndSwdBlock }. There are no catch clauses, so the end call runs even when
            // a nested statement throws, and the exception still propagates.
            m_swdBlockDepth--;
            var beginSwdBlockExpr = CodeGen.InvokeCircuitMethod(Syscalls.Swd.StartSwdBlock()).ToStatement();
            var endSwdBlockStmt = CodeGen.InvokeCircuitMethod(Syscalls.Swd.EndSwdBlock()).ToStatement();
            var trycatchfinallyStmt = new CodeTryCatchFinallyStatement(nestedStmts.ToArray(), Array.Empty<CodeCatchClause>(), new CodeStatement[] { endSwdBlockStmt });
            var swdBlockStmts = new List<CodeStatement>(2) { beginSwdBlockExpr, trycatchfinallyStmt };
            return swdBlockStmts;
        }
        private void CheckSwdSetUp(int lineNo)
        {
            // This only reports an error; the caller still enters the block.
            if (!m_circuitState.Project.Chain.PinMapping.IsSwdDefined)
            {
                SyntaxError(MakeLocation(lineNo), $"SWD pins not defined in the pin mapping");
            }
        }
        /// <summary>
        /// Unlike the expression reducers here, this returns null on a non-integer frequency rather
        /// than a dummy value, so callers must handle a null statement.
        /// </summary>
        private CodeStatement ReduceSetOscOutputFrequencyStatement(int lineNo, CodeExpression freq)
        {
            if (freq.GetXJEaseType() != ExpressionType.Integer)
            {
                SyntaxError(MakeLocation(lineNo), $"SET_OSC_OUTPUT_FREQ: Frequency parameter must be an integer.");
                return null;
            }
            return CodeGen.InvokeCircuitMethod(Syscalls.Sys.SetOscOutputFrequency(freq)).ToStatement();
        }
        /// <summary>
        /// The time argument is checked before the pin number, so when both are wrong only the time
        /// error is reported. Both checks return an integer DummyRight so the surrounding
        /// expression still type-checks.
        /// </summary>
        private CodeExpression ReducePinFrequency(int lineNo, CodeExpression pinNum, CodeExpression time = null)
        {
            if (time == null)
            {
                time = CodeGen.GetConstantInteger(1000); // Defaults to 1 second 
            }
            else
            {
                if (time.GetXJEaseType() != ExpressionType.Integer)
                {
                    SyntaxError(MakeLocation(lineNo), $"Time period must be an integer.");
                    return CodeGen.DummyRight(ExpressionType.Integer);
                }
            }
            if (pinNum.GetXJEaseType() != ExpressionType.Integer)
            {
                SyntaxError(MakeLocation(lineNo), $"Pin number must be an integer.");
                return CodeGen.DummyRight(ExpressionType.Integer);
            }
            return CodeGen.InvokeCircuitMethod(Syscalls.Sys.PinFrequency(pinNum, time));
        }
        /// <summary>
        /// Resolves a PIO pin name to its number, then reuses ReducePinFrequency with a constant
        /// pin so that the time checks run only once. A failed lookup adds no further error here.
        /// </summary>
        private CodeExpression ReducePinFrequencyPio(int lineNo, string pin, CodeExpression time = null)
        {
            if (!FindPioPin(pin, lineNo, out uint pinNumber))
            {
                return CodeGen.DummyRight(ExpressionType.Integer);
            }
            return ReducePinFrequency(lineNo, CodeGen.GetConstantInteger(pinNumber), time);
        }
        /// <summary>
        /// Same as the PIO form, but the pin is found by its usage in the pinmap. FindPinType has
        /// already reported any error when it returns false.
        /// </summary>
        private CodeExpression ReducePinFrequencyJtag(int lineNo, PinUsage pinType, CodeExpression time = null)
        {
            if (!FindPinType(pinType, lineNo, out uint pinNumber))
            {
                return CodeGen.DummyRight(ExpressionType.Integer);
            }
            return ReducePinFrequency(lineNo, CodeGen.GetConstantInteger(pinNumber), time);
        }
        /// <summary>
        /// Follows the same pattern as ReducePinFrequency, but takes no time argument.
        /// </summary>
        private CodeExpression ReducePinVoltage(int lineNo, CodeExpression pinNum)
        {
            if (pinNum.GetXJEaseType() != ExpressionType.Integer)
            {
                SyntaxError(MakeLocation(lineNo), $"Pin number must be an integer.");
                return CodeGen.DummyRight(ExpressionType.Integer);
            }
            return CodeGen.InvokeCircuitMethod(Syscalls.Sys.PinVoltage(pinNum));
        }
        /// <summary>
        /// The PIO and JTAG voltage forms resolve the pin number and then delegate, just as the
        /// frequency forms do.
        /// </summary>
        private CodeExpression ReducePinVoltagePio(int lineNo, string pin)
        {
            if (!FindPioPin(pin, lineNo, out uint pinNumber))
            {
                return CodeGen.DummyRight(ExpressionType.Integer);
            }
            return ReducePinVoltage(lineNo, CodeGen.GetConstantInteger(pinNumber));
        }
        private CodeExpression ReducePinVoltageJtag(int lineNo, PinUsage pinType)
        {
            if (!FindPinType(pinType, lineNo, out uint pinNumber))
            {
                return CodeGen.DummyRight(ExpressionType.Integer);
            }
            return ReducePinVoltage(lineNo, CodeGen.GetConstantInteger(pinNumber));
        }
        /// <summary>
        /// The caller must already have checked that the expression is a constant string; a breach
        /// fails a Trace assertion rather than producing a syntax error.
        /// </summary>
        private void CheckDeviceList(CodeExpression expr)
        {
            Trace.Assert(expr.IsConst());
            Trace.Assert(expr.GetXJEaseType() == ExpressionType.String);
            StringValue stringVal = expr.UnwrapConstString();
            try
            {
                var parser = new DeviceRangeParser(m_circuitQueryAdapter);
                // The parse result is discarded, because this call exists only to surface a
                // ParseException as a syntax error.
                parser.Parse(stringVal.Value);
            }
            catch (ParseException e)
            {
                SyntaxError(e);
            }
        }
        /// <summary>
        /// Returns the first pin mapped to the usage. TCK, TMS and TRST must be unique: two TCK
        /// pins produce an error and false. Any other usage with several pins silently takes
        /// pins[0]. On failure pinNumber is 0.
        /// </summary>
        private bool FindPinType(PinUsage usage, int lineNo, out uint pinNumber)
        {
            var pinMapping = m_circuitState.Project.Chain.PinMapping;
            var pins = pinMapping.FindPinUsage(usage).ToList();
            if (pins.Count > 0)
            {
                if ((usage.IsTckPin() || usage.IsTmsPin() || usage == PinUsage.TargetingJtagTrst) && (pins.Count > 1))
                {
                    SyntaxError(MakeLocation(lineNo), $"Cannot read pin of type '{usage.GetOutputFormat()}' as there is more than one in the pinmap.");
                    pinNumber = 0;
                    return false;
                }
                pinNumber = pins[0];
                return true;
            }
            SyntaxError(MakeLocation(lineNo), $"Pin of type '{usage.GetOutputFormat()}' does not exist in the pinmap.");
            pinNumber = 0;
            return false;
        }
        /// <summary>
        /// An error object returned by the lookup is re-tagged as an XJEase parsing error at this
        /// line before it is added.
        /// </summary>
        private void ValidateTestFunctionName(StringValue value, int lineNo)
        {
            string testFuncName = value.ToString();
            var testListInfo = GetTestListInfo();
            var testFuncErr = testListInfo.FindTestFunction(testFuncName, out string filePath, out string groupHierarchyName);
            if (testFuncErr != null)
            {
                AddError(testFuncErr.Modify(ErrorCategory.XJEaseParsing, MakeLocation(lineNo)));
            }
        }
        /// <summary>
        /// Rebuilds the flattened list only when the project's TestList reference differs from the
        /// one last seen, so repeated validations reuse the cache. The list is resolved on a new
        /// TestList built from the project's list with no runner conditions.
        /// </summary>
        private FlattenedTestList GetTestListInfo()
        {
            if (m_lastTestList != m_circuitState.Project.TestList)
            {
                m_lastTestList = m_circuitState.Project.TestList;
                var copy = new TestList(m_circuitState.Project.TestList, Enumerable.Empty<RunnerCondition>());
                copy.Resolve(m_circuitState.Project);
                m_flattenedTestList = new FlattenedTestList(copy);
            }
            return m_flattenedTestList;
        }
        private void ReduceTopLevelVariables(DefinitionModifiers modifiers, List<VariableDeclaration> variables)
        {
            // A declaration with no visibility modifier is Internal.
            Visibility visibility = modifiers.Visibility ?? Visibility.Internal;
            foreach (VariableDeclaration variableDecl in variables)
            {
                bool isDevicePublic = false;
                // In device mode, a Global declaration is stored as Internal and flagged as
                // device-public instead. The declared modifier is tested, so every declaration
                // in the same statement takes this branch.
                if (m_mode == CompilerMode.Device && modifiers.Visibility == Visibility.Global)
                {
                    isDevicePublic = true;
                    visibility = Visibility.Internal;
                }
                // Duplicates are looked up at the effective visibility, so in device mode a Global
                // declaration is checked against Internal names. A clash with a configuration
                // variable gets its own message.
                VariableSymbol existingSymbol = m_symbols.GetVariable(variableDecl.Name, visibility);
                if (existingSymbol != null)
                {
                    if (existingSymbol.IsConfig)
                    {
                        SyntaxError(variableDecl.Location, $"Variable {variableDecl.Name} is a configuration variable.");
                    }
                    else
                    {
                        SyntaxError(variableDecl.Location, $"Variable {variableDecl.Name} is already defined at {existingSymbol.Location.ToLink()}.");
                    }
                    continue;
                }
                else if (CheckConstArray(variableDecl.Type, modifiers.Const ?? false, variableDecl.Location))
                {
                    // The symbol is registered before its initialiser is checked, so a bad
                    // initialiser still leaves the name defined.
                    GlobalVariableSymbol symbol = CreateGlobalVariableSymbol(variableDecl.Name, variableDecl.Location, variableDecl.Type, variableDecl.Width, variableDecl.ArrayType, variableDecl.Depth, visibility, modifiers.Const ?? false);
                    symbol.IsDevicePublic = isDevicePublic;
                    m_symbols.AddVariableDeclaration(symbol);
                    if (variableDecl.Type == ExpressionType.Array)
                    {
                        // A field is created only when the check passes; a failing top-level array
                        // initialiser yields an error and no field.
                        var arrayCheck = new TopLevelArrayAssignmentCheck(symbol.ArrayType, symbol.Depth, ArrayInitialiser: variableDecl.Value);
                        arrayCheck.Run();
                        if (arrayCheck.ErrorMessage != null)
                        {
                            SyntaxError(variableDecl.Location, $"{arrayCheck.ErrorMessage}");
                        }
                        else
                        {
                            // A declaration without a value gives a null initialisation through
                            // the ?. operator.
                            var initialisedValue = (new ArrayExpression(symbol.ArrayType, symbol.Depth, variableDecl.Value?.GetArrayInitialisation())).WrapInitialiser();

                            CodeGen.CreateField(symbol, initialisedValue);
                        }
                    }
                    else
                    {
                        CodeExpression initialiser = GetVariableInitialiser(symbol, variableDecl.Value);
                        var xjeTtype = variableDecl.Type;
                        // store the constant initialisers that we validated as constant for easy fetching
                        if (xjeTtype == ExpressionType.Integer || xjeTtype == ExpressionType.String)
                        {
                            // Integer and String globals must have constant initialisers. On
                            // failure InitialValue is set to a fresh instance of the type's code
                            // type, so it is not left null, and the field is still emitted.
                            if (initialiser.IsConst())
                            {
                                symbol.InitialValue = initialiser.Unwrap();
                            }
                            else
                            {
                                SyntaxError(variableDecl.Location, $"Initial value must be a constant.");
                                symbol.InitialValue = (IXJEaseValue)Activator.CreateInstance(xjeTtype.ToCodeType());
                            }
                        }
                        CodeGen.CreateField(symbol, initialiser);
                    }
                }
            }
        }
        /// <summary>
        /// Visibility defaults to None; the assertion relies on the enum order to keep it at or
        /// below Global. The cast relies on the factory returning a GlobalVariableSymbol for these
        /// visibilities.
        /// </summary>
        private GlobalVariableSymbol CreateGlobalVariableSymbol(string name, in FileLocation location, ExpressionType type, uint? width, ExpressionType arrayType, uint depth, Visibility visibility = Visibility.None, bool isConst = false)
        {
            Trace.Assert(visibility <= Visibility.Global);
            return (GlobalVariableSymbol)CreateVariableSymbol(name, location, type, width, arrayType, depth, visibility, isConst);
        }
        /// <summary>
        /// WIDTH on a non-integer reports an error and drops the width. A zero WIDTH on an integer
        /// only warns. A missing width reaches the factory as 0.
        /// </summary>
        private VariableSymbol CreateVariableSymbol(string name, in FileLocation location, ExpressionType type, uint? width, ExpressionType arrayType, uint depth, Visibility visibility, bool isConst)
        {
            if (width != null && type != ExpressionType.Integer)
            {
                SyntaxError(location, "WIDTH can only be applied to INTEGERs.");
                width = null;
            }
            else  if (width == 0 && type == ExpressionType.Integer)
            {
                EmitWarning(WarningId.ZeroWidthInteger, location);
            }
            return VariableSymbolFactory.AssignCodeName(VariableSymbolFactory.MakeSymbol(name, type, visibility, null, width ?? 0, arrayType, depth, location, isConst), CodeGen);
        }
        private List<CodeStatement> ReduceLocalVariableDeclaration(List<VariableDeclaration> declarations, bool isConst)
        {
            var variableDecls = new List<CodeStatement>(declarations.Count);
            foreach (VariableDeclaration variableDecl in declarations)
            {
                // Only a FunctionVariableSymbol counts as a duplicate, so a local may take the
                // name of a global without an error.
                if (m_symbols.GetVariable(variableDecl.Name, Visibility.Function) is FunctionVariableSymbol existingSymbol)
                {
                    SyntaxError(variableDecl.Location, $"Variable {variableDecl.Name} is already defined at {existingSymbol.Location.ToLink()}.");
                    continue;
                }
                else if (CheckConstArray(variableDecl.Type, isConst, variableDecl.Location))
                {
                    FunctionVariableSymbol symbol = CreateFunctionVariableSymbol(variableDecl.Name, variableDecl.Location, variableDecl.Type, variableDecl.Width, variableDecl.ArrayType, variableDecl.Depth, isConst);
                    m_symbols.AddVariableDeclaration(symbol);
                    if (variableDecl.Type == ExpressionType.Array)
                    {
                        // Locals use ArrayAssignmentCheck, while top-level arrays use the
                        // TopLevelArrayAssignmentCheck variant.
                        var arrayCheck = new ArrayAssignmentCheck(symbol.ArrayType, symbol.Depth, ArrayInitialiser: variableDecl.Value);
                        arrayCheck.Run();
                        if (arrayCheck.ErrorMessage != null)
                        {
                            SyntaxError(variableDecl.Location, $"{arrayCheck.ErrorMessage}");
                        }
                        else
                        {
                            var arrayInitialisation = variableDecl.Value?.GetArrayInitialisation();
                            var arrayExpr = new ArrayExpression(symbol.ArrayType, symbol.Depth, arrayInitialisation);
                            // With no value, or with a value that is an array initialisation list,
                            // the wrapped initialiser is used. Any other value becomes the single
                            // constructor argument of the array's declared type.
                            var declaration = variableDecl.Value is null || arrayInitialisation != null
                                              ? new CodeVariableDeclarationStatement(arrayExpr.WrapDeclaration(), symbol.CodeName, arrayExpr.WrapInitialiser())
                                              : new CodeVariableDeclarationStatement(arrayExpr.WrapDeclaration(), symbol.CodeName, new CodeObjectCreateExpression(arrayExpr.WrapDeclaration(), variableDecl.Value));
                            declaration.LinePragma = CodeGen.MakeLinePragma(variableDecl.Location, 0);
                            variableDecls.Add(declaration);
                            symbol.StoreDeclaration(declaration);
                        }
                    }
                    else
                    {
                        CodeExpression initialiser = GetVariableInitialiser(symbol, variableDecl.Value);
                        var xjetype = variableDecl.Type;
                        // store the constant initialisers that we validated as constant for easy fetching
                        if (xjetype == ExpressionType.Integer || xjetype == ExpressionType.String)
                        {
                            // Unlike globals, only CONST locals must have a constant initialiser;
                            // a plain local may start from a runtime expression. On failure the
                            // value falls back to the type's default.
                            if (symbol.IsConstant)
                            {
                                if (initialiser.IsConst())
                                {
                                    symbol.InitialValue = initialiser.Unwrap();
                                }
                                else
                                {
                                    SyntaxError(symbol.Location, $"Initial value must be a constant.");
                                    symbol.InitialValue = symbol.Type.DefaultValue();
                                }
                            }
                        }
                        // A non-array local is declared with the symbol's code type and the
                        // normalised initialiser, and the statement is stored on the symbol just
                        // as it is for arrays.
                        CodeVariableDeclarationStatement declaration = new CodeVariableDeclarationStatement(symbol.GetCodeType().Name, symbol.CodeName, initialiser) { LinePragma = CodeGen.MakeLinePragma(variableDecl.Location, 0) };
                        variableDecls.Add(declaration);
                        symbol.StoreDeclaration(declaration);
                    }
                }
            }
            return variableDecls;
        }
        /// <summary>
        /// Returns false, so the caller skips the declaration, only for an array marked CONST.
        /// </summary>
        private bool CheckConstArray(ExpressionType type, bool isConst, in FileLocation loc)
        {
            if (type == ExpressionType.Array & isConst)
            {
                SyntaxError(loc, "CONST not supported for Array types.");
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Normalises an initialiser. A missing one becomes a dummy, with an error if the symbol is
        /// constant. A type mismatch yields an error and a dummy. An Integer with a declared width
        /// is wrapped to that width. Other constants are recorded for possible file use, and any
        /// other expression is cast to its code type.
        /// </summary>
        private CodeExpression GetVariableInitialiser(VariableSymbol symbol, CodeExpression initialiser)
        {
            if (initialiser == null)
            {
                if (symbol.IsConstant)
                {
                    SyntaxError(symbol.Location, $"Constant with no value.");
                }
                initialiser = CodeGen.DummyRight(symbol.Type); // It's legal to declare variables with no value - e.g. DIM I
            }
            if (symbol.Type != initialiser.GetXJEaseType())
            {
                SyntaxError(symbol.Location, "Error in assignment - different types.");
                return CodeGen.DummyRight(symbol.Type);
            }
            if (symbol.Type == ExpressionType.Integer && symbol.Width > 0)
            {
                // An over-wide value is reported, but the value is still wrapped below, so
                // compilation continues.
                if (initialiser.GetWidth() > symbol.Width)
                {
                    SyntaxError(symbol.Location, "Variable not wide enough to take expression.");
                }
                if (initialiser.IsConst())
                {
                    if (symbol.Width > 0)
                    {
                        // A constant is wrapped in an ExpandWidth call and keeps a constant value
                        // attached.
                        var exprRight = (CodeMethodInvokeExpression)new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(initialiser, nameof(IXJEaseInteger.ExpandWidth)), new CodePrimitiveExpression(symbol.Width)).OfXJEaseType(initialiser).OfWidth(symbol.Width);
                        var constAnon = (IntValue)initialiser.GetConstValue();
                        //The onus of keeping the correct width on anonymous stays with the creator of this anon const, in this case we are this creator.
                        if (symbol.Width <= constAnon.Width || symbol.IsConstant)
                        {
                            exprRight.AsConst((IXJEaseValue)constAnon.OfWidth(symbol.Width));
                        }
                        else
                        {
                            exprRight.AsConst((IXJEaseValue)constAnon);
                            exprRight.OfWidth(symbol.Width);
                        }
                        return exprRight;
                    }
                    return initialiser;
                }
                else
                {
                    // A non-constant integer is wrapped in a runtime OfWidth call to the declared
                    // width.
                    return ((CodeMethodInvokeExpression)new CodeMethodInvokeExpression(((CodeExpression)initialiser), "OfWidth", new CodePrimitiveExpression(symbol.Width)).OfXJEaseType(initialiser)).OfWidth(symbol.Width);
                }
            }
            else if (initialiser.IsConst())
            {
                // Constant initialisers that are not width-wrapped integers are passed to the
                // additional file registration before being returned unchanged.
                m_additionalFileRegistration.RecordVariableInitialiserPossibleFileUse(initialiser);
                return initialiser;
            }
            else
            {
                // A non-constant initialiser without a width is cast to its own code type.
                return new CodeCastExpression(initialiser.GetCodeType(), initialiser);
            }
        }
        /// <summary>
        /// A convenience form that drops the success flag and returns only the expression.
        /// </summary>
        private CodeExpression ReduceSymbolExpression(string symbol, int lineNo = 0, bool onLhs = false)
        {
            ReduceSymbolExpression(symbol, lineNo, out CodeExpression result, onLhs);
            return result;
        }
        /// <summary>
        /// A lineNo of 0 means the current line. The lookup order is declared variables, then buses
        /// (device mode only), then bare built-in function calls, and only then an
        /// unknown-identifier error.
        /// </summary>
        private bool ReduceSymbolExpression(string symbol, int lineNo, out CodeExpression expr, bool onLhs = false)
        {
            expr = null;
            if (lineNo == 0)
            {
                lineNo = m_currentLineNo;
            }
            VariableSymbol varSymbol = m_symbols.FindVariable(symbol);
            if (varSymbol == null)
            {
                // is it a bus?
                if (m_mode == CompilerMode.Device && this.ReduceBusSymbolExpression(symbol, out CodeExpression busExpr))
                {
                    expr = busExpr;
                    // It's a bus
                    return true;
                }
                else
                {
                    if (TryReduceBareBuiltinFunctionCall(symbol, lineNo, out expr))
                    {
                        return true;
                    }

                    FileLocation location = MakeLocation(lineNo);
                    SyntaxError(location, $"Unknown identifier '{symbol}'.");
                }
            }
            else if (onLhs && !varSymbol.IsAssignable)
            {
                FileLocation location = MakeLocation(lineNo);
                SyntaxError(location, $"Cannot assign to non-variable symbol '{symbol}'.");
            }
            else
            {
                // Using a symbol introduced after the base version raises the program's required
                // compatibility version.
                if (!ReferenceEquals(varSymbol.Introduced, XJEaseCompatVersion.Base))
                {
                    AddCompatVersion(varSymbol.Introduced, $"The code uses the built-in value '{varSymbol.Name}'");
                }
                expr = GetExpressionFromSymbol(varSymbol);
                // Only a successful lookup is recorded as a reference, together with its line.
                m_symbols.RecordVariableReference(varSymbol, lineNo);
            }
            // In every failure case, including a non-assignable symbol on the left-hand side, a
            // placeholder named "unknown" is returned. It takes the symbol's type when the symbol
            // was found and Integer otherwise, so type checking can continue, and the method
            // returns false.
            if (expr == null)
            {
                expr = new CodeVariableReferenceExpression("unknown").OfXJEaseType(varSymbol == null ? ExpressionType.Integer : varSymbol.Type);
                return false;
            }
            else
            {
                return true;
            }
        }

    }
}

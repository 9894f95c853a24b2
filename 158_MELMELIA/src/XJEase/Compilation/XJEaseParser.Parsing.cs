/*
 * Compiles XJEase source into CodeDom code by pulling tokens from an XJEaseLexer and feeding each
 * to a token-driven Parse routine, whose reduce methods build statements through CodeGen. Parse()
 * opens the outer symbol scope and sets up mode-specific constants. It then walks the source files
 * that StartSourceFiles yields lazily: each yield first points the lexer at the next file, so the
 * loop body parses whatever file the lexer now holds. A stack of control-flow constructs is shared
 * by loop, SWITCH and BREAK reductions so that a BREAK knows its target. Errors and warnings build
 * up in two lists during parsing and are copied into the file's preamble once all files are done.
 */
#nullable disable
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Compiler.Features;
using MELMELIA.ETE.UnitWrapper;
using MELMELIA.Errors;
using MELMELIA.Feature;
using MELMELIA.FlashTools.Feature;
using MELMELIA.FlashTools.Flash;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Compilation.Parser.DocTags;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Compiler for the XJEase language.
    /// </summary>
    internal partial class XJEaseParser : IDisposable
    {
        /// <summary>
        /// Gets the list of errors generated during parsing.
        /// </summary>
        /// <seealso cref="Errors"/>
        public IReadOnlyList<Error> Errors => m_errors;

        /// <summary>
        /// Gets the list of warnings generated during parsing.
        /// </summary>
        /// <seealso cref="Warnings"/>
        public IReadOnlyList<Warning> Warnings => m_warnings;

        /// <summary>
        /// Gets or sets the maximum number of errors (<see cref="Errors"/>) to be allowed during parsing. 
        /// </summary>
        /// <seealso cref="Errors"/>
        public int MaxErrorCount { get; set; } = 50;

        private int idx = -1;
        private string m_tracePrompt = "";

        /// <summary>
        /// Shared setup for both public constructors; fileState is the circuit state itself in
        /// circuit mode, or a separate device state in device mode. Symbols come from the circuit
        /// state, so every parser built on the same circuit state works against one symbol table.
        /// </summary>
        private XJEaseParser(CircuitFileState circuitState, FileState fileState, CompilerMode mode)
        {
            m_mode = mode;
            m_lexer = new XJEaseLexer(m_mode);
            // Lexer errors are routed through OnLexerError, which fills in the current location
            // when the lexer gave none.
            m_lexer.Errors.Subscribe(OnLexerError);
            m_circuitState = circuitState;
            m_fileState = fileState;
            m_symbols = circuitState.Symbols;
            // CurrentLocation compares the lexer's filename against this value to decide whether a
            // location must be nested under the main file.
            m_mainFilename = fileState.Preamble.FileName.ProjectFileName;
            var project = m_circuitState.Project;
            m_circuitQueryAdapter = new CompiletimeCircuitQueryAdapter(project);
            m_circuitQuery = new(m_circuitQueryAdapter);
            m_additionalFileRegistration = new(m_symbols);
            Initialise();
            m_preResolveHandlers = InitialisePreResolveHandlers();
            m_postResolveHandlers = InitialisePostResolveHandlers();
        }

        /// <summary>
        /// Creates a new instance of XJEaseParser.
        /// </summary>
        /// <param name="circuitState">State is shared between all circuit files, stored in the project.</param>
        /// <param name="mode">Mode of compilation.</param>
        /// <exception cref="ArgumentException"><paramref name="mode"/> specifies a mode that is not valid for the parser.</exception>
        public XJEaseParser(CircuitFileState circuitState, CompilerMode mode = CompilerMode.Circuit)
            : this(circuitState, circuitState, mode)
        {
            // Device mode is rejected here because only the DeviceFileState constructor supplies
            // the device state that device-mode code casts to, for example in AddWarning.
            if (mode == CompilerMode.Device)
            {
                throw new ArgumentException($"Invalid mode: {mode}", nameof(mode));
            }

            // The reduce methods emit through CodeGen, so taking the generator from the file's own
            // state keeps generated code with that file (circuit state here, device state in the
            // other constructor).
            CodeGen = circuitState.CodeGenerator;
        }

        /// <summary>
        /// Creates a new instance of XJEaseParser in device file mode.
        /// </summary>
        public XJEaseParser(CircuitFileState circuitState, DeviceFileState deviceState)
            : this(circuitState, deviceState, CompilerMode.Device)
        {
            CodeGen = deviceState.CodeGenerator;
        }

        public CodeGenerator CodeGen { get; }

        private readonly List<Error> m_errors = new List<Error>();
        private readonly List<Warning> m_warnings = new List<Warning>();

        /// <summary>
        /// Follows the lexer, so its value changes each time StartFile switches to another source.
        /// </summary>
        private string CurrentFilename => m_lexer.Filename;

        /// <summary>
        /// Locations in the main file are plain; locations in any other source are nested under the
        /// main file.
        /// </summary>
        private FileLocation CurrentLocation
        {
            get
            {
                var currentLocation = new FileLocation(CurrentFilename, (uint)m_currentLineNo);
                if (CurrentFilename == m_mainFilename) return currentLocation;
                return new FileLocation(m_mainFilename).WithSubLocation(currentLocation);
            }
        }
        private bool IsCircuitFile => true;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Cleanup runs at most once. m_isDisposed is set even when disposing is false, so a later
        /// Dispose(true) will not clean up.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                Uninitialise();
                m_lexer.Dispose();
            }
            m_isDisposed = true;
        }

        /// <summary>
        /// Lowers SWITCH into a temporary variable and a chain of if/else statements, because
        /// CodeDom has no switch statement. For case clauses A, B, C and a default D, the result is
        /// [decl tmp = expr; if A {..} else { if B {..} else { if C {..} else { D; end } end } end
        /// }], where endStmt follows each nested branch.
        /// </summary>
        private XJEaseStatement ReduceSwitchStatement(CodeExpression switchExpr, int startLineNo, int endLineNo, List<SwitchCaseClause> clauses, CodeStatement endStmt)
        {
            // The construct is popped before any checks, so it leaves the stack even when type
            // errors are reported; Trace.Assert fires if the top is not a SWITCH.
            var pop = PopControlFlowConstruct(ControlFlowType.Switch);
            var exprType = switchExpr.GetXJEaseType();
            // Type errors are recorded but the reduction still goes on and returns statements.
            if (exprType != ExpressionType.String
                && exprType != ExpressionType.Integer)
            {
                SyntaxError(MakeLocation(startLineNo), $"Expression in a SWITCH statement must be of INTEGER or STRING type.");
            }

            // Nullable because the clause type is a value type, hence the .Value reads below. With
            // several DEFAULT clauses each extra one is reported, and the last one is the one
            // used.
            SwitchCaseClause? defaultCase = null;
            for (int i = 0; i < clauses.Count; i++)
            {
                var c = clauses[i];
                if (!c.CheckType(exprType))
                {
                    SyntaxError(c.Location, $"The type of the expression in the CASE clause doesn't match the type of the expression in the SWITCH statement.");
                }

                if (c.IsDefault)
                {
                    if (defaultCase != null)
                    {
                        SyntaxError(clauses[i].Location, $"Multiple DEFAULT clauses found in SWITCH statement.");
                    }
                    defaultCase = clauses[i];
                }
            }

            // The expression is stored in a temporary so that it is evaluated once instead of once
            // per case comparison.
            string tempVarName = CodeGen.GetTemporaryVariableName("switch");
            var switchVarDecl = new CodeVariableDeclarationStatement(exprType.ToCodeType().Name, tempVarName, switchExpr);
            // The reference carries the XJEase type so that each clause's CreateStatement can
            // build a comparison of the right type.
            var tempVarRef = new CodeVariableReferenceExpression(tempVarName).OfXJEaseType<CodeVariableReferenceExpression>(exprType);

            // Capacity covers the declaration, the top condition and a possible break label.
            var stmts = new List<CodeStatement>(3)
            {
                switchVarDecl
            };

            // DEFAULT clauses are filtered out wherever they appear, so the default body always
            // ends up in the innermost else branch, even if it was written first.
            IEnumerable<CodeConditionStatement> conditions = clauses.Where(c => !c.IsDefault).Select(c => c.CreateStatement(tempVarRef, CodeGen));
            CodeConditionStatement parentCond = null;
            CodeConditionStatement topCond = null;
            // The first condition goes straight into the output; each later one is nested in the
            // previous condition's else branch, followed by endStmt.
            foreach (var c in conditions)
            {
                if (parentCond == null)
                {
                    topCond = parentCond = c;
                    stmts.Add(topCond);
                }
                else
                {
                    parentCond.FalseStatements.Add(c);
                    parentCond.FalseStatements.Add(endStmt);
                    parentCond = c;
                }
            }

            // When there are no CASE clauses, the default body runs unconditionally after the
            // declaration.
            if (defaultCase != null)
            {
                if (parentCond == null)
                {
                    stmts.AddRange(defaultCase.Value.Statements);
                }
                else
                {
                    parentCond.FalseStatements.AddRange(defaultCase.Value.Statements);
                    parentCond.FalseStatements.Add(endStmt);
                }
            }

            // The label is only emitted when ReduceBreakStatement marked this SWITCH. A CodeDom
            // label must wrap a statement, so an empty ';' serves as the goto target.
            if (pop.ContainsBreak)
            {
                // dummy statement to form goto target for breaks
                var dummy = new CodeSnippetStatement(";");
                var breakLabel = new CodeLabeledStatement(pop.Label, dummy)
                {
                    LinePragma = MakeLinePragma(endLineNo)
                };
                stmts.Add(breakLabel);
            }
            return new XJEaseStatement(stmts.ToArray());
        }

        /// <summary>
        /// Binds BREAK to the innermost open loop or SWITCH. A SWITCH gets a goto to its label,
        /// because the switch is lowered to if/else and a plain C# break there would leave an
        /// enclosing loop instead. Returns null after reporting an error when nothing is open, so
        /// callers must accept a null statement.
        /// </summary>
        private CodeStatement ReduceBreakStatement(int lineNo)
        {
            var ctrl = PeekControlFlowConstruct();
            if (ctrl == null)
            {
                SyntaxError(MakeLocation(lineNo), $"BREAK only allowed in loop or SWITCH.");
                return null;
            }

            // Setting this flag makes ReduceSwitchStatement emit the label that the goto targets.
            ctrl.ContainsBreak = true;
            if (ctrl.Type == ControlFlowType.Switch)
            {
                return new CodeGotoStatement(ctrl.Label)
                {
                    LinePragma = MakeLinePragma(lineNo)
                };
            }
            return MakeBreakStatement(lineNo);
        }

        private CodeStatement MakeBreakStatement(int lineNo)
        {
            return new CodeSnippetStatement(
                "\t\t\t\t\tbreak;" // Indenting makes the jtagloop code more readable
            )
            {
                LinePragma = MakeLinePragma(lineNo)
            };
        }

        /// <summary>
        /// The stack is created on first push, so Peek and Pop must handle a stack that was never
        /// created.
        /// </summary>
        private void PushControlFlowConstruct(ControlFlowConstruct construct)
        {
            if (m_controlFlowStack == null)
                m_controlFlowStack = new Stack<ControlFlowConstruct>();
            m_controlFlowStack.Push(construct);
        }

        /// <summary>
        /// Null means the parser is not inside any loop or SWITCH.
        /// </summary>
        private ControlFlowConstruct PeekControlFlowConstruct()
        {
            if (m_controlFlowStack == null || m_controlFlowStack.Count == 0)
                return null;
            return m_controlFlowStack.Peek();
        }

        /// <summary>
        /// The caller must pass the type it pushed; a mismatch or an empty stack trips
        /// Trace.Assert, but the popped construct is still returned.
        /// </summary>
        private ControlFlowConstruct PopControlFlowConstruct(ControlFlowType type)
        {
            Trace.Assert(m_controlFlowStack != null);
            Trace.Assert(m_controlFlowStack.Count > 0);
            var ctrl = m_controlFlowStack.Pop();
            Trace.Assert(ctrl.Type == type);
            return ctrl;
        }

        /// <summary>
        /// Pops only when the innermost construct has the given type, and otherwise leaves the
        /// stack alone. Unlike Peek, it does not test for a missing stack, so a push must have
        /// happened first.
        /// </summary>
        private void ClearControlFlowConstruct(ControlFlowType type)
        {
            if (m_controlFlowStack.Count > 0)
            {
                var ctrl = m_controlFlowStack.Peek();
                if (ctrl.Type == type)
                {
                    m_controlFlowStack.Pop();
                }
            }
        }

        /// <summary>
        /// Parses a test list condition.
        /// </summary>
        /// <param name="condition">Condition to parse.</param>
        /// <returns>Result of compiling the text of the condition.</returns>
        /// <remarks>If the <see cref="TestListCompilationState.Expression"/> is <see langword="null"/>, the state's <see cref="TestListCompilationState.Errors"/> contains a list of errors found while compiling.<br/>
        /// If <see cref="TestListCompilationState.Expression"/> is not <see langword="null"/>, <see cref="TestListCompilationState.Errors"/> may still contain a list of warnings also found while compiling.</remarks>
        public TestListCompilationState ParseCondition(RunnerCondition condition)
        {
            // The condition's name is used as the lexer filename, so error locations refer to the
            // condition.
            return ParseTestListItem(CompilerMode.Condition, condition.Name, condition.Text);
        }

        /// <summary>
        /// Parses an argument of a test list function.
        /// </summary>
        /// <param name="arg">Argument to parse.</param>
        /// <param name="function">Test list function that contains <paramref name="arg"/>.</param>
        /// <returns>Result of compiling the text of the argument.</returns>
        /// <remarks><para>If the <see cref="TestListCompilationState.Expression"/> is <see langword="null"/>, the state's <see cref="TestListCompilationState.Errors"/> contains a list of errors found while compiling.</para>
        /// <para>If <see cref="TestListCompilationState.Expression"/> is not <see langword="null"/>, <see cref="TestListCompilationState.Errors"/> may still contain a list of warnings also found while compiling.</para>
        /// <para>Variable <see cref="TestFunctionArgument.Text"/> may begin with '=' indicating that the argument text should be treated as a constant for compilation, irrespective of how <see cref="TestFunctionArgument.IsConstant"/> is set.</para></remarks>

        public TestListCompilationState ParseTestFunctionArgument(TestFunctionArgument arg, RunnerTestFunction function)
        {
            // Strips one leading '=' only; for example, "=5+1" is compiled as "5+1".
            string code = arg.Text.StartsWith("=") ? arg.Text.Substring(1) : arg.Text;
            return ParseTestListItem(CompilerMode.Argument, function.Name, code);
        }

        /// <summary>
        /// Shared path for conditions and arguments. The parser must already be in the matching
        /// mode; otherwise it throws. m_errors is not cleared here, so errors from earlier calls on
        /// the same instance are returned again.
        /// </summary>
        private TestListCompilationState ParseTestListItem(CompilerMode expectedMode, string itemName, string code)
        {
            if (m_mode != expectedMode)
            {
                throw new InvalidOperationException("Expecting compiler to be in mode " + expectedMode);
            }

            // A blank or whitespace-only item returns an error at once, without opening scopes or
            // starting the lexer.
            if (code.Trim().Length == 0)
            {
                var error = Error.FromString("The expression is empty.");
                return new TestListCompilationState(null, new[] { error });
            }

            // Reopens the main file's scope so the item can see its symbols, then adds a local
            // scope and a function scope named after the item.
            m_symbols.OpenExistingScope(new FileLocation(m_mainFilename), Visibility.Internal, ScopeType.TestList);
            m_symbols.OpenScope(new FileLocation(itemName), Visibility.Local, ScopeType.TestList);
            m_symbols.OpenScope(new FileLocation(itemName), Visibility.Function, ScopeType.TestList);

            m_lexer.StartFile(itemName, code, 1);
            CodeGen.IncludeFileUsageIdentifier = 0;
            m_currentLineNo = 1;

            var t = new LexVal();
            // Feeding this start token first tells the grammar to parse a single test-list item
            // instead of a whole file.
            Parse(XJEaseToken.TESTLISTITEM_START, t);

            ParseFile();

            // Closes every scope opened above, back to global level.
            m_symbols.CloseScopes(Visibility.Global);

            // Returns whatever m_testListItem holds after parsing, together with the accumulated
            // errors.
            return new TestListCompilationState(m_testListItem, m_errors);
        }

        /// <summary>
        /// Main entry point for circuit and device files. It opens the outer internal scope, sets
        /// up constants, parses each source in turn, finishes code generation and publishes the
        /// generated class and diagnostics to the file state.
        /// </summary>
        public void Parse()
        {
            m_symbols.OpenScope(new FileLocation(m_mainFilename), Visibility.Internal, m_mode.ToScopeType());

            switch (m_mode)
            {
            case CompilerMode.Circuit:
                SetupCircuitConstants();
                break;
            case CompilerMode.Device:
                SetupDeviceFileConstants();
                CreateDeviceFileBusSymbols();
                break;
            }

            // StartSourceFiles is lazy: the lexer is switched to the next source just before each
            // filename is yielded, so this loop must parse the file before asking for the next
            // one.
            foreach (var filename in StartSourceFiles())
            {
                // Per-file state is reset so that an unclosed block or construct in one file does
                // not leak into the next.
                m_currentLineNo = 1;
                m_holdoffDepth = 0;
                m_jtagBlockDepth = 0;
                m_swdBlockDepth = 0;
                m_controlFlowStack?.Clear();
                m_symbols.OpenScope(new FileLocation(CurrentLocation, 0), Visibility.Local, m_mode.ToScopeType());
                try
                {
                    ParseFile();
                    // Once the scope level reaches Script, the remaining files are skipped; the
                    // finally still closes this file's scope, but the include index is not
                    // advanced.
                    if (m_symbols.CurrentScope.Level >= ScopeLevel.Script)
                        break;
                }
                finally
                {
                    // Runs even when ParseFile lets an exception escape, so the file's local scope
                    // is always closed.
                    m_symbols.CloseScopes(Visibility.Internal, 0);
                }
                // The index moves on only after a file has been parsed.
                CodeGen.CurrentIncludeFileIndex++;
            }

            m_symbols.CloseScopes(Visibility.Global);

            CodeGen.OnXJEaseParsingFinished();
            m_fileState.GeneratedCode = CodeGen.Class;

            // Warnings go into the same CodeErrors list as errors, after them.
            m_fileState.Preamble.CodeErrors.AddRange(m_errors);
            m_fileState.Preamble.CodeErrors.AddRange(m_warnings);
        }

        /// <summary>
        /// Pulls tokens until the lexer returns token 0, which marks end of input. An empty source
        /// (no tokens) is accepted, but a source that ends before the grammar completes is reported
        /// as an unexpected end of file.
        /// </summary>
        private void ParseFile()
        {
            bool haveFirstToken = false;
            m_complete = false;
            // Cleared so that doc comments from the previous source are not attached to this one.
            m_lexer.FileDocs.Clear();
            try
            {
                while (true)
                {
                    try
                    {
                        var yy = m_lexer.Lex();
                        m_currentLineNo = yy.yyLineNo;
                        if (yy.Value == 0)
                        {
                            // The end token is only passed on if the grammar has not already
                            // completed.
                            if (!m_complete)
                                Parse(yy.Value, yy);
                            if (haveFirstToken && !m_complete)
                            {
                                throw new ParseException("Unexpected end of file found.");
                            }
                            break;
                        }

                        haveFirstToken = true;
                        Parse(yy.Value, yy);

                        // Error cap: a value of 0 or less disables it. With the default 50, the
                        // token that brings the count to 50 throws, and the outer catch adds one
                        // more error, so the list ends with 51 entries.
                        if ((MaxErrorCount > 0) && (m_errors.Count >= MaxErrorCount))
                        {
                            throw new ParseException("Compile errors found.");
                        }
                    }
                    catch (XJEaseLexerException exc)
                    {
                        // A lexer failure is recorded and lexing continues, so one bad token does
                        // not stop the file.
                        SyntaxError(exc);
                        // Continue parsing next token
                    }
                }

                // Compat versions and file docs are only collected when the token loop finishes
                // normally; any exception caught below skips them.
                foreach (var compatVersion in m_lexer.CompatVersions)
                {
                    m_fileState.Preamble.AddXJEaseCompatVersion(compatVersion);
                }

                if (m_lexer.FileDocs.Any())
                {
                    // The collection is located at the first doc comment's line, or 0 when the
                    // first entry is null.
                    var fileDocs = new XJEaseFileDocTagCollection() { Location = new FileLocation(CurrentLocation, m_lexer.FileDocs.FirstOrDefault()?.LineNumber ?? 0) };
                    XJEaseDoc.Parse(m_lexer.FileDocs, fileDocs, CurrentLocation);
                    // Only the doc parser's warnings are kept here.
                    fileDocs.Warnings.ForEach(w => AddWarning(w));
                }
            }
            catch (ParseFailedException)
            {
                // Can't continue parsing, because a parse error made continuation impossible
            }
            catch (InternalCompilerException exc)
            {
                // Internal failures become an error at the current location instead of escaping
                // the parser.
                var ex = new InternalCompilerError(CurrentLocation, exc);
                AddError(ex);
            }
            catch (ParseException exc)
            {
                SyntaxError(exc);
            }
            catch (XJIntegerException exc)
            {
                // Integer errors are reported with their message at the current location.
                SyntaxError(CurrentLocation, $"{exc.Message}");
            }
        }

        /// <summary>
        /// Iterator that prepares each source before yielding it: the preamble's own code first, if
        /// it has any, starting at its recorded line number, then every include file in order. An
        /// include that cannot be opened, or a module that fails to load, is reported and skipped,
        /// and the remaining includes are still processed.
        /// </summary>
        private IEnumerable<string> StartSourceFiles()
        {
            var preamble = m_fileState.Preamble;
            var ioContext = preamble.Io;

            if (preamble.HasCode())
            {
                m_lexer.StartFile(m_mainFilename, preamble.Code, preamble.CodeStartLineNumber);
                CodeGen.IncludeFileUsageIdentifier = 0;
                yield return m_mainFilename;
            }

            foreach (var includeFile in preamble.IncludeFiles)
            {
                // The lexer filename for an include is its path relative to the main file, so
                // include locations are shown relative to it.
                var relativePath = PathUtils.MakeRelative(preamble.FileName.GetAbsolutePath(), includeFile.GetAbsolutePath());

                IEnumerable<string> includeFilenames;
                // A module can supply several code sources, each started and yielded in turn; any
                // other include is lexed from a single stream.
                if (includeFile.Type == MelmeliaFileType.XjModule)
                {
                    try
                    {
                        includeFilenames = GetAllModuleXJEaseFileCode(ioContext, includeFile);
                    }
                    catch (IOException ex)
                    {
                        ReportIoFailure(ex, includeFile);
                        continue;
                    }

                    foreach (var filename in includeFilenames)
                    {
                        m_lexer.StartFile(relativePath, filename, 1);
                        yield return (string)PrepareIncludeFile(includeFile);
                    }
                }
                else
                {
                    Stream stream;
                    try
                    {
                        stream = OpenIncludeFile(includeFile);
                    }
                    catch (IOException ex)
                    {
                        ReportIoFailure(ex, includeFile);
                        continue;
                    }
                    m_lexer.StartFile(relativePath, stream);
                    yield return (string)PrepareIncludeFile(includeFile);
                }
            }
        }

        /// <summary>
        /// The module is disposed when the method returns, so its code files are copied with ToList
        /// first. A platform mismatch surfaces as an IOException, which StartSourceFiles reports as
        /// an include failure.
        /// </summary>
        private IEnumerable<string> GetAllModuleXJEaseFileCode(IIoContext ioContext, string moduleFilename)
        {
            using var module = XJModuleReader.Open(ioContext, moduleFilename);
            VerifyModulePlatform(module);
            m_circuitState.ExternalApis.ExtractApiDllsFromModule(module, module.ApiAssemblies);
            return module.CodeFiles.ToList();
        }

        private Stream OpenIncludeFile(MelmeliaFile includeFile)
        {
            return includeFile.IoContext.Open(includeFile.FileName, FileAccess.Read, true);
        }

        private void VerifyModulePlatform(XJModuleReader module)
        {
            // A module with no platform is treated as agnostic; an agnostic module is accepted on
            // any platform, and any other module must match the running platform.
            BuildPlatform platform = module.Platform;
            if (platform == BuildPlatform.None)
            {
                // Modules without platform information are treated as platform-independent
                platform = BuildPlatform.Agnostic;
            }

            if (platform != BuildPlatform.Agnostic && platform != MelmeliaVersion.Platform)
                throw new IOException($"The XJModule '{module.Filename}' is compiled for the {platform} platform, so will not work on this {MelmeliaVersion.Platform} platform.");
        }

        private void SetupCircuitConstants()
        {
            var project = m_circuitState.Project;
            // Publishes the project's name as the circuit-name symbol.
            m_symbols.CircuitName = new StringValue(project.Name);
        }

        private void SetupDeviceFileConstants()
        {
            // Only called in device mode, where CodeGen comes from the device state, which the
            // cast on the following line relies on.
            m_symbols.CreateDeviceFileBuiltins();
            m_symbols.CreateConfigVariables(m_fileState.Preamble as DeviceFile, CodeGen);
            ((DeviceCodeGenerator)CodeGen).CreateConfigFields(m_symbols.CurrentScope);
        }

        private void CreateDeviceFileBusSymbols()
        {
            // Returns without declaring anything when the preamble is not a device file.
            if (m_fileState.Preamble is not DeviceFile file) return;

            var location = new FileLocation(file.FileName);
            // Each bus becomes a variable typed as an ordered or reversed bit-array alias. ToList
            // runs the lambda at once, and a missing alias throws InternalCompilerException; since
            // this is called outside ParseFile's try, that exception leaves Parse.
            List<VariableSymbol> busVariables = file.Busses.Select(b =>
            {
                if (!m_symbols.TryGetDescriptor<TypeAliasSymbol>(PinTypes.BitArrayOrdered, location, out var orderedTypeSym))
                    throw new InternalCompilerException($"{nameof(PinTypes.BitArrayOrdered)} is not available, cannot declare bus variables.");

                if (!m_symbols.TryGetDescriptor<TypeAliasSymbol>(PinTypes.BitArrayReversed, location, out var reversedTypeSym))
                    throw new InternalCompilerException($"{nameof(PinTypes.BitArrayReversed)} is not available, cannot declare bus variables.");

                //Name busses [ordered] and [reversed] so that BSDL Adapter doesn't complain.
                PinTypes type = b.IsOrdered ? PinTypes.BitArrayOrdered : PinTypes.BitArrayReversed;

                m_symbols.TryGetDescriptor(type, location, out var descriptor);

                return new VariableSymbol(b.Name, descriptor, b);
            })
                .ToList();

            m_symbols.AddBusDeclarations(busVariables);
            ((DeviceCodeGenerator)CodeGen).CreateBusFields(busVariables);
        }

        /// <summary>
        /// Every SyntaxError overload funnels into the location-and-message form. A ParseException
        /// without a location is placed at the current location.
        /// </summary>
        private void SyntaxError(ParseException e)
        {
            if (e.Location.IsEmpty)
            {
                SyntaxError(CurrentLocation, $"{e.Message}");
            }
            else
            {
                SyntaxError(e.Location, $"{e.Message}");
            }
        }

        private void SyntaxError(FormattableString message)
        {
            SyntaxError(CurrentLocation, message);
        }

        private void SyntaxError(Exception ex)
        {
            SyntaxError(CurrentLocation, $"{ex.Message}");
        }

        /// <summary>
        /// The module line number is stripped from the location, and the category depends on the
        /// compiler mode.
        /// </summary>
        private void SyntaxError(FileLocation location, FormattableString message)
        {
            FileLocation stripped = location.StripModuleLineNumber();
            var error = new Error(GetCurrentErrorCategory(), stripped, message);
            AddError(error);
        }

        /// <summary>
        /// The error category follows the compiler mode, so the same fault is classed differently
        /// in circuit, device or test-list compilation.
        /// </summary>
        public ErrorCategory GetCurrentErrorCategory()
        {
            // check to see which errors should be given
            return m_mode.ToErrorCategory();
        }

        private void AddError(ErrorCategory category, FileLocation location, FormattableString message)
        {
            var stripped = location.StripModuleLineNumber();
            var error = new Error(category, stripped, message);
            AddError(error);
        }

        /// <summary>
        /// No error cap is applied here; ParseFile checks the count after each token.
        /// </summary>
        private void AddError(Error error)
        {
            m_errors.Add(error);
        }

        /// <summary>
        /// A lexer error with an empty location is given the parser's current location.
        /// </summary>
        private void OnLexerError(Error error)
        {
            if (error.Location.IsEmpty)
            {
                AddError(error.Modify(location: CurrentLocation));
            }
            else
            {
                AddError(error);
            }
        }

        private void EmitWarning(WarningId code, FileLocation location, params object[] args)
        {
            var warning = new XJEaseWarning(code, location, args);
            AddWarning(warning);
        }

        /// <summary>
        /// An empty location is replaced by the current location. In device mode the device file is
        /// attached as the warning's suppressor; the cast holds because only the device constructor
        /// allows Device mode.
        /// </summary>
        private void AddWarning(Warning warning)
        {
            if (warning.Location.IsEmpty)
            {
                warning = warning.Modify(location: CurrentLocation);
            }
            if (m_mode == CompilerMode.Device)
            {
                warning.SetMainWarningSuppressor(((DeviceFileState)m_fileState).DeviceFile);
            }
            m_warnings.Add(warning);
        }

        private void DeprecatedWarning(DeprecatedVersion depVer, FileLocation loc, string message)
        {
            // The warning is only emitted when the deprecated version says it should be.
            if (depVer.ShouldEmit())
            {
                EmitWarning(WarningId.XJEaseDeprecated, loc, message);
            }
        }

        private CodeLinePragma MakeLinePragma(int lineNo)
        {
            return CodeGen.MakeLinePragma(MakeLocation(lineNo));
        }

        /// <summary>
        /// Combines the current file location, which may be nested for includes, with the given
        /// line.
        /// </summary>
        private FileLocation MakeLocation(int lineNo)
        {
            // When we wrap expressions with location information, this location will be the one at runtime
            return new FileLocation(CurrentLocation, (uint)lineNo);
        }

        private CodeExpression MakeLocationExpression(int lineNo = 0)
        {
            // When we wrap expressions with location information, this location will be the one at runtime
            FileLocation location;
            // A line of 0 means the lexer's current position, giving the location from
            // CurrentLocation as it is.
            if (lineNo == 0)
            {
                location = CurrentLocation;
            }
            else
            {
                location = MakeLocation(lineNo);
            }
            return location.WrapExpression();
        }

        private void AddCompatVersion(XJEaseCompatVersion version, string description)
        {
            // The recorded version is tagged with the lexer's current compat sub-items.
            m_fileState.Preamble.AddXJEaseCompatVersion(version.ToInfo(description, m_lexer.CurrentCompatVersionSubItems));
        }

        private void CheckReadInHoldoff()
        {
            // A read inside HOLDOFF records that the code needs compat version 3.11.
            if (m_holdoffDepth > 0)
                AddCompatVersion(XJEaseCompatVersion.v3_11, "The code performs a read inside a 'HOLDOFF' block");
        }

        private SetDefault ReduceDefaultAssign(CodeExpression pinRef, CodeExpression value)
        {
            // A value of INPUT type sets the pin to input instead of driving a value.
            if (value.GetXJEaseType() == ExpressionType.Input)
            {
                return SetDefault.CreateSetDefaultInput(pinRef);
            }

            return SetDefault.CreateSetDefault(pinRef, value);
        }

        private SetDefault ReduceDefaultAssignNone(CodeExpression pinRef)
        {
            return SetDefault.CreateSetDefaultNone(pinRef);
        }

        /// <summary>
        /// Builds a list variable of defaults, adds each pin's drive value to it, then emits one
        /// SetDefault call carrying the list and the statement's location. If any pin or assignment
        /// is invalid, nothing is emitted: with two defaults where the second pin is unknown, an
        /// error is reported and the first default is dropped too.
        /// </summary>
        private List<CodeStatement> ReduceSetDefault(SetDefaultStatementInfo info)
        {
            CodeExpression locationExpr = MakeLocationExpression(info.LineNo);

            var stmts = new List<CodeStatement>(0);
            var setDefaults = AddNewStatementList<SetDefaultStatement>(stmts, "setDefaults");
            foreach (var set in info.AllDefaults)
            {
                // When the pin reference is invalid, the assignment is not checked, so at most one
                // error is reported per entry.
                if (HasInvalidPinRef(set.PinRef, info.LineNo) || HasInvalidAssignment(set.Assignment, info.LineNo))
                {
                    return new List<CodeStatement>();
                }

                CodeExpression driveValueExpr = GetDriveValueExpression(set);
                AddToList<SetDefaultStatement>(stmts, setDefaults, driveValueExpr, set.PinRef);
            }
            var setLocExpr = CodeGen.InvokeCircuitMethod(Syscalls.SetDefaultStatements.SetDefault(setDefaults, locationExpr));
            stmts.Add(setLocExpr.ToStatement());
            return stmts;
        }

        private CodeExpression GetDriveValueExpression(SetDefault set)
        {
            // Input takes priority over None; otherwise the assigned expression is used as the
            // drive value.
            if (set.IsInput)
            {
                return GetEnumExpression(DriveValue.Input);
            }

            if (set.SetNone)
            {
                return GetEnumExpression(DriveValue.None);
            }

            return set.Assignment;
        }

        private List<CodeStatement> ReduceResetDefault(int lineNo, List<CodeExpression> pinRefs)
        {
            // Any stops at the first invalid pin, so only that pin is reported and no statements
            // are emitted.
            if (HasInvalidPinRefs(pinRefs, lineNo)) return new List<CodeStatement>(0);

            var locationExpr = MakeLocationExpression(lineNo);

            var stmts = new List<CodeStatement>();
            // Pin references are gathered into one list so that a single ResetDefault call handles
            // them all.
            var resetDefaults = AddNewStatementList<StringValue>(stmts, "pinRefs");
            foreach (var pinRef in pinRefs)
            {
                AddToList<StringValue>(stmts, resetDefaults, pinRef);
            }

            var resetLocExpr = CodeGen.InvokeCircuitMethod(Syscalls.SetDefaultStatements.ResetDefault(resetDefaults, locationExpr));
            CodeExpressionStatement resetLocExprStmt = resetLocExpr.ToStatement();
            stmts.Add(resetLocExprStmt);
            return stmts;
        }

        private bool HasInvalidPinRefs(List<CodeExpression> pinRefs, int lineNo)
        {
            return pinRefs.Any(p => HasInvalidPinRef(p, lineNo));
        }

        /// <summary>
        /// Rejects non-STRING references. A constant name is also looked up in the circuit, and is
        /// accepted when a pin is found or the lookup flags it as an auto pin. Non-constant strings
        /// pass, since they can only be resolved when the code runs.
        /// </summary>
        private bool HasInvalidPinRef(CodeExpression pinRef, int lineNo)
        {
            if (pinRef.GetXJEaseType() != ExpressionType.String)
            {
                SyntaxError(MakeLocation(lineNo), $"'PinRef' argument must be a STRING.");
                return true;
            }

            if (pinRef.IsConst())
            {
                var pinName = pinRef.UnwrapConstString().Value;
                PinDescriptor pin = m_circuitQuery.FindPin(pinName, out var autoPin);
                if (pin == null && !autoPin)
                {
                    SyntaxError(MakeLocation(lineNo), $"The pin reference {pinName} could not be found.");
                    return true;
                }
            }

            return false;
        }
    }
}

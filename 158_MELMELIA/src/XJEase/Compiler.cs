/*
 * Drives compilation of one circuit's XJEase code. Circuit and device files are parsed with
 * XJEaseParser, and runner test-list conditions and function arguments become typed CodeDOM
 * expressions whose errors are relabelled for the runner screen. Function calls are resolved and
 * test devices are added to the code generator. The last step injects an InitialiseExternalApi
 * override and compiles the CompileUnit into an assembly. Every method works on the shared
 * CircuitFileState: its code generator, symbols, preamble and the project's error list.
 * CompileCsharpCode compiles whatever the code generator holds at that moment, so compiling,
 * resolving and instantiating devices must happen before it.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.ExternalApi;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Compiles the various parts of a circuit as required. Does not handle general
    /// resource management like creating or saving files.
    /// </summary>
    internal class Compiler : IDisposable
    {
        /// <summary>
        /// The compiler owns this state: Dispose disposes it as well, so it must not be used once
        /// the compiler is disposed.
        /// </summary>
        private readonly CircuitFileState m_circuit;
        /// <summary>
        /// Code generator taken from the circuit at construction; later calls use this cached
        /// reference.
        /// </summary>
        private readonly CircuitCodeGenerator m_codeGen;

        /// <summary>
        /// Errors reported by the FunctionCallResolver during ResolveFunctionCalls are forwarded to
        /// subscribers of this stream.
        /// </summary>
        public IObservable<Error> Errors => m_errors;

        private readonly Subject<Error> m_errors = new Subject<Error>();
        private bool m_isDisposed;

        /// <summary>Used to generate the names of arguments in test-lists</summary>
        private int m_testListArgumentCounter = 1;

        public Compiler(CircuitFileState circuit)
        {
            m_circuit = circuit;
            m_codeGen = circuit.CodeGenerator;
        }

        #region Dispose pattern
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The subject and circuit are released only on the first call made with disposing true.
        /// The flag is set even when disposing is false, so a later Dispose(true) would release
        /// nothing.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_errors.Dispose();
                m_circuit.Dispose();
            }

            m_isDisposed = true;
        }
        #endregion

        /// <summary>
        /// The suggested files and compat version are cleared before parsing so values from an
        /// earlier parse do not survive. The suggested files found by the symbol query are recorded
        /// only after the parse has filled the symbols.
        /// </summary>
        public void CompileCircuitCode()
        {
            m_circuit.Preamble.InvalidateSuggestedFiles();
            m_circuit.Preamble.ResetXJEaseCompatVersion();
            using (XJEaseParser parser = new XJEaseParser(m_circuit, CompilerMode.Circuit))
            {
                parser.Parse();
            }

            m_circuit.Preamble.NoteSuggestedFiles(m_circuit.SymbolQuery.GetSuggestedFiles());
        }

        /// <summary>
        /// Does the same work as CompileCircuitCode for one device file. It then also stores the
        /// device's potential test functions, looked up by file name once parsing has created its
        /// symbols.
        /// </summary>
        public void CompileDeviceCode(DeviceFileState deviceState, bool enforceErrorLimit = true)
        {
            deviceState.Preamble.InvalidateSuggestedFiles();
            deviceState.Preamble.ResetXJEaseCompatVersion();
            using (XJEaseParser parser = new XJEaseParser(m_circuit, deviceState))
            {
                if (!enforceErrorLimit)
                {        // used when loading GR with DL files
                    parser.MaxErrorCount = 0;
                }
                parser.Parse();
            }

            deviceState.DeviceFile.TestFunctions = m_circuit.SymbolQuery.GetPotentialTestFunctions(deviceState.DeviceFile.FileName.FileName);

            deviceState.Preamble.NoteSuggestedFiles(m_circuit.SymbolQuery.GetSuggestedFilesForDevice(deviceState.DeviceFile.FileName.FileName));
        }

        /// <summary>
        /// Fills the CompilationState of <paramref name="condition"/>.
        /// </summary>
        public void CompileCondition(RunnerCondition condition)
        {
            // The condition is parsed in Condition mode. The stored state always holds a non-null
            // expression, and its errors are relabelled for the runner screen.
            using (XJEaseParser parser = new XJEaseParser(m_circuit, CompilerMode.Condition))
            {
                TestListCompilationState compilationState = parser.ParseCondition(condition);
                CodeExpression? expression = compilationState.Expression;

                IEnumerable<Error> errors = compilationState.Errors;


                // A null expression means parsing failed, which must have produced errors. A
                // constant false stands in so the condition still has an expression.
                if (expression == null)
                {
                    Trace.Assert(compilationState.Errors.Any());
                    expression = new CodePrimitiveExpression(false);
                }
                else if (expression.GetXJEaseType() != Symbols.ExpressionType.Integer)
                {
                    // An expression of a non-integer type is kept, but an extra error is appended.
                    var errorsFoundWhenCompilingExpression = new Error(
                        ErrorCategory.CodeError,
                        $"Condition expressions must be of type INT");
                    errors = errors.Concat(new[] { errorsFoundWhenCompilingExpression });
                }
                // Select is deferred, so the conversion runs each time the stored error sequence
                // is enumerated.
                errors = errors.Select(e => ConvertConditionError(condition, e));

                condition.CompilationState = new TestListCompilationState(expression, errors);
            }
        }

        /// <summary>
        /// Code errors stay CodeError and every other category becomes ProjectFile. The location is
        /// replaced by the condition's name, and the error is tagged for the runner screen.
        /// </summary>
        private static Error ConvertConditionError(RunnerCondition condition, Error e)
        {
            var cat = e.Category.IsCodeError() ? ErrorCategory.CodeError : ErrorCategory.ProjectFile;
            return e.Modify(category: cat, location: new FileLocation($"Condition '{condition.Name}'")).AddScreen(ScreenId.RunnerScreen);
        }

        /// <summary>
        /// Chooses one of three paths by the text. "=x+1" is an expression, "42" for an Int
        /// argument is an integer literal, and anything else, such as "'abc", is a string literal.
        /// A type check then runs on the result of whichever path was taken.
        /// </summary>
        public void CompileTestFunctionArgument(TestFunctionArgument arg, RunnerTestFunction function)
        {
            TestListCompilationState compilationState;
            if (arg.Text.StartsWith("="))
            {
                compilationState = CompileTestFunctionArgumentExpression(arg, function);
            }
            else if (arg.Type == TestFunctionArgumentType.Int)
            {
                compilationState = CompileTestFunctionArgumentIntLiteral(arg);
            }
            else
            {
                compilationState = CompileTestFunctionArgumentStringLiteral(arg, function);
            }

            // For example, an expression that yields a string for an Int argument keeps its
            // expression but gains a mismatch error. The dummy values produced by the other
            // helpers already match the expected type, so they pass this check.
            if (compilationState.Expression.GetXJEaseType() != arg.Type.ToXJEaseType())
            {
                Error typeMismatchError = new Error(ErrorCategory.CodeError,
                    $"Argument type mismatch. Argument expression should be of type {arg.Type.ToXJEaseType().OutputFormat()}, " +
                    $"but is of type {compilationState.Expression.GetXJEaseType().OutputFormat()} instead.");
                compilationState = new TestListCompilationState(
                    compilationState.Expression,
                    compilationState.Errors.Concat(new[] {typeMismatchError}));
            }

            var errors = compilationState.Errors.Select(e => ConvertTestFunctionArgumentError(e, arg.Name));
            arg.CompilationState = new TestListCompilationState(compilationState.Expression, errors);
            // Each compile takes the next counter value, starting at 1. The counter is never reset
            // here, so ids keep rising across recompiles.
            arg.Id = m_testListArgumentCounter++;
        }

        private TestListCompilationState CompileTestFunctionArgumentExpression(TestFunctionArgument arg, RunnerTestFunction function)
        {
            using (XJEaseParser parser = new XJEaseParser(m_circuit, CompilerMode.Argument))
            {
                var compilationState = parser.ParseTestFunctionArgument(arg, function);
                // The failed expression is replaced by a dummy of the expected type, so the
                // caller's type check does not add a second error.
                if(compilationState.Expression == null)
                {
                    Trace.Assert(compilationState.Errors.Any());
                    compilationState = new TestListCompilationState(m_codeGen.DummyRight(arg.Type.ToXJEaseType()), compilationState.Errors);
                }
                else if (compilationState.Expression.GetXJEaseType() != arg.Type.ToXJEaseType() &&
                     compilationState.Errors.Any())
                {
                    // A wrong-typed expression that already has errors is also replaced, which
                    // avoids piling a mismatch error on top. A wrong-typed expression without
                    // errors is kept, so the caller reports the mismatch.
                    compilationState = new TestListCompilationState(m_codeGen.DummyRight(arg.Type.ToXJEaseType()), compilationState.Errors);
                }
                return compilationState;
            }
        }

        private TestListCompilationState CompileTestFunctionArgumentIntLiteral(TestFunctionArgument arg)
        {
            // A leading apostrophe is stripped, so "'12" is parsed as "12".
            string text = arg.Text.StartsWith(@"'") ? arg.Text.Substring(1) : arg.Text;

            // Empty or whitespace-only text yields the value 0 plus an error, so an expression is
            // still present.
            if (text.Trim().Length == 0)
            {
                var emptyStringError = new Error($"The expression is empty.");
                return new TestListCompilationState(new IntValue(0).WrapExpression(m_codeGen), new[] { emptyStringError });
            }

            if(IntValue.TryParseString(text, out var intValue))
            {
                CodeExpression argumentExpression = intValue.WrapExpression(m_codeGen);
                return new TestListCompilationState(argumentExpression, Enumerable.Empty<Error>());
            }
            else
            {
                // Text that IntValue cannot parse, e.g. "12x", also yields 0 plus an error naming
                // the text.
                var invalidIntError = new Error($"Invalid integer literal: {text}");
                return new TestListCompilationState(new IntValue(0).WrapExpression(m_codeGen), new[] { invalidIntError });
            }
        }

        private TestListCompilationState CompileTestFunctionArgumentStringLiteral(TestFunctionArgument arg, RunnerTestFunction function)
        {
            // Removes a leading apostrophe, e.g. "'abc" becomes "abc"; other text is used
            // unchanged.
            string rawText = arg.Text.StartsWith("'") ? arg.Text.Substring(1, arg.Text.Length - 1) : arg.Text;

            RegisterTestListArgumentAsPossibleSuggestedFile(arg, function);

            CodeExpression argumentExpression = new StringValue(rawText).WrapExpression(m_codeGen);
            return new TestListCompilationState(argumentExpression, Enumerable.Empty<Error>());
        }


        /// <summary>
        /// Notes the argument text as a suggested file in the circuit preamble. This happens only
        /// when the text is a valid path and it is either the first argument of the built-in RunSvf
        /// or RunStapl function or ends in one of the registered suggestion extensions.
        /// </summary>
        private void RegisterTestListArgumentAsPossibleSuggestedFile(TestFunctionArgument arg, RunnerTestFunction function)
        {
            if (!PathUtils.IsPathValid(arg.Text))
            {
                return;
            }

            if (IsBuiltinFilenameArg())
            {
                RegisterTestListArgumentFilename(arg.Text);
                return;
            }

            bool isWhatWeConsideringValidFileExtension = arg.Text.HasAnyExtension(AdditionalFileRegistration.ExtensionsForStringSuggestions);
            if (isWhatWeConsideringValidFileExtension)
            {
                RegisterTestListArgumentFilename(arg.Text);
            }


            bool IsBuiltinFilenameArg() => IsSvfFilenameArg() || IsStaplFilenameArg();

            bool IsSvfFilenameArg() => function.Name == BuiltinTestFunction.RunSvf.Name && arg.Index == 0;
            bool IsStaplFilenameArg() => function.Name == BuiltinTestFunction.RunStapl.Name && arg.Index == 0;
        }

        private void RegisterTestListArgumentFilename(string filename)
        {
            m_circuit.Preamble.NoteSuggestedFiles(new[] { filename });
        }

        /// <summary>
        /// Same relabelling as ConvertConditionError, with the location naming the argument
        /// instead.
        /// </summary>
        private static Error ConvertTestFunctionArgumentError(Error e, string name)
        {
            var location = new FileLocation($"Test function argument {name}");
            var cat = e.Category.IsCodeError() ? ErrorCategory.CodeError : ErrorCategory.ProjectFile;
            return e.Modify(category: cat, location: location).AddScreen(ScreenId.RunnerScreen);
        }

        /// <summary>
        /// Rebuilds every condition and argument of the project's test list. The method returns
        /// early when the list has neither conditions nor arguments.
        /// </summary>
        public void RecompileTestListFunctions()
        {
            var project = m_circuit.Project;
            var testList = project.TestList;
            var noConditionsAndNoFunctions =
                !testList.Conditions.Any() && !testList.AllArguments.Any();
            if (noConditionsAndNoFunctions)
            {
                return;
            }

            // Remove errors which came from the runner
            project.CodeErrors.Remove(testList.Errors.ToList());
            project.CodeErrors.Remove(testList.Warnings.ToList());

            // Remove any test list variables, pins, pass, fail, read-write signals, vecsets etc already variables weren't cleared.
            m_circuit.Symbols.RemoveAllTestListScopes();

            foreach (RunnerCondition condition in testList.Conditions)
            {
                // Each state is cleared before recompiling, so a failure inside CompileCondition
                // cannot leave an old state in place.
                condition.CompilationState = TestListCompilationState.Null;
                CompileCondition(condition);
            }

            // Flattens groups, then functions, then arguments, pairing each argument with the
            // function that owns it, as CompileTestFunctionArgument needs.
            IEnumerable<(RunnerTestFunction, TestFunctionArgument)> allArgs = testList.SelectMany(g => g.Functions).SelectMany(f => f.AllArguments, (f, a) => (f, a));
            foreach ((RunnerTestFunction function, TestFunctionArgument arg) in allArgs)
            {
                arg.CompilationState = TestListCompilationState.Null;
                CompileTestFunctionArgument(arg, function);
            }

            // Writes updated values to project testlist.
            project.TestList = testList;
        }

        public void RemoveDeviceFile(DeviceFile df)
        {
            // A device file may not have been compiled
            DeviceFileState? state = m_circuit.DeviceFiles[df];
            // Only a compiled device has a generated class and a literal module to remove. Its
            // entry in DeviceFiles and its symbols are removed either way.
            if (state != null)
            {
                m_circuit.CompileUnit.RemoveClass(state.CodeClassName);
                m_circuit.CompileUnit.LiteralResources.RemoveModule(state.CodeGenerator);
            }
            m_circuit.DeviceFiles.Remove(df);

            // We must remove the symbols as these contain the CodeFieldReferenceExpress which has a reference to the CodeGenerator.
            // The CodeGenerator is required in CircuitFileState.ResetCircuitFile which is called from Compiler.CircuitJustCreated.
            m_circuit.Symbols.RemoveDeviceFile(df);
        }

        public void ResetCircuitFile()
        {
            // The generator is reset first because the symbols are rebuilt against it. All project
            // code errors are cleared afterwards.
            m_circuit.CodeGenerator.Reset();
            m_circuit.Symbols.ResetCircuitFile(m_circuit.CodeGenerator);
            m_circuit.Project.CodeErrors.Clear();
        }

        public void ResolveFunctionCalls()
        {
            // Old resolution errors are dropped so that resolving again does not duplicate them.
            RemoveFunctionResolutionErrors();
            FunctionCallResolver resolver = new(m_circuit);
            // The subscription is made before Resolve so that no error raised during resolution is
            // missed.
            resolver.Errors.Subscribe(m_errors);
            resolver.Resolve();
        }

        private void RemoveFunctionResolutionErrors()
        {
            var project = m_circuit.Project;
            // The matches are copied to a list so the collection is not modified while it is being
            // enumerated.
            List<Error> toRemove = project.CodeErrors.Errors.Where(e => e.Category == ErrorCategory.ResolutionError).ToList();
            foreach (Error e in toRemove)
            {
                project.CodeErrors.Remove(e);
            }
        }

        public void InstantiateDeviceFiles()
        {
            // All test devices are removed and then re-added. Devices with no file, with preamble
            // errors, or with no compiled state are skipped.
            m_codeGen.RemoveAllTestDevices();
            foreach (DeviceCompileState testDevice in m_circuit.TestDevices)
            {
                DeviceFile df = testDevice.Device.DeviceFile;

                // We have made sure that all device files in m_circuit.TestDevices have been compiled successfully before this method is called and
                // the following condition is here to make sure we don't
                // run into any unexpected behaviour.
                //
                // The following are the times when device is not
                // compiled:
                // 1) It not a valid xjease file e.g has a UTF-8 BOM, has UTF-16 encoding, doesn't exist.
                // 2) Device file cannot compile e.g has code errors, get latest not run on certain device files.
                // 3) Device file cannot compile try again later e.g it depends on variable definitions in the circuit file.
                // - See Compiler.CompileCircuitCode and CircuitCodeGenerator.AddDeviceFieldRef.
                if (df == null || df.PreambleErrors.Count > 0)
                {
                    continue;
                }

                DeviceFileState? deviceState = m_circuit.DeviceFiles[df];
                if (deviceState != null)
                {
                    m_circuit.CodeGenerator.AddTestDevice(testDevice, deviceState);
                }
            }
        }

        public CompiledAssembly CompileCsharpCode(
            bool dumpCode,
            TestList testList,
            bool enableDebugging,
            CancellationToken cancellationToken
        )
        {
            // Cancellation is checked between steps, and the token is also passed into Compile.
            cancellationToken.ThrowIfCancellationRequested();
            GenerateExternalApiInitialisation();

            cancellationToken.ThrowIfCancellationRequested();
            m_codeGen.SetTestList(testList);

            cancellationToken.ThrowIfCancellationRequested();
            CompileUnit circuitUnit = m_circuit.CompileUnit;
            circuitUnit.DumpCsharpCode = dumpCode;
            circuitUnit.EnableDebugging = enableDebugging;
            return circuitUnit.Compile(cancellationToken);
        }

        /// <summary>
        /// Regenerates the InitialiseExternalApi override on the circuit class. Any existing one is
        /// removed first, so repeated compiles leave exactly one copy.
        /// </summary>
        private void GenerateExternalApiInitialisation()
        {
            CodeTypeDeclaration circuitClass = m_codeGen.Class;
            var existingInit = circuitClass.Members.OfType<CodeMemberMethod>().FirstOrDefault(m => m.Name == "InitialiseExternalApi");
            if(existingInit != null)
            {
                circuitClass.Members.Remove(existingInit);
            }

            // The return type and parameters are copied from CircuitBase by reflection, so the
            // generated override matches the base signature.
            MethodInfo? initMethodInfo = typeof(CircuitBase).GetMethod(nameof(CircuitBase.InitialiseExternalApi));
            Trace.Assert(initMethodInfo != null);

            var initMethod = new CodeMemberMethod()
            {
                Name = nameof(CircuitBase.InitialiseExternalApi),
                Attributes = MemberAttributes.Public | MemberAttributes.Override,
                ReturnType = new CodeTypeReference(initMethodInfo.ReturnType),
            };

            foreach (var parameter in initMethodInfo.GetParameters())
            {
                initMethod.Parameters.Add(new CodeParameterDeclarationExpression(parameter.ParameterType, parameter.Name));
            }

            // The external API setup statements are generated into the method before it is added
            // to the class.
            ExternalApiCompilation.GenerateInitialisationCode(m_circuit.ExternalApis, initMethod);

            circuitClass.Members.Add(initMethod);
        }
    }
}

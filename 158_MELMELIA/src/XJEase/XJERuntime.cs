using MELMELIA.Common;
using MELMELIA.Common.Streaming;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.Hwif.Runner;
using MELMELIA.PinMap.Sequences;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.Runtime.Output;
using MELMELIA.Systems.HardwareApi;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Debugger;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Runtime.Isolation;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Represents a run instance of an XJEase project.
    /// </summary>
    public class XJERuntime : IDisposable, MELMELIA.XJEase.Runtime.IOutputSource
    {
        private bool m_isDisposed;
        /// <summary>
        /// The reference is cleared on dispose so the compiled assembly is not held after the
        /// runtime ends; the Assembly property casts whatever it currently holds.
        /// </summary>
        private readonly CompiledAssemblyRef m_assembly = new CompiledAssemblyRef();
        private readonly WaveformConfig m_waveformConfig;
        private readonly XJLink m_xjlink;
        private readonly RuntimeClient m_client;
        private IXJEaseValue[] m_lastFunctionReturnArgs;
        private TaskCompletionSource<uint> m_currentFunction;
        private TaskCompletionSource<bool> m_currentCondition;
        private string m_lastConfigBoardName;
        private string m_lastConfigCptRef;
        private Scope m_lastConfigScope;

        internal CompiledAssembly Assembly => (CompiledAssembly)m_assembly;

        /// <summary>
        /// The engine that owns this runtime.
        /// </summary>
        public XJEEngine Engine { get; }

        /// <summary>
        /// The built-in variables.
        /// </summary>
        public IBuiltinVariables Builtins => m_client.Builtins;

        /// <summary>
        /// The hardware interaction layer.
        /// </summary>
        public IRuntimeHardwareInteraction Hardware => m_client.Hardware;

        /// <summary>
        /// The JTAG chain parameters in use by the current test function.
        /// </summary>
        public ChainParameters CurrentChainParameters => m_client.CurrentChainParameters;

        /// <summary>
        /// Options related to debugging.
        /// </summary>
        public DebuggingConfig DebuggingConfig { get; }

        /// <summary>
        /// A reference to an object that is performing XJEase debugging.
        /// </summary>
        public IXJEaseDebugger Debugger => m_client.Debugger;

        /// <summary>
        /// A reference to an object that is performing engine-level debugging.
        /// </summary>
        internal IDebugEngine DebugEngine => m_client.DebugEngine;

        /// <summary>
        /// Whether the runtime is currently in a session.
        /// </summary>
        public bool InSession => m_client.InSession;

        /// <summary>
        /// Whether the runtime has been disposed.
        /// </summary>
        public bool IsDisposed => m_isDisposed;

        /// <summary>
        /// Whether to perform checks related to pin mapping.
        /// </summary>
        public bool DoFirstJtagAccessChecks
        {
            get => m_client.DoFirstJtagAccessChecks;
            set => m_client.DoFirstJtagAccessChecks = value;
        }

        /// <summary>
        /// A textual summary of the test results.
        /// </summary>
        public String TestSummary => m_client.TestSummary;

        /// <summary>
        /// A list of test details
        /// </summary>
        public IEnumerable<TestDetailText> TestDetails => m_client.TestDetails;

        /// <summary>
        /// Gets or sets the JTAG configuration (protocol, clock rate, etc).
        /// <para />
        /// Must be called at session scope.
        /// </summary>
        public JtagConfiguration JtagConfig
        {
            get => m_client.JtagConfig;
            set => m_client.JtagConfig = value;
        }

        /// <summary>
        /// Gets or sets the scan waveform configuration.
        /// <para />
        /// Must be called at session scope.
        /// </summary>
        public WaveformConfig WaveformConfig
        {
            get => m_client.WaveformConfig;
            set => m_client.WaveformConfig = value;
        }

        /// <summary>
        /// The test pass count.
        /// </summary>
        public uint TestPassCount
        {
            get => m_client.TestPassCount;
            set => m_client.TestPassCount = value;
        }

        /// <summary>
        /// The test fail count.
        /// </summary>
        public uint TestFailCount
        {
            get => m_client.TestFailCount;
            set => m_client.TestFailCount = value;
        }

        /// <summary>
        /// Fired when an unhandled error occurs in an appdomain client.
        /// </summary>
        public event EventHandler FatalError;

        internal XJERuntime(XJEEngine engine, CompiledAssembly assembly, XJLink xjlink, IOutputHandler output,
            IXJEaseUserInteraction ui, CircuitConfiguration circuitConfig, JtagConfiguration jtagConfig, HardwareConfig hardwareConfig,
            DebuggingConfig debuggingConfig, WaveformConfig waveformConfig)
        {
            Engine = engine;
            m_assembly.Set(assembly);
            m_xjlink = xjlink;
            DebuggingConfig = debuggingConfig;
            m_waveformConfig = waveformConfig;
            // This must run last because CreateRuntimeClient reads Engine, m_xjlink and
            // m_waveformConfig, which are assigned above.
            m_client = CreateRuntimeClient(output, ui, circuitConfig, jtagConfig, hardwareConfig, debuggingConfig);
        }

        /// <summary>
        /// Disposes the runtime.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Implements the dispose pattern.
        /// </summary>
        /// <param name="disposing">Whether we are disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call, or a call with disposing false, skips the client and assembly
            // cleanup but still marks the runtime as disposed.
            if (!m_isDisposed && disposing)
            {
                try
                {
                    m_client?.Dispose();
                }
                finally
                {
                    // The assembly reference is cleared even when the client's Dispose throws.
                    m_assembly.Clear();
                }
            }

            m_isDisposed = true;
        }

        /// <summary>
        /// Initialises the runtime.
        /// </summary>
        internal void Initialise()
        {
            m_client.Initialise();
        }

        /// <summary>
        /// Performs an action within the hardware. This method is intended for testing purposes.
        /// </summary>
        /// <param name="action">The function to perform.</param>
        internal void AccessHardwareHandle(Action<HardwareHandle> action)
        {
            m_client.AccessHardwareHandle(action);
        }

        /// <summary>
        /// Sets the cable frequency to approximately the specified rate before any test functions.
        /// <para />
        /// Frequency must be above zero.
        /// </summary>
        public void PresetFrequency(Common.Frequency frequency)
        {
            // A zero or negative frequency is ignored silently rather than passed to the client.
            if (frequency > Common.Frequency.Zero)
                m_client.PresetFrequency(frequency);
        }

        /// <summary>
        /// Sets the cable frequency to approximately the specified rate after any test functions.
        /// <para />
        /// Frequency must be above zero.
        /// </summary>
        public void ForceSetFrequency(Common.Frequency frequency)
        {
            // As with PresetFrequency, a frequency that is not above zero is ignored without an
            // error.
            if (frequency > Common.Frequency.Zero)
                m_client.ForceSetFrequency(frequency);
        }

        /// <summary>
        /// Updates the value of the TRST pin.
        /// </summary>
        public void UpdateTrstConstants(IEnumerable<SetStep> steps)
        {
            m_client.UpdateTrstConstants(steps);
        }

        /// <summary>
        /// Executes the specified function.
        /// <para />
        /// This operation will be interrupted if <see cref="AbortRunFunction"/> is called.
        /// <para />
        /// The preferred overload is <see cref="RunFunctionAsync" />.
        /// </summary>
        /// <param name="group">The group that function belongs to.</param>
        /// <param name="function">The function to run.</param>
        /// <param name="inputs">The function input arguments.</param>
        /// <param name="outputs">The function output argument storage.</param>
        /// <param name="callStackDescription">A description of the preceeding function call stack.</param>
        /// <returns>The return code from the function.</returns>
        public uint RunFunction(RunnerTestGroup group, RunnerTestFunction function, 
            IXJEaseValue[] inputs = null, IXJEaseValue[] outputs = null, string callStackDescription = null)
        {
            var result = RunFunctionAsync(group, function, inputs, outputs, callStackDescription);
            // This blocks the calling thread until the client raises FunctionFinished, so the call
            // does not return until the function has completed or failed.
            return result.GetAwaiter().GetResult();
        }

        private static readonly IXJEaseValue[] EmptyArgs = Array.Empty<IXJEaseValue>();

        /// <summary>
        /// Executes the specified function.
        /// <para />
        /// This operation will be interrupted if <see cref="AbortRunFunction"/> is called.
        /// </summary>
        /// <param name="group">The group that function belongs to.</param>
        /// <param name="function">The function to run.</param>
        /// <param name="inputs">The function input arguments.</param>
        /// <param name="outputs">The function output argument storage.</param>
        /// <param name="callStackDescription">A description of the preceeding function call stack.</param>
        /// <returns>The return code from the function.</returns>
        public Task<uint> RunFunctionAsync(RunnerTestGroup group, RunnerTestFunction function,
            IXJEaseValue[] inputs = null, IXJEaseValue[] outputs = null, string callStackDescription = null)
        {
            inputs = inputs ?? EmptyArgs;
            // When the caller gives no output storage, a single integer slot is supplied so the
            // function's return code still has somewhere to go.
            if (outputs == null)
                outputs = new IXJEaseValue[] { default(IntValue) };

            // Only one function result is tracked at a time, so starting a second run before the
            // first finishes replaces the task that FunctionFinished will complete.
            m_currentFunction = new TaskCompletionSource<uint>();
            bool success = false;
            try
            {
                var testFunction = TestFunction.Factory.Create(group, function, inputs, outputs,
                    Engine.Preamble, Engine.SymbolTable, Engine.Preamble.TestDevices);

                // The outputs array is kept so Client_FunctionFinished can copy the returned
                // values into the caller's storage.
                m_lastFunctionReturnArgs = outputs;
                m_client.BeginRunFunction(testFunction, callStackDescription, inputs, outputs, false);
                success = true;
            }
            finally
            {
                // If creating or starting the function throws, the task is completed with 1 before
                // the exception propagates, so nothing is left waiting on a task that will never
                // finish.
                if (!success)
                    m_currentFunction.SetResult(1);
            }

            return m_currentFunction.Task;
        }

        /// <summary>
        /// Executes a XJEase code condition method.
        /// </summary>
        /// <param name="conditionName">
        /// The name of the condition method, as defined in the code, to run.
        /// </param>
        /// <returns>
        /// A <see cref="Task{TResult}"/> holding the result of the condition method.
        /// </returns>
        public Task<bool> RunConditionAsync(string conditionName)
        {
            // As with functions, only the latest condition task is tracked, and ConditionFinished
            // completes it.
            m_currentCondition = new TaskCompletionSource<bool>();
            m_client.BeginRunCondition(conditionName);
            return m_currentCondition.Task;
        }

        /// <summary>
        /// Provides information about the chain defined in the runtime. 
        /// </summary>
        /// <returns>An IChainDescription describing the chain defined in the engine</returns>
        public IChainDescription GetChainDescription()
        {
            return Engine.Preamble.Chain;
        }

        /// <summary>
        /// Aborts any currently executing runtime function.
        /// </summary>
        public void AbortRunFunction()
        {
            m_client.Stop();
        }

        /// <summary>
        /// Clears any runtime function abort.
        /// </summary>
        public void ClearAbort()
        {
            m_client.ClearStop();
        }

        /// <summary>
        /// Selects a pinmap profile by its name. Fails if the profile could not be selected.
        /// </summary>
        public void SelectProfile(String name)
        {
            m_client.SelectProfile(name);
        }

        /// <summary>
        /// Selects a chain profile by its name, setting the chain to the defined subchain.
        /// </summary>
        public void SetupSubchain(String subchainName, bool runResetSequence)
        {
            m_client.SetupSubchain(subchainName, runResetSequence, false);
        }

        /// <summary>
        /// Executes checks on the defined dynamic chain to ensure it is executing 
        /// a dynamic chain test.
        /// </summary>
        public void ValidateDynamicChain()
        {
            m_client.ValidateDynamicChain();
        }

        /// <summary>
        /// Executes a safe SVF file, if it exists.
        /// </summary>
        public void SafeBitstream()
        {
            m_client.SafeBitstream();
        }

        /// <summary>
        /// Starts an XJEase session. If already in a session does nothing.
        /// </summary>
        public void StartSession()
        {
            m_client.StartSession(null, true);
        }

		/// <summary>
		/// Starts an XJEase session. If already in a session does nothing.
		/// </summary>
        /// <param name="teleportData">Teleport data for the hardware to perform on connection.</param>
        /// <param name="resetHwConfig">
        /// True to reset the hardware back to its default mode, false to leave it in its current mode.
        /// </param>
		public void StartSession(ITeleportData teleportData, bool resetHwConfig)
        {
			m_client.StartSession(teleportData, resetHwConfig);
		}

        /// <summary>
        /// Ends an XJEase session. If not currently in a session does nothing.
        /// </summary>
        /// <param name="closeHardware">Whether to close the hardware.</param>
        public void EndSession(bool closeHardware = true)
        {
            m_client.EndSession(closeHardware);
        }

        /// <summary>
		/// Shutdown of hardware that uses an external dll that holds state.
		/// </summary>
		public void ShutdownExternalHardware()
		{
			m_client.ShutdownExternalHardware();
		}

        /// <summary>
        /// Clears the history of functions that have been executed by this instance of the engine.
        /// </summary>
        public void ClearTestFunctionHistory()
        {
            m_client.ClearTestFunctionHistory();
        }

        /// <summary>
        /// Sets the value of a global variable.
        /// </summary>
        public void SetGlobal(string symbolName, IntValue value, TestDevice device = null)
        {
            var global = FindGlobal(symbolName, device, ExpressionType.Integer);

            try
            {
                // Integer globals also pass the declared width so the client can size the value to
                // match the variable.
                m_client.SetGlobal(global.CodeName, value, global.Width, device?.Board?.Name, device?.Reference);
            }
            catch (XJEaseException ex)
            {
                // The name in the message is qualified with the device display name when the
                // variable is a device variable.
                HandleVariableSetException(ex, device != null ? $"{device.DisplayName}.{symbolName}" : symbolName);
            }
        }

        /// <summary>
        /// Sets the value of a global string variable.
        /// </summary>
        public void SetGlobal(string symbolName, StringValue value, TestDevice device = null)
        {
            var global = FindGlobal(symbolName, device, ExpressionType.String);
            try
            {
                m_client.SetGlobal(global.CodeName, value, device?.Board?.Name, device?.Reference);
            }
            catch (XJEaseException ex)
            {
                HandleVariableSetException(ex, device != null ? $"{device.DisplayName}.{symbolName}" : symbolName);
            }
        }

        private void HandleVariableSetException(XJEaseException ex, string name)
        {
            // The original exception is kept as the inner exception so the underlying cause stays
            // available.
            throw new XJEaseException($"Failed to set variable '{name}'", ex);
        }

        /// <summary>
        /// Reads the value of the specified global XJ integer variable.
        /// </summary>
        public IntValue ReadIntGlobal(string symbolName, TestDevice device = null)
        {
            var global = FindGlobal(symbolName, device, ExpressionType.Integer);
            return m_client.ReadIntGlobal(global.CodeName, device?.Board?.Name, device?.Reference);
        }

        /// <summary>
        /// Reads the value of the specified global XJ string variable.
        /// </summary>
        public StringValue ReadStringGlobal(string symbolName, TestDevice device = null)
        {
            var global = FindGlobal(symbolName, device, ExpressionType.String);
            return m_client.ReadStringGlobal(global.CodeName, device?.Board?.Name, device?.Reference);
        }

        private VariableSymbol FindGlobal(string name, TestDevice device, ExpressionType type)
        {
            // The first global that matches both the device filter and the name wins. With a null
            // device, IsForDevice decides which globals count.
            var symbol = Engine.Symbols.AllGlobals
                    .FirstOrDefault(v => v.IsForDevice(device) && v.VariableSymbol.Name == name)
                    ?.VariableSymbol;

            // Lookup fails in two distinct ways, unknown name or wrong type, and the message
            // wording changes with whether a device was given.
            if (symbol == null)
                throw new XJEaseException($"Could not find {(device != null ? "device" : "global")} variable {name}");
            if (symbol.Type != type)
                throw new XJEaseException($"{(device != null ? "Device" : "Global")} variable {name} is not the correct type");

            return symbol;
        }

        /// <summary>
        /// Adds an output handler. This receives output and test notifications
        /// from the runtime, and from the hardware driver.
        /// </summary>
        /// <param name="handler">The output handler to add.</param>
        public void AddOutputHandler(IOutputHandler handler)
        {
            m_client.AddOutputHandler(handler);
        }

        /// <summary>
        /// Removes an output handler.
        /// </summary>
        /// <param name="handler">The output handler to remove.</param>
        public void RemoveOutputHandler(IOutputHandler handler)
        {
            m_client.RemoveOutputHandler(handler);
        }

        /// <summary>
        /// Clears out all output handlers.
        /// </summary>
        public void ClearOutputHandlers()
        {
            m_client.ClearOutputHandlers();
        }

        private RuntimeClient CreateRuntimeClient(
            IOutputHandler outputHandler, 
            IXJEaseUserInteraction userInteraction,
            CircuitConfiguration circuitConfig, 
            JtagConfiguration jtagConfig,
            HardwareConfig hardwareConfig,
            DebuggingConfig debuggingConfig)
        {
            // When there is no link, serial number 0 is passed to the runtime startup.
            var runtimeStartup = new RuntimeStartup(Engine.Preamble, hardwareConfig, (uint)(m_xjlink?.SerialNumber ?? 0), 
                circuitConfig, jtagConfig, null, GetConfigValues(), Engine.ExternalDlls, m_waveformConfig);

            RuntimeClient client;

            // With debugging enabled, a debug-process client is used and its fatal errors are
            // forwarded. Otherwise an app-domain client is used and no FatalError subscription is
            // made.
            if (debuggingConfig.Enabled)
            {
                var c = new DebugProcessClient(this, (CompiledAssembly)m_assembly, runtimeStartup, outputHandler, userInteraction, Engine.SymbolTable, debuggingConfig);
                c.FatalError += Client_FatalError;
                client = c;
            }
            else
            {
                client = new AppDomainClient((CompiledAssembly)m_assembly, runtimeStartup, outputHandler, userInteraction);
            }

            // Both client kinds raise these events, and they complete the pending function and
            // condition tasks.
            client.FunctionFinished += Client_FunctionFinished;
            client.ConditionFinished += Client_ConditionFinished;

            return client;
        }

        private IEnumerable<TargetConfigValue> GetConfigValues()
        {
            var project = Engine.Preamble;

            // Each board config value is paired with its board, and values whose variable cannot
            // be resolved to a code name are dropped.
            var values = project.Boards
                .SelectMany(board => board.ConfigValues, (board, v) => (board, v))
                .Select(a => (a, codeName: GetConfigCodeName(a.board.Name, a.v)))
                .Where(a => a.codeName != null)
                .Select(a => new TargetConfigValue(a.Item1.board.Name, a.Item1.v, a.codeName));

            // The query is materialised here so GetConfigCodeName, which updates cache fields,
            // runs once during construction and not on each later enumeration.
            return values.ToList();
        }

        private string GetConfigCodeName(string boardName, ConfigValue value)
        {
            var project = Engine.Preamble;
            var symbols = Engine.SymbolTable;

            var cptRef = value.Reference;

            Scope fileScope;
            // Consecutive values for the same board and component reuse the last device-file
            // scope, which avoids a repeated device search. The cache is keyed only on the board
            // name and component reference.
            if (m_lastConfigBoardName == boardName &&
                m_lastConfigCptRef== cptRef)
            {
                fileScope = m_lastConfigScope;
            }
            else
            {
                var testDevice = project.TestDevices.FirstOrDefault(
                    td => td.NCComponent.Board.Name == boardName &&
                          td.NCComponent.Reference == cptRef);

                // Values for components that are not test devices, or that have no device file,
                // get no code name and are skipped.
                if (testDevice == null || testDevice.DeviceFile == null)
                    return null;

                fileScope = symbols.FindDeviceFileScope(testDevice.DeviceFile);
                if (fileScope == null)
                    XJEaseException.InternalCompilerError("Unable to find scope for {0}.{1}", boardName, cptRef);

                m_lastConfigBoardName = boardName;
                m_lastConfigCptRef = cptRef;
                m_lastConfigScope = fileScope;
            }

            // Config variables are looked up with internal visibility in the device file scope. An
            // unknown variable name gives null and the value is skipped.
            var symbol = fileScope.GetVariable(value.VariableName, Visibility.Internal);
            return symbol?.CodeName;
        }

        private void Client_FunctionFinished(object sender, EventArgs e)
        {
            // After disposal the client is not queried, and the pending function is completed with
            // return code 1.
            if (m_isDisposed)
            {
                m_currentFunction.TrySetResult(1);
                return;
            }

            try
            {
                var args = m_client.EndRunFunction();

                uint result = 0;
                // The return code is taken from the first output only when it is an integer, and 0
                // is used otherwise.
                if (args.Length > 0 && args[0] is IntValue)
                    result = ((IntValue)args[0]).GetValue32();

                // Only as many values as both arrays hold are copied. For example, 3 returned
                // values into 1 slot copies only the first.
                Array.Copy(args, m_lastFunctionReturnArgs, Math.Min(args.Length, m_lastFunctionReturnArgs.Length));

                m_currentFunction.TrySetResult(result);
            }
            catch (CodeExitException ex)
            {
                m_currentFunction.TrySetException(ex);
            }
            catch (XJEaseException ex)
            {
                m_currentFunction.TrySetException(ex);
            }
        }

        private void Client_ConditionFinished(object sender, EventArgs e)
        {
            // After disposal the pending condition is completed as false.
            if (m_isDisposed)
            {
                m_currentCondition.TrySetResult(false);
                return;
            }

            try
            {
                m_currentCondition.TrySetResult(m_client.EndRunCondition());
            }
            catch (XJEaseException ex)
            {
                m_currentCondition.TrySetException(ex);
            }
        }

        private void Client_FatalError(object sender, EventArgs e)
        {
            FatalError?.Invoke(this, e);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.FileDebug;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.PinMap.Sequences;
using MELMELIA.Runtime;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime.Output;
using MELMELIA.Serialization;
using MELMELIA.Threading;
using MELMELIA.Win32;
using MELMELIA.XJEase.Debugger;

namespace MELMELIA.XJEase.Runtime.Isolation
{
    /// <summary>
    /// Client side programming interface to the XJEase runtime in a separate process. See the
    /// <see cref="RuntimeServer"/> class for a full description.
    /// </summary>
    internal abstract class RuntimeClient : DeterministicMarshalByRefObject, IOutputSource
    {
        private bool m_isDisposed;
        private readonly RuntimeStartup m_startup;
        private readonly List<IOutputHandler> m_outputHandlers = new List<IOutputHandler>(2);
        /// <summary>
        /// Starts signalled, so with no function running, EndRunFunction does not block and
        /// OnServerDeath does not raise a spurious FunctionFinished.
        /// </summary>
        private readonly ManualResetEvent m_functionComplete = new ManualResetEvent(true);
        private readonly HtmlFormatterStubQueue m_formatterQueue = new HtmlFormatterStubQueue();
        protected RuntimeServer m_server;
        private readonly UserInteractionProxy m_uiWrapper;
        private IOutputHandler m_outputHandler;
        private RemoteEventStub m_sessionStartedStub;
        private ProtobufPipeServer<IoItem> m_ioPipe;
        private Thread m_ioThread;
        private Exception m_ioException;

        /// <summary>
        /// Occurs after <see cref="RuntimeServer.RunFunction"/> completes.
        /// </summary>
        public event EventHandler FunctionFinished;

        /// <summary>
        /// Occurs after <see cref="RuntimeServer.RunCondition"/> completes.
        /// </summary>
        public event EventHandler ConditionFinished;

        /// <summary>
        /// Gets the debug engine used by this client.
        /// </summary>
        internal abstract IDebugEngine DebugEngine { get; }

        public IBuiltinVariables Builtins { get; private set; }

        public IRuntimeHardwareInteraction Hardware { get; private set; }

        /// <summary>
        /// Gets the parameters of the current scan chain. Thread safe.
        /// </summary>
        public ChainParameters CurrentChainParameters
        {
            get
            {
                try
                {
                    // Returns ChainParameters.Null if the runtime raises an XJEaseException, so
                    // callers on any thread get a value instead of an exception.
                    return Remote.PerformSafeAction(() => m_server.GetCurrentChainParameters());
                }
                catch (XJEaseException)
                {
                    return ChainParameters.Null;
                }
            }
        }

        /// <summary>
        /// Gets a reference to an <see cref="IXJEaseDebugger"/> object. If no debugging console
        /// is connected, this returns a <see cref="NullXJEaseDebugger"/> instance.
        /// </summary>
        public IXJEaseDebugger Debugger { get; protected set; }

        /// <summary>
        /// Provides access to the JtagConfiguration property of the RuntimeServer class.
        /// </summary>
        public JtagConfiguration JtagConfig
        {
            get
            {
                return Remote.PerformSafeAction(() => m_server.JtagConfig);
            }
            set
            {
                Remote.PerformSafeAction(() => m_server.JtagConfig = value);
            }
        }

        /// <summary>
        /// Provides access to the WaveformConfig property of the RuntimeServer class.
        /// </summary>
        public WaveformConfig WaveformConfig
        {
            get
            {
                return Remote.PerformSafeAction(() => m_server.WaveformConfig);
            }
            set
            {
                Remote.PerformSafeAction(() => m_server.WaveformConfig = value);
            }
        }

        /// <summary>
        /// Provides access to the TestPassCount property of the RuntimeServer class.
        /// </summary>
        public uint TestPassCount
        {
            get
            {
                return Remote.PerformSafeAction(() => m_server.TestPassCount);
            }
            set
            {
                Remote.PerformSafeAction(() => m_server.TestPassCount = value);
            }
        }

        /// <summary>
        /// Provides access to the TestFailCount property of the RuntimeServer class.
        /// </summary>
        public uint TestFailCount
        {
            get
            {
                return Remote.PerformSafeAction(() => m_server.TestFailCount);
            }
            set
            {
                Remote.PerformSafeAction(() => m_server.TestFailCount = value);
            }
        }

        /// <summary>
        /// Determines whether the current thread holds the session lock
        /// </summary>
        public bool InSession
        {
            get
            {
                try
                {
                    // Only XJEaseRuntimeException means "not in session". Other failures still
                    // propagate.
                    return Remote.PerformSafeAction(() => m_server.InSession);
                }
                catch (XJEaseRuntimeException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// See <see cref="RuntimeServer.DoFirstJtagAccessChecks"/>.
        /// </summary>
        public bool DoFirstJtagAccessChecks
        {
            get
            {
                return Remote.PerformSafeAction(() => m_server.DoFirstJtagAccessChecks);
            }
            set
            {
                Remote.PerformSafeAction(() => m_server.DoFirstJtagAccessChecks = value);
            }
        }

        /// <summary>
        /// Gets the summary of the test from the most recent test function executed.
        /// </summary>
        public string TestSummary { get; private set; }

        /// <summary>
        /// Gets the details of the test from the most recent test function executed.
        /// </summary>
        public IEnumerable<TestDetailText> TestDetails => m_testDetails;
        private List<TestDetailText> m_testDetails;

        /// <summary>
        /// Initialises the class defaults.
        /// </summary>
        static RuntimeClient()
        {
            try
            {
                // A lease is renewed by one minute on each call and lasts one minute when idle.
                // Expired leases are checked every 10 seconds. These settings can only be applied
                // once per process, so a second attempt raises RemotingException, which is logged
                // and ignored.
                LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(10);
                LifetimeServices.RenewOnCallTime = TimeSpan.FromMinutes(1);
                LifetimeServices.LeaseTime = TimeSpan.FromMinutes(1);
            }
            catch (RemotingException exc)
            {
                // This cannot be called multiple times.
                OutputSource.Error.WriteLine($"Failed to configure remoting lease time: {exc.Message}");
            }
        }

        /// <summary>
        /// Prepares the client to run an XJEase session.
        /// </summary>
        /// <param name="startup">The setup arguments for the runtime.</param>
        /// <param name="outputHandler">The initial output handler to use; may be <c>null</c>.</param>
        /// <param name="userInteraction">Provides a mechanism for the runtime to request user input
        /// at certain points from a GUI (e.g. plugging a cable in.).</param>
        protected RuntimeClient(
            RuntimeStartup startup, IOutputHandler outputHandler, IXJEaseUserInteraction userInteraction)
        {
            // userInteraction is required because it is wrapped and passed to the server during
            // Initialise.
            Guard.AgainstNull(userInteraction, nameof(userInteraction));

            m_startup = startup;
            m_outputHandler = outputHandler ?? new NullOutputHandler();
            m_uiWrapper = WrapUserInteraction(userInteraction);

            // Adding through AddOutputHandler rebuilds m_outputHandler from the list, replacing
            // the value assigned above.
            if (outputHandler != null)
                AddOutputHandler(outputHandler);

            Debugger = new NullXJEaseDebugger();
        }

        /// <summary>
        /// Initialises the client
        /// </summary>
        public abstract void Initialise();

        protected override void Dispose(bool disposing)
        {
            // Dispose is idempotent. A second call does nothing.
            if (m_isDisposed)
                return;

            // Finaliser path. Other managed and remote objects may already be gone, so only the
            // base cleanup runs.
            if (!disposing)
            {
                base.Dispose(false);
                m_isDisposed = true;
                return;
            }

            // Order matters. Formatter stubs finish first, then hardware is released, then the
            // event is unhooked before its stub is disposed, and the server is disposed last even
            // if unhooking fails. A runtime that has already ended is tolerated.
            try
            {
                // Give the HTML formatter stubs a chance to finish writing before we
                // tear them away.
                m_formatterQueue.WaitForCompletion(TimeSpan.FromSeconds(1));

                (Hardware as IDisposable)?.Dispose();

                if (m_server != null)
                {
                    try
                    {
                        if (m_sessionStartedStub != null)
                        {
                            try
                            {
                                m_server.SessionStarted -= m_sessionStartedStub.Handler;
                            }
                            finally
                            {
                                m_sessionStartedStub.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        m_server.Dispose();
                    }
                }
            }
            catch (AppDomainUnloadedException)
            {
                // The runtime has already terminated
            }
            catch (RemotingException)
            {
                // Nothing. The RuntimeServer may have already ended.
            }

            try
            {
                // The IO thread is joined before the pipe is disposed, so HandleIo is never
                // reading a disposed pipe. Join returns once ReadItems ends or an Eof item is
                // read.
                m_ioThread?.Join();
                m_ioPipe?.Dispose();
                m_uiWrapper?.Dispose();
                m_functionComplete?.Dispose();
            }
            finally
            {
                base.Dispose(true);
            }
            m_isDisposed = true;
        }

        /// <summary>
        /// Every object marshalled to the runtime is listed here so the base class can disconnect
        /// it on dispose.
        /// </summary>
        protected override IEnumerable<MarshalByRefObject> NestedMarshalByRefObjects
        {
            get
            {
                foreach (var baseNested in base.NestedMarshalByRefObjects)
                    yield return baseNested;
                if (m_sessionStartedStub != null)
                    yield return m_sessionStartedStub;
                yield return m_uiWrapper;
                if (Hardware is MarshalByRefObject hwInteraction)
                    yield return hwInteraction;
            }
        }

        protected void CompleteInitialisation(IntPtr targetProcess)
        {
            // Enumerating XJLink.All starts device discovery early. Only the side effect matters
            // here.
            int sampleCount = XJLink.All.Count(); // Start XJLink enumeration in a separate thread
            // The current AppDomain's file debug configuration is passed to the runtime. Its mode
            // decides whether simulated IO is forwarded.
            var transferStartup = m_startup.Update(
                null, null, FileDebugSystem.GetConfigForAppdomain(), null);
            // Simulated IO is forwarded only in simulation mode.
            if (transferStartup.FileDebugConfig.Mode == FDMode.Sim)
                SetupSimForwarding();

            Builtins = new IsolatedBuiltinVariables(m_server);
            // The IO thread is started before Initialise hands the pipe's client handle to the
            // server, so output written as soon as the server starts is already being read.
            m_ioPipe = new ProtobufPipeServer<IoItem>(targetProcess);
            m_ioThread = new Thread(HandleIo) { Name = "XJEaseIo" };
            m_ioThread.Start();
            Remote.PerformSafeAction(() =>
            {
                m_server.Initialise(m_ioPipe.ClientHandle, m_uiWrapper);
                TransferStartupState(transferStartup, targetProcess);
                // The SessionStarted subscription is made last, after setup is complete, and is
                // undone in Dispose before the stub is disposed.
                m_sessionStartedStub = new RemoteEventStub(OnSessionStarted);
                m_server.SessionStarted += m_sessionStartedStub.Handler;
            });
        }

        /// <summary>
        /// Called when the runtime process has died. The remote wrappers are replaced with null
        /// objects so later calls do not fail with unexplained InvalidOperationException errors.
        /// </summary>
        protected void OnServerDeath()
        {
            // Prevent further access to the client using the dead remoting objects, which
            // give an InvalidOperationException when used (with no explanation)
            (Hardware as IDisposable)?.Dispose();
            Hardware = NullRuntimeHardwareInteraction.Instance;
            // A function still running is completed locally with code 1 and no summary or details,
            // so TestDetails becomes an empty list.
            Builtins = NullBuiltinVariables.Instance;
            // Wake up anything waiting on function completion to save them waiting forever, and
            // allow a runtime error to be raised.
            if (m_functionComplete.WaitOne(0) == false)
                OnFunctionFinished(IoItem.CreateFunctionFinished(1, null, null));
        }

        #region XJEase API

        /// <summary>
        /// Start an XJEase session. Creates a session lock and starts the scan chain.
        /// </summary>
        /// <param name="teleportData">The <see cref="ITeleportData"/> object to use to configure
        /// the hardware.</param>
        /// <param name="resetHwConfig">Specifies whether <see cref="RuntimeBindings.HwConfig"/>
        /// should be reset. This would be <c>false</c> if the current config is already correct or
        /// when the client will reset it themselves (e.g. on jtag interface).</param>
        public virtual void StartSession(ITeleportData teleportData, bool resetHwConfig)
        {
            Remote.PerformSafeAction(() => m_server.StartSession(teleportData, resetHwConfig));
        }

        /// <summary>
        /// Raised by the server through a remote event stub, so it runs on a remoting thread and
        /// not on the caller's thread.
        /// </summary>
        protected virtual void OnSessionStarted()
        {
            // Disable the queue as soon as possible as we don't want it dequeueing any
            // further items.
            m_formatterQueue.Clear();
            m_formatterQueue.Enabled = false;
        }

        /// <summary>
        /// End the current session. Pushes TRST low, adds a fixed delay and releases the session lock.
        /// </summary>
        /// <param name="closeHardware">Specifies whether to close hardware. Can be set to true
        /// internally in the client if a restart is required.</param>
        public virtual void EndSession(bool closeHardware)
        {
            // Queueing is re-enabled before the server ends the session, so formatted output
            // produced during shutdown is already queued.
            OnSessionEnd();
            Remote.PerformSafeAction(() => m_server.EndSession(closeHardware));
        }

        /// <summary>
        /// Shuts down any external hardware (currently only line driver boards are affected)
        /// </summary>
        public void ShutdownExternalHardware()
        {
            Remote.PerformSafeAction(() => m_server.ShutdownExternalHardware());
        }

        protected virtual void OnSessionEnd()
        {
            // Start queueing HTML output here so we know we won't be unsynchronised when running
            // the next test (i.e. it won't (shouldn't) be reordered in the console).
            m_formatterQueue.Enabled = true;
        }

        /// <summary>
        /// Clears the test function history stored by the runtime
        /// </summary>
        public void ClearTestFunctionHistory()
        {
            Remote.PerformSafeAction(() => m_server.ClearTestFunctionHistory());
        }

        /// <summary>
        /// Executes an action in a lock, with the supplied hardware handle if there are scan ports to lock
        /// </summary>
        /// <param name="action">The action to execute</param>
        public void AccessHardwareHandle(Action<HardwareHandle> action)
        {
            Remote.PerformSafeAction(() => m_server.AccessHardwareHandle(action));
        }

        /// <summary>
        /// Sets the frequency using a command in the usual way, assuming
        /// a session is already in progress. This runs in the 'id' function
        /// and so has a scan chain available.
        /// This function does not attempt to set the clock.
        /// </summary>
        /// <param name="frequency">The frequency to set</param>
        public void PresetFrequency(Frequency frequency)
        {
            Remote.PerformSafeAction(() => m_server.PresetFrequency(frequency));
        }

        /// <summary>
        /// Sets the frequency using a command in the usual way,
        /// ignoring whether or not the session is started
        /// This runs in the 'id' function and so has a scan chain available.
        /// This function will also attempt to set the clock.
        /// </summary>
        /// <param name="frequency">The frequency to set</param>
        public void ForceSetFrequency(Frequency frequency)
        {
            Remote.PerformSafeAction(() => m_server.ForceSetFrequency(frequency));
        }

        /// <summary>
        /// Update the TRST settings from the outside as they can change
        /// </summary>
        /// <param name="steps">The steps to execute to setup the TRST level</param>
        public void UpdateTrstConstants(IEnumerable<SetStep> steps)
        {
            Remote.PerformSafeAction(() => m_server.UpdateTrstConstants(steps));
        }

        /// <summary>
        /// Selects the profile to be used when clocking
        /// </summary>
        /// <param name="name">The name of the profile to use</param>
        public void SelectProfile(string name)
        {
            Remote.PerformSafeAction(() => m_server.SelectProfile(name));
        }

        /// <summary>
        /// Configures the chain state for a subchain
        /// </summary>
        /// <param name="subchainName">The name of the subchain to configure.</param>
        /// <param name="runResetSequence">If <c>true</c>, the subchain reset procedure is
        /// run, otherwise it is not. It may be <c>false</c> if the runtime already knows the
        /// JTAG states (for instance if it has not changed since last time).</param>
        /// <param name="breakImmediately">If <c>true</c>, the subchain is setup then a
        /// <see cref="DebugBreakException"/> is thrown. This gives a debugging opportunity
        /// before any JTAG operations are performed in a function.</param>
        public virtual void SetupSubchain(string subchainName, bool runResetSequence,
                                          bool breakImmediately = false)
        {
            Remote.PerformSafeAction(() => m_server.SetupSubchain(subchainName, runResetSequence,
                                                                  breakImmediately));
        }

        /// <summary>
        /// Validates the currently connected (or in sim the example) dynamically chainged based
        /// on IDCODE scanning and JTAG header info.
        /// </summary>
        public void ValidateDynamicChain()
        {
            Remote.PerformSafeAction(() => m_server.ValidateDynamicChain());
        }

        /// <summary>
        /// Puts the current scan chain into a safe state.
        /// </summary>
        public void SafeBitstream()
        {
            Remote.PerformSafeAction(() => m_server.SafeBitstream());
        }

        /// <summary>
        /// Run a specified XJEase function with the supplied inputs. A session must be in progress
        /// (see the <see cref="StartSession"/> method). Multiple tests may be run within one
        /// session to avoid setup time. This call returns immediately. Call
        /// <see cref="EndRunFunction"/> to wait for completion.
        /// </summary>
        /// <param name="test">The <see cref="TestFunction"/> to run.</param>
        /// <param name="callStackDescription">A description of the current call stack in XJEase
        /// code. e.g. <em>"function_a(try_this_value) @ atest.xje:13 -> function_b(-watch) @
        /// atest.xje:25 -> this_function(-id)"</em></param>
        /// <param name="inputs">An array of XJEase values representing the input parameters.</param>
        /// <param name="outputs">An array of pointers to XJEase values where the first outputs
        /// should be written to. If this is <c>null</c>, no attempt will be made to write to
        /// output variables.</param>
        /// <param name="breakImmediately">If <c>true</c>, <see cref="TestFunction.Execute"/> will
        /// throw a <see cref="DebugBreakException"/> immediately before executing any code.
        /// Combined with the debugger pass-through code, this allows the console
        /// to break into the correct environment before stepping begins.</param>
        public virtual void BeginRunFunction(TestFunction test, string callStackDescription,
                                             IXJEaseValue[] inputs = null, IXJEaseValue[] outputs = null,
                                             bool breakImmediately = false)
        {
            // Clear the error from the previous run so only failures seen during this run are
            // reported by EndRunFunction.
            m_ioException = null;
            // Reset before the remote call, never after. The FunctionFinished item can arrive on
            // the IO thread before BeginRunFunction returns, and resetting afterwards would wipe
            // that signal and leave EndRunFunction waiting forever.
            m_functionComplete.Reset();

            Remote.PerformSafeAction(() => m_server.BeginRunFunction(test, callStackDescription,
                                                                     inputs, outputs, breakImmediately));
        }

        /// <summary>
        /// Wait for the currently running test to complete. After this call, the
        /// <see cref="TestSummary"/> and <see cref="TestDetails"/> properties are updated with
        /// the results.
        /// </summary>
        /// <returns>The output values of the test.</returns>
        public virtual IXJEaseValue[] EndRunFunction()
        {
            // Wait for the FunctionFinished item from the IO pipe first, so TestSummary and
            // TestDetails hold this run's results before the outputs are fetched from the server.
            m_functionComplete.WaitOne();
            var result = Remote.PerformSafeAction(() => m_server.WaitForXjeaseFunction());

            // Errors raised while handling pipe items on the IO thread are reported here on the
            // caller's thread. XJEase exceptions keep their type and other exceptions are wrapped.
            if (m_ioException != null)
            {
                if (m_ioException is XJEaseException xjeaseExc)
                    xjeaseExc.Rethrow();
                else
                    throw new XJEaseException($"Execution failed: {m_ioException.Message}", m_ioException);
            }

            return result;
        }

        /// <summary>
        /// Runs a conditional expression.
        /// </summary>
        /// <param name="conditionName">The name of the conditional expression to run.</param>
        public virtual void BeginRunCondition(string conditionName)
        {
            m_ioException = null;
            m_functionComplete.Reset();

            Remote.PerformSafeAction(() => m_server.BeginRunCondition(conditionName));
        }

        /// <summary>
        /// Waits for the conditional expression to complete.
        /// </summary>
        /// <returns>Returns the result of the conditional expression.</returns>
        public virtual bool EndRunCondition()
        {
            var result = Remote.PerformSafeAction(() => m_server.WaitForCondition());

            if (m_ioException != null)
                m_ioException.Rethrow();

            return result;
        }

        /// <summary>
        /// Sends a stop signal to cancel an operation currently running within the
        /// <see cref="RuntimeServer"/>.
        /// </summary>
        public virtual void Stop()
        {
            // Stop after Dispose is ignored, because the server may already be released.
            if (!m_isDisposed)
                Remote.PerformSafeAction(() => m_server.Stop());
        }

        /// <summary>
        /// Clears the stop command. This must be called before a <see cref="Stop"/> signal has
        /// had time to take effect.
        /// </summary>
        public virtual void ClearStop()
        {
        }

#endregion

        #region Output redirection

        protected void TextOutput(OutputTextType type, OutputFormatSettings format, string text)
        {
            // The lock is on the handler list, so m_outputHandler cannot be swapped by
            // OnOutputHandlersChanged while output from the IO thread is being written.
            lock (m_outputHandlers)
                m_outputHandler.TextOutput(type, format, text);
        }

        protected void FormattedOutput(IHtmlFormatter formatter)
        {
            lock (m_outputHandlers)
                m_outputHandler.FormattedOutput(formatter);
        }

#endregion

        public void SetGlobal(string symbolName, IntValue value, uint width,
                              string board = null, string device = null)
        {
            // setDefault is false, so only the current value changes and the global's default is
            // left alone.
            Remote.PerformSafeAction(() =>
                m_server.WriteGlobal(new GlobalFieldKey(symbolName, board, device),
                                     value, width, isBuiltin: false));
        }

        public void SetGlobal(string symbolName, StringValue value,
                              string board = null, string device = null)
        {
            Remote.PerformSafeAction(() =>
                m_server.WriteGlobal(new GlobalFieldKey(symbolName, board, device),
                                     value, isBuiltin: false));
        }

        public IntValue ReadIntGlobal(string symbolName, string board = null,
                                      string device = null)
        {
            return Remote.PerformSafeAction(() => 
                m_server.ReadIntGlobal(new GlobalFieldKey(symbolName, board, device)));
        }

        public StringValue ReadStringGlobal(string symbolName, string board = null,
                                            string device = null)
        {
            return Remote.PerformSafeAction(() =>
                m_server.ReadStringGlobal(new GlobalFieldKey(symbolName, board, device)));
        }

        public void AddOutputHandler(IOutputHandler handler)
        {
            lock (m_outputHandlers)
            {
                m_outputHandlers.Add(handler);
                OnOutputHandlersChanged();
            }
        }

        public void RemoveOutputHandler(IOutputHandler handler)
        {
            lock (m_outputHandlers)
            {
                m_outputHandlers.Remove(handler);
                OnOutputHandlersChanged();
            }
        }

        public void ClearOutputHandlers()
        {
            lock (m_outputHandlers)
            {
                m_outputHandlers.Clear();
                OnOutputHandlersChanged();
            }
        }

        /// <summary>
        /// Always called under the m_outputHandlers lock. With 0 handlers a NullOutputHandler is
        /// used, with 1 handler it is called directly, and with 2 or more a MulticastOutputHandler
        /// wraps the list.
        /// </summary>
        private void OnOutputHandlersChanged()
        {
            if (m_outputHandlers.Count == 0)
                m_outputHandler = new NullOutputHandler();
            else if (m_outputHandlers.Count == 1)
                m_outputHandler = m_outputHandlers[0];
            else
                m_outputHandler = new MulticastOutputHandler(m_outputHandlers);
        }

        private void TransferStartupState(RuntimeStartup startup, IntPtr targetProcess)
        {
            // Built on the calling thread before the dedicated thread starts, so that thread only
            // captures the finished list.
            var externalBoardTypesRequired = BoardTypePlugins.LoadedPlugins.ToList();

            // Run the setup on a dedicated thread with the required stack size and block
            // until it has completed.
            try
            {
                var myTask = new DedicatedThreadTask(() =>
                {
                    using (var pipe = new AnonymousPipeServerStream(PipeDirection.Out))
                    {
                        // An anonymous pipe handle is only valid in its own process, so it is
                        // duplicated into the runtime process before being passed to StartSetup.
                        var clientHandle = Handles.DuplicateHandle(pipe.ClientSafePipeHandle.DangerousGetHandle(), targetProcess);
                        Remote.PerformSafeAction(() => m_server.StartSetup(clientHandle, externalBoardTypesRequired));
                        // Closed only after StartSetup has returned, so the server already holds
                        // its duplicated handle. Closing this copy means the stream breaks when
                        // the server end closes, instead of staying open because this process
                        // still holds a reader.
                        pipe.DisposeLocalCopyOfClientHandle();
                        // The startup state is written after the server has been told about the
                        // pipe. The server is the only reader.
                        startup.Serialize(pipe);
                    }
                })
                {
                    // Serialising the startup state needs more stack than a default thread
                    // provides.
                    MaxStackSize = RuntimeStartup.RequiredStackSize,
                };
                // Blocks until setup finishes. Failures come back wrapped in an
                // AggregateException.
                myTask.Run().Wait();

                // Hardware is only wrapped once CompleteSetup has run, so m_server.Hardware is
                // read after setup.
                Remote.PerformSafeAction(() =>
                {
                    m_server.CompleteSetup();
                    Hardware = new ClientRuntimeHardwareInteraction(m_server.Hardware);
                });
            }
            catch (AggregateException setupException)
            {
                // An IOException becomes an XJEaseException, thrown straight out of Handle. Any
                // other inner exception returns false, so it is rethrown inside a new
                // AggregateException.
                setupException.Handle(ex =>
                {
                    if (ex is System.IO.IOException ioExc)
                    {
                        throw new XJEaseException(
                            $"Failed to start runtime: {ioExc.Message}", ioExc);
                    }
                    return false;
                });
            }
            catch (System.IO.IOException ioExc)
            {
                throw new XJEaseException(
                    $"Failed to start runtime: {ioExc.Message}", ioExc);
            }
        }

        private void HandleIo()
        {
            // Each item is handled independently. A failing item is recorded and the loop
            // continues, so a bad item cannot stop later FunctionFinished items from signalling
            // completion.
            foreach (var item in m_ioPipe.ReadItems())
            {
                try
                {
                    switch (item.Type)
                    {
                        case IoItemType.Text:
                            // An item without an output type uses the enum's default value.
                            TextOutput(item.OutputType.GetValueOrDefault(), item.Format, item.Text);
                            break;

                        case IoItemType.Formatted:
                            HandleFormattedOutput(item.Formatter);
                            break;

                        case IoItemType.FunctionFinished:
                            OnFunctionFinished(item);
                            break;

                        case IoItemType.ConditionFinished:
                            OnConditionFinished();
                            break;

                        case IoItemType.Eof:
                            return;
                    }
                }
                catch (Exception exc)
                {
                    // Only capture the first one
                    if (m_ioException == null)
                        m_ioException = exc;
                }
            }
        }

        private UserInteractionProxy WrapUserInteraction(IXJEaseUserInteraction ui) => new UserInteractionProxy(ui);

        private unsafe void SetupSimForwarding()
        {
            Remote.PerformSafeAction(() => m_server.SimIo = ForwardSimIo);
        }

        private unsafe void ForwardSimIo(uint outSize, byte* outData, uint inSize, byte* inData)
        {
        }

        private void HandleFormattedOutput(HtmlFormatterStub formatter)
        {
            // The stub is given the server so it can call back for its content, and it is queued
            // so Dispose can wait for it to finish.
            formatter.Server = m_server;
            m_formatterQueue.Add(formatter);
            FormattedOutput(formatter);
        }

        protected virtual void OnFunctionFinished(IoItem item)
        {
            // A missing details list becomes an empty list, so TestDetails is never null once any
            // function has finished.
            TestSummary = item.FunctionTestSummary;
            if (item.FunctionTestDetails == null)
                m_testDetails = new List<TestDetailText>();
            else
                m_testDetails = item.FunctionTestDetails.Select(d => (TestDetailText) d).ToList();

            // The wait handle is set before the event is raised, so handlers that call
            // EndRunFunction do not block.
            m_functionComplete.Set();

            FunctionFinished?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnConditionFinished()
        {
            ConditionFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}

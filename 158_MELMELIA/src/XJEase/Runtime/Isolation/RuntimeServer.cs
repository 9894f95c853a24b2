/*
 * Loads a compiled XJEase assembly and runs its test functions and conditions for a controlling
 * process, reporting back over an anonymous pipe. Setup happens in two steps: StartSetup reads a
 * serialized RuntimeStartup on a dedicated thread, and CompleteSetup joins that read and builds
 * the IO context, hardware interaction and app domain hooks. StartSession creates the generated
 * circuit through reflection. Each run (function, condition, profile, subchain) executes on a
 * fresh dedicated thread, and a continuation writes a completion item to the IO pipe. Errors
 * raised on that thread are stored in m_executionException and rethrown on the thread that waits,
 * while Stop cancels the run and, after a timeout, aborts it. Bus access overrides lock net
 * drivers or inputs before a function runs and release them when it completes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.FileDebug;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime.Output;
using MELMELIA.Serialization;
using MELMELIA.Threading;
using MELMELIA.PinMap.Sequences;
using MELMELIA.XJEase.Compilation.ExternalApi;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime.Isolation
{
    internal class RuntimeServer : DeterministicMarshalByRefObject, ISnippetServer
    {
        /// <summary>
        /// Stop waits this long for the worker task before aborting its thread.
        /// LastDitchWaitForRunningFunction waits this plus 500 ms (2.5 s in total), so an abort
        /// begun by Stop has time to finish first.
        /// </summary>
        private static readonly TimeSpan FunctionAbortTimeout = TimeSpan.FromSeconds(2);

        private readonly string m_assemblyPath;
        /// <summary>
        /// Loaded once by the constructor. SetupTarget takes the "Generated.Circuit" type and the
        /// constant resources from it for every new session.
        /// </summary>
        private Assembly m_assembly;
        private readonly IServerLog m_log;
        /// <summary>
        /// Created by Initialise. Function and condition completion items are written here, and
        /// both completion paths check Disposed before writing.
        /// </summary>
        private ProtobufPipeClient<IoItem> m_ioPipe;
        private SerializingOutputHandler m_output;
        /// <summary>
        /// Set by StartSetup and joined and cleared by CompleteSetup, so CompleteSetup must come
        /// after StartSetup.
        /// </summary>
        private Task m_transferTask;
        /// <summary>
        /// Filled only when the state transfer finishes. Members that read it need StartSetup and
        /// CompleteSetup first. The JtagConfig and WaveformConfig setters replace it with the
        /// result of Update, so new values reach the next target that is built.
        /// </summary>
        private RuntimeStartup m_startup;
        /// <summary>
        /// Aliases of external API assemblies that have loaded in this domain. The list outlives
        /// sessions, so SetupTarget can initialise those APIs on each new target even though an
        /// assembly that loaded earlier raises no new load event.
        /// </summary>
        private List<string> m_loadedExternalApis;
        private bool m_isDisposed;
        private readonly DisposeCollection m_disposeItems = new DisposeCollection();
        private readonly FormatterCollection m_formatters = new FormatterCollection();
        /// <summary>
        /// Creation is deferred until the value is first read. EndSession disposes the value only
        /// if it was created, then installs a fresh lazy for the next session.
        /// </summary>
        private Lazy<RootIoContext> m_ioContext;
        private ServerRuntimeHardwareInteraction m_hardware;
        /// <summary>
        /// Frequency set through PresetFrequency or ForceSetFrequency. SetupTarget applies it to
        /// each new target, and EndSession clears it.
        /// </summary>
        private Frequency? m_tckFreqOverride;
        /// <summary>
        /// Generated circuit for the current session, or null between sessions. Every assignment
        /// also updates m_globals.Target so globals see the same circuit.
        /// </summary>
        private CircuitBase m_target;
        /// <summary>
        /// Snapshot of the external hardware on the last target. ShutdownExternalHardware can still
        /// reach these boards after EndSession has disposed the target.
        /// </summary>
        private List<IExternalHardware> m_externalHardware;
        /// <summary>
        /// Token source handed to the target as its cancellation token. Cancelling it also tries to
        /// abort a running TRST pulse. RunXjeaseThread replaces it once it has been cancelled.
        /// </summary>
        private CancellationTokenSource m_cancelExecution;
        /// <summary>
        /// Non-null while a run is outstanding. PrepareRunCode uses it to refuse a second
        /// concurrent run, and WaitForExecutionCompletion clears it.
        /// </summary>
        private DedicatedThreadTask m_executionThread;
        /// <summary>
        /// First set to the worker task, then replaced by its continuation that writes the
        /// completion item. Waiting on it therefore covers both the run and the notification.
        /// </summary>
        private Task m_executionTask;
        /// <summary>
        /// Background join started by Stop. WaitForExistingStop waits on it and clears it once that
        /// wait succeeds.
        /// </summary>
        private Task m_stopTask;
        /// <summary>
        /// Static, so thread name numbers are unique across every server instance in the domain.
        /// Incremented with Interlocked before each run.
        /// </summary>
        private static int m_executionThreadCounter;
        /// <summary>
        /// Error captured on the worker thread and rethrown by WaitForXjease on the caller's
        /// thread. Several paths store a new error only when none is already set, so the first
        /// error is kept.
        /// </summary>
        private XJEaseException m_executionException;
        /// <summary>
        /// Last unhandled exception reported by the app domain. WaitForXjease reports it only when
        /// there is no execution error, and RunXjeaseThread resets it.
        /// </summary>
        private Exception m_asyncException;
        /// <summary>
        /// The caller's outputs array. The invoked method fills it in place, WaitForXjeaseFunction
        /// returns it, and GatherTestResult reads element 0 as the result.
        /// </summary>
        private IXJEaseValue[] m_lastFunctionReturnArgs;
        private bool m_lastConditionResult;
        /// <summary>
        /// Starts true and is copied into each new target by SetupTarget.
        /// </summary>
        private bool m_firstAccessEnabled = true;

        public IXJEaseUserInteraction UserInteraction { get; set; }
        public IRuntimeHardwareInteraction Hardware => m_hardware;

        /// <summary>
        /// The value is stored so that future targets pick it up, and is pushed to the live target
        /// at once when there is one.
        /// </summary>
        public bool DoFirstJtagAccessChecks
        {
            get => m_firstAccessEnabled;
            set
            {
                m_firstAccessEnabled = value;
                if (m_target != null)
                {
                    m_target.JtagState.FirstAccessEnabled = value;
                }
            }
        }

        /// <summary>
        /// The setter changes only the JTAG part of the startup state, so later sessions build with
        /// it, and it also reconfigures the live target's JTAG state.
        /// </summary>
        public JtagConfiguration JtagConfig
        {
            get => m_startup.JtagConfig;
            set
            {
                m_startup = m_startup.Update(null, value, null, null);
                if (m_target != null)
                {
                    m_target.JtagState.Config = value;
                }
            }
        }

        /// <summary>
        /// Only the stored startup changes. IsCaptureFunction sees the new value on the next run,
        /// but the current target keeps the config it was built with until the next session.
        /// </summary>
        public WaveformConfig WaveformConfig
        {
            get => m_startup.WaveformConfig;
            set => m_startup = m_startup.Update(null, null, null, value);
        }

        /// <summary>
        /// Defaults to a delegate that does nothing. CompleteSetup hands it to SetupHardware, so it
        /// must be assigned before CompleteSetup to have any effect.
        /// </summary>
        public unsafe SimIoDelegate SimIo { get; set; } = (a, b, c, d) => {};

        /// <summary>
        /// Reads 0 when there is no target, and a write without a target is dropped. The counter is
        /// stored as an IntValue and narrowed to uint on read.
        /// </summary>
        public uint TestPassCount
        {
            get => m_target == null ? 0 : (uint)m_target.TestPassCount.Value;
            set
            {
                if (m_target != null)
                {
                    m_target.TestPassCount = new IntValue(value);
                }
            }
        }

        public uint TestFailCount
        {
            get => m_target == null ? 0 : (uint)m_target.TestFailCount.Value;
            set
            {
                if (m_target != null)
                {
                    m_target.TestFailCount = new IntValue(value);
                }
            }
        }

        public event EventHandler SessionStarted;

        /// <summary>
        /// Set to true at the end of a successful StartSession, and set to false as the first step
        /// of EndSession.
        /// </summary>
        public bool InSession { get; private set; }

        /// <summary>
        /// Starts with an empty test list and is replaced in CompleteSetup by a history built from
        /// the startup's test list.
        /// </summary>
        private TestFunctionHistory m_testFunctionHistory = new TestFunctionHistory(new FlattenedTestList());

        private readonly Globals m_globals = new Globals();

        /// <summary>
        /// Uses a log that discards its output.
        /// </summary>
        public RuntimeServer(string assemblyPath) : this(assemblyPath, new NullServerLog())
        {
        }

        /// <summary>
        /// The target assembly loads eagerly here, so a bad path fails at construction as an
        /// XJEaseRuntimeException. A placeholder user interaction is registered for disposal until
        /// Initialise supplies the real one.
        /// </summary>
        public unsafe RuntimeServer(string assemblyPath, IServerLog log)
        {
            Initialisation.InitialiseAppDomain();

            m_log = log;
            m_log.WriteLine("Start: {0}", assemblyPath);

            UserInteraction = m_disposeItems.Add(new NullUserInteraction());

            m_assemblyPath = assemblyPath ?? throw new ArgumentNullException(nameof(assemblyPath));
            m_assembly = LoadTargetAssembly();
        }

        /// <summary>
        /// Safe to call more than once because m_isDisposed short-circuits it. The managed path
        /// first lets a running function finish, then shuts down external hardware, and only then
        /// disposes the collected items (pipe, output, hardware, target), so the function never
        /// sees its hardware vanish. m_isDisposed is set in finally, so a throwing cleanup still
        /// leaves the object marked as disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
            {
                return;
            }
            try
            {
                if (disposing)
                {
                    LastDitchWaitForRunningFunction();
                    ShutdownExternalHardware();
                    m_disposeItems.Dispose();
                    FileDebugSystem.Finish();
                }
                // Clearing both references keeps Globals from reaching a circuit that is disposed.
                m_globals.Target = m_target = null;
                m_log.WriteLine("Disposed");
            }
            finally
            {
                base.Dispose(disposing);
                m_isDisposed = true;
            }
        }

        /// <summary>
        /// Guard in case a function is still running and has partially applied changes.
        /// One reason this could happen is if the client code (the runner code) has faulted, e.g. lost connection to client
        /// </summary>
        private void LastDitchWaitForRunningFunction()
        {
            // WaitForXjease rethrows any stored execution error or a timeout error. These are
            // swallowed so that disposal always goes on to the cleanup steps.
            try
            {
                //Wait for a function to complete to allow it finish any cleanup tasks
                //Ideally the runner will have sent stop. This is just to cover unusual cases (such as connection loss, or a software error in the runner)
                WaitForXjease(false, FunctionAbortTimeout + TimeSpan.FromMilliseconds(500));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any load failure is wrapped with the original exception as the inner exception.
        /// </summary>
        private Assembly LoadTargetAssembly()
        {
            try
            {
                m_log.WriteLine("Loading assembly from " + m_assemblyPath);
                return Assembly.LoadFrom(m_assemblyPath);
            }
            catch (Exception e)
            {
                throw new XJEaseRuntimeException("Error initialising runtime: " + e.Message, e);
            }
        }

        /// <summary>
        /// Must run before a function completes, because completion items go through m_ioPipe. The
        /// output handler serializes through the same m_formatters that GetSnippet and
        /// ReleaseFormatter later use.
        /// </summary>
        public unsafe void Initialise(IntPtr ioHandle, IXJEaseUserInteraction userInteraction)
        {
            UserInteraction = userInteraction ?? throw new ArgumentNullException(nameof(userInteraction));

            m_ioPipe = new ProtobufPipeClient<IoItem>(ioHandle);
            m_output = new SerializingOutputHandler(m_ioPipe, m_formatters);
            m_disposeItems.Add(m_ioPipe, m_output);
        }

        /// <summary>
        /// Board type plugins load synchronously, then the state is read from an inbound pipe on a
        /// dedicated thread with the stack size that RuntimeStartup declares. The SafePipeHandle
        /// owns the passed handle, so it is closed when the using block ends. The method returns
        /// while the read is still in progress, and CompleteSetup joins it.
        /// </summary>
        public void StartSetup(IntPtr stateHandle, IEnumerable<BoardType> externalHardwarePluginsToLoad)
        {
            LoadExternalHardwarePlugins(externalHardwarePluginsToLoad);
            m_log.WriteLine("Start setup");
            DedicatedThreadTask task = new DedicatedThreadTask(() =>
            {
                using (var pipe = new Microsoft.Win32.SafeHandles.SafePipeHandle(stateHandle, true))
                {
                    using (AnonymousPipeClientStream s = new AnonymousPipeClientStream(PipeDirection.In, pipe))
                    {
                        m_startup = RuntimeStartup.Deserialize(s);
                    }
                }
            });
            task.MaxStackSize = RuntimeStartup.RequiredStackSize;
            m_transferTask = task.Run();
        }

        private void LoadExternalHardwarePlugins(IEnumerable<BoardType> pluginTypesToLoad)
        {
            foreach (BoardType type in pluginTypesToLoad)
            {
                BoardTypePlugins.Initialise(type);
            }
        }

        public void CompleteSetup()
        {
            // A failed transfer surfaces here as an AggregateException. It is raised before the
            // try block, so it does not trigger the self-dispose below.
            m_transferTask.Wait();
            m_transferTask = null;
            m_log.WriteLine("Setup transferred");

            bool success = false;
            try
            {
                m_ioContext = InitialiseIoContext();

                m_testFunctionHistory = new TestFunctionHistory(m_startup.TestList);

                // A serial number of 0 means no XJLink is searched for, and the hardware
                // interaction is built with a null link.
                XJLink xjlink = m_startup.SerialNumber == 0 ? null : Hwif.XJLink.Find(m_startup.SerialNumber);
                m_hardware = SetupHardware(xjlink, m_startup, SimIo);
                m_disposeItems.Add(m_hardware);

                if (UserInteraction.Keyboard != null)
                {
                    UserInteraction.Keyboard.CtrlCPressed += OnCtrlCPressed;
                }
                // Assembly resolve and load hooks are installed only when the startup lists
                // external DLLs, because both handlers read m_startup.ExternalDlls.
                if (m_startup.ExternalDlls != null)
                {
                    AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                    AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
                }
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                m_log.WriteLine("Setup complete");
                success = true;
            }
            finally
            {
                // Any failure after the transfer disposes the whole server, so a half-built
                // hardware setup is not left behind.
                if (!success)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// The order matters. The previous session ends without releasing hardware, and its
        /// external hardware list is captured and shut down. The keyboard and history are cleared,
        /// teleported hardware is materialised, and the target is built before the cancellation
        /// token that gets attached to it. SessionStarted fires last, once InSession is true.
        /// Hardware errors are rethrown as XJEaseException.
        /// </summary>
        public void StartSession(ITeleportData teleportData, bool resetHwConfig)
        {
            try
            {
                ConfigureRecordingPlayback();

                if (m_target != null)
                {
                    // EndSession(false) only disables the hardware, so the handle survives into
                    // the new session. It also saves the old target's external hardware list that
                    // the next step shuts down.
                    EndSession(false);
                }

                ShutdownExternalHardware();
                ClearKeyboardBuffer();
                ClearTestFunctionHistory();

                m_log.WriteLine("Start session{0}", teleportData == null ? "" : " with teleported hwif");
                if (teleportData != null)
                {
                    m_hardware.Materialise(teleportData);
                }

                SetupTarget(resetHwConfig);

                // Has to follow SetupTarget because it assigns the token to m_target.Cancellation.
                CreateCancellationToken();

                InSession = true;

                SessionStarted?.Invoke(this, EventArgs.Empty);
            }
            catch (HardwareException e)
            {
                throw new XJEaseException(e.Message, e);
            }
        }

        /// <summary>
        /// The file debug system is re-initialised only when the configured mode differs from the
        /// current one. In Off mode a null context is passed, so the lazy IO context is not forced
        /// into being.
        /// </summary>
        private void ConfigureRecordingPlayback()
        {
            SerialisedFileDebugConfig cfg = m_startup.FileDebugConfig;

            if (cfg.Mode != FileDebugSystem.CurrentMode)
            {
                FileDebugSystem.Initialise(cfg.Mode == FDMode.Off ? null : m_ioContext.Value, cfg.GetConfig());
                FileDebugSystem.CurrentThreadName = "server";
            }
        }

        /// <summary>
        /// closeHardware chooses between Release and Disable on the hardware. The IO context is
        /// disposed only if it was created, then replaced. While the target and handle are still
        /// live, pending JTAG state is flushed before the target is disposed. The frequency
        /// override and the cancellation source do not carry over to the next session.
        /// </summary>
        public void EndSession(bool closeHardware)
        {
            m_log.WriteLine("End session: closeHardware={0}", closeHardware);
            InSession = false;
            ClearKeyboardBuffer();

            if (closeHardware)
            {
                m_hardware.Release();
            }
            else
            {
                m_hardware.Disable();
            }

            if (m_ioContext.IsValueCreated)
            {
                (m_ioContext.Value as IDisposable)?.Dispose();
            }
            m_ioContext = InitialiseIoContext();

            if (m_target != null && !m_hardware.HandleReleased)
            {
                try
                {
                    // Holdoff(false) is called repeatedly until the chain is out of hold-off, so
                    // no hold-off remains before the checkpoint. Hardware errors during this flush
                    // are ignored so the session still ends.
                    while (m_target.JtagState.Chain.InHoldOff)
                    {
                        m_target.JtagState.Chain.Holdoff(false);
                    }
                    m_hardware.Handle.AsyncCheckpoint();
                }
                catch (HardwareException)
                {
                }
                if (m_target.JtagState.InRawJtagBlock)
                {
                    m_target.JtagState.Chain.EndRaw();
                }
            }

            if (m_target != null)
            {
                // The external hardware list is saved before disposal so ShutdownExternalHardware
                // can still reach those boards. The target is removed from the dispose collection
                // so the collection no longer holds a target disposed here.
                SaveExternalHardwareList();
                m_disposeItems.Remove(m_target);
                m_target.Dispose();
                m_globals.Target = m_target = null;
            }

            m_tckFreqOverride = null;

            if (m_cancelExecution != null)
            {
                m_cancelExecution.Dispose();
                m_cancelExecution = null;
            }
        }

        private void SaveExternalHardwareList()
        {
            // Replaces the snapshot with the external hardware object of each component whose
            // board is marked as external hardware.
            m_externalHardware = m_target.Circuit.AllComponents.Where(c => c.Board.IsExternalHardware).Select(c => c.Board.ExternalHardware).ToList();
        }

        public void ShutdownExternalHardware()
        {
            // The snapshot is refreshed only from a live, undisposed target. Otherwise the list
            // saved by EndSession is used, and if no list was ever saved there is nothing to shut
            // down.
            if (m_target != null && !m_target.Disposed)
            {
                SaveExternalHardwareList();
            }
            if (m_externalHardware == null)
            {
                return;
            }
            foreach (IExternalHardware hardware in m_externalHardware)
            {
                // If we are in in InitialiseValidate or SafeState we need to discard any pending changes first:
                if (hardware.State == ExternalHardwareStateMachine.HardwareState.InitialiseValidate ||
                    hardware.State == ExternalHardwareStateMachine.HardwareState.SafeState)
                {
                    hardware.DiscardChanges();
                }
                // Hardware already in the Released state is skipped, so calling this again after a
                // shutdown does not shut it down twice.
                if (hardware.State != ExternalHardwareStateMachine.HardwareState.Released)
                {
                    hardware.Shutdown();
                }
            }
        }

        public void ClearTestFunctionHistory()
        {
            m_testFunctionHistory.Clear();
        }

        #region Selecting Functions

        /// <summary>
        /// Runs synchronously: the profile is selected on a worker thread and the call waits, so
        /// any error is rethrown here. It also clears m_executionThread, which lets
        /// BeginRunFunction call it through PrintAndSelectProfile before starting its own thread.
        /// </summary>
        public unsafe void SelectProfile(string name)
        {
            RunXjeaseThread(() => SelectProfileInXjeaseThread(name, false));
            WaitForXjease(false);
        }

        /// <summary>
        /// Same run-and-wait pattern as SelectProfile. It needs a started session, because
        /// RunXjeaseThread reads m_cancelExecution.
        /// </summary>
        public unsafe void SetupSubchain(string subchainName, bool runResetSequence, bool breakImmediately)
        {
            m_log.WriteLine("Setup subchain: {0} Reset: {1}", subchainName, runResetSequence);
            RunXjeaseThread(() => SetupSubchainXjeaseThread(subchainName, runResetSequence, breakImmediately));
            WaitForXjease(false);
        }

        /// <summary>
        /// Runs the chain validation on the worker thread and waits, so errors surface on the
        /// caller.
        /// </summary>
        public void ValidateDynamicChain()
        {
            m_log.WriteLine("Validate chain");
            RunXjeaseThread(() => m_target.ValidateDynamicChain());
            WaitForXjease(false);
        }

        /// <summary>
        /// Runs on the worker thread and waits, so a failure is rethrown by WaitForXjease.
        /// </summary>
        public void SafeBitstream()
        {
            m_log.WriteLine("Safe bitstream");
            RunXjeaseThread(() => m_target.SafeBitstream());
            WaitForXjease(false);
        }

        /// <summary>
        /// The boundary length is the sum over all chain components. For example, two devices with
        /// 100 and 250 boundary cells give 350.
        /// </summary>
        public ChainParameters GetCurrentChainParameters()
        {
            JtagChain chain = m_target.JtagState.Chain;
            int boundaryLength = chain.Components.Sum(c => c.BoundaryLength);
            Frequency frequency = chain.GetFrequency(false);

            return new ChainParameters(boundaryLength, frequency);
        }

        #endregion
        #region Function Run Implementation

        /// <summary>
        /// The context is built by m_startup.CreateIoContext only when Value is first read.
        /// </summary>
        unsafe private Lazy<RootIoContext> InitialiseIoContext()
        {
            return new Lazy<RootIoContext>(m_startup.CreateIoContext);
        }

        /// <summary>
        /// The registered callback runs on the thread that calls Cancel, which is Stop. Exceptions
        /// it throws reach Stop as an AggregateException. The old source is disposed only after the
        /// target holds the new token.
        /// </summary>
        unsafe private void CreateCancellationToken()
        {
            CancellationTokenSource oldToken = m_cancelExecution;
            m_cancelExecution = new CancellationTokenSource();
            m_cancelExecution.Token.Register(() =>
            {
                if (!m_hardware.HandleReleased)
                {
                    //If a TRST pulse is running it must be aborted before the HardwareHandle is disposed
                    m_hardware.Handle.TrstRunner.TryAbort();
                }
            });
            m_target.Cancellation = m_cancelExecution.Token;
            oldToken?.Dispose();
        }

        /// <summary>
        /// Creates the "Generated.Circuit" type from the loaded assembly, passing a
        /// CircuitBaseArgs. With initialiseHardware the startup's hardware config is used; without
        /// it the handle's current config is kept. Exceptions thrown by the constructor arrive
        /// wrapped in TargetInvocationException: an inner XJEaseException is rethrown as it is, and
        /// anything else is wrapped. Session settings held by the server (frequency override, first
        /// access checks, loaded external APIs) are then reapplied to the new target.
        /// </summary>
        private void SetupTarget(bool initialiseHardware)
        {
            Type targetType = m_assembly.GetType("Generated.Circuit");
            if (targetType == null)
            {
                throw new XJEaseRuntimeException("Internal error: target type not found in output assembly");
            }

            CircuitConfigValues targetConfigValues = m_startup.ConfigValues == null
                ? null
                : new CircuitConfigValues(m_startup.ConfigValues);
            // A static resource manager, reset from this assembly for every target.
            CircuitBase.ConstResources = new ConstValueResourceManager(m_assembly);
            m_startup.Circuit.ResetTrstConstants();
            CircuitBaseArgs args = new CircuitBaseArgs(m_ioContext, m_output, UserInteraction, m_testFunctionHistory,
                m_startup.Circuit, m_startup.Chain, m_startup.CircuitConfig, m_startup.JtagConfig,
                targetConfigValues, initialiseHardware ? m_startup.HardwareConfig : m_hardware.Handle.Config,
                m_hardware.Handle,
                m_startup.HardwareConfig.PinMap, m_startup.WaveformConfig);
            try
            {
                m_target = (CircuitBase)Activator.CreateInstance(targetType, args);
            }
            catch (TargetInvocationException te)
            {
                if (te.InnerException is XJEaseException ee)
                {
                    ee.Rethrow();
                }
                throw new XJEaseException(te.InnerException.Message, te.InnerException);
            }

            if (m_tckFreqOverride.HasValue)
            {
                m_target.JtagState.TckFreqOverride = m_tckFreqOverride;
            }
            m_target.JtagState.FirstAccessEnabled = m_firstAccessEnabled;

            // Exposes the number of devices on the chain to the XJEase code. For example, a chain
            // of 3 components gives 3.
            m_target.ChainDevices = new IntValue((uint) m_target.JtagState.Chain.ComponentCount);

            m_disposeItems.Add(m_target);

            // Everything tied to the handle is skipped when there is no handle. The signal
            // generator starts at its initial frequency only on a hardware reset. A handle in
            // Run-Test/Idle is recorded as Test-Logic-Reset, and a TRST sequence runner is bound
            // to this target and pin map.
            if (m_hardware.Handle != null)
            {
                HardwareHandle handle = m_hardware.Handle;
                if (initialiseHardware)
                {
                    handle.ApplySigGenInitialFrequency();
                }
                if (handle.TapState == JtagState.RTI)
                {
                    handle.TapState = JtagState.TLR;
                }
                m_target.XJLinkSerialNumber = new IntValue(handle.SerialNumber);
                m_target.XJLinkName = (StringValue)handle.Device.Name;
                handle.TrstRunner = new XJEaseSequenceRunner(handle, m_target, m_startup.HardwareConfig.PinMap);
            }

            m_globals.Target = m_target;

            // External APIs whose assemblies loaded during an earlier session are initialised
            // again on this new target.
            if(m_loadedExternalApis != null)
            {
                foreach(var alias in m_loadedExternalApis)
                {
                    m_target.InitialiseExternalApi(alias);
                }
            }

        }

        /// <summary>
        /// Builds the hardware interaction from a HardwareConfig constructed from the startup's
        /// hardware settings, the optional XJLink, the startup circuit and the server log.
        /// </summary>
        private ServerRuntimeHardwareInteraction SetupHardware(XJLink xjlink, RuntimeStartup startup, SimIoDelegate simIo)
        {
            HardwareConfig cfg = new HardwareConfig(startup.HardwareConfig);
            SerialisedFileDebugConfig fdCfg = startup.FileDebugConfig;

            ServerRuntimeHardwareInteraction result = new ServerRuntimeHardwareInteraction(xjlink, cfg, startup.Circuit, m_log);
            return result;

        }

        private void ClearKeyboardBuffer()
        {
            UserInteraction.Keyboard?.Clear();
        }

        /// <summary>
        /// Raised by the keyboard on Ctrl+C. The handler throws CodeAbortException on the thread
        /// that raises the event.
        /// </summary>
        private void OnCtrlCPressed(object sender, EventArgs e)
        {
            throw new CodeAbortException();
        }

        /// <summary>
        /// Starts a function without waiting for it. PrepareRunCode may start a session. The
        /// profile switches when the function names a different one, or returns to the default when
        /// it names none, except for post functions. On the worker thread external hardware is
        /// initialised, flagged true only when the display name matches the built-in connection
        /// test. The net state is refreshed, and waveform capture is armed for the configured
        /// function. Overrides are applied, arguments are evaluated, and the matching method runs.
        /// Call WaitForXjeaseFunction afterwards for the outputs.
        /// </summary>
        unsafe public void BeginRunFunction(TestFunction function, string callStackDescription, IXJEaseValue[] inputs, IXJEaseValue[] outputs, bool breakImmediately)
        {
            Guard.AgainstNull(inputs, nameof(inputs));
            Guard.AgainstNull(outputs, nameof(outputs));
            m_log.WriteLine("Begin function: {0}", function.DisplayName);

            PrepareRunCode();

            if (function.Profile != null && m_target.JtagState.Chain.Profile != function.Profile)
            {
                PrintAndSelectProfile(function.Profile);
            }
            else if (function.Profile == null && m_target.JtagState.Chain.Profile != m_startup.DefaultProfile && function.Type != TestFunctionType.PostFunction)
            {
                PrintAndSelectProfile(m_startup.DefaultProfile);
            }
            SetupTestFunctionState(function);

            // The caller's array is kept so that RunFunction and GatherTestResult see the values
            // the method wrote into it.
            m_lastFunctionReturnArgs = outputs;

            Task prevTask = RunXjeaseThread(() =>
            {
                m_target.JtagState.InitialiseExternalHardware(function.DisplayName == ((RunnerTestFunction)BuiltinTestFunction.ConnTest).Function);
                m_target.Circuit.UpdateNetDriversAndInputs();
                if (IsCaptureFunction(function))
                {
                    m_target.JtagState.SaveWaveform = true;
                }
                m_target.Circuit.CalculateExternalSafeBitstreamOnInitialisedHardware();
                ApplyOverrides(function);
                inputs = EvaluateTestFunctionArguments(function, inputs);
                TestFunctionMethod testFunction = FindTestMethod(function, inputs, outputs);
                RunFunction(testFunction, callStackDescription, inputs, outputs, breakImmediately, function.DoExternalSafeAfter);
            });
            // ExecuteSynchronously runs OnFunctionCompletion on the finishing worker thread.
            // Because m_executionTask becomes this continuation, waiting for completion also waits
            // until the completion item is written.
            m_executionTask = prevTask.ContinueWith((_) => OnFunctionCompletion(function), TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Both the function name and the group name must equal the waveform config's values.
        /// </summary>
        private bool IsCaptureFunction(TestFunction function)
        {
            return function.Name == m_startup.WaveformConfig.Function && function.GroupName == m_startup.WaveformConfig.Group;
        }

        /// <summary>
        /// The message goes to both the log and the client output. FirstAccess is set after the
        /// selection so that the next JTAG access is treated as the first one on the new profile.
        /// </summary>
        private void PrintAndSelectProfile(string profile)
        {
            string str = "Selecting profile '" + profile + "'...\r\n";
            m_log.WriteLine(str);
            m_output.TextOutput(OutputTextType.Message, null, str);
            SelectProfile(profile);
            m_target.JtagState.FirstAccess = true;
        }

        /// <summary>
        /// For a device function, the nets of every non-null pin on every bus of that device are
        /// collected. Each bus override whose net can be found is then locked; overrides that
        /// cannot be resolved are skipped. The driver check runs after the locks are taken. Nets
        /// that still have unexpectedly enabled drivers get those drivers replaced. Hardware is
        /// updated once, and a first-event scan notice is raised only if at least one net changed.
        /// </summary>
        unsafe private void ApplyOverrides(TestFunction function)
        {
            m_target.JtagState.UpdateWaveformScanCounts();

            List<RTNet> nets = new List<RTNet>();

            if (function is TestFunctionDevice deviceFunction)
            {
                var device = m_target.GetTestDevice(deviceFunction.BoardName, deviceFunction.DeviceRef);

                if (device != null)
                {
                    foreach (var bus in device.Busses)
                    {
                        for (int i = 0; i < bus.PinCount; i++)
                        {
                            var pin = bus[i];

                            if (pin != null)
                            {
                                nets.Add(pin.Net);
                            }
                        }
                    }
                }
            }

            foreach (BusAccessOverrideInfo busOverride in function.BusAccessOverrides)
            {
                RTNet net = FindBusOverrideNet(busOverride);
                if (net != null)
                {
                    ApplyOverrideToNet(net, busOverride);
                }
            }

            bool needUpdate = false;

            foreach (RTNet n in nets)
            {
                var prevDrivers = n.UnexpectedlyEnabledDrivers;

                if (prevDrivers.Any())
                {
                    needUpdate = true;
                    FixPreviouslyEnabledDrivers(n, prevDrivers);
                }
            }

            if (needUpdate)
            {
                m_target.JtagState.UpdateHardwareToApplyDriverChange();
                m_target.JtagState.Chain.InternalScanPerformed.Invoke(this, WaveformScanEvents.FirstEvent);
            }
        }

        /// <summary>
        /// Merges the levels of the listed drivers into one. Example: two enabled pins both reading
        /// high give High; a pin reading high plus a block node in OutputLow gives NoneOrBoth,
        /// which stops the loop; no active driver leaves Unknown. It throws if the net's current
        /// driver is in the list, or if a listed pin is not enabled.
        /// </summary>
        unsafe private static Common.DriveValue FindPreviouslyDrivenValue(RTNet n, IEnumerable<RTNetDriver> prevDrivers)
        {
            Common.DriveValue state = DriveValue.Unknown;
            foreach (RTNetDriver driver in prevDrivers)
            {
                if (n.CurrentDriver == driver)
                {
                    throw new InvalidOperationException("Net driver identified wrongly as unneeded");
                }

                if (driver.IsPin)
                {
                    // Check it is actually driving:
                    if (!driver.Pin.IsEnabled)
                    {
                        throw new InvalidOperationException("enabled pin is not enabled");
                    }

                    bool val = driver.Pin.ReadOutput();
                    if (state == DriveValue.Unknown)
                    {
                        state = val ? DriveValue.High : DriveValue.Low;
                    }
                    else if ((state == DriveValue.High && !val) ||
                             (state == DriveValue.Low && val))
                    {
                        state = DriveValue.NoneOrBoth;
                        break;
                    }
                }
                else
                {
                    // This is a logic block, which may or may not be driving the net
                    RTLogicBlock block = driver.Block;
                    RTLogicBlockNode node = block.GetRTNode(n);
                    var nodeState = block.CurrentNodeStates[node.NodeIndex];
                    if (nodeState.IsActiveOutput())
                    {
                        if (state == DriveValue.Unknown)
                        {
                            state = nodeState == TTPinVal.OutputHigh ? DriveValue.High : DriveValue.Low;
                        }
                        else if ((state == DriveValue.High && nodeState == TTPinVal.OutputLow) ||
                                 (state == DriveValue.Low && nodeState == TTPinVal.OutputHigh))
                        {
                            state = DriveValue.NoneOrBoth;
                            break;
                        }
                    }
                }
            }

            return state;
        }

        /// <summary>
        /// Acts only when the old drivers agreed on High or Low. Unknown and NoneOrBoth leave the
        /// net as it is. If the current driver is a pin, the old drivers are disabled and that pin
        /// takes over the old level. If it is a logic block, its node is constrained to the old
        /// level and to not be high-impedance. A state is then searched across it and its
        /// neighbours, and it fails when the constraints leave no truth table rows.
        /// </summary>
        unsafe private void FixPreviouslyEnabledDrivers(RTNet n, IEnumerable<RTNetDriver> prevDrivers)
        {
            DriveValue state = FindPreviouslyDrivenValue(n, prevDrivers);

            if (state == DriveValue.High || state == DriveValue.Low)
            {
                // We want to disable the old drivers, and instead drive the net to the old value
                if (n.CurrentDriver.IsPin)
                {
                    DisablePreviousDrivers(n, prevDrivers, state, true);

                    // n.CurrentDriver is the same pin that old drivers were using: enable it:
                    n.CurrentDriver.Pin.SetEnable(true);
                    n.CurrentDriver.Pin.SetCompatibleOutput(state == DriveValue.High, null);
                }
                else
                {
                    DisablePreviousDrivers(n, prevDrivers, state, false);

                    // We have to drive it by another logic block; find the best state for that
                    RTLogicBlock block = n.CurrentDriver.Block;
                    // The linked blocks are taken before the new constraints are added, and they
                    // are the set that PerformBlockUpdate writes afterwards.
                    var gluedBlocks = block.GetLinkedCompleteBlocks();
                    RTLogicConstraint newConstraint = new RTLogicConstraint(block.GetRTNode(n), state, false, false, FileLocation.Empty);
                    block.AddConstraint(newConstraint, false);
                    RTLogicConstraint neutralizeHiZ = new RTLogicConstraint(block.GetRTNode(n), TTOutputType.IsNotHiZ, FileLocation.Empty);
                    block.AddConstraint(neutralizeHiZ, false);
                    if (block.ConstrainedNumTTRows > 0)
                    {
                        List<KeyValuePair<RTLogicBlock, RTLogicConstraint>> modifiedBlocks = new List<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
                        block.FindCompatibleStateForBlockAndNeighbouringBlocks(modifiedBlocks, false);
                        PerformBlockUpdate(gluedBlocks);
                    }
                    else
                    {
                        throw new XJEaseRuntimeException("Applying overrides failed - unable to enable selected logic block.");
                    }
                }
            }
        }

        /// <summary>
        /// Pin drivers are disabled only when they are ready outputs and not buffer pins. A block
        /// driver gets a high-impedance constraint on its node for this net. When a pin takes over,
        /// a compatible state is searched across the block and its neighbours and all linked blocks
        /// are updated. Otherwise only this block is updated, after its default state is picked.
        /// </summary>
        unsafe private void DisablePreviousDrivers(RTNet n, IEnumerable<RTNetDriver> prevDrivers, DriveValue fallBackVal, Boolean newDriverIsPin)
        {
            foreach (RTNetDriver driver in prevDrivers)
            {
                if (driver.IsPin)
                {
                    if (!driver.Pin.IsBufferPin && driver.Pin.IsOutputReady)
                    {
                        // Safety check: buffer pins have no enable bit, as other devices active on the net
                        // may be driving it. Thus we cannot disable the previous driver.
                        driver.Pin.SetEnable(false);
                    }
                }
                else
                {
                    RTLogicBlock block = driver.Block;
                    var gluedBlocks = block.GetLinkedCompleteBlocks();
                    RTLogicBlockNode node = block.GetRTNode(n);
                    RTLogicConstraint disableDriverForNode = new RTLogicConstraint(node, TTOutputType.IsHiZ, FileLocation.Empty);

                    block.AddConstraint(disableDriverForNode, false);

                    if (newDriverIsPin)
                    {
                        List<KeyValuePair<RTLogicBlock, RTLogicConstraint>> modifiedBlocks = new List<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
                        block.FindCompatibleStateForBlockAndNeighbouringBlocks(modifiedBlocks, false);

                        PerformBlockUpdate(gluedBlocks);
                    }
                    else
                    {
                        // Zero constrained rows means the high-impedance request cannot be met. It
                        // is swapped for a constraint that drives the old level instead.
                        if (block.ConstrainedNumTTRows == 0)
                        {
                            // We want to drive high/low, but could not do so as this is
                            // the only driver on this net:
                            ReplaceHiZWithAlignedOutputConstraint(disableDriverForNode, block, fallBackVal);
                        }

                        block.PickDefaultState();

                        PerformBlockUpdate(new HashSet<RTLogicBlock>() { block });
                    }
                }
            }
        }

        /// <summary>
        /// Removes the high-impedance constraint and adds two in its place: not high-impedance, and
        /// driving fallBackVal. The block then drives the same level the old drivers did; for
        /// example, with fallBackVal High the node must output high.
        /// </summary>
        unsafe private static void ReplaceHiZWithAlignedOutputConstraint(RTLogicConstraint cstrt, RTLogicBlock block, DriveValue fallBackVal)
        {
            var node = cstrt.Node;
            block.RemoveConstraint(cstrt);
            RTLogicConstraint isFloating = new RTLogicConstraint(node, TTOutputType.IsNotHiZ, FileLocation.Empty);
            RTLogicConstraint zeroDrive = new RTLogicConstraint(node, fallBackVal, false, false, FileLocation.Empty);
            block.AddConstraint(isFloating, false);
            block.AddConstraint(zeroDrive, false);
        }

        /// <summary>
        /// Only nodes whose current state is an active input are written to the net: InputHigh is
        /// written as true, and any other active input state as false.
        /// </summary>
        unsafe private void PerformBlockUpdate(HashSet<RTLogicBlock> blocksToUpdate)
        {
            foreach (RTLogicBlock block in blocksToUpdate)
            {
                int numNodes = block.Nodes.Count;
                for (int i = 0; i < numNodes; i++)
                {
                    // No need to update outputs as they will automatically follow logic states
                    if (block.CurrentNodeStates[i].IsActiveInput())
                    {
                        WriteValueToLogic(block.Nodes[i], block.CurrentNodeStates[i] == TTPinVal.InputHigh);
                    }
                }
            }
        }

        /// <summary>
        /// The check depends on what currently drives the node's net. With no driver, or when the
        /// driving block contains this node, the value is accepted only if the net's pull already
        /// gives it. A different driving block is an error. A pin must be output-ready and pass the
        /// TRST constant check. When its control and output scan cells are the same cell, the
        /// output is set before the enable. Otherwise the pin is enabled first (unless it is a
        /// buffer pin) and then its output is set. Pin conflicts are rethrown with the pin and net
        /// named.
        /// </summary>
        unsafe private void WriteValueToLogic(RTLogicBlockNode node, bool val)
        {
            RTNet net = node.RelevantNet;

            if (net.CurrentDriver == null)
            {
                if (!CheckFloatValueOK(net, val, node))
                {
                    throw new XJEaseRuntimeException("Unable to drive logic - no driver available on net  " + net.DisplayName + ".");
                }
            }
            else if (net.CurrentDriver.IsBlock)
            {
                if (net.CurrentDriver.Block.Nodes.Contains(node))
                {
                    if (!CheckFloatValueOK(net, val, node))
                    {
                        throw new XJEaseRuntimeException("Unable to drive logic - logic block at " + node.VerboseName + " cannot drive itself.");
                    }
                }
                else
                {
                    throw new XJEaseRuntimeException("Cannot drive logic block at " + node.VerboseName + " from another block.");
                }
            }
            else
            {
                IActivePin pin = net.CurrentDriver.Pin;

                if (!pin.IsOutputReady)
                {
                    throw new XJEaseRuntimeException("Unable to drive logic - driver pin " + pin.DisplayName + " on net " + net.DisplayName + " is not available.");
                }

                TargetSetStatements.CheckForTrstConstant(pin, val);

                try
                {
                    if (pin is MELMELIA.Runtime.Circuit.RTPin rtPin && rtPin.ScanCellC == rtPin.ScanCellO && rtPin.ScanCellC != null)
                    {
                        // No real pin toggling possible
                        pin.SetCompatibleOutput(val, null);
                        pin.SetEnable(true);
                    }
                    else
                    {
                        if (!pin.IsBufferPin)
                        {
                            pin.SetEnable(true);
                        }
                        pin.SetCompatibleOutput(val, null);
                    }
                }
                catch (PinConflictException)
                {
                    throw new XJEaseRuntimeException($"Unable to drive logic - driver pin {pin.DisplayName} on net {pin.Net.DisplayName} " +
                        $"cannot be driven to {val} - conflicting value requests detected.");
                }
            }
        }

        /// <summary>
        /// True only when the pull matches the value and the node always sits at the pull value
        /// while its logic is not driving. For example, true with Float Up passes, and true with
        /// Float Down fails.
        /// </summary>
        private bool CheckFloatValueOK(RTNet net, bool val, RTLogicBlockNode node)
        {
            return ((val && net.Float == FloatValue.Up) || (!val && net.Float == FloatValue.Down)) && node.IsNodeAlwaysAtPullValueWhenLogicNotDriving;
        }

        unsafe public void ApplyOverrideToNet(RTNet net, BusAccessOverrideInfo busOverride)
        {
            // When both sources are set, the read source takes priority. ReleaseBusOverrideLocks
            // follows the same priority.
            bool isReadSource = busOverride.ReadSource != null;

            if (busOverride.ReadSource == null && busOverride.WriteSource == null)
            {
                throw new XJEaseRuntimeException(OverrideExceptionText(busOverride) + "bus override source missing");
            }

            BusAccessSourceInfo busAccessSource = isReadSource ? busOverride.ReadSource : busOverride.WriteSource;
            // CoreTap and JtagDevice sources name a physical pin. Every other source type is
            // looked up as a logic block node.
            bool isPinDriver = busAccessSource.Type == BusAccessSourceType.CoreTap ||
                               busAccessSource.Type == BusAccessSourceType.JtagDevice;

            if (isPinDriver)
            {
                List<RTNetDriver> drivers = isReadSource ? net.NetInputs : net.NetDrivers;

                RTComponent device;

                // A CoreTap source is resolved through a JTAG descriptor that includes the core. A
                // JtagDevice source is resolved by board name and device reference alone.
                if (busAccessSource.Type == BusAccessSourceType.CoreTap)
                {
                    var jtagDesc = new JtagDeviceDescriptor(busAccessSource.Device.BoardName, busAccessSource.Device.DeviceRef,
                        busAccessSource.Device.Core);

                    device = m_startup.Circuit.ResolveJtagComponent(jtagDesc);
                }
                else
                {
                    device = m_startup.Circuit.GetComponent(busAccessSource.Device.BoardName, busAccessSource.Device.DeviceRef);
                }

                // The driver must be a pin on the resolved component with the pin number given by
                // the source. Finding no such driver is an error rather than a skip.
                RTNetDriver pinDriver = drivers.Find(i => i.IsPin && i.Pin.Component == device && i.Pin.PinNum == busAccessSource.Pin);

                if (pinDriver == null)
                {
                    throw new XJEaseRuntimeException(OverrideExceptionText(busOverride) + $" Driver for component {device}, pin {busAccessSource.Pin} not found");
                }

                if (isReadSource)
                {
                    LockNetInput(net, pinDriver);
                }
                else
                {
                    LockNetDriver(net, pinDriver);
                }
            }
            else
            {
                // This is a logic block or net
                if (isReadSource)
                {
                    RTNetDriver netInput = null;

                    // Only LogicPin and LogicNet have lookups here. Any other source type leaves
                    // the result null and raises the not-found error below.
                    if (busAccessSource.Type == BusAccessSourceType.LogicPin)
                    {
                        netInput = FindLogicPinDriver(busOverride, net.NetInputs);
                    }
                    else if (busAccessSource.Type == BusAccessSourceType.LogicNet)
                    {
                        netInput = FindNetDriver(busOverride, net.NetInputs);
                    }

                    if (netInput == null)
                    {
                        throw new XJEaseRuntimeException(OverrideExceptionText(busOverride) + $"Reader for net {net} not found");
                    }
                    else
                    {
                        LockNetInput(net, netInput);
                    }
                }
                else
                {
                    RTNetDriver netDriver = null;

                    if (busAccessSource.Type == BusAccessSourceType.LogicPin)
                    {
                        netDriver = FindLogicPinDriver(busOverride, net.NetDrivers);
                    }
                    else if (busAccessSource.Type == BusAccessSourceType.LogicNet)
                    {
                        netDriver = FindNetDriver(busOverride, net.NetDrivers);
                    }

                    if (netDriver == null)
                    {
                        throw new XJEaseRuntimeException(OverrideExceptionText(busOverride) + $"Driver for net {net} not found");
                    }
                    else
                    {
                        LockNetDriver(net, netDriver);
                    }
                }
            }
        }

        private string OverrideExceptionText(BusAccessOverrideInfo busOverride)
        {
            // Builds a multi-line prefix naming board, device, bus and index. Callers append the
            // specific reason after it.
            return "Cannot apply bus override:" + "\r\n\t" +
                "Board: " + busOverride.TestDevice.BoardName + "\r\n\t" +
                "Device: " + busOverride.TestDevice.DeviceRef + "\r\n\t" +
                "Bus: " + busOverride.BusName + "\r\n" +
                $"\tIndex: {busOverride.BusIndex}" + "\r\n";
        }

        /// <summary>
        /// An InvalidOperationException from the net's lock is turned into an
        /// XJEaseRuntimeException carrying the same message.
        /// </summary>
        private unsafe void LockNetInput(RTNet net, RTNetDriver input)
        {
            try
            {
                net.LockNetInput(input);
            }
            catch (InvalidOperationException e)
            {
                throw new XJEaseRuntimeException(e.Message);
            }
        }

        /// <summary>
        /// Same conversion as LockNetInput, but for the driver lock.
        /// </summary>
        private unsafe void LockNetDriver(RTNet net, RTNetDriver driver)
        {
            try
            {
                net.LockNetDriver(driver);
            }
            catch (InvalidOperationException e)
            {
                throw new XJEaseRuntimeException(e.Message);
            }
        }

        /// <summary>
        /// Finds the bus pin named by the override on its test device. It then pairs each block
        /// driver with its internal nodes on that pin's net. A block matching several nodes appears
        /// more than once, and the first driver whose block passes FindBlockDrivers wins.
        /// </summary>
        private RTNetDriver FindNetDriver(BusAccessOverrideInfo busOverride, List<RTNetDriver> drivers)
        {
            BusAccessSourceInfo busAccessSource = busOverride.ReadSource ?? busOverride.WriteSource;

            DeviceBase device = m_target.GetTestDevice(busOverride.TestDevice.BoardName, busOverride.TestDevice.DeviceRef);
            RuntimeBus bus = device.GetBus(busOverride.BusName);
            IActivePin targetPin = bus[busOverride.BusIndex];

            var networkNodeDrivers = drivers.Where(n => n.IsBlock)
                .SelectMany(n => n.Block.Nodes, (n, node) => new { n, node })
                .Where(a => a.node.RelevantNet == targetPin.Net && a.node.IsInternalNode)
                .Select(a => a.n);

            return FindBlockDrivers(busAccessSource, networkNodeDrivers).FirstOrDefault();
        }

        private static IEnumerable<RTNetDriver> FindBlockDrivers(BusAccessSourceInfo busAccessSource, IEnumerable<RTNetDriver> drivers)
        {
            // Keeps a driver only if every node display name of its block appears in the source's
            // NodeDisplayNames. For example, nodes {A, B} against names {A, B, C} are kept, while
            // {A, D} is dropped.
            return drivers.Where(p => !p.Block.Nodes.Select(n => n.DisplayName).Except(busAccessSource.LogicBlock.NodeDisplayNames).Any());
        }

        /// <summary>
        /// Resolves the source's component and pin by number, returning null if either is missing.
        /// It then looks for block drivers with a non-internal node on that pin's net whose display
        /// name equals the pin's display name.
        /// </summary>
        private RTNetDriver FindLogicPinDriver(BusAccessOverrideInfo busOverride, List<RTNetDriver> drivers)
        {
            BusAccessSourceInfo busAccessSource = busOverride.ReadSource ?? busOverride.WriteSource;

            RTComponent c = m_startup.Circuit.GetComponent(busAccessSource.Device.BoardName, busAccessSource.Device.DeviceRef);
            if (c == null)
            {
                return null;
            }
            IActivePin pin = c.Pins.FirstOrDefault(p => p.PinNum == busAccessSource.Pin);
            if (pin == null)
            {
                return null;
            }

            var networkNodeDrivers = drivers.Where(n => n.IsBlock)
                .SelectMany(n => n.Block.Nodes, (n, node) => new { n, node })
                .Where(a => a.node.RelevantNet == pin.Net && !a.node.IsInternalNode && a.node.DisplayName == pin.DisplayName)
                .Select(a => a.n);

            return FindBlockDrivers(busAccessSource, networkNodeDrivers).FirstOrDefault();
        }

        /// <summary>
        /// The name must be non-empty. Runs the condition on a worker thread, and its continuation
        /// writes the result to the pipe. Call WaitForCondition afterwards to collect the result
        /// and any error.
        /// </summary>
        unsafe public void BeginRunCondition(string conditionName)
        {
            Guard.AgainstNullOrEmptyString(conditionName, nameof(conditionName));
            m_log.WriteLine("Begin condition: {0}", conditionName);

            PrepareRunCode();

            Task prevTask = RunXjeaseThread(() => RunCondition(conditionName));

            m_executionTask = prevTask.ContinueWith((_) => NotifyConditionCompletion(), TaskContinuationOptions.ExecuteSynchronously);
        }

        unsafe private void PrepareRunCode()
        {
            // A missing target or chain starts a session with a hardware reset first. The checks
            // below then need a run that is not yet finished to be absent, and a hardware
            // interface that exists and is not disposed.
            if (m_target == null || m_target.JtagState.Chain == null)
            {
                StartSession(null, true);
            }
            if (m_executionThread != null)
            {
                throw new InvalidOperationException("An XJEase function is already running");
            }
            if (m_target.JtagState.Chain.Hwif?.IsDisposed ?? true)
            {
                throw new XJEaseRuntimeException("The XJEase runtime is in an invalid state.");
            }
        }

        private IXJEaseValue[] EvaluateTestFunctionArguments(TestFunction function, IXJEaseValue[] inputs)
        {
            // When the function defines Arguments, the caller's inputs are discarded and replaced
            // by those arguments evaluated on the target, so the input count follows the Arguments
            // list.
            if (function.Arguments == null)
            {
                return inputs;
            }
            return function.Arguments.Select(i => m_target.EvaluateArgument(i)).ToArray();
        }

        unsafe private Task RunXjeaseThread(Action action)
        {
            // A source that a previous Stop cancelled is replaced, so the new run does not start
            // out cancelled.
            if (m_cancelExecution.IsCancellationRequested)
            {
                CreateCancellationToken();
            }
            // Errors left from the previous run are cleared before the thread starts, because the
            // worker and the waiters both read these fields.
            m_executionException = null;
            m_asyncException = null;
            int threadIndex = Interlocked.Increment(ref m_executionThreadCounter);
            string threadName = $"XJERuntime_Runner_{threadIndex}";
            m_executionThread = new DedicatedThreadTask(() => RunXjeaseAction(action))
            {
                Name = threadName,
            };
            return m_executionTask = m_executionThread.Run();
        }

        unsafe public IXJEaseValue[] WaitForXjeaseFunction()
        {
            // Returns the same outputs array passed to BeginRunFunction, now filled in; if the run
            // failed, WaitForXjease throws instead.
            WaitForXjease(true);
            m_log.WriteLine("End function: {0}", m_lastFunctionReturnArgs.StringJoin("/"));
            return m_lastFunctionReturnArgs;
        }

        unsafe public bool WaitForCondition()
        {
            // Returns the value stored by RunCondition, or throws the stored execution error.
            WaitForXjease(false);
            m_log.WriteLine("End condition: {0}", m_lastConditionResult);
            return m_lastConditionResult;
        }

        private void SetupTestFunctionState(TestFunction function)
        {
            // A Test with a group sets the current group and function names. PostTesting clears
            // both to empty strings. Any other type leaves them unchanged. Test details are always
            // cleared.
            if (function.GroupName != null && function.Type == TestFunctionType.Test)
            {
                m_target.CurrentTestGroup = (StringValue)function.GroupName;
                m_target.CurrentTestFunction = (StringValue)function.DisplayName;
            }
            else if (function.Type == TestFunctionType.PostTesting)
            {
                m_target.CurrentTestGroup = (StringValue)"";
                m_target.CurrentTestFunction = (StringValue)"";
            }
            m_target.IoState.ClearTestDetails();
        }

        //Wait For the last-asynchronously-running task to complete
        unsafe private void WaitForXjease(bool functionCall, TimeSpan? timeout = null)
        {
            // Joins any pending Stop first, then waits for the run with the optional timeout. A
            // timeout with no stored error becomes a runtime error. A stored execution error is
            // cleared before it is rethrown, so it is reported only once. The app domain's
            // unhandled exception is reported only when there is no execution error, and it is not
            // cleared here.
            WaitForExistingStop();

            if (m_executionThread != null)
            {
                if (!WaitForExecutionCompletion(timeout) && m_executionException == null)
                {
                    m_executionException = new XJEaseRuntimeException("Timeout waiting for execution to finish");
                }
            }
            if (m_executionException != null)
            {
                XJEaseException exception = m_executionException;
                m_log.WriteLine("End {0}: {1}: {2}", functionCall ? "function" : "xjease", exception.GetType().FullName, exception.Message);
                m_executionException = null;
                exception.Rethrow();
            }
            else if (m_asyncException != null)
            {
                throw new XJEaseRuntimeException($"Unhandled exception on background thread: {m_asyncException}", m_asyncException);
            }
        }

        /// <summary>
        /// Returns true whenever a stop task existed, even if waiting on it threw. In that case the
        /// task stays in m_stopTask, so the next call waits on it again.
        /// </summary>
        private bool WaitForExistingStop()
        {
            Task existingStopTask = m_stopTask;
            if (existingStopTask != null)
            {
                try
                {
                    existingStopTask.Wait();
                    m_stopTask = null;
                }
                catch
                {
                    // Allow a second attempt to join
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Records CodeAbortException as the outcome unless an abort is already recorded, so the
        /// waiter sees an abort. It does nothing more when no run is active. Cancel runs the token
        /// callbacks, and their errors are logged. A background task then gives the run 2 s to
        /// finish and aborts its thread otherwise. The method returns at once, and the next
        /// WaitForXjease joins that task.
        /// </summary>
        public void Stop()
        {
            m_log.WriteLine("Stop");
            if (WaitForExistingStop())
            {
                return;  // Use the existing outcome
            }

            if (!(m_executionException is CodeAbortException))
            {
                m_executionException = new CodeAbortException();
            }

            if (m_executionThread == null || m_cancelExecution == null)
            {
                return;
            }

            m_log.WriteLine("Stop: cancelling");
            try
            {
                m_cancelExecution.Cancel();
            }
            catch (AggregateException ae)
            {
                Common.OutputSource.Log.WriteLine("Error cancelling execution:");
                Common.OutputSource.Log.Write(ae.Dump());
            }
            m_stopTask = Task.Run(
                () =>
                {
                    DedicatedThreadTask task = m_executionThread;
                    Task lastTask = m_executionTask;
                    // This is true only when a task exists and has not finished within
                    // FunctionAbortTimeout. A null task counts as joined.
                    if (task != null && lastTask?.Wait(FunctionAbortTimeout) == false)
                    {
                        m_log.WriteLine("Stop: aborting...");
                        task.Abort();
                    }
                    else
                    {
                        m_log.WriteLine("Stop: joined");
                    }
                });
            m_log.WriteLine("Stop: return");
        }

        /// <summary>
        /// Runs the action on the caller's thread with the current hardware handle, outside the
        /// worker thread.
        /// </summary>
        public void AccessHardwareHandle(Action<HardwareHandle> action)
        {
            action(m_hardware.Handle);
        }

        /// <summary>
        /// Remembered for later targets, and preset on the live chain at Controlled priority.
        /// </summary>
        unsafe public void PresetFrequency(Frequency frequency)
        {
            m_tckFreqOverride = frequency;
            if (m_target != null)
            {
                m_target.JtagState.Chain.PresetFrequency(frequency, FreqPriority.Controlled);
            }
        }

        /// <summary>
        /// Before the first JTAG access the frequency is only preset. After it the chain is checked
        /// and the frequency is set immediately, and hardware errors are rethrown as
        /// XJEaseException.
        /// </summary>
        unsafe public void ForceSetFrequency(Frequency frequency)
        {
            m_tckFreqOverride = frequency;
            if (m_target == null)
            {
                return;
            }

            if (m_target.JtagState.FirstAccess)
            {
                m_target.JtagState.Chain.PresetFrequency(frequency, FreqPriority.Controlled);
            }
            else
            {
                m_target.JtagState.Chain.CheckFrequencyCanBeSet();
                try
                {
                    m_target.JtagState.Chain.SetFrequency(frequency, FreqPriority.Controlled);
                }
                catch (HardwareException e)
                {
                    throw new XJEaseException(e.Message, e);
                }
            }
        }

        /// <summary>
        /// Ignored when no target exists.
        /// </summary>
        public void UpdateTrstConstants(IEnumerable<SetStep> steps)
        {
            if (m_target != null)
            {
                m_target.Circuit.UpdateTrstConstants(m_startup.HardwareConfig.PinMap, steps);
            }
        }

        #endregion
        #region Globals

        /// <summary>
        /// The global accessors pass straight through to m_globals, whose Target follows m_target.
        /// </summary>
        public IntValue ReadIntGlobal(GlobalFieldKey key)
        {
            return m_globals.ReadInt(key);
        }

        public StringValue ReadStringGlobal(GlobalFieldKey key)
        {
            return m_globals.ReadString(key);
        }

        public void WriteGlobal(GlobalFieldKey key, IntValue value, uint width, bool isBuiltin)
        {
            m_globals.WriteInt(key, value, width, isBuiltin);
        }

        public void WriteGlobal(GlobalFieldKey key, StringValue value, bool isBuiltin)
        {
            m_globals.WriteString(key, value, isBuiltin);
        }


        #endregion
        #region ISnippetServer

        /// <summary>
        /// Returns an empty list when the formatter lookup gives null or the formatter has no
        /// snippet with that key. Otherwise the generator is enumerated fully into a list.
        /// </summary>
        public List<string> GetSnippet(string formatterId, string snippetId)
        {
            var formatter = m_formatters[formatterId];
            if (formatter == null)
            {
                return new List<string>(0);
            }
            var snippetInfo = formatter.Snippets.FirstOrDefault(s => s.Key == snippetId);
            if (snippetInfo == null)
            {
                return new List<string>(0);
            }

            return snippetInfo.Generator().ToList();
        }

        public void ReleaseFormatter(string formatterId)
        {
            m_formatters.Release(formatterId);
        }

        #endregion

        /// <summary>
        /// Entry point of each worker thread: the thread is registered, given its file debug name
        /// and affinity, and the licence is checked before the action runs. Licence failures and
        /// other exceptions are stored as XJEaseException. A thread abort from Stop is reset, which
        /// leaves in place the CodeAbortException that Stop recorded. Finally a live target's chain
        /// is checkpointed. A hardware error there is stored only if no earlier error exists.
        /// </summary>
        unsafe private void RunXjeaseAction(Action action)
        {
            WellknownThread.Register();
            FileDebugSystem.CurrentThreadName = Thread.CurrentThread.Name;
            AffinityBroker.SetThreadAffinity();

            try
            {
                CheckXJEaseAuth();
                action();
            }
            catch (LicensingException e)
            {
                m_executionException = new XJEaseException(e.Message, e);
            }
            catch (XJEaseException e)
            {
                m_executionException = e;
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                m_executionException = new XJEaseException("Execution failed: " + e.Message, e);
            }
            finally
            {
                if (m_executionException != null)
                {
                    m_log.WriteLine("Execution thread: exception: {0}: {1}", m_executionException.GetType().FullName, m_executionException.Message);
                }
                if (m_target?.Disposed == false)
                {
                    try
                    {
                        m_target.JtagState.Chain.Checkpoint();
                    }
                    catch (HardwareException e)
                    {
                        if (m_executionException == null)
                        {
                            m_executionException = new XJEaseRuntimeException(e.Message, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called with completedProfile false from SelectProfile, so the external safe bitstream is
        /// recalculated and applied after selection.
        /// </summary>
        private void SelectProfileInXjeaseThread(string profile, bool completedProfile)
        {
            m_target.SelectProfile(profile, completedProfile);
            if (!completedProfile)
            {
                // We don't need to do this if we already have done from SetupSubchainXjeaseThread and we are just recomputing the external hardware required bitstream
                //   This is relevant for STPL, where we want to re-select the same profile after satisfying a dynamic chain condition (which results in
                //   the external safe bitstream to change)
                m_target.Circuit.CalculateAndApplyExternalSafeBitstream();
            }
        }

        /// <summary>
        /// InitialiseHardware is passed as a callback that the target's subchain setup can invoke.
        /// </summary>
        private void SetupSubchainXjeaseThread(string subchainName, bool runResetSequence, bool breakImmediately)
        {
            if (breakImmediately)
            {
                BreakImmediately();
            }
            m_target.SetupSubchain(subchainName, runResetSequence, InitialiseHardware);
        }

        /// <summary>
        /// Repeats the preparation BeginRunFunction does before a function, with the connection
        /// test flag false.
        /// </summary>
        unsafe private void InitialiseHardware()
        {
            m_target.JtagState.InitialiseExternalHardware(false);
            m_target.Circuit.UpdateNetDriversAndInputs();
            m_target.Circuit.CalculateExternalSafeBitstreamOnInitialisedHardware();
        }

        /// <summary>
        /// CodeExitException writes its return code into the first output when that slot holds an
        /// IntValue, so the caller sees the code, and is then rethrown to the worker's handler. The
        /// external safe step runs only when the invoke returned without throwing.
        /// </summary>
        private void RunFunction(TestFunctionMethod testFunction, string description, IXJEaseValue[] inputs, IXJEaseValue[] outputs, bool breakImmediately, bool doExternalSafe)
        {
            m_log.WriteLine("Execution thread: run {0}", testFunction);
            if (breakImmediately)
            {
                BreakImmediately();
            }
            try
            {
                testFunction.Invoke(m_target, description, inputs, outputs);
            }
            catch (CodeExitException e)
            {
                if (m_lastFunctionReturnArgs.Length > 0 && m_lastFunctionReturnArgs[0] is IntValue)
                {
                    m_lastFunctionReturnArgs[0] = new IntValue(e.ReturnCode);
                }
                throw;
            }
            if (doExternalSafe)
            {
                m_target.Jtag.ExternalSafe(FileLocation.Empty);
            }
        }

        private void RunCondition(string conditionName)
        {
            m_log.WriteLine("Execution thread: run condition {0}", conditionName);
            // Stored for NotifyConditionCompletion and WaitForCondition, which both read it after
            // the worker finishes.
            m_lastConditionResult = m_target.RunCondition(conditionName);
        }

        private void BreakImmediately()
        {
            m_log.WriteLine("Trigger immediate breakpoint");
            TriggerImmediateBreakpoint();
        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, where the debugger stops.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TriggerImmediateBreakpoint()
        {
            System.Diagnostics.Debugger.Break();
        }

        /// <summary>
        /// Returns null when the device, bus or pin is missing or the bus index throws
        /// ArgumentException. ApplyOverrides and ReleaseBusOverrideLocks both skip such overrides,
        /// so they stay symmetric.
        /// </summary>
        private RTNet FindBusOverrideNet(BusAccessOverrideInfo busOverride)
        {
            DeviceBase device = m_target.GetTestDevice(busOverride.TestDevice.BoardName, busOverride.TestDevice.DeviceRef);
            if (device == null)
            {
                return null;
            }

            RuntimeBus bus = device.GetBus(busOverride.BusName);
            if (bus == null)
            {
                return null;
            }

            IActivePin pin = null;
            try
            {
                pin = bus[busOverride.BusIndex];
            }
            catch (ArgumentException)
            {
                return null;
            }

            if (pin == null)
            {
                return null;
            }
            return pin.Net;
        }

        /// <summary>
        /// Runs on the worker thread as the run's continuation. Waveform scans are sent and capture
        /// is disarmed even if the pipe is closed. Locks are released, the result is gathered and
        /// pending external hardware changes are discarded. The notification is in finally, so the
        /// controller hears of completion even if those steps throw; it then carries 0 when no
        /// result was gathered.
        /// </summary>
        unsafe private void OnFunctionCompletion(TestFunction function)
        {
            m_log.WriteLine("OnFunctionCompletion: enter");

            m_target.JtagState.SendWaveformScans();
            m_target.JtagState.SaveWaveform = false;

            if (m_ioPipe.Disposed)
            {
                m_log.WriteLine("OnFunctionCompletion: pipe disposed");
                return;
            }

            uint testResult = 0;
            try
            {
                ReleaseBusOverrideLocks(function);
                testResult = GatherTestResult(function);
                if (!m_isDisposed)
                {
                    // Discard changes just before finishing, as some functions temporarily enable external
                    //   hardware inside a function, and we want to avoid applying those changes if they
                    //   are not intended to persist
                    // (e.g. during power measurement)
                    m_target.JtagState.ClearPendingExternalHardwareChanges();
                }
            }
            finally
            {
                // Notify the controlling process that the function has completed.
                if (!m_isDisposed)
                {
                    NotifyFunctionCompletion(testResult);
                }
            }
        }

        /// <summary>
        /// Any stored error gives 1. Otherwise an IntValue in the first output gives its 32-bit
        /// value, and anything else gives 0. For example, outputs [IntValue 5] with no error give
        /// 5, and empty outputs give 0.
        /// </summary>
        unsafe private uint GatherTestResult(TestFunction function)
        {
            XJEaseException exception = m_executionException;
            IXJEaseValue[] rets = m_lastFunctionReturnArgs;
            uint result = exception != null ? 1 : (rets != null && rets.Length >= 1 && rets[0] is IntValue iv) ? iv.GetValue32() : 0;
            m_log.WriteLine("GatherTestResult: result: {0}", result);
            SaveTestResult(function, result);
            return result;
        }

        unsafe private void ReleaseBusOverrideLocks(TestFunction function)
        {
            // Runs after every function, whether or not it threw, so each lock taken in
            // ApplyOverrides is released before the next run.
            foreach (BusAccessOverrideInfo busOverride in function.BusAccessOverrides)
            {
                RTNet net = FindBusOverrideNet(busOverride);
                if (net != null)
                {
                    // The lock type must match the one ApplyOverrideToNet took: a read source
                    // locks the input, otherwise a write source locks the driver.
                    bool isWriteTarget = busOverride.ReadSource == null && busOverride.WriteSource != null;
                    if (isWriteTarget)
                    {
                        net.ReleaseNetDriverLock();
                    }
                    else
                    {
                        net.ReleaseNetInputLock();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the result together with the target's test summary and details, which are wrapped
        /// with m_formatters for serialization. A pipe disposed mid-write is logged and ignored.
        /// </summary>
        unsafe private void NotifyFunctionCompletion(uint result)
        {
            try
            {
                var item = IoItem.CreateFunctionFinished(result, m_target?.IoState.TestSummary,
                        m_target?.IoState.TestDetails.Select(d => new TestDetailTextSurrogate(d, m_formatters)));
                m_ioPipe.Write(item);
                m_log.WriteLine("NotifyFunctionCompletion: written");
            }
            catch (ObjectDisposedException)
            {
                m_log.WriteLine("NotifyFunctionCompletion: disposed!");
            }
        }

        /// <summary>
        /// Writes the stored condition result. It returns early if the pipe is already disposed,
        /// and ignores disposal during the write.
        /// </summary>
        unsafe private void NotifyConditionCompletion()
        {
            m_log.WriteLine("NotifyConditionCompletion: enter");

            if (m_ioPipe.Disposed)
            {
                m_log.WriteLine("NotifyConditionCompletion: pipe disposed");
                return;
            }

            m_log.WriteLine("NotifyConditionCompletion: result: {0}", m_lastConditionResult);

            try
            {
                m_ioPipe.Write(IoItem.CreateConditionFinished(m_lastConditionResult));
                m_log.WriteLine("NotifyConditionCompletion: written");
            }
            catch (ObjectDisposedException)
            {
                m_log.WriteLine("NotifyConditionCompletion: disposed!");
            }
        }

        /// <summary>
        /// Only functions of type Test are recorded in the history, keyed by group and name.
        /// </summary>
        unsafe private void SaveTestResult(TestFunction function, uint result)
        {
            if (function.Type == TestFunctionType.Test)
            {
                m_testFunctionHistory.AddResult(function.GroupName, function.Name, result);
            }
        }

        /// <summary>
        /// Returns true when there is nothing to wait on. It returns false only when a timed wait
        /// expires. A faulted task stores its first inner exception unless an error is already set.
        /// m_executionThread is cleared even after a timeout, which lets PrepareRunCode accept a
        /// new run.
        /// </summary>
        private bool WaitForExecutionCompletion(TimeSpan? timeout = null)
        {
            Task lastThread = m_executionTask;
            if (lastThread == null)
            {
                return true;
            }

            bool result;
            try
            {
                if (timeout.HasValue)
                {
                    result = lastThread.Wait(timeout.Value);
                }
                else
                {
                    lastThread.Wait();
                    result = true;
                }
            }
            catch (AggregateException ae)
            {
                if (m_executionException == null)
                {
                    Exception exception = ae.InnerExceptions[0];
                    m_executionException = exception as XJEaseException ?? new XJEaseRuntimeException(exception.Message, exception);
                }
                result = true;
            }

            m_executionThread = null;
            return result;
        }

        /// <summary>
        /// Only stores the exception. The next WaitForXjease reports it to the caller.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            m_asyncException = e.ExceptionObject as Exception;
        }

        /// <summary>
        /// Serializer and satellite resource lookups are declined. Otherwise each listed external
        /// DLL is loaded in turn, its timestamp is checked, and the first whose simple name matches
        /// without regard to case is returned. Returning null leaves the request unresolved.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            String assemblyName = new AssemblyName(args.Name).Name;
            if (assemblyName.EndsWith(".XmlSerializers") || assemblyName.EndsWith(".resources"))
            {
                return null;
            }
            foreach (ExternalApiDetails info in m_startup.ExternalDlls)
            {
                Assembly assembly = Assembly.LoadFrom(info.LoadPath);
                info.CheckTimestamp();
                if (String.Equals(assembly.GetName().Name, assemblyName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Reacts only to assemblies whose path matches a listed external DLL. The API is
        /// initialised on the current target if there is one, and its alias is remembered so that
        /// SetupTarget can initialise it on later targets.
        /// </summary>
        private void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs e)
        {
            var external = m_startup.ExternalDlls.Find(a => PathUtils.PathsEqual(a.LoadPath, e.LoadedAssembly.Location));
            if(external == null)
            {
                return;
            }

            m_target?.InitialiseExternalApi(external.Alias);
            if (m_loadedExternalApis == null)
            {
                m_loadedExternalApis = new List<string> { external.Alias };
            }
            else
            {
                m_loadedExternalApis.Add(external.Alias);
            }
        }

        /// <summary>
        /// Resolves the object to invoke on, then lets the function pick the method that matches
        /// the input and output values.
        /// </summary>
        private TestFunctionMethod FindTestMethod(TestFunction function, IXJEaseValue[] inputs, IXJEaseValue[] outputs)
        {
            Guard.AgainstNull(inputs, nameof(inputs));
            Guard.AgainstNull(outputs, nameof(outputs));
            object target = FindFunctionTarget(function);
            MethodInfo method = function.MatchMethod(target, inputs, outputs);
            return new TestFunctionMethod(target, method);
        }

        /// <summary>
        /// A circuit function runs on the target itself, or on the object held in the named field,
        /// found by reflection among public fields; a missing or null field is an error. A device
        /// function runs on its test device, and a device that cannot be found is an error. Any
        /// other function kind is rejected.
        /// </summary>
        private unsafe object FindFunctionTarget(TestFunction function)
        {
            object target;
            switch (function)
            {
                case TestFunctionCircuit circuitFunction:
                    if (circuitFunction.TargetFieldName == null)
                    {
                        target = m_target;
                    }
                    else
                    {
                        var circuitFunc = circuitFunction;
                        object result = m_target.GetType().GetField(circuitFunc.TargetFieldName)?.GetValue(m_target);
                        if (result == null)
                        {
                            throw new XJEaseInternalRuntimeException(
                                $"Failed to run {function.Name}: target field {circuitFunc.TargetFieldName} was not found.");
                        }
                        target = result;
                    }
                    break;
                case TestFunctionDevice deviceFunction:
                    target = m_target.GetTestDevice(deviceFunction.BoardName, deviceFunction.DeviceRef) ??
                                throw new XJEaseException(
                                    $"Unable to find test device {deviceFunction.BoardName}.{deviceFunction.DeviceRef}.");
                    break;
                default:
                    throw new XJEaseInternalRuntimeException($"Failed to run {function.Name}: unexpected {function.GetType()}.");
            }
            return target;
        }

        /// <summary>
        /// Needs a licence for the linked XJLink's serial number, plus either the XJEase or the
        /// unlimited XJEase module; the checks short-circuit in that order. Playback errors become
        /// a LicensingException with their message, and hardware errors count as no licence.
        /// RunXjeaseAction turns the LicensingException into an XJEaseException.
        /// </summary>
        private void CheckXJEaseAuth()
        {
            bool authOk;
            try
            {
                authOk = (bool)Licensing.Checkout(m_hardware.Link.SerialNumber, AuthModule.XJLink) &&
                   ((bool)Licensing.Checkout(AuthModule.XJEase) || (bool)Licensing.Checkout(AuthModule.XJEaseUnlimited));
            }
            catch (PlaybackException e)
            {
                throw new LicensingException("Error checking licence: " + e.Message);
            }
            catch (HardwareException)
            {
                authOk = false;
            }

            if (!authOk)
            {
                throw new LicensingException("You do not have a licence to run XJEase code.");
            }
        }
    }
}

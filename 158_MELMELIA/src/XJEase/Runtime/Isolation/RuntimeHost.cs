/*
 * Carries an XJEase run across a process boundary and wraps the hardware used by that run.
 * SerializingOutputHandler turns each output call into an IoItem written to a protobuf pipe.
 * RuntimeStartup is a protobuf contract holding the circuit, chain, configurations and flattened
 * test list; it is built from a Project and written to or read from a stream.
 * ServerRuntimeHardwareInteraction is a remoted object that opens a HardwareHandle from an XJLink
 * on demand, relays its events and LED control to clients, and can hand the handle to another
 * process and take it back. TestDetailTextSurrogate and TestFunction hold the serialisable test
 * details, and TestFunction binds a test function to a method by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ConnectionTest;
using MELMELIA.FileDebug;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using MELMELIA.Serialization;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.ExternalApi;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime.Isolation
{
    /// <summary>
    /// HTML formatters are not written to the pipe themselves: each one is kept in the shared
    /// FormatterCollection, and only a stub carrying its collection id is sent.
    /// </summary>
    internal class SerializingOutputHandler : IOutputHandler, IDisposable
    {
        public SerializingOutputHandler(ProtobufPipeClient<IoItem> pipe, FormatterCollection formatters)
        {
            m_pipe = pipe;
            m_formatters = formatters;
        }

        private readonly ProtobufPipeClient<IoItem> m_pipe;
        private readonly FormatterCollection m_formatters;

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        private bool m_isDisposed;
        /// <summary>
        /// The end-of-stream item is written only by the first Dispose(true); later Dispose calls
        /// add nothing, although a direct call to Stop writes one each time.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed & disposing)
            {
                Stop();
            }
            m_isDisposed = true;
        }

        #endregion

        public void TextOutput(OutputTextType type, OutputFormatSettings format, string text)
        {
            m_pipe.Write(IoItem.CreateText(type, format, text));
        }

        public void FormattedOutput(IHtmlFormatter formatter)
        {
            // The id returned by the collection ties the stub that is sent back to the formatter
            // object held on this side.
            var id = m_formatters.Add(formatter);
            var stub = new HtmlFormatterStub(formatter, id);
            m_pipe.Write(IoItem.CreateFormatted(stub));
        }

        public void Stop()
        {
            m_pipe.Write(IoItem.CreateEof());
        }
    }

    /// <summary>
    /// SkipConstructor makes protobuf deserialisation fill the readonly fields straight from the
    /// stream, so the defaults set in the constructors apply only to instances built in code.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    internal class RuntimeStartup
    {
        #region Runner data fields

        [ProtoMember(1)]
        public readonly RTCircuit Circuit;

        [ProtoMember(2)]
        public readonly RuntimeChainDescription Chain;

        [ProtoMember(3)]
        public readonly uint SerialNumber;

        [ProtoMember(4)]
        public readonly string BaseDir;

        [ProtoMember(5)]
        public readonly string PackFile;

        [ProtoMember(6)]
        public readonly CircuitConfiguration CircuitConfig;

        [ProtoMember(7)]
        public readonly JtagConfiguration JtagConfig;

        [ProtoMember(8)]
        public readonly SerialisedFileDebugConfig FileDebugConfig;

        [ProtoMember(9)]
        public readonly HardwareConfig HardwareConfig;

        [ProtoMember(10)]
        public readonly List<TargetConfigValue> ConfigValues;

        [ProtoMember(11)]
        public readonly List<ExternalApiDetails> ExternalDlls;

        [ProtoMember(12)]
        public readonly string DefaultProfile;

        [ProtoMember(13)]
        public readonly FlattenedTestList TestList;

        [ProtoMember(14)]
        public readonly WaveformConfig WaveformConfig;

        #endregion

        public RootIoContext CreateIoContext()
        {
            // A pack file takes precedence: BaseDir is used only when PackFile is null.
            return PackFile == null ? new BaseIoContext(BaseDir) : (RootIoContext)new PackFileIoContext(PackFile, true);
        }

        #region Serialization (remoting & protobuf)

        /// <summary>
        /// Static constructors run before the first use of the type, so registration happens before
        /// any Serialize or Deserialize call.
        /// </summary>
        static RuntimeStartup()
        {
            // The runtime and XJEase serializer modules must be registered before any instance is
            // serialised or deserialised, so this is done in the static constructor.
            RuntimeSerializer.RegisterModules(new RuntimeSerializerModule(), new XJEaseSerializerModule());
        }

        /// <summary>
        /// Null arguments get defaults: circuit config (false), JTAG config (true, true, false,
        /// false), file debug disabled, an empty config value list, an empty test list and a new
        /// waveform config. HardwareConfig, ExternalDlls, BaseDir, PackFile and DefaultProfile stay
        /// null. Enumerables are copied into new lists with ToList.
        /// </summary>
        private RuntimeStartup(RTCircuit circuit, RuntimeChainDescription chain, uint serialNumber, string baseDir = null, string packFile = null,
            CircuitConfiguration circuitConfig = null, JtagConfiguration jtagConfig = null, SerialisedFileDebugConfig fdConfig = null,
            HardwareConfig hardwareConfig = null, IEnumerable<TargetConfigValue> configValues = null, IEnumerable<ExternalApiDetails> externalDlls = null,
            string defaultProfile = null, FlattenedTestList testList = null, WaveformConfig waveformConfig = null)
        {
            Circuit = circuit;
            Chain = chain;
            SerialNumber = serialNumber;
            BaseDir = baseDir;
            PackFile = packFile;
            CircuitConfig = circuitConfig ?? new CircuitConfiguration(false);
            JtagConfig = jtagConfig ?? new JtagConfiguration(true, true, false, false);
            FileDebugConfig = fdConfig ?? new SerialisedFileDebugConfig(FDMode.Disabled);
            HardwareConfig = hardwareConfig;
            ConfigValues = configValues == null ? new List<TargetConfigValue>(0) : configValues.ToList();
            ExternalDlls = externalDlls == null ? null : externalDlls.ToList();
            DefaultProfile = defaultProfile;
            TestList = testList ?? new FlattenedTestList();
            WaveformConfig = waveformConfig ?? new WaveformConfig();
        }

        /// <summary>
        /// hardwareConfig must not be null, because GetHardwareConfig reads its properties. The
        /// chained call passes null for chain, base directory, pack file and default profile, and
        /// the body fills them from the project.
        /// </summary>
        public RuntimeStartup(Project project, HardwareConfig hardwareConfig, uint serialNumber = 0, CircuitConfiguration circuitConfig = null, JtagConfiguration jtagConfig = null,
            SerialisedFileDebugConfig fdConfig = null, IEnumerable<TargetConfigValue> configValues = null, IEnumerable<ExternalApiDetails> externalDlls = null, WaveformConfig waveformConfig = null)
            : this(new RTCircuit(project.NCCircuit), null, serialNumber, null, null, circuitConfig, GetJtagConfig(project, jtagConfig), fdConfig,
                GetHardwareConfig(project, hardwareConfig), configValues, externalDlls, null, new FlattenedTestList(ProjectTestGroups(project)), waveformConfig)
        {
            // The chain description is built here rather than in the chained call because it needs
            // the Circuit that the chained constructor has just assigned.
            Chain = new RuntimeChainDescription(Circuit, project.Chain);
            var io = project.Io;
            BaseDir = io.BaseDir;
            var pack = io as PackFileIoContext;
            if (pack != null)
            {
                PackFile = pack.Filename;
            }
            // The default profile stays null when the project chain has no default profile.
            DefaultProfile = project.Chain.DefaultProfile?.Name;
        }

        /// <summary>
        /// Builds a new instance instead of changing this one; each null argument keeps the current
        /// value. For example, Update(jtagConfig: j) copies every field but replaces JtagConfig
        /// with j. Circuit, Chain and TestList are passed as the same objects.
        /// </summary>
        public RuntimeStartup Update(CircuitConfiguration circuitConfig = null, JtagConfiguration jtagConfig = null, SerialisedFileDebugConfig fdConfig = null, WaveformConfig waveformConfig = null)
        {
            return new RuntimeStartup(Circuit, Chain, SerialNumber, BaseDir, PackFile, circuitConfig ?? CircuitConfig, jtagConfig ?? JtagConfig, fdConfig ?? FileDebugConfig,
                HardwareConfig, ConfigValues, ExternalDlls, DefaultProfile, TestList, waveformConfig ?? WaveformConfig);
        }

        /// <summary>
        /// The pin map comes from hardwareConfig only when it has one and LockPinMap is set;
        /// otherwise the project chain's mapping wins. A null Frequency falls back to the chain's
        /// frequency.
        /// </summary>
        private static HardwareConfig GetHardwareConfig(Project project, HardwareConfig hardwareConfig)
        {
            PinMapping pinMap;
            if (hardwareConfig.PinMap != null && hardwareConfig.LockPinMap)
            {
                pinMap = hardwareConfig.PinMap;
            }
            else
            {
                pinMap = project.Chain.PinMapping;
            }

            return new HardwareConfig(hardwareConfig) { PinMap = pinMap, Frequency = hardwareConfig.Frequency ?? project.Chain.Frequency };
        }

        private static JtagConfiguration GetJtagConfig(Project project, JtagConfiguration engineConfig)
        {
            // The project's IDCODE check setting and a clone of its connection test config replace
            // the engine's values, so the project's test config is never changed through the run.
            var config = (engineConfig ?? new JtagConfiguration(true, true, false, false)).Update(
                idCodeCheckEnabled: project.Chain.IdcodeCheck,
                connTestConfig: project.ConnectionTest.ConnTest?.Clone());
            // Ensure special options in the engine configuration are not overridden by the project
            if (config.ConnTestConfig != null && engineConfig?.ConnTestConfig != null)
            {
                config.ConnTestConfig.OutputFullData = engineConfig.ConnTestConfig.OutputFullData;
                config.ConnTestConfig.EnableSpeaBedOfNails = engineConfig.ConnTestConfig.EnableSpeaBedOfNails;
                config.ConnTestConfig.EnableSpeaFlyingProbe = engineConfig.ConnTestConfig.EnableSpeaFlyingProbe;
                config.ConnTestConfig.EnableXJLink2Pins = engineConfig.ConnTestConfig.EnableXJLink2Pins;
                config.ConnTestConfig.EnableTakayaFlyingProbe = engineConfig.ConnTestConfig.EnableTakayaFlyingProbe;
            }
            return config;
        }

        /// <summary>
        /// Yields the project's test groups in list order, then the board initialisation test last
        /// when there is one.
        /// </summary>
        private static IEnumerable<RunnerTestGroup> ProjectTestGroups(Project project)
        {
            foreach (var group in project.TestList)
            {
                yield return group;
            }
            if (project.BoardInitialisationTest != null)
            {
                yield return project.BoardInitialisationTest;
            }
        }

        public void Serialize(Stream stream)
        {
            try
            {
                RuntimeSerializer.Serialize(stream, this);
            }
            catch (Exception ex)
            {
                // Any serialisation failure reaches callers as an IOException with the same
                // message and the original as inner exception. Deserialize does not wrap its
                // exceptions.
                throw new IOException(ex.Message, ex);
            }
        }

        public static RuntimeStartup Deserialize(Stream stream)
        {
            return RuntimeSerializer.Deserialize<RuntimeStartup>(stream);
        }

        #endregion

        #region Stack size

        /// <summary>
        /// 4 MiB normally and 8 MiB when a debugger is attached or in a Debug build.
        /// </summary>
        private const int DefaultStackSize = 4 * 1024 * 1024, DefaultStackSize_Debug = 8 * 1024 * 1024;
        private static int? m_stackSize = null;
        /// <summary>
        /// Computed on first read and cached in a static field. The "SerializationStackSize" app
        /// setting overrides the default whenever int.TryParse accepts it, for example "16777216"
        /// gives 16 MiB. A value that does not parse is reported on the error output and the
        /// default is kept.
        /// </summary>
        public static int RequiredStackSize
        {
            get
            {
                if (!m_stackSize.HasValue)
                {
                    bool useDefault = System.Diagnostics.Debugger.IsAttached || MelmeliaVersion.Configuration == BuildConfiguration.Debug;
                    m_stackSize = useDefault ? DefaultStackSize_Debug : DefaultStackSize;
                    string sizeSetting = System.Configuration.ConfigurationManager.AppSettings["SerializationStackSize"];
                    if (sizeSetting != null)
                    {
                        int newStackSize;
                        if(int.TryParse(sizeSetting, out newStackSize))
                        {
                            m_stackSize = newStackSize;
                        }
                        else
                        {
                            OutputSource.Error.WriteLine($"Invalid serialization stack size: {sizeSetting}");
                        }
                    }
                }
                return m_stackSize.Value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Clients hold this remoted object while the HardwareHandle behind it can be opened, replaced
    /// or released. Its events and its LED control object stay the same across those changes.
    /// </summary>
    internal class ServerRuntimeHardwareInteraction : DeterministicMarshalByRefObject, IRuntimeHardwareInteraction
    {
        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs in the finally block so it still happens if releasing the handle
            // throws.
            try
            {
                if (!m_isDisposed & disposing)
                {
                    // Kill the handle
                    ClearHandle();
                }
            }
            finally
            {
                base.Dispose(disposing);
                m_isDisposed = true;
            }
        }

        private bool m_isDisposed;

        #endregion

        #region Fields

        private readonly XJLink m_xjlink;
        private readonly HardwareConfig m_config;
        private readonly RTCircuit m_circuit;
        private readonly IServerLog m_log;

        private HardwareHandle m_hwif = null;
        /// <summary>
        /// Opens a handle on first access. It can still return null when no XJLink was given.
        /// </summary>
        internal HardwareHandle Handle
        {
            get
            {
                if (m_hwif == null)
                {
                    EnsureHandle();
                }
                return m_hwif;
            }
        }

        /// <summary>
        /// True whenever no handle is held, including before the first one is opened.
        /// </summary>
        internal bool HandleReleased
        {
            get { return m_hwif == null; }
        }

        internal XJLink Link
        {
            get { return m_xjlink; }
        }

        #endregion

        protected override IEnumerable<MarshalByRefObject> NestedMarshalByRefObjects
        {
            // The LED control is listed first, followed by whatever the base class lists.
            get
            {
                yield return m_leds;
                foreach (var nested in base.NestedMarshalByRefObjects)
                {
                    yield return nested;
                }
            }
        }

        #region Construction

        public ServerRuntimeHardwareInteraction(XJLink xjlink, HardwareConfig config, RTCircuit circuit, IServerLog log)
        {
            m_xjlink = xjlink;
            m_config = config;
            m_circuit = circuit;
            m_log = log;
        }

        #endregion

        #region Surface area for client

        private readonly ServerLedControl m_leds = new ServerLedControl();

        public event EventHandler ButtonPressed;

        public event EventHandler<AsyncHardwareErrorEventArgs> AsyncError;

        public ILedControl Leds
        {
            get { return m_leds; }
        }

        /// <summary>
        /// Clients keep one LED object while the handle changes. With no handle, all reads and
        /// writes go to NullLedControl.Instance.
        /// </summary>
        private class ServerLedControl : MarshalByRefObject, ILedControl
        {
            public LedState Green
            {
                get { return m_leds.Green; }
                set { m_leds.Green = value; }
            }

            public LedState Red
            {
                get { return m_leds.Red; }
                set { m_leds.Red = value; }
            }

            public LedState Yellow
            {
                get { return m_leds.Yellow; }
                set { m_leds.Yellow = value; }
            }

            public void SetHandle(HardwareHandle handle)
            {
                m_leds = handle == null ? NullLedControl.Instance : handle.Leds;
            }

            private ILedControl m_leds = NullLedControl.Instance;
        }

        /// <summary>
        /// Does nothing unless a handle is open and accessible. Power is switched off first, then
        /// the PIO pins are disconnected and given the safe pin map.
        /// </summary>
        public void Disable()
        {
            if (m_hwif != null && m_hwif.CanAccess)
            {
                try
                {
                    m_hwif.SwitchPower(false);

                    // Each PIO pin sets bit PinNum - 1 in the mask. For example, pins 1 and 3 give
                    // 0b101 = 5.
                    uint mask = m_hwif.PinMap.PioPins.Aggregate<PioPin, uint>(0, (acc, pin) => acc | (uint)(1 << ((int)pin.Pin.PinNum - 1)));

                    // Disconnect PIO pins
                    m_hwif.PioAccess(0, 0, mask, disconnectPrevious: false);

                    // Safe pin map for PIO pins
                    m_hwif.SetupSafePinMap(m_hwif.PinMap);
                }
                catch (HardwareException)
                {
                    // Swallow
                }
            }
        }

        public void Release()
        {
            ClearHandle();
        }

        /// <summary>
        /// Returns null when no handle is open or the hardware is unplugged. A permanent hand-over
        /// also disposes the handle here, so afterwards only the target side owns the hardware.
        /// </summary>
        public ITeleportData TakeBack(bool permanent, uint targetProcessId = 0)
        {
            m_log.WriteLine("Server hardware: TakeBack (target process id: {0})", targetProcessId);
            if (m_hwif == null || m_hwif.IsUnplugged)
            {
                m_log.WriteLine("Server hardware: TakeBack: no handle");
                return null;
            }

            var data = m_hwif.Teleport(targetProcessId, permanent);
            if (permanent)
            {
                ClearHandle();
            }
            return data;
        }

        public void Teleport(ITeleportData teleportData)
        {
            Materialise(teleportData);
        }

        /// <summary>
        /// Always disposes the current handle and asks the XJLink for a fresh one.
        /// </summary>
        public void ReOpen()
        {
            Release();
            EnsureHandle();
        }

        /// <summary>
        /// Reopens only when a handle exists but cannot be accessed. When no handle is held,
        /// nothing happens.
        /// </summary>
        public void ReOpenIfCanNotAccess()
        {
            if (m_hwif != null && !m_hwif.CanAccess)
            {
                ReOpen();
            }
        }

        /// <summary>
        /// These calls use m_hwif directly rather than Handle, so a handle must already be open.
        /// The sequence is looked up by its name.
        /// </summary>
        public void RunSequence(string sequence)
        {
            var seq = m_hwif.TrstRunner.Sequences[sequence];
            seq.Run(m_hwif.TrstRunner);
        }

        public void TmsReset()
        {
            m_hwif.TrstRunner.TmsReset();
        }

        public void SetPins(IEnumerable<SetStep> steps)
        {
            m_hwif.TrstRunner.SetPins(steps);
        }

        #endregion

        /// <summary>
        /// With no live handle, a new handle is built from the teleport data and attached.
        /// Otherwise the existing handle absorbs the data and keeps its event subscriptions.
        /// </summary>
        internal void Materialise(ITeleportData teleportData)
        {
            if (m_hwif == null || m_hwif.IsDisposed)
            {
                // This will only be hit when the target is the current runner process
                var handle = teleportData.Materialise();
                SetHandle(handle);
            }
            else
            {
                m_hwif.Materialise(teleportData);
            }

            m_log.WriteLine("Server hardware: materialised handle successfully");
        }

        private void EnsureHandle()
        {
            // Does nothing without an XJLink or when a handle is already held.
            if (m_xjlink != null && m_hwif == null)
            {
                var handle = m_xjlink.GetHandle(m_config);
                SetHandle(handle);
            }
        }

        /// <summary>
        /// Events are subscribed before the LED and circuit setup. If setup fails with a circuit
        /// setup or hardware exception, ClearHandle unsubscribes and disposes the new handle before
        /// the exception is rethrown, leaving no handle. Other exception types leave the handle
        /// attached.
        /// </summary>
        private void SetHandle(HardwareHandle hwif)
        {
            m_hwif = hwif;
            m_hwif.ButtonPressed += HardwareHandle_ButtonPressed;
            m_hwif.AsyncHardwareError += HardwareHandle_AsyncHardwareError;
            try
            {
                m_leds.SetHandle(m_hwif);
                m_circuit.SetupExternalHardware(m_hwif);
            }
            catch (Exception ex) when (ex is RTCircuitSetupException || ex is HardwareException)
            {
                ClearHandle();
                throw;
            }
        }

        /// <summary>
        /// Safe to call repeatedly. LEDs are pointed at the null control and events are
        /// unsubscribed before disposal, so the disposed handle can no longer reach this object or
        /// its clients.
        /// </summary>
        private void ClearHandle()
        {
            if (m_hwif == null)
            {
                return;
            }

            m_log.WriteLine("Server hardware: clear handle");
            m_leds.SetHandle(null);
            m_hwif.AsyncHardwareError -= HardwareHandle_AsyncHardwareError;
            m_hwif.ButtonPressed -= HardwareHandle_ButtonPressed;
            m_hwif.Dispose();
            m_hwif = null;
        }

        private void HardwareHandle_ButtonPressed(object sender, EventArgs e)
        {
            // Relay to anything that's listening (using the permanent surface area).
            ButtonPressed?.Invoke(this, e);
        }

        private void HardwareHandle_AsyncHardwareError(object sender, AsyncHardwareErrorEventArgs e)
        {
            // Clients receive this object as sender and new event args carrying the same
            // exception, never the handle itself.
            AsyncError?.Invoke(this, new AsyncHardwareErrorEventArgs(e.Exception));
        }
    }

    /// <summary>
    /// Protobuf form of TestDetailText. Either the formatter stub is set, or Format and Text are
    /// set, never both. The formatter itself stays in the FormatterCollection under the stub's id.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    internal class TestDetailTextSurrogate
    {
        [ProtoMember(1)]
        public readonly HtmlFormatterStub HtmlFormatter;
        [ProtoMember(2)]
        public readonly OutputFormatSettings Format;
        [ProtoMember(3)]
        public readonly string Text;

        public TestDetailTextSurrogate(TestDetailText detail, FormatterCollection formatters)
        {
            if (detail.HtmlFormatter == null)
            {
                this.Format = detail.OutputFormat;
                this.Text = detail.OutputFormatText;
            }
            else
            {
                var id = formatters.Add(detail.HtmlFormatter);
                this.HtmlFormatter = new HtmlFormatterStub(detail.HtmlFormatter, id);
            }
        }

        /// <summary>
        /// A null surrogate converts to null. A surrogate with a stub becomes a formatter-based
        /// TestDetailText, and otherwise the format and text are used.
        /// </summary>
        public static implicit operator TestDetailText(TestDetailTextSurrogate surrogate)
        {
            if (surrogate == null)
            {
                return null;
            }
            else if (surrogate.HtmlFormatter == null)
            {
                return new TestDetailText(surrogate.Format, surrogate.Text);
            }
            else
            {
                return new TestDetailText(surrogate.HtmlFormatter);
            }
        }
    }

    #region Custom events

    /// <summary>
    /// Serializable description of one test function. MatchMethod binds it by CodeName to a public
    /// instance method on a target object.
    /// </summary>
    [Serializable]
    internal abstract class TestFunction
    {
        public string DisplayName { get; }
        public string Name { get; }
        public string CodeName { get; }
        public string GroupName { get; }
        public string Profile { get; }
        public List<int> Arguments { get; }
        public TestFunctionType Type { get; }
        public bool DoExternalSafeAfter { get; }
        public List<BusAccessOverrideInfo> BusAccessOverrides { get; }

        protected TestFunction(RunnerTestGroup group, RunnerTestFunction runnerFunction, TestFunctionType type, string codeName)
            : this(runnerFunction, group.Profile?.Name, type, codeName)
        {
            GroupName = group.Name;
        }

        protected TestFunction(RunnerTestFunction runnerFunction, string profile, TestFunctionType type, string codeName)
        {
            DisplayName = runnerFunction.ToString();
            Name = runnerFunction.Name;
            CodeName = codeName;
            Type = type;
            DoExternalSafeAfter = runnerFunction.DoExternalSafeAfterTest;
            // An empty profile name is stored as null, so null alone means no profile.
            Profile = string.IsNullOrEmpty(profile) ? null : profile;
            BusAccessOverrides = runnerFunction.PinAccessOverrides.Select(p => new BusAccessOverrideInfo(p)).ToList();

            // Arguments stays null, not an empty list, when the function has no valid arguments.
            if (runnerFunction.ValidArguments.Any())
            {
                Arguments = runnerFunction.ValidArguments.Select(a => a.Id).ToList();
            }
        }

        protected TestFunction(string displayName, TestFunctionType type, string codeName)
        {
            DisplayName = displayName;
            // Profile, Arguments, BusAccessOverrides and GroupName are left null for functions
            // built this way.
            Name = "";
            CodeName = codeName;
            Type = type;
        }

        /// <summary>
        /// Only the first void method with the right total parameter count is checked against the
        /// argument types, so another overload of the same count is never tried. Each of the three
        /// failures throws its own XJEaseException naming the function.
        /// </summary>
        public System.Reflection.MethodInfo MatchMethod(object target, IXJEaseValue[] inputs, IXJEaseValue[] outputs)
        {
            Guard.AgainstNull(inputs, "inputs");
            Guard.AgainstNull(outputs, "outputs");
            var candidates = target.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Where(m => m.Name == CodeName);
            if (!candidates.Any())
            {
                throw new XJEaseException("Cannot find function \"" + DisplayName + "\".");
            }
            int totalArgCount = inputs.Length + outputs.Length;
            var method = candidates.FirstOrDefault(m => m.ReturnType == typeof(void) && m.GetParameters().Length == totalArgCount);
            if (method == null)
            {
                throw new XJEaseException("Incorrect number of arguments to function \"" + DisplayName + "\".");
            }
            if (!MatchParameters(method, inputs, outputs))
            {
                throw new XJEaseException("Cannot match all the arguments to function \"" + DisplayName + "\".");
            }
            // Found a match
            return method;
        }

        /// <summary>
        /// Parameters are matched in order, inputs first and then outputs. For example, two inputs
        /// and one output need a three-parameter method whose first two parameters are by value and
        /// whose third is ref or out.
        /// </summary>
        private static bool MatchParameters(System.Reflection.MethodInfo method, IXJEaseValue[] inputs, IXJEaseValue[] outputs)
        {
            int totalArgCount = inputs.Length + outputs.Length;
            var parameters = method.GetParameters();
            if (parameters.Length != totalArgCount)
            {
                return false;
            }
            int pIndex = 0;
            for (int iIndex = 0; iIndex < inputs.Length; iIndex++)
            {
                var type = inputs[iIndex].GetType();
                var pType = parameters[pIndex].ParameterType;
                if (!ValueConverter.Supports(type, pType))
                {
                    return false;
                }
                // Inputs must be passed by value; IsOut is tested as well as IsByRef.
                if (parameters[pIndex].IsOut || pType.IsByRef)
                {
                    return false;
                }
                pIndex++;
            }
            for (int oIndex = 0; oIndex < outputs.Length; oIndex++)
            {
                if (!parameters[pIndex].ParameterType.IsByRef)
                {
                    return false;
                }
                // GetElementType strips the by-ref wrapper, so a "ref T" parameter is compared as
                // T.
                var pType = parameters[pIndex].ParameterType.GetElementType();

                // Null slots are filled in the caller's own outputs array, so the caller receives
                // the created values even when a later parameter makes the match fail.
                if (outputs[oIndex] == null)
                {
                    // A null output is a new variable, so create it with the parameter's type
                    outputs[oIndex] = (IXJEaseValue)Activator.CreateInstance(pType);
                }
                else
                {
                    var type = outputs[oIndex].GetType();
                    // Existing outputs must convert both ways, because their values go into the
                    // method and the results come back into them.
                    if (!ValueConverter.Supports(type, pType) || !ValueConverter.Supports(pType, type))
                    {
                        return false;
                    }
                }

                pIndex++;
            }
            return true;
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Each read returns a new factory instance.
        /// </summary>
        public static TestFunctionFactory Factory
        {
            get { return new TestFunctionFactory(); }
        }
    }
    #endregion
}

using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime.Output;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// The connection test of a JTAG chain: it sorts the chain's nets (drivable, buffer, constant,
    /// logic, AC), builds the test data, runs the DC (and where the devices allow, AC) patterns,
    /// then works out the faults from what was read back, drops the faults expected on nets
    /// outside the units under test and reports the rest.
    /// </summary>
    public class ConnTest : ConnTestCommon
    {
        /// <summary>Extra test numbers allowed for per net, over the basic tests, when the test arrays are sized.</summary>
        private const int PatternsPerNet = 8;

        private List<CTErrorReport> m_errors = new List<CTErrorReport>();

        protected ConnTest()
        {
        }

        public ConnTest(ConnTestConfig config, JtagChain chain, IOutputHandler output, bool showDevelopmentWarnings)
        {
            Config = config ?? new ConnTestConfig();
            Chain = chain ?? throw new ArgumentNullException(nameof(chain));
            OutputHandler = output ?? NullOutputHandler.Instance;
            ShowDevelopmentWarnings = showDevelopmentWarnings;
            ExternalComponents = new List<RTComponent>();
            LogicTest = new LogicTester(this);
            InitialiseCollections();
        }

        public LogicTester LogicTest { get; protected set; }
        public IctTester IctTest { get; protected set; }
        public FaultAnalyser FaultAnalysis { get; protected set; }
        public LogicFaultAnalyser LogicAnalysis { get; protected set; }
        public FullDataOutputWriter FullDataWriter { get; private set; }

        /// <summary>The faults found by the last run.</summary>
        public IReadOnlyList<CTErrorReport> Errors => m_errors;

        public int NetsTested { get; private set; }
        public int PinsTested { get; private set; }

        /// <summary>Stops a running test at its next check.</summary>
        public void Abort() => m_aborted = true;

        /// <summary>Runs the whole connection test; true if no faults were found.</summary>
        public virtual bool Run()
        {
            m_aborted = false;
            m_currentErrors = new CTErrorList();
            m_errors = new List<CTErrorReport>();

            bool checkConflictingWrites = Chain.CheckConflictingWrites;
            Chain.CheckConflictingWrites = false;
            try
            {
                GetActiveNets();
                LogicTest.GetLogicNets();
                CheckDisplayIncompleteCategorisationWarning();

                DoDot6Test = Config.EnableDot6 && DriveableDot6Nets.Count > 0;
                DoLogicTest = Config.EnableLogicTesting && LogicBlocks.Count > 0;

                PrintText("Testing {0} nets.\n", AllActiveNets.Count);

                var mainTester = new MainTester(this, LogicTest);

                // DC (IEEE 1149.1) patterns
                ConstructDCTests();
                TotalDot1Tests = 4 * (int)(NumBasicDot1Tests + PatternsPerNet * (AllActiveNets.Count + CommonControls.Count + 1));
                CreateCTData(AllActiveNets.Concat(TrstConstNets).Concat(LogicNets).Distinct().ToList(), CTMode.Dot1);
                Chain.SafeBitstream();
                mainTester.RunInitialTests(CTMode.Dot1);
                TotalDot1Tests = ActualNumTests[(int)CTMode.Dot1];
                CheckAbort();

                // AC (IEEE 1149.6) patterns on the pins that have AC cells
                if (DoDot6Test)
                {
                    ConstructACTests();
                    TotalDot6Tests = 4 * (int)(NumBasicDot6Tests + PatternsPerNet * (AllActiveNetsInDot6Tests.Count + CommonControls.Count + 1));
                    CreateCTData(AllActiveNetsInDot6Tests.Concat(JtagDot6Nets).Distinct().ToList(), CTMode.Dot6);
                    mainTester.RunInitialTests(CTMode.Dot6);
                    TotalDot6Tests = ActualNumTests[(int)CTMode.Dot6];
                    CheckAbort();
                }

                // Fault analysis
                var dcErrors = new CTErrorList();
                var acErrors = new CTErrorList();
                FaultAnalysis.DetectFaults(dcErrors, CTMode.Dot1);
                if (DoDot6Test)
                {
                    FaultAnalysis.DetectFaults(acErrors, CTMode.Dot6);
                }
                FaultAnalyser.CombineShorts(dcErrors);
                FaultAnalyser.CombineShorts(acErrors);

                var expected = new ExpectedFaultManager(this);
                var requiredFaults = expected.CalculateRequiredFaults();
                expected.ReconcileACDCFaults(dcErrors, acErrors, requiredFaults);
                expected.RemoveUnsurprisingInvShorts();

                var reporter = new ErrorReporter(this);
                m_errors = m_currentErrors.Select(reporter.CreateErrorReport).ToList();

                NetsTested = AllActiveNets.Count;
                PinsTested = AllActiveNets.SelectMany(n => n.ConnTest[CTMode.Dot1].ActivePins)
                    .Count(p => p.IsInputReady || p.IsOutputReady);

                if (Config.OutputFullData == ConditionalDecision.Always)
                {
                    FullDataWriter = new FullDataOutputWriter(this);
                    FullDataWriter.OutputFullConnTestDataToFile();
                }

                PrintText("{0} nets and {1} pins tested, {2} faults found.\n", NetsTested, PinsTested, m_errors.Count);
                return m_errors.Count == 0;
            }
            catch (Hwif.BrokenChainException ex)
            {
                throw new ConnTestRuntimeException(ex.Message, ex);
            }
            finally
            {
                Chain.CheckConflictingWrites = checkConflictingWrites;
            }
        }

        /// <summary>Creates every list and helper the test stages share, empty.</summary>
        protected void InitialiseCollections()
        {
            AllActiveNets = new List<RTNetBase>();
            AllNetsForDot6Tests = new List<RTNetBase>();
            AllActiveNetsInDot6Tests = new List<RTNetBase>();
            ActiveNets = new List<RTNetBase>();
            AllJtagNets = new List<RTNetBase>();
            DriveableNets = new List<RTNetBase>();
            DriveableDot6Nets = new List<RTNetBase>();
            JtagDot6Nets = new List<RTNetBase>();
            BufferNets = new List<RTNetBase>();
            NegativeBufferNets = new HashSet<RTNetBase>();
            OutputOnlyAndBufferJtagNets = new List<RTNetBase>();
            BufferDot6Nets = new List<RTNetBase>();
            NegativeBufferDot6Nets = new HashSet<RTNetBase>();
            TrstConstNets = new List<RTNetBase>();
            LogicNets = new List<RTNetBase>();
            RefTermNets = new HashSet<RTNet>();
            UncontrollableInDynamicChain = new List<RTNetBase>();
            NetsReturnedToNormalConnTest = new List<RTNet>();
            CommonControls = new List<RTCell>();
            DiffInputNets = new Dictionary<RTNetBase, RTNetBase>();
            DiffInputDot6Nets = new Dictionary<RTNetBase, RTNetBase>();
            ExternalComponents ??= new List<RTComponent>();
            ExternalIctMachines = new List<IExternalHardware>();
            ConstNetDrivers = new List<IActivePin>();
            Dot6ConstNetDrivers = new List<IActivePin>();
            ExternalHwConstNetDrivers = new List<IActivePin>();
            LogicUncontrolledByOtherNets = new List<RTNetBase>();
            LogicBlocks = new HashSet<RTLogicBlock>();
            IndependentBlocks = new List<RTLogicBlock>();
            ExternalDrivenIndependentBlocks = new List<RTLogicBlock>();
            LinkedBlocks = new List<RTLogicBlock>();
            LinkedBlockGroups = new List<List<RTLogicBlock>>();
            LinkedIctDrivenBlockGroups = new List<List<RTLogicBlock>>();
            LinkedLogicTestConstructionData = new List<CTGraySequence>();
            GraySeqStore = new GraySequenceStore();
            m_dot6PulseDevices = new List<RTComponent>();
            m_dot6TrainDevices = new List<RTComponent>();

            if (Chain != null)
            {
                foreach (RTComponent device in Chain.Components)
                {
                    if (device.Bsdl?.Instructions["EXTEST_PULSE"] != null)
                        m_dot6PulseDevices.Add(device);
                    else if (device.Bsdl?.Instructions["EXTEST_TRAIN"] != null)
                        m_dot6TrainDevices.Add(device);
                }
            }

            FaultAnalysis = new FaultAnalyser(this, new DiffSignalFaultAnalyser());
            LogicAnalysis = new LogicFaultAnalyser(this);
            IctTest = new IctTester(this);
        }

        /// <summary>
        /// Sorts the nets of the chain. A net is JTAG if a device in the chain has a cell on it; it
        /// is active if it can be tested; drivable if its default driver can be switched off
        /// (tristate), a buffer net if it can only be driven by two-state outputs; constant nets
        /// keep their value and are recorded through their drivers.
        /// </summary>
        protected void GetActiveNets()
        {
            InitialiseCollections();
            var chainDevices = new HashSet<RTComponent>(Chain.Components);
            uint maxDrivers = 0, maxDot6Drivers = 0;

            foreach (RTNet net in Chain.Circuit.Nets)
            {
                var jtagPins = net.Pins.OfType<RTPin>().Where(p => chainDevices.Contains(p.Component) && (p.ScanCellI != null || p.ScanCellO != null || p.ScanCellI_AC != null)).ToList();
                if (jtagPins.Count == 0)
                    continue;

                AllJtagNets.Add(net);
                if (net.IsRefTerm)
                    RefTermNets.Add(net);
                if (net.UncontrollableInDynamicChain)
                {
                    UncontrollableInDynamicChain.Add(net);
                    continue;
                }
                if (net.IsPowerGround || !NetIsEligible(net, UseExternalPins))
                    continue;

                var outputs = jtagPins.Where(p => p.IsOutputCapable).ToList();
                bool acNet = jtagPins.Any(p => p.IsAcPin);

                if (net.IsConstantNet)
                {
                    TrstConstNets.Add(net);
                    if (net.CurrentDriver?.Pin != null && net.CurrentDriver.Pin.IsOutputReady)
                        ConstNetDrivers.Add(net.CurrentDriver.Pin);
                    continue;
                }

                AllActiveNets.Add(net);
                ActiveNets.Add(net);
                maxDrivers = Math.Max(maxDrivers, (uint)outputs.Count);

                if (outputs.Count > 0 && outputs.All(p => p.IsBufferPin))
                    BufferNets.Add(net);
                else if (outputs.Any(p => p.IsTristateOutputPin))
                    DriveableNets.Add(net);
                if (outputs.Count > 0 && !jtagPins.Any(p => p.IsInputCapable))
                    OutputOnlyAndBufferJtagNets.Add(net);

                if (acNet)
                {
                    JtagDot6Nets.Add(net);
                    AllNetsForDot6Tests.Add(net);
                    AllActiveNetsInDot6Tests.Add(net);
                    maxDot6Drivers = Math.Max(maxDot6Drivers, (uint)outputs.Count);
                    if (outputs.Count > 0 && outputs.All(p => p.IsBufferPin))
                        BufferDot6Nets.Add(net);
                    else if (outputs.Any(p => p.IsTristateOutputPin))
                        DriveableDot6Nets.Add(net);
                }

                foreach (var pin in outputs.Where(p => p.HasCommonControl))
                {
                    if (!CommonControls.Contains(pin.ScanCellC))
                        CommonControls.Add(pin.ScanCellC);
                }
            }

            MaxNoDrivers = maxDrivers;
            MaxNoDot6Drivers = maxDot6Drivers;
        }

        /// <summary>The nets driven by two-state outputs only (for tests that run outside <see cref="Run"/>).</summary>
        protected void GetBufferNets()
        {
            if (AllJtagNets.Count == 0)
                GetActiveNets();
        }

        /// <summary>The common control cells of the chain (for tests that run outside <see cref="Run"/>).</summary>
        protected void GetComCtrlList()
        {
            if (AllJtagNets.Count == 0)
                GetActiveNets();
        }

        /// <summary>Warns when devices on the tested nets are still uncategorised, as their pins may be driven unexpectedly.</summary>
        protected void CheckDisplayIncompleteCategorisationWarning()
        {
            var uncategorised = AllActiveNets.SelectMany(n => n.Pins).Select(p => p.Component)
                .Where(c => c.Type == NCCompType.Uncategorised).Distinct().ToList();
            if (uncategorised.Count > 0)
            {
                PrintNotification("{0} device(s) on the tested nets are not categorised, e.g. {1}; faults may be reported on their nets.\n",
                    uncategorised.Count, uncategorised[0].DisplayName);
            }
        }

        /// <summary>
        /// Creates the test data of a mode for nets and their pins: the JTAG and external pins,
        /// the default driver (the net's current driver pin, if it can drive now) and arrays for
        /// the mode's number of tests.
        /// </summary>
        protected void CreateCTData(List<RTNetBase> nets, CTMode mode)
        {
            int numTests = mode == CTMode.Dot6 ? TotalDot6Tests : mode == CTMode.Dot1 ? TotalDot1Tests : Math.Max(TotalDot1Tests, 4);
            foreach (var net in nets)
            {
                var info = new CTNetInfo();
                info.InitArrays(numTests, mode);
                info.JtagPins = net.Pins.OfType<RTPin>().Where(p => p.ScanCellI != null || p.ScanCellO != null || p.ScanCellI_AC != null).ToList();
                info.ExternalPins = net.Pins.Where(p => !(p is RTPin)).ToList();
                var driver = net.CurrentDriver?.Pin;
                info.DefaultDriver = driver != null && driver.IsOutputReady ? driver : info.ActivePins.FirstOrDefault(p => p.IsOutputReady && p.IsTristateOutputPin);
                net.ConnTest[mode] = info;

                foreach (var pin in info.ActivePins)
                {
                    var pinInfo = new CTPinInfo();
                    pinInfo.InitWrite(numTests);
                    pinInfo.InitRead(numTests);
                    pin.ConnTest[mode] = pinInfo;
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Common;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Class that creates and sets up a basic connection test on a net-list from any scan chain adapter ble.
    /// </summary>
    public class MainTester
    {
        /// <summary>
        /// Shared net data, per-mode test tables and the chain; this class only drives and reads
        /// through it and never owns the net lists.
        /// </summary>
        readonly ConnTestCommon m_core;

        readonly LogicTester m_logicTester;

        /// <summary>
        /// Every helper indexes per-mode tables (ConnTest, test value arrays, ActualNumTests) by
        /// this field, so it has to be set before any helper runs.
        /// </summary>
        CTMode m_mode;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connTestDataObject">The basic details for the ConnTest.</param>
        /// <param name="logic">The LogicTester object.</param>
        public MainTester(ConnTestCommon connTestDataObject, LogicTester logic)
        {
            m_core = connTestDataObject;
            m_logicTester = logic;
            // Defaults to the .1 mode until RunInitialTests sets the mode it was called with.
            m_mode = CTMode.PERFORM_DOT_ONE_TEST;
        }

        /// <summary>
        /// Run the first connection test pass (basics).
        /// </summary>
        public void RunInitialTests(CTMode mode)
        {
            // Order matters below: instructions and timing are loaded first, then every pin is
            // disabled, then buffer nets, logic blocks, AC selection cells and constant drivers
            // are set. The single scan at the end applies all of this before the first pattern is
            // shifted.
            m_mode = mode;
            m_core.SetupInstructionsAndScanTiming(m_mode);
            m_core.SetAllPinsDisableNoConstant();
            m_core.SetupBufferNets(m_mode);
            m_logicTester.SetupLogicBlocks(m_mode);
            m_core.SetACSelectionCells(m_mode);
            m_core.SetConstOutputNetDrivers(m_mode);
            m_core.ScanForcedAndUpdateExternalHardware();
            
            // tests started from zero
            int testNo = 0;

            // Each stage below takes the running test number and moves it on. Pattern results are
            // stored by test number, so the stages must stay in this order.
            PerformBasicAlgorithm(ref testNo);

            // Kept so the code can tell whether any of the later stages added a pattern.
            var testNoAfterBasicAlgo = testNo;
            TestCommonControls(ref testNo);
            TestBufferNets(ref testNo);
            TestReferenceTerminations(ref testNo);
            
            MultiDriverTester multiDrivers = new MultiDriverTester(m_mode, m_core, this, m_logicTester);
            multiDrivers.TestOtherDrivers(ref testNo);

            // If none of the common control, buffer, reference termination or multi-driver stages
            // added a pattern, one idle pattern is run so that pulls have time to settle.
            if (testNo == testNoAfterBasicAlgo)
            {
                PerformIdleForPullRelaxation(ref testNo);
            }

            // The running number is used as the count of tests: it started at zero and rose by one
            // for every pattern, so after patterns 0..N-1 it equals N.
            m_core.ActualNumTests[((int)m_mode)] = testNo;

            // A .6 run leaves the chain set back to .1 instructions and timing, so whatever runs
            // next starts from the default mode.
            if(m_mode == CTMode.PERFORM_DOT_SIX_TEST)
            {
                m_core.SetupInstructionsAndScanTiming(CTMode.PERFORM_DOT_ONE_TEST);
            }
        }

        /// <summary>
        /// Perform the first part of the connection test, the main basic part.
        /// </summary>
        /// <param name="testNo">The current test number, which is updated by reference</param>
        /// <exception cref="System.NotSupportedException"></exception>
        void PerformBasicAlgorithm(ref int testNo)
        {
            uint numBasicTests;

            // Any mode other than .1 or .6 throws here, before any net is driven.
            switch (m_mode)
            {
                case CTMode.PERFORM_DOT_ONE_TEST:
                    numBasicTests = m_core.NumBasicDot1Tests;
                    break;

                case CTMode.PERFORM_DOT_SIX_TEST:
                    numBasicTests = m_core.NumBasicDot6Tests;
                    break;

                default:
                    throw new ConnTestRuntimeException("ConnTest - PerformBasicAlgorithm: Unexpected type of connection test specified");
            }

            List<RTNetBase> driveableNets;

            switch (m_mode)
            {
                case CTMode.PERFORM_DOT_ONE_TEST: driveableNets = m_core.DriveableNets; break;
                case CTMode.PERFORM_DOT_SIX_TEST: driveableNets = m_core.DriveableDot6Nets; break;
                default: throw new System.NotSupportedException("invalid connection test mode");
            }

            // Gives a map from net index to positive net for pairs that are driven differentially,
            // plus the set of negative nets. The negative nets are set only through their positive
            // partner.
            m_core.GetNetsToDiffDrive(driveableNets,
                m_mode == CTMode.PERFORM_DOT_SIX_TEST ? m_core.DiffInputDot6Nets : m_core.DiffInputNets,
                out var netsToDifferentiallyDrive, out var negativeDiffNets);

            // The count comes from the list picked for the mode. Line 123 reads the list for the
            // same mode again, so both must stay in step.
            int numNets = driveableNets.Count;

            // Connectivity test
            for (var basicTestNo = 0; basicTestNo < numBasicTests; basicTestNo++)
            {
                // Default for all nets - drive them all Low
                m_core.SetOutput(DriveValue.Low, testNo, m_mode);

                // Each basic test begins with every output low (line 118). Then each net with a
                // default driver gets its enable set from that net's column in the test value
                // table.
                for (int netNo = 0; netNo < numNets; netNo++)
                {
                    RTNetBase net = m_mode == CTMode.PERFORM_DOT_ONE_TEST ? m_core.DriveableNets[netNo] : m_core.DriveableDot6Nets[netNo];
                    CTNetInfo netInfo = net.ConnTest[m_mode];

                    // A net with no default driver cannot be driven. It still counts toward the
                    // MaxSetNets batching below.
                    if (!(netInfo.DefaultDriver is null))
                    {
                        // Pairs that are driven differentially are set up as a pair, so the
                        // single-ended code that follows is skipped.
                        if (netsToDifferentiallyDrive.ContainsKey(netNo))
                        {
                            SetupDifferentialNetForDrive(netNo, netsToDifferentiallyDrive, basicTestNo);
                            continue;
                        }

                        // Only set if not also to be differentially driven (which would overwrite the main setting)
                        if (negativeDiffNets.Contains(net))
                        {
                            // A negative net is set through its positive partner. Setting it here
                            // as well could overwrite that pair setting.
                            continue;
                        }
                        bool value = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.Dot6TestValues[netNo, basicTestNo] : m_core.TestValues[netNo, basicTestNo];

                        m_core.SetPinEnable(netInfo.DefaultDriver, value, m_mode);
                        // An enabled driver on an output held low drives the net low. Buffer pins
                        // are left out of the drive record.
                        if (value && !netInfo.DefaultDriver.IsBufferPin)
                        {
                            netInfo.Driven[basicTestNo] = CTNetDrive.DrivenLow;
                        }
                    }

                    // Zero means no batching limit. Otherwise the chain is scanned after every
                    // MaxSetNets nets. With MaxSetNets = 8, scans happen after nets 7, 15, 23 and
                    // so on.
                    if (m_core.MaxSetNets != 0)
                    {
                        if ((netNo % m_core.MaxSetNets) == m_core.MaxSetNets - 1)
                        {
                            m_core.ScanForcedAndUpdateExternalHardware();
                        }
                    }
                }

                // Every basic test uses exactly four test numbers (see RunTestPattern). That is
                // why drive records elsewhere are indexed by testNo / 4.
                RunTestPattern(ref testNo, true);
            }

            // Once the basic tests finish, every default driver is disabled again, so later stages
            // start with no net driven by its default driver.
            foreach (RTNetBase net in m_mode == CTMode.PERFORM_DOT_ONE_TEST ? m_core.DriveableNets : m_core.DriveableDot6Nets)
            {
                CTNetInfo netInfo = net.ConnTest[m_mode];

                if (!(netInfo.DefaultDriver is null))
                {
                    m_core.SetPinEnable(netInfo.DefaultDriver, false, m_mode);
                }
            }
        }

        /// <summary>
        /// Method to set up the negative of a differential pair of nets for driving when doing the main basic tests.
        /// </summary>
        /// <param name="netNo">The net number, as used to reference nets in the test vector array's etc.</param>
        /// <param name="netsToDifferentiallyDrive">Map of net numbers that are differentially driven mapping to the positive nets so that the test values can be looked up in the test vector arrays.</param>
        /// <param name="basicTestNo">The basic test number (0-2).</param>
        void SetupDifferentialNetForDrive(int netNo, Dictionary<int, RTNetBase> netsToDifferentiallyDrive, int basicTestNo)
        {
            // A throw here means netNo was not a key in the map. Callers check ContainsKey first.
            var positiveNet = netsToDifferentiallyDrive[netNo];
            var negativeNet = m_mode == CTMode.PERFORM_DOT_SIX_TEST ? m_core.DiffInputDot6Nets[positiveNet] : m_core.DiffInputNets[positiveNet];

            CTNetInfo positiveNetInfo = positiveNet.ConnTest[m_mode];
            CTNetInfo negativeNetInfo = negativeNet.ConnTest[m_mode];

            // The value is read from the table row of the net index, and the same value drives
            // both halves of the pair.
            var value = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.Dot6TestValues[netNo, basicTestNo] : m_core.TestValues[netNo, basicTestNo];

            m_core.SetPinEnable(positiveNetInfo.DefaultDriver, value, m_mode);

            if (value && !positiveNetInfo.DefaultDriver.IsBufferPin)
            {
                positiveNetInfo.Driven[basicTestNo] = CTNetDrive.DrivenLow;
            }

            // The negative net may have no info or no driver. In that case only the positive half
            // is driven.
            if (negativeNetInfo?.DefaultDriver != null)
            {
                m_core.SetPinEnable(negativeNetInfo.DefaultDriver, value, m_mode);

                if (!negativeNetInfo.DefaultDriver.IsBufferPin)
                {
                    // The negative net is recorded as the complement of the positive one:
                    // DrivenHigh when enabled, and NotDriven when it is not.
                    if (value)
                    {
                        negativeNetInfo.Driven[basicTestNo] = CTNetDrive.DrivenHigh;
                    }
                    else
                    {
                        negativeNetInfo.Driven[basicTestNo] = CTNetDrive.NotDriven;
                    }
                }
            }
        }

        /// <summary>
        /// Method to run the basic 4 patterns and bracketing logic tests for a single Basic Test, which is performed either in the basic tests, unidentifiable hi-z tests or reference termination tests.
        /// </summary>
        /// <param name="testNo">The current test number, which is updated by reference.</param>
        /// <param name="setBufNetsLow">True iff the tests should be run with bufferable nets to logic low, else false.</param>
        internal void RunTestPattern(ref int testNo, bool setBufNetsLow)
        {
            // Each call runs four sub-patterns and moves testNo on by four. Drive records indexed
            // by testNo / 4 rely on that fixed step.
            for (int subTestNo = 0; subTestNo < 4; subTestNo++)
            {
                m_core.SetOutputFromDrivenValue(testNo, m_mode);

                if (setBufNetsLow)
                {
                    m_core.SetBufNets(DriveValue.Low, m_mode);
                }

                m_core.RecordOutputs(testNo, m_mode);
                
                m_core.ScanForcedAndUpdateExternalHardware();

                // The external pins are read on the first sub-pattern, or on every sub-pattern
                // when batching is in use.
                if (subTestNo == 0 || m_core.MaxSetNets > 0) /* in case in reality core JTAG pins are not used to input values, have to do an initial read */
                {
                    m_core.ReadFullFuncExternalPinInputs(testNo, m_mode);
                }

                // With batching, a second scan captures this pattern's own inputs. Without
                // batching, the inputs are one pattern behind: each scan returns the results of
                // the pattern before it, so they are stored under testNo - 1.
                if (m_core.MaxSetNets > 0)
                {
                    m_core.ScanForcedAndUpdateExternalHardware();
                    m_core.ReadInputs(testNo, m_mode);
                }
                else
                {
                    if (subTestNo > 0) /* read the results of the test before main JTAG chain adapter pins/controlled pins are used for forcing outputs. */
                    {
                        m_core.ReadInputs(testNo - 1, m_mode);
                        m_core.ReadFullFuncExternalPinInputs(testNo, m_mode);
                    }
                }
                testNo++;
            }

            // Pull nets are set up for the end of drive, tied to the last pattern number used.
            m_core.SetPullNetsForDriveStop(testNo - 1, m_mode);

            m_core.ScanForcedAndUpdateExternalHardware();

            // Without batching, the last pattern's results are only available after the extra scan
            // at line 255. They are read here, under testNo - 1.
            if (m_core.MaxSetNets == 0)
            {
                /* read the results of the last pattern of the test */
                m_core.ReadInputs(testNo - 1, m_mode);
            }
        }

        /// <summary>
        /// Test common control pins between scan cells, which must all by the same value as a whole and driven between the connecting nets to the common control during normal mode operation.
        /// </summary>
        /// <param name="testNo">The current test number, which is updated by reference</param>
        void TestCommonControls(ref int testNo)
        {
            JtagChain chain = m_core.Chain;
            var netsOnAtLeastOneDecoder = m_mode == CTMode.PERFORM_DOT_SIX_TEST ? m_core.AllActiveNetsInDot6Tests : m_core.AllActiveNets;

            var diffPairInputNets = m_mode == CTMode.PERFORM_DOT_SIX_TEST ? m_core.DiffInputDot6Nets : m_core.DiffInputNets;

            // Only the positive/negative split is needed here. The discarded result is the set of
            // negative nets.
            m_core.GetNetsToDiffDrive(netsOnAtLeastOneDecoder, diffPairInputNets, out var netsToDifferentiallyDrive, out _);

            m_core.ScanForcedAndUpdateExternalHardware();

            foreach (RTCell cell in m_core.CommonControls)
            {
                var otherCellsToEnable = new List<RTCell>();
                var otherCellsToDisable = new List<RTCell>();
                var externalPinsToEnable = new List<IActivePin>();
                var posNetsOnThisControl = new List<RTNetBase>();

                // The disable value is worked out before CheckCommonControl, which reports whether
                // the cell can be enabled or disabled.
                m_core.CalculateControlCellDisableValue(cell);

                m_core.CheckCommonControl(cell, out bool cellCanBeEnabled, out bool cellCanBeDisabled, testNo, m_mode);

                if (cellCanBeEnabled)
                {
                    // When differential signals have to be forced, the partner drivers found
                    // outside this control must be enableable, or the whole control is skipped.
                    if (m_core.Config.ForceComCtrlDifferentialSignals)
                    {
                        CheckHowToEnableDiffSignals(cell, posNetsOnThisControl, diffPairInputNets, externalPinsToEnable, otherCellsToDisable, otherCellsToEnable, testNo, out cellCanBeEnabled);
                    }

                    if (cellCanBeEnabled)
                    {
                        foreach (RTPin pin in cell.ControlledPins)
                        {
                            // These pins are marked as written so that later checks count them as
                            // driven by the chain.
                            pin.ConnTest[m_mode].WrittenTo = true;
                        }

                        EnableCommonControlAndAssociatedPins(chain, cell, otherCellsToEnable, externalPinsToEnable);

                        // 0. Test the pos nets in the diff pairs independently to each other.
                        if (posNetsOnThisControl.Count > 0)
                        {
                            // Differential pairs are tested first, before the binary chop that
                            // follows parks them.
                            TestComCtrlDiffPairs(cell, ref testNo, posNetsOnThisControl, diffPairInputNets);
                        }

                        // 1. First we test the common control using a binary chop algorithm.
                        TestCommonControlUsingBinaryChop(cell, ref testNo, posNetsOnThisControl, diffPairInputNets);

                        // 2. Now disable the cell that we just enabled and enable all the other pins so that they are not isolated.
                        DisableCommonControlAndAssociatedPins(chain, cell, otherCellsToDisable, externalPinsToEnable, cellCanBeDisabled);

                        m_core.ScanForcedAndUpdateExternalHardware();
                        // testNo - 1 is the last pattern number used by the tests just above.
                        m_core.ReadInputs(testNo - 1, m_mode);
                    }
                }
            }
        }

        /// <summary>
        /// Method used to disable a common control and all associated pins at the end of a common control test.
        /// </summary>
        /// <param name="chain">The JTAG chain.</param>
        /// <param name="cell">The common control.</param>
        /// <param name="otherCellsToDisable">The other cells to disable.</param>
        /// <param name="externalPinsToEnable">The external pins to enable.</param>
        /// <param name="canDisable">True iff the common control can be disabled, else false.</param>
        static void DisableCommonControlAndAssociatedPins(JtagChain chain, RTCell cell, List<RTCell> otherCellsToDisable, List<IActivePin> externalPinsToEnable, bool canDisable)
        {
            // The control is left enabled if it cannot be disabled. The other cells and
            // non-constant external pins are disabled in any case.
            if (canDisable)
            {
                chain.SetCellEnable(cell, false);
            }

            foreach (RTCell c in otherCellsToDisable)
            {
                chain.SetCellEnable(c, false);
            }

            foreach (IActivePin pin in externalPinsToEnable)
            {
                // Constant nets keep their external driver enabled.
                if (!((RTNetBase)pin.Net).IsConstantNet)
                {
                    pin.SetEnable(false);
                }
            }
        }

        /// <summary>
        /// Method to enable a common control and all associated pins/cells so that they are not isolated during other common control tests.
        /// </summary>
        /// <param name="chain">The JTAG chain.</param>
        /// <param name="cell">The common control cell.</param>
        /// <param name="otherCellsToEnable">A list of other cells to enable.</param>
        /// <param name="externalPinsToEnable">A list of external pins to enable.</param>
        void EnableCommonControlAndAssociatedPins(JtagChain chain, RTCell cell, List<RTCell> otherCellsToEnable, List<IActivePin> externalPinsToEnable)
        {
            // The cell, the other cells and the external pins are all enabled, and every pin they
            // control is marked as written.
            chain.SetCellEnable(cell, true);
            
            foreach (RTCell c in otherCellsToEnable)
            {
                chain.SetCellEnable(c, true);

                foreach (RTPin pin in c.ControlledPins)
                {
                    pin.ConnTest[m_mode].WrittenTo = true;
                }
            }

            foreach (IActivePin pin in externalPinsToEnable)
            {
                pin.SetEnable(true);
                pin.ConnTest[m_mode].WrittenTo = true;
            }
        }

        /// <summary>
        /// Method to control differential pairs controlled by a common control. We need to make sure that the negative and positive pins are driven correctly in each test by some method.
        /// The preferred option is to enable the driver responsible for driving the negative net of each differential pair (the one not controlled by the common control).
        /// This method determines whether it is possible to enable the other drivers. 
        /// </summary>
        /// <param name="cell">The common control cell.</param>
        /// <param name="posNetsOnThisControl">A list of positive nets, one per each differential pair controlled by the common control.</param>
        /// <param name="diffInputNets">A dictionary of differential inputs, the key being the positive net and the value being the negative net.</param>
        /// <param name="externalPinsToEnable">A list of external pins that need to be enabled.</param>
        /// <param name="otherCellsToDisable">A list of cells that must be disabled to allow enabling of others.</param>
        /// <param name="otherCellsToEnable">A list of cells that must be enabled to allow enabling of others.</param>
        /// <param name="testNo">The test number.</param>
        /// <param name="canEnable">True iff the differential pairs can be controlled by the common control, else false.</param>
        void CheckHowToEnableDiffSignals(RTCell cell, List<RTNetBase> posNetsOnThisControl, Dictionary<RTNetBase, RTNetBase> diffInputNets,
            List<IActivePin> externalPinsToEnable, List<RTCell> otherCellsToDisable, List<RTCell> otherCellsToEnable, int testNo, out bool canEnable)
        {
            // This starts as true and turns false if any partner net cannot be driven. The lists
            // filled in along the way are still kept.
            canEnable = true;
            var netsOnThisControl = new List<RTNetBase>();

            foreach (RTPin pin in cell.ControlledPins)
            {
                netsOnThisControl.Add((RTNetBase)pin.Net);
            }

            bool cannotPerformThis = false;

            foreach (var net in netsOnThisControl)
            {
                if (diffInputNets.ContainsKey(net))
                {
                    posNetsOnThisControl.Add(net);

                    // A partner is checked only when it lies outside this control. A pair whose
                    // two halves are both on the control is driven by the control itself.
                    if (!netsOnThisControl.Contains(diffInputNets[net]))
                    {
                        /* Control the negative nets if possible. */
                        CheckNetDriverCanBeEnabled(diffInputNets[net], externalPinsToEnable, otherCellsToDisable, otherCellsToEnable, testNo, ref cannotPerformThis);
                    }
                }
                else if (diffInputNets.ContainsValue(net))
                {
                    // The net is a negative half, so the code looks up its positive partner.
                    var positiveNet = m_core.FindPosNet(net, diffInputNets, m_mode);

                    if (!netsOnThisControl.Contains(positiveNet))
                    {
                        /* Control the positive nets if possible. */
                        CheckNetDriverCanBeEnabled(positiveNet, externalPinsToEnable, otherCellsToDisable, otherCellsToEnable, testNo, ref cannotPerformThis);
                    }
                }
            }

            if (cannotPerformThis)
            {
                canEnable = false;
            }
        }

        /// <summary>
        /// Method to check that a net can be controlled by a driver and to which pins which will not also disable the current transmission.
        /// </summary>
        /// <param name="netToEnable">The net to control the driver of.</param>
        /// <param name="externalPinsToEnable">A list of external pins that need to be enabled.</param>
        /// <param name="otherCellsToDisable">A list of cells that must be disabled to allow enabling of others.</param>
        /// <param name="otherCellsToEnable">A list of cells that must be enabled to allow enabling of others.</param>
        /// <param name="testNo">The test number.</param>
        /// <param name="cannotPerformThis">True iff the driver cannot be enabled, else false.</param>
        void CheckNetDriverCanBeEnabled(RTNetBase netToEnable, List<IActivePin> externalPinsToEnable, List<RTCell> otherCellsToDisable, List<RTCell> otherCellsToEnable, int testNo, ref bool cannotPerformThis)
        {
            // These tests run in order, and the first one that fails sets the flag and returns.
            // The first test blocks a net whose constant value, or whose coupled net's constant
            // value, is Unknown.
            if (netToEnable.ConstantValue == DriveValue.Unknown
                || (!(netToEnable.CoupledNet is null) && netToEnable.CoupledNet.ConstantValue == DriveValue.Unknown))
            {
                /* cannot switch on a driver associated with a fixed net. */
                cannotPerformThis = true;
                return;
            }

            if (netToEnable.Category == NetCategory.PowerGround)
            {
                /* must not switch the driver of a power or ground net on or off */
                cannotPerformThis = true;
                return;
            }

            if (netToEnable.UncontrollableInDynamicChain)
            {
                /* may not be able to switch this one due to the routing (RVAL setting of a common control cell). */
                cannotPerformThis = true;
                return;
            }

            bool canBeEnabled = true;
            bool canBeDisabled = true;
            RTCell cellToEnable = null;

            // A chain pin's control cell is checked through CheckCommonControl. Any other driver
            // is taken to be external and is added to the external pins to enable.
            if (netToEnable.ConnTest[m_mode].DefaultDriver is RTPin driverPinToEnable)
            {
                cellToEnable = driverPinToEnable.ScanCellC;

                if (!(cellToEnable is null))
                {
                    m_core.CheckCommonControl(cellToEnable, out canBeEnabled, out canBeDisabled, testNo, m_mode);
                }
            }
            else
            {
                /* it is external. */
                externalPinsToEnable.Add(netToEnable.ConnTest[m_mode].DefaultDriver);
            }

            // A cell that cannot be enabled marks the whole check as failed, even if it was
            // already added to the external list.
            if (!canBeEnabled)
            {
                cannotPerformThis = true;
                return;
            }

            // The cell is always enabled. It is disabled afterwards only if it can be disabled.
            if (!(cellToEnable is null))
            {
                otherCellsToEnable.Add(cellToEnable);

                if (canBeDisabled)
                {
                    otherCellsToDisable.Add(cellToEnable);
                }
            }
        }

        /// <summary>
        /// Method to test common control pins between scan cells having specifying two separate differential pairs routed between common control pins, which must all be by the same value as a whole.
        /// </summary>
        /// <param name="cell">The common control cell object.</param>
        /// <param name="testNo">The current test number, updated by reference.</param>
        /// <param name="posNetsOnCell">A list of positive nets that reside on the common control being tested, one per differential pair routed to it.</param>
        /// <param name="diffPairNets">A dictionary mapping each positive input of a differential driver to its negative counterpart.</param> 
        void TestComCtrlDiffPairs(RTCell cell, ref int testNo, List<RTNetBase> posNetsOnCell, Dictionary<RTNetBase, RTNetBase> diffPairNets)
        {
            var bufferNets = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.BufferDot6Nets : m_core.BufferNets;
            var negBufferNets = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.NegativeBufferDot6Nets : m_core.NegativeBufferNets; /* has been checked at this point, but may be null if no bufferable positive nets exist */

            // Stages = ceil(log2(pair count)) + 1. Five pairs give 3 + 1 = 4 stages.
            uint cellDriveableNets = m_core.log2ceil((uint)posNetsOnCell.Count) + 1; /* add 1 for the parking of differential pairs */
            
            /* Do a logarithmic test over the nets */
            for (uint stage = 0; stage < cellDriveableNets; stage++)
            {
                // Phase 0 and phase 1 swap which half leads, so each half is tested in both
                // polarities.
                for (int diffPhase = 0; diffPhase < 2; diffPhase++)
                {
                    foreach (RTNetBase net in bufferNets)
                    {
                        if (!net.IsConstantNet && !net.IsPowerGround && !net.UncontrollableInDynamicChain)
                        {
                            if (!negBufferNets.Contains(net))
                            {
                                // Non-negative buffer nets are recorded as DrivenHigh for the
                                // block testNo / 4, and negative buffer nets as DrivenLow.
                                net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenHigh;
                            }
                            else
                            {
                                net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenLow;
                            }
                        }
                    }

                    for (int subTestNo = 0; subTestNo < 4; subTestNo++)
                    {
                        /* set the controlled pins on the ToTest and holding registers */
                        m_core.SetInputValueOnAllReadableACPins(testNo, m_mode);

                        // Buffer nets switch each sub-pattern: High on even sub-patterns and Low
                        // on odd ones.
                        m_core.SetBufNets((subTestNo + 1) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);

                        int numPins = 0;

                        foreach (RTPin pin in cell.ControlledPins)
                        {
                            if (posNetsOnCell.Contains(pin.Net))
                            {
                                // Bit number `stage` of the pair's position among the positive
                                // nets decides the code. With stage 1, pair index 2 (binary 10)
                                // takes the first branch and pair index 1 takes the second. The
                                // two halves always get opposite levels.
                                if ((numPins / (1 << (int)stage)) % 2 == 1)
                                {
                                    m_core.SetNetOutput((RTNetBase)pin.Net, (subTestNo + 1 + diffPhase) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                    ((RTNetBase)pin.Net).ConnTest[m_mode].Driven[testNo / 4] = diffPhase == 0 ? CTNetDrive.DrivenHigh : CTNetDrive.DrivenLow;

                                    m_core.SetNetOutput(diffPairNets[(RTNetBase)pin.Net], (subTestNo + diffPhase) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                    diffPairNets[(RTNetBase)pin.Net].ConnTest[m_mode].Driven[testNo / 4] = diffPhase == 0 ? CTNetDrive.DrivenLow : CTNetDrive.DrivenHigh;
                                }
                                else
                                {
                                    m_core.SetNetOutput((RTNetBase)pin.Net, (subTestNo + diffPhase) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                    ((RTNetBase)pin.Net).ConnTest[m_mode].Driven[testNo / 4] = diffPhase == 0 ? CTNetDrive.DrivenLow : CTNetDrive.DrivenHigh;

                                    m_core.SetNetOutput(diffPairNets[(RTNetBase)pin.Net], (subTestNo + 1 + diffPhase) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                    diffPairNets[(RTNetBase)pin.Net].ConnTest[m_mode].Driven[testNo / 4] = diffPhase == 0 ? CTNetDrive.DrivenHigh : CTNetDrive.DrivenLow;
                                }

                                numPins++;
                                continue;
                            }

                            if (diffPairNets.ContainsValue((RTNetBase)pin.Net))
                            {
                                var posNet = m_core.FindPosNet(pin.Net, diffPairNets, m_mode);

                                // A negative net whose positive net is not on this cell is
                                // parked: positive high and negative low, recorded as pulled.
                                if (!posNetsOnCell.Contains(posNet))
                                {
                                    /* park this one. */
                                    m_core.SetNetOutput(posNet, DriveValue.High, m_mode);
                                    posNet.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenHighPull;

                                    m_core.SetNetOutput((RTNetBase)pin.Net, DriveValue.Low, m_mode);
                                    ((RTNetBase)pin.Net).ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenLowPull;
                                }

                                continue;
                            }

                            // All other controlled nets simply toggle on each sub-pattern and are
                            // recorded as DrivenLow.
                            if (!((RTNetBase)pin.Net).IsConstantNet && !((RTNetBase)pin.Net).IsPowerGround)
                            {
                                m_core.SetNetOutput((RTNetBase)pin.Net, (subTestNo % 2 == 0) ? DriveValue.Low : DriveValue.High, m_mode);
                                ((RTNetBase)pin.Net).ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenLow;
                            }
                        }

                        RecordOutputsScanAndRead(testNo, subTestNo, bufferNets);

                        testNo++;
                    }

                    m_core.ScanForcedAndUpdateExternalHardware();

                    // This final read is skipped only when batching is on and the buffer nets fill
                    // a batch, because in that case RecordOutputsScanAndRead has already read each
                    // pattern.
                    if (m_core.MaxSetNets == 0 || (bufferNets.Count < m_core.MaxSetNets))
                    {
                        m_core.ReadInputs(testNo - 1, m_mode);
                    }
                }
            }
        }

        /// <summary>
        /// Method to test common control pins between scan cells using a binary chop algorithm to create semi unique codes for all the scan cells multiplexed by the common control pin.
        /// If at this time we are testing connectivity on differential routed bufferable positive nets, then we will skip those nets from this test and they will be parked in a
        /// separate stage later on in the test. 
        /// </summary>
        /// <param name="cell">The common control cell to test.</param>
        /// <param name="testNo">The current test number, updated by reference</param>
        /// <param name="posNetsOnCell">A list of positive nets, if any exist, on this control cell.</param>
        /// <param name="diffPairNets">A dictionary of nets, mapping all of the negative nets that receive differential signals to their positive nets.</param>
        void TestCommonControlUsingBinaryChop(RTCell cell, ref int testNo, List<RTNetBase> posNetsOnCell, Dictionary<RTNetBase, RTNetBase> diffPairNets)
        {
            var bufferNets          = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.BufferDot6Nets : m_core.BufferNets;
            var negBufferNets       = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.NegativeBufferDot6Nets : m_core.NegativeBufferNets; /* has been checked at this point, but may be null if no bufferable positive nets exist */
            // Stages = ceil(log2(pin count)) + 1. Six controlled pins give 3 + 1 = 4 stages.
            uint numControlledPins  = m_core.log2ceil((uint)cell.ControlledPins.Count) + 1;

            for (uint stage = 0; stage < numControlledPins; stage++)
            {
                foreach (RTNetBase net in bufferNets)
                {
                    if (!net.IsConstantNet && !net.IsPowerGround)
                    {
                        if (!negBufferNets.Contains(net))
                        {
                            net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenHigh;
                        }
                        else
                        {
                            net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenLow;
                        }
                    }
                }

                for (var subTestNo = 0; subTestNo < 4; subTestNo++)
                {
                    int numPins = 0;

                    /* set the controlled pins on the ToTest and holding registers */
                    m_core.SetInputValueOnAllReadableACPins(testNo, m_mode);

                    m_core.SetBufNets((subTestNo + 1) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);

                    foreach (RTPin pin in cell.ControlledPins)
                    {
                        RTNetBase primaryNet = pin.Net;

                        // In .6 mode, a net that has a coupled net is driven through that coupled
                        // net.
                        if (m_mode == CTMode.PERFORM_DOT_SIX_TEST && primaryNet.CoupledNet != null)
                        {
                            primaryNet = primaryNet.CoupledNet;
                        }

                        if (!primaryNet.IsConstantNet)
                        {
                            var primaryNetInfo = primaryNet.ConnTest[m_mode];
                            // The order of these branches decides what is done first: nets pulled
                            // high or low are held at their level, then buffer nets toggle, then
                            // differential halves are parked, and only the remaining nets get the
                            // binary chop code.
                            if (primaryNet.Category == NetCategory.DrivenHigh)
                            {
                                m_core.SetNetOutput(primaryNet, DriveValue.High, m_mode);
                                primaryNetInfo.Driven[testNo / 4] = CTNetDrive.DrivenHighPull;
                            }
                            else if (primaryNet.Category == NetCategory.DrivenLow)
                            {
                                m_core.SetNetOutput(primaryNet, DriveValue.Low, m_mode);
                                primaryNetInfo.Driven[testNo / 4] = CTNetDrive.DrivenLowPull;
                            }
                            else if (bufferNets.Contains(primaryNet))
                            {
                                if (negBufferNets.Contains(primaryNet))
                                {
                                    m_core.SetNetOutput(primaryNet, (subTestNo % 2) == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                }
                                else
                                {
                                    m_core.SetNetOutput(primaryNet, (subTestNo + 1) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                }
                            }
                            else if (m_core.Config.ForceComCtrlDifferentialSignals && posNetsOnCell.Contains(primaryNet))
                            {
                                ParkDiffPair(testNo, diffPairNets, primaryNet);
                            }
                            else if (m_core.Config.ForceComCtrlDifferentialSignals && diffPairNets.ContainsValue(primaryNet))
                            {
                                var posNetOfPair = m_core.FindPosNet(primaryNet, diffPairNets, m_mode);
                                ParkDiffPair(testNo, diffPairNets, posNetOfPair);
                            }
                            else if (((numPins / (1 << (int)stage)) % 2) == 1)
                            {
                                m_core.SetNetOutput(primaryNet, (subTestNo + 1) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                primaryNetInfo.Driven[testNo / 4] = CTNetDrive.DrivenHigh;
                            }
                            else
                            {
                                m_core.SetNetOutput(primaryNet, (subTestNo % 2) == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                primaryNetInfo.Driven[testNo / 4] = CTNetDrive.DrivenLow;
                            }
                        }

                        numPins++;
                    }

                    RecordOutputsScanAndRead(testNo, subTestNo, bufferNets);

                    testNo++;
                }

                m_core.ScanForcedAndUpdateExternalHardware();

                if (m_core.MaxSetNets == 0 || (bufferNets.Count < m_core.MaxSetNets))
                {
                    m_core.ReadInputs(testNo - 1, m_mode);
                }
            }
        }

        /// <summary>
        /// Method to set the values of the differential pairs for use when parking them during a common control test.
        /// </summary>
        /// <param name="testNo">The current testNumber.</param>
        /// <param name="diffPairNets">A dictionary mapping negative nets of differential pairs to their corresponding positive nets.</param>
        /// <param name="posNetOfPair">The positive net of differential pair.</param>
        void ParkDiffPair(int testNo, Dictionary<RTNetBase, RTNetBase> diffPairNets, RTNetBase posNetOfPair)
        {
            /* park this one. */
            m_core.SetNetOutput(posNetOfPair, DriveValue.High, m_mode);
            posNetOfPair.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenHighPull;

            // A throw here means posNetOfPair was not a key in the map. The callers pass only
            // positive nets.
            m_core.SetNetOutput(diffPairNets[posNetOfPair], DriveValue.Low, m_mode);
            diffPairNets[posNetOfPair].ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenLowPull;
        }

        /// <summary>
        /// Test bufferable nets for interconnectivity.
        /// </summary>
        /// <param name="testNo">The current test number, which is updated by reference</param>
        /// <exception cref="ConnTestRuntimeException">testBufferNets: Unknown type of connection test specified</exception>
        void TestBufferNets(ref int testNo)
        {
            uint numPatterns;
            List<RTNetBase> bufferNets;

            switch (m_mode)
            {
                case CTMode.PERFORM_DOT_ONE_TEST: bufferNets = m_core.BufferNets; break;
                case CTMode.PERFORM_DOT_SIX_TEST: bufferNets = m_core.BufferDot6Nets; break;
                default: throw new ConnTestRuntimeException("ConnTest - testBufferNets: Unknown type of connection test specified");
            }

            // With no buffer nets there are no patterns. log2ceil is therefore never called with
            // 0.
            if (bufferNets.Count == 0)
            {
                numPatterns = 0;
            }
            else
            {
                // Patterns = ceil(log2(count)) + 1. Nine buffer nets give 4 + 1 = 5.
                numPatterns = m_core.log2ceil((uint)bufferNets.Count) + 1;
            }

            var diffInputNetMap = m_mode == CTMode.PERFORM_DOT_SIX_TEST ? m_core.DiffInputDot6Nets : m_core.DiffInputNets;

            m_core.GetNetsToDiffDrive(m_mode == CTMode.PERFORM_DOT_SIX_TEST ? m_core.AllActiveNetsInDot6Tests : m_core.AllActiveNets,
                diffInputNetMap, out var netsToDifferentiallyDrive, out var negativeDiffNets);

            var posNetsOfDiffPairs = new HashSet<RTNetBase>(netsToDifferentiallyDrive.Values);

            var pinsToDisableAfterWholeTest = new List<IActivePin>();

            for (uint test = 0; test < numPatterns; test++)
            {
                for (uint pattern = 0; pattern < 4; pattern++)
                {
                    for (int netNo = 0; netNo < bufferNets.Count; netNo++)
                    {
                        var net = bufferNets[netNo];
                        DriveValue outputVal = DriveValue.None;

                        // Negative nets whose positive net is also a buffer net are skipped here.
                        // They are set from the positive net at line 825.
                        if (!negativeDiffNets.Contains(net) || !bufferNets.Contains(m_core.FindPosNet(net, diffInputNetMap, m_mode)))
                        {
                            if (net.IsConstantNet)
                            {
                                outputVal = net.ConstantValue;
                            }
                            else if (net.Category == NetCategory.DrivenLow)
                            {
                                outputVal = DriveValue.Low;
                            }
                            else if (net.Category == NetCategory.DrivenHigh)
                            {
                                outputVal = DriveValue.High;
                            }
                            else if (((netNo / (1 << (int)test)) % 2) == 1)
                            {
                                outputVal = ((pattern + 1) % 2) == 0 ? DriveValue.Low : DriveValue.High;
                                net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenHigh;
                            }
                            else
                            {
                                outputVal = (pattern % 2) == 0 ? DriveValue.Low : DriveValue.High;
                                net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenLow;
                            }

                            foreach (var output in net.OutputPins)
                            {
                                output.SetOutput(outputVal == DriveValue.High);
                            }

                            // When the driver of the negative net can be enabled, that net is
                            // driven to the opposite of its positive net.
                            if (posNetsOfDiffPairs.Contains(net))
                            {
                                var negativeNet = diffInputNetMap[net];
                                var driverPin = negativeNet.ConnTest[m_mode].DefaultDriver;

                                var haveEnabledOutput = CheckDriverPinCanBeEnabled(testNo, pinsToDisableAfterWholeTest, driverPin);

                                if (haveEnabledOutput)
                                {
                                    EnableAndSetGroupedPin(testNo, net, outputVal, negativeNet, driverPin);
                                }
                            }
                        }
                    }

                    /* record outputs at the connections of the nets in the netlist and then scan to get the results */
                    m_core.RecordOutputs(testNo, m_mode);

                    m_core.ScanForcedAndUpdateExternalHardware();

                    m_core.ReadFullFuncExternalPinInputs(testNo, m_mode);

                    // Each scan returns the results of the pattern before it, so from the second
                    // pattern on those results are stored under testNo - 1.
                    if (pattern > 0)
                    {
                        m_core.ReadInputs(testNo - 1, m_mode);
                    }

                    testNo++;
                }

                // Drivers that were enabled for pairs are turned off after each full group of four
                // patterns.
                foreach (var pin in pinsToDisableAfterWholeTest)
                {
                    pin.SetEnable(false);
                }

                m_core.ScanForcedAndUpdateExternalHardware();
                // This read picks up the results of the last pattern in the group.
                m_core.ReadInputs(testNo - 1, m_mode);
            }
        }

        /// <summary>
        /// Method to enable the output on during a test, and to switch it on if possible.
        /// </summary>
        /// <param name="testNo">The current test number.</param>
        /// <param name="net">The netinfo for the net that is held in the ConnectionTestNetlist.</param>
        /// <param name="outputVal">The output value of the net in the output test.</param>
        /// <param name="negNet">The negative net of a differential pair.</param>
        /// <param name="driverPin">The driver pin for the differential negative net.</param>
        void EnableAndSetGroupedPin(int testNo, RTNetBase net, DriveValue outputVal, RTNetBase negNet, IActivePin driverPin)
        {
            // A driver is enabled only if it is ready to output and is not a buffer pin. The
            // negative outputs are set whatever the result of that check.
            if (driverPin.IsOutputReady)
            {
                if (!driverPin.IsBufferPin)
                {
                    driverPin.SetEnable(true);
                }
            }

            var negNetVal = outputVal == DriveValue.Low ? DriveValue.High : DriveValue.Low;
            // The negative net is recorded as the opposite of the positive net's record for this
            // block.
            var negNetDrive = net.ConnTest[m_mode].Driven[testNo / 4] == CTNetDrive.DrivenHigh ? CTNetDrive.DrivenLow : CTNetDrive.DrivenHigh;

            negNet.ConnTest[m_mode].Driven[testNo / 4] = negNetDrive;

            foreach (var output in negNet.OutputPins)
            {
                output.SetOutput(negNetVal == DriveValue.High);
            }
        }

        /// <summary>
        /// Method to determine whether the driver for a differential net can be enabled or not.
        /// </summary>
        /// <param name="testNo">The current test number.</param>
        /// <param name="pinsToDisable">A list which will have pins added to it that need to be disabled after a whole test.</param>
        /// <param name="driverPin">The driver to test whether it can be enabled.</param>
        bool CheckDriverPinCanBeEnabled(int testNo, List<IActivePin> pinsToDisable, IActivePin driverPin)
        {
            bool controlCellCanBeEnabled = true;
            bool controlCellCanBeDisabled = true;

            if (driverPin is null)
            {
                return false;
            }

            if (driverPin is RTPin negPinOfPair)
            {
                // A chain pin with no output cell cannot be enabled. A pin with no control cell
                // cannot be disabled.
                if (negPinOfPair.ScanCellO is null)
                {
                    controlCellCanBeEnabled = false;
                }

                if (negPinOfPair.ScanCellC != null)
                {
                    // When a control cell exists, its result replaces the output-cell check made
                    // just above.
                    m_core.CheckCommonControl(negPinOfPair.ScanCellC, out controlCellCanBeEnabled, out controlCellCanBeDisabled, testNo, m_mode);
                }
                else
                {
                    controlCellCanBeDisabled = false;
                }
            }

            // A pin goes on the list to be disabled after the test only if it can be both enabled
            // and disabled. The list holds no duplicates.
            if (controlCellCanBeEnabled && controlCellCanBeDisabled)
            {
                if (!pinsToDisable.Contains(driverPin))
                {
                    pinsToDisable.Add(driverPin);
                }
            }

            return controlCellCanBeEnabled;
        }

        /// <summary>
        /// Test bufferable nets being driven to logic levels by reference terminations.
        /// </summary>
        /// <param name="testNo">The current test number, which will be updated by reference.</param>
        /// <exception cref="ConnTestRuntimeException">testReferenceTerminations: unexpected mode of connection test</exception>
        void TestReferenceTerminations(ref int testNo)
        {
            RTCircuit cir = m_core.Chain.Circuit;

            // The first and last pattern numbers of this stage are stored per mode, so this
            // stage's results can be found by pattern number.
            m_core.FirstTermRefTestNo[((int)m_mode)] = testNo;

            int numTests = m_core.NumTermRefTests;
            IEnumerable<RTNet> refTermNets;
            var bufferNets = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.BufferDot6Nets : m_core.BufferNets;
            var negBufferNets = (m_mode == CTMode.PERFORM_DOT_SIX_TEST) ? m_core.NegativeBufferDot6Nets : m_core.NegativeBufferNets;

            if (m_mode == CTMode.PERFORM_DOT_ONE_TEST || m_mode == CTMode.PERFORM_DOT_SIX_TEST)
            {
                refTermNets = m_core.RefTermNets;
            }
            else
            {
                throw new ConnTestRuntimeException("ConnTest - testReferenceTerminations: unexpected mode of connection test");
            }

            for (int test = 0; test < numTests; test++)
            {
                foreach (var net in bufferNets)
                {
                    if (!net.IsConstantNet && !net.IsPowerGround)
                    {
                        if (!negBufferNets.Contains(net))
                        {
                            net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenHigh;
                        }
                        else
                        {
                            net.ConnTest[m_mode].Driven[testNo / 4] = CTNetDrive.DrivenLow;
                        }
                    }
                }

                for (int pattern = 0; pattern < 4; pattern++)
                {
                    m_core.SetBufNets((pattern + 1) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);

                    /* set the controlled pins on the ToTest and holding registers */
                    m_core.SetInputValueOnAllReadableACPins(testNo, m_mode);

                    foreach (RTNet net in refTermNets)
                    {
                        // Each reference net keeps its own counter, so the codes are unique only
                        // among the nets that share one termination.
                        int fanoutCounter = 0;

                        foreach (RTNet fanoutNet in cir.GetBiasTerminatedNets(net))
                        {
                            var f = ((RTNetBase)fanoutNet).CoupledNet != null && m_mode == CTMode.PERFORM_DOT_SIX_TEST 
                                ? (RTNetBase)((RTNetBase)fanoutNet).CoupledNet
                                : fanoutNet;

                            RTNetBase fanoutNetInfo = f;
                            CTNetInfo fanoutNetConnTestInfo = fanoutNetInfo.ConnTest[m_mode];

                            if (!fanoutNetInfo.IsConstantNet && !fanoutNetInfo.IsPowerGround && fanoutNetInfo.IsWriteable && !fanoutNetInfo.UncontrollableInDynamicChain)
                            {
                                // Bit number `test` of the fanout index sets the phase. The
                                // counter also moves on for nets that are skipped, so positions
                                // stay fixed.
                                if (((fanoutCounter / (1 << test)) % 2) == 1)
                                {
                                    m_core.SetNetOutput(fanoutNetInfo, (pattern + 1) % 2 == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                    m_core.SetPinEnable(fanoutNetConnTestInfo.DefaultDriver, true, m_mode);
                                    fanoutNetConnTestInfo.Driven[testNo / 4] = CTNetDrive.DrivenHigh;
                                }
                                else
                                {
                                    m_core.SetNetOutput(fanoutNetInfo, (pattern % 2) == 0 ? DriveValue.Low : DriveValue.High, m_mode);
                                    m_core.SetPinEnable(fanoutNetConnTestInfo.DefaultDriver, true, m_mode);
                                    fanoutNetConnTestInfo.Driven[testNo / 4] = CTNetDrive.DrivenLow;
                                }
                            }
                            fanoutCounter++;
                        }
                    }

                    RecordOutputsScanAndRead(testNo, pattern, bufferNets);

                    testNo++;
                }

                m_core.ScanForcedAndUpdateExternalHardware();
                m_core.ReadInputs(testNo - 1, m_mode);
            }

            // At the end, the drivers of all the bias-terminated nets are disabled again. Unlike
            // the drive loop above, this check does not leave out power or ground nets.
            foreach (RTNet net in refTermNets)
            {
                foreach (RTNet fanoutNet in cir.GetBiasTerminatedNets(net))
                {
                    var f = ((RTNetBase)fanoutNet).CoupledNet != null && m_mode == CTMode.PERFORM_DOT_SIX_TEST
                                ? (RTNetBase)((RTNetBase)fanoutNet).CoupledNet
                                : fanoutNet;

                    RTNetBase fanoutNetInfo = f;
                    
                    if (!fanoutNetInfo.IsConstantNet && fanoutNetInfo.IsWriteable && !fanoutNetInfo.UncontrollableInDynamicChain)
                    {
                        m_core.SetPinEnable(fanoutNetInfo.ConnTest[m_mode].DefaultDriver, false, m_mode);
                    }
                }
            }

            m_core.ScanForcedAndUpdateExternalHardware();
            // This records the last pattern number this stage used.
            m_core.LastTermRefTestNo[(int)m_mode] = testNo - 1;
        }

        /// <summary>
        /// Method to allow time for pull resistors to 'relax' to their ultimate values.
        /// </summary>
        /// <param name="testNo">The current test number, which is updated by reference</param>
        /// <exception cref="System.NotSupportedException">PerformIdleForPullRelaxation: invalid connection test mode</exception>
        void PerformIdleForPullRelaxation(ref int testNo)
        {
            // All outputs are set low and every default driver is disabled, so no net is driven
            // and the pulls alone set the levels read.
            m_core.SetOutput(DriveValue.Low, testNo, m_mode);

            int numNets;

            switch (m_mode)
            {
                case CTMode.PERFORM_DOT_ONE_TEST: numNets = m_core.DriveableNets.Count; break;
                case CTMode.PERFORM_DOT_SIX_TEST: numNets = m_core.DriveableDot6Nets.Count; break;
                default: throw new System.NotSupportedException("invalid connection test mode");
            }

            for (int netNo = 0; netNo < numNets; netNo++)
            {
                RTNetBase net = m_mode == CTMode.PERFORM_DOT_ONE_TEST ? m_core.DriveableNets[netNo] : m_core.DriveableDot6Nets[netNo];
                CTNetInfo netInfo = net.ConnTest[m_mode];

                if (!(netInfo.DefaultDriver is null))
                {
                    m_core.SetPinEnable(netInfo.DefaultDriver, false, m_mode);
                }

                if (m_core.MaxSetNets != 0 && (netNo % m_core.MaxSetNets) == m_core.MaxSetNets - 1)
                {
                    m_core.ScanForcedAndUpdateExternalHardware();
                }
            }

            RunTestPattern(ref testNo, true);
        }

        /// <summary>
        /// A method to record outputs, scan to get functional inputs and read the inputs, all depending on the algorithm.
        /// </summary>
        /// <param name="testNo">The current connection test number.</param>
        /// <param name="subTestNo">The sub test number.</param>
        /// <param name="bufferNets">A list of buffer nets (the tri-state threshold test nets).</param>
        void RecordOutputsScanAndRead(int testNo, int subTestNo, List<RTNetBase> bufferNets)
        {
            m_core.RecordOutputs(testNo, m_mode);

            m_core.ScanForcedAndUpdateExternalHardware();

            if (subTestNo == 0 || m_core.MaxSetNets > 0)  /* in case in reality core JTAG pins are not used to input values, have to do an initial read */
            {
                m_core.ReadFullFuncExternalPinInputs(testNo, m_mode);
            }

            // With batching on and enough buffer nets to fill a batch, this pattern's inputs are
            // read right away after a second scan. Otherwise the reads lag one pattern behind and
            // are stored under testNo - 1.
            if (m_core.MaxSetNets > 0 && bufferNets.Count >= m_core.MaxSetNets)
            {
                /* Have to use the forced hardware functionality of the adapter to drive some nets to set those holding registers - Forced hardware counts as a JtagChain adapter pin in this case. */
                m_core.ScanForcedAndUpdateExternalHardware();
                m_core.ReadInputs(testNo, m_mode);
            }
            else
            {
                if (subTestNo > 0)    /* read the results of the test before main JTAG chain adapter pins/controlled pins are used for forcing outputs. */
                {
                    m_core.ReadInputs(testNo - 1, m_mode);
                    m_core.ReadFullFuncExternalPinInputs(testNo, m_mode);
                }
            }
        }
    }
}

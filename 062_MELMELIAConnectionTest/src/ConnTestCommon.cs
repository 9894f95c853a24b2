using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using Cmn = MELMELIA.Common;
using MELMELIA.ConnectionTest.Log;
using MELMELIA.Runtime.Output;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.Log;
using MELMELIA.Data;
using MELMELIA.ConnectionTest.Log.XML;

namespace MELMELIA.ConnectionTest
{
    public class ConnTestCommon : ConnTestBase
    {
        // stored test results
        protected CTErrorList m_currentErrors = new CTErrorList();
        protected internal bool[,] TestValues;
        protected internal bool[,] Dot6TestValues;
        protected internal bool[,] LogicTestValues;

        protected internal List<RTNetBase> LogicUncontrolledByOtherNets;
        protected internal HashSet<RTLogicBlock> LogicBlocks;

        protected internal GraySequenceStore GraySeqStore;
        protected internal List<CTGraySequence> LinkedLogicTestConstructionData;

        protected internal List<RTLogicBlock> IndependentBlocks;
        protected internal List<RTLogicBlock> ExternalDrivenIndependentBlocks;

        // Holds logic blocks that connect to any other logic block.
        protected internal List<RTLogicBlock> LinkedBlocks;
        // Holds logic blocks that are linked to each other, isolated from others.
        protected internal List<List<RTLogicBlock>> LinkedBlockGroups;
        // The equivalent of the above, but consisting of ICT-driven Logic blocks,
        // which are not subject to the constraint of maintaining connection to logic.
        protected internal List<List<RTLogicBlock>> LinkedIctDrivenBlockGroups;

        // Nets which contain constant-driving pins, grouped in a
        // list, along with a flag to indicate if the net is used other
        // than for driving a constant.
        protected internal List<IActivePin> ConstNetDrivers;
        protected internal List<IActivePin> Dot6ConstNetDrivers;
        protected internal List<IActivePin> ExternalHwConstNetDrivers;

        // Test totals and actuals
        internal int TotalDot1Tests { get; set; }
        internal int TotalDot6Tests { get; set; }
        internal int TotalIndependentLogicTests { get; set; }
        internal int TotalLinkedLogicTests { get; set; }

        protected int[] m_actualNumTests = new int[5];

        /// <summary>
        /// Number of logic Basic (Input Bus Integrity) tests performed.
        /// </summary>
        /// 
        protected internal uint NumBasicDot1Tests { get; protected set; }
        protected internal uint NumBasicDot6Tests { get; protected set; }
        protected internal int NumBasicLogicTests { get; protected set; }

        /// <summary>
        /// Number of term_ref tests performed.
        /// </summary>
        /// 
        protected internal int NumTermRefTests { get; protected set; }

        /// <summary>
        /// An array which stores the first test number for each basic
        /// test type (Dot1, Dot6, Logic) to target for term-ref
        /// construction. The 4th element is used only in the constructed
        /// test: the first term-ref test.
        /// </summary>
        /// 
        protected internal int[] FirstTermRefTestNo = new int[6];
        protected internal int[] LastTermRefTestNo = new int[6];
        private Dictionary<RTNetBase, RTNetBase>[] m_cachedPosNetPairings = new Dictionary<RTNetBase, RTNetBase>[2];

        /// <summary>
        /// One pairing cache is created for each of the first two CTMode values.
        /// </summary>
        public ConnTestCommon() { m_cachedPosNetPairings[0] = new Dictionary<RTNetBase, RTNetBase>(); m_cachedPosNetPairings[1] = new Dictionary<RTNetBase, RTNetBase>(); }

        protected internal int[] ActualNumTests { get { return m_actualNumTests; } }
        protected internal CTErrorList LastErrors { get { return m_currentErrors; } }

        public virtual Runtime.Output.IOutputHandler OutputHandler { get; set; }
        public string FullOutputDir;
        public bool ReduceTestFixtureData;

        /// <summary>
        /// Determines if a net from the given netlist should be driven or not, based on specific criteria.
        /// </summary>
        /// <param name="netbase">The net which may or may not be eligible.</param>
        /// <param name="allowExternalPins">True if external pins are allowed - configuration flag - and false otherwise.</param>
        /// <returns>True if the given net is eligible</returns>
        /// 
        protected internal bool NetIsEligible(RTNetBase netbase, bool allowExternalPins)
        {
            if (netbase.ConstantValue == Cmn.DriveValue.Logic_UNK || netbase.Category == NetCategory.NoDrive) return false;
            if (netbase.UncontrollableInDynamicChain && !netbase.IsPowerGround) return false;

            // Reject logic-driven nets where all driving logic is set to UNK.
            bool usedByDrivableComponent = false;
            foreach (var p in netbase.Pins)
            {
                // Omit 'observable-only' (output) pins from test.
                if (!(p.IsInputReady || p.IsOutputReady || p.IsAcInputReady)) continue;
                // External-hardware pins are OK if external hardware testing is enabled
                // and the pin's device is not uninitialised.
                if (p.Component.Board.IsExternalHardware && (!allowExternalPins || !HardwareTypeIsBeingUsed(p.Component))) continue;

                usedByDrivableComponent = true;
                break;
            }

            if (usedByDrivableComponent)
            {
                // Omit logic-driven nets whose controlling logic block cannot be controlled
                // (if they are not terminated by a TEST device)
                RTNet n = netbase as RTNet;
                // A base net that is not an RTNet has no logic blocks, so any drivable pin makes
                // it eligible.
                if (n == null) return true;

                foreach (RTLogicBlock logicBlock in n.LogicBlocks)
                {
                    RTLogicBlockNode ourNode = logicBlock.GetRTNode(n);
                    // This only looks at output-only nodes that can never reach One. All other
                    // nodes go on to the next block.
                    if (!ourNode.IsOutputCapable || ourNode.IsInputCapable || logicBlock.ValuePossible(ourNode, Cmn.TTPinVal.One))
                        continue;

                    foreach (RTLogicBlockNode inputNode in logicBlock.Nodes)
                    {
                        if (inputNode.IsOutputCapable || !inputNode.IsInputCapable) continue;

                        RTNet inputNet = inputNode.RelevantNet;
                        // The net is rejected when an internal, not externally accessible input to
                        // such a block has no float value or is terminated by a test component.
                        if (inputNet.Accessibility == NetAccessibility.Internal && !inputNet.IsExternallyAccessible)
                        {
                            if (inputNet.Float == FloatValue.NoFloat) return false;
                            foreach (IActivePin p in inputNet.Pins) if (p.Component.Type.IsTestComponent()) return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        protected internal void CheckCommonControl(RTCell cell, out bool canEnable, out bool canDisable, int testNo, CTMode mode)
        {
            canEnable = true; canDisable = true;
            foreach (var pin in cell.ControlledPins)
            {
                var net = pin.Net;
                if (net.Category == NetCategory.NoDrive) canEnable = false;
                if (net.UncontrollableInDynamicChain) canEnable = false;

                RTNetBase netBase;
                // For Dot6 tests on a coupled net, the constant checks are made against the
                // partner net stored in CoupledNet.
                if (mode == CTMode.Dot6_Ac_Extest && net.CoupledNet != null)
                {
                    // Get the positive net
                    netBase = net.CoupledNet;
                }
                else
                {
                    netBase = net;
                }

                if (netBase.IsConstantNet)
                {
                    if (netBase.ConstantValue == Cmn.DriveValue.Logic_UNK) canEnable = false;
                    CTNetInfo ctNet = netBase.ConnTest[mode];
                    // The cell must not disable a pin that is the default driver of a constant
                    // net, or that constant would be lost.
                    if (ctNet != null && pin == ctNet.DefaultDriver) canDisable = false;
                }

                // A negative testNo skips the logic checks, so only the category and constant
                // checks apply.
                if (testNo >= 0 && net.LogicBlocks.Count > 0)
                {
                    var connTestData = net.ConnTest[mode];
                    // In Dot1 and Dot6 modes, any attached logic node that is not at a definite 0
                    // or 1 blocks both enabling and disabling. Other modes only block disabling
                    // when the net is not Free in this test.
                    if (mode == CTMode.Dot1_Dc || mode == CTMode.Dot6_Ac_Extest)
                    {
                        // Check the current states of the connected logic instead of connTestData.Driven.
                        foreach (var lb in net.LogicBlocks)
                        {
                            var i = lb.GetRTNode(net).NodeIndex;
                            var currentState = lb.CurrentNodeStates[i];
                            if (currentState != Cmn.TTPinVal.One && currentState != Cmn.TTPinVal.Zero)
                            {
                                canDisable = false;
                                canEnable = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (connTestData != null && connTestData.Driven[testNo] != CommonControlValue.Free) canDisable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Generates buffer (and optionally negative buffer) nets and stores the stimulus for them.
        /// </summary>
        protected internal void SetupBufferNets(CTMode mode)
        {
            // Dot6 uses its own buffer lists, and all other modes share the Dot1 lists.
            List<RTNetBase> bufferNets = mode == CTMode.Dot6_Ac_Extest ? BufferDot6Nets : BufferNets;
            HashSet<RTNetBase> negativeBufferNets = mode == CTMode.Dot6_Ac_Extest ? NegativeBufferDot6Nets : NegativeBufferNets;

            int numCtVectors;
            switch (mode)
            {
                // Dot1 and Dot6 buffer and constant vectors take a quarter of the test total,
                // while the logic modes use the full count.
                case CTMode.Dot1_Dc: numCtVectors = this.TotalDot1Tests / 4; break;
                case CTMode.Dot6_Ac_Extest: numCtVectors = this.TotalDot6Tests / 4; break;
                case CTMode.Logic: numCtVectors = this.TotalIndependentLogicTests; break;
                case CTMode.Linked: numCtVectors = this.TotalLinkedLogicTests; break;
                default: throw new ConnTestSetupException("unexpected connection test mode");
            }

            if (bufferNets == null) throw new ConnTestSetupException("unable to get list of buffer nets");

            foreach (RTNetBase netBase in bufferNets)
            {
                if (!netBase.IsConstantNet && netBase.ConnTest[mode] != null)
                {
                    // Some data on buffer nets should not be overwritten by constant drivers:
                    if (mode == CTMode.Linked)
                    {
                        // Nets which are connected to logic blocks must keep their
                        // active pins in test mode, so the logic can be setup for a pause between tests.

                        bool usedByLogic = false;
                        // In Linked mode the code assumes every buffer net is an RTNet; any other
                        // type would fail at net.LogicBlocks.
                        RTNet net = netBase as RTNet;
                        foreach (RTLogicBlock lb in net.LogicBlocks)
                        {
                            // Only blocks in LinkedBlocks count here; a net tied only to
                            // independent blocks still gets buffer data.
                            if (LinkedBlocks.Contains(lb)) usedByLogic = true;
                        }
                        // Unless something devious is going on, this net drives logic - keep it active.
                        if (usedByLogic) continue;
                    }

                    bool netHasBufferPin = netBase.Pins.Any(p => p.IsBufferPin);

                    // Without a buffer pin, the default driver is enabled so that the constant
                    // value set below actually reaches the net.
                    if (!netHasBufferPin) { netBase.ConnTest[mode].DefaultDriver?.SetEnable(true); }

                    // Positive and negative buffer nets are driven to 1
                    if (netBase.Category == NetCategory.Pos || negativeBufferNets.Contains(netBase))
                        netBase.ConnTest[mode].SetBufferOrConst(numCtVectors, CTNetDrive.One);
                    // All other buffer nets are driven to 0
                    else
                        netBase.ConnTest[mode].SetBufferOrConst(numCtVectors, CTNetDrive.Zero);
                }
            }
        }

        /// <summary>
        /// Set control cells on AC device pins to the given AC mode.
        /// </summary>
        /// <param name="mode">Dot1_DC, Dot6_AC_Extest or Logic.</param>
        protected internal void SetACSelectionCells(CTMode mode)
        {
            List<RTComponent> acDevices = new List<RTComponent>();
            foreach (RTComponent i in m_dot6PulseDevices) acDevices.Add(i);
            foreach (RTComponent i in m_dot6TrainDevices) acDevices.Add(i);

            Runtime.JtagChain chain = Chain;

            foreach (RTComponent dev in acDevices)
            {
                if (!dev.InChain) continue;
                foreach (RTPin p in dev.Pins)
                {
                    if (p.ScanCellACSel != null) chain.SetPinACMode(p, mode);
                }
            }
        }

        protected internal void SetConstOutputNetDrivers(CTMode mode)
        {
            // The test index for one to all nets. When this value appears in
            // the NetTestStore for a given net, all bits in the bit vector
            // are set to one.
            int numCtVectors;
            List<IActivePin> netDriverList;
            switch (mode)
            {
                case CTMode.Dot1_Dc: netDriverList = ConstNetDrivers; numCtVectors = this.TotalDot1Tests / 4; break;
                case CTMode.Dot6_Ac_Extest: netDriverList = Dot6ConstNetDrivers; numCtVectors = this.TotalDot6Tests / 4; break;
                case CTMode.Logic: netDriverList = ConstNetDrivers; numCtVectors = this.TotalIndependentLogicTests; break;
                case CTMode.Linked: netDriverList = ConstNetDrivers; numCtVectors = this.TotalLinkedLogicTests; break;
                default: throw new ConnTestRuntimeException("ConnTest SetConstOutput: invalid type of connection test set");
            }

            if (netDriverList != null)
            {
                foreach (IActivePin p in netDriverList)
                {
                    bool outputVal = (p.Net.ConstantValue != Cmn.DriveValue.Logic_ZERO);

                    // Clock or reset constant nets driven by normal on-board pins are left
                    // disabled. This keeps the driver available so its direction can be reversed
                    // later.
                    if (!p.IsBufferPin && !p.Component.Board.IsExternalHardware && p.Net.ConstantValueSourcePriority == Cmn.ConstProviderPriority.ClockOrReset)
                    {
                        // Keeping the output drivers, so we can reverse the direction later
                        SetPinEnable(p, false, mode);
                    }
                    else
                    {
                        // Set the output bit and enable AC mode settings first
                        p.SetOutput(outputVal);
                        // In Dot6 mode the AC mode must be set before the pin is enabled, because
                        // the enable is latched according to that mode.
                        if (mode == CTMode.Dot6_Ac_Extest)
                        {
                            if (p.IsAcPin)
                            {
                                try
                                {
                                    // Attempt to set to a 'static AC mode', so we can set a constant value when in Dot6 mode.
                                    p.SetACMode(CTMode.Dot1_Dc);
                                }
                                catch (CircuitException)
                                {
                                    throw new ConnTestRuntimeException($"Pin {p.DisplayName} needs to drive a Constant Value of {(outputVal ? "High" : "Low")} "+
                                        $"but cannot be set to drive a constant value whilst its device performs AC testing, because it has no ACSelect cell.");
                                }
                            }
                        }
                        // Now enable the pin. This enable will be latched, due to the AC mode settings above
                        SetPinEnable(p, true, mode);
                    }

                    CTNetInfo ctNetInfo = p.Net.ConnTest[mode];
                    // Any net whose constant is not Logic_ZERO, including an unknown value, is
                    // recorded as driven to One.
                    if (outputVal || p.Net.Category == NetCategory.Pos)
                        ctNetInfo.SetBufferOrConst(numCtVectors, CTNetDrive.One);
                    else if (!outputVal || p.Net.Category == NetCategory.NegOrGnd)
                        ctNetInfo.SetBufferOrConst(numCtVectors, CTNetDrive.Zero);
                }
            }
        }

        protected internal List<RTNet> GetLogicLinkNets(List<RTLogicBlock> congBlock)
        {
            List<RTNet> result = new List<RTNet>();

            foreach (RTLogicBlock lb in congBlock)
            {
                foreach (RTLogicBlockNode node in lb.Nodes)
                {
                    RTNet net = node.RelevantNet;
                    // Each net joining two or more logic blocks is listed once, unless it is
                    // categorised or constant.
                    if (net.LogicBlocks.Count > 1 && !net.IsCategorised && !net.IsConstantNet && !result.Contains(net))
                        result.Add(net);
                }
            }
            return result;
        }

        protected void ConstructDCTests()
        {
            ConstructBasicTests(CTMode.Dot1_Dc);
        }

        protected void ConstructACTests()
        {
            ConstructBasicTests(CTMode.Dot6_Ac_Extest);
        }

        /// <summary>
        /// Constructs basic connection tests of the given mode: these are the Bus Integrity, Input Bus Integrity, and Logic Sub-Bus tests.
        /// </summary>
        /// <param name="ctMode"></param>
        internal void ConstructBasicTests(CTMode ctMode)
        {
            uint NumNetsToDrive;

            /* Pick up the list we are going to work with */
            switch (ctMode)
            {
                case CTMode.Dot1_Dc:
                    NumBasicDot1Tests = 0;
                    NumNetsToDrive = (uint)DriveableNets.Count;
                    break;
                case CTMode.Dot6_Ac_Extest:
                    NumBasicDot6Tests = 0;
                    NumNetsToDrive = (uint)DriveableDot6Nets.Count;
                    break;
                case CTMode.Logic:
                    NumBasicLogicTests = 0;
                    NumNetsToDrive = (uint)IndependentBlocks.Count;
                    break;
                default: throw new ConnTestSetupException("Unexpected test mode");
            }

            // If there are no nets we have nothing to do
            if (NumNetsToDrive == 0)
                return;

            // Calculate the number of tests for each part of the textbook tests.
            // NB the ceiling of the log of numNets+1 is needed to allow nets with value 0 to be driven,
            // plus enough tests to guarantee each net does not have the same value in each test.
            uint numPrimaryTests = log2ceil(NumNetsToDrive + 1u);
            // The secondary tests encode the index of each group of primary vectors that share a
            // bit count, which is why the count is log2ceil(numPrimaryTests + 1).
            uint numSecondaryTests = log2ceil(numPrimaryTests + 1);

            List<int> primaryTestVectors = new List<int>((int)numPrimaryTests);
            List<int> secondaryTestVectors;
            bool[,] testValues;
            int prevGrayVal, trIndex;

            // Prepare Primary test vectors values
            for (int i = 0; i < NumNetsToDrive; i++)
            {
                // The candidates are NumNetsToDrive down to 1, so the all-zero vector is never
                // used. For 5 nets this gives 5,4,3,2,1, and numPrimaryTests = log2ceil(6) = 3.
                primaryTestVectors.Add((int)NumNetsToDrive - i);
            }
            // This is important. Primary vectors are arranged in numeric order
            // of the number of bits set to 1 in the vector. This applies
            // ones to the most significant bits first and zeroes to the
            // least significant bits first. This is designed to maximise
            // the effectiveness of test deduction.
            primaryTestVectors.Sort(NumBitsSetComparer.ReverseInstance);

            // Prepare secondary test vectors
            secondaryTestVectors = new List<int>();
            for (uint i = 0; i < numPrimaryTests; i++)
            {
                secondaryTestVectors.Add((int)numPrimaryTests - (int)i);
            }
            // Sort these ascending.
            secondaryTestVectors.Sort(NumBitsSetComparer.Instance);

            // Primary and secondary test vector store.
            // Note: X.Length = { row_count = number of DriveNets to form the primary tests, col_count = (num_primaries + num_secondaries) }
            testValues = new bool[NumNetsToDrive, numPrimaryTests + numSecondaryTests];

            // calculate the values of each vector
            // a variable to store number of bits set in primary vector 
            prevGrayVal = (int)numPrimaryTests - NumBitsSetComparer.GetNumBitsSet(primaryTestVectors[0]);
            // index of the secondary vector, moved on each time the number of bits set changes
            trIndex = 0;

            for (int i = 0; i < NumNetsToDrive; i++)
            {
                // current primary vector set of 1 in binary verion of number
                int curPrimaryVector = (int)numPrimaryTests - NumBitsSetComparer.GetNumBitsSet(primaryTestVectors[i]);
                // Primary vectors are sorted by bit count, so trIndex only moves forward and stays
                // below numPrimaryTests as long as there are at most numPrimaryTests distinct bit
                // counts.
                if (curPrimaryVector != prevGrayVal)
                {
                    // when number of bits in a primary vector change add to the index of the term count
                    prevGrayVal = curPrimaryVector;
                    trIndex++;
                }
                // set the bits of the vector for the primary and secondary columns
                for (int j = 0; j < numPrimaryTests; j++)
                {
                    // Column j holds bit j of the primary vector, so each row is the binary
                    // pattern that one net is driven with across the primary tests.
                    testValues[i, j] = (primaryTestVectors[i] & 1 << j) > 0;
                }
                for (int j = 0; j < numSecondaryTests; j++)
                {
                    // Every net with the same primary bit count gets the same secondary pattern,
                    // chosen by trIndex.
                    testValues[i, j + numPrimaryTests] = (secondaryTestVectors[trIndex] & 1 << j) > 0;
                }
            }

            switch (ctMode)
            {
                case CTMode.Dot1_Dc:
                    NumBasicDot1Tests = numPrimaryTests + numSecondaryTests;
                    TestValues = testValues;
                    break;
                // Dot6 AC test vectors are stored separately from the DC ones, so both sets can
                // exist side by side.
                case CTMode.Dot6_Ac_Extest:
                    NumBasicDot6Tests = numPrimaryTests + numSecondaryTests;
                    Dot6TestValues = testValues;
                    break;
                case CTMode.Logic:
                    NumBasicLogicTests = (int)(numPrimaryTests + numSecondaryTests);
                    LogicTestValues = testValues;
                    break;
                default: throw new ConnTestSetupException("Unexpected test mode");
            }
        }

        /// <summary>
        /// Calculates the binary logarithm for a given input
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        protected internal uint log2ceil(uint x)
        {
            // x is unsigned, so this check only catches zero.
            if (x <= 0)
            {
                throw new ArgumentException("log2ceil: input parameter must be more than zero");
            }
            // Decrementing first makes exact powers of two give their own exponent. For example, 4
            // gives 2, 5 gives 3 and 1 gives 0.
            x--;
            uint count = 0;
            while (x != 0)
            {
                x >>= 1;
                count++;
            }
            return count;
        }

        protected internal void CalculateControlCellDisableValue(RTCell cell)
        {
            // A null disable value means the controlled pins disagree about how to disable. The
            // warning is issued and no safe-value check is made.
            if (cell.ControlCellDisableValue == null)
            {
                // The algorithm doesn't attempt to calculate this if it is ambiguous.
                List<string> pinNames = new List<string>();
                foreach (var pin in cell.ControlledPins)
                    pinNames.Add(pin.ToString());
                PrintNotification("Warning: common-control cell controlling pins {0} has conflicting values to disable the pins.\n", pinNames.StringJoin(", "));
                return;
            }
            // A warning is given when the cell's safe value would enable the pins it controls.
            if (cell.SafeValue == SafeValue.MakeZero && cell.ControlCellDisableValue.Value || cell.SafeValue == SafeValue.MakeOne && !cell.ControlCellDisableValue.Value)
            {
                PrintNotification("Warning: Common control cell {0} on device {1} has Safe value which conficts with Disable value on controlled pins.\n", cell.Index, cell.Component.DisplayName);
            }
        }

        /// <summary>
        /// Sort filtered diff pairs to differentially drive - omit diff pairs if one of the components is ignored and its value is not from other sources
        /// </summary>
        /// <param name="diffInputNets"></param>
        internal void GetNetsToDiffDrive(List<RTNetBase> nets, Dictionary<RTNetBase, RTNetBase> diffInputNets, out Dictionary<int, RTNetBase> netsToDifferentiallyDrive, out HashSet<RTNetBase> negNets)
        {
            netsToDifferentiallyDrive = new Dictionary<int, RTNetBase>();
            negNets = new HashSet<RTNetBase>();
            // Differential driving is only set up when it is forced by configuration. Otherwise
            // both outputs are empty.
            if (Config.ForceComCtrlDifferentialSignals)
            {
                for (int i = 0; i < nets.Count; i++)
                {
                    RTNetBase currentNet = nets[i];
                    if (diffInputNets.ContainsKey(currentNet))
                    {
                        // The key is the net's index in nets, and both negative partners and
                        // negative nets found on their own end up in negNets.
                        netsToDifferentiallyDrive.Add(i, currentNet);
                        negNets.Add(diffInputNets[currentNet]);
                    }
                    else if (diffInputNets.ContainsValue(currentNet))
                    {
                        negNets.Add(currentNet);
                    }
                }
            }
        }

        internal RTNetBase FindPosNet(RTNetBase negNet, Dictionary<RTNetBase, RTNetBase> diffPairNets, CTMode mode)
        {
            RTNetBase posNet;
            // The cache is indexed by the numeric value of mode, and only slots 0 and 1 exist.
            // Pairs that are not found are not cached and are searched again on each call.
            if (m_cachedPosNetPairings[(int)mode].ContainsKey(negNet))
            {
                posNet = m_cachedPosNetPairings[(int)mode][negNet];
            }
            else
            {
                // If no pair has negNet as its value, FirstOrDefault returns a default pair whose
                // Key is null.
                posNet = diffPairNets.Where(n => n.Value == negNet).FirstOrDefault().Key;
                if (posNet != null)
                    m_cachedPosNetPairings[(int)mode].Add(negNet, posNet);
            }
            return posNet;
        }

        /// <summary>
        /// Outputs the connection test progress message
        /// to display to the user
        /// </summary>
        /// <param name="text"></param>
        protected internal void ProgressMessage(string text)
        {
            if (DisplayProgress)
            {
                // Printing only when a later Dot6 or logic pass runs is meant to show each message
                // once across the test passes.
                if (DoDot6Test || DoLogicTest) // Only display each message once
                {
                    PrintText(text);
                }
            }
        }

        protected internal void ProgressMessage(string format, params object[] args)
        {
            if (DisplayProgress)
            {
                if (DoDot6Test || DoLogicTest) // Only display each message once
                {
                    PrintText(format, args);
                }
            }
        }

        /// <summary>
        /// Outputs the given text as part of the results output of connection test.
        /// </summary>
        /// <param name="text"></param>
        protected void PrintText(string text)
        {
            OutputHandler.TextOutput(OutputTextType.ConnectionTestResults, null, text);
        }
        /// <summary>
        /// Prints text to the results log with no additional formatting.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        protected internal void PrintText(string format, params object[] args)
        {
            PrintText(String.Format(format, args));
        }
        /// <summary>
        /// Prints a test note to the log: no additional formatting, but a prefix is added to indicate the type of output.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        protected internal void PrintNotification(string format, params object[] args)
        {
            string msg = String.Format(format, args);
            OutputHandler.TextOutput(OutputTextType.Note, null, msg);
        }

        /// <summary>
        /// Reads the net value calculated from its pin test, to be used in term_ref.
        /// </summary>
        /// <param name="pinCT"></param>
        /// <param name="netCT"></param>
        /// <param name="testNo"></param>
        /// <param name="pinIsAc"></param>
        protected internal static void UpdateNetReadValuesFromPin(CTPinInfo pinCT, CTNetInfo netCT, uint testNo, bool pinIsAc)
        {
            if (pinIsAc)
            {
                // A net still marked Driven takes the pin's read value. A later pin that disagrees
                // marks the net Clashing.
                if (netCT.ReadAC[(int)testNo] == CTValue.Driven)
                {
                    netCT.ReadAC[(int)testNo] = pinCT.Read[(int)testNo]; // ie. mirror the pin's calculated read value
                }
                else if (netCT.ReadAC[(int)testNo] != pinCT.Read[(int)testNo])
                {
                    netCT.ReadAC[(int)testNo] = CTValue.Clashing; // ie. 'Met R2 Read' on diagnostic spreadsheet
                }
            }
            else
            {
                if (netCT.Read[(int)testNo] == CTValue.Driven)
                {
                    netCT.Read[(int)testNo] = pinCT.Read[(int)testNo];
                }
                else if (netCT.Read[(int)testNo] != pinCT.Read[(int)testNo])
                {
                    netCT.Read[(int)testNo] = CTValue.Clashing;
                }
            }
        }

        internal void SetupInstructionsAndScanTiming(CTMode mode)
        {
            //set post scan delay according to circuit type
            SetJtagScanDelay(mode);
            //set instructions according to circuit type
            SetComponentForceInstructions(mode);
        }

        private void SetJtagScanDelay(CTMode mode)
        {
            // Perform extra delay TCK's to allow drivers to respond.
            switch (mode)
            {
                case CTMode.LogicSeed:
                case CTMode.LinkedSeed:
                    {
                        // No extra cycles in these modes.
                        m_postScanDelay = 0;
                        // The seed modes use no extra cycles and skip setting force instructions.
                        return;
                    }
                case CTMode.Dot6_Ac_Extest:
                    {
                        // The Dot6 test requires three different delays: [circuit constant] + [network propogation delay] + [tck pulse num]
                        // Select the maximum value of the three, with the default being zero for each.
                        uint networkDelay = 0;
                        if (CircuitTTest > 0)
                        {
                            uint tck = Chain.GetFrequency(false).ToHz();
                            // CircuitTTest is scaled by 1e6 before being multiplied by the TCK
                            // frequency in Hz to give a count of TCK cycles, which is then rounded
                            // up.
                            double delayPeriod = CircuitTTest / 1e6 * tck;
                            // Values that do not fit in a uint are not converted, so
                            // Convert.ToUInt32 cannot overflow. In that case networkDelay stays 0,
                            // and the later assignment of m_postScanDelay overwrites the saturated
                            // value.
                            if (delayPeriod < UInt32.MaxValue)
                                networkDelay = Convert.ToUInt32(Math.Ceiling(delayPeriod));
                            else
                                m_postScanDelay = UInt32.MaxValue;
                        }
                        uint circuitDelay = Math.Max(Config.InterScanDelayTcks, networkDelay);
                        // Select maximum of circuitDelay and pulses, to avoid having two overlapping pulses.
                        m_postScanDelay = Math.Max(circuitDelay, (uint)Dot6NumTckPulses);
                        break;
                    }
                default:
                    {
                        // Just set to user-defined circuit constant.
                        m_postScanDelay = Config.InterScanDelayTcks;
                        return;
                    }
            }
        }
        private void SetComponentForceInstructions(CTMode value)
        {
            if (value == CTMode.Dot6_Ac_Extest)
            {
                foreach (RTComponent dev in m_dot6PulseDevices)
                    dev.ForceInstruction = NCInstruction.Ac_Extest_Pulse;
                foreach (RTComponent dev in m_dot6TrainDevices)
                    dev.ForceInstruction = NCInstruction.Ac_Extest_Train;
            }
            else
            {
                // Outside Dot6 mode, AC devices have their forced instruction cleared to Unknown.
                foreach (RTComponent dev in m_dot6PulseDevices)
                    dev.ForceInstruction = NCInstruction.Unknown;
                foreach (RTComponent dev in m_dot6TrainDevices)
                    dev.ForceInstruction = NCInstruction.Unknown;
            }
        }
    }
}

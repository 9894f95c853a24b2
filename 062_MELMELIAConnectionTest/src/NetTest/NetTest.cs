namespace MELMELIA.ConnectionTest.NetTest
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using MELMELIA.Common;
    using MELMELIA.Hwif;
    using MELMELIA.NetClasses;
    using MELMELIA.Runtime;
    using MELMELIA.Runtime.BrokenChain;
    using MELMELIA.Runtime.Circuit;
    using MELMELIA.Runtime.ExternalHardware;
    using MELMELIA.Runtime.IO;
    using MELMELIA.Runtime.Output;

    /// <summary>
    /// NetTest class. Used to test the connections between JTAG devices
    /// </summary>
    public class NetTest : ConnTest, INetTest, IDisposable
    {
        private NetTestConfig _netTestConfig;
        private IUserInteraction _userInteraction;
        private bool _brokenChainMessagesEnabled;
        private bool _ownsChain;
        private bool _displayedBrokenChainMessage;

        /// <summary>
        /// Set to true to stop the net test
        /// </summary>
        protected bool m_stop = false;

        /// <summary>
        /// Can the NetTest attempt to launch the viewer if a net number is clicked?
        /// </summary>
        public bool IsViewerAvailable = false;

        /// <summary>
        /// Can the NetTest ask the viewer to show multiple nets
        /// </summary>
        public bool CanViewMultipleNets = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetTest"/> class.
        /// </summary>
        /// <param name="config">Net test configuration.</param>
        /// <param name="chain">The JTAGChain on which NetTest has to work on.</param>
        /// <param name="ownsChain"> Does the net test own the chain argument and need to dispose of it? </param>
        /// <param name="userInteraction">The host system's user interface interactions</param>
        public NetTest(NetTestConfig config, JtagChain chain, bool ownsChain, IUserInteraction userInteraction)
        {
            _netTestConfig = config;
            _userInteraction = userInteraction;
            _ownsChain = ownsChain;
            // With a null chain, the chain, external components, logic tester and collections are
            // all left unset. Dispose with ownsChain set would then fail.
            if (chain != null)
            {
                Chain = chain;
                ShowDevelopmentWarnings = true;
                ExternalComponents = new List<RTComponent>();

                // Get the external hardware and check the overall state (we assume that though the
                // JTAGChain can contain many different types of hardware if 1 is being used then the
                // rest need to be as it does not make sense to have external hardware and not use it)
                foreach (RTComponent c in Chain.Circuit.AllComponents)
                {
                    // External hardware is collected and UseExternalPins is set only for the board
                    // types accepted by HardwareTypeIsBeingUsed.
                    if (c.Board.IsExternalHardware && HardwareTypeIsBeingUsed(c))
                    {
                        ExternalComponents.Add(c);

                        // While we are here regardless of how many components or types are confugured
                        // so long a single stand alone component is configured then it makes no
                        // sense to have the logic blocks on that export.
                        UseExternalPins = true;
                    }
                }

                LogicTest = new LogicTester(this);

                // Initialise the various collections used in the connection test
                InitialiseCollections();
            }
        }

        /// <summary>
        /// Dispose the chain if owned
        /// </summary>
        public void Dispose()
        {
            if (_ownsChain)
            {
                Chain.Dispose();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display broken chain messages] is set
        /// If set to true the following messages are displayed if the JTAG chain break has displayed
        /// via the text output :  "BYPASS can be set", "Chain devices set", "Devices written okay"
        /// and "Chain flushed".
        /// </summary>
        public bool DisplayBrokenChainMessages
        {
            get
            {
                return _brokenChainMessagesEnabled;
            }

            set
            {
                if (_brokenChainMessagesEnabled && !value)
                {
                    Chain.BrokenChain -= BrokenChainHandler;
                }
                else if (!_brokenChainMessagesEnabled && value)
                {
                    // When messages are enabled, the initial-check flags are preset before
                    // subscribing. Disabling unsubscribes the handler, and setting the same value
                    // again does nothing.
                    Chain.BrokenChainFlags = BrokenChainInformation.InitalCheckMade | BrokenChainInformation.InitialCheckRun;
                    Chain.BrokenChain += BrokenChainHandler;
                }

                _brokenChainMessagesEnabled = value;
            }
        }

        /// <summary>
        /// Run the NetTest
        /// </summary>
        /// <returns>False if aborted, otherwise true</returns>
        public override bool Run()
        {
            bool returnValue = false;
            _displayedBrokenChainMessage = false;

            // Save the current conflicting writes state and turn it off. NetTest will do a lot of conflicting writes
            // hence turn it off
            bool checkConflictingWritesState = Chain.CheckConflictingWrites;
            Chain.CheckConflictingWrites = false;

            GetActiveNets();
            LogicTest.GetLogicNets();

            CheckDisplayIncompleteCategorisationWarning();

            List<RTNet> filteredLogicNets = LogicTest.SetLogicBlocksDisabledWherePossible(false);

            foreach (RTNet net in filteredLogicNets)
            {
                if (NetIsEligible(net, true))
                {
                    ActiveNets.Add(net);
                }
            }

            if (_netTestConfig.EnabledSteps == 0)
            {
                PrintText("No steps are enabled for the Debug Connection Test. Please adjust the settings to enable at least one step.");
            }
            else
            {
                PrintText(string.Format("Testing {0} nets", ActiveNets.Count));
                if (LogicBlocks.Count > 0)
                {
                    PrintText(string.Format(" and {0} logic blocks", LogicBlocks.Count));
                }

                PrintText(".\n");

                // Init any external hardware that is configured, we have checked that all the other hardware
                // covered by this JTAG chain can do what we are asking of it (so if we are using 1 external
                // hardware device's pins for the GMP it is safe to assume we want to use all the rest)
                foreach (RTComponent c in ExternalComponents)
                {
                    IExternalHardware h = c.Board.ExternalHardware;

                    // No need to re-init if we've already done the initialise and for NetTest it doesn't own the hardware
                    // so would not be its reponsibility to initialise and close the handling of it. This would be done
                    // elsewhere (e.g. Base Connectivity Test, Flash Test).
                    if (h.State == ExternalHardwareStateMachine.HardwareState.Uninitialised)
                    {
                        h.Initialise(OutputHandler);
                    }
                }

                // Step 1 came along after Step 2-6, hence the example used in many parts of the net test
                // has steps 2-6 only, we would need to renumber every single occurence in the DLL to avoid this cludge
                List<Transition> transitions = SetupTransitionList();

                try
                {
                    if (_netTestConfig.Random)
                    {
                        // The initial state always comes from the first enabled step.
                        // RunRandomNetTest then receives the first transition whether or not it is
                        // enabled, and uses it only when reverting a net. If no step were enabled,
                        // First() would throw, but the EnabledSteps check above prevents that.
                        SetAllNetsToInitialState(transitions.Where(t => t.Enabled).First());

                        // Start at the initial state for the first enabled step
                        RunRandomNetTest(transitions.First());
                    }
                    else
                    {
                        RunNormalNetTest(transitions);
                    }
                }
                finally
                {
                    // Cleanup runs even on error or abort: constraints are cleared, the chain goes
                    // to the safe state, the setting is restored, and any hardware that is not
                    // Uninitialised is shut down.
                    LogicTest.ClearLogicConnTestConstraints();

                    // Make sure to set the chain in a safe state - it doesn't matter whether there's an error or not
                    Chain.SafeBitstream();

                    // Restore the state before we started
                    Chain.CheckConflictingWrites = checkConflictingWritesState;

                    // If anything else other than the Uninitialise state we need to shutdown the hardware so
                    // that the next test inits it as it needs to and from the uninitialised state
                    foreach (RTComponent c in ExternalComponents)
                    {
                        IExternalHardware h = c.Board.ExternalHardware;

                        if (h.State != ExternalHardwareStateMachine.HardwareState.Uninitialised)
                        {
                            h.Shutdown();
                        }
                    }
                }
            }

            return returnValue;
        }

        private List<Transition> SetupTransitionList()
        {
            // The six transitions chain end to start: X→0→1→0→X→1→X. This lets consecutive steps
            // run without resetting the nets. The step numbers are for display and line up with
            // NetTestStep flags Step1 to Step6.
            List<Transition> transitions = new List<Transition>
            {
                new Transition(DriveValue.X, DriveValue.Zero, 1),
                new Transition(DriveValue.Zero, DriveValue.One, 2),
                new Transition(DriveValue.One, DriveValue.Zero, 3),
                new Transition(DriveValue.Zero, DriveValue.X, 4),
                new Transition(DriveValue.X, DriveValue.One, 5),
                new Transition(DriveValue.One, DriveValue.X, 6),
            };

            if ((_netTestConfig.EnabledSteps & NetTestStep.Step1) == 0)
            {
                transitions[0].Enabled = false;
            }

            if ((_netTestConfig.EnabledSteps & NetTestStep.Step2) == 0)
            {
                transitions[1].Enabled = false;
            }

            if ((_netTestConfig.EnabledSteps & NetTestStep.Step3) == 0)
            {
                transitions[2].Enabled = false;
            }

            if ((_netTestConfig.EnabledSteps & NetTestStep.Step4) == 0)
            {
                transitions[3].Enabled = false;
            }

            if ((_netTestConfig.EnabledSteps & NetTestStep.Step5) == 0)
            {
                transitions[4].Enabled = false;
            }

            if ((_netTestConfig.EnabledSteps & NetTestStep.Step6) == 0)
            {
                transitions[5].Enabled = false;
            }

            return transitions;
        }

        /// <summary>
        /// Setup the chain and net test and runs the test
        /// </summary>
        public virtual void SetupAndRun()
        {
            uint testHoldoffDepth = Chain.GetHoldoffDepth();

            // We only need to initialise a static chain, for a dynamic chain this is done either automatically at the start of the
            // test sequence if using the Run CLI or manually from the menu
            if (Chain.Hwif.IsDynamicChain)
            {
                Chain.InitialiseDynamicChain();
            }
            else
            {
                Chain.InitialiseHardware(true);
                Chain.Reset();

                try
                {
                    Chain.CheckIdCodes();
                }
                catch (MELMELIA.Hwif.BrokenChainException e)
                {
                    throw new MELMELIA.Hwif.BrokenChainException("No devices found in JTAG chain.", e);
                }
            }

            bool success = false;

            try
            {
                if (!Chain.Hwif.IsDynamicChain)
                {
                    Chain.SafeBitstream();
                }

                // The holdoff depth is captured before initialisation and put back afterwards, so
                // the test runs with the caller's setting.
                Chain.SetHoldoffDepth(testHoldoffDepth);

                Run();

                success = true;
            }
            catch (ConnTestException connTestEx)
            {
                PrintError(connTestEx.Message + "\n");
            }
            catch (HardwareException hwEx)
            {
                PrintError(hwEx.Message + "\n");
            }
            catch (CircuitException crcEx)
            {
                PrintError(crcEx.Message + "\n");
            }
            catch (RTCircuitSetupException rtCircuitEx)
            {
                PrintError(rtCircuitEx.Message + "\n");
            }
            catch (Exception e)
            {
                PrintError($"Unhandled exception in NetTest:\n{e.Message}\n");
                throw;
            }
            finally
            {
                PrintText("\n");

                if (success)
                {
                    PrintText("Debug Connection Test complete\n\n");
                }
                else
                {
                    PrintError("Debug Connection Test aborted\n");
                }

                PrintText("\n");
            }
        }

        /// <summary>
        /// Stop the net test running on the next pass of the loop (within 1 step)
        /// </summary>
        public virtual void Stop()
        {
            m_stop = true;
        }

        internal void SetAllNetsToInitialState(Transition firstTransition)
        {
            PrintText("Initial state for nets is: " + NetStateString(firstTransition.FirstState) + ".\n");
            if (_netTestConfig.Wait)
            {
                _userInteraction.Alert();
            }

            Chain.SafeBitstream();
            LogicTest.SetupLogicConnTestConstraints(true);

            CreateCTData(AllActiveNets, CTMode.ConnTestAllHighLowSequences);
            CreateCTData(LogicNets, CTMode.ConnTestAllHighLowSequences);

            // Make sure the CT pins array is empty for each pin we care about
            foreach (RTNetBase net in AllActiveNets)
            {
                CTNetInfo netCT = net.ConnTest[CTMode.ConnTestAllHighLowSequences];
                foreach (IActivePin pin in netCT.ActivePins)
                {
                    CTPinInfo pinCT = new CTPinInfo();
                    pin.ConnTest[CTMode.ConnTestAllHighLowSequences] = pinCT;
                }
            }

            foreach ((RTNet net, CTNetInfo netCT) in ActiveNets.Cast<RTNet>().Select(net => (net, net.ConnTest[CTMode.ConnTestAllHighLowSequences])))
            {
                if (netCT.DefaultDriver != null)
                {
                    // Nets connected to logic blocks we cannot use (as we might not be able to set their inputs to known values)
                    // First set the inputs, then allow the logic blocks to sort out the outputs.
                    if (net.LogicBlocks.Count > 0)
                    {
                        // Nets on logic blocks get no direct initial value. Their state is set
                        // later from the block truth tables in SetLogicInitialState.
                        net.NettestState = DriveValue.Invalid;
                    }
                    else if (!net.IsConstantNet)
                    {
                        if (!net.IsCategorised)
                        {
                            SetInitialStateOnNet(net, firstTransition.FirstState, firstTransition.SecondState);
                        }
                    }
                    else
                    {
                        // Apply constant value net if needed and mark it as set as the NetTestState will not affect this part of the test anyway
                        DriveValue driveVal = net.ConstantValue;
                        if (driveVal != DriveValue.X)
                        {
                            SetNetOutput(net, driveVal, CTMode.ConnTestAllHighLowSequences);
                            net.NettestState = DriveValue.Invalid;

                            // We should not be setting anything if there's a constant net, but to be safe make sure we re-enable things to what we need
                            if (!netCT.DefaultDriver.IsBufferPin)
                            {
                                netCT.DefaultDriver.SetEnable(true);
                            }
                        }
                    }
                }
                else
                {
                    // No driver present on net, mark the net as not set
                    net.NettestState = DriveValue.Invalid;
                }
            }

            // Setup any external HW as it could be needed for logic blocks and all other nets should be driven by now
            SetLogicInitialState(firstTransition);

            // Set up all the enabled nets, blocks and external hardware
            DoubleScanChain("An error occurred during the initialisation of nets to their initial values.\n");

            // Read back the values to check nets have reset correctly
            if (!CheckNetValues(AllActiveNets, true))
            {
                Chain.SafeBitstream();
                throw new ConnTestRuntimeException("\n\nDebug Connection Test detected a problem setting nets to their initial values.\n");
            }
        }

        private void SetLogicInitialState(Transition firstTransition)
        {
            IndependentBlocks.Clear();
            ExternalDrivenIndependentBlocks.Clear();
            LinkedBlocks.Clear();
            LinkedBlockGroups.Clear();

            LogicTest.ConstructLinkedAndIndependentBlocksLists(CTMode.ConnTestAllHighLowSequences);
            LogicTest.ConstructLinkedLogicBlockTests();
            LogicTest.SetLogicBlocksDisabledWherePossible(false);

            // Set any logic nets not handled by logic blocks to invalid so they're always shmoo'd
            foreach (RTNet net in LogicUncontrolledByOtherNets)
            {
                net.NettestState = DriveValue.Invalid;
            }

            foreach (RTLogicBlock b in LogicBlocks)
            {
                bool setToTableState = true;

                // Apply the first state of this block, so we can check it can be set to the default state first, indeed by the end of this stage
                // (through the initialisation it should be in a state with High/Low for things it can be set to. This isn't a guarantee but the
                // logic defaults should be in this state)
                LogicTest.SetupValuesOnBlock(b, -1, CTMode.ConnTestAllHighLowSequences);

                foreach (RTLogicBlockNode n in b.Nodes)
                {
                    // The default truth-table row can only be applied if every active input has a
                    // driver. A single undriven input marks the whole block's nets Invalid.
                    if (b.CurrentNodeStates[n.NodeIndex].IsActiveInput() && n.RelevantNet.CurrentDriver == null)
                    {
                        setToTableState = false;
                    }
                }

                if (setToTableState)
                {
                    string valueString = string.Join(", ", new List<TTPinVal>(b.CurrentNodeStates));
                    PrintText("Setting block " + b.NodesListString + " to default state (" + valueString + ")\n");
                }

                foreach (RTLogicBlockNode n in b.Nodes)
                {
                    TTPinVal currentState = b.CurrentNodeStates[n.NodeIndex];
                    if (setToTableState)
                    {
                        if (currentState.IsActiveInput())
                        {
                            n.RelevantNet.NettestState = (currentState == TTPinVal.ONE) ? DriveValue.One : DriveValue.Zero;
                        }
                        else if (currentState.IsActiveOutput())
                        {
                            // ONE_Z counts as an output driven high. Every other active output
                            // state is treated as low.
                            n.RelevantNet.NettestState = (currentState == TTPinVal.ONE_Z) ? DriveValue.One : DriveValue.Zero;
                        }
                        else if (currentState == TTPinVal.X)
                        {
                            // Logic nets are left untouched because LogicUncontrolledByOtherNets
                            // already marked them Invalid. Power and ground nets take their fixed
                            // level.
                            if (!n.RelevantNet.IsLogicNet)
                            {
                                if (!n.RelevantNet.IsPowerGround)
                                {
                                    SetInitialStateOnNet(n.RelevantNet, firstTransition.FirstState, firstTransition.SecondState);
                                }
                                else if (n.RelevantNet.Category == NetCategory.POWER)
                                {
                                    n.RelevantNet.NettestState = DriveValue.One;
                                }
                                else
                                {
                                    n.RelevantNet.NettestState = DriveValue.Zero;
                                }
                            }
                        }
                        else if (currentState == TTPinVal.Z)
                        {
                            IActivePin driver = n.RelevantNet.ConnTest[CTMode.ConnTestAllHighLowSequences].DefaultDriver;
                            if (driver != null)
                            {
                                if (driver.IsBufferPin)
                                {
                                    SetInitialStateOnNet(n.RelevantNet, firstTransition.FirstState, firstTransition.SecondState);
                                }
                                else
                                {
                                    n.RelevantNet.NettestState = DriveValue.Invalid;
                                    driver.SetEnable(false);
                                }
                            }
                            else
                            {
                                n.RelevantNet.NettestState = DriveValue.Invalid;
                            }
                        }
                    }
                    else
                    {
                        n.RelevantNet.NettestState = DriveValue.Invalid;
                    }
                }
            }
        }

        internal bool SetBlockToPosition(RTLogicBlock b, int stepNo, bool isRandom, bool forwards, int padOnSetTo = 0)
        {
            // Apply the new pin values within the logic block for each step
            if (stepNo == 0)
            {
                b.SetNthValidTTValue(0);
            }
            else if (!isRandom)
            {
                b.WalkNextTTValue(b.CurrentlySelectedRowIndex, forwards);
            }
            else
            {
                b.SetNthValidTTValue(stepNo);
            }

            // Work out what we can and cannot set on this logic block
            bool settable = true;

            foreach (RTLogicBlockNode n in b.Nodes)
            {
                // Is this an input on the logic block, if so we need to check whether we can actually set it
                if (b.CurrentNodeStates[n.NodeIndex].IsActiveInput())
                {
                    // Input nodes with no driver (could be floating high, floating low, ground or power).
                    if (n.RelevantNet.CurrentDriver == null)
                    {
                        // Is it a power or ground net?
                        if (n.RelevantNet.IsPowerGround)
                        {
                            // A power net cannot be read as 0 and a ground net cannot be read as
                            // 1. Either combination makes the row unsettable, and the continue
                            // skips the float checks that follow.
                            if ((n.RelevantNet.Category == NetCategory.POWER && b.CurrentNodeStates[n.NodeIndex] == TTPinVal.ZERO) ||
                                (n.RelevantNet.Category == NetCategory.GROUND && b.CurrentNodeStates[n.NodeIndex] == TTPinVal.ONE))
                            {
                                settable = false;
                            }

                            continue;
                        }

                        // Is it static float, in which case we need to honour the static value during the initial setup
                        if ((n.RelevantNet.Float == FloatValue.Lowz && b.CurrentNodeStates[n.NodeIndex] == TTPinVal.ONE) ||
                            (n.RelevantNet.Float == FloatValue.Highz && b.CurrentNodeStates[n.NodeIndex] == TTPinVal.ZERO))
                        {
                            settable = false;
                        }

                        foreach (IActivePin pin in n.RelevantNet.Pins)
                        {
                            // Undriven nets touching a test component are never settable from this
                            // block.
                            if (pin.Component.Type.IsTestComponent())
                            {
                                settable = false;
                            }
                        }

                        // Is it potentially driveable, if it's high-z, default or possibly X but that failed then it cannot be set
                        if (n.RelevantNet.Float == FloatValue.Undefined && !n.RelevantNet.IsPowerGround)
                        {
                            settable = false;
                        }

                        continue;
                    }
                    else
                    {
                        if (n.RelevantNet.UncontrollableInDynamicChain)
                        {
                            settable = false;
                        }

                        // A driven net with a constant value can only take that value. A row
                        // asking for the opposite level cannot be set.
                        if ((n.RelevantNet.ConstantValue == DriveValue.One && b.CurrentNodeStates[n.NodeIndex] == TTPinVal.ZERO) ||
                            (n.RelevantNet.ConstantValue == DriveValue.Zero && b.CurrentNodeStates[n.NodeIndex] == TTPinVal.ONE))
                        {
                            settable = false;
                        }
                    }
                }
            }

            // Setup any blocks that *can* be set as normal
            if (settable)
            {
                LogicTest.SetupValuesOnBlock(b, -1, CTMode.ConnTestAllHighLowSequences);
            }

            string padStr = padOnSetTo > 0 ? new string(' ', padOnSetTo) : string.Empty;

            PrintText(settable ? "Set to " + padStr : "Cannot set ");

            List<RTLogicBlockNode> allNodes = new List<RTLogicBlockNode>(b.Nodes);
            Dictionary<RTLogicBlockNode, TTPinVal> allPinValues = new Dictionary<RTLogicBlockNode, TTPinVal>();
            foreach (RTLogicBlockNode n in b.Nodes)
            {
                allPinValues.Add(n, b.CurrentNodeStates[n.NodeIndex]);
            }

            // Removed nodes are shown with their implied level: power 1, ground 0, or float
            // high/low, and "-" when unknown. They are inserted in reverse so that the NodeIndex
            // positions line up in column order.
            List<RTLogicBlockNode> removedNodes = new List<RTLogicBlockNode>(b.RemovedNodes);
            removedNodes.Reverse();
            foreach (RTLogicBlockNode n in removedNodes)
            {
                RTNet net = n.RelevantNet;
                TTPinVal nodeState;
                if (net.IsPowerGround)
                {
                    nodeState = (net.Category == NetCategory.POWER) ? TTPinVal.ONE : TTPinVal.ZERO;
                }
                else
                {
                    switch (net.Float)
                    {
                        case FloatValue.Highz: nodeState = TTPinVal.ONE;
                            break;
                        case FloatValue.Lowz: nodeState = TTPinVal.ZERO;
                            break;
                        default: nodeState = TTPinVal.X;
                            break;
                    }
                }

                allPinValues.Add(n, nodeState);
                allNodes.Insert(n.NodeIndex, n);
            }

            foreach (RTLogicBlockNode n in b.Nodes)
            {
                TTPinVal currentState = b.CurrentNodeStates[n.NodeIndex];
                if (currentState.IsActiveInput())
                {
                    if (settable)
                    {
                        n.RelevantNet.NettestState = (currentState == TTPinVal.ONE) ? DriveValue.One : DriveValue.Zero;
                    }
                }
                else if (currentState.IsActiveOutput())
                {
                    if (settable)
                    {
                        n.RelevantNet.NettestState = (currentState == TTPinVal.ONE_Z) ? DriveValue.One : DriveValue.Zero;
                    }
                    else
                    {
                        n.RelevantNet.NettestState = DriveValue.Invalid;
                    }
                }
                else if (currentState == TTPinVal.Z)
                {
                    n.RelevantNet.NettestState = DriveValue.Invalid;
                }
            }

            bool firstOutput = true;
            foreach (RTLogicBlockNode n in allNodes)
            {
                if (!firstOutput)
                {
                    PrintText("  ");
                }

                allPinValues.TryGetValue(n, out TTPinVal nodeState);

                if (nodeState != TTPinVal.X)
                {
                    // Each value is padded to the width of the node name so the columns line up
                    // under the printed block header.
                    PrintText(nodeState.ToString().PadLeft(n.DisplayName.Length));
                }
                else
                {
                    string labelStr = "-";
                    PrintText(labelStr.PadLeft(n.DisplayName.Length));
                }

                firstOutput = false;
            }

            if (!settable)
            {
                PrintText("  (input node(s) in this state not driveable from JTAG)");
            }

            PrintText("\n");

            if (settable)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Translates certain subfield pins into single pin displays.
        /// </summary>
        /// <param name="pin">The pin to use as a source.</param>
        /// <returns>The pin to display for the given pin.</returns>
        protected IActivePin GetDisplayPin(IActivePin pin)
        {
            IActivePin displayPin = Chain.Circuit.GetDisplayPin(pin);
            return displayPin;
        }

        /// <inheritdoc/>
        protected internal override bool HardwareTypeIsBeingUsed(RTComponent c)
        {
            return
                (c.Board.Type == Cable.Adaptor.Type.XJ500V1) ||
                (c.Board.Type == Cable.Adaptor.Type.XJ500V2);
        }

        private bool WaitForKeyPress()
        {
            // This busy-polls until y, Y or space (continue) or q/Q (abort). Stop() also ends the
            // wait, returning false.
            while (true)
            {
                if (m_stop)
                {
                    return false;
                }

                if (_userInteraction.Keyboard.KeyAvailable())
                {
                    int keyValue = _userInteraction.Keyboard.GetKey();

                    if (keyValue == 'y' ||
                        keyValue == 'Y' ||
                        keyValue == ' ')
                    {
                        return true;
                    }

                    if (keyValue == 'q' ||
                        keyValue == 'Q')
                    {
                        break;
                    }
                }
            }

            return false;
        }

        private bool CheckNetValues(List<RTNetBase> daNets)
        {
            return CheckNetValues(daNets, false);
        }

        /// <summary>
        /// Check to see if the net values are as expected
        /// </summary>
        /// <param name="daNets">List of the active nets</param>
        /// <param name="listAllErrors">If true, check all nets and list all errors instead of just returning false after the first error</param>
        /// <returns>If all nets are as expected, true; otherwise false</returns>
        private bool CheckNetValues(List<RTNetBase> daNets, bool listAllErrors)
        {
            bool foundAllErrors = true;

            for (int netIndex = 0; netIndex < daNets.Count; netIndex++)
            {
                DriveValue netVal;
                RTNet net = (RTNet)daNets[netIndex];

                // A net is checked only when it has an expected state and a pin currently reading
                // it. Nets marked Invalid are never checked.
                IActivePin driver = net.CurrentInput?.Pin;
                if (net.NettestState != DriveValue.Invalid && driver != null)
                {
                    // ReadPin returning false means the read succeeded. Only then is the value
                    // compared.
                    if (ReadPin(driver, out bool pinVal) == false)
                    {
                        netVal = pinVal ? DriveValue.One : DriveValue.Zero;
                        if (netVal != net.NettestState)
                        {
                            PlainTextNetFormatter netPrinter = new PlainTextNetFormatter();
                            IActivePin displayDriver = GetDisplayPin(driver);

                            PrintError("\nProblem detected with Net ");
                            WriteNetLink(net.RTNetLink, net.DisplayName);
                            PrintError("\n\tNet " + net.DisplayName + " contains:\n");
                            PrintError(netPrinter.Format(net, false) + "\n");
                            // The printed read-back value is the opposite of the written one
                            // rather than pinVal itself. On a two-valued mismatch these are the
                            // same.
                            PrintError("Conflict found: Net {0} was written as {1} but pin {2} ({3}) read the net as {4}.\n", net.DisplayName, (net.NettestState == DriveValue.Zero) ? 0 : 1, displayDriver.DisplayName, driver.Name, (net.NettestState == DriveValue.Zero) ? 1 : 0);

                            if (listAllErrors)
                            {
                                foundAllErrors = false;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return foundAllErrors;
        }

        /// <summary>
        /// Do a re-scan after revering the state and tell the user what to do
        /// </summary>
        /// <param name="block">The logic block being reverted (null if net)</param>
        private void DoRevertScanAndPrompt(RTLogicBlock block)
        {
            try
            {
                ScanForcedAndUpdateExternalHardware();
            }
            catch (CircuitException e)
            {
                if (block != null)
                {
                    throw new ConnTestRuntimeException(
                        "NetTest chain error\n" + e.Message +
                        "\nA problem occurred whilst setting logic block " + block.NodesListString + " back to its initial state.\n\n");
                }
                else
                {
                    throw new ConnTestRuntimeException(
                        "NetTest chain error\n" + e.Message +
                        "\nA problem occurred whilst setting logic blocks back to their initial states.\n\n");
                }
            }

            PrintText("\n\nPress Space to continue or Q to terminate.\n\n");
            // The alert sounds when not in wait mode, because the user is not otherwise expecting
            // to be asked for a key.
            if (!_netTestConfig.Wait)
            {
                // Alert the user if the next state is entirely user-controlled
                _userInteraction.Alert();
            }

            if (!WaitForKeyPress())
            {
                ThrowConflictMessage(block);
            }
        }

        private void SetInitialStateOnNet(RTNet net, DriveValue startState, DriveValue targetState)
        {
            CTNetInfo netCT = net.ConnTest[CTMode.ConnTestAllHighLowSequences];
            IActivePin defaultDriver = netCT.DefaultDriver;

            // Input (X) start: every non-buffer driver is disabled. A buffer (tristate) driver is
            // driven to the opposite of the target state, so the step then shows a change. Without
            // a buffer, the net stays Invalid because nothing holds it at a known level.
            if (startState == DriveValue.X)
            {
                bool foundBuffer = false;

                // Turn off the default driver as it might be a push/pull with a low external driver
                // Find a tristate driver, if set an output, and set it to the targetstate to try and start the net
                // as the target state (only if we work from input up to output and from output down to input)
                foreach (RTNetDriver driver in net.NetDrivers)
                {
                    if (driver.IsPin)
                    {
                        if (!driver.Pin.IsBufferPin)
                        {
                            if (!foundBuffer)
                            {
                                net.NettestState = DriveValue.Invalid;
                            }

                            driver.Pin.SetEnable(false);
                        }
                        else
                        {
                            foundBuffer = true;
                            // If the target is One the net starts at Zero, and any other target
                            // starts at One.
                            net.NettestState = targetState == DriveValue.One ? DriveValue.Zero : DriveValue.One;
                            SetNetOutput(net, net.NettestState, CTMode.ConnTestAllHighLowSequences);
                        }
                    }
                }
            }
            else
            {
                SetNetOutput(net, (startState == DriveValue.Zero) ? DriveValue.Zero : DriveValue.One, CTMode.ConnTestAllHighLowSequences);
                net.NettestState = startState;

                // A non-buffer default driver may have been disabled by an earlier X step, so it
                // has to be re-enabled to drive again.
                if (!defaultDriver.IsBufferPin)
                {
                    defaultDriver.SetEnable(true);
                }
            }
        }

        private void NetTestCheckRevert(RTNet net, DriveValue startVal, DriveValue endVal)
        {
            DriveValue oldVal = net.NettestState;

            PrintText("Reverting value of net ");
            WriteNetLink(net.RTNetLink, net.DisplayName);
            PrintText(" to original value\n");
            SetInitialStateOnNet(net, startVal, endVal);

            try
            {
                ScanForcedAndUpdateExternalHardware();
            }
            catch (CircuitException e)
            {
                throw new ConnTestRuntimeException(
                    "NetTest chain error\n{0}\nA problem occurred whilst setting net {1} back to its initial value\n\n",
                    e.Message, net.DisplayName);
            }

            PrintText("\n\nPress Space to continue or Q to terminate.\n\n");
            if (!_netTestConfig.Wait)
            {
                // Alert the user if the next state is entirely user-controlled
                _userInteraction.Alert();
            }

            if (!WaitForKeyPress())
            {
                throw new ConnTestRuntimeException("Conflict found while writing {0} to net {1}", (oldVal == DriveValue.Zero) ? 0 : 1, net.DisplayName);
            }
        }

        private void NetTestCheckRevertLogic(RTLogicBlock block)
        {
            PrintText("Reverting value of block " + block.NodesListString + " to initial value\n");
            block.SetNthValidTTValue(0);
            LogicTest.SetupValuesOnBlock(block, -1, CTMode.ConnTestAllHighLowSequences);

            DoRevertScanAndPrompt(block);
        }

        private void NetTestCheckRevertMultipleLogicBlocks(IEnumerable<RTLogicBlock> blocks)
        {
            foreach (RTLogicBlock block in blocks)
            {
                PrintText("Reverting value of block " + block.NodesListString + " to initial value\n");
                block.SetNthValidTTValue(0);
                LogicTest.SetupValuesOnBlock(block, -1, CTMode.ConnTestAllHighLowSequences);
            }

            DoRevertScanAndPrompt(null);
        }

        private void RunNormalNetTest(List<Transition> transitions)
        {
            int curTestNo = 1;
            bool setInitialStates = false;

            foreach (Transition transition in transitions)
            {
                PrintNetTestHeading(1, $"\nStep {transition.StepNo}\n");

                if (transition.Enabled)
                {
                    // Only run the initial state setup once, at the start
                    if (!setInitialStates)
                    {
                        SetAllNetsToInitialState(transition);
                        setInitialStates = true;
                    }

                    DoNormalNetTestSingleRun(transition.FirstState, transition.SecondState, ref curTestNo);
                }
                else
                {
                    PrintText($"\nStep {transition.StepNo} is not enabled.\n");
                    // After a disabled step, the next enabled step sets all nets to its own
                    // initial state again. Without this, it would start from wherever the previous
                    // step left the nets.
                    setInitialStates = false;
                }
            }

            Chain.SafeBitstream();
        }

        private void DoNormalNetTestSingleRun(DriveValue startState, DriveValue endState, ref int curTestNo)
        {
            PrintText("Travelling ");

            if (_netTestConfig.Forwards)
            {
                PrintText("forwards ");
            }
            else
            {
                PrintText("backwards ");
            }

            PrintText("through the netlist setting nets from " + NetStateString(startState) + " to " + NetStateString(endState) + ".\n\n");

            // Travel through the driveable active nets and set/check net values
            for (int netIndex = 0; netIndex < ActiveNets.Count; netIndex++)
            {
                if (m_stop)
                {
                    AbortNetTest();
                }

                bool reverted = false;

                RTNet net;
                if (_netTestConfig.Forwards)
                {
                    net = (RTNet)ActiveNets[netIndex];
                }
                else
                {
                    net = (RTNet)ActiveNets[ActiveNets.Count - 1 - netIndex];
                }

                CTNetInfo netCT = net.ConnTest[CTMode.ConnTestAllHighLowSequences];
                IActivePin defaultDriver = netCT.DefaultDriver;

                if (defaultDriver != null && !net.IsConstantNet && !net.IsCategorised)
                {
                    string outValue;
                    string msg;

                    // Don't try to work out values for nets connected to logic blocks
                    if (net.LogicBlocks.Count > 0)
                    {
                        string padding = new string('-', curTestNo.ToString().Length);
                        PrintText("\t" + padding + ": Not setting net ");
                        WriteNetLink(net.RTNetLink, net.DisplayName);
                        PrintText(" (logic block present)\n");
                        continue;
                    }
                    else
                    {
                        IActivePin displayDriver = GetDisplayPin(defaultDriver);

                        PrintText($"\t{curTestNo}: Setting net ");
                        WriteNetLink(net.RTNetLink, net.DisplayName);
                        PrintText(" (using ");
                        WritePinLink(displayDriver, displayDriver.DisplayName);
                        PrintText(")");
                        if (endState == DriveValue.X)
                        {
                            PrintText(" to input.\n");
                        }
                        else if (endState == DriveValue.Zero)
                        {
                            PrintText(" low.\n");
                        }
                        else
                        {
                            PrintText(" high.\n");
                        }

                        // Enable the selected pin in case we disabled it above
                        if (!defaultDriver.IsBufferPin && endState != DriveValue.X)
                        {
                            defaultDriver.SetEnable(true);
                        }

                        if (endState != DriveValue.X)
                        {
                            SetNetOutput(net, (endState == DriveValue.Zero) ? DriveValue.Zero : DriveValue.One, CTMode.ConnTestAllHighLowSequences);
                            net.NettestState = endState;
                        }

                        if (endState == DriveValue.X)
                        {
                            outValue = "to input";
                        }
                        else if (endState == DriveValue.Zero)
                        {
                            outValue = "low";
                        }
                        else
                        {
                            outValue = "high";
                        }

                        msg = "A problem occurred whilst setting net " + net.DisplayName + " " + outValue + ".\n\n";
                        DoubleScanChain(msg);

                        // Read back the values
                        if (!CheckNetValues(AllActiveNets))
                        {
                            reverted = true;
                            NetTestCheckRevert(net, startState, endState);
                        }

                        // Alternative drivers are tried only when a level is driven. An X end
                        // state has nothing to hand over between drivers.
                        if (_netTestConfig.UseAllDrivers && endState != DriveValue.X)
                        {
                            DriveNetFromAlternativeDrivers(net, defaultDriver, reverted, outValue, msg, startState, endState, ref curTestNo);
                        }
                    }
                }
                else
                {
                    string padding = new string('-', curTestNo.ToString().Length);
                    PrintText("\t" + padding + ": Not setting net ");
                    WriteNetLink(net.RTNetLink, net.DisplayName);
                    PrintText(" (constant net or no driver found)\n");
                    continue;
                }

                // Abort if the user has requested it or the keypress is on
                CheckForAbortOrKeypress(reverted, curTestNo);

                curTestNo++;
            }

            // Test all logic blocks
            PrintNetTestHeading(2, "\nTesting logic blocks:\n");
            foreach (RTLogicBlock b in LogicBlocks)
            {
                if (m_stop)
                {
                    AbortNetTest();
                }

                // Temporary constraints left over from earlier phases are cleared before the
                // blocks are walked.
                b.ClearTemporaryConstraints();
            }

            // First do the independent blocks
            foreach (RTLogicBlock block in IndependentBlocks)
            {
                if (m_stop)
                {
                    AbortNetTest();
                }

                // Print the nodes belonging to the logic device we're about to test
                string padding = new string(' ', curTestNo.ToString().Length + 1);
                PrintText("\tBlock is:" + padding + block.NodesListString + "\n");

                // Check the state space for this block
                int stateRows = block.ConstrainedNumTTRows;
                // Each independent block steps through every constrained truth-table row, starting
                // at row 0.
                for (int blockStep = 0; blockStep < stateRows; blockStep++)
                {
                    PrintText($"\t{curTestNo}: ");
                    curTestNo++;
                    DoNetTestLogicStep(block, blockStep, curTestNo, 1);
                }
            }

            // Then do the blocks and the nets connecting them
            foreach (CTGraySequence seq in LinkedLogicTestConstructionData)
            {
                if (m_stop)
                {
                    AbortNetTest();
                }

                StringBuilder sb = new StringBuilder();
                bool firstNet = true;
                foreach (RTNet net in seq.Links.Reverse())
                {
                    if (!firstNet)
                    {
                        sb.Append(", ");
                    }

                    firstNet = false;
                    sb.Append(net.DisplayName);
                }

                List<RTNetLink> nets = new List<RTNetLink>();
                HashSet<RTLogicBlock> blocks = new HashSet<RTLogicBlock>();
                foreach (RTNet n in seq.Links)
                {
                    nets.Add(n.RTNetLink);
                    foreach (RTLogicBlock b in n.LogicBlocks)
                    {
                        blocks.Add(b);
                    }
                }

                PrintText("\nStepping through blocks linked by nets: ");
                WriteNetsLink(nets, sb.ToString());
                PrintText("\n");

                // Go through each value the linked nets can be for this block
                for (int netStep = 0; netStep < seq.SeqLength; netStep++)
                {
                    int valueIndex = seq[netStep];

                    // Constraints added by SetGraySeqConstraints are recorded here so they can be
                    // removed in reverse order after each sequence value. This happens whether or
                    // not setting them succeeded.
                    Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>> constraintHistory = new Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();

                    foreach (RTLogicBlock b in blocks)
                    {
                        b.ClearTemporaryConstraints();
                    }

                    PrintText($"\nStep {netStep + 1} of {seq.SeqLength} (linked net values {seq.BinValueString(netStep)})\n");

                    PrintText("\tSet up logic blocks for linked net values:\n");
                    if (seq.SetGraySeqConstraints(valueIndex, constraintHistory))
                    {
                        foreach (RTLogicBlock block in blocks)
                        {
                            PrintText("\tBlock is:  " + block.NodesListString + "\n");
                            PrintText("\t");
                            if (!SetBlockToPosition(block, 0, false, true, 4))
                            {
                                PrintText($"\n\tStep {curTestNo} could not be set - block did not have valid state\n");
                                // On an unsettable block, the loop over the remaining blocks
                                // stops, but the scan and check below still run.
                                break;
                            }
                        }

                        PrintText($"\t{curTestNo}: Scan linked net values and block setups to chain\n\n");
                        curTestNo++;

                        string msg = "A problem occurred whilst setting up linked logic blocks.\n\n";
                        DoubleScanChain(msg);

                        // Read back the values
                        if (!CheckNetValues(AllActiveNets))
                        {
                            foreach (RTLogicBlock b in blocks)
                            {
                                b.ClearTemporaryConstraints();
                            }

                            NetTestCheckRevertMultipleLogicBlocks(blocks);
                        }

                        // Cycle through the other values for the block to check that the net value changes with the rest of the net as expected
                        foreach (RTLogicBlock block in blocks)
                        {
                            int stateRows = block.ConstrainedNumTTRows;
                            // Row 0 was applied by SetBlockToPosition above, so the walk starts at
                            // row 1.
                            for (int blockStep = 1; blockStep < stateRows; blockStep++)
                            {
                                PrintText("\tblock is:   " + block.NodesListString + "\n");
                                PrintText($"\t{curTestNo}: ");
                                curTestNo++;
                                // Padding drops to zero once test numbers reach three digits,
                                // which keeps the columns aligned.
                                DoNetTestLogicStep(block, blockStep, curTestNo, curTestNo < 100 ? 1 : 0);
                            }
                        }
                    }

                    // Revert the constraints
                    while (constraintHistory.Count > 0)
                    {
                        KeyValuePair<RTLogicBlock, RTLogicConstraint> revertConstraint = constraintHistory.Pop();
                        revertConstraint.Key.RemoveConstraint(revertConstraint.Value);
                    }
                }
            }
        }

        private void AbortNetTest()
        {
            PrintError("Execution has been terminated by the user\n");
            Chain.SafeBitstream();
            throw new ConnTestRuntimeException("Execution has been terminated by the user");
        }

        private void PrintNetTestHeading(int level, string message)
        {
            NetTestFormatter blockPrinter = new NetTestFormatter(level, message);
            WriteFormattedOutput(blockPrinter);
        }

        private void RunRandomNetTest(Transition firstTransition)
        {
            int curTestNo = 0;

            PrintText("Randomly setting net values to high or low.\n");
            PrintText("Press Q to stop\n");

            foreach (RTLogicBlock b in LogicBlocks)
            {
                b.ClearTemporaryConstraints();
            }

            // The seed is fixed by configuration, so the same seed and netlist repeat the same
            // sequence of nets, values and rows.
            Random ntRandGenerator = new Random((int)_netTestConfig.Seed);
            byte[] randBR = new byte[1];

            while (true)
            {
                // One draw picks uniformly across nets and logic blocks together: values below
                // ActiveNets.Count select a net, the rest select a block. With 10 nets and 3
                // blocks, a draw of 27 gives 27 % 13 = 1, the second net. If both counts are zero
                // the modulo divides by zero and throws.
                int selection = ntRandGenerator.Next(int.MaxValue) % (ActiveNets.Count + LogicBlocks.Count);
                ntRandGenerator.NextBytes(randBR);
                // The low bit of a fresh random byte picks the value: an odd byte drives One and
                // an even byte drives Zero.
                DriveValue val = (randBR[0] % 2 > 0) ? DriveValue.One : DriveValue.Zero;
                bool reverted = false;

                RTNet net;
                RTLogicBlock block;
                int blockIndex = 0;

                if (selection < ActiveNets.Count)
                {
                    net = (RTNet)ActiveNets[selection];
                    block = null;
                }
                else
                {
                    net = null;
                    blockIndex = selection - ActiveNets.Count;
                    // Block selections map onto IndependentBlocks first, then LinkedBlocks. With 2
                    // independent blocks, blockIndex 3 reads LinkedBlocks[1]. This assumes
                    // LogicBlocks.Count equals the two lists combined.
                    if (blockIndex < IndependentBlocks.Count)
                    {
                        block = IndependentBlocks[blockIndex];
                    }
                    else
                    {
                        block = LinkedBlocks[blockIndex - IndependentBlocks.Count];
                    }
                }

                if (net != null)
                {
                    if (m_stop)
                    {
                        TerminateRandomNetTest();
                        return;
                    }

                    CTNetInfo netCT = net.ConnTest[CTMode.ConnTestAllHighLowSequences];
                    IActivePin defaultDriver = netCT.DefaultDriver;

                    string padding = new string('-', curTestNo.ToString().Length);

                    if (defaultDriver != null && !net.IsConstantNet && !net.IsCategorised)
                    {
                        if (net.LogicBlocks.Count > 0)
                        {
                            PrintText(padding + ": Skipping net ");
                            WriteNetLink(net.RTNetLink, net.DisplayName);
                            PrintText(" (logic device present)\n");
                            continue;
                        }

                        IActivePin driverPin = defaultDriver;

                        // Select a new pin if we're a wired logic device
                        if (!defaultDriver.IsBufferPin)
                        {
                            List<IActivePin> availablePins = new List<IActivePin>();
                            foreach (RTNetDriver dr in net.NetDrivers)
                            {
                                if (dr.IsPin)
                                {
                                    if (IsPinAvailable(dr.Pin))
                                    {
                                        availablePins.Add(dr.Pin);
                                        SetPinEnable(dr.Pin, false, CTMode.ConnTestAllHighLowSequences);
                                    }
                                }
                            }

                            ntRandGenerator.NextBytes(randBR);
                            // Only output-ready pins on hardware in use are candidates. All of
                            // them are disabled first, so that only the chosen one drives once it
                            // is re-enabled below. An empty candidate list makes this modulo
                            // throw.
                            int selected = randBR[0] % availablePins.Count;
                            driverPin = availablePins[selected];
                        }

                        IActivePin displayDriver = GetDisplayPin(driverPin);
                        SetNetOutput(net, val, CTMode.ConnTestAllHighLowSequences);
                        if (!driverPin.IsBufferPin)
                        {
                            driverPin.SetEnable(true);
                        }

                        net.NettestState = val;
                        PrintText($"{curTestNo}: Setting net ");
                        WriteNetLink(net.RTNetLink, net.DisplayName);
                        PrintText($" to {val}. (using pin ");
                        WritePinLink(displayDriver, displayDriver.DisplayName);
                        PrintText(")\n");
                        curTestNo++;

                        string msg = $"A problem occurred whilst setting net {net.DisplayName} to {val}\n\n";
                        DoubleScanChain(msg);

                        // Read back the values
                        if (!CheckNetValues(AllActiveNets))
                        {
                            reverted = true;
                            NetTestCheckRevert(net, firstTransition.FirstState, firstTransition.SecondState);
                        }
                    }
                    else
                    {
                        PrintText(padding + ": Not setting net ");
                        WriteNetLink(net.RTNetLink, net.DisplayName);
                        PrintText(" - constant net or no driver found\n");
                    }
                }
                else if (block != null)
                {
                    if (m_stop)
                    {
                        TerminateRandomNetTest();
                        return;
                    }

                    if (blockIndex < IndependentBlocks.Count)
                    {
                        // If we're an independent correct block
                        ntRandGenerator.NextBytes(randBR);
                        int stateRows = block.ConstrainedNumTTRows;
                        // A single random byte picks the row, so only rows 0 to 255 can be
                        // reached. For example, a byte of 200 with 7 rows selects row 200 % 7 = 4.
                        int rowToSet = randBR[0] % stateRows;

                        // Display some information about whether we set through walking on or settings to an absolute position
                        PrintText($"{curTestNo}: ");

                        curTestNo++;
                        PrintText("block is:  " + block.NodesListString + "\n");
                        PrintText(new string(' ', curTestNo.ToString().Length + 2));

                        if (!SetBlockToPosition(block, rowToSet, true, _netTestConfig.Forwards, 4))
                        {
                            continue;
                        }

                        string msg = "A problem occurred whilst setting logic block " + block.NodesListString + ".\n\n";
                        DoubleScanChain(msg);
                    }
                    else
                    {
                        CTGraySequence foundLinkedBlock = null;
                        foreach (CTGraySequence seq in LinkedLogicTestConstructionData)
                        {
                            foreach (RTNet linkNet in seq.Links)
                            {
                                if (linkNet.LogicBlocks.Contains(block))
                                {
                                    foundLinkedBlock = seq;
                                    break;
                                }
                            }

                            if (foundLinkedBlock != null)
                            {
                                break;
                            }
                        }

                        if (foundLinkedBlock != null)
                        {
                            // Set the linked block
                            PrintText($"\n{curTestNo}: ");
                            curTestNo++;

                            StringBuilder sb = new StringBuilder();
                            bool firstNet = true;
                            foreach (RTNet linkNet in foundLinkedBlock.Links.Reverse())
                            {
                                if (m_stop)
                                {
                                    TerminateRandomNetTest();
                                    return;
                                }

                                if (!firstNet)
                                {
                                    sb.Append(", ");
                                }

                                firstNet = false;
                                sb.Append(linkNet.DisplayName);
                            }

                            PrintText($"Stepping through blocks linked by nets: {sb}\n");

                            Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>> constraintHistory = new Stack<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();

                            // Pick a random seq value to hold the nets at and re-spewing across the block
                            int valueIndex = ntRandGenerator.Next() % (int)foundLinkedBlock.SeqLength;

                            if (!foundLinkedBlock.SetGraySeqConstraints(foundLinkedBlock[valueIndex], constraintHistory))
                            {
                                PrintText("\tCould not set links to values " + foundLinkedBlock.BinValueString(valueIndex) + "\n");
                                continue;
                            }
                            else
                            {
                                if (m_stop)
                                {
                                    TerminateRandomNetTest();
                                    return;
                                }

                                PrintText("\tSetting linked nets to values " + foundLinkedBlock.BinValueString(valueIndex) + "\n");

                                HashSet<RTLogicBlock> blocks = new HashSet<RTLogicBlock>();
                                foreach (RTNet n in foundLinkedBlock.Links)
                                {
                                    foreach (RTLogicBlock b in n.LogicBlocks)
                                    {
                                        blocks.Add(b);
                                    }
                                }

                                // Set up each of the blocks attached to the nets in a random position
                                foreach (RTLogicBlock b in blocks)
                                {
                                    ntRandGenerator.NextBytes(randBR);
                                    int stateRows = b.ConstrainedNumTTRows;
                                    int rowToSet = randBR[0] % stateRows;
                                    PrintText("\tblock is:  " + b.NodesListString + "\n");
                                    PrintText("\t");
                                    SetBlockToPosition(b, rowToSet, true, false, 4);
                                }

                                string msg = "A problem occurred whilst setting logic block " + block.NodesListString + ".\n\n";
                                DoubleScanChain(msg);

                                // Revert the constraints
                                while (constraintHistory.Count > 0)
                                {
                                    KeyValuePair<RTLogicBlock, RTLogicConstraint> revertConstraint = constraintHistory.Pop();
                                    revertConstraint.Key.RemoveConstraint(revertConstraint.Value);
                                }
                            }
                        }
                    }

                    // Read back the values
                    if (!CheckNetValues(AllActiveNets))
                    {
                        reverted = true;

                        // Only revert independent logic blocks (linked blocks are always tested)
                        if (blockIndex < IndependentBlocks.Count)
                        {
                            NetTestCheckRevertLogic(block);
                        }
                    }
                }
                else
                {
                    throw new ConnTestRuntimeException("random test selected null item");
                }

                // If enabled get the user to check all's okay, or allow them to exit if everything's been fine
                if (_netTestConfig.Wait && !reverted)
                {
                    // In wait mode without a revert the loop waits for a key. Q parks the chain in
                    // the safe state and ends the run.
                    while (!_userInteraction.Keyboard.KeyAvailable())
                    {
                        if (m_stop)
                        {
                            return;
                        }
                    }

                    int keyValue = _userInteraction.Keyboard.GetKey();
                    if (keyValue == 'q' || keyValue == 'Q')
                    {
                        Chain.SafeBitstream();
                        return;
                    }
                }
                else
                {
                    bool keyPressed = _userInteraction.Keyboard.KeyAvailable();
                    if (keyPressed)
                    {
                        int keyValue = _userInteraction.Keyboard.GetKey();
                        // Without waiting, only a pending Q (or a stop request) ends the run. Any
                        // other key is consumed and ignored.
                        if (keyValue == 'q' || keyValue == 'Q' || m_stop)
                        {
                            break;
                        }
                    }
                }
            }

            Chain.SafeBitstream();
        }

        private void TerminateRandomNetTest()
        {
            PrintText("Execution has been terminated by the user");
            Chain.SafeBitstream();
        }

        private void DriveNetFromAlternativeDrivers(RTNet net, IActivePin defaultDriver, bool skipKeyPress, string outValue, string msg, DriveValue startState, DriveValue endState, ref int curTestNo)
        {
            IActivePin origPin = defaultDriver;

            // Turn off the default driver to allow us to set up the next pin as the driver (won't work if it's a tristate pin)
            if (!defaultDriver.IsBufferPin)
            {
                // Loop through each driver of the net
                foreach (RTNetDriver driver in net.NetDrivers)
                {
                    if (driver.IsPin && driver.Pin != defaultDriver)
                    {
                        CheckForAbortOrKeypress(skipKeyPress, curTestNo);

                        // Before the handover the net is driven to the opposite of the configured
                        // end state. The new driver then drives the end state, so a real change is
                        // seen after switching.
                        DriveValue setVal = _netTestConfig.EndState == DriveValue.One ? DriveValue.Zero : DriveValue.One;
                        SetNetOutput(net, setVal, CTMode.ConnTestAllHighLowSequences);
                        net.NettestState = setVal;
                        PrintText("\tSetting net {0}.\n", (setVal == DriveValue.Zero) ? "low" : "high");
                        DoubleScanChain("A problem occurred setting net.\n");
                        if (!CheckNetValues(AllActiveNets))
                        {
                            skipKeyPress = true;
                            NetTestCheckRevert(net, startState, endState);
                        }

                        CheckForAbortOrKeypress(skipKeyPress, curTestNo);
                        skipKeyPress = false;

                        PrintText("\tSwitching driver to " + driver.Pin.DisplayName + ".\n");
                        // The previous driver is disabled here, so only one pin drives the net
                        // after each handover.
                        origPin.SetEnable(false);
                        driver.Pin.SetEnable(true);
                        origPin = driver.Pin;

                        DoubleScanChain("A problem occurred changing driver.\n");

                        SetNetOutput(net, (_netTestConfig.EndState == DriveValue.Zero) ? DriveValue.Zero : DriveValue.One, CTMode.ConnTestAllHighLowSequences);
                        net.NettestState = _netTestConfig.EndState;

                        // Check net
                        PrintText("\tSetting net " + outValue + ".\n");
                        DoubleScanChain(msg);

                        // Read back the value
                        if (!CheckNetValues(AllActiveNets))
                        {
                            skipKeyPress = true;
                            NetTestCheckRevert(net, startState, endState);
                        }
                    }
                }
            }
        }

        private bool DoNetTestLogicStep(RTLogicBlock b, int stepNo, int curTestNo, int padSize)
        {
            bool blockReverted = false;
            if (!SetBlockToPosition(b, stepNo, false, _netTestConfig.Forwards, padSize))
            {
                return false;
            }

            string msg = "A problem occurred whilst setting logic block " + b.NodesListString + ".\n\n";
            DoubleScanChain(msg);

            if (!CheckNetValues(AllActiveNets))
            {
                blockReverted = true;
                NetTestCheckRevertLogic(b);
            }

            CheckForAbortOrKeypress(blockReverted, curTestNo);

            return true;
        }

        private void PrintError(string text)
        {
            OutputHandler.TextOutput(OutputTextType.Error, null, text);
        }

        private void PrintError(string format, params object[] args)
        {
            string text = string.Format(format, args);
            OutputHandler.TextOutput(OutputTextType.Error, null, text);
        }

        private void WriteFormattedOutput(IHtmlFormatter formatter)
        {
            OutputHandler.FormattedOutput(formatter);
        }

        private void WriteNetsLink(List<RTNetLink> nets, string message)
        {
            NetLinkFormatter link = new NetLinkFormatter(message, nets)
            {
                IsViewerAvailable = IsViewerAvailable,
                CanViewMultipleNets = CanViewMultipleNets,
            };
            WriteFormattedOutput(link);
        }

        private void WriteNetLink(RTNetLink net, string message)
        {
            List<RTNetLink> nets = new List<RTNetLink>();
            nets.Add(net);
            NetLinkFormatter link = new NetLinkFormatter(message, nets)
            {
                IsViewerAvailable = IsViewerAvailable,
                CanViewMultipleNets = CanViewMultipleNets,
            };
            WriteFormattedOutput(link);
        }

        private void WritePinsLink(List<IActivePin> pins, string message)
        {
            PinLinkFormatter link = new PinLinkFormatter(message, pins)
            {
                IsViewerAvailable = IsViewerAvailable,
                CanViewMultipleNets = CanViewMultipleNets,
            };

            WriteFormattedOutput(link);
        }

        private void WritePinLink(IActivePin pin, string message)
        {
            List<IActivePin> pins = new List<IActivePin>();
            pins.Add(pin);

            WritePinsLink(pins, message);
        }

        private void BrokenChainHandler(object b, BrokenChainFormatter formatter)
        {
            // Only the first broken-chain message of each Run is shown, because Run resets the
            // flag.
            if (!_displayedBrokenChainMessage)
            {
                OutputHandler.FormattedOutput(formatter);
            }

            _displayedBrokenChainMessage = true;
        }

        private void ThrowConflictMessage(RTLogicBlock block)
        {
            if (block != null)
            {
                throw new ConnTestRuntimeException("Conflict found whilst setting logic block " + block.NodesListString + ".");
            }
            else
            {
                throw new ConnTestRuntimeException("Conflict found whilst setting logic blocks.");
            }
        }

        private void CheckForAbortOrKeypress(bool skipKeypress, int curTestNo)
        {
            string abortConsole = "Execution has been terminated by the user";

            if (m_stop)
            {
                throw new ConnTestRuntimeException(abortConsole);
            }

            // Pausing applies only from WaitFromStep onward, and is skipped right after a revert
            // because the revert already prompted.
            if (_netTestConfig.Wait && _netTestConfig.WaitFromStep <= curTestNo && !skipKeypress)
            {
                while (!_userInteraction.Keyboard.KeyAvailable())
                {
                    if (m_stop)
                    {
                        throw new ConnTestRuntimeException(abortConsole);
                    }
                }

                int keyValue = _userInteraction.Keyboard.GetKey();
                if (keyValue == 'q' || keyValue == 'Q')
                {
                    throw new ConnTestRuntimeException(abortConsole);
                }
            }
        }

        private bool IsPinAvailable(IActivePin pin)
        {
            if (!pin.IsOutputReady)
            {
                return false;
            }

            // Is the pin configured as an external pin, if so is that device that has been selected in use?
            if (pin.Component.Board.IsExternalHardware && !HardwareTypeIsBeingUsed(pin.Component))
            {
                return false;
            }

            return true;
        }

        protected void DoubleScanChain(string errMsg)
        {
            try
            {
                ScanForcedAndUpdateExternalHardware();
                ScanForcedAndUpdateExternalHardware();
            }
            catch (CircuitException e)
            {
                string msg = "JTAG chain error\n" + e.Message + "\n" + errMsg;
                throw new ConnTestRuntimeException(msg);
            }
        }

        private static string NetStateString(DriveValue state)
        {
            return state switch
            {
                DriveValue.Zero => "Output 0",
                DriveValue.One => "Output 1",
                DriveValue.X => "Input",
                _ => throw new ConnTestSetupException("Invalid state."),
            };
        }
    }
}

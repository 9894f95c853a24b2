namespace MELMELIA.ConnectionTest
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using MELMELIA.Common;
    using MELMELIA.Common.ConnectionTest;
    using MELMELIA.Hwif;
    using MELMELIA.Runtime;
    using MELMELIA.Runtime.Circuit;

    /// <summary>
    /// Interface for faulting
    /// </summary>
    public interface ILearnConnections : INetTest
    {
        /// <summary>
        /// Event to indicate progress
        /// </summary>
        event System.EventHandler<CTProgressEventArgs> ProgressEvent;

        /// <summary>
        /// Event to indicate text message to be displayed for user
        /// </summary>
        event System.EventHandler<MELMELIA.Common.TextEventArgs> DisplayError;

        /// <summary>
        /// Gets a list of connections found.
        /// </summary>
        /// <returns>A list of connections.</returns>
        /// <remarks>The header used is 'Driver Pin,Receiver Pin,Added'</remarks>
        List<ConnectPinsDescriptor> GetConnectionsFound();

        /// <summary>
        /// Gets a list of pins which break the JTAG chain.
        /// </summary>
        /// <returns>A list of pins.</returns>
        List<IActivePin> GetBreakingChainPins();

        /// <summary>
        /// Gets a string containing debug text generated when the switch was on.
        /// </summary>
        /// <returns>A string.</returns>
        string GetDebugOutput();
    }

    /// <summary>
    /// Main class for Faulting
    /// </summary>
    public class LearnConnections : NetTest, ILearnConnections
    {
        private List<RTNetBase> m_testedNets;
        private List<ConnectPinsDescriptor> m_foundConnections;
        private IActivePin m_lastDrivenPin;
        private List<IActivePin> m_breakingChainPins;
        private BooleanSwitch m_debugSwitch;
        private const int WritePatternLength = 4;
        private const string LogFilePath = "LearnConnectionsDebugOutput.log";
        private StringBuilder m_debugPrint;

        /// <summary>
        /// Initializes a new instance of the <see cref="LearnConnections"/> class.
        /// </summary>
        /// <param name="config">Contains configuration regarding the test.</param>
        /// <param name="chain">The JTAG chain to test.</param>
        /// <param name="ownsChain">Whether this test owns the JTAG chain.</param>
        /// <param name="userInteraction">An <see cref="IUserInteraction"/>.</param>
        public LearnConnections(NetTestConfig config, JtagChain chain, bool ownsChain, IUserInteraction userInteraction)
            : base(config, chain, ownsChain, userInteraction)
        {
            try
            {
                m_testedNets = new List<RTNetBase>();
                m_foundConnections = new List<ConnectPinsDescriptor>();
                m_breakingChainPins = new List<IActivePin>();

                m_debugSwitch = DiagnosticSwitches.Get("learnConnectionsDebug", "Switch learn connections debug output on and off");
                if (m_debugSwitch.Enabled)
                {
                    m_debugPrint = new StringBuilder();
                }

                Mode = CTMode.LearnConnections;

                // Set buffer nets
                GetBufferNets();
                GetComCtrlList();

                // Tidy up the structure
                foreach (RTNetBase net in AllJtagNets)
                {
                    CTNetInfo infoLrn = new CTNetInfo();
                    net.ConnTest[CTMode.LearnConnections] = infoLrn;
                    infoLrn.InitArrays(WritePatternLength, CTMode.LearnConnections);

                    // Build a list of this net's JTAG pins
                    infoLrn.JtagPins = new List<RTPin>();
                    infoLrn.ExternalPins = new List<IActivePin>();
                    foreach (IActivePin activePin in net.Pins)
                    {
                        RTPin pin = activePin as RTPin;
                        if (pin != null)
                        {
                            if (pin.ScanCellI != null || pin.ScanCellO != null)
                            {
                                infoLrn.JtagPins.Add(pin);
                            }
                        }
                    }
                }
            }
            catch
            {
                this.Dispose(true);
                throw;
            }
        }

        #region ILearnConnections implementation

        public override bool Run()
        {
            bool retval = false;

            string log = "Starting Learn Connections\n";
            if (m_debugPrint != null)
            {
                m_debugPrint.AppendLine(log);
            }

            // Store configuration so it can be replaced after we use it
            bool orginalConflictSetting = Chain.CheckConflictingWrites;
            Chain.CheckConflictingWrites = false;
            UIntPtr state = Chain.GetHoldoffState();

            // First check it's a valid JTAG chain and that it can swallow an EVF instruction
            Chain.InitialiseHardware();
            Chain.Reset();
            try
            {
                Chain.CheckIdCodes();
            }
            catch (Hwif.BrokenChainException ex)
            {
                Chain.CheckConflictingWrites = orginalConflictSetting;
                throw new Hwif.BrokenChainException("No devices found in JTAG chain.", ex);
            }

            try
            {
                Chain.SafeBitstream();

                // Restore configuration
                Chain.RestoreHoldoffState(state);

                foreach (RTNetBase bufferNet in BufferNets)
                {
                    if (m_stop)
                    {
                        return false;
                    }

                    if (bufferNet.IsConstantNet || m_testedNets.Contains(bufferNet))
                    {
                        continue;
                    }

                    // Buffer nets are drive connections so are on their own
                    List<RTNetBase> testNets = new List<RTNetBase>();
                    testNets.Add(bufferNet);

                    var debugPin = GetDisplayPin(bufferNet.DefaultDriverPin);

                    DebugWriteLine(string.Format("Testing buffer pin {0}", debugPin.DisplayName));

                    try
                    {
                        WritePattern(testNets);
                    }
                    catch (Hwif.BrokenChainException)
                    {
                        // A pin whose pattern write breaks the chain is recorded once and its net
                        // marked tested so it is never driven again; the reset and safe bitstream
                        // put the chain back into a known state before the loop moves on.
                        m_testedNets.Add(bufferNet);
                        m_breakingChainPins.Add(bufferNet.DefaultDriverPin);
                        Chain.Reset();
                        Chain.SafeBitstream();
                        continue;
                    }

                    AnalyseNet(bufferNet);
                    m_testedNets.Add(bufferNet);

                    // Nets found connected to a buffer output are marked tested so the later loops
                    // never drive them against the buffer.
                    foreach (RTNetBase net in bufferNet.ConnTest[CTMode.LearnConnections].PossibleConnections)
                    {
                        DebugWriteLine(string.Format("Net {0} is connected to buffer pin {1}, so will not be driven during the test",
                                                     net.DisplayName, debugPin.DisplayName));
                        m_testedNets.Add(net);
                    } // For each possible connection

                    // Progress is the share of tested nets out of all JTAG nets, e.g. 30 of 120
                    // tested gives 25. Nets added through possible connections or common controls
                    // count too, so the value can jump ahead between reports.
                    raise_ProgressEvent(this, new CTProgressEventArgs((m_testedNets.Count * 100) / JtagNets.Count));
                } // For each buffer net

                foreach (RTCell cell in CommonControls)
                {
                    if (m_stop)
                    {
                        return false;
                    }

                    InvestigateCommonControls(cell);

                    //// Update progress bar
                    raise_ProgressEvent(this, new CTProgressEventArgs((m_testedNets.Count * 100) / JtagNets.Count));
                }

                foreach (RTNetBase jtagNet in JtagNets)
                {
                    if (m_stop)
                    {
                        return false;
                    }

                    // If a net isn't writeable or it's the constant net then we will never look at the reads and may miss possible connections.
                    // In order to work around this we make the check write true for a given net.
                    if (!jtagNet.IsWriteable || jtagNet.IsConstantNet)
                    {
                        m_testedNets.Add(jtagNet);
                    }

                    if (m_testedNets.Contains(jtagNet))
                    {
                        continue;
                    }

                    // It's not one of the nets driven by a buffer cell/cell that turns drivers on and off, so lets handle it in the regular way
                    List<RTNetBase> testNets = new List<RTNetBase>();
                    testNets.Add(jtagNet);
                    try
                    {
                        WritePattern(testNets);
                    }
                    catch (Hwif.BrokenChainException)
                    {
                        m_testedNets.Add(jtagNet);
                        m_breakingChainPins.Add(jtagNet.DefaultDriverPin);
                        Chain.Reset();
                        Chain.SafeBitstream();
                        continue;
                    }   

                    AnalyseNet(jtagNet);
                    m_testedNets.Add(jtagNet);

                    // Update progress bar
                    raise_ProgressEvent(this, new CTProgressEventArgs((m_testedNets.Count * 100) / JtagNets.Count));
                }

                this.Chain.CheckConflictingWrites = orginalConflictSetting;
                FindAllConnections();

                retval = true;
            }
            catch (ConnTest.ConnTestException cte)
            {
                raise_DisplayError(this, new TextEventArgs($"{cte.Message}\n"));
            }
            catch (HardwareException ex)
            {
                // A hardware failure is reported against the last driven pin, so that pin is taken
                // out of the breaking list to keep it from being listed twice.
                m_breakingChainPins.Remove(m_lastDrivenPin);

                string errorString = $"{ex.Message}\n";
                IActivePin lastPin = m_lastDrivenPin;                
                if (lastPin != null)
                {
                    errorString += $"The last pin driven was {GetDisplayPin(lastPin).DisplayName}";
                }

                raise_DisplayError(this, new TextEventArgs(errorString));
            }
            catch (CircuitException ci)
            {
                raise_DisplayError(this, new TextEventArgs($"{ci.Message}\n"));
            }
            finally
            {
                this.Chain.CheckConflictingWrites = orginalConflictSetting;
            }

            return retval;
        }

        public override void SetupAndRun()
        {
            throw new InvalidOperationException();
        }

        public virtual List<ConnectPinsDescriptor> GetConnectionsFound()
        {
            return m_foundConnections;
        }

        public virtual List<IActivePin> GetBreakingChainPins()
        {
            return m_breakingChainPins;
        }

        public virtual string GetDebugOutput()
        {
            if (m_debugPrint != null)
            {
                return m_debugPrint.ToString();
            }

            return string.Empty;
        }

        #region Events

        /// <summary>
        /// Event to indicate progress
        /// </summary>
        public virtual event System.EventHandler<CTProgressEventArgs> ProgressEvent;
        protected virtual void raise_ProgressEvent(object sender, CTProgressEventArgs e)
        {
            EventHandler<CTProgressEventArgs> handler = ProgressEvent;
            handler?.Invoke(sender, e);
        }

        /// <summary>
        /// Event to indicate error messages.
        /// </summary>
        public virtual event System.EventHandler<TextEventArgs> DisplayError;
        protected virtual void raise_DisplayError(object sender, TextEventArgs e)
        {
            EventHandler<TextEventArgs> handler = DisplayError;
            handler?.Invoke(sender, e);
        }

        #endregion

        #endregion

        #region Implementation of Learn Connections

        /// <summary>
        /// Analyses which nets are possible connections from the given one using the pattern generated
        /// </summary>
        /// <param name="net">The Net</param>
        private void AnalyseNet(RTNetBase net)
        {
            CTNetInfo netInfo = net.ConnTest[CTMode.LearnConnections];

            // For each net in this chain compare reads with the pattern written
            foreach (RTNetBase testNet in JtagNets)
            {
                if (testNet == net)
                {
                    continue;
                }

                CTValue[] vals = testNet.ConnTest[CTMode.LearnConnections].Read;
                bool possibilityFound = true;
                for (int i = 0; i < WritePatternLength; i++)
                {
                    // A net counts as a possible connection only if every one of the four read
                    // values equals the written value and no written step is a toggle; the first
                    // mismatch rejects it.
                    if (netInfo.Write[i] != vals[i] || netInfo.Write[i] == CTValue.CT_TOGGLE)
                    {
                        possibilityFound = false;
                        break;
                    }
                }

                if (possibilityFound)
                {
                    // Potential connection found
                    {
                        string log = string.Format("About to check connection between {0} and {1}\n", net.DisplayName, testNet.DisplayName);
                        if (m_debugPrint != null)
                        {
                            m_debugPrint.AppendLine(log);
                        }
                    }

                    if (ConfirmConnection(net, testNet))
                    {
                        netInfo.PossibleConnections.Add(testNet);
                    }
                } // Possibility found
            } // For each net in the chain
        } // AnalyseNet()

        /// <summary>
        /// Generates the possible connections into actual connections
        /// </summary>
        private void FindAllConnections()
        {
            foreach (RTNetBase net in JtagNets)
            {
                // Nets that showed a conflict while driven, or that have no default driver, cannot
                // be the source of a connection and are skipped.
                if (net.ConnTest[CTMode.LearnConnections].ConflictSeen || net.DefaultDriverPin == null)
                {
                    continue;
                }

                // Log possible connections before removing some of them
                foreach (RTNetBase testNet in net.ConnTest[CTMode.LearnConnections].PossibleConnections)
                {
                    if (m_stop)
                    {
                        return;
                    }

                    if (!testNet.ConnTest[CTMode.LearnConnections].ConflictSeen)
                    {
                        string log = string.Format("Pin {0} is possibly connected to pin {1}\n", net.DisplayName, testNet.DisplayName);
                        if (m_debugPrint != null)
                        {
                            m_debugPrint.AppendLine(log);
                        }

                        // If the target net has a possible connection with this net and this net is driveable by this target net report both sides of the connection
                        // but only if driverpin and inputpin fields are both filled in
                        if (testNet.DefaultDriverPin != null && net.DefaultInputPin != null)
                        {
                            if (testNet.ConnTest[CTMode.LearnConnections].PossibleConnections.Contains(net))
                            {
                                if (net.DefaultDriverPin != null && testNet.DefaultInputPin != null)
                                {
                                    m_foundConnections.Add(new ConnectPinsDescriptor(
                                                                GetPinDescriptor(net.DefaultDriverPin),
                                                                GetPinDescriptor(testNet.DefaultInputPin),
                                                                string.Empty,
                                                                true));
                                } // One pin has driver the other has a receiver
                            } // Both nets have each other as a possible connection
                        } // Net has an input pin
                        else if (testNet.DefaultInputPin != null)
                        {
                            // A target without a driver pin, or this net without an input pin,
                            // cannot be cross-checked, so the one-sided match is reported as it
                            // stands.
                            m_foundConnections.Add(new ConnectPinsDescriptor(
                                                    GetPinDescriptor(net.DefaultDriverPin),
                                                    GetPinDescriptor(testNet.DefaultInputPin),
                                                    string.Empty,
                                                    true));
                        } // Target PIN net doesn't have an input pin
                    }
                } // For each possible connection

                // Tidy up
                net.ConnTest[CTMode.LearnConnections].PossibleConnections.Clear();
            } // For each jtagNetmode

            foreach (ConnectPinsDescriptor connPair in m_foundConnections)
            {
                string log = $"Found connection from pin {connPair.FromPin.ToString(true)} to pin {connPair.ToPin.ToString(true)}\n";
                if (m_debugPrint != null)
                {
                    m_debugPrint.AppendLine(log);
                }
            }            

            raise_ProgressEvent(this, new CTProgressEventArgs(100));
        }

        private PinDescriptor GetPinDescriptor(IActivePin pin)
        {
            return new PinDescriptor(pin.Component.Board.Name, pin.Component.Reference, pin.PinNum);
        }

        private void InvestigateCommonControls(RTCell commonControlCell)
        {
            string log = "Checking pin with common controls";
            if (m_debugPrint != null)
            {
                m_debugPrint.AppendLine(log);
            }

            bool nodriveOverride = false;
            bool keepctlOverride = false;
            // Without the no-drive override the pins behind this control cell are not driven at
            // all; their nets are only marked tested so the regular loop skips them.
            ConnTest.CheckCommonControl(commonControlCell, ref nodriveOverride, ref keepctlOverride, CTMode.LearnConnections, -1);
            if (!nodriveOverride)
            {
                foreach (RTPin controlledPin in commonControlCell.ControlledPins)
                {
                    m_testedNets.Add((RTNetBase)controlledPin.Net);
                }

                return;
            }

            // Read output register on each controlled pin (so that we can restore it later)
            List<bool> origOut = new List<bool>();
            // The current outputs are kept in controlled-pin order so they can be restored by
            // index afterwards.
            foreach (RTPin pin in commonControlCell.ControlledPins)
            {
                origOut.Add(Chain.ReadOutput(pin));

                // Write 0 to all control pins
                SetNetOutput(pin.Net, MELMELIA.Common.DriveValue.Drive0);
                DebugWriteLine(string.Format("Writing 0 to pin {0}\n", GetDisplayPin(pin).DisplayName));
            }

            // Write 1 to the first pin
            m_lastDrivenPin = commonControlCell.ControlledPins[0];

            // Turn on output syncing
            Chain.SetCellEnable(commonControlCell, true);

            // Full chain scan to update
            DoubleScanChain(string.Empty);

            // Find pins that are not a control pin to this common control cell
            List<RTPin> unControlledPins = new List<RTPin>(commonControlCell.ControlledPins);

            // Write 1 to all control pins
            foreach (RTPin pin in commonControlCell.ControlledPins)
            {
                if (CheckForConflicts(pin, true))
                {
                    SetNetOutput(pin.Net, MELMELIA.Common.DriveValue.Drive1);
                    DebugWriteLine(string.Format("Writing 1 to pin {0}\n", GetDisplayPin(pin).DisplayName));

                    unControlledPins.Remove(pin);
                }
            }

            // Full chain scan to update
            DoubleScanChain(string.Empty);

            // If any controlled pin still reads back a conflict the whole cell is abandoned: the
            // control is either left for later or the saved outputs are written back, and the
            // chain is rescanned before returning.
            foreach (RTPin pin in commonControlCell.ControlledPins)
            {
                if (CheckForConflicts(pin, true))
                {
                    if (keepctlOverride)
                    {
                        // Find out what the control register is later
                        Chain.SetCellEnable(commonControlCell, false);
                    }
                    else
                    {
                        // Put back original output
                        for (int pinIndex = 0; pinIndex < commonControlCell.ControlledPins.Count; pinIndex++)
                        {
                            MELMELIA.Common.DriveValue setVal = origOut[pinIndex] ? MELMELIA.Common.DriveValue.Drive1 : MELMELIA.Common.DriveValue.Drive0;
                            SetNetOutput(commonControlCell.ControlledPins[pinIndex].Net, setVal);
                            DebugWriteLine(string.Format("Writing {0} to pin {1}\n", setVal, GetDisplayPin(commonControlCell.ControlledPins[pinIndex]).DisplayName));
                        }
                    }

                    ScanForcedAndUpdateExternalHardware();
                    return;
                }
            }

            bool anyConflictFound = false;
            foreach (RTPin unControlledPin in unControlledPins)
            {
                // Pins on nets already tested are skipped so no net is driven twice.
                if (!m_testedNets.Contains((RTNetBase)unControlledPin.Net))
                {
                    // Turn on output syncing
                    Chain.SetCellEnable(commonControlCell, true);

                    SetNetOutput(unControlledPin.Net, DriveValue.Drive1);

                    string log2 = $"Writing 1 to pin {GetDisplayPin(unControlledPin).DisplayName}\n";
                    if (m_debugPrint != null)
                    {
                        m_debugPrint.AppendLine(log2);
                    }

                    // Do a double scan which on a scan chain without a JRS cell in the boundary register will break taps
                    DoubleScanChain(string.Empty);

                    List<RTNetBase> jtagNetList = new List<RTNetBase>();
                    jtagNetList.Add((RTNetBase)unControlledPin.Net);

                    // Check all unknown drive connections
                    if (CheckForConflicts(unControlledPin, false))
                    {
                        SetNetOutput(unControlledPin.Net, DriveValue.Drive0);

                        string log3 = $"Writing 0 to pin {GetDisplayPin(unControlledPin).DisplayName}\n";
                        if (m_debugPrint != null)
                        {
                            m_debugPrint.AppendLine(log3);
                        }

                        // Full chain scan to update
                        ScanForcedAndUpdateExternalHardware();
                        continue;
                    }

                    // Check all unknown drive pins
                    foreach (RTPin jtagNetPin in unControlledPins)
                    {
                        if (jtagNetPin == unControlledPin)
                        {
                            continue;
                        }

                        // Every other pin that now conflicts follows this pin's 1, so it is driven
                        // high too and its net is tested together with this one as one group.
                        if (CheckForConflicts(jtagNetPin, false))
                        {
                            jtagNetList.Add((RTNetBase)jtagNetPin.Net);
                            SetNetOutput(jtagNetPin.Net, DriveValue.Drive1);
                            {
                                string log = $"Writing 1 to pin {GetDisplayPin(jtagNetPin).DisplayName}\n";
                                if (m_debugPrint != null)
                                {
                                    m_debugPrint.AppendLine(log);
                                }
                            }
                        }
                    }

                    DoubleScanChain(string.Empty);

                    foreach (RTPin jtagNetPin in unControlledPins)
                    {
                        // Check external nets
                        if (CheckForConflicts(jtagNetPin, true))
                        {
                            // A conflict on any pin after driving the group stops the whole
                            // common-control pass; the cell is then restored below.
                            anyConflictFound = true;
                            break;
                        }
                    }

                    if (anyConflictFound)
                    {
                        break;
                    }

                    // If clash not found learn the connections of all driven nets
                    WritePattern(jtagNetList);
                    foreach (RTNetBase net in jtagNetList)
                    {
                        // Nets driven together under one control cell cannot be told apart by the
                        // pattern, so each is recorded as possibly connected to every other net in
                        // the group.
                        foreach (RTNetBase netTest in jtagNetList)
                        {
                            // Don't test against itself
                            if (net != netTest)
                            {
                                net.ConnTest[CTMode.LearnConnections].PossibleConnections.Add(netTest);
                            }
                        }

                        AnalyseNet(net);
                        m_testedNets.Add(net);
                    }
                }
            }

            // When no conflict was seen the outputs are left as driven and the cell is not
            // restored.
            if (!anyConflictFound)
            {
                return;
            }

            // Control cell tidy up
            if (keepctlOverride)
            {
                // Find out what the control register is later
                Chain.SetCellEnable(commonControlCell, false);
            }
            else
            {
                // Put back original output
                for (int pinIndex = 0; pinIndex < commonControlCell.ControlledPins.Count; pinIndex++)
                {
                    MELMELIA.Common.DriveValue setVal = origOut[pinIndex] ? MELMELIA.Common.DriveValue.Drive1 : MELMELIA.Common.DriveValue.Drive0;
                    SetNetOutput(commonControlCell.ControlledPins[pinIndex].Net, setVal);
                    {
                        string log = $"Writing {setVal} to pin {GetDisplayPin(commonControlCell.ControlledPins[pinIndex]).DisplayName}\n";
                        if (m_debugPrint != null)
                        {
                            m_debugPrint.AppendLine(log);
                        }
                    }
                }
            }

            ScanForcedAndUpdateExternalHardware();
        }

        /// <summary>
        /// Logs the values of the pin
        /// </summary>
        /// <param name="pin">The pin to read</param>
        /// <param name="markConflict">if set to <c>true</c> [mark conflict].</param>
        /// <returns>True if a conflict has been found</returns>
        private bool CheckForConflicts(IActivePin pin, bool markConflict)
        {
            bool expectedVal = pin.ReadOutput();
            // Only pins that can be read back are checked; output-only pins and non-readable
            // bidirectional pins never report a conflict.
            if (pin.IsInputCapable && (!pin.IsBidir || pin.IsReadableBidir))
            {
                bool readVal;
                // A conflict is a successful read whose value differs from the output register,
                // meaning something else on the net overrides this pin.
                if (!pin.Read(out readVal) && readVal != expectedVal)
                {
                    // The text logged is the inverse of the value read back, which is the value
                    // the pin was written to.
                    char sread = readVal ? '0' : '1';
                    string log = string.Format("Conflict found writing pin {0} to {1}\n", GetDisplayPin(pin).DisplayName, sread);
                    if (m_debugPrint != null)
                    {
                        m_debugPrint.AppendLine(log);
                    }

                    // Only callers passing true mark the net, and a marked net is then left out of
                    // the connection report.
                    if (markConflict)
                    {
                        ((RTNetBase)pin.Net).ConnTest[CTMode.LearnConnections].ConflictSeen = true;
                    }

                    return true;
                }
            }

            return false;
        }

        private void DebugWriteLine(string text)
        {
            if (m_debugPrint != null)
            {
                m_debugPrint.AppendLine(text);
            }
        }

        #endregion
    } // End of class LearnConnections : NetTest, ILearnConnections {
} // End of namespace MELMELIA.ConnectionTest

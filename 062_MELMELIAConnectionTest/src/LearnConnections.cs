/*
 * Learns how boundary-scan nets are wired together by driving each net with a short test pattern
 * and finding which other nets read back the same pattern. The constructor prepares a per-net
 * CTNetInfo for the LearnConnections mode and records each net's JTAG pins. Run works in three
 * phases: buffer nets first, then common control cells, then every remaining active net. In each
 * phase WritePattern drives a net, and AnalyseNet compares the result and records confirmed
 * candidates in that net's PossibleConnections. m_testedNets is shared by all phases so that no
 * net is driven twice. FindAllConnections finally turns the candidates into pin-to-pin
 * descriptors, and progress, errors and optional debug text are reported along the way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.IO;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// A learning pass over a JTAG chain: Run must be called to fill the results that
    /// GetConnectionsFound and GetBreakingChainPins return.
    /// </summary>
    public class LearnConnections : NetTest, ILearnConnections
    {
        #region Constructors

        /// <summary>
        /// If any setup step throws, finished stays false and the finally block disposes the partly
        /// built object before the exception propagates.
        /// </summary>
        public LearnConnections(NetTestConfig config, JtagChain chain, bool ownsChain, IUserInteraction userInteraction)
            : base(config, chain, ownsChain, userInteraction)
        {
            bool finished = false;
            try
            {
                m_testedNets = new List<RTNetBase>();
                m_foundConnections = new List<ConnectPinsDescriptor>();
                m_breakingChainPins = new List<IActivePin>();
                // The debug buffer exists only while this switch is enabled, so every debug write
                // checks m_debugPrint for null and nothing is collected otherwise.
                m_debugSwitch = DiagnosticSwitches.Get("learnConnectionsDebug", "Switch learn connections debug output on and off");
                if (m_debugSwitch.Enabled)
                {
                    m_debugPrint = new StringBuilder();
                }

                // Mode must be set before the loop because each net's ConnTest data is indexed by
                // it.
                Mode = CTMode.LearnConnections;
                GetBufferNets();
                GetComCtrlList();
                foreach (var net in AllJtagNets)
                {
                    var info = new CTNetInfo();
                    net.ConnTest[Mode] = info;
                    // Pattern arrays are sized by WritePatternLength, the same length AnalyseNet
                    // compares bit by bit.
                    info.InitArrays(WritePatternLength, Mode);
                    info.JtagPins = new List<RTPin>();
                    info.ExternalPins = new List<IActivePin>();
                    var pins = net.Pins;
                    foreach (var pin in pins)
                    {
                        // Only RTPin instances that have an input or output scan cell are kept as
                        // JTAG pins; ExternalPins starts empty here.
                        var rtPin = pin as RTPin;
                        if (rtPin != null)
                        {
                            // this is a JTAG pin so save for later reference
                            if ((rtPin.ScanCellI != null) || (rtPin.ScanCellO != null))
                            {
                                info.JtagPins.Add(rtPin);
                            }
                        }
                    }
                }
                finished = true;
            }
            finally
            {
                if (!finished)
                {
                    Dispose(true);
                }
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns false when the driver's control cell cannot be written high, meaning the driver
        /// cannot be enabled. Otherwise it returns true and appends to netsOfInterest each of
        /// fromNet's possible connections whose current driver pin shares the driver's control
        /// cell. A driver without a control cell returns true and adds nothing. The caller supplies
        /// the list.
        /// </summary>
        public bool GetConnectedCommonControls(RTNetBase fromNet, RTPin fromDrv, List<RTNetBase> netsOfInterest)
        {
            bool writeOne = false;
            var cell = fromDrv.ScanCellC;
            if (cell != null)
            {
                bool isNot = false;
                // CheckCommonControl reports through its ref arguments; only writeOne is used
                // here.
                ConnTest.CheckCommonControl(cell, ref writeOne, ref isNot, Mode);
                if (writeOne == false)
                {
                    // defined so can't connect to anything
                    return false;
                }

                // Can only be other nets if it has a common control linked
                if (fromDrv.HasCommonControl)
                {
                    foreach (var net in fromNet.ConnTest[Mode].PossibleConnections)
                    {
                        var driver = net.CurrentDriver;
                        if ((driver != null) && driver.IsPin)
                        {
                            // and have the same cell as the original driver pin
                            var pin = driver.Pin as RTPin;
                            if ((pin != null) && (pin.ScanCellC == fromDrv.ScanCellC))
                            {
                                netsOfInterest.Add(net);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true only after all three phases and FindAllConnections complete. A stop request
        /// or a ConnTestException, HardwareException or CircuitException makes it return false, and
        /// the caught exceptions are reported through DisplayError.
        /// </summary>
        public override bool Run()
        { 
            bool success = false;
            DebugWriteLine("Starting Learn Connections\n");

            // The conflict checker is turned off for the test, and the finally block puts the
            // saved setting back however the method ends.
            bool originalCheckBitstreamState = Chain.CheckConflictingWrites;
            // when writing some of the outputs the conflict checker will cause some boards to fail
            // its a bit like handling a short circuit
            Chain.CheckConflictingWrites = false;
            // The hold-off state is captured before the hardware is initialised and reset, and it
            // is restored only after the safe bitstream is loaded.
            var holdOffState = Chain.GetHoldoffState();
            Chain.InitialiseHardware();
            Chain.Reset();

            try
            {
                Chain.CheckIdCodes();
            }
            catch (BrokenChainException bce)
            {
                // Rethrows with a clearer message and keeps the original exception as the inner
                // one.
                throw new BrokenChainException("No devices found in JTAG chain.", bce);
            }

            try
            {
                Chain.SafeBitstream();

                Chain.RestoreHoldoffState(holdOffState);

                // do buffers first as they can effect any other outputs
                foreach (var net in BufferNets)
                {
                    // A stop request is checked before each net, and every phase ends early the
                    // same way.
                    if (m_stop)
                    {
                        return false;
                    }
                    // Constant nets and nets already marked as tested are never driven.
                    if (net.IsConstantNet || m_testedNets.Contains(net))
                    {
                        continue;
                    }

                    var supportNets = new List<RTNetBase>();
                    supportNets.Add(net);
                    // The display pin of the buffer's driver is used only for the debug text.
                    IActivePin bufferDriverPin = GetDisplayPin(net.CurrentDriver.Pin);

                    DebugWriteLine(string.Format("Testing buffer pin {0}", bufferDriverPin.DisplayName));

                    // If driving the net breaks the chain, the net is marked tested and its driver
                    // pin is recorded as chain-breaking. The chain is then reset and returned to a
                    // safe bitstream before the next net is tried.
                    try
                    {
                        WritePattern(supportNets);
                    }
                    catch (BrokenChainException)
                    {
                        // breaks the chain, so will most likely break anything depending on it
                        m_testedNets.Add(net);
                        m_breakingChainPins.Add(net.CurrentDriver.Pin);

                        Chain.Reset();
                        Chain.SafeBitstream();
                        continue;
                    }

                    AnalyseNet(net);
                    m_testedNets.Add(net);

                    // Anything connected to the buffer driver pin will also not get tested
                    // so we will not driving this net
                    foreach (var detectedNet in net.ConnTest[Mode].PossibleConnections)
                    {
                        DebugWriteLine(string.Format("Net {0} is connected to buffer pin {1}, so will not be driven during the test",
                            detectedNet.DisplayName, bufferDriverPin.DisplayName));
                        m_testedNets.Add(detectedNet);
                    }

                    // Progress is the tested count times 100 divided by the active count, using
                    // integer division: 7 of 20 gives 35. m_testedNets can hold a net more than
                    // once, so the value can pass 100, and CTProgressEventArgs caps it at 100.
                    raise_ProgressEvent(this, new CTProgressEventArgs(((m_testedNets.Count * 100 / ActiveNets.Count))));
                }

                // then do all common control cells, 
                foreach (var commonControlCell in CommonControls)
                {
                    if (m_stop)
                    {
                        return false;
                    }
                    InvestigateCommonControls(commonControlCell);
                    raise_ProgressEvent(this, new CTProgressEventArgs(((m_testedNets.Count * 100 / ActiveNets.Count))));
                }

                // now go through all other nets
                foreach (var net in ActiveNets)
                {
                    if (m_stop)
                    {
                        return false;
                    }
                    // mark as tested nets which are not writable so we detect what is connected to them
                    if (!net.IsWriteable || net.IsConstantNet)
                    {
                        m_testedNets.Add(net);
                    }

                    if (m_testedNets.Contains(net))
                    {
                        // already tested
                        continue;
                    }

                    var supportNets = new List<RTNetBase>();
                    supportNets.Add(net);

                    try
                    {
                        WritePattern(supportNets);
                    }
                    catch (BrokenChainException)
                    {
                        // breaks the chain, so will most likely break anything depending on it
                        m_testedNets.Add(net);
                        m_breakingChainPins.Add(net.CurrentDriver.Pin);

                        Chain.Reset();
                        Chain.SafeBitstream();
                        continue;
                    }

                    AnalyseNet(net);

                    m_testedNets.Add(net);

                    raise_ProgressEvent(this, new CTProgressEventArgs(((m_testedNets.Count * 100 / ActiveNets.Count))));
                }

                // restore write checker
                Chain.CheckConflictingWrites = originalCheckBitstreamState;

                FindAllConnections();
                success = true;
            }
            catch (ConnTestException e)
            {
                raise_DisplayError(this, new TextEventArgs(string.Format("{0}\n", e.Message)));
            }
            catch (HardwareException e)
            {
                // The pin being driven when the hardware failed is removed from the chain-breaking
                // list and named in the error text instead. A null pin adds no extra text.
                m_breakingChainPins.Remove(m_lastDrivenPin);
                string err = string.Format("{0}\n", e.Message);
                if (m_lastDrivenPin != null)
                {
                    err += string.Format("The last pin driven was {0}", GetDisplayPin(m_lastDrivenPin).DisplayName);
                }
                raise_DisplayError(this, new TextEventArgs(err));
            }
            catch (MELMELIA.Runtime.Circuit.CircuitException e)
            {
                raise_DisplayError(this, new TextEventArgs(string.Format("{0}\n", e.Message)));
            }
            finally
            {
                // restore write checker
                Chain.CheckConflictingWrites = originalCheckBitstreamState;
            }

            return success;
        }

        public override void SetupAndRun()
        {
            // This entry point is not supported for learning; Run must be used instead.
            throw new InvalidOperationException();
        }

        #endregion

        #region Public API

        public virtual event EventHandler<CTProgressEventArgs> ProgressEvent
        {
            // Add and remove are synchronized on the instance, and Delegate.Combine and
            // Delegate.Remove build a new handler list each time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ProgressEvent = (System.EventHandler<CTProgressEventArgs>)System.Delegate.Combine(m_ProgressEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ProgressEvent = (System.EventHandler<CTProgressEventArgs>)System.Delegate.Remove(m_ProgressEvent, value);
            }
        }
        protected virtual void raise_ProgressEvent(object value0, CTProgressEventArgs value1)
        {
            // The handler is copied to a local before the null check, so a handler removed on
            // another thread between the check and the call does not cause a null invocation.
            var handler0 = m_ProgressEvent;
            if (handler0 != null) { handler0(value0, value1); }
        }

        /// <summary>
        /// This event is raised when something goes wrong or needs to be brought to the users attention
        /// </summary>
        public virtual event EventHandler<TextEventArgs> DisplayError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_DisplayError = (System.EventHandler<TextEventArgs>)System.Delegate.Combine(m_DisplayError, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_DisplayError = (System.EventHandler<TextEventArgs>)System.Delegate.Remove(m_DisplayError, value);
            }
        }
        protected virtual void raise_DisplayError(object value0, TextEventArgs value1)
        {
            var handler0 = m_DisplayError;
            if (handler0 != null) { handler0(value0, value1); }
        }
        /// <summary>
        /// Returns the internal list itself, so callers see later additions and share it with this
        /// object.
        /// </summary>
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
            // Returns an empty string when the debug switch was off at construction.
            if (m_debugPrint != null)
            {
                return m_debugPrint.ToString();
            }
            return String.Empty;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Compares the driven net's Write pattern with every other active net's Read pattern over
        /// WritePatternLength bits. Only a match on every bit makes a candidate, which
        /// ConfirmConnection must then accept before it is added to this net's PossibleConnections.
        /// For example, Write {0,1,1,0} against Read {0,1,1,0} is a candidate, and any difference
        /// rejects it.
        /// </summary>
        private void AnalyseNet(RTNetBase net)
        {
            var info = net.ConnTest[Mode];
            var pattern = info.Write;
            foreach (var otherNet in ActiveNets)
            {
                if (otherNet == net)
                {
                    continue;
                }
                bool isConnected = true;
                var otherInfo = otherNet.ConnTest[Mode];
                var otherPattern = otherInfo.Read;

                for (int bit = 0; bit < WritePatternLength; ++bit)
                {
                    var value = pattern[bit];
                    // A DontCare on either side rejects the net: if only one side is DontCare the
                    // values differ, and if both are, the second test catches it.
                    if (value != otherPattern[bit] || value == CTValue.DontCare)
                    {
                        isConnected = false;
                        break;
                    }
                }

                if (isConnected)
                {
                    string debug = string.Format("About to check connection between {0} and {1}/n", net.DisplayName, otherNet.DisplayName);
                    if (m_debugPrint != null)
                    {
                        m_debugPrint.AppendLine(debug);
                    }
                    if (ConfirmConnection(net, otherNet))
                    {
                        info.PossibleConnections.Add(otherNet);
                    }
                }

            }

        }

        /// <summary>
        /// For each net that has no conflict and has a driver pin, emits a descriptor from that
        /// driver pin to the input pin of each non-conflicting possible connection. When the
        /// connected net also has a driver and this net has an input, the pair is treated as two
        /// bidirectional pins and is emitted only if each lists the other. Each net's candidates
        /// are cleared after use, then progress is set to 100.
        /// </summary>
        private void FindAllConnections()
        {
            foreach (var net in ActiveNets)
            {
                if (net.ConnTest[Mode].ConflictSeen)
                {
                    // contains a conflict so don't analyse:
                    continue;
                }
                RTNetDriver driver = net.CurrentDriver;
                if (driver == null || driver.Pin == null)
                {
                    // net is undriven, so ignore
                    continue;
                }
                foreach (var connected in net.ConnTest[Mode].PossibleConnections)
                {
                    // A stop here returns at once, leaving the results partly built and raising no
                    // final progress event.
                    if (m_stop)
                    {
                        return;
                    }
                    if (connected.ConnTest[Mode].ConflictSeen)
                    {
                        // contains a conflict so don't analyse:
                        continue;
                    }
                    // driver is the driver of the output net to test, we need to check against all its connected nets
                    string debug = string.Format("Pin {0} is possibly connected to pin {1}\n", net.DisplayName, connected.DisplayName);
                    if (m_debugPrint != null)
                    {
                        m_debugPrint.AppendLine(debug);
                    }

                    var mydriver = connected.CurrentDriver;
                    if (mydriver != null && mydriver.Pin != null)
                    {
                        RTNetDriver firstInput = net.CurrentInput;
                        if (firstInput != null && firstInput.Pin != null)
                        {
                            // both pins bidirs
                            if (connected.ConnTest[Mode].PossibleConnections.Contains(net))
                            {
                                if (net.CurrentDriver.Pin == null)
                                {
                                    continue;
                                }
                                IActivePin pin = connected.CurrentInput.Pin;
                                if (pin == null)
                                {
                                    continue;
                                }
                                m_foundConnections.Add(
                                    new ConnectPinsDescriptor(GetPinDescriptor(net.CurrentDriver.Pin),
                                        GetPinDescriptor(pin),
                                        "",
                                        true));
                            }
                            continue;
                        }
                    }
                    RTNetDriver connectedInput = connected.CurrentInput;
                    if (connectedInput == null || connectedInput.Pin == null)
                    {
                        continue;
                    }
                    m_foundConnections.Add(
                     new ConnectPinsDescriptor(GetPinDescriptor(net.CurrentDriver.Pin),
                         GetPinDescriptor(connected.CurrentInput.Pin),
                         "",
                         true));

                }
                // Candidates are consumed here, so a second call would find nothing for this net.
                net.ConnTest[Mode].PossibleConnections.Clear();
            }

            foreach (var pair in m_foundConnections)
            {
                string debug = string.Format("Found connection from pin {0} to pin {1}\n", pair.FromPin.ToString(true), pair.ToPin.ToString(true));
                if (m_debugPrint != null)
                {
                    m_debugPrint.AppendLine(debug);
                }
            }

            raise_ProgressEvent(this, new CTProgressEventArgs(100));
        }

        /// <summary>
        /// Identifies a pin by its board name, component reference and pin number.
        /// </summary>
        private PinDescriptor GetPinDescriptor(IActivePin pin)
        {
            return new PinDescriptor(pin.Component.Board.Name, pin.Component.Reference, pin.PinNum);
        }

        /// <summary>
        /// Drives all the pins behind one common control cell to learn which nets they reach. It
        /// exits early and restores state once a controlled pin shows a conflict. Otherwise each
        /// outstanding pin is driven high, and any other outstanding pins that then conflict are
        /// grouped with it. The group is pattern-tested, its members are linked to one another as
        /// possible connections, and each member is analysed and marked as tested.
        /// </summary>
        private void InvestigateCommonControls(RTCell commonControlCell)
        {
            // more than likely there are multiple nets all connected to this control cell
            string info = "Checking pin with common controls";
            if (m_debugPrint != null)
            {
                m_debugPrint.AppendLine(info);
            }

            // can we set this cell high?
            bool writeOne = false;
            bool shouldBeDisabled = false;

            // Runs before CheckCommonControl. That check reports through writeOne whether the cell
            // can be written high, and through shouldBeDisabled whether the cell must be disabled
            // again at the end.
            CalculateControlCellDisableValue(commonControlCell);
            ConnTest.CheckCommonControl(commonControlCell, ref writeOne, ref shouldBeDisabled, Mode);
            if (!writeOne)
            {
                // must be defined low as can't write high.
                // so tidy up
                foreach (var pin in commonControlCell.ControlledPins)
                {
                    m_testedNets.Add((RTNetBase)pin.Net);
                }
                return;
            }
            List<bool> pinValue = new List<bool>();

            // this cell must be defined low, so make all the nets it controls low
            foreach (var pin in commonControlCell.ControlledPins)
            {
                // pinValue[i] holds the prior output of ControlledPins[i]. Both restore loops rely
                // on this same index order.
                pinValue.Add(Chain.ReadOutput(pin));
                SetNetOutput(pin.Net, DriveValue.Zero);

                DebugWriteLine(string.Format("Writing 0 to pin {0}\n", GetDisplayPin(pin).DisplayName));
            }

            // To get the first connection, we:
            // 1. Disable the common control cell
            // 2. Apply 0s to all the pins it controls.
            // 3. Apply 1 to the first pin attached to one of the pins affected by the common control cell
            // 4. Scan through all pins driven by common control, see which change from 0s to 1s.
            m_lastDrivenPin = commonControlCell.ControlledPins[0];

            Chain.SetCellEnable(commonControlCell, true);
            // The chain is scanned after the zeros and the enable are written and before any pin
            // is read back.
            DoubleScanChain("");

            // A working copy, so that removing pins does not change ControlledPins while it is
            // being iterated.
            List<RTPin> outstandingPins = new List<RTPin>(commonControlCell.ControlledPins);

            foreach (var pin in commonControlCell.ControlledPins)
            {
                // A pin that already reads differently from what it outputs gets its net flagged
                // as conflicted, is driven high, and is left out of the individual tests.
                if (CheckForConflicts((IActivePin)pin, true))
                {
                    // all pins connect to this control cell should now read zero
                    SetNetOutput(pin.Net, DriveValue.One);
                    DebugWriteLine(string.Format("Writing 1 to pin {0}\n", GetDisplayPin(pin).DisplayName));
                    outstandingPins.Remove(pin);
                }
            }
            DoubleScanChain("");
            // at this point we should have just single pin asserted, which will be attached to the investigated net
            // from this point we can test the rest outstanding
            foreach (var investigatedPin in commonControlCell.ControlledPins)
            {
                if (CheckForConflicts(investigatedPin, true))
                {
                    // got an output
                    if (shouldBeDisabled)
                    {
                        // during the tests we must leave it enabled, but afterwards disable
                        Chain.SetCellEnable(commonControlCell, false);

                    }
                    else
                    {
                        // need to reset the values to what they were before the test
                        for (int i = 0; i < commonControlCell.ControlledPins.Count; ++i)
                        {
                            DriveValue val = pinValue[i] ? DriveValue.One : DriveValue.Zero;
                            SetNetOutput(commonControlCell.ControlledPins[i].Net, val);
                            string debug = string.Format("Writing {0} to pin {1}\n", val, GetDisplayPin(commonControlCell.ControlledPins[i]).DisplayName);
                            if (m_debugPrint != null)
                            {
                                m_debugPrint.AppendLine(debug);
                            }
                        }
                    }
                    ScanForcedAndUpdateExternalHardware();
                    return;
                }                
            }

            foreach (var investigatedPin in outstandingPins)
            {
                // test each net driven by the common control box individually so don't mess up other nets

                if (!m_testedNets.Contains((RTNetBase)investigatedPin.Net))
                {
                    // write 1 to this pin
                    Chain.SetCellEnable(commonControlCell, true);
                    SetNetOutput(investigatedPin.Net, DriveValue.One);
                    string debug = string.Format("Writing 1 to pin {0}\n", GetDisplayPin(investigatedPin).DisplayName);
                    if (m_debugPrint != null)
                    {
                        m_debugPrint.AppendLine(debug);
                    }
                    DoubleScanChain("");

                    List<RTNetBase> pinsDrivenList = new List<RTNetBase>();
                    pinsDrivenList.Add((RTNetBase)investigatedPin.Net);

                    // check if this is high
                    if (CheckForConflicts(investigatedPin, false))
                    {
                        // pin is conflicted, can't communicate with it, so write a zero.
                        SetNetOutput(investigatedPin.Net, DriveValue.Zero);
                        debug = string.Format("Writing 0 to pin {0}\n", GetDisplayPin(investigatedPin).DisplayName);
                        if (m_debugPrint != null)
                        {
                            m_debugPrint.AppendLine(debug);
                        }
                        ScanForcedAndUpdateExternalHardware();
                    }
                    else
                    {
                        // Other outstanding pins that now read differently are treated as
                        // following the investigated pin, so they are also driven high and grouped
                        // with it.
                        foreach (var secondPin in outstandingPins)
                        {
                            if (secondPin != investigatedPin)
                            {
                                if (CheckForConflicts(secondPin, false))
                                {
                                    pinsDrivenList.Add((RTNetBase)secondPin.Net);
                                    SetNetOutput(secondPin.Net, DriveValue.One);
                                    debug = string.Format("Writing 1 to pin {0}\n", GetDisplayPin(secondPin).DisplayName);
                                    if (m_debugPrint != null)
                                    {
                                        m_debugPrint.AppendLine(debug);
                                    }
                                }
                            }
                        }
                        DoubleScanChain("");

                        bool conflictsFound = false;
                        foreach (var secondPin in outstandingPins)
                        {
                            // This pass flags conflicting nets, and any conflict ends the
                            // investigation with the same restore used above.
                            if (CheckForConflicts(secondPin, true))
                            {
                                conflictsFound = true;
                                break;
                            }
                        }

                        if (conflictsFound)
                        {
                            if (shouldBeDisabled)
                            {
                                // during the tests we must leave it enabled, but afterwards disable
                                Chain.SetCellEnable(commonControlCell, false);
                            }
                            else
                            {
                                // need to reset the values to what they were before the test
                                for (int i = 0; i < commonControlCell.ControlledPins.Count; ++i)
                                {
                                    DriveValue val = pinValue[i] ? DriveValue.One : DriveValue.Zero;
                                    SetNetOutput(commonControlCell.ControlledPins[i].Net, val);
                                    debug = string.Format("Writing {0} to pin {1}\n", val, GetDisplayPin(commonControlCell.ControlledPins[i]).DisplayName);
                                    if (m_debugPrint != null)
                                    {
                                        m_debugPrint.AppendLine(debug);
                                    }
                                }
                            }
                            ScanForcedAndUpdateExternalHardware();
                            return;
                        }

                        // The grouped nets are pattern-tested together. Each one gets every other
                        // group member as a possible connection before AnalyseNet adds the matches
                        // it finds.
                        WritePattern(pinsDrivenList);
                        foreach (var pin in pinsDrivenList)
                        {
                            foreach (var pin1 in pinsDrivenList)
                            {
                                if (pin != pin1)
                                {
                                    pin.ConnTest[Mode].PossibleConnections.Add(pin1);
                                }
                            }
                            AnalyseNet(pin);
                            m_testedNets.Add(pin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the pin is input-ready, and when a bidirectional pin can also
        /// monitor itself and has its output enabled. ReadPin must then report false, and the value
        /// read must differ from the pin's output. On a conflict the opposite of the read value is
        /// logged, and the net is flagged ConflictSeen when markConflict is set. For example, an
        /// output of 1 that reads back 0 logs 1 and returns true.
        /// </summary>
        private bool CheckForConflicts(IActivePin pin, bool markConflict)
        {
            bool originalValue = pin.ReadOutput();
            if (pin.IsInputReady)
            {
                if (pin.IsBidir)
                {
                    //  check if the pin self monitors
                    if (!pin.IsSelfMonitoringOutput)
                    {
                        // pin can't be self monitored so don't attempt
                        return false;
                    }
                    else
                    {
                        // to test if output drive level is correct we need to make sure the output is enabled
                        if (!pin.IsOutputReady)
                        {
                            return false;
                        }
                    }
                }
                bool currentValue;
                if (!ReadPin(pin, out currentValue))
                {
                    if (currentValue != originalValue)
                    {
                        sbyte writtenValue;
                        // The logged value is the opposite of what was read, which equals the
                        // original output since the two differ.
                        if (currentValue == false)
                        {
                            writtenValue = 1;
                        }
                        else
                        {
                            writtenValue = 0;
                        }
                        string debug = string.Format("Conflict found writing pin {0} to {1}\n", GetDisplayPin(pin).DisplayName, writtenValue);
                        if (m_debugPrint != null)
                        {
                            m_debugPrint.AppendLine(debug);
                        }
                        if (markConflict)
                        {
                            ((RTNetBase)pin.Net).ConnTest[Mode].ConflictSeen = true;
                        }
                        return true;
                    }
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

        #region Fields

        private System.EventHandler<CTProgressEventArgs> m_ProgressEvent;
        private System.EventHandler<TextEventArgs> m_DisplayError;
        /// <summary>
        /// Nets that are driven or excluded from driving. A net can appear more than once, because
        /// some additions skip the Contains check.
        /// </summary>
        private List<RTNetBase> m_testedNets;
        private List<ConnectPinsDescriptor> m_foundConnections;
        /// <summary>
        /// Set in InvestigateCommonControls and read by Run's HardwareException handler.
        /// </summary>
        private IActivePin m_lastDrivenPin;
        /// <summary>
        /// Driver pins whose test broke the JTAG chain, returned by GetBreakingChainPins.
        /// </summary>
        private List<IActivePin> m_breakingChainPins;
        private BooleanSwitch m_debugSwitch;
        private StringBuilder m_debugPrint;
        /// <summary>
        /// Length of every write and read pattern, used both to size the arrays and in AnalyseNet's
        /// comparison loop.
        /// </summary>
        private const int WritePatternLength = 4;
        private const string LogFilePath = "LearnConnectionsDebugOutput.log";
        #endregion
    }
}

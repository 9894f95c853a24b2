/*
 * Runs one line of SET statements against a JTAG chain, external hardware boards and PIO pins, and
 * returns one value per read statement. The setup methods turn each bus read or write into pin
 * enable and output changes plus constraints on logic blocks, and cache one record per bus in
 * m_setStmtLineInfo. DoScanSetup consumes that cache. It writes the cached pins, then backtracks
 * over the records to find a legal state for every affected logic block, commits the resulting pin
 * writes and always clears the cache. PerformCaptureAndUpdateScans orders PIO accesses against the
 * chain scans so that reads are captured before writes update. After the scans, values come either
 * straight from pins or are inferred from a logic block's rows using temporary constraints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Extensions;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime.Output;
using MELMELIA.Runtime.Testing;
using MELMELIA.XJEase.Runtime.Logic;
using MELMELIA.XJEase.Target;
using MELMELIA.Hwif;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Holds the per-line setup cache and the simulation flag, so an instance carries state from
    /// the setup phase of a SET line into its scan phase; calls for different lines must not
    /// interleave.
    /// </summary>
    public class TargetSetStatements : ITargetSetStatements
    {
        /// <summary>
        /// False between SetupForSimulation and CleanupAfterSimulation. It turns off debug output
        /// and the unknown-TAP-state checks, and makes EmitBusWriteWarning throw instead of
        /// warning.
        /// </summary>
        private bool m_hardwareAccessEnabled = true;

        private readonly IRuntimeJtag m_jtag;
        private readonly IRuntimeIo m_io;
        private readonly TargetJtag m_targetJtag;

        /// <summary>
        /// Pin debug text is printed only when hardware is really being accessed and the
        /// configuration asks for it; logic debug text additionally needs ShowLogicDebug.
        /// </summary>
        private bool ShowDebugData => m_hardwareAccessEnabled && m_jtag.Config.ShowPins;
        private bool ShowLogicDebugData => ShowDebugData && m_jtag.Config.ShowLogicDebug;
        private bool InHoldOff => m_jtag.Chain.InHoldOff;

        /// <summary>
        /// Last value returned by a PIO read. It is handed to SaveWaveformData and then reset, so
        /// each read is saved with a waveform only once.
        /// </summary>
        private XJInteger.IntValue m_lastPioRead;

        /// <summary>
        /// Per-scan records, one per bus whose read or write setup changed something.
        /// SetupBusAsInputAndLogicToRead, SetupLogicToRead and SetupBusToWrite append to it, and
        /// DoScanSetup solves it in order and empties it in its finally block.
        /// </summary>
        private readonly List<CachedSetStmtLineInfo> m_setStmtLineInfo = new List<CachedSetStmtLineInfo>();

        internal TargetSetStatements(IRuntimeJtag jtag, IRuntimeIo io, TargetJtag targetJtag)
        {
            m_jtag = jtag;
            m_io = io;
            m_targetJtag = targetJtag;
        }

        /// <summary>
        /// Returns the read values in statement order, or an empty sequence when the chain has
        /// hardware access disabled. Reads are prepared and, if any bus read exists, a setup scan
        /// is done before the capture/update scans.
        /// </summary>
        public IEnumerable<XJInteger.IntValue> SetStatementsLine(IEnumerable<SetStatement> sets, FileLocation location)
        {
            // Perform setup operations
            UpdateWaveformScanCounts();
            // External hardware read caches are cleared at the start and again after the values
            // are extracted, so a line never sees cached data from an earlier line.
            ClearExternalHardwareCache();

            // Must run before any setup so a forbidden mix inside a HOLDOFF block fails before
            // pins or constraints are touched.
            CheckHoldoffRestrictions(sets);

            // Only does work when the line has at least one bus read; it flushes pending external
            // hardware writes before read setup starts.
            PrepareCircuitForRead(sets, location);

            // Prepare for reads. May set the dir change required flag if enabling/disabling causes a dir change
            if (AnalyseReadSetup(sets, location))
            {
                // Skipped when there are no bus reads, so a write-only line does no setup scan
                // here; its pins are set up later in PerformJtagAndExternalHardwareReadWrite.
                PerformScanReadSetup(location);
            }

            // Statements with no bus address PIO pins. PIO input reads change those pins to inputs
            // through a separate access, using a bit mask built from the pin numbers.
            if (sets.Any(s => s.Bus == null && s.Type == SetAccessType.InputRead))
            {
                m_targetJtag.PioAccessInputRead(GetPioMask(sets, SetAccessType.InputRead),
                    sets.Any(s => s.IsPioRead));
            }

            // Waveform data is saved once after read setup and once after the core scans, so the
            // setup scan and the capture/update scans are recorded separately.
            SaveWaveformData(location); // Cleanup from read setup operations above

            ////////////////////////////////////////////////////////////////////////////////
            // Do the core accesses.
            var readResults = PerformCaptureAndUpdateScans(sets, location);
            ////////////////////////////////////////////////////////////////////////////////

            // Any cleanup post-access
            SaveWaveformData(location);

            // Extract the values we're actually interested in
            return GetBusReturnValues(sets, readResults);
        }

        /// <summary>
        /// Throws when the chain is in holdoff and the same line touches both PIO pins and JTAG or
        /// external hardware; PIO-only or JTAG-only lines pass.
        /// </summary>
        private void CheckHoldoffRestrictions(IEnumerable<SetStatement> sets)
        {
            // Check that neither JTAG nor External Hardware are being accessed here
            bool AreAccessingPioAndJtagOrExternalHwInHoldoff() => InHoldOff && sets.Any(s => s.IsJtagOrExternal) && sets.Any(s => s.IsPio);

            if (AreAccessingPioAndJtagOrExternalHwInHoldoff())
            {
                throw new XJEaseRuntimeException(
                    "Cannot use PIO together with JTAG or External Hardware inside a 'HOLDOFF' block.");
            }
        }

        /// <summary>
        /// Runs only when some statement reads a bus. Pending external hardware data is preloaded
        /// and applied, and an invalid chain is made ready for reading, before any read constraints
        /// are built.
        /// </summary>
        private void PrepareCircuitForRead(IEnumerable<SetStatement> sets, FileLocation location)
        {
            if (sets.Any((s) => s.IsBusRead))
            {
                m_jtag.CheckJtagAccess();

                this.PreloadWriteExternalHardware();
                this.WriteExternalHardware();
                m_jtag.PrepareInvalidChainForRead();

                // Saved here because preparing an invalid chain may itself have scanned.
                SaveWaveformData(location); // If chain is invalid we need to save the waveform data now.
            }
        }

        /// <summary>
        /// Sets up every bus read, marking DirChangeRequired whenever a pin or block state changed.
        /// Returns true if at least one bus read was found, which tells the caller a setup scan is
        /// needed.
        /// </summary>
        private bool AnalyseReadSetup(IEnumerable<SetStatement> sets, FileLocation location)
        {
            bool someReadsFound = false;
            
            foreach (var stmt in sets.Where((s) => s.IsBusRead))
            {
                // InputRead statements first disable whatever drives the net; the other read types
                // only switch the attached logic into reading mode.
                if (stmt.Type == SetAccessType.InputRead)
                {
                    if (SetupBusAsInputAndLogicToRead(stmt.Bus, stmt.Range, location, false))
                    {
                        m_jtag.Chain.DirChangeRequired = true; // Changed something, so dir must change
                    }
                }
                else
                {
                    if (SetupLogicToRead(stmt.Bus, stmt.Range, location))
                    {
                        m_jtag.Chain.DirChangeRequired = true; // Changed something, so dir must change
                    }
                }

                // Runs for every bus read, whether or not the state changed, so pins report the
                // read and debug output is shown.
                NotifyPinsForRead(stmt.Bus, stmt.Range);
                someReadsFound = true;
            }

            // Runs even when no reads were found.
            CheckForInvalidScans();

            return someReadsFound;
        }

        /// <summary>
        /// Disables the drivers of the selected bits and puts attached logic into read or disabled
        /// mode. With disableOnly set (from ChangeBusToInput) it skips the readability checks and
        /// still runs when no net has an input. It returns whether any state changed.
        /// </summary>
        private bool SetupBusAsInputAndLogicToRead(RuntimeBus bus, BitRange? range, FileLocation location, bool disableOnly)
        {
            m_jtag.CheckJtagAccess();

            // Throws only when hardware is really used and the chain has components but the TAP
            // state is unknown; an empty chain or simulation skips this check.
            if (m_jtag.Chain.Hwif.TapState == JtagState.Unknown && m_jtag.Chain.ComponentCount > 0 &&
                m_hardwareAccessEnabled)
            {
                throw new XJEaseRuntimeException("Cannot read from a bus before the JTAG state is known.");
            }

            var connectedNets = bus.Nets.Where(n => n != null && n.NetInputs.Any());
            // For a read, a bus with no net that has an input cannot be read at all, so nothing
            // changes and false is returned.
            if (!disableOnly && !connectedNets.Any()) return false;
            var testDevice = bus.Component;

            // start and len give the bus bits selected by range; the third output, the inversion
            // flag, is not needed because each bit is handled independently.
            bus.GetBitRange(range, out var start, out var len, out _);

            var blocksToUpdate = new Dictionary<RTLogicBlock, BlockUpdateType>();
            var changedStateOf = false;

            for (var i = start; i < start + len; i++)
            {
                // Throws for unreadable bits, but only when the bus is really being read.
                if (!disableOnly) VerifyForRead(bus, testDevice, i);

                // A bit with no pin only raises a warning and is skipped, so the other bits are
                // still set up.
                if (bus[i] == null)
                {
                    EmitBusWriteWarning(bus, i);
                    continue;
                }

                var net = bus.Nets[i];
                // Once changedStateOf is true it stays true: DisableNet passes the flag through,
                // and SetupLogicToDisableOrRead always returns true.
                if (net.CurrentDriver != null)
                {
                    changedStateOf = DisableNet(bus, location, blocksToUpdate, changedStateOf, i, net);
                }

                if (bus.Nets[i].CurrentInput != null && bus.Nets[i].CurrentInput.IsBlock)
                {
                    changedStateOf = SetupLogicToDisableOrRead(bus, location, disableOnly, blocksToUpdate, i, net);
                }
            }

            // A record is cached only when logic blocks must change. Pin disables done by
            // DisableNet take effect on the pins directly and need no record.
            if (blocksToUpdate.Count > 0)
            {
                m_setStmtLineInfo.Add(new CachedSetStmtLineInfo(bus, true, null, null, blocksToUpdate));
            }

            return changedStateOf;
        }

        /// <summary>
        /// Same checks as SetupBusAsInputAndLogicToRead, but it leaves net drivers alone and only
        /// switches blocks that feed the bus bits into reading mode.
        /// </summary>
        private bool SetupLogicToRead(RuntimeBus bus, BitRange? range, FileLocation location)
        {
            m_jtag.CheckJtagAccess();

            if (m_jtag.Chain.Hwif.TapState == JtagState.Unknown && m_jtag.Chain.ComponentCount > 0 &&
                m_hardwareAccessEnabled)
            {
                throw new XJEaseRuntimeException("Cannot read from a bus before the JTAG state is known.");
            }

            var connectedNets = bus.Nets.Where((n) => n != null && n.NetInputs.Any());
            if (!connectedNets.Any()) return false;
            var testDevice = bus.Component;

            bus.GetBitRange(range, out var start, out var len, out _);

            var blocksToUpdate = new Dictionary<RTLogicBlock, BlockUpdateType>();
            var changedStateOf = false;

            // Each selected bit is verified as readable before its logic is touched, so a failing
            // bit throws before the block for that bit gets constraints.
            for (var i = start; i < start + len; i++)
            {
                VerifyForRead(bus, testDevice, i);

                var net = bus.Nets[i];

                if (bus.Nets[i].CurrentInput != null && bus.Nets[i].CurrentInput.IsBlock)
                {
                    // A read cannot go through a block whose own constraint is the only driver of
                    // that bit's net.
                    if (LogicMustKeepDriving(bus, i, net))
                    {
                        throw new XJEaseRuntimeException("Cannot read " + bus.GetDisplayTextBitFirst(i) +
                                                         " while driving to it via the same logic block.");
                    }

                    changedStateOf = SetupLogicToDisableOrRead(bus, location, false, blocksToUpdate, i, net);
                }
            }

            if (blocksToUpdate.Count > 0)
            {
                m_setStmtLineInfo.Add(new CachedSetStmtLineInfo(bus, true, null, null, blocksToUpdate));
            }

            return changedStateOf;
        }

        /// <summary>
        /// Stops the current driver of bus bit j so the net can be read. A pin driver is disabled
        /// directly; a block driver gets a high-impedance constraint. Returns the incoming flag,
        /// set to true if a pin enable changed.
        /// </summary>
        private bool DisableNet(RuntimeBus bus, FileLocation location, Dictionary<RTLogicBlock, BlockUpdateType> blocksToUpdate, bool changed, int j, RTNet busNet)
        {
            var driver = busNet.CurrentDriver;

            if (driver.IsPin)
            {
                var driverPin = driver.Pin;
                // Pins the bus may not use are left as they are; the read then relies on another
                // input chosen by VerifyForRead.
                if (bus.CanUseJtagPin(driverPin))
                {
                    // A buffer pin always drives its net, so a read that needs it disabled cannot
                    // be set up.
                    if (driverPin.IsBufferPin)
                    {
                        var circuit = m_jtag.Chain.Circuit;
                        var displayDriverPin = circuit.GetDisplayPin(driverPin).DisplayName;
                        throw new XJEaseRuntimeException("Cannot disable " + bus.GetDisplayTextBitFirst(j) +
                                                         " to read it. The net is always driven by pin " +
                                                         displayDriverPin + ".");
                    }

                    if (SetIoState(driverPin, false, bus, j)) changed = true;
                    ShowDisablePin(bus, j, driverPin);
                }
            }
            else if (driver.IsBlock)
            {
                var driverBlock = driver.Block;
                var driverNode = driverBlock.GetRTNode(busNet);

                // When the same block also provides the net's input, the block is not forced to
                // high impedance here; SetupLogicToDisableOrRead constrains that node to Input
                // instead.
                if (bus.Nets[j].CurrentInput == null || bus.Nets[j].CurrentInput.Block != driverBlock)
                {
                    // Disable output from block
                    var rtConstraint =
                        new RTLogicConstraint(driverNode, TTOutputType.HighImpedance, location)
                        {
                            IsWriteWhilstReadingConstraint =
                                m_jtag.Chain.ReadRequired
                        };
                    // BusAndBit labels the constraint with the bus bit that caused it, for error
                    // and override messages.
                    rtConstraint.BusAndBit = RuntimeBusAndBitString(bus, j);

                    driverBlock.AddConstraint(rtConstraint);

                    // Registers the block for solving and records which bus bit brought it in, so
                    // DoScanSetup can name the bits in errors.
                    if (!blocksToUpdate.ContainsKey(driverBlock))
                        blocksToUpdate.Add(driverBlock, new BlockUpdateType(true));
                    blocksToUpdate[driverBlock].Bits.Add(j);
                }
            }

            return changed;
        }

        /// <summary>
        /// True when some non-power/ground constraint on the block that feeds bit j drives that
        /// node as an output, is not a propagated other-input constraint, and that block is the
        /// net's only driver. SetupLogicToRead then refuses the read.
        /// </summary>
        private bool LogicMustKeepDriving(RuntimeBus bus, int j, RTNet busNet)
        {
            var driverBlock = bus.Nets[j].CurrentInput.Block;
            var driverNode = driverBlock.GetRTNode(busNet);

            // return true if there is a constraint that drives the node connected to the bus
            return driverBlock.NonPwrGndConstraints.Any(constraint =>
                // and is driving the output, 
                constraint.Node == driverNode && constraint.OutputType == TTOutputType.Output
                                              && !constraint.SetAsOtherInputs
                                              &&
                                              // and there's only one driver for the net,
                                              constraint.Node.RelevantNet.NetDrivers.Count == 1
                                              &&
                                              // and it's on the same block.
                                              constraint.Node.RelevantNet.NetDrivers[0].Block ==
                                              driverBlock);
        }

        /// <summary>
        /// Always returns true. With disableOnly, Input is kept only as a preference and the node
        /// is forced to high impedance. Otherwise the node is constrained to Input and the block is
        /// told to read that node's value.
        /// </summary>
        private bool SetupLogicToDisableOrRead(RuntimeBus bus, FileLocation location, bool disableOnly,
            Dictionary<RTLogicBlock, BlockUpdateType> blocksToUpdate, int j, RTNet busNet)
        {
            bool changedStateOf;

            // Disable/Enable read mode on the logic block.
            var driverBlock = bus.Nets[j].CurrentInput.Block;

            var driverNode = driverBlock.GetRTNode(busNet);

            // Marked as a write-whilst-reading constraint when the chain already needs a read, so
            // GetBusReadValue can toggle it off while the block is evaluated for reading.
            var rtConstraint =
                new RTLogicConstraint(driverNode, TTOutputType.Input, location)
                {
                    IsWriteWhilstReadingConstraint =
                        m_jtag.Chain.ReadRequired
                };
            rtConstraint.BusAndBit = RuntimeBusAndBitString(bus, j);

            if (disableOnly)
            {
                var offConstraint =
                    new RTLogicConstraint(rtConstraint.Node, TTOutputType.HighImpedance, rtConstraint.Location);
                offConstraint.BusAndBit = RuntimeBusAndBitString(bus, j);

                driverBlock.AddXJEasePreference(rtConstraint);

                driverBlock.AddConstraint(offConstraint);
                changedStateOf = true;
            }
            else
            {
                driverBlock.AddConstraint(rtConstraint);
                changedStateOf = true;

                driverBlock.ConstrainBlockToReadInputValue(driverNode);
            }

            if (!blocksToUpdate.ContainsKey(driverBlock))
                blocksToUpdate.Add(driverBlock, new BlockUpdateType(true));
            blocksToUpdate[driverBlock].Bits.Add(j);

            return changedStateOf;
        }

        /// <summary>
        /// Tells pins they will be read and shows debug text for each selected bit. Pin inputs are
        /// notified directly; for block inputs, every pin that can observe a node the block
        /// currently outputs is notified.
        /// </summary>
        private void NotifyPinsForRead(RuntimeBus bus, BitRange? range)
        {
            m_jtag.CheckJtagAccess();

            var testDevice = bus.Component;

            bus.GetBitRange(range, out var start, out var len, out _);

            for (var i = start; i < start + len; i++)
            {
                VerifyForRead(bus, testDevice, i);

                var input = bus.Nets[i]?.CurrentInput;
                if (input != null)
                {
                    if (input.IsPin)
                    {
                        // reading direct from pins - send notification immediately
                        var pin = input.Pin;
                        if (pin != null)
                        {
                            pin.NotifyRead();
                            ShowReadPin(bus, i, pin);
                        }
                    }
                    else
                    {
                        var driverBlock = input.Block;

                        // A block with no remaining valid row cannot feed a read; the message
                        // lists the constraints that left it empty.
                        if (driverBlock.ConstrainedNumTTRows == 0)
                        {
                            throw new XJEaseRuntimeException(
                                $"Error doing setRead on {bus.GetDisplayText()}. There was no valid state for the block of logic attached to this pin/bus.\r\n" +
                                $"The following constraints have been set:\r\n{driverBlock.ConstraintsToString()}");
                        }

                        // Picks the block's default row so CurrentNodeStates shows which nodes it
                        // will output for this read.
                        driverBlock.PickDefaultState();

                        var pinsToUpdate = new List<IActivePin>();

                        foreach (var node in driverBlock.Nodes)
                        {
                            // Asymmetric output nodes are included even when their current state
                            // is not an active output.
                            if (driverBlock.CurrentNodeStates[node.NodeIndex].IsActiveOutput() ||
                                driverBlock.IsAsymOutputNode(node))
                            {
                                var netSetToValidOutput = node.RelevantNet;
                                // The net's own input pin is preferred. Otherwise any accessible
                                // input pin that is not on the test device is used. If neither
                                // exists, nodeNet is null and the node is skipped.
                                var nodeNet = netSetToValidOutput.CurrentInput?.Pin ??
                                              FindInputPin(netSetToValidOutput, testDevice);
                                if (nodeNet != null && nodeNet.CanAccess())
                                {
                                    nodeNet.NotifyRead();
                                    pinsToUpdate.Add(nodeNet);
                                }
                            }
                        }

                        ShowReadPinsLogic(bus, i, pinsToUpdate);
                    }
                }
            }
        }

        /// <summary>
        /// Throws through ExternalHardwareInHoldoffCheck when the current holdoff state forbids the
        /// pending external hardware scans.
        /// </summary>
        private void CheckForInvalidScans()
        {
            new ExternalHardwareInHoldoffCheck(m_jtag).RunCheck();
        }

        /// <summary>
        /// Applies the cached setup records, does a setup scan only if a direction change was
        /// flagged, flushes external hardware, and then turns reading constraints off on every
        /// logic block. The changed flags are reset last so the capture/update scans start clean.
        /// </summary>
        private void PerformScanReadSetup(FileLocation location)
        {
            m_jtag.CheckJtagAccess();

            DoScanSetup(location);
            ScanReadSetupJtagChain();
            ScanReadSetupExternalHardware();

            foreach (var block in m_jtag.Chain.Circuit.LogicBlocks)
            {
                block.ToggleReadingConstraints(false);
            }

            m_jtag.Chain.ResetChangedFlags();
        }

        /// <summary>
        /// Puts a bus back to input without reading it, through the disableOnly path.
        /// </summary>
        private void ChangeBusToInput(RuntimeBus bus, BitRange? range, FileLocation location)
        {
            SetupBusAsInputAndLogicToRead(bus, range, location, true);
        }

        /// <summary>
        /// Records how each selected bit will be driven to the matching bit of value, through a pin
        /// or through a logic block, and caches one record for DoScanSetup. Pins are not written
        /// here.
        /// </summary>
        private void SetupBusToWrite(RuntimeBus bus, BitRange? range, XJInteger.IntValue value, FileLocation location)
        {
            m_jtag.CheckJtagAccess();

            if (m_jtag.Chain.Hwif.TapState == JtagState.Unknown && m_jtag.Chain.ComponentCount > 0 &&
                m_hardwareAccessEnabled)
            {
                throw new XJEaseRuntimeException("Cannot write to a bus before the JTAG state is known.");
            }

            // When the range is inverted, bus bits are walked from high to low but value bits from
            // low to high. For example, start 4, len 3, inverted: value bits 0, 1, 2 go to bus
            // bits 6, 5, 4.
            bus.GetBitRange(range, out var start, out var len, out var isInverted);
            var testDevice = bus.Component;

            var blocksToUpdate = new Dictionary<RTLogicBlock, BlockUpdateType>();
            var dirPinsToUpdate = new List<PinUpdateType>(bus.PinCount);
            List<PinUpdateType> pinsToUpdate = new List<PinUpdateType>();

            for (var i = 0; i < len; i++)
            {
                var j = isInverted ? start + len - i - 1 : start + i;
                var m = i;

                RTNet net = null;
                var driversFound = false;

                // Pins missing from the bus and nets with no current driver each produce a
                // warning, and the loop continues.
                var toSetPin = bus[j];
                if (toSetPin == null)
                {
                    EmitBusWriteWarning(bus, j);
                }
                else
                {
                    net = toSetPin.Net;

                    if (net.CurrentDriver != null)
                    {
                        driversFound = true;
                        var driver = net.CurrentDriver;

                        IActivePin currDriverPin = null;
                        if (driver != null && driver.IsPin)
                        {
                            currDriverPin = driver.Pin;
                        }

                        // A driver pin this bus may not use is disabled, and the next driver
                        // outside the test device is used instead; if none exists, the net can
                        // only be driven by the test device and the write fails.
                        if (currDriverPin != null && !bus.CanUseJtagPin(currDriverPin))
                        {
                            var driverPin = currDriverPin;

                            var jtagDriver = net.PickNextDriver(testDevice.Singleton());

                            if (jtagDriver != null)
                            {
                                SetIoState(driverPin, false, bus, j);
                                driver = jtagDriver;
                            }
                            else
                            {
                                throw new XJEaseRuntimeException("Cannot write to " + bus.GetDisplayTextBitFirst(j) +
                                                                 ". This net can only be driven from the current test device.");
                            }
                        }

                        if (driver.IsPin)
                        {
                            var newVal = value.GetBit((uint) m);
                            // Pins on nets with direction-control logic go to PinsToUpdate, which
                            // DoScanSetup writes after the other pins and mirrors onto those
                            // blocks as constraints. Other pins go to DirPinsToUpdate, which are
                            // written first.
                            if (net.HasDirControlLogicBlocks)
                            {
                                pinsToUpdate.Add(new PinUpdateType(driver.Pin, j, newVal));
                            }
                            else
                            {
                                dirPinsToUpdate.Add(new PinUpdateType(driver.Pin, j, newVal));
                            }
                            ShowOutputPin(bus, j, driver.Pin);
                        }
                        else if (driver.IsBlock)
                        {
                            // A block driver needs two constraints: one making the node an output
                            // and one forcing the level. For example, value bit 1 gives
                            // DriveValue.OutputHigh.
                            var driverBlock = driver.Block;
                            var driverNode = driverBlock.GetRTNode(net);

                            var newVal = value.GetBit((uint) m);
                            var drive = newVal ? DriveValue.OutputHigh : DriveValue.OutputLow;

                            var changeDriveConstraint =
                                new RTLogicConstraint(driverNode, TTOutputType.Output, location)
                                {
                                    IsWriteWhilstReadingConstraint =
                                        m_jtag.Chain.ReadRequired
                                };
                            var forceValueConstraint =
                                new RTLogicConstraint(driverNode, drive, false, false, location)
                                {
                                    IsWriteWhilstReadingConstraint =
                                        m_jtag.Chain.ReadRequired
                                };

                            var busAndBit = RuntimeBusAndBitString(bus, j);
                            changeDriveConstraint.BusAndBit = busAndBit;
                            forceValueConstraint.BusAndBit = busAndBit;

                            driverBlock.AddConstraint(changeDriveConstraint);
                            driverBlock.AddConstraint(forceValueConstraint);

                            // The block is not registered again if an earlier cached write record
                            // already updates it; otherwise it joins this bus's block list with
                            // the bit that triggered it.
                            var notInReadConstraints = false;
                            foreach (var lineInfo in m_setStmtLineInfo)
                            {
                                if (!lineInfo.IsReading && lineInfo.BlocksToUpdate.ContainsKey(driverBlock))
                                    notInReadConstraints = true;
                            }

                            if (!notInReadConstraints)
                            {
                                if (!blocksToUpdate.ContainsKey(driverBlock))
                                    blocksToUpdate.Add(driverBlock, new BlockUpdateType(true));
                                blocksToUpdate[driverBlock].Bits.Add(j);
                            }

                            ShowLogicOutput(bus, j, driverNode);
                        }
                    }

                    if (!driversFound)
                    {
                        EmitBusWriteWarning(bus, j);
                    }
                }
            }
            
            // A record is cached only if there is something for DoScanSetup to do; a bus whose
            // bits all warned adds nothing.
            if (blocksToUpdate.Count > 0 || dirPinsToUpdate.Count > 0 || pinsToUpdate.Count > 0)
            {
                m_setStmtLineInfo.Add(new CachedSetStmtLineInfo(bus, false, dirPinsToUpdate, pinsToUpdate,
                                                                    blocksToUpdate));
            }
        }

        /// <summary>
        /// Builds the value for a read after the scans. Bits with a pin input are read directly;
        /// bits fed by a logic block are grouped per block and inferred afterwards. The bus's
        /// ReadValue cache is updated at bus-bit positions and the result at value positions.
        /// </summary>
        private XJInteger.IntValue GetBusReadValue(RuntimeBus bus, BitRange? range)
        {
            m_jtag.CheckJtagAccess();

            // In simulation the loop still runs and groups blocks, but no pin or block read is
            // made.
            var hwIfScansDisabled = !m_jtag.Chain.HardwareAccessEnabled;

            var testDevice = bus.Component;

            bus.GetBitRange(range, out var start, out var len, out var isInverted);

            // getting engine to read the value
            var connectedNets = bus.Nets.Where((n) => n != null && n.NetInputs.Count > 0);
            // Reads are only set up for buses with at least one connected input, so finding none
            // here breaks an earlier assumption.
            Trace.Assert(connectedNets.Any());

            //LogicBlocksToNodeUpdate - { block, {bus bit, list index for readvalue}
            var logicPinsToUpdate = new Dictionary<RTLogicBlock, Dictionary<int, int>>();

            // The result has len bits, indexed from the start of the selected range.
            // busReadValueBuilder starts from the bus's previous cache, so unselected bits keep
            // their last read value.
            var valueBuilder = new XJInteger.IntValueBuilder((uint) len);
            var busReadValueBuilder = new XJInteger.IntValueBuilder(bus.ReadValue);

            for (var i = 0; i < len; i++)
            {
                // Same bit mapping as SetupBusToWrite: with start 0, len 2, inverted, result bit 0
                // comes from bus bit 1.
                var j = isInverted ? start + len - i - 1 : start + i;
                var m = i;

                var net = bus.Nets[j];
                IActivePin netSrc = null;
                RTLogicBlock driverBlock = null;
                if (net != null)
                {
                    netSrc = net.CurrentInput?.Pin;
                    driverBlock = net.CurrentInput?.Block;
                }

                if (netSrc != null)
                {
                    var w = m_jtag.Chain;
                    // A bidirectional input pin that is currently outputting returns its own
                    // output, so the read is refused.
                    if (netSrc is RTPin driverPin &&
                        w.PinCannotBeReadBecauseCurrentlyOutputting(driverPin) && !hwIfScansDisabled)
                    {
                        var cct = w.Circuit;
                        throw new XJEaseRuntimeException("Cannot read " + bus.GetDisplayTextPinFirst(j) +
                                                         ".\r\nThe input pin for that net is a bidir pin which is currently outputting:\r\n" +
                                                         cct.GetDisplayPin(netSrc).DisplayName);
                    }
                    
                    if (!hwIfScansDisabled)
                    {
                        var result = netSrc.Read(out var val);
                        // A true result from Read means no data is available for the pin.
                        if (result) throw new XJEaseRuntimeException("Unable to read pin " + bus.GetDisplayTextPinFirst(j) +
                                "." + "\r\nRead data for the pin is not currently available.");

                        // fill in IntValue
                        valueBuilder[(uint) m] = val;

                        // fill in read val cache
                        busReadValueBuilder[(uint) j] = val;
                    }
                }
                else if (driverBlock != null)
                {
                    if (!logicPinsToUpdate.ContainsKey(driverBlock))
                    {
                        logicPinsToUpdate.Add(driverBlock, new Dictionary<int, int>());
                    }

                    // Maps bus bit j to result index m, so InferAndSetBusValue can write both the
                    // cache and the result.
                    logicPinsToUpdate[driverBlock].Add(j, m);
                }
            }

            bus.ReadValue = busReadValueBuilder; // Apply updated read value cache

            // Temporary constraints that pin the values observed on the block's inputs; they are
            // removed after inference so the next line starts without them.
            var constraintsToRemove = new List<RTLogicConstraint>();
            foreach (var logicPinKeyValue in logicPinsToUpdate)
            {
                var blockToRead = logicPinKeyValue.Key;

                // While inferring, write-whilst-reading constraints are switched off and reading
                // constraints on; this is reversed once the values are extracted.
                blockToRead.ToggleWriteWhilstReadingConstraints(false);
                blockToRead.ToggleReadingConstraints(true);

                blockToRead.PickDefaultState();

                if (!hwIfScansDisabled)
                {
                    var failedReads = ReadInputsAndAddConstraints(logicPinKeyValue.Key, logicPinKeyValue.Value, bus,
                        constraintsToRemove);

                    InferAndSetBusValue(logicPinKeyValue, bus, failedReads, valueBuilder, busReadValueBuilder);
                }

                foreach (var constraint in constraintsToRemove)
                {
                    blockToRead.RemoveConstraint(constraint);
                }

                blockToRead.ToggleReadingConstraints(false);
                blockToRead.ToggleWriteWhilstReadingConstraints(true);
            }

            return valueBuilder;
        }

        /// <summary>
        /// The capture/update sequence: cached setup is applied, external hardware data is read and
        /// preloaded, the JTAG chain is scanned, and the new external hardware state is applied
        /// last.
        /// </summary>
        private void JtagAndExternalHardwareScan(FileLocation location)
        {
            m_jtag.CheckJtagAccess();
            // ValidateOperation may refuse the access with this operation text before anything is
            // scanned.
            m_jtag.ValidateOperation("access the JTAG chain using the 'SET' statement");

            DoScanSetup(location);
            CheckForInvalidScans();

            // Gather read inputs from test chain
            ReadExternalHardware();

            // Write next write data from pre-loaded buffer
            PreloadWriteExternalHardware();

            // Do actual scan and write data to the chain
            ScanJtagChain();

            WriteExternalHardware();
        }

        private void UpdateWaveformScanCounts()
        {
            m_jtag.UpdateWaveformScanCounts();
        }

        private void SaveWaveformData(FileLocation location)
        {
            m_jtag.SaveWaveformData(location, m_lastPioRead);
            // Cleared after every save so the same PIO read is not saved twice.
            m_lastPioRead = new XJInteger.IntValue();
        }

        /// <summary>
        /// ORs one bit per matching PIO statement, with pin numbers counted from 1. For example,
        /// pins 1 and 3 give mask 0b101 = 5.
        /// </summary>
        private uint GetPioMask(IEnumerable<SetStatement> sets, SetAccessType type)
        {
            uint Mask(int pin) => ((uint) 1 << (pin - 1));
            return sets.Where((s) => s.Bus == null && s.Type == type).Select((s) => Mask((int) s.PioPin))
                       .Aggregate(0U, (x, y) => x | y);
        }

        /// <summary>
        /// Sets up every bus write and every change-to-input on the line. Returns true if any was
        /// present, which means a scan is needed to apply them.
        /// </summary>
        private bool SetupFinalWritesAndInputs(IEnumerable<SetStatement> sets, FileLocation location)
        {
            var finalSetupPerformed = false;
            
            foreach (var stmt in sets.Where((s) => s.IsBusWrite))
            {
                if (stmt.Type == SetAccessType.Write)
                {
                    SetupBusToWrite(stmt.Bus, stmt.Range, stmt.Value, location);
                }
                else
                {
                    ChangeBusToInput(stmt.Bus, stmt.Range, location);
                }

                finalSetupPerformed = true;
            }

            return finalSetupPerformed;
        }

        /// <summary>
        /// Orders the accesses so that each read is captured before the same line's writes take
        /// effect. PIO and JTAG or external hardware may both read and write; each combination gets
        /// its own order. The result holds only PIO read values, in statement order.
        /// </summary>
        private List<XJInteger.IntValue> PerformCaptureAndUpdateScans(IEnumerable<SetStatement> sets, FileLocation location)
        {
            var requireJtagOrExternalRead = sets.Any(s => s.IsBusRead);
            var requireJtagOrExternalWrite = sets.Any(s => s.IsBusWrite);
            var jtagOrExternalScanMixedReadAndWrite = requireJtagOrExternalRead & requireJtagOrExternalWrite;

            var pioRead = sets.Any(s => s.IsPioRead);
            var pioWrite = sets.Any(s => s.IsPioWrite);
            // For example, a line that reads and writes PIO but only reads JTAG scans first, then
            // does one PIO access that drives and reads, and then scans again only if JTAG writes
            // exist.
            var pioMixedReadAndWrite = pioRead & pioWrite;

            List<XJInteger.IntValue> readResults = null; // Initialise only if we actually finish with some data

            if (jtagOrExternalScanMixedReadAndWrite)
            {
                // When JTAG or external hardware both reads and writes, PIO is read before the
                // scan and written after it, so PIO reads see the state before this line's
                // changes.
                if (pioRead)
                {
                    readResults = PerformPioRead(sets);
                }
                
                // The scan is forced because read setup is already pending from AnalyseReadSetup,
                // even if the write setup found nothing to change.
                PerformJtagAndExternalHardwareReadWrite(sets, location, true);
                
                if (pioWrite)
                {
                    PerformPioWrite(sets);
                }
            }
            else if (pioMixedReadAndWrite)
            {
                if (requireJtagOrExternalRead)
                {
                    JtagAndExternalHardwareScan(location);
                }

                readResults = PerformPioReadWrite(sets);
                
                if (requireJtagOrExternalWrite)
                {
                    PerformJtagAndExternalHardwareReadWrite(sets, location, false);
                }
            }
            else
            {
                // No mixed access: any PIO read comes first, then either a read scan or a write
                // scan, then any PIO write.
                if (pioRead)
                {
                    readResults = PerformPioRead(sets);
                }

                if (requireJtagOrExternalRead)
                {
                    JtagAndExternalHardwareScan(location);
                }
                else if (requireJtagOrExternalWrite)
                {
                    PerformJtagAndExternalHardwareReadWrite(sets, location, false);
                }

                if (pioWrite)
                {
                    PerformPioWrite(sets);
                }
            }

            // Never returns null, so GetBusReturnValues can index it.
            return readResults ?? new List<XJInteger.IntValue>();
        }

        private List<XJInteger.IntValue> PerformPioRead(IEnumerable<SetStatement> sets)
        {
            // A read with no drive values set, so PIO outputs are left as they are.
            m_lastPioRead = m_targetJtag.PioAccessReadWrite(new PioDriveValues(), true);
            return ExtractPioReturnValues(sets, m_lastPioRead);
        }

        /// <summary>
        /// Returns one single-bit value per PIO read statement, in statement order. Pin numbers are
        /// counted from 1, so pin 3 takes bit 2 of the read.
        /// </summary>
        private List<XJInteger.IntValue> ExtractPioReturnValues(IEnumerable<SetStatement> sets, XJInteger.IntValue pioRead)
        {
            var pioReadList = new List<XJInteger.IntValue>();
            foreach (var stmt in sets.Where((s) => s.IsPioRead))
            {
                pioReadList.Add(pioRead.Select(new BitRange(new XJInteger.IntValue((uint) stmt.PioPin - 1))));
            }

            return pioReadList;
        }

        /// <summary>
        /// Sets up final writes and inputs, then scans if the caller needs a read scan or the setup
        /// found something to apply.
        /// </summary>
        private void PerformJtagAndExternalHardwareReadWrite(IEnumerable<SetStatement> sets, FileLocation location, bool readScanRequired)
        {
            var finalWriteSetupRequiresScan = SetupFinalWritesAndInputs(sets, location);

            if (readScanRequired || finalWriteSetupRequiresScan)
            {
                JtagAndExternalHardwareScan(location);
            }
        }

        private void PerformPioWrite(IEnumerable<SetStatement> sets)
        {
            var pioValues = GetPioWriteDriveValues(sets);
            m_targetJtag.PioAccessReadWrite(pioValues, false);
        }

        /// <summary>
        /// Each write statement drives its pin low for a zero value and high for any other value;
        /// every other PIO statement turns its pin into an input.
        /// </summary>
        private PioDriveValues GetPioWriteDriveValues(IEnumerable<SetStatement> sets)
        {
            // PIO setup
            var pioValues = new PioDriveValues();

            foreach (var stmt in sets.Where((s) => s.IsPioWrite))
            {
                if (stmt.Type == SetAccessType.Write)
                {
                    if (stmt.Value.IsZero)
                    {
                        pioValues.SetPinLow(stmt.PioPin);
                    }
                    else
                    {
                        pioValues.SetPinHigh(stmt.PioPin);
                    }
                }
                else
                {
                    pioValues.SetPinInput(stmt.PioPin);
                }
            }

            return pioValues;
        }

        /// <summary>
        /// A single PIO access that applies the drive values and reads back only if some statement
        /// asked for a read.
        /// </summary>
        private List<XJInteger.IntValue> PerformPioReadWrite(IEnumerable<SetStatement> sets)
        {
            var someReadsSpecified = sets.Any((s) => s.IsPioRead);
            var pioValues = GetPioWriteDriveValues(sets);

            m_lastPioRead = m_targetJtag.PioAccessReadWrite(pioValues, someReadsSpecified);
            
            return ExtractPioReturnValues(sets, m_lastPioRead);
        }

        /// <summary>
        /// Walks read statements in order. Bus reads are resolved now through GetBusReadValue, and
        /// PIO reads take the next entry of pioReturnList, whose order matches because
        /// ExtractPioReturnValues walks the same statements.
        /// </summary>
        private IEnumerable<XJInteger.IntValue> GetBusReturnValues(IEnumerable<SetStatement> sets, List<XJInteger.IntValue> pioReturnList)
        {
            var pioCount = 0;
            var returnList = new List<XJInteger.IntValue>();
            foreach (var stmt in sets.Where((s) => s.IsRead))
            {
                if (stmt.Bus != null)
                {
                    returnList.Add(GetBusReadValue(stmt.Bus, stmt.Range));
                }
                else
                {
                    returnList.Add(pioReturnList[pioCount++]);
                }
            }

            ClearExternalHardwareCache();

            // In simulation the values were not really read, so nothing is returned.
            return m_jtag.Chain.HardwareAccessEnabled ? returnList : Enumerable.Empty<XJInteger.IntValue>();
        }

        /// <summary>
        /// The setup scan happens only when read setup changed a pin or block state.
        /// </summary>
        private void ScanReadSetupJtagChain()
        {
            if (m_jtag.Chain.DirChangeRequired)
            {
                m_jtag.Chain.DoSetupScan();
            }
        }

        private void ScanReadSetupExternalHardware()
        {
            PreloadWriteExternalHardware();

            WriteExternalHardware();
        }

        private void ScanJtagChain()
        {
            m_jtag.Chain.Scan();
        }

        /// <summary>
        /// Only boards whose state machine needs a read are read, updating their cached input data.
        /// </summary>
        private void ReadExternalHardware()
        {
            // Update cached data
            foreach (var testDevice in m_jtag.ExternalComponents)
            {
                if (testDevice.Board.ExternalHardware.ReadState ==
                    ExternalHardwareStateMachine.ReadingState.ReadRequired)
                {
                    testDevice.Board.ExternalHardware.Read();
                }
            }
        }

        /// <summary>
        /// Loads the next write data only for boards whose state says new write data is waiting.
        /// </summary>
        private void PreloadWriteExternalHardware()
        {
            foreach (var testDevice in m_jtag.ExternalComponents)
            {
                var board = testDevice.Board;
                var circuit = board.ExternalHardware;
                if (circuit.State == ExternalHardwareStateMachine.HardwareState.NextWriteData)
                {
                    circuit.PreloadData();
                }
            }
        }

        /// <summary>
        /// Applies changes only on boards whose state machine asks for it.
        /// </summary>
        private void WriteExternalHardware()
        {
            foreach (var testDevice in m_jtag.ExternalComponents)
            {
                var hardware = testDevice.Board.ExternalHardware;
                if (hardware.State == ExternalHardwareStateMachine.HardwareState.ApplyChangesRequired)
                {
                    hardware.ApplyChanges();
                }
            }
        }

        private void ClearExternalHardwareCache()
        {
            foreach (var testDevice in m_jtag.ExternalComponents)
            {
                testDevice.Board.ExternalHardware.ClearReadCache();
            }
        }

        /// <summary>
        /// Applies every cached setup record to the pins and logic blocks, in order. Direction pins
        /// are written first and propagated to blocks. Then each record's logic is solved with
        /// backtracking, and the committed pin changes are written. On error the changed flags are
        /// reset; the cache is always cleared.
        /// </summary>
        private void DoScanSetup(FileLocation location)
        {
            var foundInStates = false;

            // Holds every net of every cached bus, but only when some record has blocks to update.
            // The solver uses it to skip nets that the SET line drives or reads directly.
            var netsSetDirectly = new HashSet<RTNet>();

            try
            {
                foreach (var line in m_setStmtLineInfo)
                {
                    // set dir pins
                    foreach (var pin in line.DirPinsToUpdate)
                    {
                        // Writing a pin may add constraints to other blocks on its net and
                        // register them in the record's block list, so they are solved below.
                        WritePin(line.Bus, pin.Pin, pin.BusBit, pin.Value, line.BlocksToUpdate);
                    }

                    if (line.BlocksToUpdate.Count > 0) foundInStates = true;
                }

                if (foundInStates)
                {
                    foreach (var line in m_setStmtLineInfo)
                    {
                        foreach (var pin in line.Bus)
                        {
                            if (pin != null && !netsSetDirectly.Contains(pin.Net)) netsSetDirectly.Add(pin.Net);
                        }
                    }
                }

                // Pins on nets with direction-control logic are written after the direction pins.
                // Each block on the pin's net also gets a constraint with the same level.
                foreach (var line in m_setStmtLineInfo)
                {
                    foreach (var pin in line.PinsToUpdate)
                    {
                        // set other pins
                        WritePin(line.Bus, pin.Pin, pin.BusBit, pin.Value, line.BlocksToUpdate);
                        var linePin = pin.Pin;

                        if (linePin.Net.LogicBlocks.Count > 0)
                        {
                            foreach (var block in linePin.Net.LogicBlocks)
                            {
                                var lineNode = block.GetRTNode(linePin.Net);
                                var rtConstraint =
                                    new RTLogicConstraint(
                                        lineNode, pin.Value ? DriveValue.OutputHigh : DriveValue.OutputLow, false, false,
                                        FileLocation.Empty);
                                rtConstraint.BusAndBit = RuntimeBusAndBitString(line.Bus, pin.BusBit);
                                block.AddConstraint(rtConstraint);
                            }
                        }
                    }
                }

                // Find correct states for all blocks being changed.
                var len = m_setStmtLineInfo.Count;
                // setStateNums[i] holds the solver state index last used for record i;
                // SolveLogicForStmt asks for the next one.
                var setStateNums = new int[len];
                var backOutData = new LogicBackoutData[len];

                //Backtrack to solve. 
                int i = 0;
                string errorMessage = null;
                var totalBackOuts = 0;
                // Backtracking: records without blocks are stepped over. When record i has no
                // further state, its constraints are backed out, its index resets to start over,
                // and the previous record with blocks is backed out so it tries its next state.
                while (i < len)
                {
                    var lineInfo = m_setStmtLineInfo[i];

                    if (lineInfo.BlocksToUpdate.Count == 0)
                    {
                        i++;
                    }
                    else
                    {
                        backOutData[i] = new LogicBackoutData();
                        if (SolveLogicForStmt(i, backOutData[i], lineInfo, setStateNums, netsSetDirectly, out var backOutsForStatement))
                        {
                            //Next stmt!
                            i++;
                            totalBackOuts += backOutsForStatement;
                        }
                        else
                        {
                            // Keeps the most recent non-null solver message, so the final error
                            // explains the last failure seen.
                            var lineErrorMessage = backOutData[i].ErrorMessage;
                            if (lineErrorMessage != null) errorMessage = lineErrorMessage;

                            BackOutLogicInStmt(backOutData[i]);
                            // SolveLogicForStmt leaves -1 after a failure, so this gives 0 and the
                            // next attempt starts again from state 1.
                            setStateNums[i]++;

                            // Roll back to the previous stmt that has blocks to update.
                            i--;
                            for (; i >= 0 && m_setStmtLineInfo[i].BlocksToUpdate.Count == 0; i--)
                            {
                            }

                            // Backing out the previous record's constraints makes it re-solve from
                            // its next state on the following pass.
                            if (i >= 0) BackOutLogicInStmt(backOutData[i]);
                        }

                        // Falling back past the first record with blocks means no combination of
                        // states works, so the line fails.
                        if (i < 0)
                        {
                            throw new XJEaseRuntimeException(errorMessage);
                        }
                    }
                }

                // We've solved all lines. Apply the changes
                for (var line = 0; line < len; line++)
                {
                    // A null entry belongs to a record without blocks, which has nothing to
                    // commit.
                    var lineBackOutData = backOutData[line];
                    if (lineBackOutData != null)
                    {
                        // Committed pin disables are applied first, then pin writes, then
                        // compatibility checks for nets driven by blocks.
                        foreach (var pin in lineBackOutData.CommittedPinsToDisable.Keys)
                        {
                            var lineInfo = lineBackOutData.CommittedPinsToDisable[pin];
                            SetIoStateLogic(pin, false, lineInfo.Bus, lineInfo.Bits, lineInfo.Node);
                        }

                        foreach (var pin in lineBackOutData.CommittedPinsToUpdate)
                        {
                            WritePinLogic(pin.Key, pin.Value);
                        }
                        foreach (var v in lineBackOutData.CommittedOutputBlockData)
                        {
                            m_jtag.Chain.EnsureLogicOutputCompatible(v.Net, v.DriveVal, v.RelevantComp);
                        }
                    }
                }

                if (ShowLogicDebugData)
                {
                    ShowOverriddenConstraints(location);
                    // Only reports attempts when backtracking happened. For example, 2 back-outs
                    // print 3 attempts.
                    if (totalBackOuts > 0)
                        m_io.PrintDebug(
                            $"\r\n{location}: Found suitable logic drive values in {totalBackOuts + 1} attempt(s).\r\n");
                }

                // Marks every block's constraints as scanned, so override reporting on later lines
                // ignores them.
                foreach (var rtBlockToTick in m_jtag.Chain.Circuit.LogicBlocks)
                {
                    rtBlockToTick.SetConstraintsAsScanned();
                }
            }
            catch (XJEaseRuntimeException)
            {
                // The changed flags are reset so a failed line leaves no pending direction change
                // for the next scan.
                m_jtag.Chain.ResetChangedFlags();
                throw;
            }
            finally
            {
                m_setStmtLineInfo.Clear();
            }
        }

        /// <summary>
        /// Drives one bus bit through a JTAG or controllable pin, then pushes the new level onto
        /// every logic block on the net. Returns whether the pin's enable or output changed.
        /// </summary>
        private bool WritePin(RuntimeBus bus, IActivePin pin, int busBit, bool driveValue, Dictionary<RTLogicBlock, BlockUpdateType> newBlocksToUpdate)
        {
            var changedStateOf = false;

            Trace.Assert(pin.IsOutputCapable);
            // A pin that is not ready for output cannot take the write; the message names the bus
            // bit, net and pin.
            if (!pin.IsOutputReady)
            {
                var cct = m_jtag.Chain.Circuit;
                var displayNet = $"(net {bus.Nets[busBit].DisplayName})";
                var displayPin = $"driver pin {pin.DisplayName} is not available";
                var debugDisplayText = bus.GetDebugDisplayText(cct, busBit);
                var msg = $"Unable to drive {debugDisplayText} {displayNet} - {displayPin}.";
                throw new XJEaseRuntimeException(msg);
            }

            CheckForTrstConstant(pin, driveValue);

            if (pin is RTPin rtPin && rtPin.ScanCellC == rtPin.ScanCellO && rtPin.ScanCellC != null)
            {
                // Controlled outputs are written in the scan together - but we need to check OE is enabled first before
                // we set the pin to output high.
                if (SetOutputState(pin, driveValue, bus, busBit)) changedStateOf = true;
                // To cater for bidir controlled pins, we also need to enable it.
                if (SetIoState(pin, true, bus, busBit)) changedStateOf = true;
            }
            else
            {
                if (!pin.IsBufferPin)
                {
                    if (SetIoState(pin, true, bus, busBit)) changedStateOf = true;
                }

                if (SetOutputState(pin, driveValue, bus, busBit)) changedStateOf = true;
            }
            
            // Other blocks are only updated if the pin really changed. A block left with no valid
            // row fails the write immediately rather than during solving.
            if (changedStateOf)
            {
                var backoutData = new LogicBackoutData();
                var busBits = new List<int> { busBit };
                RTLogicBlock lockBlock = null;

                UpdateConstraintsOnOtherBlockInputs(bus, busBits, pin.Net, driveValue, null, newBlocksToUpdate,
                    backoutData, false, ref lockBlock);

                if (lockBlock != null)
                {
                    var errorMessage = GenerateNoValidStateErrorText(bus, lockBlock, busBits, false);
                    throw new XJEaseRuntimeException(errorMessage);
                }

                UpdateConstraintsOnOtherBlockOutputs(bus, pin.Net, busBits, null, driveValue, newBlocksToUpdate,
                    backoutData, false);
                // Commits the new block constraints so later back-outs in DoScanSetup do not
                // remove them.
                backoutData.CommitData();
            }

            return changedStateOf;
        }

        /// <summary>
        /// Throws when the net is held constant by the TRST sequence and value is the opposite
        /// level. For example, a constant OutputHigh net with value false fails, while value true
        /// passes.
        /// </summary>
        public static void CheckForTrstConstant(IActivePin pin, bool value)
        {
            // Does setting this value to 'value' mean that TRST is going to refuse to let us drive it because its
            // state is already set in stone to the opposite?
            if (pin.Net.IsConstantNet && pin.Net.ConstantValueSourcePriority == ConstProviderPriority.TrstSequence)
            {
                if (pin.Net.ConstantValue == DriveValue.OutputHigh && !value ||
                    pin.Net.ConstantValue == DriveValue.OutputLow && value)
                {
                    var test = value ? DriveValue.OutputHigh : DriveValue.OutputLow;
                    var msg =
                        $"Unable to drive pin {pin.DisplayName} to {test.GetDescription()} because this would conflict with the value set on net {pin.Net} by the TRST sequence.";
                    throw new XJEaseRuntimeException(msg);
                }
            }
        }

        /// <summary>
        /// Throws unless bit can be read. The net must have a current input; block inputs pass; a
        /// pin input the bus may not use needs another input outside the test device.
        /// </summary>
        private void VerifyForRead(RuntimeBus bus, RTComponent testDevice, int bit)
        {
            var net = bus[bit]?.Net;

            if (net == null || net.CurrentInput == null)
            {
                var msg = "Cannot read " + bus.GetDisplayTextPinFirst(bit) + ": " + GetInaccessibleReason(bus[bit], true);
                throw new XJEaseRuntimeException(msg);
            }

            if (net.CurrentInput.IsBlock) return;

            var netSrc = net.CurrentInput.Pin;

            if (!bus.CanUseJtagPin(netSrc))
            {
                // Before failing, the net is printed with pin types and JTAG details so the user
                // can see why no other input qualifies.
                var jtagDriver = net.PickNextInput(testDevice.Singleton());

                if (jtagDriver == null)
                {
                    var netFormatter = new MELMELIA.Runtime.Output.PlainTextNetFormatter
                        {DisplayPinType = true, DisplayPinJtagInfo = true};
                    m_io.PrintText("{0}\r\n", new object[] {netFormatter.Format(net, false)});
                    throw new XJEaseRuntimeException("Cannot read " + bus.GetDisplayTextPinFirst(bit) +
                                                     ". The net can only be read by the current test device.");
                }
            }
        }

        /// <summary>
        /// Applies a committed write made through logic to its pin, using the same order rules as
        /// WritePin. Return values are discarded because the change was already checked by
        /// TestWritePinLogic.
        /// </summary>
        private void WritePinLogic(IActivePin pin, LogicPinWriteData data)
        {
            Trace.Assert(pin.IsOutputCapable);
            if (!pin.IsOutputReady)
            {
                throw new XJEaseRuntimeException(string.Format(
                    "Unable to drive {0} through logic - driver pin {1} on net {2} is not available.", data.Bus,
                    pin.DisplayName, pin.Net.DisplayName));
            }

            CheckForTrstConstant(pin, data.Value);

            if (pin is RTPin rtPin && rtPin.ScanCellC == rtPin.ScanCellO && rtPin.ScanCellC != null)
            {
                // Controlled outputs are written in the scan together - but we need to check OE is enabled first before
                // we set the pin to output high
                _ = SetOutputStateLogic(pin, data.Value, data.Bus, data.Bits, data.Node);
                // To cater for bidir controlled pins, we also need to enable it.
                _ = SetIoStateLogic(pin, true, data.Bus, data.Bits, data.Node);
            }
            else
            {
                if (!pin.IsBufferPin) _ = SetIoStateLogic(pin, true, data.Bus, data.Bits, data.Node);
                _ = SetOutputStateLogic(pin, data.Value, data.Bus, data.Bits, data.Node);
            }
        }

        /// <summary>
        /// Same checks and order as WritePinLogic, but it only asks what the pin would do and does
        /// not change it. If a change would happen, or forceUpdate is set, the value is propagated
        /// to other blocks on the net; a block left with no rows is returned through
        /// zeroStateBlock.
        /// </summary>
        private bool TestWritePinLogic(IActivePin pin, LogicPinWriteData data,
            Dictionary<RTLogicBlock, BlockUpdateType> newBlocksToUpdate, LogicBackoutData backoutData,
            ref RTLogicBlock zeroStateBlock, bool forceUpdate)
        {
            Trace.Assert(pin.IsOutputCapable);
            if (!pin.IsOutputReady)
            {
                throw new XJEaseRuntimeException(string.Format(
                    "Unable to drive {0} through logic - driver pin {1} on net {2} is not available.", data.Bus,
                    pin.DisplayName, pin.Net.DisplayName));
            }

            CheckForTrstConstant(pin, data.Value);

            var changed = false;

            // See notes in writePin
            if (pin is RTPin rtPin && rtPin.ScanCellC == rtPin.ScanCellO && rtPin.ScanCellC != null)
            {
                if (TestSetOutputStateLogic(pin, data.Value)) changed = true;
                if (TestSetIoStateLogic(pin, true)) changed = true;
            }
            else
            {
                if (!pin.IsBufferPin)
                {
                    if (TestSetIoStateLogic(pin, true)) changed = true;
                }

                if (TestSetOutputStateLogic(pin, data.Value)) changed = true;
            }

            if (changed || forceUpdate)
            {
                UpdateConstraintsOnOtherBlockInputs(data.Bus, data.Bits, pin.Net, data.Value, data.Block,
                    newBlocksToUpdate, backoutData, data.IsReading, ref zeroStateBlock);
            }

            return changed;
        }

        /// <summary>
        /// Enables or disables the pin. A conflict is rethrown with the bus bit, the pin and, for a
        /// common control cell, every pin that shares it.
        /// </summary>
        private bool SetIoState(IActivePin pin, bool enable, RuntimeBus bus, int pinNum)
        {
            try
            {
                return pin.SetEnable(enable);
            }
            catch (PinConflictException ex)
            {
                var faultText = new StringBuilder();
                var testDevice = bus.Component;
                var cct = m_jtag.Chain.Circuit;
                faultText.AppendFormat("Attempting to both enable and disable {0}({1}).", bus.GetDisplayTextBitFirst(pinNum), cct.GetDisplayPin(pin).DisplayName);
                if (pin is RTPin rtPin)
                {
                    if (rtPin.ScanCellC.IsCommonControl)
                    {
                        faultText.AppendLine();
                        faultText.AppendLine("Common control cell applies to:");
                        foreach (var controlledPin in rtPin.ScanCellC.ControlledPins)
                        {
                            faultText.AppendLine(cct.GetDisplayPin(controlledPin).DisplayName);
                        }
                    }
                }

                throw new PinConflictException(faultText.ToString(), ex);
            }
        }

        /// <summary>
        /// Same as SetIoState, but the message describes a change made through a logic block and
        /// lists the bus bits and the block node.
        /// </summary>
        private bool SetIoStateLogic(IActivePin pin, bool enable, RuntimeBus bus, ICollection<int> busBits, RTLogicBlockNode node)
        {
            try
            {
                return pin.SetEnable(enable);
            }
            catch (PinConflictException ex)
            {
                var faultText = new StringBuilder();
                faultText.AppendFormat(
                    "There was a conflict whilst updating {0} through a block of logic." +
                    "\r\nAttempting to both enable and disable logic pin (net) {1} ({2}).",
                    bus.GetDisplayTextBitAndPinList(busBits), node.DisplayName, node.RelevantNet.DisplayName);

                if (pin is RTPin rtPin)
                {
                    if (rtPin.ScanCellC.IsCommonControl)
                    {
                        var cct = m_jtag.Chain.Circuit;
                        faultText.AppendLine();
                        faultText.AppendLine("Common control cell applies to:");
                        foreach (var controlledPin in rtPin.ScanCellC.ControlledPins)
                        {
                            faultText.AppendLine(cct.GetDisplayPin(controlledPin).DisplayName);
                        }
                    }
                }

                throw new PinConflictException(faultText.ToString(), ex);
            }
        }

        private bool TestSetIoStateLogic(IActivePin pin, bool enable)
        {
            // We only want to simulate setenable, not actually change the value
            return pin.WhatWouldSetEnableReturn(enable);
        }

        /// <summary>
        /// Sets the output level as seen by the bus's test device. A conflict means the same line
        /// asked for both high and low.
        /// </summary>
        private bool SetOutputState(IActivePin pin, bool state, RuntimeBus bus, int pinNum)
        {
            var testDevice = bus.Component;
            try
            {
                return pin.SetCompatibleOutput(state, testDevice);
            }
            catch (PinConflictException ex)
            {
                throw new PinConflictException("Attempting to set " + bus.GetDisplayTextBitFirst(pinNum) + " to both high and low.", ex);
            }
        }

        private bool TestSetOutputStateLogic(IActivePin pin, bool state)
        {
            return pin.WhatWouldSetOutputReturn(state);
        }

        /// <summary>
        /// Logic-path version of SetOutputState. The message says whether the pin is on external
        /// hardware or JTAG.
        /// </summary>
        private bool SetOutputStateLogic(IActivePin pin, bool state, RuntimeBus bus, ICollection<int> busBits, RTLogicBlockNode node)
        {
            var testDevice = bus.Component;
            try
            {
                return pin.SetCompatibleOutput(state, testDevice);
            }
            catch (PinConflictException ex)
            {
                var cct = m_jtag.Chain.Circuit;
                throw new PinConflictException(
                    string.Format(
                        "There was a conflict whilst updating {0} through a block of logic." +
                        "\r\nAttempting to set logic pin (net) {1} ({2}) through {3} pin '{4}' to both high and low.",
                        bus.GetDisplayTextBitAndPinList(busBits), node.DisplayName,
                        node.RelevantNet.DisplayName,
                        pin.Component.Board.IsExternalHardware ? "externally driven" : "JTAG",
                        cct.GetDisplayPin(pin).DisplayName),
                    ex);
            }
        }

        /// <summary>
        /// Tries to solve record currStmtPart from the state after the one it used last. On success
        /// the new index is stored and the backout data is committed; on failure the index becomes
        /// -1.
        /// </summary>
        private bool SolveLogicForStmt(int currStmtPart, LogicBackoutData backoutData, CachedSetStmtLineInfo stmtInfo, int[] currStateNos,
                                    HashSet<RTNet> busNets, out int numberOfBackouts)
        {
            var blocksToUpdate = stmtInfo.BlocksToUpdate;
            var stateNo = currStateNos[currStmtPart];
            var result = false;

            
            var bus = stmtInfo.Bus;
            // The bus decides which blocks this record really updates, which may differ from the
            // cached list.
            var realBlocksToUpdate = bus.DetermineBlocksToUpdate(stmtInfo);

            foreach (var block in realBlocksToUpdate.Keys)
            {
                // A block with no rows gets one chance to free rows; if it is still empty,
                // ChooseDefaultState throws with that block's constraints.
                if (block.ConstrainedNumTTRows == 0)
                {
                    block.TryToMakeRowsAvailable();
                    if (block.ConstrainedNumTTRows == 0)
                    {
                        var busBits = realBlocksToUpdate[block].Bits;
                        ChooseDefaultState(bus, block, busBits, stmtInfo.IsReading);
                    }
                }
            }

            var logicTracker = new XJEaseLogicTracker(realBlocksToUpdate, blocksToUpdate, this,
                m_io.Output, stmtInfo.IsReading, bus, busNets);

            result = logicTracker.FindState(stateNo + 1, backoutData, out numberOfBackouts);

            if (!result)
            {
                currStateNos[currStmtPart] = -1;
            }
            else
            {
                currStateNos[currStmtPart] = stateNo + 1;
                backoutData.CommitData();
            }

            return result;
        }

        /// <summary>
        /// Throws when the block has no valid row; otherwise picks its default row so
        /// CurrentNodeStates is up to date.
        /// </summary>
        internal void ChooseDefaultState(RuntimeBus bus, RTLogicBlock block, List<int> busBits, bool isReading)
        {
            if (block.ConstrainedNumTTRows == 0)
            {
                var errorMessage = GenerateNoValidStateErrorText(bus, block, busBits, isReading);
                throw new XJEaseRuntimeException(errorMessage);
            }

            block.PickDefaultState();
        }

        /// <summary>
        /// Removes only the constraints committed for this record; other records keep theirs.
        /// </summary>
        private void BackOutLogicInStmt(LogicBackoutData backOutData)
        {
            foreach (var kvp in backOutData.CommittedBlockConstraints)
            {
                kvp.Key.RemoveConstraint(kvp.Value);
            }

            if (ShowDebugData)
            {
                m_io.PrintDebug("Logic device setup: backing out logic state due to conflicts between blocks. Attempting another solution...\r\n");
            }
        }

        /// <summary>
        /// Adds temporary constraints for every value that can be observed around blockToRead, then
        /// checks each node that outputs or is high impedance. Nodes with no readable pin are
        /// returned, so errors can list them. Every added constraint goes into tempConstraints so
        /// the caller can remove it.
        /// </summary>
        private List<RTLogicBlockNode> ReadInputsAndAddConstraints(RTLogicBlock blockToRead, Dictionary<int, int> busVarCollection, RuntimeBus bus, List<RTLogicConstraint> tempConstraints)
        {
            var changedSomething = false;
            var failedReads = new List<RTLogicBlockNode>();

            // Populate input nets for the block
            var testDevice = bus.Component;
            foreach (var node in blockToRead.Nodes)
            {
                // The first pass only covers nodes that cannot drive, which are the block's
                // inputs.
                if (node.IsOutputCapable) continue;

                var nSet = node.RelevantNet;
                var nodeSrc = nSet.CurrentInput?.Pin;
                if (nodeSrc != null && !nodeSrc.CanAccess())
                {
                    nodeSrc = null;
                }

                var nodeDrv = nSet.CurrentDriver?.Pin;
                if (nodeDrv != null && !nodeDrv.CanAccess())
                {
                    nodeDrv = null;
                }

                var readFromOutput = false;

                // Try to read whilst node is outputting if possible
                if (nodeDrv != null && nodeDrv.IsTristateOutputPin && nodeDrv.IsEnabled)
                {
                    // The driving pin's own value is not used if a cleared write-whilst-read
                    // constraint exists on the node, or if the captured value differs from what
                    // the pin drives.
                    var doNorOpRead = false;

                    // but not if we'll read something invalid because it's part of a write whilst reading chain.
                    foreach (var constraint in blockToRead.ClearedWriteWhilstReadConstraints)
                    {
                        if (constraint.Node == node)
                        {
                            doNorOpRead = true;
                        }
                    }
                    try
                    {
                        // A failed read leaves doNorOpRead unchanged; a CircuitException also
                        // leaves the output value available.
                        var result = nodeDrv.Read(out bool val);
                        if (!result)
                        {
                            // Does the output match what we read
                            var readVal = nodeDrv.ReadOutput();
                            if (val != readVal)
                                doNorOpRead = true;
                        }

                    }
                    catch (CircuitException)
                    {
                    }

                    if (!doNorOpRead)
                    {
                        readFromOutput = true;
                        changedSomething = nodeDrv.ReadOutput();
                    }
                }

                // Otherwise the net's input pin is read, but only if its scan cell index lies
                // inside the boundary length of the last scan. The read value is held in
                // changedSomething.
                if (!readFromOutput && nodeSrc != null)
                {
                    if (nodeSrc.IsInputReady || nodeSrc.IsOutputReady && nodeSrc.IsSelfMonitoringOutput)
                    {
                        var rtComp = nodeSrc.Component;
                        if (nodeSrc is RTPin rtPin)
                        {
                            var pinIndex = rtPin.ScanCellI?.Index ?? rtPin.ScanCellO.Index;
                            if (pinIndex < rtComp.LastBoundaryLength)
                            {
                                // When the input read fails but the pin has an output cell, the
                                // driven value is used instead.
                                if (nodeSrc.Read(out changedSomething))
                                {
                                    if (rtPin.ScanCellO != null)
                                    {
                                        changedSomething = nodeSrc.ReadOutput();
                                        readFromOutput = true;
                                    }
                                }
                                else
                                {
                                    readFromOutput = true;
                                }
                            }
                        }
                        else if (nodeSrc.IsInputCapable)
                        {
                            readFromOutput = true;
                        }
                    }
                }

                if (readFromOutput)
                {
                    // The observed level is fixed on the node. AddConstraint returning false adds
                    // nothing to remove later.
                    var ttVal = changedSomething ? DriveValue.OutputHigh : DriveValue.OutputLow;
                    var rtConstraint = new RTLogicConstraint(node, ttVal, false, false, FileLocation.Empty);
                    if (blockToRead.AddConstraint(rtConstraint))
                    {
                        tempConstraints.Add(rtConstraint);
                    }
                }
            }

            // Evaluate the block's new default state post-read of input nets
            blockToRead.PickDefaultState();

            // Find out what's going to happen with the nets we can't read directly
            foreach (var node in blockToRead.Nodes)
            {
                // The second pass only covers nodes the block outputs or holds at high impedance
                // under the new default row.
                var nodeState = blockToRead.CurrentNodeStates[node.NodeIndex];
                if (!nodeState.IsActiveOutput() && (nodeState != TTPinVal.OutputHighImp)) continue;

                var nSet = node.RelevantNet;

                var nodeSrc = nSet.CurrentInput?.Pin;
                nodeSrc = nodeSrc ?? FindInputPin(nSet, testDevice);

                // A node whose net has no accessible input-capable or self-monitoring pin cannot
                // be read, so it is recorded and skipped.
                if (nodeSrc == null || !(nodeSrc.IsInputCapable || nodeSrc.IsSelfMonitoringOutput) ||
                    !nodeSrc.CanAccess())
                {
                    failedReads.Add(node);
                    continue;
                }

                // Can read nodeSrc directly.
                if (nodeSrc.Read(out changedSomething))
                {
                    // A true result from Read means the pin gave no data. The message says either
                    // that the pin is outputting or that the block might not be driving.
                    var displayNet = bus.GetDisplayTextBitAndPinList(busVarCollection.Keys);
                    var debugText = new StringBuilder("Cannot read " + displayNet + " through logic block.\r\n");

                    if (blockToRead.CurrentNodeStates[node.NodeIndex].IsActiveOutput())
                    {
                        debugText.Append(
                            $"The input pin for net {nSet.DisplayName} is a bidir pin which is currently outputting and cannot be read:\r\n{nodeSrc.DisplayName}");
                    }
                    else
                    {
                        var mightOrIsArePart = blockToRead.ConstrainedNumTTRows == 1 ? "is not currently" : "might not currently be";
                        debugText.Append($"The logic on net {nSet.DisplayName} {mightOrIsArePart} driving the net.");
                    }

                    throw new XJEaseRuntimeException(debugText.ToString());
                }

                var readResult = changedSomething ? DriveValue.OutputHigh : DriveValue.OutputLow;
                // For a high-impedance node the level reveals whether the net floats. A level
                // matching the pull-up or pull-down keeps it high impedance; otherwise the node
                // must be driving. Blocks with enable control skip this unless the node is an
                // asymmetric output.
                if (blockToRead.CurrentNodeStates[node.NodeIndex] == TTPinVal.OutputHighImp)
                {
                    if (blockToRead.EnableControlNodes.Count
                        != 0 && !blockToRead.IsAsymOutputNode(node))
                        continue;

                    if (readResult == DriveValue.OutputHigh && nSet.Float == FloatValue.PullUp ||
                        readResult == DriveValue.OutputLow && nSet.Float == FloatValue.PullDown)
                    {
                        // Float value & readback value are the same
                        var ttConstraint = new RTLogicConstraint(node, TTOutputType.HighImpedance, FileLocation.Empty);
                        if (!blockToRead.AddConstraint(ttConstraint)) continue;

                        tempConstraints.Add(ttConstraint);
                    }
                    else
                    {
                        var ttConstraint = new RTLogicConstraint(node, TTOutputType.Output, FileLocation.Empty);
                        if (!blockToRead.AddConstraint(ttConstraint)) continue;

                        tempConstraints.Add(ttConstraint);
                    }

                    continue;
                }

                // A node that is an active output gets both the read level and an Output
                // constraint.
                var rtConstraint =
                    new RTLogicConstraint(node, readResult, false, false, FileLocation.Empty);
                if (blockToRead.AddConstraint(rtConstraint))
                {
                    tempConstraints.Add(rtConstraint);
                }

                var otherConstraint =
                    new RTLogicConstraint(node, TTOutputType.Output, FileLocation.Empty);
                if (!blockToRead.AddConstraint(otherConstraint)) continue;
                
                tempConstraints.Add(otherConstraint);
            }

            return failedReads;
        }

        /// <summary>
        /// Pushes a new level on changedNet into every logic block on that net, as an input
        /// constraint. It stops at the first block left with no rows, which is returned through
        /// zeroStateBlock. Added constraints go into backoutData, and affected blocks into
        /// newBlocksToUpdate.
        /// </summary>
        private void UpdateConstraintsOnOtherBlockInputs(RuntimeBus bus, List<int> busBits, RTNet changedNet,
            bool value, RTLogicBlock blockSet, Dictionary<RTLogicBlock, BlockUpdateType> newBlocksToUpdate, LogicBackoutData backoutData,
            bool isReading, ref RTLogicBlock zeroStateBlock)
        {
            // Apply value to other blocks of logic
            foreach (var block in changedNet.LogicBlocks)
            {
                if (block.ConstrainedNumTTRows == 0)
                {
                    block.TryToMakeRowsAvailable();
                    if (block.ConstrainedNumTTRows == 0)
                    {
                        zeroStateBlock = block;
                        return;
                    }
                }

                ChooseDefaultState(bus, block, busBits, isReading);
                // Inputs that became outputs under the new default row lose their old input
                // constraints before the new one is added.
                block.ClearConstraintsSetForInputsWhichAreNowOutputs();

                var node = block.GetRTNode(changedNet);
                // Only a node currently acting as an input takes the level, and only if it has no
                // cleared read constraint.
                if (node != null && block.CurrentNodeStates[node.NodeIndex].IsInput() &&
                    !block.HasClearedReadConstraintOnNode(node))
                {
                    var rtConstraint = new RTLogicConstraint(node, value ? DriveValue.OutputHigh : DriveValue.OutputLow,
                        false, false, FileLocation.Empty)
                    {
                        SetAsOtherInputs = true,
                        BusAndBit = RuntimeBusAndBitString(bus, changedNet)
                    };

                    // While a read is pending, a write-side constraint is marked so it can be
                    // toggled off when the block is read.
                    if (m_jtag.Chain.ReadRequired && !isReading)
                        rtConstraint.IsWriteWhilstReadingConstraint = true;

                    if (block.AddConstraint(rtConstraint))
                    {
                        var furtherConstraints = new List<RTLogicConstraint>();
                        if (block.ConstrainedNumTTRows == 0)
                        {
                            block.TryToMakeRowsAvailable();
                            if (block.ConstrainedNumTTRows == 0)
                            {
                                zeroStateBlock = block;
                            }
                        }
                        else
                        {
                            ChooseDefaultState(bus, block, busBits, isReading);

                            // Only when the level came from a pin (no blockSet) and hits a
                            // direction node are the nodes it controls checked for conflicts.
                            if (blockSet == null && node.IsDirectionPin)
                            {
                                EvaluateDirectionPinStatus(block, rtConstraint, furtherConstraints);
                            }
                        }

                        // Recorded even when the block ended with no rows, so a back-out removes
                        // it.
                        backoutData.AddBlockConstraint(block, rtConstraint);

                        if (blockSet == null && node.IsDirectionPin)
                        {
                            foreach (var constraint in furtherConstraints)
                            {
                                if (block.AddConstraint(constraint))
                                {
                                    if (block.ConstrainedNumTTRows == 0)
                                    {
                                        zeroStateBlock = block;
                                    }
                                    else
                                    {
                                        ChooseDefaultState(bus, block, busBits, isReading);
                                    }

                                    backoutData.AddBlockConstraint(block, constraint);
                                }
                            }
                        }

                        if (!newBlocksToUpdate.ContainsKey(block))
                            newBlocksToUpdate.Add(block, new BlockUpdateType(busBits, false));
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string when net is not part of bus.
        /// </summary>
        private string RuntimeBusAndBitString(RuntimeBus bus, RTNet net)
        {
            var index = bus.Nets.IndexOf(net);
            if (index < 0) return "";
            return RuntimeBusAndBitString(bus, index);
        }

        private string RuntimeBusAndBitString(RuntimeBus bus, int bit)
        {
            return bus.GetConstraintText(bit);
        }

        /// <summary>
        /// For each output node controlled by the direction node that is actively outputting and
        /// not driven by this same block, adds one constraint per enable node controlling it. The
        /// enable node is driven to its enable level when another directed node has a
        /// high-impedance constraint; otherwise the controlled node is forced to high impedance.
        /// </summary>
        private void EvaluateDirectionPinStatus(RTLogicBlock block, RTLogicConstraint constraint,
            List<RTLogicConstraint> furtherConstraints)
        {
            foreach (var controlledNode in constraint.Node.DirectionControlledNodes)
            {
                if (controlledNode.IsOutputCapable &&
                    block.CurrentNodeStates[controlledNode.NodeIndex].IsActiveOutput() &&
                    (controlledNode.RelevantNet.CurrentDriver == null ||
                     controlledNode.RelevantNet.CurrentDriver.IsPin ||
                     controlledNode.RelevantNet.CurrentDriver.IsBlock &&
                     controlledNode.RelevantNet.CurrentDriver.Block != block))
                {
                    foreach (var enNode in block.EnableControlNodes)
                    {
                        if (enNode.EnableControlledNodes.Contains(controlledNode))
                        {
                            var outputting = false;

                            foreach (var ttConstraint in block.NonPwrGndConstraints)
                            {
                                if (constraint.Node.DirectionControlledNodes.Contains(ttConstraint.Node)
                                    && ttConstraint.Node != controlledNode
                                    && ttConstraint.OutputType == TTOutputType.HighImpedance)
                                {
                                    outputting = true;
                                    break;
                                }
                            }

                            if (outputting)
                            {
                                // An enable value of Zero gives OutputLow; any other value gives
                                // OutputHigh.
                                var value = enNode.EnableValue == TTPinVal.Zero ? DriveValue.OutputLow : DriveValue.OutputHigh;
                                var newRtConstraint = new RTLogicConstraint(enNode, value, false, false,
                                    FileLocation.Empty);
                                furtherConstraints.Add(newRtConstraint);
                            }
                            else
                            {
                                var newRtConstraint =
                                    new RTLogicConstraint(
                                        controlledNode, TTOutputType.HighImpedance,
                                        FileLocation.Empty);
                                furtherConstraints.Add(newRtConstraint);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes other blocks on rtNet agree with a level now driven on it, skipping the block that
        /// set it. A node they currently output is forced to the level as an output, or given the
        /// level with high impedance. Constraints are implicit, so override reports ignore them.
        /// </summary>
        private void UpdateConstraintsOnOtherBlockOutputs(RuntimeBus bus, RTNet rtNet, List<int> busBits,
            RTLogicBlock blockSet, bool outputVal, Dictionary<RTLogicBlock, BlockUpdateType> newBlocksToUpdate, LogicBackoutData backoutData, bool isReading)
        {
            // True when the block has no enable nodes and the node is not already high impedance,
            // or when it shares an enable with the setting block; in either case its output cannot
            // be turned off independently.
            bool CannotDisableOutputOrEnablePinIsShared(RTLogicBlock setBlock, RTLogicBlock newBlock, RTLogicBlockNode n)
            {
                if (newBlock.EnableControlNodes.Count == 0 &&
                    newBlock.CurrentNodeStates[n.NodeIndex] != TTPinVal.OutputHighImp) return true;
                if (setBlock != null && setBlock.SharesEnable(newBlock)) return true;
                return false;
            }

            // Apply value to other blocks of logic
            foreach (var block in rtNet.LogicBlocks)
            {
                if (blockSet != null && block == blockSet) continue;
                // Throws if the block has no valid row; otherwise its default row decides whether
                // the node is an output.
                ChooseDefaultState(bus, block, busBits, isReading);

                var node = block.GetRTNode(rtNet);

                // If this block doesn't have an enable signal, we need to disable this node.
                if (node != null && block.CurrentNodeStates[node.NodeIndex].IsOutput() && !bus[busBits[0]].Component.IsLogic)
                {
                    var value = outputVal ? DriveValue.OutputHigh : DriveValue.OutputLow;

                    var sharesEnable = CannotDisableOutputOrEnablePinIsShared(blockSet, block, node);

                    // If we share our enable block, or this block has no enable logic, we set the overall output state at every opportunity.
                    // otherwise, we try to disable our output here.
                    RTLogicConstraint firstConstraint, secondConstraint = null;
                    if (sharesEnable)
                    {
                        firstConstraint = new RTLogicConstraint(node, value, false, false, FileLocation.Empty);
                        secondConstraint = new RTLogicConstraint(node, TTOutputType.Output, FileLocation.Empty);
                    }
                    else
                    {
                        // Intermediate comp only - disable output.
                        firstConstraint =
                            new RTLogicConstraint(node, value, TTOutputType.HighImpedance, false, FileLocation.Empty);
                    }

                    if (m_jtag.Chain.ReadRequired && !isReading)
                    {
                        firstConstraint.IsWriteWhilstReadingConstraint = true;
                        if (secondConstraint != null)
                            secondConstraint.IsWriteWhilstReadingConstraint = true;
                    }

                    // Implicit constraints are skipped by
                    // PopulateSwappedOutAndSwappingOutConstraintsLists when reporting overrides.
                    firstConstraint.IsXJEaseImplicitConstraint = true;

                    firstConstraint.BusAndBit = RuntimeBusAndBitString(bus, rtNet);
                    if (secondConstraint != null)
                    {
                        secondConstraint.IsXJEaseImplicitConstraint = true;
                        secondConstraint.BusAndBit = RuntimeBusAndBitString(bus, rtNet);
                    }

                    // The second constraint and the back-out entries are only added when the first
                    // constraint was accepted.
                    if (block.AddConstraint(firstConstraint))
                    {
                        if (secondConstraint != null)
                            block.AddConstraint(secondConstraint);

                        backoutData.AddBlockConstraint(block, firstConstraint);
                        if (secondConstraint != null)
                            backoutData.AddBlockConstraint(block, secondConstraint);

                        if (!newBlocksToUpdate.ContainsKey(block))
                            newBlocksToUpdate.Add(block, new BlockUpdateType(busBits, false));
                    }
                }
            }
        }

        /// <summary>
        /// For block's current row, records which pins must be disabled, driven or checked, into
        /// backoutData without writing them. Each recorded pin write is then tested. Returns false
        /// with backoutData.ErrorMessage set when a test fails or leaves a block with no rows;
        /// throws when a needed input cannot be driven.
        /// </summary>
        internal bool AdjustConstraintsForBlockChange(RTLogicBlock block, List<RTLogicBlock> directSetBlocks, Dictionary<RTLogicBlock, BlockUpdateType> allBlocksToUpdate,
            RuntimeBus bus, HashSet<RTNet> busNets, bool isReading, LogicBackoutData backoutData)
        {
            var pinsToUpdateThisState = new List<IActivePin>(allBlocksToUpdate.Count * 2);
            var pinsToDisableThisState = new List<IActivePin>();

            var busBits = allBlocksToUpdate[block].Bits;
            var isDirectSet = allBlocksToUpdate[block].DirectSet;
            // Pin debug text is shown only for blocks the SET line addressed directly.
            var showDebugData = directSetBlocks.Contains(block) ? m_jtag.Config.ShowPins : false;

            var dirNodes = block.DirectionControlNodes;
            var enableNodes = block.EnableControlNodes;
            // Set when a read goes through an input net with direction or enable logic; it forces
            // TestWritePinLogic to propagate even unchanged pins.
            var ambiguousCheckNeeded = false;
            var directionControlled = false;
            var enableControlled = false;

            // If this block has direction or enable control nodes,
            // set this flag, whilst ignoring GND/PWR nodes

            foreach (var n in dirNodes)
            {
                // Power and ground nodes do not count as control, so a block whose control nodes
                // are all tied off is treated as uncontrolled.
                if (!n.RelevantNet.IsPowerGround)
                {
                    directionControlled = true;
                    break;
                }
            }

            foreach (var n in enableNodes)
            {
                if (!n.RelevantNet.IsPowerGround)
                {
                    enableControlled = true;
                    break;
                }
            }

            foreach (var lNode in block.Nodes)
            {
                var state = block.CurrentNodeStates[lNode.NodeIndex];
                var net = lNode.RelevantNet;

                if (state.IsOutput())
                {
                    // When reading, every accessible pin that could drive an output net of the
                    // block is disabled. Only pins whose enable would really change are recorded,
                    // but all are listed for debug output.
                    if (isReading)
                    {
                        IActivePin driverPin = null;
                        var driver = net.CurrentDriver;
                        if (driver != null)
                        {
                            driverPin = driver.Pin;
                        }

                        driverPin = driverPin ?? FindDriverPin(net, bus);

                        if (driverPin != null && driverPin.CanAccess())
                        {
                            if (TestSetIoStateLogic(driverPin, false))
                            {
                                backoutData.AddPinToDisable(driverPin,
                                    new LogicPinWriteData(lNode, bus, busBits, false, block, isReading));
                            }

                            pinsToDisableThisState.Add(driverPin);
                        }
                    }

                    // When writing, each net with a definite high or low output is propagated to
                    // other blocks once per backout data, and kept for the compatibility check in
                    // DoScanSetup.
                    if (!isReading && (state == TTPinVal.OutputHigh || state == TTPinVal.OutputLow)
                        && !backoutData.IsOutputSeen(net))
                    {
                        var newState = (state == TTPinVal.OutputHigh);
                        var newBlocksToUpdate = new Dictionary<RTLogicBlock, BlockUpdateType>();

                        UpdateConstraintsOnOtherBlockOutputs(bus, lNode.RelevantNet,
                            busBits, block, newState, newBlocksToUpdate, backoutData, isReading);

                        var checkData = new OutputBlockCheckData(net, newState,
                            bus.Component);
                        backoutData.SetOutputBlockCheckData(checkData);
                        backoutData.MarkOutputSeen(net);
                    }
                }
                else
                {
                    if (state == TTPinVal.DontCare) continue;

                    // When reading through a block with direction or enable control, only its
                    // control inputs are driven; other inputs are skipped.
                    if (isReading)
                    {
                        if ((directionControlled || enableControlled) && !enableNodes.Contains(lNode) &&
                            !dirNodes.Contains(lNode))
                            continue;

                        if ((net.HasDirControlLogicBlocks || net.HasEnableControlLogicBlocks))
                            ambiguousCheckNeeded = true;
                    }

                    // Nets on the SET line's own buses are left alone when reading, and also for
                    // direction nodes.
                    if (busNets.Contains(net) && (isReading || dirNodes.Contains(lNode)))
                    {
                        continue;
                    }

                    var driver = net.CurrentDriver;
                    IActivePin toDirPin = null;
                    if (driver != null)
                    {
                        toDirPin = driver.Pin;
                    }

                    // A block-driven net is driven through a pin the bus may use instead.
                    if (driver != null && driver.IsBlock)
                    {
                        toDirPin = FindDriverPin(net, bus);
                    }

                    if (toDirPin != null && toDirPin.IsOutputCapable && toDirPin.CanAccess())
                    {
                        // Add the pin to the list of pins to update
                        var value = state == TTPinVal.High;
                        // The pin is driven to High when the row wants High and to low otherwise.
                        // The write is skipped when the net has a logic pin and the block was not
                        // set directly, unless the node is an enable or direction pin or the block
                        // has no enable or direction nodes.
                        if (!net.Pins.Any((p) =>
                            p.Component.Type == NCCompType.Logic && !directSetBlocks.Contains(block)) ||
                            lNode.IsEnablePin || lNode.IsDirectionPin || (block.EnableControlNodes.Count <= 0 &&
                            block.DirectionControlNodes.Count <= 0))
                        {
                            backoutData.AddPinToUpdate(toDirPin,
                                new LogicPinWriteData(lNode, bus, busBits, value, block,
                                    isReading));
                            pinsToUpdateThisState.Add(toDirPin);
                        }
                    }
                    else if (!busNets.Contains(net) && !block.ContainsPwrGndConstraint(lNode) && !isReading)
                    {
                        // No driver allowed, connected block doesn't drive the net.
                        if (block.ConstrainedNumTTRows > 1 && block.InputDontCare(lNode)) continue;
                        // An undriveable input is fine when it is a don't-care in a block with
                        // several rows, or when the block is neither set directly nor shares the
                        // net with another block.
                        if (!(directSetBlocks.Contains(block) || net.LogicBlocks.Count > 1)) continue;

                        // Find a suitable pin for the error message.
                        IActivePin inputToLogicPin = null;
                        // Counts logic pins on the net, stopping at two, to choose between the
                        // message for a shared net and the one for a single device pin.
                        var logicNets = 0;
                        foreach (var n in net.Pins)
                        {
                            if (n.Component.IsLogic)
                            {
                                inputToLogicPin = n;
                                if (++logicNets > 1)
                                {
                                    break;
                                }
                            }
                        }

                        var verbType = isReading ? "disabling" : "setting";
                        var displayNet = bus.GetDisplayTextBitPinAndNetList(busBits);
                        var debugText = new StringBuilder("Error " + verbType + " " + displayNet);
                        if (isReading)
                        {
                            debugText.Append(" to read them");
                        }

                        debugText.Append(". ");

                        if (logicNets > 1)
                        {
                            var offendingNet = inputToLogicPin.Net;
                            debugText.Append(
                                $"Could not set input to logic on net '{offendingNet.DisplayName}' because the net is not linked to power/ground, and either there is no access to the net or it cannot be controlled.");
                        }
                        else
                        {
                            var displayName = inputToLogicPin.DisplayName;
                            var displayNetName = inputToLogicPin.Net.DisplayName;
                            debugText.Append(
                                $"Could not set input to logic device {displayName} (net '{displayNetName}') because there is no access to it, and the pin is not connected to power/ground.");
                        }

                        throw new XJEaseRuntimeException(debugText.ToString());
                    }
                }
            }

            // Test a write of every pin that we matched with a block and associate it with the block
            // to update (also means we can check for block updates gone wrong).
            foreach (var update in backoutData.UncommittedPinsToUpdate)
            {
                // Each pending write is tested on its own. A runtime error or a block with no rows
                // makes this state unusable, and the message is kept for DoScanSetup.
                var newBlocksToUpdate = new Dictionary<RTLogicBlock, BlockUpdateType>();
                RTLogicBlock zeroStateBlock = null;
                try
                {
                    TestWritePinLogic(
                        update.Key,
                        update.Value,
                        newBlocksToUpdate,
                        backoutData,
                        ref zeroStateBlock,
                        ambiguousCheckNeeded);
                }
                catch (XJEaseRuntimeException rtEx)
                {
                    backoutData.ErrorMessage = rtEx.Message;
                    return false;
                }

                if (zeroStateBlock != null)
                {
                    backoutData.ErrorMessage = GenerateNoValidStateErrorText(
                        bus,
                        zeroStateBlock,
                        busBits,
                        isReading);
                    return false;
                }
            }

            // Debug text is printed once per bus bit that brought the block in.
            if (showDebugData && isDirectSet)
            {
                if (isReading)
                {
                    foreach (var bit in busBits)
                    {
                        ShowSetReadPinsLogic(bus, bit, pinsToUpdateThisState);
                    }

                    foreach (var bit in busBits)
                    {
                        ShowDisablePinsLogic(bus, bit, pinsToDisableThisState);
                    }
                }
                else
                {
                    foreach (var bit in busBits)
                    {
                        ShowOutputPinsLogic(bus, bit, pinsToUpdateThisState);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Always throws. It reports that the inferred values fit no row of the block and lists the
        /// block's constraints.
        /// </summary>
        private void RaiseLogicBlockFaultProblem(RuntimeBus bus, RTLogicBlock blockToRead, ICollection<int> pinBits)
        {
            var displayNet = bus.GetDisplayTextBitAndPinList(pinBits);
            var message =
                $"Error testing device {bus.Component.DisplayName}: Unable to complete SET statement.\r\n" +
                $"Cannot read {displayNet}.\r\n\r\n" +
                $"The bus was being read through a logic block, but there is no legal logic state matching the available information.\r\n" +
                $"There may be a fault in your circuit or an error in the truth table\r\n\r\n" +
                $"Available information for this block:\r\n{blockToRead.ConstraintsToString()}";
            throw new XJEaseRuntimeException(message);
        }

        /// <summary>
        /// Builds the error text for a block with no valid row. It says whether the bits were being
        /// set or disabled for reading, suggests SAFE, and lists the current constraints.
        /// </summary>
        internal string GenerateNoValidStateErrorText(RuntimeBus bus, RTLogicBlock block, List<int> busBits,
            bool isReading)
        {
            var displayNet = bus.GetDisplayTextBitAndPinList(busBits);
            var debugText = new StringBuilder("Error ");

            debugText.AppendFormat("{0} {1}", isReading ? "disabling" : "setting", displayNet);
            
            if (isReading)
            {
                debugText.Append(" to read it");
            }

            debugText.AppendFormat(
                ". There was no valid state for the block of logic attached to this pin/bus.\r\nIssuing a 'SAFE' command will clear the current set of constraints (excluding power/ground constraints).\r\nThe following constraints have been set:\r\n{0}",
                block.ConstraintsToString());
            return debugText.ToString();
        }

        /// <summary>
        /// Copies each block-fed bit's inferred level into both the result and the bus cache, using
        /// the bit-to-index map from GetBusReadValue. A block with no rows is a fault; several rows
        /// must still fix this node's value.
        /// </summary>
        private void InferAndSetBusValue(KeyValuePair<RTLogicBlock, Dictionary<int, int>> kvp, RuntimeBus bus,
            List<RTLogicBlockNode> failedReads, XJInteger.IntValueBuilder value,
            XJInteger.IntValueBuilder busReadValue)
        {
            var blockToRead = kvp.Key;

            var testDevice = bus.Component;
            foreach (var kvpNode in kvp.Value)
            {
                var nSet = bus[kvpNode.Key].Net;
                var node = blockToRead.GetRTNode(nSet);

                if (blockToRead.ConstrainedNumTTRows == 0)
                {
                    RaiseLogicBlockFaultProblem(bus, blockToRead, kvp.Value.Keys);
                }

                else if (blockToRead.ConstrainedNumTTRows > 1)
                {
                    var inferred = blockToRead.SingleReadableValAvailable(node);
                    if (!inferred)
                    {
                        // Lists the nodes that could not be read, so the user sees which
                        // information was missing.
                        var nodes = string.Join(", ", failedReads.Select((n) => n.VerboseName));
                        throw new XJEaseRuntimeException(string.Format(
                            "Cannot read {0} through logic block.\r\nThe values read from the logic block gave insufficient information to calculate the value of the pin/bus.\r\n{1}{2}",
                            bus.GetDisplayTextBitAndPinList(kvp.Value.Keys),
                            failedReads.Count > 0 ? "The following logic nodes were not read: " : "", nodes));
                    }
                }

                // With one row left, or one readable value, the default row gives the node's
                // level; states other than Low or High leave the bits unwritten.
                blockToRead.PickDefaultState();

                var state = blockToRead.CurrentNodeStates[node.NodeIndex];
                if (state == TTPinVal.Low)
                {
                    value[(uint) kvpNode.Value] = false;
                    busReadValue[(uint) kvpNode.Key] = false;
                }
                else if (state == TTPinVal.High)
                {
                    value[(uint) kvpNode.Value] = true;
                    busReadValue[(uint) kvpNode.Key] = true;
                }
            }
        }

        /// <summary>
        /// Printed only when the bus reports a new pin for this bit, so repeated SET lines do not
        /// repeat the message. JTAG pins also show the pin name.
        /// </summary>
        private void ShowOutputPin(RuntimeBus bus, int bit, IActivePin pin)
        {
            if (ShowDebugData && bus.UpdateLastOutputPin(bit, pin))
            {
                var cct = m_jtag.Chain.Circuit;
                var jtagByInstructionParam = pin.Component.IsJtagComponent;
                m_io.PrintDebug("Pin {0} is driven from {1} pin {2}{3}.\r\n",
                    bus.GetDebugDisplayText(cct, bit),
                    jtagByInstructionParam ? "JTAG" : "controllable",
                    cct.GetDisplayPin(pin).DisplayName,
                    jtagByInstructionParam ? " (" + pin.Name + ")" : "");

                PrintDebugCommonControlPin(pin);
            }
        }

        /// <summary>
        /// Only pins whose control cell is shared print the list of pins sharing it; includePinName
        /// prefixes the line with the pin.
        /// </summary>
        private void PrintDebugCommonControlPin(IActivePin pin, bool includePinName = false)
        {
            if(pin is RTPin rtPin)
            { 
                if(rtPin.ScanCellC?.IsCommonControl ?? false)
                {
                    var cct = m_jtag.Chain.Circuit;
                    var pinsLine = includePinName ? $"{cct.GetDisplayPin(pin).DisplayName}: " : "";
                    var pinList = String.Join(", ", rtPin.ScanCellC.ControlledPins.Select((p) => cct.GetDisplayPin(p).DisplayName));

                    m_io.PrintDebug($"\t{pinsLine}Common control cell applies to: {pinList}.\r\n");
                }
            }
        }

        /// <summary>
        /// Like ShowOutputPin, for pins driven through a logic block; it needs the logic debug
        /// setting as well.
        /// </summary>
        private void ShowOutputPinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (ShowLogicDebugData && bus.UpdateLastOutputLogicPins(bit, pins))
            {
                var cct = m_jtag.Chain.Circuit;

                var pinList = GetPinList(cct, pins);

                m_io.PrintDebug(
                    $"Pin {bus.GetDebugDisplayText(cct, bit)} is driven through logic block from JTAG or controllable pin(s) {pinList}.\r\n");

                pins.ForEach((p) => PrintDebugCommonControlPin(p, true));
            }
        }

        private void ShowLogicOutput(RuntimeBus bus, int busBit, RTLogicBlockNode nodeToSet)
        {
            if (ShowDebugData && bus.UpdateLastOutputLogicNode(busBit, nodeToSet))
            {
                var cct = m_jtag.Chain.Circuit;
                var debugText = bus.GetDebugDisplayText(cct, busBit);
                m_io.PrintDebug($"Pin {debugText} is driven by logic block on {nodeToSet.DisplayName}.\r\n");
            }
        }

        /// <summary>
        /// Read counterparts of the output messages. Each prints only when the bus says the bit's
        /// pin or pin list changed.
        /// </summary>
        private void ShowReadPin(RuntimeBus bus, int bit, IActivePin pin)
        {
            if (ShowDebugData && bus.UpdateLastReadPin(bit, pin))
            {
                var cct = m_jtag.Chain.Circuit;
                var jtagByInstructionParam = pin.Component.IsJtagComponent;
                m_io.PrintDebug("Pin {0} is read from {1} pin {2}{3}.\r\n",
                    bus.GetDebugDisplayText(cct, bit),
                    jtagByInstructionParam ? "JTAG" : "controllable",
                    cct.GetDisplayPin(pin).DisplayName,
                    jtagByInstructionParam ? " (" + pin.Name + ")" : "");
                
                PrintDebugCommonControlPin(pin);
            }
        }

        private void ShowReadPinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (ShowDebugData && bus.UpdateLastReadLogicPins(bit, pins))
            {
                var cct = m_jtag.Chain.Circuit;
                var pinList = GetPinList(cct, pins);

                m_io.PrintDebug(
                    $"Pin {bus.GetDebugDisplayText(cct, bit)} is read through logic block from JTAG or controllable pin(s) {pinList}.\r\n");

                pins.ForEach((p) => PrintDebugCommonControlPin(p, true));
            }
        }

        private void ShowDisablePin(RuntimeBus bus, int bit, IActivePin pin)
        {
            if (ShowDebugData && bus.UpdateLastDisablePin(bit, pin))
            {
                var cct = m_jtag.Chain.Circuit;
                var jtagByInstructionParam = pin.Component.IsJtagComponent;
                m_io.PrintDebug("Pin {0} is set to read by disabling {1} pin {2}{3}.\r\n",
                    bus.GetDebugDisplayText(cct, bit),
                    jtagByInstructionParam ? "JTAG" : "controllable",
                    cct.GetDisplayPin(pin).DisplayName,
                    jtagByInstructionParam ? " (" + pin.Name + ")" : "");
                
                PrintDebugCommonControlPin(pin);
            }
        }

        private void ShowDisablePinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (ShowDebugData && bus.UpdateLastDisableLogicPins(bit, pins))
            {
                var cct = m_jtag.Chain.Circuit;
                var pinList = GetPinList(cct, pins);

                m_io.PrintDebug(
                    $"Pin {bus.GetDebugDisplayText(cct, bit)} is set to read through logic block by disabling JTAG or controllable pin(s) {pinList}.\r\n");

                pins.ForEach((p) => PrintDebugCommonControlPin(p, true));
            }
        }

        private void ShowSetReadPinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (ShowDebugData && bus.UpdateLastSetBlockReadPins(bit, pins))
            {
                var cct = m_jtag.Chain.Circuit;
                var pinList = GetPinList(cct, pins);

                // An empty pin list means the read needs no pins driven, and a different message
                // says so.
                if (!string.IsNullOrEmpty(pinList))
                {
                    m_io.PrintDebug(
                        $"Pin {bus.GetDebugDisplayText(cct, bit)} is set to read through logic block by setting JTAG pin(s) {GetPinList(cct, pins)}.\r\n");
                }
                else
                {
                    m_io.PrintDebug(
                        $"Reading pin {bus.GetDebugDisplayText(cct, bit)} through logic does not require any JTAG pins to be driven.\r\n");
                }

                pins.ForEach((p) => PrintDebugCommonControlPin(p, true));
            }
        }

        /// <summary>
        /// Prints, under the line's location, every earlier constraint that this scan overrode.
        /// Nodes whose constraints were replaced are grouped under each overriding constraint, and
        /// single or multiple overriders are named for each replaced constraint.
        /// </summary>
        private void ShowOverriddenConstraints(FileLocation location)
        {
            string BusText(RTLogicConstraint constraint)
            {
                // Unlabelled constraints get no bus suffix.
                if (constraint.BusAndBit == "") return "";
                return $" ({constraint.BusAndBit})";
            }

            // swappedOut are constraints that have been swapped out for other constraints
            // that are constraining the same node. Classified by their overriding constraint.
            //
            // swappingOut are the overriding constraints, classified by the swapped out constraint.
            //
            // allSwappedOutOrSwappingOut maps each key to its constraint for reporting.
            PopulateSwappedOutAndSwappingOutConstraintsLists(
                out var swappedOutConstraints, out var swappingOutConstraints, out var allSwappedOutOrSwappingOutConstraints);

            // Drops entries already reported through the other map, so each override is printed
            // once.
            RemoveDuplicateSwappedOutAndSwappingOutConstraints(swappedOutConstraints, swappingOutConstraints);

            int linesPrinted = 0;

            // The first printed line starts on a new line with the location; later lines are only
            // indented.
            string LineStartFormat()
            {
                if (linesPrinted > 0) return "\t";
                return $"\r\n{location}: ";
            }

            foreach (var overriddenNodeName in swappedOutConstraints.Keys)
            {
                // get the nodes
                var constraintNodesList = new List<RTLogicBlockNode>();
                foreach (var constraint in swappedOutConstraints[overriddenNodeName])
                {
                    if (constraintNodesList.Contains(constraint.Node)) continue;
                    constraintNodesList.Add(constraint.Node);
                }

                var overridingConstraint = allSwappedOutOrSwappingOutConstraints[overriddenNodeName];

                m_io.PrintDebug("{0}Overrode constraint(s) on node(s) {1} whilst setting {2}{3} to {4}.\r\n",
                    LineStartFormat(), constraintNodesList.StringJoin(", "),
                    overridingConstraint.Node, BusText(overridingConstraint), overridingConstraint.Value);
                linesPrinted++;
            }

            // A replaced constraint with one overrider prints a short line; with several, only the
            // first is named and the rest are counted.
            foreach (var overriddenConstraint in swappingOutConstraints.Keys)
            {
                if (swappingOutConstraints[overriddenConstraint].Count == 1)
                {
                    var swappedInConstraint = swappingOutConstraints[overriddenConstraint][0];
                    m_io.PrintDebug("{0}Overrode constraint {1} whilst setting {2}{3} to {4}.\r\n", LineStartFormat(),
                        allSwappedOutOrSwappingOutConstraints[overriddenConstraint],
                        swappedInConstraint.Node, BusText(swappedInConstraint), swappedInConstraint.Value);
                    linesPrinted++;
                }
                else if (swappingOutConstraints[overriddenConstraint].Count > 1)
                {
                    var firstConstraint = swappingOutConstraints[overriddenConstraint][0];
                    m_io.PrintDebug(
                        "{0}Adding constraint to set {1}{2} {3} (and {4} other constraints) removed constraint {5}.\r\n",
                        LineStartFormat(),
                        firstConstraint.Node, BusText(firstConstraint), firstConstraint.Value,
                        swappingOutConstraints[overriddenConstraint].Count - 1,
                        allSwappedOutOrSwappingOutConstraints[overriddenConstraint]);
                    linesPrinted++;
                }
            }
        }

        /// <summary>
        /// Collects, from constraints added since the last scan, the constraints they swapped out
        /// or overrode, keyed by constraint Key in both directions. It reads m_setStmtLineInfo, so
        /// it is called before DoScanSetup clears it.
        /// </summary>
        private void PopulateSwappedOutAndSwappingOutConstraintsLists(
            out Dictionary<string, List<RTLogicConstraint>> swappedOutConstraints,
            out Dictionary<string, List<RTLogicConstraint>> swappingOutConstraints,
            out Dictionary<string, RTLogicConstraint> allSwappedOutOrSwappingOutConstraints)
        {
            swappedOutConstraints = new Dictionary<string, List<RTLogicConstraint>>();
            swappingOutConstraints = new Dictionary<string, List<RTLogicConstraint>>();
            allSwappedOutOrSwappingOutConstraints = new Dictionary<string, RTLogicConstraint>();

            foreach (var block in m_jtag.Chain.Circuit.LogicBlocks)
            {
                foreach (var constraint in block.NonPwrGndConstraints)
                {
                    if (constraint.HasBeenScanned)
                        continue; // Scanned constraints cannot have been overwritten in this scan.

                    foreach (var swappedOutConstraint in constraint.SwappedOutConstraints
                                                         .Concat(constraint.OverriddenConstraints ??
                                                                 Enumerable.Empty<RTLogicConstraint>()))
                    {
                        // Ignore constraints added to make a certain state be solved for.
                        if (swappedOutConstraint.IsXJEaseImplicitConstraint)
                            continue;

                        // A swapped-out constraint on a net of a bus in the current line was
                        // replaced by the same SET line, so it is not reported.
                        var isInCurrentScan =
                            m_setStmtLineInfo.Any(s => s.Bus.Nets.Any(n => n == swappedOutConstraint.Node.RelevantNet));
                        // Prevent unset outputs on the same node from cropping up.
                        if ((swappedOutConstraint.Node != constraint.Node || constraint.IsXJEaseImplicitConstraint) &&
                            !isInCurrentScan)
                        {
                            if (!swappedOutConstraints.Keys.Contains(constraint.Key))
                                swappedOutConstraints[constraint.Key] = new List<RTLogicConstraint>();
                            swappedOutConstraints[constraint.Key].Add(swappedOutConstraint);

                            if (!swappingOutConstraints.Keys.Contains(swappedOutConstraint.Key))
                                swappingOutConstraints[swappedOutConstraint.Key] = new List<RTLogicConstraint>();
                            swappingOutConstraints[swappedOutConstraint.Key].Add(constraint);

                            // Keys map back to constraints so the printer can show either side of
                            // a pair.
                            allSwappedOutOrSwappingOutConstraints[constraint.Key] = constraint;
                            allSwappedOutOrSwappingOutConstraints[swappedOutConstraint.Key] = swappedOutConstraint;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First removes replaced constraints with a single overrider when they also appear in the
        /// swapped-out lists. Then removes overriding entries that still appear as overriders in
        /// the swapping-out lists.
        /// </summary>
        private static void RemoveDuplicateSwappedOutAndSwappingOutConstraints(
            Dictionary<string, List<RTLogicConstraint>> swappedOutConstraints,
            Dictionary<string, List<RTLogicConstraint>> swappingOutConstraints)
        {
            // Remove any overriding constraints where the 'overridden constraint' property points to the swapped out
            // node - it's been replaced later.

            var swappingOutConstraintsToRemove = new List<string>();
            
            foreach (var overriddenConstraint in swappingOutConstraints.Keys)
            {
                if (swappingOutConstraints[overriddenConstraint].Count == 1
                    && swappedOutConstraints.Keys.Any(nc => swappedOutConstraints[nc].Any(oc => oc.Key == overriddenConstraint)))
                {
                    swappingOutConstraintsToRemove.Add(overriddenConstraint);
                }
            }
            
            foreach (var constraintKeyToRemove in swappingOutConstraintsToRemove)
            {
                swappingOutConstraints.Remove(constraintKeyToRemove);
            }

            var swappedOutConstraintsToRemove = new List<string>();

            foreach (var overridingConstraint in swappedOutConstraints.Keys)
            {
                if (swappingOutConstraints.Keys.Any(nc => swappingOutConstraints[nc].Any(oc => oc.Key == overridingConstraint)))
                    swappedOutConstraintsToRemove.Add(overridingConstraint);
            }

            foreach (var constraintToRemove in swappedOutConstraintsToRemove)
            {
                swappedOutConstraints.Remove(constraintToRemove);
            }
        }

        /// <summary>
        /// Turns off real hardware access here and on the chain. Until CleanupAfterSimulation,
        /// reads return nothing and unwriteable bits throw.
        /// </summary>
        public void SetupForSimulation()
        {
            m_hardwareAccessEnabled = false;
            m_jtag.SetupForSimulation();
        }

        public void CleanupAfterSimulation()
        {
            m_hardwareAccessEnabled = true;
            m_jtag.CleanupAfterSimulation();
        }

        /// <summary>
        /// In simulation, an unwriteable bit ends the run with an exception instead of a warning.
        /// Otherwise at most one warning is emitted per bus, and none for components that suppress
        /// warnings.
        /// </summary>
        private void EmitBusWriteWarning(RuntimeBus bus, int busBit)
        {
            if (!m_hardwareAccessEnabled)
            {
                // While simulating we don't want real warnings.
                throw new XJEaseRuntimeException("Bus not writeable (exception should not be visible)");
            }

            // WarningGiven is set before the suppression check, so a suppressed component also
            // stays silent later.
            if (bus.WarningGiven) return;

            // Marks the bus as sent a warning for this session
            bus.WarningGiven = true;

            var testDevice = bus.Component;
            if (testDevice.SuppressWarnings) return;

            var actualPin = bus[busBit];

            // Falls back to the bus pin number when no pin link can be built.
            var warning = new Warning(
                WarningId.PinNotWriteable,
                m_io.Stack.GetCurrentLocation(),
                GetPinLinkForWarning(bus, busBit) ?? (object)bus.GetBusPinNum(busBit),
                busBit,
                bus.Name,
                testDevice.ToLink(),
                GetInaccessibleReason(actualPin, false));

            m_io.Output.EmitWarning(warning);
        }

        /// <summary>
        /// Returns null when the bus has no pin at pinIndex. The device name is shown only if the
        /// pin belongs to another component than the bus, and the board name only if the boards
        /// differ too.
        /// </summary>
        private static MELMELIA.Errors.DescriptorLink GetPinLinkForWarning(RuntimeBus bus, int pinIndex)
        {
            var desc = bus[pinIndex]?.ToDescriptor();
            if (desc == null) return null;

            var comp0 = bus.Component;
            var comp1 = bus[pinIndex]?.Component;

            desc.DisplayBoardName = desc.DisplayDeviceName = false;

            if (comp0 != null && comp1 != null)
            {
                desc.DisplayDeviceName = (comp0 != comp1);
                if (comp0.Board != null && comp1.Board != null)
                {
                    desc.DisplayBoardName = (comp0.Board != comp1.Board);
                }
            }

            return desc.ToLink();
        }

        /// <summary>
        /// Gives "The pin was not found" for a null pin, a power or ground reason for those net
        /// categories, and otherwise says the net is not readable or writeable.
        /// </summary>
        private static string GetInaccessibleReason(IActivePin actualPin, bool isRead)
        {
            if (actualPin == null) return "The pin was not found";

            string reason;
            switch (actualPin.Net.Category)
            {
                case NetCategory.Power:
                    reason = "The net is connected to power";
                    break;
                case NetCategory.Ground:
                    reason = "The net is connected to ground";
                    break;
                default:
                    reason = "The net is not " + (isRead ? "readable" : "writeable");
                    break;
            }

            return reason;
        }

        /// <summary>
        /// Joins display names with commas, adding the pin name in brackets for JTAG components.
        /// </summary>
        internal static string GetPinList(RTCircuit cct, List<IActivePin> pins)
        {
            return string.Join(", ",
                pins.Select((p) => string.Format("{0}{1}", cct.GetDisplayPin(p).DisplayName,
                                                 p.Component.IsJtagComponent ? " (" + p.Name + ")" : "")));
        }

        /// <summary>
        /// Returns the first driver on the net that is a pin the bus may use and that can be
        /// accessed, or null.
        /// </summary>
        private static IActivePin FindDriverPin(RTNet net, RuntimeBus bus)
        {
            var driver = net.NetDrivers.Find((p) => p.IsPin && bus.CanUseJtagPin(p.Pin) && p.Pin.CanAccess());
            return driver?.Pin; // null if not found
        }

        /// <summary>
        /// Returns the first accessible input pin on the net that does not belong to testDevice, or
        /// null.
        /// </summary>
        private static IActivePin FindInputPin(RTNet net, RTComponent testDevice)
        {
            // The source could be a controllable pin, and we need to read the value to successfully constrain it.
            var driver = net.NetInputs.Find((p) => p.IsPin && p.Pin.Component != testDevice && p.Pin.CanAccess());
            return driver?.Pin; // null if not found
        }
    }
}

/*
 * Turns SET statements on buses into boundary-scan pin states and logic-block constraints, and
 * reads bus values back. BusWrite and the BusIn variants do not scan the chain. They change pin
 * enables, add constraints and queue one CachedSetStmtLineInfo entry per statement in
 * m_setStmtLineInfo. JtagScan or JtagScanReadSetup then runs DoScanSetup. DoScanSetup writes the
 * queued pins, solves the queued logic-block entries in order with backtracking, applies the pin
 * changes gathered while solving, and empties the queue. BusRead takes bits straight from input
 * pins, and infers bits that sit behind logic blocks from temporary constraints built from the pin
 * values it reads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

using MELMELIA.Common;
using MELMELIA.Runtime.Extensions;
using MELMELIA.Runtime.Output;

using NetClasses = MELMELIA.NetClasses;
using Common = MELMELIA.Common;
using Circuit = MELMELIA.Runtime.Circuit;
using Logic = MELMELIA.XJEase.Runtime.Logic;
using Output = MELMELIA.Runtime.Output;
using XJEase = MELMELIA.XJEase;
using Target = MELMELIA.XJEase.Target;
using BitRange = MELMELIA.XJEase.Target.BitRange;
using Hwif = MELMELIA.Hwif;
using IActivePin = MELMELIA.Runtime.IActivePin;

using IntVal = MELMELIA.Common.XJInteger.IntValue;
using IntValBuilder = MELMELIA.Common.XJInteger.IntValueBuilder;


namespace MELMELIA.XJEase.Runtime
{

    /// <summary>
    /// Carries out bus reads and writes for one JTAG runtime. The only state held between calls is
    /// the queue of pending statement entries. That queue must be emptied by a scan setup before
    /// stale entries would affect a later statement.
    /// </summary>
    public class TargetJtagBusses : Target.ITargetJtagBusses
    {
        /// <summary>
        /// Gives access to the chain, the hardware interface and the config. Every public operation
        /// first calls CheckFirstJtagAccess on it.
        /// </summary>
        private readonly XJEase.Runtime.IRuntimeJtag m_jtag;
        /// <summary>
        /// Used for diagnostic text, warnings and the current source location in emitted warnings.
        /// </summary>
        private readonly XJEase.Runtime.IRuntimeIo m_io;
        /// <summary>
        /// Pending SET statements, in the order they were issued. BusIn and BusWrite append to it,
        /// and BusWrite also searches it for blocks already queued by an earlier write. DoScanSetup
        /// processes the entries in this order and clears the list.
        /// </summary>
        private readonly List<Logic.CachedSetStmtLineInfo> m_setStmtLineInfo = new List<Logic.CachedSetStmtLineInfo>();

        /// <summary>
        /// Only stores the two runtime services. No chain access happens until a bus operation is
        /// called.
        /// </summary>
        internal TargetJtagBusses(XJEase.Runtime.IRuntimeJtag jtag, XJEase.Runtime.IRuntimeIo io)
        {
            this.m_jtag = jtag;
            this.m_io = io;
        }

        /// <summary>
        /// Checks that each bit in the range can be read and reports how it will be read. A bit
        /// read through a logic block is shown with the JTAG input pins of every net the block
        /// currently drives actively. Nothing is queued and no scan happens here.
        /// </summary>
        public void BusSetRead(RuntimeBus bus, BitRange? range)
        {
            m_jtag.CheckFirstJtagAccess();

            Circuit.RTComponent testDevice = bus.Component;
            int stepIndex;
            int len;
            bool invert;
            // The invert flag is not used in this method, because each bit is checked on its own
            // and the order of the bits does not matter.
            bus.GetBitRange(range, out stepIndex, out len, out invert);

            for (int count = stepIndex; count < stepIndex + len; count++)
            {
                // VerifyForRead may replace this bit's input pin or swap it for a logic block. The
                // input pin and block lookups below must therefore come after it.
                VerifyForRead(bus, testDevice, count);

                // A null entry means the bit is read only through a logic block, if at all.
                IActivePin pin = bus.InputPins[count];
                if (pin != null)
                {
                    pin.NotifyRead();
                    this.ShowReadPin(bus, count, (Circuit.RTPin)pin);
                }

                // A bit can have both a direct input pin and an input logic block. In that case
                // both are reported.
                Circuit.RTLogicBlock blockToRead = bus.InputLogicBlocks[count];
                if (blockToRead != null)
                {
                    // Zero constrained truth-table rows means the constraints already on the block
                    // contradict each other. No state exists from which to find the pins to read.
                    if (blockToRead.ConstrainedNumTTRows == 0)
                    {
                        throw new XJEase.XJEaseRuntimeException(String.Format("Error doing setRead on bus {0} on device {1}. There was no valid state for the block of logic attached to this pin/bus.\nThe following constraints have been set:\n{2}", bus.Name, testDevice.DisplayName, blockToRead.ConstraintsToString()));
                    }

                    // PickDefaultState fills CurrentNodeStates, which the loop below reads to find
                    // the nets the block outputs on.
                    blockToRead.PickDefaultState();
                    // Gathered only for the display call after the loop.
                    List<IActivePin> readPins = new List<IActivePin>();
                    foreach (Circuit.RTLogicBlockNode node in blockToRead.Nodes)
                    {
                        TTPinVal val = blockToRead.CurrentNodeStates[node.NodeIndex];
                        // Only nets the block actively drives are reported. Each one is read
                        // through its default input pin, or else through the first accessible
                        // input pin on another device.
                        if (val.IsActiveOutput())
                        {
                            Circuit.RTNet relevantNet = node.RelevantNet;
                            IActivePin readPin = relevantNet.DefaultInputPin;

                            if (readPin == null)
                            {
                                readPin = FindInputPin(relevantNet, testDevice);
                            }

                            // Pins that exist but cannot be accessed are skipped without error.
                            // The display may then list fewer pins than the nets the block drives.
                            if ((readPin != null) && readPin.CanAccess())
                            {
                                readPin.NotifyRead();
                                readPins.Add(readPin);
                            }
                        }
                    }

                    // Called once per bit, even when readPins is empty.
                    this.ShowReadPinsLogic(bus, count, readPins);
                }
            }
        }

        /// <summary>
        /// Does the same queueing as BusIn but in read mode, then runs the read checks. If the
        /// disable work changed anything, DirChangeRequired is set on the chain, and
        /// JtagScanReadSetup then performs a base scan before the read.
        /// </summary>
        public void BusSetInRead(RuntimeBus bus, BitRange? range, Common.FileLocation location)
        {
            // disableOnly is false here, so each bit goes through VerifyForRead and input logic
            // blocks get hard Input constraints.
            bool needIrScan = BusIn(bus, range, location, false);
            if (needIrScan)
            {
                // The flag is only ever set here, never cleared. Clearing it is left to the chain
                // code.
                m_jtag.Chain.DirChangeRequired = true;
            }

            // Runs after BusIn, so bus.InputPins reflects any substitutions VerifyForRead made
            // during BusIn.
            BusSetRead(bus, range);
        }

        /// <summary>
        /// Public form that only disables drivers so the bus can be read later. Whether anything
        /// changed is discarded.
        /// </summary>
        public void BusIn(RuntimeBus bus, BitRange? range, Common.FileLocation location)
        {
            BusIn(bus, range, location, true);
        }

        /// <summary>
        /// Releases every bit in the range so the test device can read it. Other devices' output
        /// pins on the net are disabled, and logic blocks on the net are steered toward treating
        /// the net as an input. Each touched block is recorded with its bits in one queued reading
        /// entry. Returns true if an enable state changed or any input-block constraint was added.
        /// </summary>
        private bool BusIn(RuntimeBus bus, BitRange? range, Common.FileLocation location, bool disableOnly)
        {
            m_jtag.CheckFirstJtagAccess();

            // A tap in the unknown state cannot be scanned, so the call fails before anything is
            // queued.
            if (m_jtag.Chain.Hwif.TapState == Hwif.JtagState.UnknownState)
            {
                throw new XJEase.XJEaseRuntimeException("Cannot read from a bus before the JTAG state is known.");
            }

            // In read mode a bus with no input pin table cannot be read, so nothing is done and
            // false is returned. In disable-only mode the method carries on.
            if (!disableOnly && bus.InputPins == null)
            {
                return false;
            }

            Circuit.RTComponent testDevice = bus.Component;
            int stepIndex, len;
            bool invert;

            // The invert flag is ignored because bits are processed in ascending order and each
            // one independently.
            bus.GetBitRange(range, out stepIndex, out len, out invert);
            // Maps each block touched by this statement to the bus bits that reach it. The map
            // becomes the BlocksToUpdate of the queued entry.
            Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType> blocksToUpdate = new Dictionary<Circuit.RTLogicBlock, XJEase.Runtime.Logic.BlockUpdateType>();
            bool anythingChanged = false;

            for (int count = stepIndex ; count < stepIndex + len ; count++)
            {
                // The read checks are skipped in disable-only mode, so a bus that cannot be read
                // can still have its drivers released.
                if (!disableOnly)
                {
                    VerifyForRead(bus, testDevice, count);
                }

                // An unconnected bit warns once per bus and is skipped. The remaining bits are
                // still processed.
                if (bus[count] == null)
                {
                    this.EmitBusWriteWarning(bus, count);
                    continue;
                }

                // Only a driver on some other device is disabled. An output pin that belongs to
                // the test device itself is left as it is.
                if (bus.OutputPins[count] != null)
                {
                    IActivePin outPin = bus.OutputPins[count];
                    Circuit.RTComponent pinComp = outPin.Component;

                    if (pinComp != testDevice)
                    {
                        // A buffer pin cannot be tri-stated, so the net can never be read from the
                        // test device while that pin drives it.
                        if (outPin.IsBufferPin)
                        {
                            Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;
                            throw new XJEase.XJEaseRuntimeException(String.Format("Cannot disable bit {0} (pin {1}) of pin/bus {2} on device {3} to read it. The net is always driven by pin {4}.", count, GetBusPinName(bus[count], testDevice), bus.Name, testDevice.DisplayName, circuit.GetDisplayPin(outPin).DisplayName));
                        }

                        // SetIoState returns whether the enable state changed. Only a real change
                        // makes the caller request a direction-change scan.
                        if (SetIoState((Circuit.RTPin)outPin, false, bus, count))
                        {
                            anythingChanged = true;
                        }

                        // Called whether or not the state changed. The display method decides
                        // whether to print.
                        ShowDisablePin(bus, count, (Circuit.RTPin)outPin);
                    }
                }

                Circuit.RTNet net = bus[count].Net;

                // A block driving this net is told that its output on the net may be anything,
                // which lets it stop driving.
                if (bus.OutputLogicBlocks[count] != null)
                {
                    Circuit.RTLogicBlock block = bus.OutputLogicBlocks[count];
                    Circuit.RTLogicBlockNode node = block.GetRTNode(net);

                    // When the same block both drives and reads the net, the Any constraint is not
                    // added. The input handling below constrains that node instead.
                    if (bus.OutputLogicBlocks[count] != bus.InputLogicBlocks[count])
                    {
                        Circuit.RTLogicConstraint constraint = new Circuit.RTLogicConstraint(node, TTOutputType.Any, location);
                        // While a read is pending, constraints are flagged so BusRead can switch
                        // them off as a group while it infers values.
                        if (m_jtag.Chain.ReadRequired)
                        {
                            constraint.IsWriteWhilstReadingConstraint = true;
                        }

                        // Constraints are added to the block immediately. DoScanSetup later solves
                        // the block for the queued statement.
                        block.AddConstraint(constraint, false);
                        if (!blocksToUpdate.ContainsKey(block))
                        {
                            // A block is created in the map with its flag set to true. Blocks
                            // added by the constraint-propagation methods pass false.
                            blocksToUpdate.Add(block, new Logic.BlockUpdateType(true));
                        }

                        blocksToUpdate[block].Bits.Add(count);
                    }
                }

                // A block that reads this net is constrained so the node behaves as an input to
                // it. That lets its value be read through the block.
                if (bus.InputLogicBlocks[count] != null)
                {
                    Circuit.RTLogicBlock block = bus.InputLogicBlocks[count];
                    Circuit.RTLogicBlockNode node = block.GetRTNode(net);

                    Circuit.RTLogicConstraint constraint = new Circuit.RTLogicConstraint(node, Common.TTOutputType.Input, location);
                    if (m_jtag.Chain.ReadRequired)
                    {
                        constraint.IsWriteWhilstReadingConstraint = true;
                    }

                    // In disable-only mode the input role is only a preference, and the node's
                    // output is left open with an Any constraint. No read is being set up, so the
                    // block is not forced.
                    if (disableOnly)
                    {
                        block.AddXJEasePreference(constraint);
                        Circuit.RTLogicConstraint newOutputPreference = new Circuit.RTLogicConstraint(constraint.Node, TTOutputType.Any, constraint.Location);
                        block.AddConstraint(newOutputPreference, false);
                        anythingChanged = true;
                    }
                    else
                    {
                        // In read mode the Input constraint is hard, and
                        // ConstrainBlockToReadInputValue narrows the block further for reading
                        // this node. Every bit with an input block counts as a change.
                        block.AddConstraint(constraint, false);
                        anythingChanged = true;
                        block.ConstrainBlockToReadInputValue(node);
                    }

                    // If a block serves several bits, it gets one map entry that collects all of
                    // those bits.
                    if (!blocksToUpdate.ContainsKey(block))
                    {
                        blocksToUpdate.Add(block, new Logic.BlockUpdateType(true));
                    }

                    blocksToUpdate[block].Bits.Add(count);
                }

            }

            // Queued as a reading entry (second argument true) with no pin lists. If no block was
            // touched, nothing is queued.
            if (blocksToUpdate.Count > 0)
            {
                m_setStmtLineInfo.Add(new Logic.CachedSetStmtLineInfo(bus, true, null, null, blocksToUpdate));
            }

            return anythingChanged;
        }

        /// <summary>
        /// Queues a drive of value onto the bits in range, either through a JTAG output pin or
        /// through a logic block that drives the net. Bit i of value goes to the i-th bus bit of
        /// the range. A bit with neither route produces the once-per-bus warning. The pins are not
        /// written here; DoScanSetup writes them.
        /// </summary>
        public void BusWrite(RuntimeBus bus, BitRange? range, Common.XJInteger.IntValue value, Common.FileLocation location)
        {
            m_jtag.CheckFirstJtagAccess();

            // Same precondition as BusIn. No write is queued while the tap state is unknown.
            if (m_jtag.Chain.Hwif.TapState == Hwif.JtagState.UnknownState)
            {
                throw new XJEase.XJEaseRuntimeException("Cannot write to a bus before the JTAG state is known.");
            }

            int stepIndex, nLength;
            bool bInvert;

            bus.GetBitRange(range, out stepIndex, out nLength, out bInvert);
            Circuit.RTComponent testDevice = bus.Component;

            // Blocks driven by this statement and the bus bits that reach each one.
            var blocksToUpdate = new Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType>();
            // Writes to pins on nets without direction-control logic blocks. The list is sized for
            // the whole bus, since every bit could land here.
            List<Logic.PinUpdateType> directWrittenPinsToUpdate = new List<Logic.PinUpdateType>(bus.PinCount);
            // Writes to pins on nets that have direction-control logic blocks. These are kept
            // apart from the other pin writes in the queued entry.
            List<Logic.PinUpdateType> indirectlyWrittenPinsToUpdate = new List<Logic.PinUpdateType>();

            for (int index = 0; index < nLength; index++)
            {
                // With stepIndex 4, nLength 3 and invert set, index 0, 1 and 2 map to bus bits 6,
                // 5 and 4. Bit 0 of value therefore drives bus bit 6. Without invert the same
                // indexes map to 4, 5 and 6.
                int busIndex = bInvert ? stepIndex + nLength - index - 1 : stepIndex + index;
                int index2 = index;

                Circuit.RTNet net = null;
                IActivePin pin2 = bus[busIndex];
                if (pin2 != null)
                {
                    net = pin2.Net;
                }

                // Set when either route below takes the bit. If it stays false, the bit is
                // unwritable.
                bool handledWrite = false;

                if (bus.OutputPins[busIndex] != null)
                {
                    IActivePin outPin = bus.OutputPins[busIndex];

                    // The test device cannot drive its own net for the test. Its pin is disabled,
                    // and the net is driven through another device's accessible output pin, or
                    // else through the net's first logic block.
                    if (outPin.Component == testDevice)
                    {
                        var pinWhoseDirectionWeMustChange = outPin;
                        var maybeNetToChange = pin2.Net;

                        // outPin now refers to the substitute driver, or is null. The
                        // PinUpdateType below records this substitute, not the original pin.
                        outPin = FindDriverPin(maybeNetToChange, testDevice);

                        // Always disabled, even when the write then fails, so the test device's
                        // pin stops driving the net.
                        SetIoState((Circuit.RTPin)pinWhoseDirectionWeMustChange, false, bus, busIndex);

                        if (outPin != null)
                        {
                            // The substitution is stored on the bus, so later writes to this bit
                            // find the other device's pin straight away and skip this branch.
                            bus.OutputPins[busIndex] = outPin;
                        }
                        else if (maybeNetToChange.LogicBlocks.Count > 0)
                        {
                            // Clearing the output pin sends this bit through the logic-block
                            // branch below on this call and on later calls.
                            bus.OutputPins[busIndex] = null;
                            bus.OutputLogicBlocks[busIndex] = maybeNetToChange.LogicBlocks[0];
                        }
                        else
                        {
                            // With no other driver and no logic block, the net can only be driven
                            // by the device under test, which cannot be used here.
                            throw new XJEase.XJEaseRuntimeException(String.Format("Cannot write to bit {0} (pin {1}) of pin/bus {2} on device {3}. This net can only be driven from the current test device.", busIndex, GetBusPinName(pin2, testDevice), bus.Name, testDevice.DisplayName));
                        }
                    }

                    // Rechecked because the substitution above may have cleared the output pin.
                    if (bus.OutputPins[busIndex] != null)
                    {
                        // The bit is taken by its position in the range, not by its bus index, so
                        // the value lines up with the range as written.
                        bool driveValue = value.GetBit((uint)index2);

                        // Nets whose direction is governed by logic blocks go to a separate list
                        // from the plain pin writes.
                        if (net.HasDirControlLogicBlocks)
                        {
                            indirectlyWrittenPinsToUpdate.Add(new Logic.PinUpdateType(outPin, busIndex, driveValue));
                        }
                        else
                        {
                            directWrittenPinsToUpdate.Add(new Logic.PinUpdateType(outPin, busIndex, driveValue));
                        }

                        // Shows the pin now stored on the bus, which is the substitute when one
                        // was chosen.
                        this.ShowOutputPin(bus, busIndex, (Circuit.RTPin)bus.OutputPins[busIndex]);
                    }

                    // The bit counts as handled even when the output pin was cleared, because the
                    // logic-block branch below takes over.
                    handledWrite = true;
                }

                // Reached either for bits that always write through a block, or straight after the
                // substitution above moved this bit to a block.
                if (bus.OutputLogicBlocks[busIndex] != null)
                {
                    Circuit.RTLogicBlock block = bus.OutputLogicBlocks[busIndex];
                    Circuit.RTLogicBlockNode node = block.GetRTNode(net);
                    bool driveValue = value.GetBit((uint)index2);
                    var driveVal = driveValue ? Common.DriveValue.High : Common.DriveValue.Low;

                    // One constraint makes the block drive the node, and the other fixes the
                    // driven level. Both are needed: a level alone does not force the node to be
                    // an output.
                    Circuit.RTLogicConstraint constraint1 = new Circuit.RTLogicConstraint(node, TTOutputType.Output, location);
                    Circuit.RTLogicConstraint newConstraint = new Circuit.RTLogicConstraint(node, driveVal, false, false, location);

                    // Flagged while a read is pending so BusRead can switch these write
                    // constraints off while it infers values.
                    if (m_jtag.Chain.ReadRequired)
                    {
                        constraint1.IsWriteWhilstReadingConstraint = true;
                        newConstraint.IsWriteWhilstReadingConstraint = true;
                    }

                    block.AddConstraint(constraint1, false);
                    block.AddConstraint(newConstraint, false);
                    bool containsBlockToBeSetDirectly = false;

                    // If an earlier pending write already holds this block, the block is not
                    // queued again. The constraints added above still apply and are solved with
                    // that earlier entry.
                    foreach (var info in this.m_setStmtLineInfo)
                    {
                        if (!info.IsReading && info.BlocksToUpdate.ContainsKey(block))
                        {
                            containsBlockToBeSetDirectly = true;
                        }
                    }

                    // The block is recorded only when no earlier write entry holds it, so each
                    // block is solved once per scan setup.
                    if (!containsBlockToBeSetDirectly)
                    {
                        if (!blocksToUpdate.ContainsKey(block))
                        {
                            blocksToUpdate.Add(block, new Logic.BlockUpdateType(true));
                        }

                        blocksToUpdate[block].Bits.Add(busIndex);
                    }

                    handledWrite = true;
                }

                // Reached when the bit has no output pin and no output block, for example a net
                // tied to power or ground. The warning names such nets.
                if (!handledWrite)
                {
                    this.EmitBusWriteWarning(bus, busIndex);
                }
            }

            // An entry is queued only when this statement produced some pin write or block to
            // solve.
            if ((blocksToUpdate.Count > 0) || (directWrittenPinsToUpdate.Count > 0) || (indirectlyWrittenPinsToUpdate.Count > 0))
            {
                m_setStmtLineInfo.Add(new Logic.CachedSetStmtLineInfo(bus, false, directWrittenPinsToUpdate, indirectlyWrittenPinsToUpdate, blocksToUpdate));
            }

        }

        /// <summary>
        /// Readies the chain for a read without a full data scan. The pending statements are
        /// applied. A base scan runs only when a disable changed pin directions. The reading
        /// constraints on every block are then switched off, and the chain's change flags are
        /// reset.
        /// </summary>
        public void JtagScanReadSetup()
        {
            m_jtag.CheckFirstJtagAccess();

            // Must run first, so the pins and block states the base scan uses already include
            // every queued statement.
            this.DoScanSetup();

            if (m_jtag.Chain.DirChangeRequired)
            {
                m_jtag.Chain.BaseScan(true, false);
            }

            // Reading constraints are turned off on every block in the circuit, not only the ones
            // queued here. BusRead switches them back on one block at a time.
            foreach (Circuit.RTLogicBlock block in m_jtag.Chain.Circuit.LogicBlocks)
            {
                block.ToggleReadingConstraints(false);
            }

            // Done after the setup and base scan, so changes made during this setup are not
            // reported again later.
            m_jtag.Chain.ResetChangedFlags();
        }

        /// <summary>
        /// Builds the value of the bits in range from the last scan. Bits with a direct input pin
        /// are taken from that pin. The other bits are grouped by their input logic block and
        /// inferred from that block's truth table after reading its input nets. Returns the value
        /// in range order, and also updates bus.ReadValue at the bits' bus positions.
        /// </summary>
        public IntVal BusRead(RuntimeBus bus, BitRange? range)
        {
            m_jtag.CheckFirstJtagAccess();
            Circuit.RTComponent testDevice = bus.Component;

            int stepIndex, nLength;
            bool invert = false;
            bus.GetBitRange(range, out stepIndex, out nLength, out invert);

            // A bus with no input pin table returns the default IntVal without reading anything.
            if (bus.InputPins == null)
            {
                return default(IntVal);
            }

            // For each input block, maps bus bit index to position in the range.
            // InferAndSetBusValue uses the key to update ReadValue and the value to update the
            // result.
            Dictionary<Circuit.RTLogicBlock, Dictionary<int, int>> blockInputs = new Dictionary<Circuit.RTLogicBlock, Dictionary<int, int>>();
            // Sized to the range, indexed by position within it.
            IntValBuilder busVal = new IntValBuilder((uint)nLength);
            // Starts from the bus's previous ReadValue, so bits outside the range keep their last
            // read values.
            IntValBuilder nextBusReadValue = new IntValBuilder(bus.ReadValue);

            for (int index = 0; index < nLength; index++)
            {
                // Same mapping as BusWrite, so a range written inverted reads back in the same
                // order.
                int busIndex = invert ? stepIndex + nLength - index - 1 : stepIndex + index;
                int index2 = index;
                IActivePin pin = bus.InputPins[busIndex];
                Circuit.RTLogicBlock lin = bus.InputLogicBlocks[busIndex];
                // Repeats the VerifyForRead check, since no setup call has to come before this
                // read.
                if ((pin == null) && (lin == null))
                {
                    throw new XJEase.XJEaseRuntimeException(String.Format("Cannot read bit {0} (pin {1}) of pin/bus {2} on device {3}", busIndex, (bus[busIndex] == null) ? "??" : GetBusPinName(bus[busIndex], testDevice), bus.Name, testDevice.DisplayName));
                }

                if (pin != null)
                {
                    bool val;
                    // A true return is treated as the pin being a bidirectional pin that is still
                    // outputting, and the read fails.
                    if (pin.Read(out val))
                    {
                        Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;
                        throw new XJEase.XJEaseRuntimeException(String.Format("Cannot read bit {0} (pin {1}) of pin/bus {2} on device {3}.\nThe input pin for that net is a bidir pin which is currently outputting:\n{4}", busIndex, GetBusPinName(bus[busIndex], testDevice), bus.Name, testDevice.DisplayName, circuit.GetDisplayPin(pin).DisplayName));
                    }
                    busVal[(uint)index2] = val;
                    nextBusReadValue[(uint)busIndex] = val;
                }
                else if (lin != null)
                {
                    // Bits behind the same block are grouped, so each block is solved once for all
                    // of its bits.
                    if (!blockInputs.ContainsKey(lin))
                    {
                        blockInputs.Add(lin, new Dictionary<int, int>());
                    }

                    blockInputs[lin].Add(busIndex, index2);
                }
            }

            // Stored before the logic-block bits below are inferred.
            bus.ReadValue = (IntVal)nextBusReadValue;

            // Constraints added while reading blocks. They are removed again after inference, so
            // reads never leave constraints behind.
            var tempConstraints = new List<Circuit.RTLogicConstraint>();

            foreach (var kvp in blockInputs)
            {
                Circuit.RTLogicBlock blockToRead = kvp.Key;

                // The order matters. Write-whilst-reading constraints are switched off and reading
                // constraints switched on before a state is picked. After inference both toggles
                // are restored in reverse order.
                blockToRead.ToggleWriteWhilstReadingConstraints(false);
                blockToRead.ToggleReadingConstraints(true);
                blockToRead.PickDefaultState();

                // Constrains the block with the values seen on its input nets and on the nets it
                // drives. Returns the driven nodes whose value could not be read.
                List<Circuit.RTLogicBlockNode> failedReads = ReadInputsAndAddConstraints(kvp.Key, kvp.Value, bus, tempConstraints);

                // Writes each inferred bit into both the result and the next read value, using the
                // block's single remaining readable value.
                this.InferAndSetBusValue(kvp, bus, failedReads, busVal, nextBusReadValue);

                // Every temporary constraint is removed before the toggles are restored, so the
                // block's state before the read comes back.
                foreach (Circuit.RTLogicConstraint constraint in tempConstraints)
                {
                    blockToRead.RemoveConstraint(constraint);
                }

                blockToRead.ToggleReadingConstraints(false);
                blockToRead.ToggleWriteWhilstReadingConstraints(true);
            }

            return (IntVal)busVal;

        }

        /// <summary>
        /// Applies all pending statements, then performs the full chain scan. ValidateOperation is
        /// checked first, so a disallowed SET fails before any pin state changes.
        /// </summary>
        public void JtagScan()
        {
            m_jtag.CheckFirstJtagAccess();
            m_jtag.ValidateOperation("access the JTAG chain using the 'SET' statement", true, false);

            // DoScanSetup must finish before Scan, because Scan shifts out the pin states
            // DoScanSetup sets.
            this.DoScanSetup();
            m_jtag.Chain.Scan();
        }

        /// <summary>
        /// Turns the queued statements into pin states in four stages. First the direction-related
        /// pin writes, then the remaining pin writes with their constraints on the logic blocks of
        /// each net. Then each entry's logic blocks are solved in queue order, stepping back to
        /// earlier entries when one has no solution. Finally the pin disables, writes and output
        /// checks gathered while solving are applied.
        /// </summary>
        private void DoScanSetup()
        {
            // Becomes true when any entry has blocks to solve. Only then are bus nets collected.
            bool foundBlockToProblemCheck = false;
            // Nets of every bus in the queue. AdjustConstraintsForBlockChange skips these nets, so
            // it never drives a net that a queued statement reads or writes.
            var busNets = new Common.UniqueCollection<Circuit.RTNet>();

            //update direction pins first
            foreach (var setStmtLineInfo in m_setStmtLineInfo)
            {
                // These writes are applied before any logic is solved, so blocks see the pin
                // directions from the start.
                foreach (var pinUpdate in setStmtLineInfo.DirPinsToUpdate)
                {
                    WritePin(setStmtLineInfo.Bus, (Circuit.RTPin)pinUpdate.Pin, pinUpdate.BusBit, pinUpdate.Value, setStmtLineInfo.BlocksToUpdate);
                }

                if (setStmtLineInfo.BlocksToUpdate.Count > 0)
                {
                    foundBlockToProblemCheck = true;
                }
            }

            if (foundBlockToProblemCheck)
            {
                foreach (var setStmtLineInfo in m_setStmtLineInfo)
                {
                    foreach (var pin in setStmtLineInfo.Bus)
                    {
                        if ((pin != null) && !busNets.Contains(pin.Net))
                        {
                            busNets.Add(pin.Net);
                        }
                    }
                }
            }

            //now update non-direction pins
            foreach (var setStmtLineInfo in m_setStmtLineInfo)
            {
                // Each write also pins the driven level onto every logic block on the net. Blocks
                // then treat the net as a fixed input during solving.
                foreach (var pinUpdate in setStmtLineInfo.PinsToUpdate)
                {
                    WritePin(setStmtLineInfo.Bus, (Circuit.RTPin)pinUpdate.Pin, pinUpdate.BusBit, pinUpdate.Value, setStmtLineInfo.BlocksToUpdate);

                    //If this pin drives a block of logic, add constraint to logic block
                    var pin = pinUpdate.Pin;
                    // The constraint is added whether or not the block currently sees this node as
                    // an input, and it has no source location.
                    if (pin.Net.LogicBlocks.Count > 0)
                    {
                        foreach (var block in pin.Net.LogicBlocks)
                        {
                            Circuit.RTLogicBlockNode node = block.GetRTNode(pin.Net);
                            var constraint = new Circuit.RTLogicConstraint(node, (pinUpdate.Value ? Common.DriveValue.High : Common.DriveValue.Low), false, false, Common.FileLocation.Empty);
                            block.AddConstraint(constraint, false);
                        }
                    }
                }
            }

            //process any blocks to update
            int count = this.m_setStmtLineInfo.Count;

            // The last state number tried for each entry. The tracker is asked for the next state
            // after it.
            int[] stateNos = new int[count];
            // One record per entry of the constraints and pin changes made while solving it. It
            // stays null for entries with no blocks. The final stage applies only non-null
            // records.
            Logic.LogicBackoutData[] backOutData = new Logic.LogicBackoutData[count];

            int currStmtPart = 0;
            string errorMessage = null;

            // This is backtracking over entries. For example, take entries A and B. A succeeds
            // with state 1, and B then fails. B's counter is reset, its constraints are backed
            // out, and the loop steps back to A. A's constraints are backed out and A is retried
            // from state 2, then B starts again from state 1. If no earlier entry has blocks, the
            // last error message is raised.
            while (currStmtPart < count)
            {
                var stmtInfo = this.m_setStmtLineInfo[currStmtPart];
                // Entries with nothing to solve are stepped over in both directions.
                if (stmtInfo.BlocksToUpdate.Count == 0)
                {
                    currStmtPart += 1;
                    continue;
                }

                // A fresh record is made on every attempt, so a retry never keeps data from a
                // failed one.
                backOutData[currStmtPart] = new Logic.LogicBackoutData();

                // On success the tracker's state has been committed into the record, and the loop
                // moves on to the next entry.
                if (SolveLogicForStmt(currStmtPart, backOutData[currStmtPart], stmtInfo, stateNos, busNets))
                {
                    currStmtPart += 1;
                    continue;
                }

                // Only the latest non-null message is kept, so the error raised at the end comes
                // from the most recent failure.
                string maybeErrorMeesage = backOutData[currStmtPart].ErrorMessage;
                if (maybeErrorMeesage != null)
                {
                    errorMessage = maybeErrorMeesage;
                }

                // Removes the constraints the failed attempt committed, so the next attempt starts
                // from the same block state.
                BackOutLogicInStmt(backOutData[currStmtPart]);
                // SolveLogicForStmt set the counter to -1 on failure, so this makes it 0. The
                // entry will then start again from state 1 when it is reached next.
                stateNos[currStmtPart] += 1;

                // Moves back to the nearest earlier entry that has blocks to solve.
                currStmtPart -= 1;
                while ((currStmtPart >= 0) && (this.m_setStmtLineInfo[currStmtPart].BlocksToUpdate.Count == 0))
                {
                    currStmtPart -= 1;
                }

                if (currStmtPart < 0)
                {
                    throw new XJEase.XJEaseRuntimeException(errorMessage);
                }

                // The earlier entry's committed constraints are removed. On the next pass it is
                // solved again from the state after the one it last succeeded with.
                BackOutLogicInStmt(backOutData[currStmtPart]);
            }

            // Pin changes are applied only once every entry has solved. Within each entry,
            // disables come before writes, and output compatibility is checked last.
            for (int i = 0; i < count; i++)
            {
                if (backOutData[i] != null)
                {
                    foreach (Circuit.RTPin pin in backOutData[i].CommittedPinsToDisable.Keys)
                    {
                        var data = backOutData[i].CommittedPinsToDisable[pin];
                        SetIoStateLogic(pin, false, data.Bus, data.Bits, data.Node);
                    }

                    foreach (var kvp in backOutData[i].CommittedPinsToUpdate)
                    {
                        WritePinLogic((Circuit.RTPin)kvp.Key, kvp.Value);
                    }

                    foreach (var data in backOutData[i].CommittedOutputBlockData)
                    {
                        m_jtag.Chain.EnsureLogicOutputCompatible(data.Net, data.DriveVal, data.RelevantComp);
                    }
                }
            }

            // Marks every block's constraints as scanned, across the whole circuit and not only
            // the queued blocks.
            foreach (var block in m_jtag.Chain.Circuit.LogicBlocks)
            {
                block.SetConstraintsAsScanned();
            }

            // Clearing the queue ends the statement cycle. The next BusIn or BusWrite starts a new
            // set of entries.
            this.m_setStmtLineInfo.Clear();
        } //private void DoScanSetup()

        /// <summary>
        /// Drives one pin for a queued write and returns whether its state changed. When the pin's
        /// control and output share one scan cell, the value is set before the pin is enabled. With
        /// a separate control cell, the pin is enabled first and the value set after. A change is
        /// pushed to every logic block on the net, and the block changes are committed at once.
        /// </summary>
        private bool WritePin(RuntimeBus bus, Circuit.RTPin pin, int busBit, bool driveValue, Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType> newBlocksToUpdate)
        {
            bool anythingChanged = false;
            // Only pins with an output scan cell reach this method. The assertion fails otherwise.
            Trace.Assert(pin.ScanCellO != null);

            // With a single shared cell, enabling the pin and setting its value are the same cell,
            // so the value goes in first.
            if ((pin.ScanCellC == pin.ScanCellO) && (pin.ScanCellC != null))
            {
                if (SetOutputState(pin, driveValue, bus, busBit))
                {
                    anythingChanged = true;
                }

                if (SetIoState(pin, true, bus, busBit))
                {
                    anythingChanged = true;
                }
            }
            else
            {
                // Pins without a control cell have no enable to set, and only the output value is
                // written.
                if ((pin.ScanCellC != null) && SetIoState(pin, true, bus, busBit))
                {
                    anythingChanged = true;
                }

                if (SetOutputState(pin, driveValue, bus, busBit))
                {
                    anythingChanged = true;
                }
            }

            // Nothing is pushed to the logic when the pin already held this state, so a repeated
            // write adds no constraints.
            if (anythingChanged)
            {
                Logic.LogicBackoutData backoutData = new Logic.LogicBackoutData();
                // The single bit this pin serves, in the list form the propagation methods expect.
                var busBits = new List<int> { busBit };

                Circuit.RTLogicBlock zeroStateBlock = null;
                // With blockSet null, this call constrains the blocks that read the net but adds
                // none of them to newBlocksToUpdate.
                UpdateConstraintsOnOtherBlockInputs(bus, busBits, pin.Net, driveValue, null, newBlocksToUpdate, backoutData, false, ref zeroStateBlock);
                // Any block left with no valid state aborts the write immediately, before output
                // constraints are added.
                if (zeroStateBlock != null)
                {
                    string errorText = this.GenerateNoValidStateErrorText(bus, zeroStateBlock, busBits, bus.Component, false);
                    throw new XJEase.XJEaseRuntimeException(errorText);
                }

                // Adds implicit constraints to blocks that currently drive this net, so they agree
                // with the level being written.
                UpdateConstraintsOnOtherBlockOutputs(bus, pin.Net, busBits, null, driveValue, newBlocksToUpdate, backoutData, false);
                // Commits right away, because a direct pin write is not undone by the backtracking
                // in DoScanSetup.
                backoutData.CommitData();
            }

            return anythingChanged;

        }

        /// <summary>
        /// Checks that a bit can be read, and makes sure a direct read uses a pin on another
        /// device. When only the test device's own pin sees the net, the bit is moved to the net's
        /// first logic block. If the net has no logic block either, the net details are printed and
        /// the call throws.
        /// </summary>
        private void VerifyForRead(RuntimeBus bus, Circuit.RTComponent testDevice, int bit)
        {
            // A bit with no route at all cannot be read. A null bus pin is shown as two question
            // marks.
            if ((bus.InputPins[bit] == null) && (bus.InputLogicBlocks[bit] == null))
            {
                throw new XJEase.XJEaseRuntimeException(String.Format("Cannot read bit {0} (pin {1}) of pin/bus {2} on device {3}", bit, (bus[bit] == null) ? "??" : GetBusPinName(bus[bit], testDevice), bus.Name, testDevice.DisplayName));
            }

            // Bits read only through a logic block need no further checks here.
            if (bus.InputPins[bit] == null)
            {
                return;
            }

            Circuit.RTComponent pinComp = bus.InputPins[bit].Component;
            // An input pin on another device is kept as it is. Only the test device's own pin is
            // replaced.
            if (pinComp == testDevice)
            {
                Circuit.RTNet net = bus[bit].Net;

                // The first accessible input pin on this net that is not on the test device, or
                // null.
                IActivePin inputPin = FindInputPin(net, testDevice);

                if (inputPin == null)
                {
                    // The input pin is cleared and the block set on the bus, so later reads of
                    // this bit go through the logic path.
                    if (net.LogicBlocks.Count > 0)
                    {
                        bus.InputPins[bit] = null;
                        bus.InputLogicBlocks[bit] = net.LogicBlocks[0];
                        return;
                    }

                    // The printed net shows pin types and JTAG details, explaining why no other
                    // device can read it, before the error is raised.
                    var formatter = new Output.PlainTextNetFormatter()
                    {
                        DisplayPinType = true,
                        DisplayPinJtagInfo = true,
                    };
                    m_io.PrintText("{0}\n", formatter.Format(bus.InputPins[bit].Net));
                    throw new XJEase.XJEaseRuntimeException(String.Format("Cannot read bit {0} (pin {1}) of pin/bus {2} on device {3}. The net can only be read by the current test device.", bit, GetBusPinName(bus[bit], testDevice), bus.Name, testDevice.DisplayName));
                }

                // The substitute pin is stored on the bus, so this lookup happens once per bit.
                bus.InputPins[bit] = inputPin;
            }
        }

        /// <summary>
        /// Applies a pin write recorded while solving logic, using the same cell order as WritePin.
        /// Nothing is propagated to other blocks, because that already happened when the write was
        /// tested.
        /// </summary>
        private void WritePinLogic(Circuit.RTPin pin, Logic.LogicPinWriteData data)
        {
            Trace.Assert(pin.ScanCellO != null);

            // With a shared control and output cell, the value is set before the enable. With a
            // separate control cell, the enable is set first.
            if ((pin.ScanCellC == pin.ScanCellO) && (pin.ScanCellC != null))
            {
                SetOutputStateLogic(pin, data.Value, data.Bus, data.Bits, data.Node);
                this.SetIoStateLogic(pin, true, data.Bus, data.Bits, data.Node);
                return;
            }

            // A pin with no separate control cell only has its output value set.
            if (pin.ScanCellC != null)
            {
                this.SetIoStateLogic(pin, true, data.Bus, data.Bits, data.Node);
            }

            this.SetOutputStateLogic(pin, data.Value, data.Bus, data.Bits, data.Node);
        }

        /// <summary>
        /// The dry-run form of WritePinLogic, used while solving. The WhatWould calls report
        /// whether the enable or output would change, without changing the chain. Other blocks on
        /// the net are then constrained as if the write had happened. forceUpdate makes them
        /// constrained even when the pin would not change.
        /// </summary>
        private bool TestWritePinLogic(Circuit.RTPin pin, Logic.LogicPinWriteData data, Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType> newBlocksToUpdate, Logic.LogicBackoutData backoutData, ref Circuit.RTLogicBlock zeroStateBlock, bool forceUpdate)
        {
            Trace.Assert(pin.ScanCellO != null);
            bool anythingChanged = false;

            if ((pin.ScanCellC == pin.ScanCellO) && (pin.ScanCellC != null))
            {
                if (this.TestSetOutputStateLogic(pin, data.Value))
                {
                    anythingChanged = true;
                }

                if (this.TestSetIoStateLogic(pin, true))
                {
                    anythingChanged = true;
                }
            }
            else
            {
                if ((pin.ScanCellC != null) && this.TestSetIoStateLogic(pin, true))
                {
                    anythingChanged = true;
                }

                if (this.TestSetOutputStateLogic(pin, data.Value))
                {
                    anythingChanged = true;
                }

            }

            // Any block with no remaining state is passed back through zeroStateBlock. The caller
            // turns it into an error message.
            if (anythingChanged || forceUpdate)
            {
                this.UpdateConstraintsOnOtherBlockInputs(data.Bus, data.Bits, pin.Net, data.Value, data.Block, newBlocksToUpdate, backoutData, data.IsReading, ref zeroStateBlock);
            }

            return anythingChanged;
        }

        /// <summary>
        /// Sets the pin's enable state and returns whether it changed. A conflict is rethrown with
        /// the bus, bit and display pin named, keeping the original exception as the inner one.
        /// </summary>
        private bool SetIoState(Circuit.RTPin pin, bool enable, RuntimeBus bus, int pinNum)
        {
            try
            {
                return m_jtag.Chain.SetEnable(pin, enable);
            }
            catch (Circuit.PinConflictException ex)
            {
                var stringBuilder = new StringBuilder();
                Circuit.RTComponent component = bus.Component;
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                stringBuilder.AppendFormat("Attempting to both enable and disable bit {0} (pin {1}) of pin/bus {2} on device {3}({4}).", pinNum, GetBusPinName(bus[pinNum], component), bus.Name, component.DisplayName, circuit.GetDisplayPin(pin).DisplayName);

                // A common control cell enables several pins together. All of them are listed,
                // because one of them may be the cause of the conflict.
                if (pin.ScanCellC.IsCommonControl)
                {
                    stringBuilder.Append("\nCommon control cell applies to:\n");

                    foreach (Circuit.RTPin pin2 in pin.ScanCellC.ControlledPins)
                    {
                        stringBuilder.AppendFormat("{0}\n", circuit.GetDisplayPin(pin2).DisplayName);
                    }
                }

                // The exception is rethrown with the same type, so callers that catch
                // PinConflictException still see it.
                throw new Circuit.PinConflictException(stringBuilder.ToString(), ex);
            }
        }

        /// <summary>
        /// The logic-path form of SetIoState. Its conflict message names the logic node and net
        /// being realised, plus every bus bit that led to it, instead of a single bit.
        /// </summary>
        private bool SetIoStateLogic(Circuit.RTPin pin, bool enable, RuntimeBus bus, ICollection<int> busBits, Circuit.RTLogicBlockNode node)
        {
            try
            {
                return m_jtag.Chain.SetEnable(pin, enable);
            }
            catch (Circuit.PinConflictException ex)
            {
                var stringBuilder = new StringBuilder();

                Circuit.RTComponent component = bus.Component;
                string busBitList = GetBitAndPinList(bus, component, busBits);

                stringBuilder.AppendFormat("There was a conflict whilst updating {0} of pin/bus {1} on device {2} through a block of logic.\nAttempting to both enable and disable logic pin (net) {3} ({4}).",
                    busBitList, bus.Name, component.DisplayName, node.DisplayName, node.RelevantNet.DisplayName);

                if (pin.ScanCellC.IsCommonControl)
                {
                    Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;
                    stringBuilder.Append("\nCommon control cell applies to:\n");
                    foreach (Circuit.RTPin pin2 in pin.ScanCellC.ControlledPins)
                    {
                        stringBuilder.AppendFormat("{0}\n", circuit.GetDisplayPin(pin2).DisplayName);
                    }
                }

                throw new Circuit.PinConflictException(stringBuilder.ToString(), ex);
            }
        }

        /// <summary>
        /// Reports whether SetEnable would change the pin, without changing anything. Used only
        /// while solving.
        /// </summary>
        private bool TestSetIoStateLogic(Circuit.RTPin pin, bool enable)
        {
            return m_jtag.Chain.WhatWouldSetEnableReturn(pin, enable);
        }

        /// <summary>
        /// Sets the pin to a value compatible with the test device and returns whether it changed.
        /// A conflict means another statement needs the opposite level, and it is rethrown with the
        /// bus bit named.
        /// </summary>
        private bool SetOutputState(Circuit.RTPin pin, bool state, RuntimeBus bus, int pinNum)
        {
            Circuit.RTComponent testDevice = bus.Component;

            try
            {
                return m_jtag.Chain.SetCompatibleOutput(pin, state, testDevice);
            }
            catch (Circuit.PinConflictException ex)
            {
                throw new Circuit.PinConflictException(String.Format("Attempting to set bit {0} (pin {1}) of pin/bus {2} on device {3} to both high and low.", pinNum, GetBusPinName(bus[pinNum], testDevice), bus.Name, testDevice.DisplayName), ex);
            }
        }

        /// <summary>
        /// Dry-run counterpart of SetOutputState, used by TestWritePinLogic.
        /// </summary>
        private bool TestSetOutputStateLogic(Circuit.RTPin pin, bool state)
        {
            return m_jtag.Chain.WhatWouldSetCompatibleOutputReturn(pin, state);
        }

        /// <summary>
        /// The logic-path form of SetOutputState. Its conflict message names the node, the net and
        /// the JTAG pin that drives it.
        /// </summary>
        private bool SetOutputStateLogic(Circuit.RTPin pin, bool state, RuntimeBus bus, ICollection<int> busBits, Circuit.RTLogicBlockNode node)
        {
            Circuit.RTComponent testDevice = bus.Component;

            try
            {
                return m_jtag.Chain.SetCompatibleOutput(pin, state, testDevice);
            }
            catch (Circuit.PinConflictException ex)
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                string busBitList = GetBitAndPinList(bus, testDevice, busBits);

                throw new Circuit.PinConflictException(String.Format("There was a conflict whilst updating {0} of pin/bus {1} on device {2} through a block of logic.\nAttempting to set logic pin (net) {3} ({4}) through JTAG pin '{5}' to both high and low.",
                    busBitList, bus.Name, testDevice.DisplayName, node.DisplayName, node.RelevantNet.DisplayName, circuit.GetDisplayPin(pin).DisplayName), ex);
            }
        }

        /// <summary>
        /// Tries to solve one queued entry's logic blocks from the state after the last one tried.
        /// Blocks with no rows left get one attempt to free rows, and if still empty they raise an
        /// error through ChooseDefaultState. On success the new state number is recorded and the
        /// changes are committed. On failure the counter becomes -1, so the caller's increment
        /// restarts it at 0.
        /// </summary>
        private bool SolveLogicForStmt(int currStmtPart, Logic.LogicBackoutData backoutData, Logic.CachedSetStmtLineInfo stmtInfo, int[] currStateNos, Common.UniqueCollection<Circuit.RTNet> busNets)
        {
            var blockCollection = stmtInfo.BlocksToUpdate;
            int startState = currStateNos[currStmtPart];

            // The blocks to solve are worked out by the bus from the whole entry, not taken
            // straight from BlocksToUpdate. The original collection is still passed to the tracker
            // as well.
            var blocksToUpdate = stmtInfo.Bus.DetermineBlocksToUpdate(stmtInfo);

            foreach (Circuit.RTLogicBlock block in blocksToUpdate.Keys)
            {
                if (block.ConstrainedNumTTRows == 0)
                {
                    // Freeing rows is tried before failing, so a block that has run out of states
                    // gets one chance to continue.
                    block.TryToMakeRowsAvailable();
                    if (block.ConstrainedNumTTRows == 0)
                    {
                        var bits = blocksToUpdate[block].Bits;
                        ChooseDefaultState(stmtInfo.Bus, block, bits, stmtInfo.Bus.Component, stmtInfo.IsReading);
                    }
                }
            }

            var finder = new Logic.XJEaseLogicTracker(blocksToUpdate, blockCollection, this, m_io.Output, stmtInfo.IsReading, stmtInfo.Bus, busNets);
            // The tracker receives this object, so it can call the internal methods here, and it
            // records its changes in backoutData.
            bool success = finder.FindState(startState + 1, backoutData);
            if (!success)
            {
                currStateNos[currStmtPart] = -1;
            }
            else
            {
                // The state that worked is stored, so backtracking back to this entry resumes from
                // the one after it.
                currStateNos[currStmtPart] = startState + 1;
                backoutData.CommitData();
            }

            return success;
        }

        /// <summary>
        /// Throws with a full description of the block's constraints when none of its rows is left.
        /// Otherwise it sets the block's current node states to its default state.
        /// </summary>
        internal void ChooseDefaultState(RuntimeBus bus, Circuit.RTLogicBlock block, List<int> busBits, Circuit.RTComponent testDevice, bool isReading)
        {
            if (block.ConstrainedNumTTRows == 0)
            {
                string errorMessage = this.GenerateNoValidStateErrorText(bus, block, busBits, testDevice, isReading);
                throw new XJEase.XJEaseRuntimeException(errorMessage);
            }

            block.PickDefaultState();
        }

        /// <summary>
        /// Undoes a solve attempt by removing the block constraints it committed. Recorded pin
        /// changes need no undo, because they are applied only after the backtracking loop ends.
        /// </summary>
        private void BackOutLogicInStmt(Logic.LogicBackoutData backOutData)
        {
            foreach (var pair in backOutData.CommittedBlockConstraints)
            {
                pair.Key.RemoveConstraint(pair.Value);
            }

            // The message is printed only when pin display is on.
            if (m_jtag.Config.ShowPins)
            {
                this.m_io.PrintText("backing out logic state, attempting another solution\n", (Output.OutputFormatSettings)null);
            }
        }

        /// <summary>
        /// Constrains a logic block with everything readable around it, in two passes. First the
        /// input nets are set to the values seen on their drivers or input pins. Then, once a state
        /// is picked, the nets the block drives or back-drives are read and their values
        /// constrained. Every added constraint is appended to tempConstraints for later removal.
        /// The driven nodes that could not be read are returned.
        /// </summary>
        private List<Circuit.RTLogicBlockNode> ReadInputsAndAddConstraints(Circuit.RTLogicBlock blockToRead, Dictionary<int, int> busVarCollection, RuntimeBus bus, List<Circuit.RTLogicConstraint> tempConstraints)
        {
            bool val = false;
            var failedReads = new List<Circuit.RTLogicBlockNode>();
            Circuit.RTComponent testDevice = bus.Component;

            foreach (Circuit.RTLogicBlockNode node in blockToRead.Nodes)
            {
                // The first pass covers only nodes the block can never drive, which are its pure
                // inputs.
                if (!node.IsOutputCapable)
                {
                    Circuit.RTNet relevantNet = node.RelevantNet;
                    // An input pin that cannot be accessed is treated as absent.
                    IActivePin pin = relevantNet.DefaultInputPin;
                    if (!pin.CanAccess())
                    {
                        pin = null;
                    }

                    // The driver is checked the same way, so an inaccessible driver is never used.
                    IActivePin defaultDriverPin = relevantNet.DefaultDriverPin;
                    if (!defaultDriverPin.CanAccess())
                    {
                        defaultDriverPin = null;
                    }

                    bool readOutput = false;

                    // When an enabled tristate JTAG pin drives the net, its output cell value is
                    // used, because that level is what the block sees.
                    if ((defaultDriverPin != null) && defaultDriverPin.IsTristateOutputPin && (defaultDriverPin is Circuit.RTPin) && m_jtag.Chain.IsEnabled(defaultDriverPin as Circuit.RTPin))
                    {
                        bool cannotReadPin = false;

                        // If a write-whilst-reading constraint on this node was cleared, the
                        // driver's output is not used for this node.
                        foreach (Circuit.RTLogicConstraint constraint in blockToRead.ClearedWriteWhilstReadConstraints)
                        {
                            if (constraint.Node == node)
                            {
                                cannotReadPin = true;
                                break;
                            }
                        }

                        // A read that throws a circuit exception is skipped, and the driver's
                        // output is used unless a cleared constraint ruled it out.
                        try
                        {
                            bool readVal;
                            // When the pin reads back a level different from the value it is
                            // driving, the net is not following the driver, so its output is not
                            // used.
                            if (!defaultDriverPin.Read(out readVal))
                            {
                                bool val3 = defaultDriverPin.ReadOutput();
                                if (readVal != val3)
                                {
                                    cannotReadPin = true;
                                }
                            }
                        }
                        catch (Circuit.CircuitException)
                        {
                        }

                        if (!cannotReadPin)
                        {
                            val = defaultDriverPin.ReadOutput();
                            readOutput = true;
                        }
                    }

                    // The default input pin is used only when no driver output was used.
                    if (!readOutput)
                    {
                        if ((pin != null) && pin.IsInputCapable)
                        {
                            Circuit.RTComponent pinComp = pin.Component;
                            Circuit.RTPin pinAsPin = pin as Circuit.RTPin;
                            // The input cell is read only if its index lies within the component's
                            // last boundary length. Otherwise the node is left unconstrained.
                            if (pinAsPin.ScanCellI.Index < pinComp.LastBoundaryLength)
                            {
                                // A true return means the pin is still outputting. If it has an
                                // output cell, that output value is taken instead.
                                if (pin.Read(out val))
                                {
                                    if (pinAsPin.ScanCellO != null)
                                    {
                                        val = pin.ReadOutput();
                                        readOutput = true;
                                    }
                                }
                                else
                                {
                                    // A false return means val holds the read input level.
                                    readOutput = true;
                                }
                            }
                        }
                    }

                    // Unread nodes get no constraint and are left for the truth table to decide.
                    if (readOutput)
                    {
                        Common.DriveValue driveVal = val ? Common.DriveValue.High : Common.DriveValue.Low;

                        Circuit.RTLogicConstraint readConstraint = new Circuit.RTLogicConstraint(node, driveVal, false, false, Common.FileLocation.Empty);
                        // A constraint goes on the removal list only if AddConstraint reports it
                        // was added.
                        if (blockToRead.AddConstraint(readConstraint, false))
                        {
                            tempConstraints.Add(readConstraint);
                        }
                    }

                }
            }

            // The state is picked again with the input values in place, so the second pass sees
            // which nodes the block now drives.
            blockToRead.PickDefaultState();

            // The second pass covers nodes the block actively outputs on, plus nodes marked as a
            // backwards signal.
            foreach (Circuit.RTLogicBlockNode node in blockToRead.Nodes)
            {
                if (blockToRead.CurrentNodeStates[node.NodeIndex].IsActiveOutput() || (blockToRead.CurrentNodeStates[node.NodeIndex] == TTPinVal.BackwardsSignal))
                {
                    var relevantNet = node.RelevantNet;
                    IActivePin pin = relevantNet.DefaultInputPin;
                    if (pin == null)
                    {
                        pin = FindInputPin(relevantNet, testDevice);
                    }

                    // An input pin that is missing, inaccessible or not input-capable marks the
                    // node as a failed read.
                    if ((pin != null) && pin.IsInputCapable && pin.CanAccess())
                    {
                        // A bidirectional pin that is still outputting shows its own drive, not
                        // the block's, so the whole read is refused.
                        if (pin.Read(out val))
                        {
                            string busBitList = GetBitAndPinList(bus, testDevice, busVarCollection.Keys);

                            throw new XJEase.XJEaseRuntimeException(String.Format("Cannot read {0} of pin/bus {1} on device {2} through logic block.\nThe input pin for net {3} is a bidir pin which is currently outputting and cannot be read:\n{4}", busBitList, bus.Name, testDevice.DisplayName, relevantNet.DisplayName, pin.DisplayName));
                        }

                        Common.DriveValue driveVal = val ? Common.DriveValue.High : Common.DriveValue.Low;
                        if (blockToRead.CurrentNodeStates[node.NodeIndex] == TTPinVal.BackwardsSignal)
                        {
                            // A backwards signal is constrained only when the block has no enable
                            // control nodes.
                            if (blockToRead.EnableControlNodes.Count == 0)
                            {
                                // A high read on a pull-up net, or a low read on a pull-down net,
                                // could come from the pull alone, so the node may be anything. Any
                                // other level must be driven by the block, so the node is
                                // constrained to output.
                                if (((driveVal == Common.DriveValue.High) && (relevantNet.Float == NetClasses.FloatValue.PullUp)) || ((driveVal == Common.DriveValue.Low) && (relevantNet.Float == NetClasses.FloatValue.PullDown)))
                                {
                                    Circuit.RTLogicConstraint constraint3 = new Circuit.RTLogicConstraint(node, MELMELIA.Common.TTOutputType.Any, MELMELIA.Common.FileLocation.Empty);
                                    if (blockToRead.AddConstraint(constraint3, false))
                                    {
                                        tempConstraints.Add(constraint3);
                                    }
                                }
                                else
                                {
                                    Circuit.RTLogicConstraint constraint2 = new Circuit.RTLogicConstraint(node, MELMELIA.Common.TTOutputType.Output, MELMELIA.Common.FileLocation.Empty);
                                    if (blockToRead.AddConstraint(constraint2, false))
                                    {
                                        tempConstraints.Add(constraint2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For an active output, both the level read and the fact that the node
                            // drives are constrained. This narrows the truth table to rows that
                            // match the read.
                            Circuit.RTLogicConstraint readConstraint = new Circuit.RTLogicConstraint(node, driveVal, false, false, Common.FileLocation.Empty);
                            if (blockToRead.AddConstraint(readConstraint, false))
                            {
                                tempConstraints.Add(readConstraint);
                            }

                            Circuit.RTLogicConstraint outputConstraint = new Circuit.RTLogicConstraint(node, TTOutputType.Output, Common.FileLocation.Empty);
                            if (blockToRead.AddConstraint(outputConstraint, false))
                            {
                                tempConstraints.Add(outputConstraint);
                            }
                        }
                    }
                    else
                    {
                        // These nodes are listed in the error InferAndSetBusValue raises when the
                        // reads leave the value undecided.
                        failedReads.Add(node);
                    }
                }
            }

            return failedReads;
        }

        /// <summary>
        /// Pushes a new level on changedNet into every logic block that currently treats that net
        /// as an input. Each added constraint is recorded in backoutData so it can be removed
        /// later. The first block found with no valid state is returned through zeroStateBlock.
        /// Blocks are added to newBlocksToUpdate only when blockSet is not null, which means the
        /// change came from solving a block.
        /// </summary>
        private void UpdateConstraintsOnOtherBlockInputs(RuntimeBus bus, List<int> busBits, Circuit.RTNet changedNet, bool value, Circuit.RTLogicBlock blockSet, Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType> newBlocksToUpdate, Logic.LogicBackoutData backoutData, bool isReading, ref Circuit.RTLogicBlock zeroStateBlock)
        {
            foreach (var block in changedNet.LogicBlocks)
            {
                // A block already out of rows gets one attempt to free rows. If that fails,
                // propagation stops at once.
                if (block.ConstrainedNumTTRows == 0)
                {
                    block.TryToMakeRowsAvailable();
                    if (block.ConstrainedNumTTRows == 0)
                    {
                        zeroStateBlock = block;
                        return;
                    }
                }

                // Cannot throw here, because a block with zero rows was handled above. It fills
                // the block's current node states for the input check below.
                ChooseDefaultState(bus, block, busBits, bus.Component, isReading);

                // Constraints on inputs that the new state has turned into outputs are cleared, so
                // they do not block a valid state.
                block.ClearConstraintsSetForInputsWhichAreNowOutputs();

                Circuit.RTLogicBlockNode node = block.GetRTNode(changedNet);
                // Only a node the block currently treats as an input receives the new level.
                if ((node != null) && block.CurrentNodeStates[node.NodeIndex].IsInput())
                {
                    var driveVal = value ? Common.DriveValue.High : Common.DriveValue.Low;
                    Circuit.RTLogicConstraint constraint = new Circuit.RTLogicConstraint(node, driveVal, false, false, Common.FileLocation.Empty);
                    // Marks the constraint as one set by another block's input propagation.
                    constraint.SetAsOtherInputs = true;
                    // During a write made while a read is pending, the constraint is flagged so
                    // BusRead can turn it off. Propagation made during a read is not flagged.
                    if (m_jtag.Chain.ReadRequired && !isReading)
                    {
                        constraint.IsWriteWhilstReadingConstraint = true;
                    }

                    // Nothing is recorded when AddConstraint reports the constraint was not added.
                    if (block.AddConstraint(constraint, false))
                    {
                        // The new constraint may leave no rows. That is reported, but the
                        // remaining blocks are still processed.
                        if (block.ConstrainedNumTTRows == 0)
                        {
                            zeroStateBlock = block;
                        }

                        backoutData.AddBlockConstraint(block, constraint);

                        // The block is queued non-directly with the bits that caused the change,
                        // so it gets solved too.
                        if (!newBlocksToUpdate.ContainsKey(block) && (blockSet != null))
                        {
                            newBlocksToUpdate.Add(block, new Logic.BlockUpdateType(busBits, false));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes blocks that currently drive rtNet agree with outputVal, skipping blockSet itself,
        /// the block that produced the value. Each added constraint is implicit, fixes the level
        /// with any output type, and is recorded for backout. Every block that receives one is
        /// added to newBlocksToUpdate.
        /// </summary>
        private void UpdateConstraintsOnOtherBlockOutputs(RuntimeBus bus, Circuit.RTNet rtNet, List<int> busBits, Circuit.RTLogicBlock blockSet, bool outputVal, Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType> newBlocksToUpdate, Logic.LogicBackoutData backoutData, bool isReading)
        {
            foreach (var block in rtNet.LogicBlocks)
            {
                // The block that set the value is never constrained against its own output.
                if ((blockSet != null) && (block == blockSet))
                {
                    continue;
                }

                // Throws if a block has no state left, instead of reporting it as the inputs
                // version does.
                ChooseDefaultState(bus, block, busBits, bus.Component, isReading);

                Circuit.RTLogicBlockNode node = block.GetRTNode(rtNet);
                // Skipped when the component of the first bus bit is a logic device. busBits must
                // therefore be non-empty and its first bit must have a pin.
                if ((node != null) && block.CurrentNodeStates[node.NodeIndex].IsOutput() && !bus[busBits[0]].Component.IsLogic)
                {
                    var driveVal = outputVal ? Common.DriveValue.High : Common.DriveValue.Low;
                    var constraint = new Circuit.RTLogicConstraint(node, driveVal, TTOutputType.Any, Common.FileLocation.Empty);
                    if (m_jtag.Chain.ReadRequired && !isReading)
                    {
                        constraint.IsWriteWhilstReadingConstraint = true;
                    }
                    // Marks the constraint as one the runtime added, not one from a statement.
                    constraint.IsXJEaseImplicitConstraint = true;

                    if (block.AddConstraint(constraint, false))
                    {
                        backoutData.AddBlockConstraint(block, constraint);
                        // Queued non-directly with the bits that caused it, so the tracker solves
                        // it as well.
                        if (!newBlocksToUpdate.ContainsKey(block))
                        {
                            newBlocksToUpdate.Add(block, new Logic.BlockUpdateType(busBits, false));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a block whose state has just been picked, works out which JTAG pins must change to
        /// realise that state. Output nodes are released for reads, or propagated to other blocks
        /// for writes. Input and control nodes get driver pin writes recorded in backoutData. The
        /// writes are then dry-run to check that every affected block still has a state. Returns
        /// false with ErrorMessage set when a block is left without one.
        /// </summary>
        internal bool AdjustConstraintsForBlockChange(Circuit.RTLogicBlock block, List<Circuit.RTLogicBlock> directSetBlocks, Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType> allBlocksToUpdate, RuntimeBus bus, Common.UniqueCollection<Circuit.RTNet> busNets, bool isReading, Logic.LogicBackoutData backoutData)
        {
            // Capacity guess only. The list holds the driver pins shown for a write, or the pins
            // set for a read.
            List<IActivePin> outputPins = new List<IActivePin>(allBlocksToUpdate.Count * 2);
            List<IActivePin> disablePins = new List<IActivePin>();

            List<int> busBits = allBlocksToUpdate[block].Bits;
            bool isDirectlySet = allBlocksToUpdate[block].DirectSet;

            // Only blocks set directly by the statement print pin routes. Blocks reached by
            // propagation stay quiet.
            bool showingOutput = directSetBlocks.Contains(block) ? m_jtag.Config.ShowPins : false;

            List<Circuit.RTLogicBlockNode> directionControlNodes = block.DirectionControlNodes;
            List<Circuit.RTLogicBlockNode> enableControlNodes = block.EnableControlNodes;

            bool containsDir = false;
            bool containsEnable = false;
            bool checkingReadWhilstWriteConstraints = false;

            // Control nodes tied to power or ground are fixed, so they do not count as controls.
            foreach (Circuit.RTLogicBlockNode node in directionControlNodes)
            {
                if (!node.RelevantNet.IsPowerGround)
                {
                    containsDir = true;
                    break;
                }
            }

            foreach (Circuit.RTLogicBlockNode node in enableControlNodes)
            {
                if (!node.RelevantNet.IsPowerGround)
                {
                    containsEnable = true;
                    break;
                }
            }

            // Checked against the block's current node states, which the picked state set.
            foreach (Circuit.RTLogicBlockNode node in block.Nodes)
            {
                TTPinVal val = block.CurrentNodeStates[node.NodeIndex];
                var net = node.RelevantNet;

                if (val.IsOutput())
                {
                    // For a read, each output node's driver pin is disabled if it would change,
                    // and listed for display even when it would not.
                    if (isReading)
                    {
                        var pin = (Circuit.RTPin)net.DefaultDriverPin;
                        if (pin == null)
                        {
                            pin = FindDriverPin(net, bus.Component);
                        }

                        if ((pin != null) && pin.CanAccess())
                        {
                            // Only a disable that would change the pin is recorded. Recording an
                            // unchanged one would cause a conflict for nothing.
                            if (TestSetIoStateLogic(pin, false))
                            {
                                backoutData.AddPinToDisable(pin, new Logic.LogicPinWriteData(node, bus, busBits, false, block, isReading));
                            }

                            disablePins.Add(pin);
                        }
                    }

                    // For a write, each net's output is propagated and checked once, even if
                    // several nodes reach it.
                    if (!isReading && (val == TTPinVal.Output || val == TTPinVal.CompatibleOutput) && !backoutData.IsOutputSeen(net))
                    {
                        // Output counts as a true value and CompatibleOutput as false, both for
                        // the propagation and for the compatibility check.
                        bool outputValue = val == TTPinVal.Output;

                        var newBlocksToUpdate = new Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType>();

                        UpdateConstraintsOnOtherBlockOutputs(bus, node.RelevantNet, busBits, block, outputValue, newBlocksToUpdate, backoutData, isReading);

                        var outputBlockCheckData = new Logic.OutputBlockCheckData(net, outputValue, bus.Component);
                        backoutData.SetOutputBlockCheckData(outputBlockCheckData);

                        // Marked so a second node on the same net does not repeat the propagation.
                        backoutData.MarkOutputSeen(net);
                    }

                    continue;
                }

                // Nodes the state leaves free need no pin.
                if (val == TTPinVal.DontCare)
                {
                    continue;
                }

                if (isReading)
                {
                    //If the given node's pin isn't being used to control direction or enable of other pins,
                    //then we don't need the pin to be set
                    if (((containsEnable || containsDir) && (!enableControlNodes.Contains(node) && !directionControlNodes.Contains(node))))
                    {
                        continue;
                    }

                    // Reading a net that controls direction or enable of other pins makes the
                    // later dry-run writes propagate even when the pin would not change.
                    if (net.HasDirControlLogicBlocks || net.HasEnableControlLogicBlocks)
                    {
                        checkingReadWhilstWriteConstraints = true;
                    }
                }

                // Nets belonging to the queued buses are driven by their own statements, so they
                // are not driven here as well.
                if (busNets.Contains(net))
                {
                    continue;
                }

                // The net's default driver pin, replaced below if a logic block is the net's
                // default driver.
                IActivePin outputPin = net.DefaultDriverPin;

                // When a logic block is the net's default driver, an accessible output pin on
                // another device is used instead. This may be null.
                if (net.DefaultDriverLogicBlock != null)
                {
                    outputPin = FindDriverPin(net, bus.Component);
                }

                // A drivable node is considered handled here, whatever its value.
                if ((outputPin != null) && outputPin.IsOutputCapable && outputPin.CanAccess())
                {
                    // Only High and Low need a pin write. Other drivable values are accepted as
                    // they are.
                    if ((val == TTPinVal.High) || (val == TTPinVal.Low))
                    {

                        bool outputValue = val == TTPinVal.High;

                        backoutData.AddPinToUpdate(outputPin, new Logic.LogicPinWriteData(node, bus, busBits, outputValue, block, isReading));

                        outputPins.Add(outputPin);
                    }
                    continue;
                }

                // A node tied to power or ground needs no JTAG access. During a read, an
                // undrivable input is not an error.
                if (block.ContainsPwrGndConstraint(node) || isReading)
                {
                    continue;
                }

                // An undrivable input is an error only for a block set by the statement, or on a
                // net shared with other blocks. In other cases it is left to the truth table.
                if (directSetBlocks.Contains(block) || (net.LogicBlocks.Count > 1))
                {
                    // The first pin on a logic component of the net, named in the error message.
                    Circuit.RTPin pwrGndPin = null;
                    foreach (Circuit.RTPin pin in net.Pins)
                    {
                        if (pin.Component.IsLogic)
                        {
                            pwrGndPin = pin;
                            break;
                        }
                    }

                    string busBitList = GetLongBitAndPinList(bus, bus.Component, busBits);

                    throw new XJEase.XJEaseRuntimeException(String.Format("Error {0} {1} of bus {2} on device {3}{4}. Could not set input to logic device {5} (net '{6}') because there is no JTAG access to it, and the pin is not connected to power/ground.", isReading ? "disabling" : "setting", busBitList, bus.Name, bus.Component.DisplayName, isReading ? " to read them" : "", pwrGndPin.DisplayName, pwrGndPin.Net.DisplayName));
                }
            }//foreach (Circuit.RTLogicBlockNode node in block.Nodes)

            // Each recorded write is dry-run, and a block left with no state makes the whole
            // adjustment fail. DoScanSetup then backs out and tries another state.
            foreach (var kvp in backoutData.UncommittedPinsToUpdate)
            {
                var newBlocksToUpdate = new Dictionary<Circuit.RTLogicBlock, Logic.BlockUpdateType>();
                Circuit.RTLogicBlock zeroStateBlock = null;
                TestWritePinLogic((Circuit.RTPin)kvp.Key, kvp.Value, newBlocksToUpdate, backoutData, ref zeroStateBlock, checkingReadWhilstWriteConstraints);
                if (zeroStateBlock != null)
                {
                    backoutData.ErrorMessage = this.GenerateNoValidStateErrorText(bus, zeroStateBlock, busBits, bus.Component, isReading);
                    return false;
                }
            }

            // Display is limited to blocks set directly by the statement with ShowPins on, and
            // repeats the route for each bit.
            if (showingOutput)
            {
                if (isDirectlySet)
                {
                    if (isReading)
                    {
                        foreach (var busBit in busBits)
                        {
                            this.ShowSetReadPinsLogic(bus, busBit, outputPins);
                        }

                        foreach (var busBit in busBits)
                        {
                            this.ShowDisablePinsLogic(bus, busBit, disablePins);
                        }
                    }
                    else
                    {
                        foreach (var busBit in busBits)
                        {
                            this.ShowOutputPinsLogic(bus, busBit, outputPins);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Always throws. The message lists every constraint on the block, because no row matches
        /// what was read.
        /// </summary>
        private void RaiseLogicBlockFaultProblem(RuntimeBus bus, Circuit.RTLogicBlock blockToRead, string pins)
        {
            throw new XJEase.XJEaseRuntimeException(String.Format("Error testing device {0}: Unable to complete SET statement.\nCannot read {1} of pin/bus {2}.\n\nThe bus was being read through a logic block, but there is no legal logic state matching the available information.\nThere may be a fault in your circuit or an error in the truth table\n\nAvailable information for this block:\n{3}", bus.Component.DisplayName, pins, bus.Name, blockToRead.ConstraintsToString()));
        }

        /// <summary>
        /// Builds the message for a block with no valid state. It names the bits and pins, the
        /// action (setting, or disabling to read) and the block's constraints. The wording switches
        /// on isReading.
        /// </summary>
        internal string GenerateNoValidStateErrorText(RuntimeBus bus, Circuit.RTLogicBlock block, List<int> busBits, Circuit.RTComponent testDevice, bool isReading)
        {
            string busAndPins = GetBitAndPinList(bus, testDevice, busBits);

            StringBuilder stringBuilder = new StringBuilder("Error ");

            stringBuilder.AppendFormat("{0} {1} of bus {2}", isReading ? "disabling" : "setting", busAndPins, bus.Name);
            stringBuilder.AppendFormat(" on device {0}{1}. There was no valid state for the block of logic attached to this pin/bus.\nIssuing a 'SAFE' commmand will clear the current set of constraints (excluding power/ground constraints).\nThe following constraints have been set:\n{2}",
                testDevice.DisplayName, isReading ? " to read it" : "", block.ConstraintsToString());

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Works out each bus bit behind one logic block from its constrained truth table. kvp maps
        /// each bus bit to its position in the range. A single remaining row, or a node whose value
        /// is the same in every remaining row, gives the bit. Low and High set the bit in both
        /// builders, and any other state leaves it unchanged.
        /// </summary>
        private void InferAndSetBusValue(KeyValuePair<Circuit.RTLogicBlock, Dictionary<int, int>> kvp, RuntimeBus bus, List<Circuit.RTLogicBlockNode> failedReads, IntValBuilder value, IntValBuilder busReadValue)
        {
            Circuit.RTLogicBlock blockToRead = kvp.Key;
            Circuit.RTComponent testDevice = bus.Component;

            // Key is the bus bit index and Value is the position in the range.
            foreach (var kvp2 in kvp.Value)
            {
                Circuit.RTNet origNet = bus[kvp2.Key].Net;
                Circuit.RTLogicBlockNode nodeToRead = blockToRead.GetRTNode(origNet);

                string concated;

                // No rows means the reads contradict the truth table, which raises an error.
                if (blockToRead.ConstrainedNumTTRows == 0)
                {
                    concated = GetBitAndPinList(bus, testDevice, kvp.Value.Keys);
                    RaiseLogicBlockFaultProblem(bus, blockToRead, concated);
                    continue;
                }

                // With several rows left, the bit is still known if every remaining row gives the
                // node one readable value.
                if (blockToRead.ConstrainedNumTTRows > 1)
                {
                    // If that fails, the error lists the unread output nodes as the likely reason
                    // the value is undecided.
                    bool success = blockToRead.SingleReadableValAvailable(nodeToRead);
                    if (!success)
                    {
                        string allBits = GetBitAndPinList(bus, testDevice, kvp.Value.Keys);

                        concated = string.Empty;
                        bool first = true;
                        foreach (Circuit.RTLogicBlockNode node in failedReads)
                        {
                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                concated += ", ";
                            }
                            concated += String.Format("{0} ({1})", node.DisplayName, node.RelevantNet.DisplayName);
                        }

                        throw new XJEase.XJEaseRuntimeException(String.Format("Cannot read {0} of pin/bus {1} on device {2} through logic block.\nThe values read from the logic block gave insufficient information to calculate the value of the pin/bus.\n{3}{4}", allBits, bus.Name, testDevice.DisplayName, failedReads.Count > 0 ? "The following pins were not read: " : "", concated));
                    }
                }

                // With one row, or one readable value, the default state shows the node's value.
                blockToRead.PickDefaultState();
                var newVal = blockToRead.CurrentNodeStates[nodeToRead.NodeIndex];

                // The result is indexed by position in the range and ReadValue by bus bit. With
                // stepIndex 4, bit 6 inverted goes to result bit 0 and ReadValue bit 6.
                if (newVal == TTPinVal.Low)
                {
                    value[(uint)kvp2.Value] = false;
                    busReadValue[(uint)kvp2.Key] = false;
                }
                else if (newVal == TTPinVal.High)
                {
                    value[(uint)kvp2.Value] = true;
                    busReadValue[(uint)kvp2.Key] = true;
                }
            } //foreach(KeyValuePair<int, int> kvp2 in kvp.Value)
        }

        /// <summary>
        /// Prints the pin route only when ShowPins is on and the bus's update call returns true for
        /// this bit and pin. The same message format is used by each display method below, each
        /// with its own update call.
        /// </summary>
        private void ShowOutputPin(RuntimeBus bus, int bit, Circuit.RTPin pin)
        {
            if (m_jtag.Config.ShowPins && bus.UpdateLastOutputPin(bit, pin))
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;
                m_io.PrintText("\nPin {0} ({1}[{2}]) is driven from JTAG pin {3} ({4}).\n", circuit.GetDisplayPin(bus[bit]).DisplayName, bus.Name, bit, circuit.GetDisplayPin(pin).DisplayName, pin.Name);
            }
        }

        /// <summary>
        /// Lists every JTAG pin that drives the bit through a logic block, from the pins chosen
        /// while solving.
        /// </summary>
        private void ShowOutputPinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (m_jtag.Config.ShowPins && bus.UpdateLastOutputLogicPins(bit, pins))
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                m_io.PrintText("\nPin {0} ({1}[{2}]) is driven through logic block from JTAG pin(s) {3}.\n", circuit.GetDisplayPin(bus[bit]).DisplayName, bus.Name, bit, GetPinList(circuit, pins));
            }
        }

        /// <summary>
        /// Reports the direct JTAG input pin used to read the bit.
        /// </summary>
        private void ShowReadPin(RuntimeBus bus, int bit, Circuit.RTPin pin)
        {
            if (m_jtag.Config.ShowPins && bus.UpdateLastReadPin(bit, pin))
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                m_io.PrintText("\nPin {0} ({1}[{2}]) is read from JTAG pin {3} ({4}).\n", circuit.GetDisplayPin(bus[bit]).DisplayName, bus.Name, bit, circuit.GetDisplayPin(pin).DisplayName, pin.Name);
            }
        }

        /// <summary>
        /// Reports the JTAG pins read through the logic block for this bit.
        /// </summary>
        private void ShowReadPinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (m_jtag.Config.ShowPins && bus.UpdateLastReadLogicPins(bit, pins))
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                m_io.PrintText("\nPin {0} ({1}[{2}]) is read through logic block from JTAG pin(s) {3}.\n", circuit.GetDisplayPin(bus[bit]).DisplayName, bus.Name, bit, GetPinList(circuit, pins));
            }
        }

        /// <summary>
        /// Reports the JTAG output pin disabled so the bit can be read.
        /// </summary>
        private void ShowDisablePin(RuntimeBus bus, int bit, Circuit.RTPin pin)
        {
            if (m_jtag.Config.ShowPins && bus.UpdateLastDisablePin(bit, pin))
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                m_io.PrintText("\nPin {0} ({1}[{2}]) is set to read by disabling JTAG pin {3} ({4}).\n", circuit.GetDisplayPin(bus[bit]).DisplayName, bus.Name, bit, circuit.GetDisplayPin(pin).DisplayName, pin.Name);
            }
        }

        /// <summary>
        /// Reports the JTAG pins disabled through a logic block so the bit can be read.
        /// </summary>
        private void ShowDisablePinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (m_jtag.Config.ShowPins && bus.UpdateLastDisableLogicPins(bit, pins))
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                m_io.PrintText("\nPin {0} ({1}[{2}]) is set to read through logic block by disabling JTAG pin(s) {3}.\n", circuit.GetDisplayPin(bus[bit]).DisplayName, bus.Name, bit, GetPinList(circuit, pins));
            }
        }

        /// <summary>
        /// Reports the JTAG pins set to steer a logic block so the bit can be read.
        /// </summary>
        private void ShowSetReadPinsLogic(RuntimeBus bus, int bit, List<IActivePin> pins)
        {
            if (m_jtag.Config.ShowPins && bus.UpdateLastSetBlockReadPins(bit, pins))
            {
                Circuit.RTCircuit circuit = m_jtag.Chain.Circuit;

                m_io.PrintText("\nPin {0} ({1}[{2}]) is set to read through logic block by setting JTAG pin(s) {3}.\n", circuit.GetDisplayPin(bus[bit]).DisplayName, bus.Name, bit, GetPinList(circuit, pins));
            }
        }

        /// <summary>
        /// Emits the warning for a bit that cannot be written, at most once per bus, with the
        /// source location of the current statement. The flag is set before the suppression check,
        /// so a bus on a suppressed device is also marked as warned. Nets on power or ground say so
        /// in the warning.
        /// </summary>
        private void EmitBusWriteWarning(RuntimeBus bus, int busBit)
        {
            if (bus.WarningGiven)
            {
                return;
            }
            bus.WarningGiven = true;

            Circuit.RTComponent testDevice = bus.Component;

            if (testDevice.SuppressWarnings)
            {
                return;
            }

            IActivePin pin = bus[busBit];
            string pinName;
            string netInfo = "";
            if (pin != null)
            {
                Circuit.RTNet net = pin.Net;
                pinName = GetBusPinName(pin, testDevice);

                // Nets in other categories give an empty note.
                switch (net.Category)
                {
                    case NetClasses.NetCategory.Power: netInfo = "Net is connected to power."; break;
                    case NetClasses.NetCategory.Gnd: netInfo = "Net is connected to ground."; break;
                }
            }
            else
            {
                pinName = "??";
            }

            Common.Warning warning = new Common.Warning(Common.XJEWarning.PinNotWriteable, m_io.Stack.GetCurrentLocation(), busBit, pinName, bus.Name, testDevice.ToDescriptor(), netInfo);
            m_io.Output.EmitWarning(warning);
        }

        /// <summary>
        /// Returns "??" for a null pin, the bare pin number for a pin on the test device, and the
        /// reference and pin number joined by a dot for a pin on any other device.
        /// </summary>
        private static string GetBusPinName(IActivePin pin, Circuit.RTComponent testDevice)
        {
            if (pin == null)
            {
                return "??";
            }

            if (pin.Component == testDevice)
            {
                return pin.PinNum;
            }

            return pin.Component.Reference + "." + pin.PinNum;
        }

        private static string GetBusNetName(IActivePin pin)
        {
            return (pin != null) ? pin.Net.DisplayName : "??";
        }

        /// <summary>
        /// Bits are joined with commas in the order the collection gives them.
        /// </summary>
        private static string GetBitList(ICollection<int> bits)
        {
            return string.Join(", ", bits);
        }

        /// <summary>
        /// One pin name per bit, in the same order as GetBitList, so the two lists line up.
        /// </summary>
        private static string GetPinList(RuntimeBus bus, Circuit.RTComponent testDevice, ICollection<int> bits)
        {
            return string.Join(", ", bits.Select(b => GetBusPinName(bus[b], testDevice)));
        }

        /// <summary>
        /// Each pin is shown by its display name followed by its own name in brackets.
        /// </summary>
        private static string GetPinList(Circuit.RTCircuit cct, List<IActivePin> pins)
        {
            return string.Join(", ", pins.Select(p => string.Format("{0} ({1})", cct.GetDisplayPin(p).DisplayName, p.Name)));
        }

        /// <summary>
        /// For bits 3 and 5 the result reads bits '3, 5' (pins 'a, b'). For one bit the plural s is
        /// dropped.
        /// </summary>
        private static string GetBitAndPinList(RuntimeBus bus, Circuit.RTComponent testDevice, ICollection<int> bits)
        {
            return string.Format("bit{0} '{1}' (pin{0} '{2}')", bits.Count > 1 ? "s" : "", GetBitList(bits), GetPinList(bus, testDevice, bits));
        }

        /// <summary>
        /// Gives each bit its own entry with pin and net, separated by commas. Used for the error
        /// about inputs that cannot be reached.
        /// </summary>
        private static string GetLongBitAndPinList(RuntimeBus bus, Circuit.RTComponent testDevice, ICollection<int> bits)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (int bit in bits)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(", ");
                }

                stringBuilder.AppendFormat("bit '{0}' (pin '{1}' on net '{2}')", bit, GetBusPinName(bus[bit], testDevice), GetBusNetName(bus[bit]));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// The first output pin on the net that is on another device and can be accessed, or null
        /// if there is none.
        /// </summary>
        private static Circuit.RTPin FindDriverPin(Circuit.RTNet net, Circuit.RTComponent testDevice)
        {
            return (Circuit.RTPin)net.OutputPins.FirstOrDefault(p => (p.Component != testDevice) && p.CanAccess());
        }

        /// <summary>
        /// The first input pin on the net that is on another device and can be accessed, or null if
        /// there is none.
        /// </summary>
        private static Circuit.RTPin FindInputPin(Circuit.RTNet net, Circuit.RTComponent testDevice)
        {
            return (Circuit.RTPin)net.InputPins.FirstOrDefault(p => (p.Component != testDevice) && p.CanAccess());
        }
    } //TargetJtagBusses
}

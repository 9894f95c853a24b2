/*
 * Answers circuit-topology queries from script runtime: device types, pin counts and names, net
 * names, and whether a bus range can be read, written or disabled. Lookups resolve references
 * through the runtime circuit query and write their answers into ref parameters. The capability
 * checks first test each bit of the range against the nets' current drivers and inputs, then most
 * of them run a set statement through the set-statement processor in simulation mode. A throw
 * there means the access is invalid. Helpers that alter block constraints or a net's current
 * driver restore them before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime {
    public class TargetCircuitQuery : ITargetCircuitQuery {
        /// <summary>
        /// Resolves device, pin, net and bus-pin references against the runtime circuit.
        /// </summary>
        private readonly IRuntimeCircuitQuery m_query;
        /// <summary>
        /// Set-statement processor for simulated statements; SimulateStatementAction casts it to
        /// the concrete TargetSetStatements to reach the simulation setup and cleanup.
        /// </summary>
        private readonly ITargetSetStatements m_stmts;

        internal TargetCircuitQuery(IRuntimeCircuitQuery query, ITargetSetStatements stmts) {
            m_query = query;
            m_stmts = stmts;
        }

        public void GetDeviceType(StringValue deviceRef, ref StringValue result) {
            var device = m_query.FindDevice(deviceRef.Value, false);
            // An Unset component type yields an empty string instead of a type name.
            result = (device.Type == NCCompType.Unset) ? "" : device.Type.GetName();
        }

        /// <summary>
        /// The bus reference is reduced to its start bit, so a multi-bit range reports the net of
        /// that one bit.
        /// </summary>
        public void GetNetFromPin(BusRef busRef, ref StringValue netName) {
            var (bus, index) = GetSingleBusPin(busRef);
            var pin = m_query.FindBusPin(bus, index);
            // The board comes from the pin's own component, so non-super nets are qualified by the
            // board the pin sits on.
            netName = GetNetFullName(pin.Net, pin.Component.Board);
        }

        public void GetNetFromPin(StringValue pinRef, ref StringValue netName) {
            var pin = m_query.FindPin(pinRef.Value);
            netName = GetNetFullName(pin.Net, pin.Component.Board);
        }

        public void GetPinCountOnDevice(StringValue deviceRef, ref IntValue count) {
            var device = m_query.FindDevice(deviceRef.Value, false);
            // The list count is widened to ulong to build the script integer value.
            count = new IntValue((ulong)device.Pins.Count);
        }

        public void GetPinOnDevice(StringValue deviceRef, IntValue index, ref StringValue pin) {
            var device = m_query.FindDevice(deviceRef.Value, false);
            var indexVal = (int)index.GetValue32();
            // With 4 pins, index 4 or above throws "Index '4' out of range." instead of reaching
            // the list indexer.
            if (indexVal >= device.Pins.Count) {
                throw new XJEaseRuntimeException(string.Format("Index '{0}' out of range.", indexVal));
            }
            var pinObj = device.Pins[indexVal];
            pin = pinObj.DisplayName;
        }

        public void GetPinCountOnNet(StringValue netRef, ref IntValue count) {
            var net = m_query.FindNet(netRef.Value);
            // Pins on Jtag-type boards are excluded, so this count matches the indexing used by
            // GetPinOnNet.
            var activePins = FilterNetPins(net);
            count = new IntValue((ulong)activePins.Count());
        }

        public void GetPinOnNet(StringValue netRef, IntValue index, ref StringValue pin) {
            var net = m_query.FindNet(netRef.Value);
            // Materialised once so the bounds check and the lookup use the same filtered order.
            var filteredList = FilterNetPins(net).ToList();
            var indexVal = (int)index.GetValue32();
            if (indexVal >= filteredList.Count) {
                throw new XJEaseRuntimeException(string.Format("Index '{0}' out of range.", indexVal));
            }
            var pinObj = filteredList[indexVal];
            pin = pinObj.DisplayName;
        }

        /// <summary>
        /// Splits the start-bit pin into its board name, component reference and pin number, one
        /// per ref output.
        /// </summary>
        public void GetPinInfo(BusRef busRef, ref StringValue board, ref StringValue device, ref StringValue pinNum) {
            var (bus, index) = GetSingleBusPin(busRef);
            var pin = m_query.FindBusPin(bus, index);
            board = pin.Component.Board.Name;
            device = pin.Component.Reference;
            pinNum = pin.PinNum;
        }

        public void GetPinInfo(StringValue pinRef, ref StringValue board, ref StringValue device, ref StringValue pinNum) {
            var pin = m_query.FindPin(pinRef.Value);
            board = pin.Component.Board.Name;
            device = pin.Component.Reference;
            pinNum = pin.PinNum;
        }

        public void GetPinFromBus(BusRef busRef, ref StringValue pin) {
            var (bus, index) = GetSingleBusPin(busRef);
            var pinObj = m_query.FindBusPin(bus, index);
            // Always fully qualified, e.g. pin 5 of U1 on board B gives "B.U1.5", unlike Pinnum,
            // which shortens by context.
            pin = $"{pinObj.Component.Board.Name}.{pinObj.Component.Reference}.{pinObj.PinNum}";
        }

        /// <summary>
        /// Names the pin at the start bit as briefly as its context allows, relative to the bus's
        /// own component. No pin object gives the bus's display name. A pin on another board gives
        /// "B.U1.5". A pin on the same board but another component gives "U1.5". A pin on the bus's
        /// own component gives just "5".
        /// </summary>
        public void Pinnum(BusRef busRef, ref StringValue pinNum) {
            var (bus, index) = GetSingleBusPin(busRef);
            var pinObj = bus[index];
            if (pinObj == null) {
                pinNum = bus.GetPinDisplayName(index);
                return;
            }
            var comp = pinObj.Component;
            string pinNumStr;
            if (bus.Component.Board != comp.Board) {
                pinNumStr = $"{comp.Board.Name}.{comp.Reference}.{pinObj.PinNum}";
            } else if (bus.Component != comp) {
                pinNumStr = $"{comp.Reference}.{pinObj.PinNum}";
            } else {
                pinNumStr = pinObj.PinNum;
            }
            pinNum = pinNumStr;
        }

        private static (RuntimeBus bus, int index) GetSingleBusPin(BusRef busRef) {
            // Only the start bit is carried out. The bit count and the third tuple element are
            // discarded, so callers address a single pin.
            var (startBit, bitCount, _) = busRef.GetBitRange(false);
            return (busRef.Bus, startBit);
        }

        public void Readable(BusRef busRef, ref IntValue result) {
            // Every bit in the range must pass the static check. The first failing bit returns
            // false without running the simulation.
            var (startBit, bitCount, _) = busRef.GetBitRange(true);
            var bus = busRef.Bus;
            for (var i = startBit; i < (startBit + bitCount); ++i) {
                if (!IsPinReadable(bus, i)) {
                    result = false;
                    return;
                }
            }

            var setStatement = new SetStatement(SetAccessType.Read, busRef);
            result = SimulateStatementAction(setStatement);
        }

        /**
            Checks the net that bus[index] connects to to verify that it can be 
            read successfully. Returns false if the net has any devices on it that cannot be used to attain
            the value read (eg isolating). Also checks for JTAG devices attatched to the net or
            drving buffer devices which should result in an invalid net.
        */
        private static bool IsPinReadable(RuntimeBus bus, int index) {
            // A driver or input is either a pin or a logic block, so at most one of each pin/block
            // pair below is set.
            RTNet net = bus.Nets[index];
            IActivePin outputPin = null;
            IActivePin inputPin = null;
            RTLogicBlock outputBlock = null;
            RTLogicBlock inputBlock = null;

            if (net == null) {
                return false;
            }

            if (net.CurrentDriver != null) {
                if (net.CurrentDriver.IsPin) {
                    outputPin = net.CurrentDriver.Pin;
                } else {
                    outputBlock = net.CurrentDriver.Block;
                }
            }

            if (net.CurrentInput != null) {
                if (net.CurrentInput.IsPin) {
                    inputPin = net.CurrentInput.Pin;
                } else {
                    inputBlock = net.CurrentInput.Block;
                }
            }

            // With no current input, neither pin nor block, nothing can observe the net's value.
            if (inputPin == null && inputBlock == null) {
                return false;
            }

            // A block input must be able to read the net with no device excluded (null) for the
            // net to count as readable.
            if (inputPin == null && !inputBlock.CanReadInputNetWithoutDevice(net, null)) {
                return false;
            }

            // A buffer pin usable through JTAG that currently drives the net makes it unreadable.
            if (outputPin != null && bus.CanUseJtagPin(outputPin) && outputPin.IsBufferPin) {
                return false;
            }

            if (outputBlock != null) {
                // The block's temporary constraints are cleared and saved so the Enabled test
                // below runs against the block alone; they are re-added afterwards, leaving the
                // block as found.
                var outputConstraints = outputBlock.ClearTemporaryConstraints();
                RTLogicBlockNode node = null;
                foreach (var logicNode in outputBlock.Nodes) {
                    // Picks the block node whose relevant net is the net of this bus pin.
                    if (logicNode.RelevantNet == bus[index].Net) {
                        node = logicNode;
                        break;
                    }
                }

                outputBlock.AddConstraint(new RTLogicConstraint(node, TTOutputType.Enabled, FileLocation.Empty), false);
                // Zero truth-table rows left means no row lets this node's output be enabled.
                var canEnable = outputBlock.ConstrainedNumTTRows != 0;
                outputBlock.ClearTemporaryConstraints();
                foreach (var constraint in outputConstraints) {
                    outputBlock.AddConstraint(constraint, false);
                }
                if (!canEnable) {
                    return false;
                }
            }

            // When the reading pin is on the bus's own component, some other input must also see
            // the net. That is either a pin on another component or a block that can read it
            // without that component. Otherwise the read is rejected.
            if (inputPin != null && inputPin.Component == bus.Component) {
                var driven = false;
                foreach (var otherInput in bus[index].Net.NetInputs.Where(p => p != inputPin)) {
                    if (otherInput.IsPin && otherInput.Pin.Component != bus.Component) {
                        driven = true;
                        break;
                    }
                    if (otherInput.IsBlock && otherInput.Block.CanReadInputNetWithoutDevice(bus[index].Net, inputPin.Component)) {
                        driven = true;
                        break;
                    }
                }
                if (!driven) {
                    return false;
                }
            }

            return true;
        }

        /**
            Executes the given statement in a mocked environment to simulate the actions it would take and returns whether
            the statement is valid or not as an IntValue.
        */
        private IntValue SimulateStatementAction(SetStatement s) {
            // Setup to use the mocked environment in the set statement processor
            try {
                // Cleanup in finally runs whether the statement succeeds, is rejected, or throws
                // something else.
                var stmts = (TargetSetStatements)m_stmts;
                stmts.SetupForSimulation();
                m_stmts.SetStatementsLine(new[] { s }, FileLocation.Empty);
            } catch (XJEaseRuntimeException) {
                return false;
            } catch (PinConflictException) {
                return false;
            }
            finally {
                var stmts = (TargetSetStatements)m_stmts;
                stmts.CleanupAfterSimulation();
            }

            return true;
        }

        private static RTNetDriver QueryBusNetNextDriver(RTNetBase outputNet, RuntimeBus bus) {
            var lastDriver = outputNet.CurrentDriver;
            // PickNextDriver may change the net's current driver, so the previous driver is
            // reassigned right after. Only the candidate is returned. When the bus is under test,
            // its component is the single entry in the list passed in.
            var nextDriver = outputNet.PickNextDriver(bus.IsUnderTest ? new[] { bus.Component } : Enumerable.Empty<RTComponent>());
            outputNet.CurrentDriver = lastDriver;
            return nextDriver;
        }

        public void Writeable(BusRef busRef, ref IntValue result) {
            // Static check only, with no simulation. An empty range skips the loop and yields
            // true.
            var (startBit, bitCount, _) = busRef.GetBitRange(true);
            var bus = busRef.Bus;
            for (var i = startBit; i < (startBit + bitCount); ++i) {
                if (!IsPinWriteable(bus, i)) {
                    result = false;
                    return;
                }
            }

            result = true;
        }

        /**
            Checks the net that bus[index] connects to to verify that it can be assigned a value
            by a device that's not under test. Also checks if the net is non writeable due to the net
            below containing a JTAG pin or another blocking device.
        */
        private static bool IsPinWriteable(RuntimeBus bus, int index) {
            RTNet net = bus.Nets[index];
            if (net == null) {
                return false;
            }

            // A net with no current driver cannot be assigned through this bus.
            RTNetDriver driverPin = net.CurrentDriver;
            if (driverPin == null) {
                return false;
            }

            // A driver pin usable through JTAG can be set directly, so no further checks apply.
            if (driverPin.IsPin && bus.CanUseJtagPin(driverPin.Pin)) {
                return true;
            }

            if (driverPin.IsBlock && !BlockIsControllableDriver(bus, net, driverPin.Block)) {
                return false;
            }

            // A pin driver not usable through JTAG needs an alternative driver. None means false,
            // and a block alternative must be controllable. A pin alternative is accepted.
            if (driverPin.IsPin && !bus.CanUseJtagPin(driverPin.Pin)) {
                var nextDriver = QueryBusNetNextDriver(net, bus);
                if (nextDriver == null) {
                    return false;
                }
                if (nextDriver.IsBlock && !BlockIsControllableDriver(bus, net, nextDriver.Block)) {
                    return false;
                }
            }
            return true;
        }

        public void Writeable(BusRef busRef, IntValue writeValue, ref IntValue result) {
            // Pre-set to false so an early return leaves a defined result; the simulation runs
            // only after every bit passes the static check.
            result = false;
            Writeable(busRef, ref result);
            if (!result) {
                return;
            }
            var setStatement = new SetStatement(SetAccessType.Write, busRef, writeValue);
            result = SimulateStatementAction(setStatement);
        }

        public void Writeable(BusRef busRef, InputWriteValue a, ref IntValue result) {
            // Each bit must be able to stop being driven before an Input-access statement on the
            // range is simulated.
            var (startBit, bitCount, _) = busRef.GetBitRange(true);
            var bus = busRef.Bus;
            for (var i = startBit; i < (startBit + bitCount); ++i) {
                if (!CanPinBeDisabled(bus, i)) {
                    result = false;
                    return;
                }
            }

            var setStatement = new SetStatement(SetAccessType.Input, busRef);
            result = SimulateStatementAction(setStatement);
        }

        /**
            Verifies that the net that the given pin on the bus is connected to is not being forced to
            a specific driven value. Used to determine whether isolating is possible.
        */
        private static bool CanPinBeDisabled(RuntimeBus bus, int index) {
            RTNet net = bus.Nets[index];
            if (net == null) {
                return false;
            }

            RTNetDriver driverPin = net.CurrentDriver;
            if (driverPin == null) {
                // Unlike IsPinWriteable, no current driver passes here, because nothing forces the
                // net to a value.
                return true;
            }

            // Same buffer-pin rule as readability: a JTAG-usable buffer pin driving the net blocks
            // disabling.
            if (driverPin.IsPin && bus.CanUseJtagPin(driverPin.Pin) && driverPin.Pin.IsBufferPin) {
                return false;
            }

            if (driverPin.IsBlock && !BlockIsControllableDriver(bus, net, driverPin.Block)) {
                return false;
            }

            return true;
        }

        /**
            Verifies that the logic block driving the given net can be driven into an isolated state by
            ensuring that all other inputs to the block are not being driven by a pin (if the block only has
            temporary constraints active) or another block and that every control input to the block can be
            driven at 0 while the output net is not being driven.
        */
        private static bool BlockIsControllableDriver(RuntimeBus bus, RTNet outputNet, RTLogicBlock outputBlock) {
            // Input-capable nodes of the block other than the one attached to the output net.
            var inputs = outputBlock.Nodes.Where(n => n.IsInputCapable).Where(n => n.RelevantNet != outputNet);
            foreach (var node in inputs) {
                var driver = node.RelevantNet.CurrentDriver;
                if (driver == null) {
                    return false;
                }

                // A non-JTAG pin driving the input needs an alternative driver, and that
                // alternative must itself be a pin.
                if (driver.IsPin && !bus.CanUseJtagPin(driver.Pin)) {
                    var nextDriver = QueryBusNetNextDriver(node.RelevantNet, bus);
                    if (nextDriver == null) {
                        return false;
                    }
                    if (nextDriver.IsBlock) {
                        return false;
                    }
                }
                // An input fed back from this same block with no alternative driver is accepted
                // only if both nodes can output together. An alternative block driver fails. A
                // driver that is another block, or a JTAG-usable pin, passes this node unchecked.
                if (driver.IsBlock && driver.Block == outputBlock) {
                    var nextDriver = QueryBusNetNextDriver(node.RelevantNet, bus);
                    if (nextDriver == null) {
                        if (outputBlock.CanTwoNodesBothOutputSimultaneously(node, outputBlock.GetRTNode(outputNet))) {
                            continue;
                        }
                        return false;
                    }
                    if (nextDriver.IsBlock) {
                        return false;
                    }
                }
            }

            return true;
        }

        /**
            Filters the pins on a net to ignore any pins that are on jtag-mapped boards.
        */
        private IEnumerable<IActivePin> FilterNetPins(RTNetLink net) {
            // Only Jtag-type boards are dropped; pins on every other board type are kept.
            return net.Pins.Where(p => p.Component.Board.Type != BoardType.Jtag);
        }

        private static string GetNetFullName(RTNet net, RTBoard board) {
            // Super nets keep their display name; any other net becomes board name dot net name,
            // e.g. "B.GND".
            if (net.IsSuperNet) {
                return net.DisplayName;
            }
            return (board.Name + "." + net.Name);
        }

    }
}

/*
 * Checks that one bit of a named bus on a board's test device can be overridden by an optional
 * read source and an optional write source. Resolve finds the test device on its board, then the
 * bus by name, then the pin at BusIndex, and takes that pin's net. Each source that is set is then
 * checked against the net: a reader against the net's prioritised inputs, a writer against its
 * prioritised drivers. After that, each source resolves itself. Errors are produced lazily, so no
 * work happens until the caller enumerates them. When a logic source matches, the driving block's
 * node names are written back onto that source's LogicBlockSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
    public class BusAccessOverride : IBusAccessOverride, IEquatable<BusAccessOverride>
    {
        public DeviceRef TestDevice { get; }
        public string BusName { get; }
        public int BusIndex { get; }

        IBusAccessSource IBusAccessOverride.Reader => Reader;
        IBusAccessSource IBusAccessOverride.Writer => Writer;

        public BusAccessSource Reader { get; }
        public BusAccessSource Writer { get; }

        public BusAccessOverride(DeviceRef testDevice, string busName, int busIndex, BusAccessSource reader = null, BusAccessSource writer = null)
        {
            TestDevice = Guard.AgainstNull(testDevice, nameof(testDevice)); 
            
            BusName = Guard.AgainstNull(busName, nameof(busName));
            BusIndex = Guard.AgainstNegative(busIndex, nameof(busIndex));

            // Unset sources become the shared BusAccessSource.Null instead of null, so Resolve,
            // Detach, Equals and GetHashCode call Reader and Writer without null checks.
            Reader = reader ?? BusAccessSource.Null;
            Writer = writer ?? BusAccessSource.Null;

            // An empty board name is rejected as well as a null one, because GetTestDevice and
            // IsTestInVariant look the device up through its board.
            if (string.IsNullOrEmpty(testDevice.BoardName))
            {
                throw new ArgumentException($"{nameof(TestDevice)} must have board specified", nameof(testDevice));
            }
        }

        public IEnumerable<Error> Resolve(Project project)
        {
            // The reference is resolved against the project before the device is looked up on its
            // board.
            TestDevice.Resolve(project, null);
            var testDevice = GetTestDevice(TestDevice, project);
            if (testDevice == null)
            {
                // A missing device that some board variant lists yields no errors at all, and the
                // bus, pin and source checks are all skipped.
                if (IsTestInVariant(TestDevice, project))
                {
                    // Test device is part of a variant (may not be included in selected variant), so is valid.
                    yield break;
                }

                yield return Error.FromString("Test device for override not found.");
                yield break;
            }

            var bus = GetBusByName(testDevice, BusName);
            if (bus == null)
            {
                yield return Error.FromString("Bus for override not found.");
                yield break;
            }

            // The constructor keeps BusIndex non-negative, so only the upper bound needs checking:
            // with PinCount 8, BusIndex 8 gives a null pin and the error below.
            NCPin pin = BusIndex < bus.PinCount ? bus[BusIndex] : null;
            if (pin == null)
            {
                yield return new Error($"Pin on bus {BusName}, bit {BusIndex} not found.");
                yield break;
            }

            var net = pin.Net;

            Error e;
            // The reader and writer checks run independently, so one call can yield up to four
            // errors: two from drivers and two from the sources' own Resolve.
            if ((e = ResolveDriver(net, testDevice, Reader, project)) != null)
            {
                yield return e;
            }

            if ((e = ResolveDriver(net, testDevice, Writer, project)) != null)
            {
                yield return e;
            }

            if ((e = Reader.Resolve(project)) != null)
            {
                yield return e;
            }

            if ((e = Writer.Resolve(project)) != null)
            {
                yield return e;
            }
        }

        public void Detach()
        {
            TestDevice.Detach();
            Reader.Detach();
            Writer.Detach();
        }

        /// <summary>
        /// Sources are compared through BusAccessSource.Equals, which looks only at source type,
        /// device and pin number.
        /// </summary>
        public bool Equals(BusAccessOverride other)
        {
            if (other == null)
            {
                return false;
            }

            if (BusName != other.BusName || BusIndex != other.BusIndex)
            {
                return false;
            }

            if (!TestDevice.Equals(other.TestDevice))
            {
                return false;
            }
            
            if (!Writer.Equals(other.Writer) || !Reader.Equals(other.Reader))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BusAccessOverride);
        }

        public override int GetHashCode()
        {
            // The hash uses the same five values that Equals compares, which keeps equal overrides
            // in the same hash bucket.
            return HashCode.Combine(BusName, BusIndex, TestDevice, Reader, Writer);
        }

        private TestDevice GetTestDevice(DeviceRef deviceRef, Project project)
        {
            if (deviceRef.BoardName == null)
            {
                return null;
            }

            // The null check below treats a board missing from the project as a device that was
            // not found.
            var board = project.Boards[deviceRef.BoardName];
            if (board == null)
            {
                return null;
            }

            return board.TestDevices[deviceRef.Reference];
        }

        private bool IsTestInVariant(DeviceRef deviceRef, Project project)
        {
            if (deviceRef.BoardName == null)
            {
                return false;
            }

            var board = project.Boards[deviceRef.BoardName];
            if (board == null)
            {
                return false;
            }

            // True when any variant on the board has a test device variation whose device
            // reference equals this one.
            return board.Variants.Any(v => v.Variations.TestDeviceVariations.Any(tdv => tdv.Device.ToDeviceRef().Equals(deviceRef)));
        }

        private Error ResolveDriver(NCNet net, TestDevice testDevice, BusAccessSource busAccessSource, Project project)
        {
            // The shared Null source is matched by reference, and there is nothing to check for
            // it.
            if (busAccessSource == BusAccessSource.Null)
            {
                return null;
            }

            // The direction comes from identity with this override's Reader, so the argument must
            // be the Reader or Writer instance itself.
            bool isReader = busAccessSource == Reader;
            var drivers = isReader ? net.PrioritisedInputs : net.PrioritisedDrivers;
            var dirForError = isReader ? "read this net" : "write to this net";
            if (!drivers.Any())
            {
                return new Error(FormattableMessage.Construct(InvalidOverrideErrorMessage(testDevice, net), $"No {(isReader ? "inputs" : "drivers")} found for this net."));
            }

            // Source types not listed here pass once the net has at least one input or driver.
            switch (busAccessSource)
            {
                case ExternalPinSource _:
                case JtagPinSource _:
                    // External and JTAG pin sources need a pin driver on the same component with
                    // the same pin number.
                    var driver = FindPinDriver(busAccessSource, project, drivers);
                    if (driver == null)
                    {
                        return new Error(FormattableMessage.Construct(InvalidOverrideErrorMessage(testDevice, net), $"Pin {busAccessSource.PinNum} on device ", DeviceString(busAccessSource.Device), $" cannot {dirForError}."));
                    }
                    break;
                case LogicPinSource logicPin:
                    var logicDriver = FindLogicPinDriver(logicPin, drivers, project);
                    if (logicDriver == null)
                    {
                        return new Error(FormattableMessage.Construct(InvalidOverrideErrorMessage(testDevice, net), $"Logic on pin {busAccessSource.PinNum} device ", DeviceString(busAccessSource.Device), $" cannot {dirForError}."));
                    }

                    AddNodeNamesToLogicBlockSource(logicPin.LogicBlock, logicDriver);
                    break;
                case LogicNetSource logicNetSource:
                    var logicNetDriver = FindNetDriver(logicNetSource, drivers, net);
                    if (logicNetDriver == null)
                    {
                        return new Error(FormattableMessage.Construct(InvalidOverrideErrorMessage(testDevice, net), $"Cannot {dirForError} using logic on net."));
                    }

                    AddNodeNamesToLogicBlockSource(logicNetSource.LogicBlock, logicNetDriver);
                    break;
            }

            return null;
        }

        private static FormattableString DeviceString(DeviceRef device)
        {
            // The cast gives the conditional a FormattableString type, so the second interpolated
            // string converts to it too.
            return device != null ? (FormattableString)$"{device.ToLink()}" : $"unknown";
        }

        private FormattableString InvalidOverrideErrorMessage(TestDevice testDevice, NCNet net)
        {
            // The text ends with ". " because the callers append a detail sentence after it.
            return $"Invalid override specified for bus {BusName}, bit {BusIndex} on {testDevice.ToLink()} ({net.ToLink()}). ";
        }

        private NCDriver FindPinDriver(BusAccessSource busAccessSource, Project project, IEnumerable<NCDriver> drivers)
        {
            if (busAccessSource.Device == null)
            {
                return null;
            }

            // The device reference is resolved first, so that its NCComponent is available for the
            // comparison below.
            busAccessSource.Device.Resolve(project, null);
            
            return drivers.FirstOrDefault(i => i.IsPin && i.Pin.Component == busAccessSource.Device.NCComponent && i.Pin.PinNum == busAccessSource.PinNum);
        }

        private NCDriver FindNetDriver(LogicNetSource logicNetSource, IEnumerable<NCDriver> drivers, NCNet net)
        {
            var drivingBlocks = drivers.Where(d => d.IsBlock);
            // A block whose pin set matches the source's PinRefs is preferred. Otherwise the first
            // block with a non-pin node on the same supernet as the net is used.
            NCDriver driver = FindDriverWithBlock(drivingBlocks, logicNetSource.LogicBlock);
            return driver ?? drivingBlocks.FirstOrDefault(d => d.LogicBlock.Nodes.Any(n => !(n is NCPin) && n.LogicBlockRelevantNet.SuperNet == net.SuperNet));
        }

        private NCDriver FindLogicPinDriver(LogicPinSource pinSource, IEnumerable<NCDriver> drivers, Project project)
        {
            pinSource.Pin.Resolve(project);
            var drivingBlocks = drivers.Where(d => d.IsBlock);
            // Keeps each block that has a node on the logic pin's net with the same display name.
            // If the pin does not resolve to an NCPin, nothing matches and the caller reports an
            // error.
            var drivingPinsInBlocks = drivingBlocks.SelectMany(d => d.LogicBlock.Nodes, (d, node) => new { d, node }).Where(a => pinSource.Pin.NCPin != null && a.node.LogicBlockRelevantNet == pinSource.Pin.NCPin.Net && a.node.DisplayName == pinSource.Pin.NCPin.DisplayName).Select(a => a.d);
            NCDriver driver = FindDriverWithBlock(drivingPinsInBlocks, pinSource.LogicBlock);
            return driver ?? drivingPinsInBlocks.FirstOrDefault();
        }

        private NCDriver FindDriverWithBlock(IEnumerable<NCDriver> drivers, LogicBlockSource logicBlockSource)
        {
            // The block's pins, converted to pin references, must form the same set as the PinRefs
            // recorded on the source.
            return drivers.FirstOrDefault(driver => driver.LogicBlock.AllPins.Select(p => p.ToDescriptor().ToPinRef()).IsSameSet(logicBlockSource.PinRefs));
        }

        private void AddNodeNamesToLogicBlockSource(LogicBlockSource logicBlockSource, NCDriver driver)
        {
            if (driver != null)
            {
                // Select is deferred, so the stored names are a query over the driver's nodes, not
                // a copy.
                logicBlockSource.NodeDisplayNames = driver.LogicBlock.Nodes.Select(n => n.DisplayName);
            }
        }

        private DeviceBus GetBusByName(TestDevice testDevice, string busName)
        {
            if (testDevice == null)
            {
                return null;
            }

            // When the name is absent, TryGetValue leaves bus at its default of null, which
            // Resolve reports as a missing bus.
            testDevice.Busses.TryGetValue(busName, out var bus);

            return bus;
        }

        public override string ToString()
        {
            // With no sources set, both sides print as "None", taken from NullSource.ToString.
            return $"{TestDevice.DisplayName}.{BusName}[{BusIndex}]  --  R={Reader}  --  W={Writer}";
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A named group of pins declared in a device file, with the value the pins are driven to
    /// when the device is disabled and the test coverage the device file gives them.
    /// </summary>
    public class Bus : IHasKey, IPreambleItem, IDeepEquatable<Bus>
    {
        private readonly List<PinRef> m_pins;

        public Bus(string name) : this(name, Enumerable.Empty<PinRef>())
        {
        }

        public Bus(string name, IEnumerable<PinRef> pins)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            m_pins = pins?.ToList() ?? new List<PinRef>();
        }

        public Bus(string name, DriveValue disable, NcTestCoverage coverage, FileLocation location) : this(name)
        {
            Disable = disable;
            Coverage = coverage;
            Location = location;
        }

        public string Name { get; }

        public string Key => Name;

        public string DisplayName => Name;

        public IReadOnlyList<PinRef> Pins => m_pins;

        /// <summary>DISABLE means no disable value has been given yet.</summary>
        public DriveValue Disable { get; set; } = DriveValue.DISABLE;

        public NcTestCoverage Coverage { get; set; }

        public FileLocation Location { get; set; }

        public void AddPin(PinRef pin) => m_pins.Add(pin);

        /// <summary>The copy has its own pin list (of cloned, unresolved pins).</summary>
        public Bus Clone() => new Bus(Name, m_pins.Select(p => p.Clone())) { Disable = Disable, Coverage = Coverage, Location = Location };

        public bool DeepEquals(Bus other)
        {
            return other != null
                   && Name == other.Name
                   && Disable == other.Disable
                   && Coverage == other.Coverage
                   && m_pins.SequenceEqual(other.m_pins);
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A bus of a device file placed on one test device: the circuit pin each bus pin resolved to
    /// (null when not found), in bus order.
    /// </summary>
    public class DeviceBus : IHasKey, IErrorAndWarningObservable
    {
        private readonly NCPin[] m_pins;
        private readonly string[] m_pinDisplayNames;
        private readonly ErrorContainer m_missingPins = new ErrorContainer(null);

        public DeviceBus(TestDevice device, Bus bus)
        {
            Device = device ?? throw new ArgumentNullException(nameof(device));
            DeviceFileBus = bus ?? throw new ArgumentNullException(nameof(bus));
            m_pins = new NCPin[bus.Pins.Count];
            m_pinDisplayNames = new string[bus.Pins.Count];
        }

        private DeviceBus(DeviceBus other) : this(other.Device, other.DeviceFileBus)
        {
            Array.Copy(other.m_pins, m_pins, m_pins.Length);
            Array.Copy(other.m_pinDisplayNames, m_pinDisplayNames, m_pinDisplayNames.Length);
        }

        public TestDevice Device { get; }

        /// <summary>The bus as the device file declares it.</summary>
        public Bus DeviceFileBus { get; }

        public string Name => DeviceFileBus.Name;

        public string Key => Name;

        public int PinCount => m_pins.Length;

        public NCPin this[int index]
        {
            get => m_pins[index];
            set => m_pins[index] = value;
        }

        /// <summary>Every pin slot of the bus, null where the pin was not found.</summary>
        public IEnumerable<NCPin> AllPins => m_pins;

        public IEnumerable<NCPin> ResolvedPins => m_pins.Where(p => p != null);

        /// <summary>Names a pin slot that did not resolve, for messages.</summary>
        public void SetPinDisplayName(int index, string displayName) => m_pinDisplayNames[index] = displayName;

        /// <summary>The name given to a pin slot with SetPinDisplayName, or null.</summary>
        public string GetPinDisplayName(int index) => m_pinDisplayNames[index];

        public bool Matches(DeviceBusDescriptor descriptor) =>
            descriptor != null && descriptor.BusName == Name && Device.ToDescriptor().Equals(descriptor.ParentDevice);

        /// <summary>
        /// Reports the pins of the bus that were not found on the circuit; true when every pin
        /// was found.
        /// </summary>
        public bool Check()
        {
            var missing = Enumerable.Range(0, m_pins.Length).Where(i => m_pins[i] == null)
                .Select(i => m_pinDisplayNames[i] ?? DeviceFileBus.Pins[i].DisplayName).ToList();
            if (missing.Count == 0)
            {
                m_missingPins.Value = null;
                return true;
            }

            m_missingPins.Value = new Error(DeviceFileBus.Location,
                $"Bus {Name} of {Device.ToLink()}: pins not found: {string.Join(", ", missing)}")
            {
                Screens = new[] { ScreenId.CategoriseDevices },
            };
            return false;
        }

        public void Detach()
        {
            m_missingPins.Value = null;
        }

        public DeviceBus Clone() => new DeviceBus(this);

        public bool Attach(IErrorAndWarningObserver observer) => m_missingPins.Attach(observer);

        public override string ToString() => $"{Device.DisplayName}.{Name}";
    }

    /// <summary>A DISABLE DEVICE entry of a device file: the value a bus is driven to.</summary>
    public class DisableDevice : IPreambleItem
    {
        public DisableDevice(string busName, DriveValue state)
        {
            BusName = busName;
            State = state;
        }

        public string BusName { get; }

        public DriveValue State { get; }

        public FileLocation Location { get; set; }
    }

    /// <summary>A TEST COVERAGE entry of a device file: the coverage a bus gives.</summary>
    public class TestCoverageItem : IPreambleItem
    {
        public TestCoverageItem(string busName, NcTestCoverage coverage)
        {
            BusName = busName;
            Coverage = coverage;
        }

        public string BusName { get; }

        public NcTestCoverage Coverage { get; }

        public FileLocation Location { get; set; }
    }
}

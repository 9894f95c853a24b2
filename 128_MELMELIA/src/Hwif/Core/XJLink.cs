using System;
using System.Collections.Generic;
using System.Linq;
using JtagController;
using MELMELIA.Common;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif
{
    /// <summary>What is known about a plugged XJLink without opening it.</summary>
    public class XJLinkParams
    {
        public uint SerialNumber { get; set; }
        public string Name { get; set; }
        public string PcbSerialNumber { get; set; }
        public XJLinkType Type { get; set; }
        public string DevicePath { get; set; }
        public string FirmwareVersion { get; set; }
        public IList<AuthCode> AuthCodes { get; set; } = new List<AuthCode>();

        internal static XJLinkParams FromController(SimulatedController controller) => new XJLinkParams
        {
            SerialNumber = controller.SerialNumber,
            Name = controller.Name,
            PcbSerialNumber = controller.PcbSerialNumber,
            Type = XJLinkType.XJLink1,
            DevicePath = "sim:" + controller.SerialNumber,
            FirmwareVersion = controller.FirmwareVersion,
            AuthCodes = controller.AuthCodes.Select(c => new AuthCode(c)).ToList(),
        };
    }

    /// <summary>A plugged XJLink: its identity, the licences in its EEPROM, and handles onto it.</summary>
    public class XJLink : IXJLink
    {
        public static readonly Version ZeroVersion = new Version(0, 0);
        public static readonly DateTime ExpiryNever = DateTime.MaxValue;
        public static readonly DateTime ExpiryInvalid = DateTime.MinValue;

        private readonly XJLinkParams m_params;

        internal XJLink(XJLinkParams parameters)
        {
            m_params = parameters;
        }

        /// <summary>Raised when an XJLink is plugged or unplugged.</summary>
        public static event EventHandler<XJLinkEventArgs> Plugged;
        public static event EventHandler<XJLinkEventArgs> Unplugged;

        /// <summary>The XJLinks plugged in now.</summary>
        public static IEnumerable<XJLink> All => ControllerBus.Plugged.Select(c => new XJLink(XJLinkParams.FromController(c)));

        /// <summary>The plugged XJLink with this serial number, or null.</summary>
        public static XJLink Find(uint serialNumber) => All.FirstOrDefault(x => x.SerialNumber == serialNumber);

        /// <summary>
        /// Makes sure the plugged XJLinks can be listed before a licence check. Here they are read
        /// straight from the controller bus, so there is no manager process to start.
        /// </summary>
        public static void EnsureXJLinkManager()
        {
        }

        internal static void OnPlugged(XJLink link) => Plugged?.Invoke(null, new XJLinkEventArgs(link));

        internal static void OnUnplugged(XJLink link) => Unplugged?.Invoke(null, new XJLinkEventArgs(link));

        public uint SerialNumber => m_params.SerialNumber;
        public string PcbSerialNumber => m_params.PcbSerialNumber;
        public string Name => m_params.Name;
        public string TypeDescription => Type == XJLinkType.XJLink1 ? "XJLink" : "XJLink2";
        public string DevicePath => m_params.DevicePath;
        public XJLinkType Type => m_params.Type;
        public string FirmwareVersion => m_params.FirmwareVersion;
        public Version HardwareVersion => ZeroVersion;
        public Version DriverVersion => ZeroVersion;
        public uint FpgaId => 0;
        public XJLinkCapabilities Capabilities => XJLinkCapabilities.HasPowerPin1;

        public IEnumerable<AuthCode> AuthCodes => m_params.AuthCodes;

        /// <summary>The modules the auth codes in the EEPROM unlock.</summary>
        public AuthModule AuthBits => AuthCodes.Aggregate(AuthModule.None, (bits, code) => bits | code.Modules);

        public bool HasHardwareLicence => (AuthBits & AuthModule.Hardware) != 0;

        public DateTime MaintenanceExpiry => AuthCodes.Any() ? AuthCodes.Max(c => c.MaintenanceExpiry) : ExpiryInvalid;

        private SimulatedController Controller => ControllerBus.Find(SerialNumber);

        public bool IsAvailable => Controller != null && !Controller.InUse;

        public bool IsInUse => Controller?.InUse ?? false;

        /// <summary>Opens the XJLink with the configuration's pin map; it stays in use until the handle is disposed.</summary>
        public HardwareHandle GetHandle(HardwareConfig config)
        {
            var controller = Controller ?? throw new HardwareException("XJLink {0} is not plugged in", SerialNumber);
            if (controller.InUse)
                throw new HardwareException("XJLink {0} is in use", SerialNumber);
            var handle = new XJLink1.XJLink1Handle(this, controller, config);
            handle.SetupPinMap(config?.PinMap ?? PinmapFactory.Create(PinMappingType.Safe, false), false);
            return handle;
        }

        public override string ToString() => $"{Name} ({SerialNumber})";
    }

    /// <summary>How a handle is opened: pin map, TCK frequency and skew.</summary>
    [Serializable]
    public class HardwareConfig
    {
        public HardwareConfig()
        {
        }

        public HardwareConfig(HardwareConfig other)
        {
            if (other == null)
                return;
            PinMap = other.PinMap;
            Frequency = other.Frequency;
            FrequencyPriority = other.FrequencyPriority;
            LockPinMap = other.LockPinMap;
            AutoSkew = other.AutoSkew;
            m_autoSkewOverrides.AddRange(other.m_autoSkewOverrides);
        }

        private readonly List<SkewOverride> m_autoSkewOverrides = new List<SkewOverride>();

        /// <summary>Skews the chain uses instead of measuring them.</summary>
        public IEnumerable<SkewOverride> AutoSkewOverrides => m_autoSkewOverrides;

        public void AddSkewOverride(SkewOverride skewOverride) => m_autoSkewOverrides.Add(skewOverride);

        public PinMapping PinMap { get; set; }

        /// <summary>The TCK frequency to use, or null to let the chain choose.</summary>
        public Frequency? Frequency { get; set; }

        public FreqPriority FrequencyPriority { get; set; }

        /// <summary>True if scans may not change the pin map.</summary>
        public bool LockPinMap { get; set; }

        public bool AutoSkew { get; set; } = true;
    }

    /// <summary>Who set the TCK frequency, lowest first: a higher priority replaces a lower one.</summary>
    public enum FreqPriority
    {
        Default,
        Hardware,
        OnChainRead,
        BSDLFirst,
        ProjectFirst,
        Xjease,
        Controlled,
        Override,
    }
}

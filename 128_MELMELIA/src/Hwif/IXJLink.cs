/*
 * Describes one piece of programming hardware through read-only identity, licensing, version,
 * capability and availability details. GetHandle is the only member that acts on the hardware: it
 * turns a HardwareConfig into a HardwareHandle for use.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using MELMELIA.Common;
using MELMELIA.Hwif.XJLink1;

namespace MELMELIA.Hwif
{
  /// <summary>
  /// Interface for all XJLink/programming hardware
  /// </summary>
  public interface IXJLink
  {
    uint SerialNumber { get; }
    string PcbSerialNumber { get; }
    
    string Name { get; }

    string TypeDescription { get; }
    string DevicePath { get; }

    /// <summary>
    /// AuthModule is a flags enum, so this single value can mark several licensed modules at once.
    /// </summary>
    AuthModule AuthBits { get; }
    IEnumerable<AuthCode> AuthCodes { get; }

    DateTime MaintenanceExpiry { get; }
    bool HasHardwareLicence { get; }

    XJLinkType Type { get; }

    System.Version HardwareVersion { get; }
    /// <summary>
    /// XJLinkCapabilities is also a flags enum, so one device can report a button, LEDs and power
    /// pins together.
    /// </summary>
    XJLinkCapabilities Capabilities { get; }

    string FirmwareVersion { get; }

    uint FpgaId { get; }
    System.Version DriverVersion { get; }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    HardwareHandle GetHandle(HardwareConfig config);

    bool IsAvailable { get; }
    bool IsInUse { get; }
  }
}

using System;
using System.Collections.Generic;

namespace MELMELIA.XJLinkManager
{
  /// <summary>
  /// Two overloads: a composite format with arguments, or a plain message.
  /// </summary>
  public interface IXJLinkMgrLog
  {
    void Log(string format, params object[] args);
    void Log(string message);
  }

  /// <summary>
  /// Represents an external XJLink manager.
  /// </summary>
  public interface IXJLinkMgr
  {
    event EventHandler Exit;

    /// <summary>
    /// Occurs when an XJLink is plugged in
    /// </summary>
    event EventHandler<Hwif.XJLinkEventArgs> Plugged;

    event EventHandler<Hwif.XJLinkEventArgs> Unplugged;
    event EventHandler<FaultyXJLinkEventArgs> FaultyPlugged;

    /// <summary>
    /// Each change event has a matching error event for the same operation.
    /// </summary>
    event EventHandler<Hwif.XJLinkChangedEventArgs> AuthCodesChanged;
    event EventHandler<Hwif.XJLinkErrorEventArgs> AuthCodesError;

    event EventHandler<Hwif.XJLinkChangedEventArgs> NameChanged;
    event EventHandler<Hwif.XJLinkErrorEventArgs> NameError;

    event EventHandler<Hwif.XJLinkChangedEventArgs> FirmwareProgrammed;
    event EventHandler<Hwif.XJLinkErrorEventArgs> FirmwareError;
    event EventHandler<FirmwareUpdateWarningEventArgs> FirmwareWarning;

    /// <summary>
    /// Posts a plain text string message from the XJLinkManager.
    /// </summary>
    event EventHandler<Hwif.MessageEventArgs> Message;

    /// <summary>
    /// Gets a list of XJLinks which have been plugged and appear faulty.
    /// </summary>
    IEnumerable<Hwif.FaultyXJLink> FaultyXJLinks { get; }

    /// <summary>
    /// Gets or sets the time period within which two consecutive unplug events from an XJLink will be 
    /// considered to be faulty.
    /// </summary>
    TimeSpan FaultyXJLinkWindow { get; set; }

    string MaintenanceListFileName { get; }

    void Initialise();

    Hwif.XJLinkAuthInfo GetAuthInfo(Hwif.XJLink link);

    /// <summary>
    /// The adapter's storage holds at most Eeprom.AuthCodeCount (20) codes, each
    /// Eeprom.AuthCodeSize (24) long.
    /// </summary>
    void InstallAuthCode(Hwif.XJLink link, string authcodeStr);

    void RemoveAuthCode(Hwif.XJLink link, int slotIndex);


    void SetName(Hwif.XJLink link, string name);

    /// <param name="serialNo">Serial number of the XJLink to program.</param>
    /// <param name="xjfFilename">
    /// Pathname of the XJF file from which to extract firmware.
    /// </param>
    /// <param name="force">
    /// If specified, the XJLink will be reprogrammed regardless of the previously programmed firmware version.
    /// </param>
    void UpdateFirmware(uint serialNo, string xjfFilename, bool force);

    void RefreshMaintenanceExpiry();
  }
}

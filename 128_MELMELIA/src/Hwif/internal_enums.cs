namespace MELMELIA.Hwif
{
  /// <summary>
  /// Used to tell object who is calling so we can do appropriate cleanup
  /// </summary>
  enum CleanupMode
  {
    /// <summary>
    /// Single bits come first and the rest are unions of them. Disposing is 15, and Finalizing is
    /// 7, leaving out ManagedFree because managed objects may already be finalized.
    /// </summary>
    Stop = 1,
    Unconfigure = 2,
    UnmanagedFree = 4,
    ManagedFree = 8,
    Disposing = (Stop | Unconfigure | UnmanagedFree | ManagedFree),
    Finalizing = (Stop | Unconfigure | UnmanagedFree),
    PermanentTeleport = (Stop | UnmanagedFree | ManagedFree),
    TemporaryTeleport = (Stop),
  }

  public enum EepromAddress : uint
  {
    IdData = 0,
    ConfigByte = 7,
    Firmware = ConfigByte + 1,
    /// <summary>
    /// Firmware starts at 8, so it spans 4096 bytes before its checksum.
    /// </summary>
    FirmwareChecksum = 4104,
    /// <summary>
    /// Name is at 7616 and SerialNumber at 7680. PcbSerialNumber is at 7584, ending where Name
    /// starts. AuthCodes is at 7690, and HardwareType is at 8170, after 20 codes of 24.
    /// </summary>
    Name = 7616,
    SerialNumber = Name + Eeprom.NameBytes,
    PcbSerialNumber = Name - Eeprom.PcbSerialNumberBytes, //Backwards compatible with previous hardware versions
    AuthCodes = SerialNumber + Eeprom.SerialNumberSize, // +10
    HardwareType = AuthCodes + (Eeprom.AuthCodeCount * Eeprom.AuthCodeSize),
    HardwareRevision = HardwareType + 1,
  }
}

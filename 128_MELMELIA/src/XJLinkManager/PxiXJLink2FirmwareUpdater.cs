/*
 * Checks PXI XJLink2 firmware updates, then writes them. Validate rejects handles that are not PXI
 * raw handles and drivers that are too old or transitional. It fetches the image and an optional
 * device id for the device's variant and sorts the installed and new firmware versions into Old,
 * Transitional and New. IsUpdatePossible looks up that pair with the driver type and allows the
 * update, warns or refuses. DoWrite then uses the image and device id stored by Validate, so
 * Validate must run first. It strips the bit-file header, programs the EEPROM, verifies it by
 * reading back, and writes the device id and asks for a reboot when there is one.
 */
using System;
using System.Collections.Generic;
using MELMELIA.BitFile;
using MELMELIA.BitFile.Xjf;
using MELMELIA.Hwif;
using MELMELIA.Hwif.XJLink2;

namespace MELMELIA.XJLinkManager
{
    class PxiXJLink2FirmwareUpdater : FirmwareUpdater
    {
        /// <summary>
        /// Set from the driver version by IdentifyDriver: below 0.9.1 Old, 0.9.1 up to 1.0
        /// OldModified, 1.0 up to 1.1 Transitional, 1.1 up to 1.2.1 OutOfDate, and 1.2.1 or later
        /// New.
        /// </summary>
        private enum DriverType
        {
            Old,
            OldModified,
            Transitional,
            New,
            OutOfDate,
        }

        /// <summary>
        /// Firmware versions below 3 are Old, 3 to 8 are Transitional, and 9 or later are New.
        /// </summary>
        private enum FirmwareType
        {
            Old,
            Transitional,
            New,
        }

        /// <summary>
        /// Ok lets the update go ahead, Warning is shown to the user, and Error is thrown as a
        /// HardwareException.
        /// </summary>
        private enum UpdateCheckResultType
        {
            Ok,
            Warning,
            Error,
        }

        /// <summary>
        /// Thresholds for IdentifyDriver. FIRST_NEW_DRIVER is lower than REQUIRED_NEW_DRIVER, so
        /// drivers from 1.1 up to but not including 1.2.1 are classed as OutOfDate.
        /// </summary>
        private readonly static Version REQUIRED_OLDMODIFIED_DRIVER = new Version(0, 9, 1, 0);

        private readonly static Version FIRST_TRANSITIONAL_DRIVER = new Version(1, 0, 0, 0);

        private readonly static Version REQUIRED_NEW_DRIVER = new Version(1, 2, 1, 0);

        private readonly static Version FIRST_NEW_DRIVER = new Version(1, 1, 0, 0);

        /// <summary>
        /// A three-part version, so it prints as 1.0.5 in the warning built by
        /// NeedManualDriverUpgradeToTransitional.
        /// </summary>
        private readonly static Version CURRENT_TRANSITIONAL_DRIVER = new Version(1, 0, 5);


        /// <summary>
        /// Outcome of one IsUpdatePossible lookup; Ok carries a null message.
        /// </summary>
        private struct UpdateCheckResult
        {
            private UpdateCheckResult(UpdateCheckResultType type, string message)
            {
                this.Type = type;
                this.Message = message;
            }

            public static UpdateCheckResult Ok()
            {
                return new UpdateCheckResult(UpdateCheckResultType.Ok, null);
            }

            public static UpdateCheckResult Warning(string message)
            {
                return new UpdateCheckResult(UpdateCheckResultType.Warning, message);
            }

            public static UpdateCheckResult Error(string message)
            {
                return new UpdateCheckResult(UpdateCheckResultType.Error, message);
            }

            public readonly UpdateCheckResultType Type;

            public readonly string Message;
        }

        /// <summary>
        /// Filled by Validate from the archive and read by DoWrite.
        /// </summary>
        private byte[] m_image;

        /// <summary>
        /// Null when the archive has no device ids; DoWrite then writes none and does not set
        /// RebootRequired.
        /// </summary>
        private int? m_deviceId;

        private const int MIN_TRANSITIONAL_FIRMWARE = 3;

        private const int MIN_NEW_FIRMWARE = 9;

        internal PxiXJLink2FirmwareUpdater(XJLink xjlink, IFirmwareArchive archive)
            : base(xjlink, archive)
        {
            // If anything throws before succeeded is set, the partly built updater is disposed
            // before the exception leaves the constructor.
            bool succeeded = false;
            try
            {
                System.Diagnostics.Trace.Assert(this.DeviceType == XJLinkType.XJLink2Pxi);
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                {
                    Dispose(true);
                }
            }
        }

        protected override void DoWrite(ref RawHandle raw)
        {
            try
            {
                // The image is parsed as a bit file, and only the configuration data after its
                // header is written.
                XilinxBitFileParser parser = new XilinxBitFileParser(this.m_image);

                parser.Parse();

                byte[] buffer = new byte[parser.DataLength];
                Array.Copy(this.m_image, (int)parser.DataOffset, buffer, 0, buffer.Length);

                raw.WriteEeprom(EepromAddress.Firmware, buffer);

                // Verify by reading back and comparing with buffer
                var actual = raw.ReadEeprom(EepromAddress.Firmware, (ulong)buffer.Length);

                // Only the first ten mismatching offsets are collected and the scan stops once it
                // has them, keeping the message short, e.g. Data differs at the following offsets:
                // 4, 5, 1024.
                var differentOffsets = new List<int>();
                int pos = 0;
                while ((pos < buffer.Length) && (differentOffsets.Count < 10))
                {
                    if (buffer[pos] != actual[pos])
                        differentOffsets.Add(pos);
                    ++pos;
                }
                if (differentOffsets.Count > 0)
                {
                    throw new HardwareException(
                        String.Format(
                            "Firmware programming verification failed. Data differs at the following offsets: {0}",
                            String.Join(", ", differentOffsets)
                            )
                        );
                }
                // The device id is written only after the firmware has verified, and only then is
                // RebootRequired set.
                if (m_deviceId.HasValue)
                {
                    WriteDeviceId(raw, (ushort)m_deviceId.Value);
                    RebootRequired = true;
                }
            }
            catch (BitFileException ex)
            {
                // Only bit-file parse errors are translated here; HardwareException from writing
                // or verifying passes through unchanged.
                throw new HardwareException("Failed to parse the firmware file: {0}", ex.Message);
            }
        }

        protected override void Validate(ref RawHandle raw)
        {
            try
            {
                // Only a PXI raw handle offers the driver and firmware version queries used below.
                var pxiRaw = raw as RawPxiXJLink2Handle;
                if (pxiRaw == null)
                {
                    throw new HardwareException("Device does not appear to be an XJLink2-PXI");
                }
                else
                {
                    // The variant, derived from the device path, selects both the device id and
                    // the image inside the archive.
                    var variant = Hwif.XJLink2.XJLink2Handle.GetVariant(XJLinkType.XJLink2Pxi, raw.DevicePath);
                    // Throws for Old, OutOfDate and Transitional drivers before any image is
                    // fetched.
                    DriverType driver = CheckDriverVersion(pxiRaw);
                    if (m_archive.HasDeviceIds)
                    {
                        m_deviceId = m_archive.GetDeviceId(variant);
                        CheckDeviceIdChange(raw);
                    }
                    m_image = m_archive.GetImage(variant);

                    // Images under 512 bytes are refused. This check is outside the inner try, so
                    // Force cannot override it.
                    if (m_image.Length < 512)
                    {
                        throw new HardwareException("Invalid firmware image");
                    }

                    // Any HardwareException from here on, including an Error from the update
                    // table, can be overridden with Force when the link is a FaultyXJLink.
                    try
                    {
                        int currentVersion = pxiRaw.GetIntFirmwareVersion();
                        // The image version is the archive's version, the same for every variant.
                        int imageVersion = m_archive.Version;

                        FirmwareType imageFirmware;
                        // For example, image version 9 is New and an installed version 5 is
                        // Transitional; with a New driver that pair is Ok.
                        if (imageVersion >= MIN_NEW_FIRMWARE)
                            imageFirmware = FirmwareType.New;
                        else if (imageVersion >= MIN_TRANSITIONAL_FIRMWARE)
                            imageFirmware = FirmwareType.Transitional;
                        else
                            imageFirmware = FirmwareType.Old;

                        FirmwareType currentFirmware;
                        if (currentVersion >= MIN_NEW_FIRMWARE)
                            currentFirmware = FirmwareType.New;
                        else if (currentVersion >= MIN_TRANSITIONAL_FIRMWARE)
                            currentFirmware = FirmwareType.Transitional;
                        else
                            currentFirmware = FirmwareType.Old;

                        // A Warning goes to DisplayWarning and, if that returns, validation goes
                        // on. An Error is thrown and reaches the catch below.
                        UpdateCheckResult result = IsUpdatePossible(currentFirmware, imageFirmware, driver);
                        switch (result.Type)
                        {
                            case UpdateCheckResultType.Warning:
                                DisplayWarning(result.Message);
                                break;

                            case UpdateCheckResultType.Error:
                                throw new HardwareException(result.Message);
                        }

                        CheckEepromId(pxiRaw);

                        // Base validation runs last, only once the version checks have passed.
                        base.Validate(ref raw);
                    }
                    catch (HardwareException)
                    {
                        // Allow user to continue if they wish if PLL has been configured incorrectly
                        if (Force && this.m_currentLink is FaultyXJLink)
                        {
                            // When this path is taken, the checks left in the try block, such as
                            // CheckEepromId and base.Validate, are skipped, and Validate returns
                            // normally.
                            DisplayWarning("The device is in a faulty state and its current configuration cannot be determined. Click OK to continue and try and reprogram the firmware, or Cancel to stop.");
                        }
                        else
                        {
                            // A bare throw keeps the original stack trace.
                            throw;
                        }
                    }
                }
            }
            catch (FirmwareFormatException ex)
            {
                // Archive format errors are wrapped as a HardwareException that keeps the original
                // as the inner exception.
                throw new HardwareException(ex.Message, ex);
            }
            GC.KeepAlive(this);
        }

        private static DriverType CheckDriverVersion(RawPxiXJLink2Handle handle)
        {
            // For example, driver 1.0.3 is Transitional and throws the temporary-driver message,
            // while 0.9.1 (OldModified) and 1.2.1 (New) are returned.
            DriverType driver = IdentifyDriver(handle.GetDriverVersion());
            switch (driver)
            {
                case DriverType.Old:
                case DriverType.OutOfDate:
                    {
                        UpdateCheckResult result = NeedLatestDriverPackage();
                        throw new HardwareException(result.Message);
                    }

                case DriverType.Transitional:
                    {
                        UpdateCheckResult result = NeedSpecialTransitionalDriver();
                        throw new HardwareException(result.Message);
                    }
            }

            return driver;
        }

        /// <summary>
        /// Table of allowed moves from the installed firmware band to the image's band for each
        /// driver type. With an OldModified driver, Old firmware may go to Old or New, and to
        /// Transitional with a warning. With a New driver, New may stay New and Transitional may go
        /// to New, while New going back to Old or Transitional gives a warning. Any pair not
        /// listed, such as Old firmware under a New driver, falls through to the general error at
        /// the end.
        /// </summary>
        private UpdateCheckResult IsUpdatePossible(
            FirmwareType from,
            FirmwareType to,
            DriverType driver)
        {
            switch (driver)
            {
                case DriverType.Old:
                case DriverType.OutOfDate:
                    if (from == FirmwareType.Old)
                    {
                        if (to == FirmwareType.Old)
                        {
                            return UpdateCheckResult.Ok();
                        }
                        if (to == FirmwareType.Transitional)
                        {
                            return NeedManualDriverUpgradeToTransitional();
                        }
                        if (to == FirmwareType.New)
                        {
                            return UpdateCheckResult.Error("The installed driver is too old. Please install the latest MELMELIA driver package before applying this firmware update.");
                        }
                    }
                    break;

                case DriverType.OldModified:
                    if (from == FirmwareType.Old)
                    {
                        if (to == FirmwareType.Old)
                        {
                            return UpdateCheckResult.Ok();
                        }
                        if (to == FirmwareType.Transitional)
                        {
                            return NeedManualDriverUpgradeToTransitional();
                        }
                        if (to == FirmwareType.New)
                        {
                            return UpdateCheckResult.Ok();
                        }
                    }
                    break;

                case DriverType.Transitional:
                    if (from == FirmwareType.Transitional)
                    {
                        if (to == FirmwareType.Old)
                        {
                            return UpdateCheckResult.Warning("After this firmware update the device may not be functional and the driver will need to be downgraded to a 0.9.x version of the driver.");
                        }
                        if (to == FirmwareType.Transitional)
                        {
                            return UpdateCheckResult.Ok();
                        }
                        if (to == FirmwareType.New)
                        {
                            return UpdateCheckResult.Error("To perform this upgrade you need to manually install a temporary driver. Please contact MELMELIA Support for more information.");
                        }
                    }
                    break;

                case DriverType.New:
                    if (from == FirmwareType.New)
                    {
                        if (to == FirmwareType.Old || to == FirmwareType.Transitional)
                        {
                            return UnsureOfWhichOldDriverIsInstalled();
                        }
                        if (to == FirmwareType.New)
                        {
                            return UpdateCheckResult.Ok();
                        }
                    }
                    else if (from == FirmwareType.Transitional)
                    {
                        if (to == FirmwareType.New)
                        {
                            return UpdateCheckResult.Ok();
                        }
                    }
                    break;
            }

            return UpdateCheckResult.Error("This firmware update cannot be applied with the current driver version.");
        }

        /// <summary>
        /// Warning that names the transitional driver version, printed as 1.0.5.
        /// </summary>
        private static UpdateCheckResult NeedManualDriverUpgradeToTransitional()
        {
            return UpdateCheckResult.Warning(
                String.Format(
                    "After this firmware update the device may not be functional and the driver will need to be updated to version {0}.",
                    CURRENT_TRANSITIONAL_DRIVER)
                );
        }

        private static UpdateCheckResult NeedLatestDriverPackage()
        {
            return UpdateCheckResult.Error("The installed driver is too old. Please install the latest MELMELIA driver package before applying this firmware update.");
        }

        private static UpdateCheckResult NeedManualDriverDowngradeToNewModified()
        {
            return UpdateCheckResult.Warning("After this firmware update the device may not be functional and the driver will need to be downgraded to a 0.9.x version of the driver.");
        }

        private static UpdateCheckResult NeedSpecialTransitionalDriver()
        {
            return UpdateCheckResult.Error("To perform this upgrade you need to manually install a temporary driver. Please contact MELMELIA Support for more information.");
        }

        /// <summary>
        /// Used when a New driver would run firmware older than New.
        /// </summary>
        private static UpdateCheckResult UnsureOfWhichOldDriverIsInstalled()
        {
            return UpdateCheckResult.Warning(
                "After this firmware update the device may not be functional without the correct driver being installed. " +
                "Please contact MELMELIA Support for more information before proceeding.");
        }

        private static DriverType IdentifyDriver(Version version)
        {
            if (version >= REQUIRED_NEW_DRIVER)
                return DriverType.New;
            if (version >= FIRST_NEW_DRIVER)
                return DriverType.OutOfDate;
            if (version >= FIRST_TRANSITIONAL_DRIVER)
                return DriverType.Transitional;
            return version >= REQUIRED_OLDMODIFIED_DRIVER
                 ? DriverType.OldModified
                 : DriverType.Old;
        }

        private static FirmwareType IdentifyFirmware(int version)
        {
            return
                version >= MIN_NEW_FIRMWARE ? FirmwareType.New :
                version >= MIN_TRANSITIONAL_FIRMWARE ? FirmwareType.Transitional :
                FirmwareType.Old;
        }
    }
}

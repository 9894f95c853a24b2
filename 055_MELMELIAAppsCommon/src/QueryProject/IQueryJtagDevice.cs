using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.QueryProject
{
    /// <summary>
    /// JTAG queries that rely on the device's parsed BSDL file.
    /// </summary>
    public interface IQueryJtagDevice
    {
        bool IsBsdlFileParsed(DeviceDescriptor descriptor);
        PinDescriptor GetTdiPin(JTAGDeviceDescriptor descriptor);
        /// <summary>
        /// One entry per id code; null where a value is not known.
        /// </summary>
        IEnumerable<uint?> GetIdCode(JTAGDeviceDescriptor descriptor);
        /// <summary>
        /// The masks line up with GetIdCode, one for each id code at the same position.
        /// </summary>
        IEnumerable<uint?> GetIdCodeMask(JTAGDeviceDescriptor descriptor);
        /// <summary>
        /// Null when no maximum frequency is given.
        /// </summary>
        Frequency? GetMaxTckFrequency(JTAGDeviceDescriptor descriptor);
        bool HasInternalPulls(JTAGDeviceDescriptor descriptor);
        /// <summary>
        /// A nullable entry means the value is not known for that pin.
        /// </summary>
        IEnumerable<bool?> GetTestInternalPulls(JTAGDeviceDescriptor descriptor);
        /// <summary>
        /// Returns a list of bsdl files that have been associated with the device file
        /// </summary>
        IEnumerable<MelmeliaFile> GetBsdlFiles(DeviceDescriptor descriptor);
    }
}

using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Reads a device file in isolation from a project (the library browser's preview). The parser on the XJEase compiler
    /// (StandaloneParser.cs) is left out of the build; here the file is read through the engine's
    /// preamble read, so XJEase source gets the missing grammar's parse error as a hard error of the device file, and
    /// reading the code block as well adds nothing.
    /// </summary>
    public class StandaloneParser
    {
        public DeviceFile ParseDeviceFileFromMemory(MelmeliaFile file, byte[] contents, bool includeCode = false)
        {
            var deviceFile = new DeviceFile(file.IoContext.GetIoContext(file.FileName), file);
            XJEEngine.ParseDeviceFilePreamble(deviceFile, contents);
            return deviceFile;
        }
    }
}

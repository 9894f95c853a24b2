using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// Reads a device file in isolation from a project (the library browser's preview). The first commit's parser
    /// (src/XJEase/StandaloneParser.cs) stays out on the XJEase compiler; here the file is read through the engine's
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

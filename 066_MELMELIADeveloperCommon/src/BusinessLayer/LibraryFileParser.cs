using MELMELIA.Library;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>
    /// Reads a library device file from its contents in the library, as the standalone parser reads a file outside a
    /// project; the errors of the read are the device file's own (ParseFailed and its preamble errors).
    /// </summary>
    [Lifetime(Lifetime.SingleInstance)]
    internal class LibraryFileParser : ILibraryFileParser
    {
        /// <summary>
        /// The code block is read with the preamble, whose grammar the code base lacks: a file with source fails there,
        /// and a file without source has no code, so <paramref name="includeCode"/> adds nothing to the result.
        /// </summary>
        public DeviceFile ParseDeviceFile(LibraryFile file, bool includeCode)
        {
            return new StandaloneParser().ParseDeviceFileFromMemory(BaseIoContext.Default.CreateFile(file.FileName, file.Type.Convert()),
                file.Contents, includeCode);
        }
    }
}

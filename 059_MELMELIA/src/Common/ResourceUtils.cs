/*
 * Writes the first entry of a zip archive held in memory to a file, creating or replacing it.
 * Entries after the first are ignored, an empty archive raises IOException, and zip library errors
 * are rethrown as IOException with the original as inner exception.
 */
using Ionic.Zip;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.Common {
    public static class ResourceUtils {
        [DebuggerStepThrough]
        public static void UnzipResource(byte[] data, string filename) {
            try {
                IoHelpers.WrapIoExceptions(() => {
                    using (var ms = new MemoryStream(data))
                    using (ZipFile zipFile = ZipFile.Read(ms)) {
                        ZipEntry zipEntry = zipFile.FirstOrDefault() ?? throw new IOException("Zip file is empty");

                        // Create truncates an existing file, so no bytes beyond the extracted
                        // length remain.
                        using (FileStream fs = File.Create(filename)) {
                            zipEntry.Extract(fs);
                        }
                    }
                }, null);
            }
            catch (ZipException e) {
                throw new IOException(e.Message, e);
            }
        }
    }
}

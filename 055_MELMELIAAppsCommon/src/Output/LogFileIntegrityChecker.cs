/*
 * Computes and checks HMAC-SHA1 checksums of log XML files, keyed with Resources.LogFileKey.
 * GenerateChecksum writes the raw hash to a stream, and Verify recomputes the hash over a log
 * stream and compares it with the stored bytes. VerifyTestRunInZip finds "<name>.xml" and
 * "<name>.checksum" entries in a zip archive and passes them to Verify.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Ionic.Zip;
using MELMELIA.AppsCommon.Properties;

namespace MELMELIA.AppsCommon.Output
{
    public static class LogFileIntegrityChecker
    {
        public static void GenerateChecksum(string xmlFilePath, Stream checksumStream)
        {
            using (var hmac = new HMACSHA1(Resources.LogFileKey))
            {
                using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open))
                {
                   // The raw 20-byte hash is written with no encoding.
                   byte[] hash = hmac.ComputeHash(fs);
                   checksumStream.Write(hash, 0, hash.Length);
                }
            }
        }

        public static bool VerifyTestRunInZip(string zipPath, string testRunName)
        {
            try
            {
                // look for this log file within the archive. check it can be decompressed without failing any CRC checks.
                using (ZipFile zf = ZipFile.Read(zipPath))
                {
                    using (var checksumStream = new MemoryStream())
                    {
                        string checksumEntryName = testRunName + ".checksum";
                        string xmlEntryName = testRunName + ".xml";
                        // The result is false, not an exception, when either entry is missing from
                        // the archive.
                        if (!zf.ContainsEntry(checksumEntryName) || !zf.ContainsEntry(xmlEntryName))
                        {
                            return false;
                        }

                        zf[checksumEntryName].Extract(checksumStream);
                        // The stream is rewound because Extract leaves its position at the end,
                        // and Verify reads from the current position.
                        checksumStream.Position = 0;
                        using (var xmlStream = zf[xmlEntryName].OpenReader())
                        {
                            return Verify(xmlStream, checksumStream);
                        }
                    }
                }
            }
            catch (ZipException e)
            {
                // Zip errors are rethrown as IOException, keeping the original as the inner
                // exception.
                throw new IOException(e.Message, e);
            }
        }

        public static bool Verify(Stream logXmlStream, Stream checksumStream)
        {
            using (var hmac = new HMACSHA1(Resources.LogFileKey))
            {
                // HashSize is 160 bits for SHA-1, so this reads the first 20 bytes of the checksum
                // stream.
                var checksum = new byte[hmac.HashSize / 8];
                checksumStream.Read(checksum, 0, checksum.Length);

                var computedChecksum = hmac.ComputeHash(logXmlStream);

                return checksum.SequenceEqual(computedChecksum);
            }
        }
    }
}

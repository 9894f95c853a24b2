/*
 * Creates and checks HMAC-SHA1 checksums of log XML using a key stored in the assembly resources.
 * GenerateChecksum writes the raw 20-byte MAC of a file to a stream, and mergers store it as
 * "<run>.checksum" next to "<run>.xml". VerifyTestRunInZip reads both entries back, and Verify
 * recomputes the MAC and compares it.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Ionic.Zip;

namespace MELMELIA.AppsCommon.Output.Logging
{
    /// <summary>
    /// A class to be used to create and verify Xml log file integrity checksums, to ensure
    /// that the log file hasn't been tampered with.
    /// </summary>
    public static class LogFileIntegrityChecker
    {
        /// <summary>
        /// Writes raw bytes with no text encoding and leaves checksumStream at its end, so callers
        /// must rewind it before reading.
        /// </summary>
        public static void GenerateChecksum(string xmlFilePath, Stream checksumStream)
        {
            using (var mac = GetMacAlgorithm())
            using (var xmlStream = new FileStream(xmlFilePath, FileMode.Open))
            {
                var hash = mac.ComputeHash(xmlStream);
                checksumStream.Write(hash, 0, hash.Length);
            }
        }

        public static bool VerifyTestRunInZip(string zipPath, string testRunName)
        {
            try
            {
                using (var zip = ZipFile.Read(zipPath))
                using (var stream = new MemoryStream())
                {
                    var checksumTitle = testRunName + ".checksum";
                    var xmlTitle = testRunName + ".xml";

                    // If either entry is missing, the run counts as unverified instead of raising
                    // an error.
                    if (!zip.ContainsEntry(checksumTitle) || !zip.ContainsEntry(xmlTitle))
                    {
                        return false;
                    }

                    var checksumEntry = zip[checksumTitle];
                    checksumEntry.Extract(stream);
                    //Set the position back to the start again so we can read the checksum
                    stream.Position = 0;

                    var xmlEntry = zip[xmlTitle];
                    using (var checksumStream = xmlEntry.OpenReader())
                    {
                        return Verify(checksumStream, stream);
                    }
                }
            }
            catch (ZipException ex)
            {
                // Only ZipException is converted to IOException; other exceptions pass through
                // unchanged.
                throw new IOException(ex.Message, ex);
            }
        }

        public static bool Verify(Stream logXmlStream, Stream checksumStream)
        {
            using (var mac = GetMacAlgorithm())
            {
                // HashSize is in bits: 160 / 8 gives a 20-byte buffer, so only the first 20 bytes
                // of checksumStream are compared.
                var checksum = new byte[mac.HashSize / 8];
                checksumStream.Read(checksum, 0, checksum.Length);

                byte[] computedChecksum = mac.ComputeHash(logXmlStream);
                return checksum.SequenceEqual(computedChecksum);
            }
        }

        private static HMACSHA1 GetMacAlgorithm()
        {
            // Every call creates a new instance that the caller must dispose.
            return new HMACSHA1(Properties.Resources.LogFileKey);
        }
    }
}

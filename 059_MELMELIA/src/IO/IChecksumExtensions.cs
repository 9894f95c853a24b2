using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MELMELIA.IO {

   /// <summary>
   /// Extension methods for <see cref="IChecksum"/> instances.
   /// </summary>
   public static class IChecksumExtensions {

      /// <summary>
      /// Calculate the hash of the given byte array.
      /// </summary>
      /// <param name="checksum">Type of checksum to calculate</param>
      /// <param name="contents">Content to calculate hash of</param>
      /// <returns>Calculated hash</returns>
      public static string Calculate(this IChecksum checksum, byte[] contents) {
         // A null array throws from the MemoryStream constructor before any hashing starts.
         using (MemoryStream stream = new MemoryStream(contents)) {
            return checksum.Calculate(stream);
         }
      }

      /// <summary>
      /// Calculate the hash of the given string.
      /// </summary>
      /// <param name="checksum">Type of checksum to calculate</param>
      /// <param name="contents">Content to calculate hash of</param>
      /// <returns>Calculated hash</returns>
      public static string CalculateFromString(this IChecksum checksum, string contents) {
         // UTF-8 fixes the byte form of the text, so equal strings always hash alike. An empty
         // string hashes zero bytes.
         return checksum.Calculate(Encoding.UTF8.GetBytes(contents));
      }

      /// <summary>
      /// Calculate the hash of the stream in a file.
      /// </summary>
      /// <param name="checksum">Type of checksum to calculate</param>
      /// <param name="filename">Name of the file</param>
      /// <returns>Calculated hash, or null on I/O error.</returns>
      public static string CalculateFromFile(this IChecksum checksum, string filename) {
         // No filename is passed, so a plain IOException comes through unchanged. Only access and
         // security failures are rethrown as IOException.
         return IoHelpers.WrapIoExceptions(() => {
            // File.Open with this overload shares nothing, so a file held open elsewhere fails
            // with a sharing violation.
            using (FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read)) {
               return checksum.Calculate(stream);
            }
         });
      }

      /// <summary>
      /// Determine whether the calculated hash of the stream's content match the given expected hash.
      /// </summary>
      /// <param name="checksum">Type of checksum to calculate</param>
      /// <param name="stream">Stream to check</param>
      /// <param name="expectedHash">Expected hash</param>
      /// <returns>True if the expected hash equals the calculated hash, false if not.</returns>
      public static bool Verify(this IChecksum checksum, Stream stream, string expectedHash) {
         string calcHash = checksum.Calculate(stream);
         return Verify(calcHash, expectedHash);
      }

      /// <summary>
      /// Determine whether the expected hash of the given byte array matches the given expected hash.
      /// </summary>
      /// <param name="checksum">Type of checksum to calculate</param>
      /// <param name="content">Content to check</param>
      /// <param name="expectedHash">Expected hash</param>
      /// <returns>True if the expected hash equals the calculated hash, false if not.</returns>
      public static bool Verify(this IChecksum checksum, byte[] content, string expectedHash) {
         string calcHash = checksum.Calculate(content);
         return Verify(calcHash, expectedHash);
      }

      /// <summary>
      /// Determine whether the calculated hash of the given content match the given expected hash.
      /// </summary>
      /// <param name="checksum">Type of checksum to calculate</param>
      /// <param name="content">Content to check</param>
      /// <param name="expectedHash">Expected hash</param>
      /// <returns>True if the expected hash equals the calculated hash, false if not.</returns>
      public static bool VerifyFromString(this IChecksum checksum, string content, string expectedHash) {
         string calcHash = checksum.CalculateFromString(content);
         return Verify(calcHash, expectedHash);
      }

      /// <summary>
      /// Determine whether the calculated hash of the file content match the given expected hash.
      /// </summary>
      /// <param name="checksum">Type of checksum to calculate</param>
      /// <param name="filename">Name of file to verify</param>
      /// <param name="expectedHash">Expected hash</param>
      /// <returns>True if the expected hash equals the calculated hash, false if not.</returns>
      public static bool VerifyFile(this IChecksum checksum, string filename, string expectedHash) {
         string calcHash = checksum.CalculateFromFile(filename);
         return Verify(calcHash, expectedHash);
      }

      /// <summary>
      /// Ordinal and case-insensitive, so "AB12" matches "ab12". Two nulls compare equal; a null
      /// against any hash is false.
      /// </summary>
      private static bool Verify(string calcHash, string expectedHash) {
         return string.Equals(calcHash, expectedHash, StringComparison.OrdinalIgnoreCase);
      }

   }

}

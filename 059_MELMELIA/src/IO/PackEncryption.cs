/*
 * Converts byte arrays to and from the pack file format. Encrypt compresses with zlib at best
 * compression into a stream from PackFileEncryptingStream.CreateWriter over memory, and Decrypt
 * reads through the matching CreateReader stream and decompresses. Both methods rethrow I/O and
 * zlib failures as PackEncryptionException.
 */
using System.IO;
using Ionic.Zlib;
using MELMELIA.Common;

namespace MELMELIA.IO {

   public static class PackEncryption {

      /// <summary>
      /// Buffer size in bytes, shared by the encrypting and zlib streams in both directions.
      /// </summary>
      private const int BufferSize = 4096;

      public static byte[] Encrypt(byte[] data) {
         try {
            using (var outStream = new MemoryStream()) {
               using (Stream encryptingStream = PackFileEncryptingStream.CreateWriter(outStream, BufferSize)) {
                  // Disposing the zlib stream at the end of this block finishes its compressed
                  // output before outStream's length is checked below.
                  using (ZlibStream compressingStream = new ZlibStream(encryptingStream, CompressionMode.Compress, CompressionLevel.BestCompression, false) { BufferSize = BufferSize }) {
                     using (var inStream = new MemoryStream(data)) {
                        inStream.CopyTo(compressingStream);
                     }
                  }

                  // If there's no output at all the decompression will fail subsequently.  Therefore, write a magic
                  // "end of output" marker.
                  if (outStream.Length == 0) {
                     encryptingStream.Write(PackFileWriter.EmptyCompressedFile);
                  }

                  return outStream.ToArray();
               }
            }
         }
         catch (System.Exception ex) when (ex.IsIOException() || ex is ZlibException) {
            throw new PackEncryptionException(ex.Message, ex);
         }
      }

      public static byte[] Decrypt(byte[] data) {
         // Empty input is rejected before zlib sees it; Encrypt writes a marker instead of
         // returning empty output.
         if (data.Length == 0) {
            throw new PackEncryptionException("Invalid data found when unpacking");
         }

         try {
            using (var outStream = new MemoryStream()) {
               using (var inStream = new MemoryStream(data)) {
                  // This reader has no using of its own; the zlib stream's leaveOpen argument of
                  // false makes disposing it close this stream as well.
                  Stream encryptingStream = PackFileEncryptingStream.CreateReader(inStream, BufferSize);

                  using (ZlibStream decompressingStream = new ZlibStream(encryptingStream, CompressionMode.Decompress, false) { BufferSize = BufferSize }) {
                     decompressingStream.CopyTo(outStream);
                  }

                  return outStream.ToArray();
               }
            }
         }
         catch (ZlibException zlibEx) {
            throw new PackEncryptionException("Corrupted data found when unpacking", zlibEx);
         }
         catch (System.Exception ex) when (ex.IsIOException()) {
            throw new PackEncryptionException(ex.Message, ex);
         }
      }

   }
}

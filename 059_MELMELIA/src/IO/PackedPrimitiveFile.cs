using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using MELMELIA.Common;

namespace MELMELIA.IO {
   /// <summary>
   /// Low-level interface to a file within a packfile.
   /// </summary>
   class PackedPrimitiveFile : IPrimitiveFile {

      private readonly Stream m_stream;
      private readonly string m_filename;
      private readonly FileAccessMode m_access;

      #region Properties

      /// <summary>
      /// Set only when Read returns fewer bytes than requested, and cleared by Seek.
      /// </summary>
      public bool AtEof { get; private set; } = false;

      #endregion

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="stream">Compression stream</param>
      /// <param name="filename">Filename</param>
      /// <param name="access">Open mode (used in later read/write calls)</param>
      public PackedPrimitiveFile(Stream stream, string filename, FileAccessMode access) {
         m_stream = stream;
         m_filename = filename;
         m_access = access;
      }

      public void Dispose() {
         Dispose(true);
      }

      protected virtual void Dispose(bool disposing) {
         m_stream?.Dispose();
      }

      public void Seek(long offset, SeekOrigin origin) {
         m_stream.Seek(offset, origin);
         AtEof = false;
      }

      public long Tell() {
         return m_stream.Position;
      }

      public unsafe long Read(void* buffer, long bytes) {
         // We currently read everything all in one go, so fail files greater than 2GB on read
         if (bytes > int.MaxValue) {
            // The whole request goes through one managed array, which is what limits a single call
            // to int.MaxValue bytes.
            throw GetFileSizeException();
         }
         if ((m_access & FileAccessMode.Read) == 0) {
            throw new IOException("File not open for reading.");
         }

         if (bytes == 0) {
            return 0;
         }

         byte[] buf = new byte[(int)bytes];
         // Read until the request is filled or the stream ends. A short count sets AtEof below.
         int bytesRead = 0;
         while (bytesRead < bytes) {
            int n = m_stream.Read(buf, bytesRead, (int)bytes - bytesRead);
            if (n == 0) {
               break;
            }
            bytesRead += n;
         }
         if (bytesRead > 0) {
            // Copy what we've read
            fixed (byte* p = buf) {
               // Copies only bytesRead bytes, but the caller's buffer must hold the full requested
               // size.
               Buffer.MemoryCopy(p, buffer, bytes, bytesRead);
            }
         }

         if (bytesRead < bytes) {
            AtEof = true;
         }

         return bytesRead;
      }

      public unsafe void Write(void* buffer, long bytes) {
         // We currently read everything all in one go, so fail files greater than 2GB on write
         if (bytes > int.MaxValue) {
            throw GetFileSizeException();
         }
         if ((m_access & (FileAccessMode.Append | FileAccessMode.Write)) == 0) {
            throw new IOException("File not open for writing.");
         }
         if ((m_access & FileAccessMode.Append) != 0) {
            // Append moves to the end before every write, overriding any earlier Seek.
            Seek(0, SeekOrigin.End);
         }

         byte[] buf = new byte[bytes];
         if (bytes > 0) {
            fixed (byte* p = buf) {
               Buffer.MemoryCopy(buffer, p, bytes, bytes);
            }
         }

         m_stream.Write(buf, 0, (int)bytes);
      }

      public bool Lock(LockMode mode) {
         // Locking always fails for packed files; callers must not depend on it.
         throw new IOException("File locking not supported for files inside XJPack files.");
      }

      public void Unlock() {
         throw new IOException("File locking not supported for files inside XJPack files.");
      }

      public override string ToString() {
         return m_filename;
      }

      private static Exception GetFileSizeException() {
         return new PackFileException("Files greater than 2GB not supported in pack files.");
      }
   }
}

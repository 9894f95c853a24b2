using System;
using System.IO;
using MELMELIA.FileDebug;
using MELMELIA.Common;

namespace MELMELIA.IO {
   
   /// <summary>
   /// Extension methods for IIoContext.
   /// </summary>
   public static class IIoContextExtensions {
      /// <summary>
      /// The counter is static and shared by every context. Ids start at 1 and grow by one per
      /// recorded open.
      /// </summary>
      private static int m_nextRecordingId = 1;

      /// <summary>
      /// Create an <see cref="IMelmeliaFile"/> for the given filename.
      /// </summary>
      /// <remarks>If there is a <see cref="FileDebugSystem"/> set up, the returned file will record/play back.</remarks>
      /// <param name="context">Reference context</param>
      /// <param name="filename">Filename relative to current directory</param>
      /// <param name="type"><see cref="IMelmeliaFile.Type"/> of the the file</param>
      /// <returns>New file (not a directory)</returns>
      public static MelmeliaFile CreateFile(this IIoContext context, string filename, MelmeliaFileType type) {
         return new MelmeliaFile(filename, context.GetMelmeliaFileFilePath(), type, context.BaseContext);
      }

      /// <summary>
      /// Open a file with the given access mode and non-exclusive file sharing, with proper file debug support.
      /// </summary>
      /// <param name="ioContext">I/O context to use</param>
      /// <param name="filename">The file to open</param>
      /// <param name="access">A <see cref="FileAccess"/> value that specifies the operations that can be performed on the file</param>
      /// <param name="isSystemFile">System file or not</param>
      /// <returns>A new instance os <see cref="Stream"/> for the opened file</returns>
      public static Stream Open(this IIoContext ioContext, string filename, FileAccess access, bool isSystemFile) {
         // FileMode.Open requires the file to exist already.
         return ioContext.Open(filename, FileMode.Open, access, isSystemFile ? OpenOptions.System : OpenOptions.None);
      }

      /// <summary>
      /// Open a file with the given access mode and non-exclusive file sharing, with proper file debug support.
      /// </summary>
      /// <param name="ioContext">I/O context to use</param>
      /// <param name="filename">The file to open</param>
      /// <param name="mode">A <see cref="FileMode" /> enumeration value that specifies whether a file is created if one does not exist, and determines whether the contents of existing files are retained or overwritten</param>
      /// <param name="access">A <see cref="FileAccess"/> value that specifies the operations that can be performed on the file</param>
      /// <param name="isSystemFile">System file or not</param>
      /// <returns>A new instance os <see cref="Stream"/> for the opened file</returns>
      public static Stream Open(this IIoContext ioContext, string filename, FileMode mode, FileAccess access, bool isSystemFile) {
         return ioContext.Open(filename, mode, access, isSystemFile ? OpenOptions.System : OpenOptions.None);
      }

      /// <summary>
      /// Open a file with the given access mode, with recording and playback support.
      /// </summary>
      /// <param name="context">I/O context to use</param>
      /// <param name="filename">The file to open</param>
      /// <param name="mode">A <see cref="FileMode" /> enumeration value that specifies whether a file is created if one does not exist, and determines whether the contents of existing files are retained or overwritten</param>
      /// <param name="access">A <see cref="FileAccessMode"/> value that specifies the operations that can be performed on the file</param>
      /// <param name="isSystemFile">System file or not</param>
      /// <returns>A new <see cref="IPrimitiveFile" /> instance for the open file</returns>
      public static IPrimitiveFile OpenRuntimeFile(this IIoContext context, string filename, FileMode mode, FileAccessMode access, bool isSystemFile) {
         // Recording and playback key on the project-relative name, not on the name as passed in.
         string internalName = context.GetPathRelativeToProject(filename);
         // System files are never recorded or played back; they always go to the real file system.
         bool record = (FileDebugSystem.CurrentMode == FDMode.Record && !isSystemFile);

         try {
            // In playback the real file is never opened. The outcome, failures included, comes
            // from the recording.
            if (FileDebugSystem.CurrentMode == FDMode.Playback && !isSystemFile) {
               return PlaybackOpen(internalName);
            }

            var file = context.OpenPrimitive(filename, mode, access, isSystemFile ? OpenOptions.System : OpenOptions.None);

            if (record) {
               return Record(file, internalName);
            }
            else {
               return file;
            }
         }
         catch (IOException ioe) {
            // Failed opens are recorded too, so playback throws at the same point. Only
            // IOException is recorded, and the original is rethrown either way.
            if (record) {
               RecordOpenFailure(internalName, ioe);
            }
            throw;
         }
      }

      private static IPrimitiveFile Record(IPrimitiveFile file, string filename) {
         // Post-increment, so the first recorded file gets id 1.
         int fileId = m_nextRecordingId++;

         // Record layout: event, name, status byte, then the id on success or the message on
         // failure. PlaybackOpen reads these in exactly this order, so both must change together.
         Recording.WriteValue(FDEvent.Fopen);
         Recording.WriteString(filename);
         Recording.WriteValue((byte)FopenStatus.Ok);
         Recording.WriteValue(fileId);        // FileId: unique ID

         return new RecordingDecorator(file, fileId);
      }

      private static void RecordOpenFailure(string filename, IOException ioe) {
         // Only file-not-found is kept distinct; every other IOException subtype replays as a
         // plain IOException.
         FopenStatus errorCode = ioe is FileNotFoundException ? FopenStatus.FileNotFound : FopenStatus.IoFailure;

         Recording.WriteValue(FDEvent.Fopen);
         Recording.WriteString(filename);
         Recording.WriteValue((byte)errorCode);
         Recording.WriteString(ioe.Message);
      }

      private static IPrimitiveFile PlaybackOpen(string filename) {
         Playback.VerifyEventType(FDEvent.Fopen);
         Playback.VerifyString(filename);
         // Read as a byte to match the byte cast written in Record and RecordOpenFailure.
         var errorCode = (FopenStatus)Playback.GetByte();

         if (errorCode == FopenStatus.Ok) {
            int fileId = Playback.GetInt();
            return new PlaybackPrimitiveFile(filename, fileId);
         }

         // A non-Ok status is followed by the message, not by a file id.
         string msg = Playback.GetString();
         if (errorCode == FopenStatus.FileNotFound) {
            throw new FileNotFoundException(msg, filename);
         }
         else {
            throw new IOException(msg);
         }
      }
   }
}

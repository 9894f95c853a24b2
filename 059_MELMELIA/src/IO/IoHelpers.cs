using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.Win32;

namespace MELMELIA.IO {

   /// <summary>
   /// Helper functions for I/O operations.
   /// </summary>
   public static class IoHelpers {

      /// <summary>
      /// Execute an action, wrapping any I/O exeptions cough in a new <see cref="IOException"/>.
      /// </summary>
      /// <param name="action">Action to invoke.</param>
      /// <param name="filenameBeingAccessed">If specified, used when converting Win32 "drive not found" errors to a meaningful IOException.</param>
      /// <exception cref="IOException">IO exception such as <see cref="FileNotFoundException"/> or <see cref="DirectoryNotFoundException"/>.</exception>
      [DebuggerStepThrough]
      public static void WrapIoExceptions(Action action, string filenameBeingAccessed = null) {
         try {
            action();
         }
         catch (Exception e) when (ShouldWrap(e, filenameBeingAccessed, out IOException wrapper)) {
            // The filter runs before the stack unwinds. Exceptions that ShouldWrap rejects
            // propagate untouched, keeping their original stack trace.
            throw wrapper;
         }
      }

      /// <summary>
      /// Invoke an function, wrapping any I/O exeptions cough in a new <see cref="IOException"/>.
      /// </summary>
      /// <param name="action">Function to invoke.</param>
      /// <param name="filenameBeingAccessed">If specified, used when converting Win32 "drive not found" errors to a meaningful IOException.</param>
      /// <returns>Value returned from function.</returns>
      /// <exception cref="IOException">IO exception such as <see cref="FileNotFoundException"/> or <see cref="DirectoryNotFoundException"/>.</exception>
      [DebuggerStepThrough]
      public static T WrapIoExceptions<T>(Func<T> action, string filenameBeingAccessed = null) {
         try {
            return action();
         }
         catch (Exception e) when (ShouldWrap(e, filenameBeingAccessed, out IOException wrapper)) {
            throw wrapper;
         }
      }

      /// <summary>
      /// Invoke an function, wrapping any I/O exeptions cough in a new <see cref="IOException"/>.
      /// </summary>
      /// <param name="action">Function to invoke.</param>
      /// <param name="filenameBeingAccessed">If specified, used when converting Win32 "drive not found" errors to a meaningful IOException.</param>
      /// <returns>Value returned from function.</returns>
      /// <exception cref="IOException">IO exception such as <see cref="FileNotFoundException"/> or <see cref="DirectoryNotFoundException"/>.</exception>
      [DebuggerStepThrough]
      public static IEnumerable<T> WrapIoExceptions<T>(Func<IEnumerable<T>> action, string filenameBeingAccessed = null) {
         try {
            // The returned sequence is lazy, so it is wrapped as well. This try covers only
            // exceptions thrown while producing the sequence, not those thrown while enumerating
            // it.
            return action().WrapIoExceptions(filenameBeingAccessed);
         }
         catch (Exception e) when (ShouldWrap(e, filenameBeingAccessed, out IOException wrapper)) {
            throw wrapper;
         }
      }

      /// <summary>
      /// Invoke an asynchronous function, wrapping any I/O exeptions cough in a new <see cref="IOException"/>.
      /// </summary>
      /// <param name="action">Function to invoke.</param>
      /// <param name="filenameBeingAccessed">If specified, used when converting Win32 "drive not found" errors to a meaningful IOException.</param>
      /// <returns>Value returned from function.</returns>
      /// <exception cref="IOException">IO exception such as <see cref="FileNotFoundException"/> or <see cref="DirectoryNotFoundException"/>.</exception>
      [DebuggerStepThrough]
      public static async Task WrapIoExceptionsAsync(Func<Task> action, string filenameBeingAccessed = null) {
         try {
            // The await inside the try brings the task's exception into the filter. Returning the
            // task without awaiting it would skip wrapping.
            await action();
         }
         catch (Exception e) when (ShouldWrap(e, filenameBeingAccessed, out IOException wrapper)) {
            throw wrapper;
         }
      }

      /// <summary>
      /// Invoke an asynchronous function, wrapping any I/O exeptions cough in a new <see cref="IOException"/>.
      /// </summary>
      /// <param name="action">Function to invoke.</param>
      /// <param name="filenameBeingAccessed">If specified, used when converting Win32 "drive not found" errors to a meaningful IOException.</param>
      /// <returns>Value returned from function.</returns>
      /// <exception cref="IOException">IO exception such as <see cref="FileNotFoundException"/> or <see cref="DirectoryNotFoundException"/>.</exception>
      [DebuggerStepThrough]
      public static async Task<T> WrapIoExceptionsAsync<T>(Func<Task<T>> action, string filenameBeingAccessed = null) {
         try {
            return await action();
         }
         catch (Exception e) when (ShouldWrap(e, filenameBeingAccessed, out IOException wrapper)) {
            throw wrapper;
         }
      }

      /// <summary>
      /// Enumerate the source enumerable, wrapping any I/O exeptions cough in a new <see cref="IOException"/>.
      /// </summary>
      /// <param name="source">Function to invoke.</param>
      /// <param name="filenameBeingAccessed">If specified, used when converting Win32 "drive not found" errors to a meaningful IOException.</param>
      /// <returns>Values from the source enumerable.</returns>
      /// <exception cref="IOException">IO exception such as <see cref="FileNotFoundException"/> or <see cref="DirectoryNotFoundException"/>.</exception>
      public static IEnumerable<T> WrapIoExceptions<T>(this IEnumerable<T> source, string filenameBeingAccessed = null) {
         // This is an iterator, so the null check runs at the first MoveNext, not when the method
         // is called.
         Guard.AgainstNull(source, nameof(source));

         using (var e = source.GetEnumerator()) {
            while (true) {
               // yield return is not allowed inside a try that has a catch. The value is therefore
               // captured inside the try and yielded after it.
               T current;
               try {
                  if (!e.MoveNext()) {
                     break;
                  }
                  current = e.Current;
               }
               catch (Exception ex) when (ShouldWrap(ex, filenameBeingAccessed, out IOException wrapper)) {
                  throw wrapper;
               }
               yield return current;
            }
         }
      }

      private static bool ShouldWrap(Exception e, string filenameBeingAccessed, out IOException wrapper) {
         switch (e) {

            case IOException ioe:
               // Device-not-ready gets a message naming the file but keeps the same HResult, so
               // HResult tests still match. Without a filename the exception passes through
               // unchanged.
               if (filenameBeingAccessed != null && ioe.HResult == Win32Error.DeviceNotReady.ToHResult()) {
                  wrapper = new IOException(filenameBeingAccessed + ": The drive is not available", ioe.HResult);
                  return true;
               }
               break;

            // Access and security failures become IOException with the original as inner, so
            // callers need to catch only IOException.
            case UnauthorizedAccessException uae:
               wrapper = new IOException(uae.Message, uae);
               return true;

            case SecurityException se:
               wrapper = new IOException(se.Message, se);
               return true;
         }
         // Everything else, including most IOExceptions, is left unwrapped.
         wrapper = null;
         return false;
      }

      /// <summary>
      /// Opens a file exclusively, spinning until it succeeds or times out
      /// </summary>
      /// <param name="filename">Filename.</param>
      /// <param name="timeout">Maximum time to wait, or <see cref="TimeSpan.MaxValue"/> for no maximum.</param>
      /// <param name="fileMode">File mode.</param>
      /// <param name="fileAccess">File access mode</param>
      /// <returns>The opened file, or null if it could not be opened within <paramref name="timeout"/>.</returns>
      /// <exception cref="IOException">If file cannot be opened for a reason other than a sharing violation</exception>
      public static FileStream OpenFileExclusively(string filename, TimeSpan timeout, FileMode fileMode, FileAccess fileAccess = FileAccess.ReadWrite) {
         Stopwatch sw = Stopwatch.StartNew();

         // A do-while, so at least one attempt is made even with a zero timeout.
         do {
            FileStream fs;
            try {
               // FileShare.None means any other open handle on the file causes a sharing
               // violation.
               fs = WrapIoExceptions(() => new FileStream(filename, fileMode, fileAccess, FileShare.None));
            }
            catch (IOException ioe) when (ioe.HResult == Win32Error.SharingViolation.ToHResult()) {
               // Sharing violation: spin
               continue;
            }
            return fs;
         } while (timeout == TimeSpan.MaxValue || sw.Elapsed < timeout);
         // Else timed out;
         return null;
      }

   }
}

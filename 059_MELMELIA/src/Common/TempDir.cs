using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using MELMELIA.IO;


namespace MELMELIA.Common
{
    /// <summary>
    /// Represents a temporary directory, which is disposed of by deleting it
    /// </summary>
    public class TempDir : IDisposable
    {
        /// <summary>
        /// Both switches are read once when the type loads, so changing them later in the process
        /// has no effect on existing behaviour.
        /// </summary>
        private static readonly BooleanSwitch
            m_throwIfTempDirLeft = DiagnosticSwitches.Get("throwIfTempDirLeft", "Throw an exception if a TempDir is left behind");
        private static readonly BooleanSwitch
            m_suppressErrorMessage = DiagnosticSwitches.Get("suppressTempDirLeftError", "Suppress any error message if TempDir left behind");

        /// <summary>
        /// Set only after a successful recursive delete, or just before throwing when the throw
        /// switch is enabled; a failed delete without that switch leaves it false, so a later
        /// Dispose call retries.
        /// </summary>
        private bool m_isDisposed;

        /// <summary>
        /// Filled only when CaptureStackTrace runs, which needs TESTING_ENABLED; otherwise the
        /// failure log prints an empty creation stack.
        /// </summary>
        private string m_stackTrace;

        /// <summary>
        /// Create a new temp directory
        /// </summary>
        /// <param name="baseDirectory">The directory in which to create the TempDir. If <c>null</c> the GLOBAL temp directory is used.</param>
        /// <param name="prefix">A prefix to include at the start of the temp directory name for easier identification.</param>
        /// <exception cref="ArgumentException">If <paramref name="baseDirectory"/> is invalid</exception>
        /// <exception cref="IOException">If the directory could not be created</exception>
        public TempDir(string baseDirectory = null, string prefix = "")
        {
            // Ensure the base directory is valid
            if (baseDirectory != null && !PathUtils.IsAbsolute(baseDirectory))
            {
                // A relative base would resolve against whatever the working directory is at the
                // time, so it is rejected up front.
                throw new ArgumentException("Base directory must be absolute", nameof(baseDirectory));
            }

            // Default to the global temp directory
            if (baseDirectory == null)
            {
                baseDirectory = System.IO.Path.GetTempPath();
            }

            IoHelpers.WrapIoExceptions(() =>
            {
                // Generate a unique directory
                // Should rarely loop, if at all
                do
                {
                    // With a prefix "run" the name looks like "run.xxxxxxxx.xxx"; with no prefix
                    // only the random file name is used.
                    var name = string.IsNullOrEmpty(prefix) ? "" : prefix + ".";
                    name += System.IO.Path.GetRandomFileName();
                    // Info is reassigned on every pass, so after the loop it always refers to a
                    // path that did not exist when checked.
                    Info = new DirectoryInfo(System.IO.Path.Combine(baseDirectory, name));
                } while (Info.Exists);

                // Create the directory
                Info.Create();

                // Update the cached state of the directory on disk
                Info.Refresh();
            });
        }

        /// <summary>
        /// The fully qualified path to the temp directory
        /// </summary>
        public string Path
        {
            get { return Info.FullName; }
        }

        /// <summary>
        /// Get information about the directory
        /// </summary>
        public DirectoryInfo Info { get; private set; }

        /// <summary>
        /// An IO context whose base is the temporary directory, so relative file names resolve within it.
        /// </summary>
        public BaseIoContext IoContext()
        {
            return new BaseIoContext(Path);
        }

        /// <summary>
        /// Get the fully qualified path of a file within the directory
        /// </summary>
        /// <param name="filename">The file name (may be an absolute path within the current directory)</param>
        /// <returns>The absolute path to the file</returns>
        public string GetPath(string filename)
        {
            return System.IO.Path.Combine(Path, filename);
        }

        /// <summary>
        /// Get the fully qualified path of a file or subdirectory within the temporary directory, by
        /// combining multiple subdirectory or file parts.
        /// </summary>
        /// <param name="fileparts">The file name and subdirectories</param>
        /// <returns>The absolute path to the file</returns>
        public string GetPath(params string[] fileparts)
        {
            return System.IO.Path.Combine(Path, System.IO.Path.Combine(fileparts));
        }

        public override string ToString()
        {
            // Shows only the leaf name under %TEMP% even when a custom base directory was given,
            // so it is for display, not for locating the folder.
            return @"%TEMP%\" + Info.Name;
        }

        // An exception class for when we fail to delete the temporary directory but the caller can often
        // recover since it contains no valuable results from the effort.
        // It's up to the caller to decide to catch this exception.
        // We use the IOException class to help so that existing systems who use File.Move (for example) will throw an
        // exception rather than crashing when the TempDir is used.
        // e.g. BugReport/UserInterface. UserInterface will now throw an exception rather than crashing. BugReport only
        // removes the directory anyway so will work fine.
        // We use the class to force the caller to explicitly handle this error condition if they know there may be value
        // in continuing.
        [Serializable]
        class TempDirDeletionException : IOException
        {
            public TempDirDeletionException()
            {
            }

            public TempDirDeletionException(string message)
                : base(message)
            {
            }

            public TempDirDeletionException(string message, int hresult)
                : base(message, hresult)
            {
            }

            public TempDirDeletionException(string message, Exception innerException)
                : base(message, innerException)
            {
            }
        }

        /// <summary>
        /// TempDir objects clean up after their temp directory when disposed.
        /// Thus they should generally be part of the 'using' pattern.
        /// </summary>
        ~TempDir()
        {
            // If the object got finalised without being properly disposed of, it's a bug
            if (!m_isDisposed)
            {
                // A finalised but undisposed instance means a caller skipped Dispose; this breaks
                // into the debugger to flag it.
                ManagedExceptionHandler.Breakpoint();
            }

            // If we happened to be finalised by a garbage-collector intervention, it
            // may be that the temp directory was simply not required - so do silentish
            // cleanup and don't bother the user
            Dispose(false);
        }

        /// <summary>
        /// Dispose of the TempDir and nested files/directories.
        /// </summary>
        public void Dispose()
        {
            // Perform the actual deletion
            Dispose(true);

            // Remove ourselves from the GC chain
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of the TempDir and nested files/directories
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against deleting twice; finalisation passes false, so nothing is deleted from
            // the finaliser thread.
            if (!m_isDisposed)
            {
                // Only actually perform the deletion if disposing and not finalising.
                // If the temp directory isn't properly disposed of it's a bug, since
                // its clutters the system.
                if (disposing)
                {
                    try
                    {
                        // Read-only entries would make the recursive delete fail, so their flag is
                        // cleared first; any error here is ignored and left for the delete itself
                        // to report.
                        try
                        {
                            // DeleteReadOnlySubDirectories - .NET
                            foreach (var fileInfo in Info.EnumerateFileSystemInfos("*", SearchOption.AllDirectories))
                            {
                                var fileAttributes = fileInfo.Attributes;
                                if (fileAttributes.HasFlag(FileAttributes.ReadOnly))
                                {
                                    fileInfo.Attributes = fileAttributes & ~FileAttributes.ReadOnly;
                                }
                            }
                        }
                        catch
                        {
                            // Ignore
                        }

                        // Wrapped so that failures surface as IOException and are handled by the
                        // catch below.
                        IoHelpers.WrapIoExceptions(() =>
                        {
                            Info.Delete(recursive: true);
                            m_isDisposed = true;
                        });
                    }
                    catch (IOException ex)
                    {
                        // The process working directory being inside the temp directory prevents its deletion
                        if (PathUtils.IsContainedWithin(Path, Environment.CurrentDirectory))
                        {
                            // Extra hint logged because the working directory sitting inside the
                            // folder blocks its deletion.
                            LogError("Process working directory: " + Environment.CurrentDirectory);
                        }

                        if (!m_suppressErrorMessage.Enabled)
                        {
                            LogDeletionFailureError("Failed to dispose TempDir", ex);
                        }

                        // Marked disposed before throwing so the finaliser and repeat calls do not
                        // try again or throw a second time.
                        if (m_throwIfTempDirLeft.Enabled)
                        {
                            m_isDisposed = true;
                            throw new TempDirDeletionException("Failed to dispose TempDir: " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compiled out, including calls to it, unless TESTING_ENABLED is defined.
        /// </summary>
        [Conditional("TESTING_ENABLED")]
        void CaptureStackTrace()
        {
            var stackTrace = new StackTrace(true);
            m_stackTrace = string.Intern(stackTrace.ToString());
        }

        /// <summary>
        /// Also compiled out without TESTING_ENABLED, so in other builds a deletion failure logs
        /// nothing beyond the working-directory hint.
        /// </summary>
        [Conditional("TESTING_ENABLED")]
        void LogDeletionFailureError(string message, Exception exception = null)
        {
            var buf = new StringBuilder();

            buf.AppendLine(message);
            buf.AppendLine(@"--------------------------------------------------------------------------------");
            if (exception != null)
            {
                buf.AppendLine(exception.ToString());
            }

            buf.AppendLine("Creation stack:");
            buf.Append(m_stackTrace);

            buf.AppendLine("Contents:");
            try
            {
                if (Info.Exists)
                {
                    foreach (var info in Info.GetFileSystemInfos())
                    {
                        if (info is DirectoryInfo)
                        {
                            buf.AppendFormat("  [{0}]\r\n", info.Name);
                        }
                        else
                        {
                            buf.AppendFormat("  {0}\r\n", info.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                buf.AppendLine($"Error enumerating directory: {ex}");
            }

            buf.AppendLine(@"--------------------------------------------------------------------------------");

            LogError(buf.ToString());
        }

        /// <summary>
        /// Falls back to the console when the system is not initialised, since the error output may
        /// not exist yet.
        /// </summary>
        void LogError(string message)
        {
            // Write error message to Error output
            if (Melmelia.SystemInitialised)
            {
                OutputSource.Error.Write(message);
            }
            else
            {
                Console.WriteLine(message);
            }
        }
    }
}

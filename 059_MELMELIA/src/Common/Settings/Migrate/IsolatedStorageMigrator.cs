using System;
using System.IO;
using MELMELIA.IO;

namespace MELMELIA.Common.Settings.Migrate
{
    /// <summary>
    /// Object that migrates version 2.x .NET isolated storage to a readable location.
    /// </summary>
    /// <remarks>
    /// A .NET isolated storage is only accessible by the same .NET runtime (x64 vs x86, for
    /// example), and is not AV compatible.  This class tries to use normal filesystem
    /// locations so all settings can be read.
    /// </remarks>
    internal class IsolatedStorageMigrator : IIsolatedStorageMigrator
    {
        private readonly string m_settingsPath;
        /// <summary>
        /// Destination names carry only Major and Minor, so any 3.10.x build reads the same
        /// migrated files, e.g. "Foo.3.10.xml".
        /// </summary>
        private readonly Version m_familyVersion = new Version(3, 10);      // 3.10.x versions inclusive.
        private TextWriter m_log;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseDir">Target folder in which to migrate per-user settings.</param>
        public IsolatedStorageMigrator(string baseDir)
        {
            m_settingsPath = baseDir;
        }

        /// <summary>
        /// Migrate settings.
        /// </summary>
        public void MigrateSettings()
        {
            string logFilename = Path.Combine(m_settingsPath, "migration.log");
            // The writer is kept in a local as well so the finally block can dispose it.
            // OpenLogFile never returns null, so logging needs no null checks.
            TextWriter log = m_log = OpenLogFile(logFilename);
            try
            {
                m_log.WriteLine("MELMELIA settings migration {0}", DateTime.Now);
                // Every store folder and every file of its assembly store is visited. Each file is
                // handled on its own, so one failed copy does not stop the rest.
                foreach (IsolatedStorageFolder folder in new IsolatedStorageEnumerator())
                {
                    // For each application group.
                    foreach (SettingsFile file in folder.AssemblyStore)
                    {
                        MigrateFile(folder, file);
                    }
                }
            }
            finally
            {
                log?.Dispose();
            }
        }

        private void MigrateFile(IsolatedStorageFolder folder, SettingsFile file)
        {
            // Find the newest candidate file to migrate.
            string srcFilename = folder.FindNewestFile(file);
            // A null result means no candidate exists in this store, and the file is skipped
            // without a log line.
            if (srcFilename != null)
            {
                // Found a valid src.
                string dstFilename = file.GetNewFileName(m_familyVersion);
                // OverrideFolder, when set, sends the file to a folder other than the store's own
                // settings folder.
                string dstFoldername = file.OverrideFolder ?? folder.AssemblyStore.SettingsFolder;

                m_log.WriteLine("Migrate {0}\\{1} to {2}\\{3}",
                                folder.AssemblyStore.Name,
                                srcFilename,
                                Path.GetFileName(dstFoldername),
                                dstFilename);

                string src = Path.Combine(folder.StorePath, srcFilename);
                // The destination is always under the base directory given to the constructor,
                // whatever folder the source came from.
                string dst = Path.Combine(m_settingsPath, dstFoldername, dstFilename);

                try
                {
                    IoHelpers.WrapIoExceptions(() =>
                    {
                        // Create new/unified settings file in normal AppData folder.
                        string dstFolder = Path.GetDirectoryName(dst);
                        if (!Directory.Exists(dstFolder))
                        {
                            m_log.WriteLine("  Create directory {0}", dstFolder);
                            Directory.CreateDirectory(dstFolder);
                        }

                        // An existing destination is never overwritten, so settings written by the
                        // newer version win over migrated ones, and a repeated run copies nothing.
                        if (File.Exists(dst))
                        {
                            m_log.WriteLine("  File {0} already exists", dst);
                        }
                        else
                        {
                            File.Copy(src, dst);
                            m_log.WriteLine("  Succeeded");
                        }
                    });
                }
                catch (IOException e)
                {
                    // Only IOException is caught here. The copy error is logged and migration
                    // continues with the next file.
                    m_log.WriteLine("  Failed to copy {0} to {1}: {2}", src, dst, e.Message);
                }
            }
        }

        private static TextWriter OpenLogFile(string logFilename)
        {
            // Attempt to open the log file for writing.
            try
            {
                return IoHelpers.WrapIoExceptions(() =>
                {
                    // FileMode.Create truncates any earlier log, so the file holds only the latest
                    // run.
                    FileStream fileStream = File.Open(logFilename, FileMode.Create);
                    return new StreamWriter(fileStream);
                });
            }
            catch (IOException)
            {
                // Don't log errors, just return a null stream writer.
                return new StreamWriter(Stream.Null);
            }
        }
    }
}

using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Ionic.Crc;

using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.Output.Logging
{
    /// <summary>
    /// Base class for classes used to merge formatted log files
    /// </summary>
    public abstract class FormattedLogFileMergerBase
    {
        private readonly IProjectState m_projectState;

        public IEnumerable<Error> Errors => m_errors;

        protected readonly List<Error> m_errors = new List<Error>();

        /// <summary>
        /// Base class constructor
        /// </summary>
        /// <param name="projectState">Current project state</param>
        protected FormattedLogFileMergerBase(IProjectState projectState)
        {
            m_projectState = projectState;
        }

        /// <summary>
        /// Returns the information read from the Info.xml entry or null if the zip file doesn't contain one.
        /// </summary>
        /// <param name="zip">The log file to check</param>
        protected FormattedLogInfo? GetExistingLogInfo(ZipFile zip)
        {
            // Indexing the zip by entry name returns null when there is no such entry, which is
            // the "no existing log" case.
            var infoFileEntry = zip[FormattedLogInfo.FileName];
            if (infoFileEntry != null)
            {
                using (var stream = infoFileEntry.OpenReader())
                {
                    return FormattedLogInfo.Read(stream);
                }
            }

            //No existing log exists
            return null;
        }

        /// <summary>
        /// Adds the Info.xml entry to the zip file
        /// </summary>
        /// <param name="zip">The zip file</param>
        /// <param name="testRunCount">The changed number of test runs</param>
        /// <param name="exportedFromOutput">True if the file was exported from Output Box</param>
        protected void AddLogInfoFile(ZipFile zip, int testRunCount, bool exportedFromOutput)
        {
            // An existing Info.xml is removed first, because the zip does not allow two entries
            // with the same name.
            if (zip.ContainsEntry(FormattedLogInfo.FileName))
            {
                zip.RemoveEntry(FormattedLogInfo.FileName);
            }

            var info = new FormattedLogInfo(testRunCount, GetPackFilePath(), exportedFromOutput);
            // The entry is written lazily through a callback, so the info content is produced only
            // when the zip is saved.
            zip.AddEntry(FormattedLogInfo.FileName, (_, s) => info.Write(s));
        }

        /// <summary>
        /// Adds the Xml file and its Checksum to the zip file
        /// </summary>
        /// <param name="zip">The zip file</param>
        /// <param name="checksumStream">Destination stream to write checksum to</param>
        /// <param name="log">The log file</param>
        /// <param name="testRunName">The name of the test run (Run X for normal output, Exported Output for exported logs)</param>
        protected void AddTestRunEntry(ZipFile zip, Stream checksumStream, FormattedLoggingHandlerBase log, string testRunName)
        {
            string xmlTitle = testRunName + ".xml";
            // The temp file is added at the root of the archive and renamed, so the entry is
            // called, for example, "Run 2.xml" instead of the random temp file name.
            zip.AddFile(log.TempFilename, "").FileName = xmlTitle;
            LogFileIntegrityChecker.GenerateChecksum(log.TempFilename, checksumStream);

            //Roll back the checksum stream we just used for writing the checksum, so we can now use it for reading
            checksumStream.Position = 0;

            var checksumTitle = testRunName + ".checksum";

            // The checksum stream is read only when the zip is saved, so the caller must keep it
            // open until then.
            zip.AddEntry(checksumTitle, checksumStream);
        }

        /// <summary>
        /// Only zip, IO and XML failures are recorded in Errors. Any other exception still
        /// propagates to the caller.
        /// </summary>
        protected void HandleMergeExceptions(System.Action action)
        {
            try
            {
                IoHelpers.WrapIoExceptions(action);
            }
            catch (System.Exception ex) when (ex is ZipException || ex is IOException || ex is System.Xml.XmlException)
            {
                m_errors.Add(new Error(ex));
            }
        }

        private string GetPackFilePath()
        {
            // When the project is itself an .xjp file, its own path is recorded as the pack path.
            if (m_projectState.ProjectPath.HasExtension(".xjp"))
            {
                return m_projectState.ProjectPath;
            }
            var archiveFile = m_projectState.DeveloperProject.LastPackFile;

            // A relative LastPackFile is resolved against the project's folder. For example,
            // "pack.xjp" with project "C:\p\a.xjpr" gives "C:\p\pack.xjp".
            if (!string.IsNullOrEmpty(archiveFile) && !archiveFile.IsAbsolute())
            {
                var projectFolder = Path.GetDirectoryName(m_projectState.ProjectPath);
                archiveFile = Path.Combine(projectFolder, archiveFile);
            }

            // A null LastPackFile is stored as an empty string, so the value written to Info.xml
            // is never null.
            return archiveFile ?? "";
        }
    }
}

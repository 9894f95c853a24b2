/*
 * Packages given HTML output as a zip log at the path supplied to the constructor.
 * ExportTestOutputHandler first writes the XML. An action then replaces any existing file with a
 * new archive that holds the test-run entry under ExportedOutputRunName, followed by the log info
 * file. If the handler recorded errors, those errors are copied into m_errors and the test-run
 * entry is left out. The action is passed to HandleMergeExceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ionic.Zip;
using MELMELIA.Common;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
    public class TestOutputExporter : FormattedLogFileMergerBase
    {
        private readonly string m_filePath;

        public TestOutputExporter(string logFilePath, IProjectState projectState) : base(projectState)
        {
            m_filePath = logFilePath;
        }

        public void Export(string htmlOutput, DateTime startTime, HtmlSnippets snippets)
        {
            Action exportAction = null;
            using (var exportHandler = new ExportTestOutputHandler())
            {
                exportHandler.WriteOutput(htmlOutput, startTime, snippets);
                
                if (exportAction == null)
                {
                    exportAction = () =>
                    {
                        // Any existing file is deleted so the archive is built fresh instead of
                        // updating an old zip.
                        if (File.Exists(m_filePath))
                        {
                            File.Delete(m_filePath);
                        }

                        using (var logZip = new ZipFile(m_filePath))
                        {
                            using (var xmlStream = new MemoryStream())
                            {
                                if (exportHandler.Errors.Any())
                                {
                                    m_errors.AddRange(exportHandler.Errors);
                                }
                                else
                                {
                                    AddTestRunEntry(logZip, xmlStream, exportHandler, XmlLogConstants.ExportedOutputRunName);
                                }

                                AddLogInfoFile(logZip, 1, true);

                                logZip.Save();
                            }
                        }
                    };
                }

                // This runs inside the using block, so the handler's output and Errors are still
                // available to the action.
                HandleMergeExceptions(exportAction);
            }
        }
    }
}

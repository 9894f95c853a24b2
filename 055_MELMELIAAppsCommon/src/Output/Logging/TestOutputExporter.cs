using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Common;
using MELMELIA.Runtime.Output;
using MELMELIA.Errors;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELMELIA.AppsCommon.Output.Logging
{
	public class TestOutputExporter : FormattedLogFileMergerBase
	{
		readonly string m_filePath;

		/// <summary>
		/// Initializes a new instance of the <see cref="TestOutputExporter"/> class.
		/// </summary>
		/// <param name="logFilePath">Path of the file to export to.</param>
		public TestOutputExporter(string logFilePath, IProjectState projectState) : base(projectState)
		{
			m_filePath = logFilePath;
		}
		
		/// <summary>
		/// Exports the test output to the specified file.
		/// </summary>
		public void Export(string htmlOutput, DateTime startTime, HtmlSnippets snippets)
		{
			using (var exportHandler = new ExportTestOutputHandler()) {
				HandleMergeExceptions(() =>
				{
					exportHandler.WriteOutput(htmlOutput, startTime, snippets);
					// The old archive is deleted first so the zip is created fresh rather than
					// added to.
					if (File.Exists(m_filePath))
						File.Delete(m_filePath);
					using (var zip = new Ionic.Zip.ZipFile(m_filePath)) {
						using (var testRun = new MemoryStream()) {
							// Export errors are copied to the result, and the zip is still saved
							// with the log info and connection test files.
							if (exportHandler.Errors.Any()) {
								m_errors.AddRange(exportHandler.Errors);
							}
							else {
								AddTestRunEntry(zip, testRun, exportHandler, "Exported Output");
							}
							AddLogInfoFile(zip, 1, true);
							AddConnTestFiles(zip, htmlOutput);
							zip.Save();
						}
					}
				});
			}
		}

		void AddConnTestFiles(Ionic.Zip.ZipFile zip, string htmlOutput)
		{
			// We try to add the full connection test log(s) if there has been one
			string[] exploded = htmlOutput.Split(new string[] { "javascript:ShowFullConnTestOutput('" }, StringSplitOptions.None);
			if (exploded.Length == 1) {
				// Connection test has not been performed... no files to add
				return;
			}

			for (int i = 1; i < exploded.Length; i++) {
				string filePath = exploded[i].Substring(0, exploded[i].IndexOf("'"));
				// Replace any double back-slashes on Windows with normal back-slash for file I/O
				filePath = filePath.Replace(@"\\", @"\");

				if (File.Exists(filePath)) {
					// Files are stored at the archive root under their own names, so two results
					// with the same file name collide.
					var entry = zip.AddFile(filePath, "");
					entry.FileName = Path.GetFileName(filePath);
				}
				else {
					// A missing file adds an error, but the archive is still written.
					m_errors.Add(new Error($"Unable to save full Connection Test results into XJLog file."));
				}
			}
		}
	}
}

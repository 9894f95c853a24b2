/*
 * Provides shared helpers for classes that merge formatted test-run logs into a zip archive with
 * DotNetZip. Each test run is stored as an XML entry plus a checksum entry. An Info.xml entry
 * records the run count, the pack file path and whether the archive was exported from output. Zip,
 * IO and XML failures during a merge are collected in Errors instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Ionic.Zip;

using MELMELIA.AppsCommon.Output;
using MELMELIA.Common;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output {
	public abstract class FormattedLogFileMergerBase {
		private readonly IProjectState m_projectState;
		protected readonly List<Error> m_errors = new List<Error>();
		
		public IEnumerable<Error> Errors {
			get { return m_errors; }
		}
		
		public FormattedLogFileMergerBase(IProjectState projectState) {
			m_projectState = projectState;
		}

		protected FormattedLogInfo GetExistingLogInfo(ZipFile zip) {
			ZipEntry existingInfoEntry = zip["Info.xml"];
			if (existingInfoEntry != null) {
				using (var s = existingInfoEntry.OpenReader()) {
					return FormattedLogInfo.Read(s);					
				}
			}
			return null;
		}
		
		protected void AddLogInfoFile(ZipFile zip, int testRunCount, bool exportedFromOutput) {
			// Removing any existing Info.xml first keeps the archive to a single metadata entry
			// when an existing zip is updated.
			if (zip.ContainsEntry("Info.xml")) {
				zip.RemoveEntry("Info.xml");
			}
			var info = new FormattedLogInfo(testRunCount, GetPackFilePath(), exportedFromOutput);
			// The delegate writes the info when the archive is saved, not at this call.
			zip.AddEntry("Info.xml", (name, stream) => {
				info.Write(stream);
			});
		}
		
		protected void AddTestRunEntry(ZipFile zip, Stream checksumStream, FormattedLoggingHandlerBase log, string testRunName) {
			zip.AddFile(log.TempLog, "").FileName = testRunName + ".xml";
			LogFileIntegrityChecker.GenerateChecksum(log.TempLog, checksumStream);
			// Rewinds after the checksum is written so the zip reads it from the start. The stream
			// is read when the archive is saved, so it must stay open until then.
			checksumStream.Position = 0;
			zip.AddEntry(testRunName + ".checksum", checksumStream);
		}
		
		/// <summary>
		/// Exceptions of types other than these three still propagate to the caller.
		/// </summary>
		protected void HandleMergeExceptions(Action action) {
			Action wrap = null;
			try {
				wrap = () => {
					action();
				};
				Utils.WrapIoExceptions(wrap);
			} catch (ZipException ex) {
				m_errors.Add(new Error(ex.Message));
			} catch (IOException ex) {
				m_errors.Add(new Error(ex.Message));
			} catch (System.Xml.XmlException ex) {
				m_errors.Add(new Error(ex.Message));
			}
		}

		private string GetPackFilePath() {
			// For a project at C:\p\x.prj with LastPackFile out\y.xjp, the result is
			// C:\p\out\y.xjp. A project that is itself an .xjp file is its own pack file, and a
			// null pack file gives an empty string.
			if (PathUtils.HasExtension(m_projectState.ProjectPath, ".xjp"))
				return m_projectState.ProjectPath;

			var lastPackFile = m_projectState.DeveloperProject.LastPackFile;
			if (!string.IsNullOrEmpty(lastPackFile) && !Path.IsPathRooted(lastPackFile))
				lastPackFile = Path.Combine(Path.GetDirectoryName(m_projectState.ProjectPath), lastPackFile);

			return lastPackFile ?? "";
		}
	}
}

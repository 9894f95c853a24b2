/*
 * Writes a test run's formatted log as XML into a temporary file, tracks whether logging has
 * started, and records write failures as errors. SetupTempDir must run before WriteRootStart,
 * because WriteRootStart opens the writer on TempLog and writes the root element. Later writes go
 * through CatchInvalidOperationException, which does nothing while Started is false.
 */
using System;
using System.Xml;

using MELMELIA.Common;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output {
	public abstract class FormattedLoggingHandlerBase : LoggingHandlerBase, IDisposable {
		protected const string FormattedLogExtension = "xjlog";
		
		protected XmlWriter m_xmlWriter;
		private TempDir m_tempDir;
		private bool m_isDisposed;
		
		public bool Started { get; private set; }
		public DateTime StartTime { get; private set; }
		
		protected void SetupTempDir() {
			m_tempDir = new TempDir();
			TempLog = System.IO.Path.Combine(m_tempDir.Path, System.IO.Path.GetRandomFileName());
		}

		protected void WriteRootStart(DateTime startTime) {
			StartTime = startTime;
			// Started is set before the writes because CatchInvalidOperationException skips its
			// action when Started is false. The finally block resets it on any failure, including
			// exceptions other than InvalidOperationException, which still propagate.
			Started = true;
			var settings = new XmlWriterSettings {
				Indent = true
			};
			bool success = false;

			Action wrap = null;
			try {
				wrap = () => {
					m_xmlWriter = XmlWriter.Create(TempLog, settings);
					m_xmlWriter.WriteStartElement(XmlLogConstants.TestRunElement);
					var utcTime = startTime.ToUniversalTime();
					// The start time is stored in UTC in the round-trip "o" format, so it parses
					// back without ambiguity.
					m_xmlWriter.WriteAttributeString(XmlLogConstants.DateTimeAttr, utcTime.ToString("o"));
				};
				success = CatchInvalidOperationException(wrap);
			} finally {
				if (!success) {
					Started = false;
				}
			}
		}
		
		protected bool CatchInvalidOperationException(Action action) {
			if (!Started) {
				return false;
			}
			try {
				action();
				return true;
			} catch (InvalidOperationException ex) {
				OutputSource.Error.WriteLine("Error writing formatted log file: {0}", ex);
				AddError(ex.Message);
			}
			return false;
		}

		/// <summary>
		/// Needs the writer opened by WriteRootStart. Each snippet's generator is called here, and
		/// every HTML string it returns goes into its own CDATA element under the snippet's key.
		/// </summary>
		protected void AppendSnippets(HtmlSnippets snippets) {
			m_xmlWriter.WriteStartElement(XmlLogConstants.SnippetsElement);
			foreach (var snippet in snippets.GetAllSnippets()) {
				m_xmlWriter.WriteStartElement(XmlLogConstants.SnippetElement);
				m_xmlWriter.WriteAttributeString(XmlLogConstants.KeyAttr, snippet.Key);
				var htmlStrings = snippet.Generator();
				foreach (var htmlString in htmlStrings) {
					m_xmlWriter.WriteStartElement(XmlLogConstants.SnippetHtmlElement);
					m_xmlWriter.WriteCData(htmlString);
					m_xmlWriter.WriteEndElement();
				}
				m_xmlWriter.WriteEndElement();
			}
			m_xmlWriter.WriteEndElement();
		}

		public void Dispose() {
			Dispose(true);
		}

		/// <summary>
		/// Releases the temporary directory that holds TempLog. The flag makes later calls do
		/// nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!m_isDisposed) {
				if (disposing) {
					if (m_tempDir != null) m_tempDir.Dispose();
				}
			}
			m_isDisposed = true;
		}
	}
}

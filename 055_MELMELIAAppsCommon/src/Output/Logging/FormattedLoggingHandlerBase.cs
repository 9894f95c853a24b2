/*
 * Writes a log as an indented XML file inside a private temporary directory. SetupTempDir picks
 * the file path, WriteRootStart opens the writer at that path and emits the root testrun element,
 * and subclasses then wrap their writes in PerformWriteAction, which skips them until the root
 * start has succeeded and makes callers take turns on the writer. SetupTempDir must therefore run
 * before WriteRootStart. SafeXmlWriter passes every name, value and CDATA text through a character
 * filter before it reaches the underlying XmlWriter. Dispose releases the writer and the temporary
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml;

using MELMELIA.Runtime.Output;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.Output.Logging
{
    /// <summary>
    /// A class to represent a log file that contains formatted/structured output
    /// </summary>
    public abstract class FormattedLoggingHandlerBase : LoggingHandlerBase, IDisposable
    {
        /// <summary>
        /// No leading dot; subclasses hand it to the file name formatter.
        /// </summary>
        protected const string FormattedLogExtension = "xjlog";

        /// <summary>
        /// Null until WriteRootStart runs. It is also the lock object in PerformWriteAction.
        /// </summary>
        protected SafeXmlWriter m_xmlWriter;

        /// <summary>
        /// Replaced on every SetupTempDir call and disposed together with this instance.
        /// </summary>
        private TempDir? m_tempDir;

        public DateTime StartTime { get; private set; }
        /// <summary>
        /// True only while the root element was written successfully, and PerformWriteAction writes
        /// nothing while it is false.
        /// </summary>
        public bool Started { get; private set; }

        /// <summary>
        /// Random file name in the temporary directory. Mergers add this file to the zip and
        /// compute its checksum.
        /// </summary>
        public string TempFilename { get; private set; }

        private bool m_isDisposed;

        /// <summary>
        /// Disposes this instance
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the object and so closes the output xml file stream properly.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing. A call with disposing set to false only marks the
            // instance as disposed.
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    m_xmlWriter?.Dispose();
                    m_tempDir?.Dispose();
                }
            }
            m_isDisposed = true;
        }

        protected void SetupTempDir()
        {
            m_tempDir = new TempDir(null, "");
            // GetRandomFileName only makes up a name and creates no file; the XmlWriter creates
            // the file later.
            TempFilename = m_tempDir.GetPath(Path.GetRandomFileName());
        }

        protected void WriteRootStart(DateTime startTime)
        {
            StartTime = startTime;
            // Must be set before the write below, because PerformWriteAction refuses to run while
            // Started is false.
            Started = true;

            var settings = new XmlWriterSettings() { Indent = true };

            // If the writer constructor throws, or the root write fails, the finally block sets
            // Started back to false, so all later writes become no-ops.
            bool success = false;
            try
            {
                m_xmlWriter = new SafeXmlWriter(TempFilename, settings);
                success = PerformWriteAction(() =>
                {
                    m_xmlWriter.WriteStartElement("testrun");
                    // Converted to UTC so that the "o" round-trip format ends with Z and has no
                    // local offset.
                    var time = startTime.ToUniversalTime();
                    m_xmlWriter.WriteAttributeString("datetime", time.ToString("o"));
                });
            }
            finally
            {
                // Revert top-level Start flag if we failed
                if (!success)
                {
                    Started = false;
                }
            }
        }

        /// <summary>
        /// Returns false, and writes nothing, when the root was never started or when the action
        /// throws InvalidOperationException (for example, ending an element that is not open). That
        /// error is logged and recorded. Other exceptions pass through, such as ArgumentException
        /// from Filter.
        /// </summary>
        protected bool PerformWriteAction(Action action)
        {
            if (!Started)
            {
                return false;
            }

            try
            {
                // Monitor locks are reentrant, so nested PerformWriteAction calls on the same
                // thread do not deadlock, while other threads wait their turn.
                lock (m_xmlWriter)
                {
                    action();
                }
            }
            catch (InvalidOperationException ex)
            {
                MELMELIA.Common.OutputSource.Error.WriteLine("Error writing formatted log file: {0}", ex);
                AddError(ex.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Does no Started check, so callers must invoke it inside PerformWriteAction. It writes an
        /// empty snippets element when there are no snippets.
        /// </summary>
        protected void AppendSnippets(HtmlSnippets snippets)
        {
            m_xmlWriter.WriteStartElement("snippets");

            foreach (var snippet in snippets.GetAllSnippets())
            {
                m_xmlWriter.WriteStartElement("snippet");

                m_xmlWriter.WriteAttributeString("key", snippet.Key);

                // The page HTML is generated only at this point, when the log is written.
                IEnumerable<string> pages = snippet.Generator();

                foreach (var html in pages)
                {
                    m_xmlWriter.WriteStartElement("snippet-html");
                    m_xmlWriter.WriteCData(html);
                    m_xmlWriter.WriteEndElement();
                }
                m_xmlWriter.WriteEndElement();
            }

            m_xmlWriter.WriteEndElement();
        }

        protected class SafeXmlWriter : IDisposable
        {
            private readonly XmlWriter m_writer;

            public SafeXmlWriter(string outputFileName, XmlWriterSettings settings)
            {
                m_writer = XmlWriter.Create(outputFileName, settings);
            }

            public void WriteCData(string text)
            {
                // Does CDATA escaping its own way, so don't convert <, > or & here
                m_writer.WriteCData(Filter(text));
            }

            public void WriteStartElement(string element)
            {
                m_writer.WriteStartElement(Filter(element));
            }

            public void WriteEndElement()
            {
                m_writer.WriteEndElement();
            }

            public void WriteAttributeString(string attr, string value)
            {
                m_writer.WriteAttributeString(Filter(attr), Filter(value));
            }

            public void WriteElementString(string element, string value)
            {
                m_writer.WriteElementString(Filter(element), Filter(value));
            }

            public void WriteXElementFromString(String element)
            {
                // The whole string is filtered before parsing. Malformed XML makes XElement.Load
                // throw XmlException, which PerformWriteAction does not catch.
                var xml = XElement.Load(new StringReader(Filter(element)));
                xml.WriteTo(m_writer);
                m_writer.Flush();
            }

            public void Flush()
            {
                m_writer.Flush();
            }

            public void Close()
            {
                m_writer.Close();
            }

            /// <summary>
            /// Filter a string, if there is any problem with it, throw an exception
            /// </summary>
            /// <param name="text">The string to filter</param>
            /// <exception cref="ArgumentException">There was a problem with the string that can't be corrected</exception>
            private string Filter(string text)
            {
                return XmlHelpers.StripInvalidCdataCharacters(text);
            }

            public void Dispose()
            {
                m_writer?.Dispose();
            }
        }
    }
}

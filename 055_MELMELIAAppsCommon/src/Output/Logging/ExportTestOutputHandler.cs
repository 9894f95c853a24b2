using System;
using System.Xml;

using MELMELIA.Common;
using MELMELIA.Runtime.Output;

#nullable enable

namespace MELMELIA.AppsCommon.Output.Logging
{
    /// <summary>
    /// Handler for writing TestOutputBox's output to a file.
    /// </summary>
    public class ExportTestOutputHandler : FormattedLoggingHandlerBase
    {
        /// <summary>
        /// Writes the specified HTML to the log handler as "full-output"
        /// Call this method only when not doing an actual test run.
        /// </summary>
        /// <param name="html">All of the OutputBox's HTML content</param>
        /// <param name="startTime">The message start time</param>
        /// <param name="snippets">All snippets</param>
        public void WriteOutput(string html, DateTime startTime, HtmlSnippets snippets)
        {
            // The temp file path must exist before WriteRootStart, because that method creates the
            // XML writer on TempFilename.
            SetupTempDir();
            WriteRootStart(startTime);

            try
            {
                // If WriteRootStart failed, Started is false and this action is skipped, so no
                // output is written.
                PerformWriteAction(() =>
                {
                    m_xmlWriter.WriteStartElement("full-output");
                    m_xmlWriter.WriteCData(html);
                    m_xmlWriter.WriteEndElement();

                    AppendSnippets(snippets);

                    // Close ends the still-open root element and finishes the file. Nothing
                    // further can be written after this.
                    m_xmlWriter.Close();
                });
            }
            catch (ArgumentException ex)
            {
                // Characters that are not valid in XML surface as ArgumentException. They are
                // rethrown as XmlException so that callers catching XML errors also see this
                // failure.
                throw new XmlException(ex.Message, ex);
            }
        }
    }
}

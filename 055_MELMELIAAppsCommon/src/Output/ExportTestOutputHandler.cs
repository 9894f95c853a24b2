/*
 * Writes an exported run as one XML log: after temp-directory and root setup, the whole HTML
 * output goes into a single CDATA element, then the snippets follow and the writer is closed.
 */
using System;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
    public class ExportTestOutputHandler : FormattedLoggingHandlerBase
    {
        public void WriteOutput(string html, DateTime startTime, HtmlSnippets snippets)
        {
            SetupTempDir();

            WriteRootStart(startTime);

            CatchInvalidOperationException(() =>
                {
                    m_xmlWriter.WriteStartElement(XmlLogConstants.FullOutputElement);
                    m_xmlWriter.WriteCData(html);
                    m_xmlWriter.WriteEndElement();

                    AppendSnippets(snippets);

                    m_xmlWriter.Close();
                });
        }
    }
}

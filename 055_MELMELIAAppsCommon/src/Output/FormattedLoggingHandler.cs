/*
 * Builds a structured XML test log on the base class's XML writer, with test groups containing
 * test functions and each function closed by a result element. Plain text output is not written at
 * once. AppendText buffers it and joins consecutive chunks of the same output type and format into
 * one entry, so LastLine and ReplaceText can still read and rewrite the current line. The buffer
 * is flushed just before any structural element or HTML block is written, which keeps the text in
 * call order. The expected call order is Initialise and SetFileName, then StartWriting, then
 * nested group and function start/end pairs, then WriteSummaryStart and finally FinishWriting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
    public class FormattedLoggingHandler : FormattedLoggingHandlerBase, IHtmlOutputDisplayer
    {
        /// <summary>
        /// One pending output element: its element name, its attributes and its raw content, plus
        /// an optional format that is applied only when the element is written.
        /// </summary>
        private class XmlOutputLine
        {
            public string LocalName { get; set; }
            public Dictionary<string, string> Attributes;
            public string Content { get; set; }
            public OutputFormatSettings Format { get; set; }

            public XmlOutputLine(string localName, Dictionary<string, string> attributes, string content, OutputFormatSettings format = null)
            {
                LocalName = localName;
                Attributes = attributes;
                Content = content;
                Format = format;
            }
        }

        /// <summary>
        /// Only AppendText adds entries, and it flushes before each add, so this buffer holds at
        /// most one text entry. FlushTestOutput empties it under a lock on the list.
        /// </summary>
        List<XmlOutputLine> m_testOutput = new List<XmlOutputLine>();
        private readonly HtmlSnippets m_snippets = new HtmlSnippets();

        /// <summary>
        /// Returns the text after the last "\n" of the buffered text entry. For example, the
        /// content "abc\ndef" gives an offset of 4 and returns "def". It returns "" when nothing is
        /// buffered.
        /// </summary>
        public string LastLine
        {
            get
            {
                var lastLine = m_testOutput.LastOrDefault();
                if (lastLine != null && lastLine.LocalName == XmlLogConstants.TextOutputElement)
                {
                    int offset = FindLastLineOffset(lastLine.Content);
                    return lastLine.Content.Substring(offset);
                }
                return "";
            }
        }

        /// <summary>
        /// When CheckLogDir fails, this returns false and the temp directory is not set up.
        /// </summary>
        public bool Initialise()
        {
            if (!CheckLogDir())
            {
                return false;
            }
            SetupTempDir();
            return true;
        }

        /// <summary>
        /// A FormatException from the formatter (for example, a blank format) is ignored. If
        /// m_fileName is still null or empty afterwards, the name falls back to
        /// "projDesc.extension".
        /// </summary>
        public void SetFileName(LoggingInfo logInfo, string projDesc, string user, string serial, DateTime startTime, bool passed)
        {
            try
            {
                var formatter = new LogFileNameFormatter(logInfo.FileNameFormatWithoutExtension, FormattedLogExtension);
                m_fileName = formatter.Format(projDesc, user, serial, startTime, passed);
            }
            catch (FormatException)
            {
            }
            if (string.IsNullOrEmpty(m_fileName))
            {
                m_fileName = string.Format("{0}.{1}", projDesc, FormattedLogExtension);
            }
        }

        public void StartWriting(DateTime startTime)
        {
            WriteRootStart(startTime);
        }

        public void WriteTestGroupStart(string testGroup)
        {
            // Pending text is flushed first so it ends up inside the element that was open before
            // this group starts.
            CatchInvalidOperationException(() =>
            {
                FlushTestOutput();

                m_xmlWriter.WriteStartElement(XmlLogConstants.TestGroupElement);
                m_xmlWriter.WriteAttributeString(XmlLogConstants.NameAttr, testGroup);
            });
        }

        public void WriteTestGroupEnd()
        {
            CatchInvalidOperationException(() =>
            {
                FlushTestOutput();

                m_xmlWriter.WriteEndElement();
            });
        }

        public void WriteTestFunctionStart(string testFunction)
        {
            CatchInvalidOperationException(() =>
            {
                FlushTestOutput();

                m_xmlWriter.WriteStartElement(XmlLogConstants.TestFunctionElement);
                m_xmlWriter.WriteAttributeString(XmlLogConstants.NameAttr, testFunction);
            });
        }

        public void WriteTestFunctionEnd(TestStatus result)
        {
            CatchInvalidOperationException(() =>
            {
                // The result element is written as the last child, after any flushed text, just
                // before the function element is closed.
                FlushTestOutput();

                WriteTestFunctionResult(result);
                m_xmlWriter.WriteEndElement();
            });
        }

        private void WriteTestFunctionResult(TestStatus result)
        {
            CatchInvalidOperationException(() =>
            {
                m_xmlWriter.WriteStartElement(XmlLogConstants.ResultElement);
                m_xmlWriter.WriteAttributeString(XmlLogConstants.ValueAttr, result.ToString());
                m_xmlWriter.WriteEndElement();
            });
        }

        /// <summary>
        /// Nothing is flushed here, so any buffered text goes inside the summary element at the
        /// next flush.
        /// </summary>
        public void WriteSummaryStart()
        {
            CatchInvalidOperationException(() =>
            {
                m_xmlWriter.WriteStartElement(XmlLogConstants.SummaryElement);
            });
        }

        public void FinishWriting(string header, string projDesc, string user, string serial, TestStatus result)
        {
            CatchInvalidOperationException(() =>
            {
                FlushTestOutput();

                // This closes the element still open, which in the expected order is the summary.
                // The header, the run info and the snippets then follow it as siblings before the
                // writer is closed.
                m_xmlWriter.WriteEndElement();

                WriteHeader(header);
                WriteTestRunInfo(projDesc, user, serial, result);
                AppendSnippets(m_snippets);

                m_xmlWriter.Close();
            });
        }

        public void AppendText(OutputTextType type, OutputFormatSettings format, String text)
        {
            // A chunk with characters that are not valid in XML is dropped as a whole.
            if (!IsValidXmlString(text))
            {
                return;
            }

            string outputType = type.ToString();
            XmlOutputLine lastLine = m_testOutput.LastOrDefault();
            // Merging needs the last entry to be a text element with the same output type
            // attribute and a format that OutputFormatSettings.Equals reports as equal. For
            // example, "a" then "b\n" of the same type and format become one entry, "ab\n".
            bool canAppend = (lastLine != null &&
                lastLine.LocalName == XmlLogConstants.TextOutputElement &&
                lastLine.Attributes[XmlLogConstants.OutputTypeAttr] == outputType &&
                OutputFormatSettings.Equals(lastLine.Format, format));

            if (canAppend)
            {
                lastLine.Content += text;
            }
            else
            {
                FlushTestOutput();
                var outputAttributes = new Dictionary<string, string>() { { XmlLogConstants.OutputTypeAttr, outputType } };
                var outputLine = new XmlOutputLine(XmlLogConstants.TextOutputElement, outputAttributes, text, format);
                m_testOutput.Add(outputLine);
            }
        }

        /// <summary>
        /// Overwrites characters in the last line of the buffered entry, starting at offset within
        /// that line, and sets the format of the whole entry. For example, with content "x\n12345",
        /// offset 1 and text "ab", lastLineOffset is 2, so positions 3 and 4 change and the result
        /// is "x\n1ab45". Last() throws when nothing is buffered, and the StringBuilder indexer
        /// throws when offset plus the text length runs past the end of the content.
        /// </summary>
        public void ReplaceText(int offset, string text, OutputFormatSettings format)
        {
            if (!IsValidXmlString(text))
            {
                return;
            }

            var last = m_testOutput.Last();
            int lastLineOffset = FindLastLineOffset(last.Content);

            var newContentBuf = new System.Text.StringBuilder(last.Content);
            for (int i = 0; i < text.Length; i++)
            {
                newContentBuf[lastLineOffset + offset + i] = text[i];
            }
            last.Content = newContentBuf.ToString();
            last.Format = format;
        }

        public void Clear()
        {
        }

        public void Beep() { }

        public void FormattedOutput(IHtmlFormatter formatter)
        {
            FormattedOutput(formatter.HtmlContent, formatter.HtmlLines, formatter.Inline);
        }

        public void FormattedOutput(string element, int lines, bool inline)
        {
            // Buffered text is written before the HTML block, so the output stays in call order
            // even when the element is then skipped.
            FlushTestOutput();

            if (!IsValidXmlString(element))
            {
                return;
            }

            // VerifyXmlChars throws for null, so a null element has already returned above and
            // this check only catches "".
            if (string.IsNullOrEmpty(element))
            {
                return;
            }

            var outputAttributes = new Dictionary<string, string>() { { XmlLogConstants.LinesAttr, lines.ToString() }, { XmlLogConstants.InLineAttr, inline.ToString() } };
            var outputLine = new XmlOutputLine(XmlLogConstants.HtmlOutputElement, outputAttributes, element);
            // The HTML block is written at once and not buffered, so it can never be merged with
            // text or replaced later.
            WriteTestOutput(outputLine);
        }

        public void Stop()
        {
        }

        public void AddSnippet(SnippetEntry snippet)
        {
            m_snippets.Add(snippet);
        }

        private void FlushTestOutput()
        {
            lock (m_testOutput)
            {
                foreach (var line in m_testOutput)
                {
                    WriteTestOutput(line);
                }
                m_testOutput.Clear();
            }
        }

        private void WriteTestOutput(XmlOutputLine output)
        {
            CatchInvalidOperationException(() =>
            {
                m_xmlWriter.WriteStartElement(output.LocalName);
                foreach (var attribute in output.Attributes)
                {
                    m_xmlWriter.WriteAttributeString(attribute.Key, attribute.Value);
                }
                string content = output.Content;
                // Formatting is applied only at write time, so merging and ReplaceText work on the
                // raw text.
                if (output.Format != null)
                {
                    content = OutputHtml.FormatText(content, output.Format);
                }
                m_xmlWriter.WriteCData(content);
                m_xmlWriter.WriteEndElement();
            });
        }

        private static bool IsValidXmlString(string text)
        {
            try
            {
                System.Xml.XmlConvert.VerifyXmlChars(text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void WriteHeader(string header)
        {
            CatchInvalidOperationException(() =>
            {
                m_xmlWriter.WriteStartElement(XmlLogConstants.HeaderElement);
                // The header element is always written, and it is empty when the header is null or
                // empty.
                if (!string.IsNullOrEmpty(header))
                {
                    m_xmlWriter.WriteCData(header);
                }
                m_xmlWriter.WriteEndElement();
            });
        }

        private void WriteTestRunInfo(string projDesc, string user, string serial, TestStatus result)
        {
            CatchInvalidOperationException(() =>
            {
                m_xmlWriter.WriteStartElement(XmlLogConstants.TestRunInfoElement);
                m_xmlWriter.WriteElementString(XmlLogConstants.ProjectDescriptionElement, projDesc);
                m_xmlWriter.WriteElementString(XmlLogConstants.UserElement, user);
                m_xmlWriter.WriteElementString(XmlLogConstants.SerialElement, serial);
                m_xmlWriter.WriteElementString(XmlLogConstants.ResultElement, result.ToString());
                m_xmlWriter.WriteEndElement();
            });
        }

        /// <summary>
        /// Returns the index just after the last "\n", or 0 when there is none. For example,
        /// "ab\ncd" has its newline at 2, so this returns 3.
        /// </summary>
        int FindLastLineOffset(string content)
        {
            int lastNewlineOffset = content.LastIndexOf("\n");
            if (lastNewlineOffset < 0)
            {
                return 0;
            }

            return lastNewlineOffset + 1;
        }
    }
}

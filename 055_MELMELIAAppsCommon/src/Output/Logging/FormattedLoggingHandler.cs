using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Hwif;
using MELMELIA.Runtime.Output;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.ProjectClasses;

#nullable enable

namespace MELMELIA.AppsCommon.Output.Logging
{
    /// <summary>
    /// The main logging class for Output Box, this writes test output to a file.
    /// </summary>
    public class FormattedLoggingHandler : FormattedLoggingHandlerBase, IHtmlOutputDisplayer
    {
        /// <summary>
        /// Buffered text lines are held here until FlushTestOutput writes them, so the most recent
        /// line can still be extended, cut or overwritten.
        /// </summary>
        private readonly List<XmlOutputLine> m_testOutput = new List<XmlOutputLine>();
        private readonly HtmlSnippets m_snippets = new HtmlSnippets();
        /// <summary>
        /// Non-null only while a test function is open, between WriteTestFunctionStart and
        /// WriteTestFunctionEnd. Plain-text tracking happens only during that time.
        /// </summary>
        private StringBuilder? m_currentTestPlainText;
        /// <summary>
        /// Returns the last line of text added to the output log, or an empty string if nothing has been added at the current level.
        /// </summary>
        public string LastLine
        {
            get
            {
                var currentText = m_testOutput.LastOrDefault();
                // Only a buffered text-output line counts. After a flush, or when the last item is
                // HTML, the result is empty.
                if (currentText?.LocalName == "text-output")
                {
                    var offset = FindLastLineOffset(currentText.RawContent);
                    // Returns the text after the final newline. For example, "a\nbc" gives "bc".
                    return currentText.RawContent[offset..];
                }
                else
                {
                    return "";
                }
            }
        }

        public List<string> ConnTestFiles { get; } = new List<string>();

        /// <summary>
        /// Check it can actually write to the file and create the
        /// temporary directory.
        /// </summary>
        /// <returns>True if there are no problems, else false</returns>
        public bool Initialise()
        {
            //Check whether we can create/use log targets
            if (!CheckLogDir())
            {
                return false;
            }

            //Setup the temp directory
            SetupTempDir();
            return true;
        }

        /// <summary>
        /// Set the filename that will be used to record the log.
        /// </summary>
        /// <param name="logInfo">Project's logfile info</param>
        /// <param name="projDesc">Project description</param>
        /// <param name="user">The current user's name</param>
        /// <param name="boardSerial">The board's serial number</param>
        /// <param name="link">The XJLink used</param>
        /// <param name="startTime">Time of the log</param>
        /// <param name="status">Complete/Aborted status</param>
        /// <param name="variantName">The currently selected board variant</param>
        public void SetFileName(LoggingInfo logInfo, string projDesc, string user,
            string boardSerial, IXJLink? link, DateTime startTime,
            CompletedItemStatus status, string variantName)
        {
            try
            {
                LogFileNameFormatter nameFormatter =
                    new LogFileNameFormatter(logInfo.FileNameFormatWithoutExtension, FormattedLogExtension);

                // Format may throw FormatException for a bad or blank pattern. The fallback below
                // then supplies a name.
                FileName = nameFormatter.Format(
                    projDesc, user, boardSerial, link, startTime, status, variantName);
            }
            catch (FormatException)
            {
                //If a format problem then default it to just the project name.ext
                //ProjDescr & filetype are mandatory
            }

            // Falls back to the project description with a fixed .xjlog extension, both when
            // formatting threw and when it produced an empty name.
            if (string.IsNullOrEmpty(FileName))
            {
                FileName = projDesc + ".xjlog";
            }
        }

        /// <summary>
        /// Write the very start part of the log.
        /// Call this method only once, at the start of the test run
        /// </summary>
        /// <param name="startTime">The start time of the log file</param>
        public void StartWriting(DateTime startTime)
        {
            WriteRootStart(startTime);
        }

        /// <summary>
        /// Write the starting outer tag of a test group
        /// </summary>
        /// <param name="testGroup">The test group</param>
        public void WriteTestGroupStart(string? testGroup)
        {
            PerformWriteAction(() =>
            {
                // Buffered text belongs to whatever came before, so it is written out before the
                // group element opens.
                FlushTestOutput();
                m_xmlWriter.WriteStartElement("testgroup");
                m_xmlWriter.WriteAttributeString("name", testGroup);
            });
        }

        /// <summary>
        /// Write the ending outer tag of a test group
        /// </summary>
        public void WriteTestGroupEnd()
        {
            PerformWriteAction(() =>
            {
                m_xmlWriter.WriteEndElement();
            });
        }

        /// <summary>
        /// Write the opening tag of a test function and the name.e
        /// </summary>
        /// <param name="testFunction">The test function</param>
        /// <param name="profile">The current board profile (for software power tests)</param>
        public void WriteTestFunctionStart(string testFunction, string? profile = null)
        {
            PerformWriteAction(() =>
            {
                m_xmlWriter.WriteStartElement("testfunction");
                m_xmlWriter.WriteAttributeString("name", testFunction);
                if (!string.IsNullOrEmpty(profile))
                {
                    m_xmlWriter.WriteAttributeString("profile", profile);
                }
            });
            // Plain-text collection starts only once the function's start element has been
            // requested, even if the write itself was skipped.
            m_currentTestPlainText = new StringBuilder();
        }

        /// <summary>
        /// Write the ending outer tag of a test function.
        /// </summary>
        /// <param name="result">Result to write for the test function</param>
        /// <param name="timeTaken">The time taken for the test function</param>
        public void WriteTestFunctionEnd(TestStatus result, TimeSpan timeTaken)
        {
            PerformWriteAction(() =>
            {
                // Order matters here. Buffered output, plain text, result and time must all be
                // written before the testfunction element is closed.
                FlushTestOutput();
                WritePlainTextElement();
                WriteTestFunctionResult(result);
                WriteTimeTakenElement(timeTaken);
                m_xmlWriter.WriteEndElement();
                // Cleared inside the write action, so if Started is false the old builder stays in
                // place.
                m_currentTestPlainText = null;
            });
        }

        private void WritePlainTextElement()
        {
            PerformWriteAction(() =>
            {
                if (!string.IsNullOrEmpty(m_currentTestPlainText?.ToString()))
                {
                    m_xmlWriter.WriteElementString("plain-text", m_currentTestPlainText.ToString());
                }
            });
        }

        private void WriteTimeTakenElement(TimeSpan timeTaken)
        {
            // The cast truncates fractions of a millisecond. For example, 1.9 ms is written as 1.
            int msecs = (int)timeTaken.TotalMilliseconds;
            PerformWriteAction(() =>
            {
                m_xmlWriter.WriteElementString("time-taken", msecs.ToString());
            });
        }

        private void WriteTestFunctionResult(TestStatus result)
        {
            PerformWriteAction(() =>
            {
                m_xmlWriter.WriteStartElement("result");
                m_xmlWriter.WriteAttributeString("value", result.ToString());
                m_xmlWriter.WriteEndElement();
            });
        }

        /// <summary>
        /// Write the starting outer tag of a summary
        /// </summary>
        public void WriteSummaryStart()
        {
            PerformWriteAction(() =>
            {
                // Left open on purpose; FinishWriting closes it as its first step.
                m_xmlWriter.WriteStartElement("summary");
            });
        }

        /// <summary>
        /// Write the remaining parts of the test output and close the log.
        /// Call this method only once, at the end of the test run
        /// </summary>
        /// <param name="header">Header text for the log (if any)</param>
        /// <param name="projDesc">Project description</param>
        /// <param name="user">The current user's name</param>
        /// <param name="boardSerial">The board's serial number</param>
        /// <param name="link">The XJLink used</param>
        /// <param name="result">The last test's result status</param>
        /// <param name="totalTime">Total time taken for the test run</param>
        /// <param name="packFileVersion">The version of the pack file containing the project</param>
        /// <param name="userComment">User comment to be placed at the end of the output</param>
        /// <param name="variantName">The currently selected board variant</param>
        public void FinishWriting(string header, string projDesc, string user,
            string boardSerial, IXJLink? link, TestStatus result,
            TimeSpan totalTime, string packFileVersion, string userComment, string variantName)
        {
            PerformWriteAction(() =>
            {
                // This assumes WriteSummaryStart was called. Otherwise this closes whatever
                // element is open at the time.
                m_xmlWriter.WriteEndElement(); //</summary>
                WriteHeader(header);
                WriteUserComment(userComment);
                WriteTestRunInfo(projDesc, user, boardSerial, link, result, totalTime, packFileVersion, variantName);
                AppendSnippets(m_snippets);
                // Close ends the root testrun element. FinishWriting must therefore be the last
                // write to the file.
                m_xmlWriter.Close();
            });
        }
        #region IOutputDisplayer Members

        /// <summary>
        /// Add some text to the log before it's displayed in the output box.
        /// </summary>
        /// <param name="type">The type of output (normal, error, etc).</param>
        /// <param name="format">Formatting attributes</param>
        /// <param name="text">The text</param>
        public void AppendText(OutputTextType type, OutputFormatSettings format, string text)
        {
            // Text with characters that are not allowed in XML is dropped entirely, and is not
            // added to the plain text either.
            if (!IsValidXmlString(text))
            {
                return;
            }

            //Now see if the last line of text has the same attributes, in which case we can append
            //this to the same text line
            var typeName = type.ToString();
            var lastLine = m_testOutput.LastOrDefault();
            // New text joins the last line only when the element, output type and format all
            // match. Otherwise it starts a new buffered line.
            if (lastLine?.LocalName == "text-output" &&
                lastLine.Attributes["output-type"] == typeName &&
                OutputFormatSettings.Equals(lastLine.Format, format))
            {
                //Too big the last line gets too long to send to OutputBox
                if (lastLine.RawContent.Length < 10000)
                {
                    lastLine.RawContent += text;
                }
                else
                {
                    // Flushing writes the full line out, so cutting and replacing text later only
                    // reach the new line.
                    FlushTestOutput();
                    var attributes = new Dictionary<string, string> { { "output-type", typeName } };
                    var outputLine = new XmlOutputLine("text-output", attributes, text, format!, true);
                    m_testOutput.Add(outputLine);
                }
            }
            else
            {
                FlushTestOutput();
                var attributes = new Dictionary<string, string> { { "output-type", typeName } };
                //Using -> as NEED to cdata wrap the contents of this so it is not XML parsed
                var outputLine = new XmlOutputLine("text-output", attributes, text, format!, true);
                m_testOutput.Add(outputLine);
            }
            // Plain text records every accepted append, whichever buffered line received it.
            m_currentTestPlainText?.Append(text);
        }

        /// <summary>
        /// Called by the output box buffer to have text removed
        /// </summary>
        /// <param name="count">The number of letters to be removed</param>
        public void CutOffText(int count)
        {
            var lastLine = m_testOutput.LastOrDefault();
            if (lastLine == null)
            {
                return;
            }

            //The text gets cut from the end of the last line,
            //but might emcompass multiple entries that 
            //were appended
            StringBuilder sb = new StringBuilder(lastLine.RawContent);
            if (count > sb.Length)
            {
                count = sb.Length;
            }
            int index = sb.Length - count;
            sb.Remove(index, count);
            lastLine.RawContent = sb.ToString();
            // The same count is removed from the end of the plain text. This assumes the plain text
            // and the last line end with the same characters.
            if (m_currentTestPlainText != null)
            {
                int plainCount = Math.Min(count, m_currentTestPlainText.Length);
                m_currentTestPlainText.Remove(m_currentTestPlainText.Length - plainCount, plainCount);
            }
        }

        /// <summary>
        /// Called by the output box buffer to have text overwritten (this this specifically to deal
        /// with the backspace character)
        /// </summary>
        /// <param name="offset">The number of letters from the end to replace</param>
        /// <param name="text">The text to replace last letter with</param>
        /// <param name="format">The new format</param>
        public void ReplaceText(int offset, string text, OutputFormatSettings format)
        {
            if (!IsValidXmlString(text))
            {
                return;
            }

            // Nothing is buffered straight after a flush, so there is no line to replace in.
            var lastLine = m_testOutput.LastOrDefault();
            if (lastLine == null)
            {
                return;
            }
            int lastLineOffset = FindLastLineOffset(lastLine.RawContent);

            StringBuilder sb = new StringBuilder(lastLine.RawContent);
            for (int i = 0; i < text.Length; i++)
            {
                // Positions are counted from the start of the last visual line, meaning after the
                // final newline. Characters past the end are appended; for example, with line
                // "ab", offset 1 and text "XY", the result is "aXY".
                int position = lastLineOffset + offset + i;
                if (position < sb.Length)
                {
                    sb[lastLineOffset + offset + i] = text[i];
                }
                else
                {
                    sb.Append(text[i]);
                }
            }

            lastLine.RawContent = sb.ToString();
            // The new format applies to the whole buffered line, including characters that were
            // not replaced.
            lastLine.Format = format;

            if (m_currentTestPlainText != null)
            {
                var offsetInLine = FindLastLineOffset(m_currentTestPlainText.ToString());
                // The removed length is capped at the characters available after the position, so
                // replacing text at the end works as an insertion.
                m_currentTestPlainText.Remove(offsetInLine + offset, Math.Min(text.Length, m_currentTestPlainText.Length - offsetInLine - offset));
                m_currentTestPlainText.Insert(offsetInLine + offset, text);
            }
        }

        /// <summary>
        /// Clears the output.
        /// </summary>
        /// <remarks>
        /// Nothing actually happens here, as the log file deals in tests, so clearing the output doesn't
        /// actually remove anything from the log file. However, we still need to produce a logging
        /// handler that will do nothing.
        /// </remarks>
        public Task ClearAsync()
        {
            // Return as this event does not make sense for this subclass
            return Task.CompletedTask;
        }

        /// <summary>
        /// "Beekdibeekdibeekdibeep"
        /// </summary>
        public void Beep()
        {
            // Return as this event does not make sense for this subclass
        }

        /// <summary>
        /// Described in more detail in the <see cref="IHtmlOutputDisplayer.FormattedOutput(Runtime.Output.IHtmlFormatter)" />
        /// method.
        /// </summary>
        /// <param name="formatter">The HTML formatter that has the content and info for the formatting of the output</param>
        public void FormattedOutput(Runtime.Output.IHtmlFormatter formatter)
        {
            PerformWriteAction(() =>
            {
                // Calls the string overload, which flushes buffered text first so the HTML stays
                // in order with the text around it.
                FormattedOutput(formatter.HtmlContent, formatter.HtmlLines, formatter.Inline);

                // A null collection is treated as empty. When all three are empty, no circuit-refs
                // element is written.
                WriteCircuitElementsSection(formatter.CircuitElementDevices ?? Enumerable.Empty<DeviceDescriptor>(),
                    formatter.CircuitElementNets ?? Enumerable.Empty<NetDescriptor>(),
                    formatter.CircuitElementPins ?? Enumerable.Empty<PinDescriptor>());

                WriteExtraXml(formatter.ExtraXml);
            });

            m_currentTestPlainText?.Append(formatter.PlainContent);
        }

        private void WriteExtraXml(string? extraXml)
        {
            if (!string.IsNullOrWhiteSpace(extraXml))
            {
                // The string must be one well-formed XML element, because XElement.Load throws
                // otherwise.
                m_xmlWriter.WriteXElementFromString(extraXml!);
            }
        }

        /// <summary>
        /// Described in more detail in the <see cref="IHtmlOutputDisplayer.FormattedOutput(string, int, bool)" />
        /// method.
        /// </summary>
        /// <param name="element">The HTML content</param>
        /// <param name="lines">The number of lines the content will take up</param>
        /// <param name="inline">Inline</param>
        public void FormattedOutput(string element, int lines, bool inline)
        {
            // The flush happens before validation, so even rejected or empty HTML ends the current
            // text line.
            FlushTestOutput();

            if (!IsValidXmlString(element))
            {
                return;
            }

            if (string.IsNullOrEmpty(element))
                return;

            var attributes = new Dictionary<string, string> { { "lines", lines.ToString() }, { "inline", inline.ToString() } };
            //Use -> as we do not need to cdata wrap this!
            var outputLine = new XmlOutputLine("html-output", attributes, element);
            WriteTestOutput(outputLine);
            // Every ID found after each ShowFullConnTestOutput(' marker is collected. For example,
            // "...ShowFullConnTestOutput('d1')" adds "d1".
            if (CommonRunEngineSettings.ConnTestFullOutput != ConditionalDecision.Never && element.Contains("javascript:ShowFullConnTestOutput"))
            {
                // add link to ConnTestFiles
                // split html to get divIds
                string[] sp = element.Split(new string[] { "javascript:ShowFullConnTestOutput('" },
                    StringSplitOptions.None);
                for (int i = 1; i < sp.Length; ++i)
                {
                    // Everything up to the next single quote is taken as the ID. A marker with no
                    // closing quote makes IndexOf return -1, and Substring then throws.
                    string divId = sp[i].Substring(0, sp[i].IndexOf("'"));
                    ConnTestFiles.Add(divId);
                }
            }
        }
        #endregion

        private void WriteCircuitElementsSection(IEnumerable<DeviceDescriptor> devices, IEnumerable<NetDescriptor> nets, IEnumerable<PinDescriptor> pins)
        {
            if (!devices.Any() && !nets.Any() && !pins.Any())
            {
                return;
            }

            m_xmlWriter.WriteStartElement("circuit-refs");
            foreach (var device in devices)
            {
                m_xmlWriter.WriteStartElement("device-ref");
                m_xmlWriter.WriteAttributeString("board", device.BoardName);
                m_xmlWriter.WriteAttributeString("device", device.Reference);
                m_xmlWriter.WriteEndElement();
            }

            foreach (var net in nets)
            {
                m_xmlWriter.WriteStartElement("net-ref");
                m_xmlWriter.WriteAttributeString("board", net.BoardName);
                m_xmlWriter.WriteAttributeString("name", net.NetName);
                m_xmlWriter.WriteEndElement();
            }

            foreach (var pin in pins)
            {
                m_xmlWriter.WriteStartElement("pin-ref");
                m_xmlWriter.WriteAttributeString("board", pin.BoardName);
                m_xmlWriter.WriteAttributeString("device", pin.Device.Reference);
                m_xmlWriter.WriteAttributeString("pin", pin.PinKey);
                m_xmlWriter.WriteEndElement();
            }
            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// OutputBox doesn't call this method.
        /// </summary>
        public void Stop()
        {
            //Do nothing
        }

        /// <summary>
        /// Add a snippet to be written to the log file
        /// </summary>
        /// <param name="snippet">The snippet to add</param>
        public void AddSnippet(SnippetEntry snippet)
        {
            m_snippets.Add(snippet);
        }

        private void FlushTestOutput()
        {
            //Don't want the thread using these to not have any text to output
            lock (m_testOutput)
            {
                foreach (var output in m_testOutput)
                {
                    WriteTestOutput(output);
                }
                m_testOutput.Clear();
            }
        }

        private void WriteTestOutput(XmlOutputLine output)
        {
            PerformWriteAction(() =>
            {
                m_xmlWriter.WriteStartElement(output.LocalName);
                foreach (var kvp in output.Attributes)
                {
                    m_xmlWriter.WriteAttributeString(kvp.Key, kvp.Value);
                }
                var text = output.Content;
                if (output.Format != null)
                {
                    text = OutputHtml.FormatText(text, output.Format);
                }
                // Text is always written as CDATA, after escaping where the line asks for it and
                // after HTML formatting when a format is set.
                m_xmlWriter.WriteCData(text);
                m_xmlWriter.WriteEndElement();
            });
        }

        /// <summary>
        /// Only checks for characters that XML does not allow; markup such as "&lt;" is accepted.
        /// </summary>
        private static bool IsValidXmlString(string text)
        {
            try
            {
                XmlConvert.VerifyXmlChars(text);
                return true;
            }
            catch
            {
                // Do not care what the exception is, we have not a valid XML if we get an exception
                return false;
            }
        }

        //Main log write methods
        private void WriteHeader(string header)
        {
            PerformWriteAction(() =>
            {
                // The header element is always written, and is left empty when there is no header
                // text.
                m_xmlWriter.WriteStartElement("header");
                if (!string.IsNullOrEmpty(header))
                {
                    m_xmlWriter.WriteCData(header);
                }
                m_xmlWriter.WriteEndElement();
            });
        }

        private void WriteUserComment(string? userComment)
        {
            if (string.IsNullOrEmpty(userComment))
            {
                return;
            }

            PerformWriteAction(() =>
            {
                m_xmlWriter.WriteStartElement("user-comment");
                m_xmlWriter.WriteCData(userComment!);
                m_xmlWriter.WriteEndElement();
            });
        }

        private void WriteTestRunInfo(string projDesc, string user, string boardSerial,
            IXJLink? link, TestStatus result, TimeSpan totalTime, string? packFileVersion, string variantName)
        {
            PerformWriteAction(() =>
            {
                m_xmlWriter.WriteStartElement("testruninfo");
                m_xmlWriter.WriteElementString("project-description", projDesc);
                m_xmlWriter.WriteElementString("user", user);
                m_xmlWriter.WriteElementString("serial", boardSerial);
                // With no link, the XJLink serial is written as 0 and the name as empty.
                m_xmlWriter.WriteElementString("xjlink-serial", (link?.SerialNumber ?? 0).ToString());
                m_xmlWriter.WriteElementString("xjlink-name", link?.Name ?? "");
                m_xmlWriter.WriteElementString("result", result.ToString());
                WriteTimeTakenElement(totalTime);
                m_xmlWriter.WriteElementString("melmelia-version", MelmeliaVersion.CurrentString);
                if (!string.IsNullOrEmpty(packFileVersion))
                {
                    m_xmlWriter.WriteElementString("xjpack-version", packFileVersion!);
                }
                if (!string.IsNullOrEmpty(variantName))
                {
                    m_xmlWriter.WriteElementString("variant-name", variantName);
                }
                m_xmlWriter.WriteEndElement();
            });
        }

        private int FindLastLineOffset(string content)
        {
            var pattern = "\n";
            var lastIndex = content.LastIndexOf(pattern);

            if (lastIndex < 0)
                return 0;

            // The offset points just after the newline. For example, "ab\ncd" gives 3, and content
            // with no newline gives 0.
            return (int)(lastIndex + pattern.Length);
        }

        private class XmlOutputLine
        {
            private readonly bool m_needsEscaping;

            public string LocalName { get; set; }
            public Dictionary<string, string> Attributes;

            public string RawContent { get; set; }
            /// <summary>
            /// Escaping happens when the content is read, so RawContent keeps the original text for
            /// cutting and replacing.
            /// </summary>
            public string Content => m_needsEscaping ? Html.EscapeText(RawContent) : RawContent;

            public OutputFormatSettings Format { get; set; }

            public XmlOutputLine(string localName, Dictionary<string, string> attributes,
                string content, OutputFormatSettings? format = null, bool needsEscaping = false)
            {
                LocalName = localName;
                Attributes = attributes;
                RawContent = content;
                // Format may be null. WriteTestOutput then skips HTML formatting.
                Format = format!;
                m_needsEscaping = needsEscaping;
            }
        }
    }
}

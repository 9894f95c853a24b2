/*
 * Turns a list of connection-test error reports into the parts an HTML output consumer reads: a
 * plain-text summary, an HTML body with one heading per error, snippets built on demand holding
 * pin lists and read/write tables, an XML dump, and the pins and nets involved. The constructor
 * gives each error two element ids stamped with the construction time. FormatError writes toggle
 * headers that point at those ids, and Snippets supplies content under the same ids. The verbosity
 * taken from the debug level decides which sections appear. The board lists, explorer flag and
 * full output path decide whether names become viewer links, so set them before reading any
 * content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using MELMELIA.Runtime.Properties;
using static System.Diagnostics.Trace;
using static MELMELIA.Collections.IEnumerableExtensions;
using System.Diagnostics;

using static MELMELIA.Common.Html;
using static MELMELIA.Runtime.Output.OutputHtml;



namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Implements IHtmlFormatter for connection-test errors. Each content property is recomputed
    /// from m_errors on every read, so reading it twice gives the same result as long as the
    /// settable properties have not changed.
    /// </summary>
    public class CTHtmlFormatter : IHtmlFormatter
    {
        /// <summary>
        /// Shared by every instance and never reset, so each error formatted in the process gets a
        /// different number. The number is built into its element ids.
        /// </summary>
        private static int m_idCounter = 0;
        /// <summary>
        /// Captured once per instance and passed with the counter to OutputHtml.GetTimeStampedId,
        /// so both ids of one error share the same stamp.
        /// </summary>
        private readonly DateTime m_curTime;
        private readonly CTDebugLevel m_outputLevel;
        /// <summary>
        /// Derived from m_outputLevel through Verbosity() and compared against single CTDebugLevel
        /// values everywhere below, whereas m_outputLevel is passed on whole to the text formatter.
        /// </summary>
        private readonly CTDebugLevel m_verbosity;
        private readonly bool m_reduceTestFixtureData;
        /// <summary>
        /// Each tuple holds the error report, then its net-detail element id, then its error-detail
        /// element id. FormatError and Snippets both read these ids, so the toggle headers and
        /// their content match.
        /// </summary>
        private readonly List<Tuple<CTErrorReport, string, string>> m_errors;

        /// <summary>
        /// Visitor that builds a nested HTML list of a net's pins. The constructor does all the
        /// work, and ToString returns the finished markup.
        /// </summary>
        class NetFormatter : INetOutputVisitor
        {
            private readonly bool m_isViewable;
            private readonly StringBuilder m_buf = new StringBuilder();
            private bool m_displayPinType;

            public NetFormatter(CTErrorReport error, RTNetBase net, bool reduceTestFixtureData, bool viewable)
            {
                // Pin type descriptions are added only for Open errors. For every other error
                // type, each pin shows just its link and optional pin name.
                m_displayPinType = (error.ErrorType == CTErrorType.Open);
                m_isViewable = viewable;
                // The outer list is opened before OutputNetInformation drives the visitor
                // callbacks and closed after, so callbacks for the top-level net land inside it.
                StartPinList();
                net.OutputNetInformation(this, reduceTestFixtureData);
                EndPinList();
            }

            public override String ToString()
            {
                return m_buf.ToString();
            }

            /// <summary>
            /// Each member net becomes a list item holding its own nested pin list. The net must
            /// call EndMemberNet after its pins, or the ul and li tags stay unbalanced.
            /// </summary>
            void INetOutputVisitor.StartMemberNet(string name)
            {
                m_buf.Append("<li>Linked net ").Append(name);
                StartPinList();
            }

            void INetOutputVisitor.EndMemberNet()
            {
                EndPinList();
                m_buf.Append("</li>");
            }

            /// <summary>
            /// Coupled nets are nested exactly like member nets, and differ only in the label text.
            /// </summary>
            void INetOutputVisitor.StartCoupledNet(string name)
            {
                m_buf.Append("<li>Coupled net ").Append(name);
                StartPinList();
            }

            void INetOutputVisitor.EndCoupledNet()
            {
                EndPinList();
                m_buf.Append("</li>");
            }

            void INetOutputVisitor.VisitPin(string displayName, Common.PinDescriptor pinDescriptor, string pinName, string typeDescription, string jtagDescription)
            {
                // Items read as the display name or link, then the pin name in parentheses when
                // one is given, then the type in parentheses for Open errors.
                m_buf.Append("<li>" + MakePinLink(displayName, pinDescriptor));
                if (pinName != null)
                {
                    m_buf.Append("(" + pinName + ")");
                }
                if (m_displayPinType)
                {
                    m_buf.Append(" (" + typeDescription + ")");
                }
                m_buf.Append("</li>");
            }

            private String MakePinLink(string displayName, Common.PinDescriptor pinDescriptor)
            {
                // Without a viewer for the net, the pin name is only escaped. With one,
                // OutputHtml.MakePinsLink wraps it for this single pin.
                if (!m_isViewable)
                {
                    return EscapeText(displayName);
                }
                return MakePinsLink(displayName, new[] { pinDescriptor });
            }

            private void StartPinList()
            {
                m_buf.Append("<ul class=\"ct_pinlist\">");
            }

            private void EndPinList()
            {
                m_buf.Append("</ul>");
            }
        }

        /// <summary>
        /// Names of boards for which a schematic can be shown. The constructor starts this and
        /// BoardsWithLayout as empty arrays, so until they are set no net counts as having a
        /// schematic or layout.
        /// </summary>
        public IEnumerable<string> BoardsWithSchematic { get; set; }
        public IEnumerable<string> BoardsWithLayout { get; set; }

        public bool IsExplorerAvailable { get; set; }

        /// <summary>
        /// Copies the errors once and assigns the ids. Example: if the counter is 5 and three
        /// errors arrive, they get ids 5, 6 and 7, and the counter ends at 8.
        /// </summary>
        public CTHtmlFormatter(IEnumerable<CTErrorReport> errors, CTDebugLevel outputLevel)
        {
            m_curTime = DateTime.UtcNow;
            var withIds = errors.Select(e => new { e, id = m_idCounter++ });
            var captures = withIds.Select(a => Tuple.Create(a.e, GetNetId(a.id), GetDetailId(a.id)));
            // ToList runs the lazy Select exactly once. Enumerating the query again would
            // increment the shared counter a second time and produce different ids.
            m_errors = captures.ToList();
            m_outputLevel = outputLevel;
            m_verbosity = outputLevel.Verbosity();
            // ReduceTestFixtureData is a flag bit inside the output level, tested separately from
            // the verbosity.
            m_reduceTestFixtureData = (outputLevel & CTDebugLevel.ReduceTestFixtureData) != 0;
            BoardsWithSchematic = new string[0];
            BoardsWithLayout = new string[0];
        }


        public bool Inline => false;

        /// <summary>
        /// Text form of all errors, each rendered by CTTextFormatter with the full output level
        /// rather than only the verbosity. The hint line is added when the verbosity compares above
        /// ReadWrite in the enum's order and at least one error exists.
        /// </summary>
        public string PlainContent
        {
            get
            {
                StringBuilder con = new StringBuilder();
                foreach (var capture in m_errors)
                {
                    CTTextFormatter formatter = new CTTextFormatter(capture.Item1, m_outputLevel);
                    con.Append(formatter.OutputToString());
                }
                if (m_verbosity > CTDebugLevel.ReadWrite && m_errors.Any())
                {
                    con.Append("\nChange the Error Detail level for more information in Connection Test errors.\n");
                }
                return con.ToString();
            }
        }

        public string HtmlContent
        {
            get
            {
                // Because && binds tighter than ||, this returns empty when the verbosity is
                // ErrorCount, or when there are no errors and no full output file. With zero
                // errors but a file, the body still holds the "Show full output data" link.
                if (m_verbosity == CTDebugLevel.ErrorCount || m_errors.Count == 0 && !FullOutputFileExists)
                {
                    return String.Empty;
                }
                StringBuilder html = new StringBuilder();
                foreach (var capture in m_errors)
                {
                    FormatError(html, capture);
                }

                if (FullOutputFileExists)
                {
                    // Backslashes are doubled first and single quotes escaped second, so the
                    // backslashes added before quotes are not doubled again. Example: C:\x'y
                    // becomes C:\\x\'y inside the JavaScript string. XAttribute then handles XML
                    // escaping of the whole value.
                    var hrefAttribute = new XAttribute("href", "javascript:ShowFullConnTestOutput('" + FullOutputFile.Replace("\\", "\\\\").Replace("'", "\\'") + "')");
                    var innerHtml = new XElement("a", new object[] { "Show full output data", hrefAttribute }).ToString();
                    html.Append("<h2 class=\"ct_allfaults\">" + innerHtml + "</h2>");
                }

                // The combined layout link appears only with more than one error, a verbosity at
                // or below ErrorTypes, and at least one layout board. Even then,
                // MakeAllNetsLinkWithoutConnTestViewerInfo falls back to plain text if none of
                // these nets is on such a board.
                if (m_verbosity <= CTDebugLevel.ErrorTypes && m_errors.Count > 1 && BoardsWithLayout.Any())
                {
                    // Nets shared by several errors are reduced by Distinct before the link is
                    // built.
                    IEnumerable<RTNetLink> netsWithErrors = m_errors.SelectMany(error => error.Item1.Nets).Select(net => net.RTNetLink);
                    html.Append("<br />");
                    html.Append("<h2 class=\"ct_allfaults\">"
                        + MakeAllNetsLinkWithoutConnTestViewerInfo(netsWithErrors.Distinct(), "View all faults in the layout viewer") + "</h2>");
                }

                html.Append("<br />");

                if (m_verbosity > CTDebugLevel.ReadWrite && m_errors.Any())
                {
                    html.Append("<p class=\"error\">Change the Error Detail level for more information in Connection Test errors.</p>");
                }

                return html.ToString();
            }
        }


        /// <summary>
        /// Line count per error by verbosity: All counts 3 (heading plus two toggles), ReadWrite
        /// and ListPins count 2, ErrorTypes counts 1. Example: 4 errors at All give 12. Other
        /// levels give 0.
        /// </summary>
        public int HtmlLines
        {
            get
            {
                switch (m_verbosity)
                {
                    case CTDebugLevel.All:
                        return m_errors.Count * 3;
                    case CTDebugLevel.ReadWrite:
                    case CTDebugLevel.ListPins:
                        return m_errors.Count * 2;
                    case CTDebugLevel.ErrorTypes:
                        return m_errors.Count;
                    case CTDebugLevel.ErrorCount:
                        return 0;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// No devices are reported, so the consumer gets only pins and nets from this formatter.
        /// </summary>
        public IEnumerable<MELMELIA.Common.DeviceDescriptor> CircuitElementDevices
        {
            get { return Enumerable.Empty<Common.DeviceDescriptor>(); }
        }

        /// <summary>
        /// Pins are listed only at ListPins or All, the levels that show the pin lists. Pins on
        /// Library boards are dropped and duplicates removed.
        /// </summary>
        public IEnumerable<MELMELIA.Common.PinDescriptor> CircuitElementPins
        {
            get
            {
                if (m_verbosity != CTDebugLevel.ListPins && m_verbosity != CTDebugLevel.All)
                {
                    return Enumerable.Empty<Common.PinDescriptor>();
                }
                IEnumerable<RTNetBase> allNets = m_errors.SelectMany(e => e.Item1.Nets);
                IEnumerable<IActivePin> allPins = allNets.SelectMany(n => n.Pins).Where(p => p.Component.Board.Type != BoardType.Library);
                return allPins.Select(p => new Common.PinDescriptor(p.Component.ToDescriptor(), p.PinNum)).Distinct();
            }
        }

        /// <summary>
        /// Unlike the pins, nets are reported at every verbosity, one descriptor per distinct board
        /// name and link name.
        /// </summary>
        public IEnumerable<MELMELIA.Common.NetDescriptor> CircuitElementNets
        {
            get
            {
                return m_errors.SelectMany(e => e.Item1.Nets).Select(n => new Common.NetDescriptor(n.BoardName, n.RTNetLink.Name)).Distinct();
            }
        }

        /// <summary>
        /// XML form of all errors. An empty list yields a single conntest-errors element with the
        /// text "No errors". Otherwise each error element holds the message without links, each net
        /// with its non-library pins, and the read/write detail.
        /// </summary>
        public string ExtraXml
        {
            get
            {
                if (!m_errors.Any())
                {
                    return new XElement("conntest-errors", "No errors").ToString();
                }

                var errorRoot = new XElement("conntest-errors");
                foreach (var capture in m_errors)
                {
                    XElement error = new XElement("error");
                    // formatted is false, so net names and [linknets:] text are written as plain
                    // names instead of viewer links.
                    error.Add(new XElement("error-message", FormatErrorMessage(capture.Item1, false)));
                    XElement netDetail = new XElement("net-detail");
                    foreach (var net in capture.Item1.Nets)
                    {
                        // Null board names become empty strings, because XAttribute rejects a null
                        // value.
                        XElement x = new XElement("net", new XAttribute("board", net.BoardName ?? ""), new XAttribute("name", net.RTNetLink.Name));
                        var pins = net.Pins.Where(p => p.Component.Board.Type != BoardType.Library);
                        foreach (var p in pins)
                        {
                            x.Add(new XElement("pin", new XAttribute("board", p.Component.Board.Name), new XAttribute("component", p.Component.Reference),
                                                new XAttribute("pin", p.PinNum)));
                        }
                        netDetail.Add(x);
                    }
                    error.Add(netDetail);
                    XElement errorDetail = GetErrorDetailXml(capture.Item1);
                    error.Add(errorDetail);
                    errorRoot.Add(error);
                }
                return errorRoot.ToString();
            }
        }

        /// <summary>
        /// Snippets are yielded lazily. Each snippet's content is built only when its delegate is
        /// invoked. Ids and conditions match FormatError, so each toggle header gets the content of
        /// the same error.
        /// </summary>
        public IEnumerable<SnippetEntry> Snippets
        {
            get
            {
                foreach (var capture in m_errors)
                {
                    if (m_verbosity == CTDebugLevel.All || m_verbosity == CTDebugLevel.ListPins)
                    {
                        // The foreach variable is fresh on each iteration, so each delegate keeps
                        // its own error rather than the last one.
                        yield return new SnippetEntry(capture.Item2, () => GetNetDetail(capture.Item1));
                    }
                    if (m_verbosity == CTDebugLevel.All || m_verbosity == CTDebugLevel.ReadWrite)
                    {
                        yield return new SnippetEntry(capture.Item3, () => GetErrorDetail(capture.Item1));
                    }
                }
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only path counts as no full output file.
        /// </summary>
        private bool FullOutputFileExists => !string.IsNullOrWhiteSpace(FullOutputFile);
        public string FullOutputFile { get; set; }

        /// <summary>
        /// The ct_netlist and ct_detail prefixes keep an error's two ids apart. Example: id 7 gives
        /// "ct_netlist7-" followed by the stamp.
        /// </summary>
        private string GetNetId(int id)
        {
            string idStamp = OutputHtml.GetTimeStampedId(id, m_curTime);
            return $"ct_netlist{id}-{idStamp}";
        }

        private string GetDetailId(int id)
        {
            string idStamp = OutputHtml.GetTimeStampedId(id, m_curTime);
            return $"ct_detail{id}-{idStamp}";
        }

        /// <summary>
        /// Writes the heading, then up to two toggle headers, each followed by a div with the same
        /// id. The net toggle appears at ListPins or All, and the error toggle at ReadWrite or All.
        /// </summary>
        private void FormatError(StringBuilder html, Tuple<CTErrorReport, string, string> record)
        {
            var error = record.Item1;
            String errorMessage = FormatErrorMessage(error);
            html.Append("<h2 class=\"ct_error\">" + errorMessage + "</h2>");
            if (m_verbosity == CTDebugLevel.ListPins || m_verbosity == CTDebugLevel.All)
            {
                html.Append(CreateToggleHeader("Net Detail", record.Item2, "ct_detail"));
                html.Append(CreateToggleDiv(record.Item2, "ct_pinlist"));
            }
            if (m_verbosity == CTDebugLevel.ReadWrite || m_verbosity == CTDebugLevel.All)
            {
                html.Append(CreateToggleHeader("Error Detail", record.Item3, "ct_detail"));
                html.Append(CreateToggleDiv(record.Item3, null));
            }
        }

        /// <summary>
        /// Expands bracketed placeholders in error.Text: [nets] becomes the sorted, comma-joined
        /// net names, [linknets:TEXT] becomes TEXT, and [possopen...] becomes the possibly-open
        /// net. Links are used when formatted is true. Any other bracketed word is dropped, and
        /// every other character is escaped.
        /// </summary>
        internal string FormatErrorMessage(CTErrorReport error, bool formatted = true)
        {
            var ordered = error.Nets.OrderBy(n => n.DisplayName);

            IEnumerable<string> linkParts;
            if (formatted)
            {
                // linkParts is lazy, so the links are built only if the text contains [nets], and
                // again for each [nets] it contains. Coupled nets get an "(AC-coupled net)" suffix
                // after the link.
                linkParts = ordered.Select(n => new { n, link = MakeNetLink(n.RTNetLink, (int)error.ErrorReportMode) })
                                        .Select(a => (a.n is RTCoupledNet) ? a.link + " (AC-coupled net)" : a.link);
            }
            else
            {
                linkParts = ordered.Select(n => (n is RTCoupledNet) ? n.DisplayName + " (AC-coupled net)" : n.DisplayName);
            }

            var buf = new StringBuilder();
            int index = 0;
            while (index < error.Text.Length)
            {
                // Example: "Short on [nets]" with nets B and A gives "Short on " (escaped
                // character by character) then "A, B". The index then jumps past the closing
                // bracket.
                char ch = error.Text[index++];
                if (ch == '[')
                {
                    // A '[' without a later ']' fails this Trace assertion, and then Substring
                    // gets a negative length and throws, so every placeholder in the text must be
                    // closed.
                    int endBracket = error.Text.IndexOf(']', index);
                    Assert(endBracket >= index);
                    var arg = error.Text.Substring(index, endBracket - index);
                    if (arg == "nets")
                    {
                        buf.Append(linkParts.StringJoin(", "));
                    }
                    else if (arg.StartsWith("linknets:"))
                    {
                        // Substring(9) strips the nine characters of "linknets:". Example:
                        // "[linknets:show all]" gives the link text "show all".
                        if (formatted)
                        {
                            buf.Append(MakeAllNetsLink(error.Nets.Select(n => n.RTNetLink), arg.Substring(9), (int)error.ErrorReportMode));
                        }
                        else
                        {
                            buf.Append(arg.Substring(9));
                        }
                    }
                    else if (arg.StartsWith("possopen"))
                    {
                        if (formatted)
                        {
                            buf.Append(MakeNetLink(error.PossOpenNet.RTNetLink, (int)error.ErrorReportMode));
                        }
                        else
                        {
                            buf.Append(error.PossOpenNet.RTNetLink.DisplayName);
                        }
                    }
                    index = endBracket + 1;
                }
                else
                {
                    buf.Append(EscapeChar(ch));
                }
            }

            return buf.ToString();
        }

        /// <summary>
        /// Any viewer source (layout or schematic board, explorer, or full output file) turns the
        /// name into a link for this single net. The error mode and file path travel with the link.
        /// </summary>
        private string MakeNetLink(RTNetLink net, int errorMode = 0)
        {
            if (BoardsWithLayout.Any() || BoardsWithSchematic.Any() || IsExplorerAvailable || FullOutputFileExists)
            {
                return MakeNetsLink(net.DisplayName, new[] { net }, errorMode, FullOutputFile);
            }
            else
            {
                return EscapeText(net.DisplayName);
            }
        }

        /// <summary>
        /// Links only when at least one net lies on a board with layout. A schematic, the explorer
        /// or an output file alone is not enough.
        /// </summary>
        private string MakeAllNetsLink(IEnumerable<RTNetLink> nets, String text, int errorMode = 0)
        {
            if (nets.Any(n => LayoutAvailableForNet(n)))
            {
                return MakeNetsLink(text, nets, errorMode, FullOutputFile);
            }
            else
            {
                return EscapeText(text);
            }
        }

        /// <summary>
        /// Same layout test as MakeAllNetsLink, but the link is given mode 0 and a null output
        /// file.
        /// </summary>
        private string MakeAllNetsLinkWithoutConnTestViewerInfo(IEnumerable<RTNetLink> nets, String text)
        {
            if (nets.Any(n => LayoutAvailableForNet(n)))
            {
                return MakeNetsLink(text, nets, 0, null);
            }
            else
            {
                return EscapeText(text);
            }
        }

        /// <summary>
        /// Builds the net-detail snippet: a paragraph per net, sorted by display name, with a link
        /// when the net is viewable, followed by its pin list. It returns empty at verbosities
        /// without pin lists, matching the checks in Snippets.
        /// </summary>
        private IEnumerable<string> GetNetDetail(CTErrorReport error)
        {
            if (m_verbosity != CTDebugLevel.ListPins && m_verbosity != CTDebugLevel.All)
            {
                return Enumerable.Empty<string>();
            }

            StringBuilder html = new StringBuilder("<div>");
            var orderderNets = error.Nets.OrderBy(x => x.DisplayName);
            foreach (var net in orderderNets)
            {
                string link;
                if (IsNetViewable(net))
                {
                    link = OutputHtml.MakeNetsLink(net.DisplayName, new List<RTNetLink> { net.RTNetLink }, (int)error.ErrorReportMode, FullOutputFile);
                }
                else
                {
                    link = EscapeText(net.DisplayName);
                }
                html.Append("<p class=\"ct_pinlist\">Net " + link + " contains:</p>");
                var formatter = new NetFormatter(error, net, m_reduceTestFixtureData, IsNetViewable(net));
                // StringBuilder.Append(object) calls ToString, which inserts the list markup
                // NetFormatter built.
                html.Append(formatter);
            }
            html.Append("</div>");
            return new[] { html.ToString() };
        }

        /// <summary>
        /// Net-keyed values win over pin-keyed values when both are present. The selector maps each
        /// key to the net written in the net attribute.
        /// </summary>
        private XElement GetErrorDetailXml(CTErrorReport error)
        {
            if (error.NetRWValues != null)
            {
                return GetErrorDetailXml(error, error.NetRWValues, net => net);
            }
            if (error.PinRWValues != null)
            {
                return GetErrorDetailXml(error, error.PinRWValues, pin => pin.Net);
            }
            return new XElement("error-detail", "No error data found");
        }

        /// <summary>
        /// One circuit-element per key with a step for every test. Net keys get an empty pin
        /// attribute because the as-cast yields null. Lists shorter than NumTests give "?" for the
        /// missing steps.
        /// </summary>
        private XElement GetErrorDetailXml<T>(CTErrorReport error, Dictionary<T, List<RWVal>> values, Func<T, RTNetBase> relevantNetSelector)
        {
            var errorDetail = new XElement("error-detail");
            foreach (T key in values.Keys)
            {
                IActivePin thisPin = key as IActivePin;
                var circuitElement = new XElement("circuit-element", new XAttribute("net", GetNetDisplayName(relevantNetSelector(key)) ?? ""),
                new XAttribute("pin", thisPin?.GetDisplayNameForConnTestDetails() ?? ""));
                for (int i = 0; i < error.NumTests; i++)
                {
                    circuitElement.Add(new XElement("step", new XAttribute("number", i), new XAttribute("read", GetReadValue(values[key], i)),
                                                        new XAttribute("write", GetWriteValue(values[key], i))));
                }
                errorDetail.Add(circuitElement);
            }
            // Related logic-block values win over termination values. Only one kind is written.
            if (error.RelatedLogicBlockRWValues != null)
            {
                for (int j = 0; j < error.RelatedLogicBlockRWValues.Count; j++)
                {
                    var group = error.RelatedLogicBlockRWValues.Groups(j);
                    foreach (var value in group)
                    {
                        var circuitElement = new XElement("circuit-element", new XAttribute("net", value.Key.RelevantNet), new XAttribute("pin", value.Key.DisplayName));
                        for (int k = 0; k < error.NumTests; k++)
                        {
                            circuitElement.Add(new XElement("step", new XAttribute("number", k), new XAttribute("read", GetReadValue(value.Value, k)),
                                                                new XAttribute("write", GetWriteValue(value.Value, k))));
                        }
                        errorDetail.Add(circuitElement);
                    }
                }
            }
            else if (error.RelatedTerminationRWValues != null)
            {
                for (int j = 0; j < error.RelatedTerminationRWValues.Count; j++)
                {
                    var group = error.RelatedTerminationRWValues.Groups(j);
                    foreach (var value in group)
                    {
                        // Termination elements have no net attribute, and each scan holds W and R
                        // as child elements rather than attributes.
                        var circuitElement = new XElement("circuit-element", new XAttribute("pin", value.Key.DisplayName));
                        for (int k = 0; k < error.NumTests; k++)
                        {
                            circuitElement.Add(new XElement("scan", new XAttribute("number", k),
                                                                    new XElement("W", GetWriteValue(value.Value, k)),
                                                                    new XElement("R", GetReadValue(value.Value, k))));
                        }
                        errorDetail.Add(circuitElement);
                    }
                }
            }
            return errorDetail;
        }

        /// <summary>
        /// Builds the error-detail snippet: a read/write table inside an indented div. When the
        /// report has a mode, a description paragraph comes before the table. A mode not listed in
        /// the switch gets an empty paragraph.
        /// </summary>
        private IEnumerable<string> GetErrorDetail(CTErrorReport error)
        {
            if (m_verbosity != CTDebugLevel.ReadWrite && m_verbosity != CTDebugLevel.All)
            {
                return Enumerable.Empty<string>();
            }

            XElement rwDiv = new XElement("div", new XAttribute("class", "indented"));
            XElement table;
            if (error.NetRWValues != null)
            {
                table = CreateTable(error, error.NetRWValues, net => GetNetDisplayName(net), net => net);
            }
            else if (error.PinRWValues != null)
            {
                table = CreateTable(error, error.PinRWValues, pin => pin.GetDisplayNameForConnTestDetails(), pin => pin.Net);
            }
            else
            {
                table = new XElement("p", new XAttribute("class", "error"), "No error data found");
            }
            if (error.ErrorReportMode != CTMode.None)
            {
                string modeString = string.Empty;
                switch(error.ErrorReportMode)
                {
                    case CTMode.AC:
                        modeString = Resources.DisplayAcData;
                        break;

                    case CTMode.LogicIndependent:
                        modeString = Resources.DisplayIndependentLogicData;
                        break;

                    case CTMode.LogicLinked:
                        modeString = Resources.DisplayLinkedLogicData;
                        break;
                }
                rwDiv.Add(new XElement("p", modeString));
                rwDiv.Add(table);
            }
            else
            {
                rwDiv.Add(table);
            }

            return new[] { rwDiv.ToString() };
        }

        /// <summary>
        /// Coupled nets get an "[AC]" suffix. Example: "CLK" becomes "CLK[AC]".
        /// </summary>
        private static string GetNetDisplayName(RTNetBase net)
        {
            return net is RTCoupledNet ? net.DisplayName + "[AC]" : net.DisplayName;
        }

        /// <summary>
        /// Builds the read/write table. Columns are: the test number, a W/R pair per key, then for
        /// each related group a divider and a W/R pair per pin. Rows are: an optional super-header,
        /// name header rows, the W/R row, and one row per test.
        /// </summary>
        private XElement CreateTable<T>(CTErrorReport error, Dictionary<T, List<RWVal>> values, Func<T, string> nameSelector, Func<T, RTNetBase> relevantNetSelector)
        {
            bool outputLogic = false;
            bool outputTermination = false;
            // names is evaluated only when no related data exists, in which case it feeds the
            // simple header row.
            var names = values.Keys.Select(x => nameSelector(x));
            var logicBlockPinNames = new List<List<string>>();
            var logicBlockNetNames = new List<List<string>>();
            var logicBlockRWVals = new List<List<List<RWVal>>>();
            int logicBlockPinCount = 0;
            int logicPinBoxCount = 0;
            var logicBlockValues = Enumerable.Empty<XElement>();
            if (error.RelatedLogicBlockRWValues != null)
            {
                outputLogic = true;
                for (int j = 0; j < error.RelatedLogicBlockRWValues.Count; j++)
                {
                    List<string> pinNames = new List<string>();
                    List<string> netNames = new List<string>();
                    List<List<RWVal>> values2 = new List<List<RWVal>>();
                    var iterator = error.RelatedLogicBlockRWValues.Groups(j);
                    foreach (var kvp in iterator)
                    {
                        pinNames.Add(kvp.Key.DisplayName);
                        netNames.Add(kvp.Key.RelevantNet.DisplayName);
                        values2.Add(kvp.Value);
                        logicBlockPinCount++;
                    }
                    logicBlockPinNames.Add(pinNames);
                    logicBlockNetNames.Add(netNames);
                    logicBlockRWVals.Add(values2);
                }
                // The final header cell spans all related columns except the first group's
                // divider, which has its own th. Example: groups of 3 and 2 pins give 5*2+2-1 =
                // 11, and with that divider the 12 cells each data row adds per test.
                logicPinBoxCount = (logicBlockPinCount * 2) + error.RelatedLogicBlockRWValues.Count - 1;
                logicBlockValues = error.RelatedLogicBlockRWValues.SelectMany(g => GetLogicBlockHeading(g.Count));
            }
            else if(error.RelatedTerminationRWValues != null)
            {
                outputTermination = true;
                for (int j = 0; j < error.RelatedTerminationRWValues.Count; j++)
                {
                    List<string> pinNames = new List<string>();
                    List<string> netNames = new List<string>();
                    List<List<RWVal>> values2 = new List<List<RWVal>>();
                    var iterator = error.RelatedTerminationRWValues.Groups(j);
                    foreach (var kvp in iterator)
                    {
                        // Termination groups have no pin names, so blanks stand in to keep the Pin
                        // row aligned with the net names.
                        pinNames.Add(" ");
                        netNames.Add(kvp.Key.DisplayName);
                        values2.Add(kvp.Value);
                        logicBlockPinCount++;
                    }
                    logicBlockPinNames.Add(pinNames);
                    logicBlockNetNames.Add(netNames);
                    logicBlockRWVals.Add(values2);
                }
                logicPinBoxCount = (logicBlockPinCount * 2) + error.RelatedTerminationRWValues.Count - 1;
                logicBlockValues = error.RelatedTerminationRWValues.SelectMany(g => GetLogicBlockHeading(g.Count));
            }
            // Counts the keys, meaning the W/R column pairs of the main data, not tests.
            var testNumberCount = values.Keys.Count;
            var logicBlockCount = logicBlockPinNames.Count;
            var table = new XElement("table", new XAttribute("class", "ct_rwlist"));
            var tblBody = new XElement("tbody");
            if (logicBlockPinCount > 0)
            {
                tblBody.Add(new XElement("tr",
                            new XElement("th", " "),
                            new XElement("th", new XAttribute("colspan", (testNumberCount * 2).ToString()), "JTAG Data"),
                            new XElement("th", new XAttribute("colspan", "1"), new XAttribute("class", "ct_rwlist_divide"), ""),
                            new XElement("th", new XAttribute("colspan", logicPinBoxCount.ToString()), new XAttribute("class", "ct_rwlist_sup_header"),
                            outputLogic ? new XText("Related Logic Block Data") : new XText("Related Terminated nets"))));
            }
            if (logicBlockPinCount == 0)
            {
                tblBody.Add(GetSimpleHeaderRow(names));
            }
            else
            {
                var pinNames = values.Keys.Select(i => new { i, p = i as IActivePin }).Select(a => (a.p == null) ? "-" : a.p.DisplayName);
                var topNetNames = values.Keys.Select(k => GetNetDisplayName(relevantNetSelector(k)));
                // The Pin row appears for logic data, or for termination data on Open errors. Net
                // keys show "-" there.
                if (outputLogic || (outputTermination && error.ErrorType == CTErrorType.Open))
                {
                    tblBody.Add(GetLogicHeaderRow("Pin", pinNames, logicBlockPinNames));
                }
                tblBody.Add(GetLogicHeaderRow("Net", topNetNames, logicBlockNetNames));
            }
            // Enumerable.Repeat hands back the same two elements each time. LINQ to XML copies an
            // element that already has a parent when it is added again, so each pair gets its own
            // cells.
            tblBody.Add(new XElement("tr", new XElement("th", " "),
                        Enumerable.Repeat(new[] { new XElement("th", new XAttribute("class", "ct_rwlist_w"), "W"), new XElement("th", new XAttribute("class", "ct_rwlist_r"), "R") }, testNumberCount),
                        logicBlockValues));

            // One row per test index. Rows whose index is in ErrorTests get the error classes. The
            // test number comes from the first key's list, so values needs at least one key.
            tblBody.Add(Enumerable.Range(0, error.NumTests).Select(i =>
            {
                return new XElement("tr",
                        error.ErrorTests.Contains(i) ? new XAttribute("class", "ct_rwlist_error_row") :
                                                             new XAttribute("class", "ct_rwlist_normal_row"),
                        new XElement("td", error.ErrorTests.Contains(i) ? new XAttribute("class", "ct_rwlist_i_error") : new XAttribute("class", "ct_rwlist_i"),
                                    GetTestNum(values.First().Value, i)),
                        values.Select(x =>
                            new[] {
                                    new XElement("td", new XAttribute("class", "ct_rwlist_w"), GetWriteValue(x.Value, i)),
                                    new XElement("td", new XAttribute("class", "ct_rwlist_r"), GetReadValue(x.Value, i)) }),
                        (outputLogic ?
                            logicBlockRWVals.SelectMany(d => GetLogicBlockTestResults(d, i))
                            : logicBlockRWVals.SelectMany(d => GetTerminationTestResults(d, i))));
            }));

            table.Add(tblBody);
            return table;
        }

        /// <summary>
        /// Cells for one logic group in one test row: a solid divider, then W and R for each pin,
        /// in the same order as GetLogicBlockHeading.
        /// </summary>
        private IEnumerable<XElement> GetLogicBlockTestResults(List<List<RWVal>> logicBlockResults, int testNum)
        {
            // start with a divider that has a solid border
            IEnumerable<XElement> firstSelection = new[] { new XElement("td", new XAttribute("class", "ct_rwlist_divide_solid"), "") };
            var secondSelection = logicBlockResults.Select(x => new[] {
                new XElement("td", new XAttribute("class", "ct_rwlist_w_supp"), GetWriteValue(x, testNum)),
                new XElement("td", new XAttribute("class", "ct_rwlist_r_supp"), GetReadValue(x, testNum)) });
            return firstSelection.Concat(secondSelection.SelectMany(b => b));
        }


        /// <summary>
        /// Same cell layout as GetLogicBlockTestResults, used for termination groups.
        /// </summary>
        private IEnumerable<XElement> GetTerminationTestResults(List<List<RWVal>> terminationTestResults, int testNum)
        {
            // start with a divider that has a solid border
            IEnumerable<XElement> firstSelection = new[] { new XElement("td", new XAttribute("class", "ct_rwlist_divide_solid"), "") };
            var secondSelection = terminationTestResults.Select(x => new[] {
                new XElement("td", new XAttribute("class", "ct_rwlist_w_supp"), GetWriteValue(x, testNum)),
                new XElement("td", new XAttribute("class", "ct_rwlist_r_supp"), GetReadValue(x, testNum)) });
            return firstSelection.Concat(secondSelection.SelectMany(b => b));
        }

        /// <summary>
        /// Header cells for one group: a solid divider plus a W/R pair per pin. The repeated arrays
        /// rely on the same copy-on-reparent behaviour as the main W/R row.
        /// </summary>
        private IEnumerable<XElement> GetLogicBlockHeading(int pinCount)
        {
            // start with a divider that has a solid border
            IEnumerable<XElement> firstSelection = new[] { new XElement("th", new XAttribute("class", "ct_rwlist_divide_solid"), "") };
            // now write the logic header
            var secondSelection = Enumerable.Repeat(new[] { new XElement("th", new XAttribute("class", "ct_rwlist_w_supp"), "W"),
                                                                  new XElement("th", new XAttribute("class", "ct_rwlist_r_supp"), "R") }, pinCount);
            return firstSelection.Concat(secondSelection.SelectMany(b => b));
        }

        /// <summary>
        /// A blank corner cell, then one rotated header per name.
        /// </summary>
        private static XElement GetSimpleHeaderRow(IEnumerable<string> names)
        {
            return new XElement("tr",
                    new XElement("th", string.Empty),
                    names.Select(n => GetTableHeader(n, null)));
        }

        private static XElement GetLogicHeaderRow(string rowName, IEnumerable<string> names, List<List<string>> logicBlockNames)
        {
            return new XElement("tr",
                new XElement("th", rowName),
                names.Select(n => GetTableHeader(n, null)),
                logicBlockNames.SelectMany(p => GetLogicBlockHeader(p)));
        }

        private static IEnumerable<XElement> GetLogicBlockHeader(List<string> names)
        {
            var firstSelection = new[] { new XElement("th", new XAttribute("class", "ct_rwlist_divide"), "") };
            var secondSelection = names.Select(n => GetTableHeader(n, null));
            return firstSelection.Concat(secondSelection);
        }

        /// <summary>
        /// Each header spans two columns, so it sits over that item's W and R cells.
        /// </summary>
        private static XElement GetTableHeader(string itemName, string className)
        {
            var th = new XElement("th",
                    new XAttribute("colspan", "2"),
                    new XAttribute("class", "rotated"),
                    new XElement("span", new XText(itemName)));

            if (!string.IsNullOrEmpty(className))
            {
                th.Add(new XAttribute("class", className));
            }

            return th;
        }

        /// <summary>
        /// True when any underlying net of the link is on a board in BoardsWithLayout.
        /// </summary>
        private bool LayoutAvailableForNet(RTNetLink net)
        {
            return net.Nets.Any(n => BoardsWithLayout.Contains(n.Board.Name));
        }

        private bool SchematicAvailableForNet(RTNetLink net)
        {
            return net.Nets.Any(n => BoardsWithSchematic.Contains(n.Board.Name));
        }

        /// <summary>
        /// The explorer makes every net viewable. A plain RTNet that is not a super net is checked
        /// by its own board. Otherwise, any board reached through its RTNetLink with a layout or
        /// schematic is enough.
        /// </summary>
        private bool IsNetViewable(RTNetBase net)
        {
            if (IsExplorerAvailable)
            {
                return true;
            }
             
            if (!net.IsSuperNet)
            {
                if (net is RTNet)
                {
                    return BoardsWithLayout.Contains(net.BoardName) ||
                            BoardsWithSchematic.Contains(net.BoardName);
                }
            }
            
            var rtNet = net.RTNetLink;
            return LayoutAvailableForNet(rtNet) || SchematicAvailableForNet(rtNet);
        }

        /// <summary>
        /// Indices past the end of the list give "?", so lists shorter than NumTests still fill
        /// every row.
        /// </summary>
        private static string GetReadValue(List<RWVal> vals, int index)
        {
            if (index >= vals.Count)
            {
                return "?";
            }
            else
            {
                return vals[index].R.ToString();
            }
        }

        private static string GetWriteValue(List<RWVal> vals, int index)
        {
            if (index >= vals.Count)
            {
                return "?";
            }
            else
            {
                // A written value for a net driven by logic is wrapped in parentheses. Example: W
                // of 1 shows as "(1)".
                if (!vals[index].LogicDrivingNet)
                {
                    return vals[index].W.ToString();
                }
                return "(" + vals[index].W.ToString() + ")";
            }

        }
        /// <summary>
        /// Shows the stored TestNo rather than the row index, so the two can differ, and gives "?"
        /// past the end of the list.
        /// </summary>
        private string GetTestNum(List<RWVal> vals, int index)
        {
            if (index >= vals.Count)
            {
                return "?";
            }
            else
            {
                return vals[index].TestNo.ToString();
            }
        }
    }

}

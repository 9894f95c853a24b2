/*
 * Imports a Cadnetix netlist with a PARTS LIST section followed by a NET LIST section, each closed
 * by an 'EOS' line. Physical lines ending in '$' are first joined into one logical line by
 * ReadNextLine, with newlines kept between the pieces. Part lines create components from their
 * trailing reference and leading type/value text, and NODENAME entries create nets and pins.
 * Components that end up with no pins are removed at the end.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CadnetixImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(IO.LineStreamReader input)
        {
            // The newline is included because joined continuation lines keep a '\n' between
            // pieces, and pins may span several of them.
            var separators = new[] { ' ', '\t', '\n' };
            input.SkipBlankLines = true;
            string line = input.ReadLine();

            // The first non-blank line must be exactly 'PARTS LIST' after trimming, and a missing
            // line also fails here.
            if (line?.Trim() != "PARTS LIST")
            {
                throw new NetListImportException(input, "The netlist does not appear to be in Cadnetix format");
            }

            // These two flags form a small state machine. Parts are read until the first EOS, then
            // lines are ignored until 'NET LIST' turns net parsing on, which runs until its own
            // EOS.
            bool parsingParts = true;
            bool parsingNets = false;
            while ((line = ReadNextLine(input)) != null)
            {
                if (parsingNets)
                {
                    if (line == "EOS")
                    {
                        parsingNets = false;
                        continue;
                    }

                    // A net entry is one logical line, such as 'NODENAME GND $' followed by 'U1 3
                    // U2 4'. It joins to 'NODENAME GND \nU1 3 U2 4', which gives net 'GND' with
                    // trailing blanks dropped and the pin text after the newline.
                    var (netName, pinListString) = RequireMatch(line, @"^NODENAME\s+(.+?)[ \t]*\n(.*)",
                        RegexOptions.Singleline);

                    string[] pinList = pinListString.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    // Pins come as reference/pin pairs, so an empty or odd-length list is
                    // rejected.
                    if (pinList.Length < 2 || pinList.Length % 2 != 0)
                    {
                        throw new NetListImportException(input);
                    }

                    var net = GetNet(netName);

                    for (int i = 0; i < pinList.Length; i += 2)
                    {
                        CreatePin(net, pinList[i], pinList[i + 1]);
                    }
                }
                else if (line == "NET LIST")
                {
                    parsingNets = true;
                }
                else // parsing comps
                {
                    if (parsingParts)
                    {
                        // After the parts EOS, parsingParts stays false, so later lines outside
                        // the net list are ignored.
                        if (line == "EOS")
                        {
                            parsingParts = false;
                        }
                        else
                        {
                            // Spaces in this pattern are ignored, so it means the last non-blank
                            // token on the line is taken as compValue and everything before it as
                            // partRef. For example, 'RES 10K R1' gives 'RES 10K ' and 'R1'.
                            var match = Regex.Match(line, @"^ (.*?) (\S+) \s*$", RegexOptions.IgnorePatternWhitespace);
                            if (match.Success)
                            {
                                var (refdes, compType) = match;
                                string partRef = refdes;
                                string compValue = compType;

                                partRef = partRef.TrimEnd();
                                string value = "";
                                string type = "";
                                // If the leading text holds a double space, the split is at the
                                // last double space: text before it is the type and text after it
                                // is the value.
                                var match2 = Regex.Match(partRef, @"(.*)  (.*)");
                                if (match2.Success)
                                {
                                    var (type2, value2) = match2;
                                    type = type2;
                                    value = value2;
                                }
                                else
                                {
                                    // Otherwise the split is at the first single space, so 'RES
                                    // 10K' gives type 'RES' and value '10K'. With no space at all,
                                    // both stay empty.
                                    match2 = Regex.Match(partRef, @"(.*?) (.*)");
                                    if (match2.Success)
                                    {
                                        var (value3, type3) = match2;
                                        type = value3;
                                        value = type3;
                                    }
                                }

                                // The trailing token goes in as the component reference, followed
                                // by the trimmed value and type.
                                GetComponent(compValue, value.Trim(), type.Trim());
                            }
                        }
                    }
                }
            }

            // This runs after all nets are read, so it only drops parts that no net referenced.
            RemoveEmptyComponents();
        }

        private void RemoveEmptyComponents()
        {
            // The query is materialised with ToList before removal so that Board.Components is not
            // modified while it is being enumerated.
            var emptyComponents = Board.Components.Where(c => c.Pins.Count == 0).ToList();
            foreach (var component in emptyComponents)
            {
                Board.RemoveComponent(component.Reference);
            }
        }

        /// <summary>
        /// Returns one logical line, or null at end of file. Each physical line ending in '$' has
        /// the '$' replaced by '\n', and the next line is appended. End of file during a
        /// continuation throws.
        /// </summary>
        private string ReadNextLine(IO.LineStreamReader input)
        {
            var line = input.ReadLine();
            if (line == null)
            {
                return null;
            }

            m_lineBuffer.Append(line);

            while (line.EndsWith("$"))
            {
                m_lineBuffer.Length--; // remove $
                m_lineBuffer.Append("\n");
                line = input.ReadLine() ?? throw new NetListImportException(input, "Unexpected end of file");
                m_lineBuffer.Append(line);
            }

            return m_lineBuffer.Take();
        }

        /// <summary>
        /// Shared across calls to ReadNextLine, which fills it and hands its contents back through
        /// Take.
        /// </summary>
        private readonly StringBuilder m_lineBuffer = new StringBuilder();
    }
}

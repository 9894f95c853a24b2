/*
 * Reads a netlist of "[" ... "]" component blocks and "(" ... ")" net blocks, with each marker
 * alone on its trimmed line. Parse keeps a state machine across the lines. Component blocks
 * collect their lines into compParts and create the component at "]". Net blocks take one name
 * line and then pin lines. The pin layout, comma or dash separated, is detected from the first pin
 * line and kept in netMatchPattern for the rest of the file.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CylelorImporter : ImporterBase
    {
        public override string FormatDescription => "Cylelor";

        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            NCNet currentNet = null;
            Regex netMatchPattern = null;
            State state = State.Start;
            // Lines of the current component block, in the order reference, value, type; any
            // further lines are ignored.
            var compParts = new List<string>();

            input.SkipBlankLines = true;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                switch (state)
                {
                    case State.Start:
                        if (line == "[")
                        {
                            state = State.InComp;
                            compParts.Clear();
                        }
                        else if (line == "(")
                        {
                            state = State.InNet;
                        }
                        break;

                    case State.InComp:
                        if (line == "]")
                        {
                            // An empty block creates nothing, and a block with only a reference
                            // gets an empty value and type. Example: lines "R1", "10K", "0805"
                            // give GetComponent("R1", "10K", "0805").
                            if (compParts.Count > 0)
                            {
                                // An empty first line leaves the block without a reference, so it
                                // is rejected.
                                if (compParts[0].Length == 0)
                                {
                                    throw new NetListImportException(input, "Invalid component definition");
                                }

                                string value = compParts.Count > 1 ? compParts[1] : string.Empty;
                                string type = compParts.Count > 2 ? compParts[2] : string.Empty;
                                GetComponent(compParts[0], value, type);
                            }
                            state = State.Start;
                        }
                        else
                        {
                            compParts.Add(line);
                        }
                        break;

                    case State.InNet:
                        // The whole trimmed line is the name; the match fails only on an empty
                        // line, and a ")" here means a net with no name.
                        Match netNameMatch = Regex.Match(line, @"^(.+)");
                        if (!netNameMatch.Success || netNameMatch.Groups[1].Value == ")")
                        {
                            throw new NetListImportException(input, "Invalid net name");
                        }

                        string netName = netNameMatch.Groups[1].Value;
                        // Spaces become underscores, so "VCC 5V" is looked up as "VCC_5V".
                        netName = netName.Replace(' ', '_');
                        currentNet = GetNet(netName);
                        state = State.InNetGotName;
                        break;

                    case State.InNetGotName:
                        if (line == ")")
                        {
                            currentNet = null;
                            state = State.Start;
                        }
                        else
                        {
                            // Chosen once per Parse from the first pin line and reused for all
                            // later nets, so a file mixing the two layouts fails on the first line
                            // of the other one. Comma is tried first, so "U1-2,3" is read as comma
                            // style.
                            if (netMatchPattern == null)
                            {
                                if (m_netMatchComma.IsMatch(line))
                                {
                                    netMatchPattern = m_netMatchComma;
                                }
                                else if (m_netMatchDash.IsMatch(line))
                                {
                                    netMatchPattern = m_netMatchDash;
                                }
                                else
                                {
                                    throw new NetListImportException(input);
                                }
                            }

                            // Both patterns are greedy on the reference and split at the last
                            // separator: "R1-A-2" gives "R1-A" and "2".
                            Match pinNumMatch = netMatchPattern.Match(line);
                            if (!pinNumMatch.Success)
                            {
                                throw new NetListImportException(input);
                            }

                            if (currentNet == null)
                            {
                                throw new NetListImportException(input);
                            }

                            CreatePin(currentNet, pinNumMatch.Groups[1].Value, pinNumMatch.Groups[2].Value);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Shared by every parse; the comma form captures the text before the last comma as the
        /// reference and the final token as the pin.
        /// </summary>
        private static readonly Regex m_netMatchComma = new Regex(@"^(.+),(\S+)");
        private static readonly Regex m_netMatchDash = new Regex(@"^(.+)-(\S+)");

        private enum State
        {
            Start,
            InComp,
            InNet,
            InNetGotName
        }
    }
}

/*
 * Reads a report-style listing with a small state machine. Each net block starts with an "Item N
 * ... < NET >" line, then a "  Net Name:" line, a pin table header, a dashed rule and the pin
 * rows, and ends with "  No connections remaining". Lines that do not advance the state are
 * skipped, with two exceptions: the line after the table header must be the rule, and every row
 * inside the table must be a pin row.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownListingImporter : ImporterBase
    {
        /// <summary>
        /// Parsing states in the order each net block moves through them; InPinList returns to
        /// Start at the end of a block.
        /// </summary>
        enum State
        {
            Start,
            WaitingForNetName,
            WaitingForPinListHeader,
            WaitingForPinListRuleoff,
            InPinList
        }

        protected override void Parse(LineStreamReader input)
        {
            // Comment stripping is turned off, and blank lines are skipped, so they never end or
            // interrupt a pin table.
            input.RemoveComments = false;
            input.SkipBlankLines = true;

            State state = State.Start;
            NCNet curNet = null;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                switch (state)
                {
                    case State.Start:
                        if (Regex.IsMatch(line, @"^Item \d+\s*< NET >"))
                        {
                            state = State.WaitingForNetName;
                        }

                        break;

                    case State.WaitingForNetName:
                        if (line.StartsWith("  Net Name:"))
                        {
                            curNet = ParseNetName(line);
                            if (curNet == null)
                            {
                                throw new LineParseException(input, "Invalid net name line: " + line);
                            }

                            state = State.WaitingForPinListHeader;
                        }

                        break;

                    case State.WaitingForPinListHeader:
                        if (Regex.IsMatch(line, @"^  Pin\s+Type .* Location"))
                        {
                            state = State.WaitingForPinListRuleoff;
                        }

                        break;

                    case State.WaitingForPinListRuleoff:
                        if (Regex.IsMatch(line, @"  ---\s+[- ]+$"))
                        {
                            state = State.InPinList;
                        }
                        else
                        {
                            // Any line other than the dashed rule right after the header aborts
                            // the import.
                            throw new LineParseException(input, "Unexpected input");
                        }

                        break;

                    case State.InPinList:
                        if (line.StartsWith("  No connections remaining"))
                        {
                            state = State.Start;
                        }
                        else if (!ParsePinLine(line, curNet))
                        {
                            throw new LineParseException(input, "Invalid pin record: " + line);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Returns null when no name follows "Net Name:", which Parse reports as an error.
        /// </summary>
        private NCNet ParseNetName(string line)
        {
            Match match = Regex.Match(line, @"^  Net Name:\s+(\S+)");
            if (match.Success)
            {
                return GetNet(match.Groups[1].Value);
            }

            return null;
        }

        private bool ParsePinLine(string line, NCNet net)
        {
            // Pin rows need two leading spaces, then REF.PIN followed by a space: "  U1.3 INPUT
            // ..." gives U1 and 3, with the split at the last dot in the token.
            Match pinMatch = Regex.Match(line, @"^  (\S+)\.(\S+) ");
            if (!pinMatch.Success)
            {
                return false;
            }

            var (comp, pin) = pinMatch;
            CreatePin(net, comp, pin);

            return true;
        }
    }
}

/*
 * Reads a netlist split into sections by lines beginning with '$'. Package lines give BOM text and
 * the component references that use it, and net lines give a net name and its component.pin list.
 * Parse walks the file with a small state machine, taking logical lines from ReadNextLine, which
 * joins lines ending in a comma. It hands each body line to ParsePackage or ParseNet according to
 * the current section. Both tokenise through ParseString, Find and SkipSpaces over a shared moving
 * position. Whether nets may create components is decided when $NETS is read, from whether the
 * board has any components at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class AllegroImporter : ImporterBase
    {
        public override string FormatDescription
        {
            get { return "Cadence Allegro"; }
        }

        public override bool IsBomCapable
        {
            get { return true; }
        }

        /// <summary>
        /// Start covers text before the first section header and the body of any unrecognised '$'
        /// section; lines in it are skipped.
        /// </summary>
        private enum State { Start, InPackages, InNets }

        /// <summary>
        /// Captures the net name without one optional single quote on each side, then everything
        /// after the first semicolon as the pin list; e.g. "'GND' ; U1.7 R2.1" gives GND and "U1.7
        /// R2.1".
        /// </summary>
        private static readonly Regex m_reNet = new Regex(
            @"^ \s* '? (.*?) '? \s*;\s* (.*)",
            RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The greedy group keeps everything before the last comma, so only the trailing comma and
        /// any whitespace after it are dropped.
        /// </summary>
        private static readonly Regex m_reContinuation =
            new Regex(@"(.*),\s*$");

        /// <summary>
        /// Read the next from the input; if a logical line ends in a ','
        /// then concatenate the next line with the current one until we
        /// have a complete logical line.
        /// </summary>
        private static string ReadNextLine(LineStreamReader input)
        {
            string line = input.ReadLine();
            if (line == null)
                return null;

            // Once a physical line has been read the result is never null. Example: "NET1 ; U1.1
            // U2.3," followed by "R1.2" yields "NET1 ; U1.1 U2.3 R1.2".
            var buf = new StringBuilder();
            for (; ; )
            {
                Match m = m_reContinuation.Match(line);
                if (!m.Success)
                    break;

                AppendLine(buf, m.Groups[1].Value);
                // If the file ends right after a comma-terminated line, the loop stops and the
                // text gathered so far is returned without that trailing comma.
                line = input.ReadLine();

                if (line == null)
                    break;
            }

            if (line != null)
                AppendLine(buf, line);

            return buf.ToString();
        }

        private static void AppendLine(StringBuilder buf, string line)
        {
            // The space takes the place of the removed comma, so tokens from adjacent physical
            // lines don't run together.
            if (buf.Length > 0)
                buf.Append(' ');

            buf.Append(line);
        }

        protected override void Parse(LineStreamReader input)
        {
            State state = State.Start;
            string line;
            bool recreateComps = false;

            input.SkipBlankLines = true;
            while ((line = ReadNextLine(input)) != null)
            {
                if (state == State.Start ||
                    state == State.InPackages ||
                    state == State.InNets)
                {
                    // Header lines are consumed here and never reach the section parsers. An
                    // unknown '$' header returns to Start, so its body is ignored until the next
                    // known header. $END stops reading even if lines follow.
                    if (line.StartsWith("$", StringComparison.Ordinal))
                    {
                        if (line.StartsWith("$PACKAGES", StringComparison.Ordinal))
                            state = State.InPackages;
                        else if (line.StartsWith("$NETS", StringComparison.Ordinal))
                        {
                            state = State.InNets;
                            // If the board has no components yet, for example because no $PACKAGES
                            // section came first, nets create components as they are referenced.
                            // Otherwise each referenced component must already exist.
                            if (Board.GetComponentCount() == 0)
                                recreateComps = true;
                        }
                        else if (line.StartsWith("$END", StringComparison.Ordinal))
                            break;
                        else
                            state = State.Start;

                        continue;
                    }
                }

                switch (state)
                {
                    case State.Start:
                        break;

                    case State.InPackages:
                        ParsePackage(input, line);
                        break;

                    case State.InNets:
                        ParseNet(input, line, recreateComps);
                        break;

                    default:
                        throw new NetListImportException(input);
                }
            }
        }

        private void ParsePackage(LineStreamReader input, string line)
        {
            // Text before the first semicolon is BOM data and the rest is the whitespace-separated
            // component list.
            Match m = RequireMatch(
                line,
                @"^(.*?)\s*;\s*(.*)");

            (string bom, string desc) = ParseBomData(m.Groups[1].Value);
            string list = m.Groups[2].Value;

            foreach (string compRef in SplitComponents(list))
            {
                if (compRef.Length > 0)
                    GetComponent(compRef, bom, desc);
            }
        }

        private (string bom, string desc) ParseBomData(string text)
        {
            // With three or more '!'-separated fields the first is ignored: "'A' ! 'B' ! 'C'"
            // gives bom B and desc C, and "'B' ! 'C'" gives the same pair.
            string[] fields = Regex.Split(text, @"\s*!\s*");

            if (fields.Length > 2)
                return (bom: StripQuotes(fields[1]), desc: StripQuotes(fields[2]));
            if (fields.Length == 2)
                return (bom: StripQuotes(fields[0]), desc: StripQuotes(fields[1]));
            if (fields.Length == 1)
                return (bom: StripQuotes(fields[0]), desc: "");
            return (bom: "", desc: "");
        }

        private void ParseNet(LineStreamReader input, string line, bool recreateComps)
        {
            Match m = m_reNet.Match(line);

            if (!m.Success)
                throw new NetListImportException(input);

            string netName = m.Groups[1].Value;

            // Pins whose component reference is a minus sign followed by digits, such as "-1", are
            // dropped. The query is lazy, so ParsePins runs, and can throw, only during the
            // foreach below, after GetNet has already been called.
            IEnumerable<(string compRef, string pin)> pins =
                from pin in ParsePins(m.Groups[2].Value)
                where !Regex.IsMatch(pin.compRef, @"^-\d+?$")
                select pin;

            // A net named NC is not created; its pins are recorded as not connected instead.
            NCNet net = netName == "NC" ? null : GetNet(netName);

            foreach ((string compRef, string pinNum) in pins)
            {
                NCComponent comp;
                if (recreateComps)
                    comp = GetComponent(compRef);
                else
                    comp = Board.GetComponent(compRef);

                if (comp == null)
                {
                    throw new NetListImportException(
                        input, "Unrecognised component '" + compRef + "'");
                }

                if (net == null)
                    CreateNotConnectedPin(comp, pinNum);
                else
                    CreatePin(net, comp, pinNum);
            }

            // For NC the null-conditional yields null, which never equals 0, so only a real net
            // can fail here, when its line contributed no pins.
            if (net?.DirectlyConnectedPins.Count == 0)
                throw new NetListImportException(input, "No pins on net " + net.Name);
        }


        private static IEnumerable<string> SplitComponents(string list)
        {
            // Yields tokens until only whitespace remains, so an empty or blank list yields
            // nothing.
            int pos = 0;
            while (true)
            {
                SkipSpaces(list, ref pos);
                if (pos >= list.Length)
                    break;

                yield return ParseString(list, ref pos);
            }
        }

        private IEnumerable<(string compRef, string pin)> ParsePins(string list)
        {
            int pos = 0;

            while (true)
            {
                SkipSpaces(list, ref pos);
                if (pos >= list.Length)
                    break;

                // Find the pin label
                string label = ParseString(list, ref pos, ch => ch == '.');
                // The name seems to be sometimes appended with a type descriptor, e.g. ":SMD"
                label = Regex.Replace(label, @":\S+$", "");

                // Example: "U1:SMD.2" reads the label up to the dot as "U1:SMD", strips the suffix
                // to "U1", then checks the dot and reads pin "2" up to the next whitespace. A
                // label with no dot before the end of the list fails here.
                if (pos >= list.Length)
                    throw new LineParseException("Invalid pin reference: unexpected end of line");

                // The dot is consumed here, so the pin number is read from the character after it.
                if (list[pos++] != '.')
                    throw new LineParseException("Invalid pin reference: expecting a dot to separate component reference and pin number");

                // A trailing dot with nothing after it is rejected, because ParseString reads
                // text[pos] without a bounds check.
                if (pos >= list.Length)
                    throw new LineParseException("Invalid pin reference: unexpected end of line");

                string pin = ParseString(list, ref pos);
                yield return (label, pin);
            }
        }

        private static void SkipSpaces(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                ++pos;
        }

        private static string ParseString(
            string text,
            ref int pos,
            Predicate<char> findStringEnd = null)
        {
            // Without a predicate a token ends at whitespace. A token starting with a single quote
            // ends at the next single quote, and pos moves past that quote. Otherwise pos stops on
            // the terminating character, which the caller must test or skip.
            findStringEnd = findStringEnd ?? char.IsWhiteSpace;

            int matchEnd, newEnd;

            // Callers must make sure pos is inside text before calling; each one checks this
            // first.
            if (text[pos] == '\'')
            {
                matchEnd = Find(ch => ch == '\'', text, ref pos);
                newEnd = matchEnd + 1;
            }
            else
            {
                matchEnd = Find(findStringEnd, text, ref pos);
                newEnd = matchEnd;
            }

            string s = text.Substring(pos, matchEnd - pos);
            pos = newEnd;

            return s;
        }

        /// <summary>
        /// Returns the index of the first character after pos that satisfies the predicate, or
        /// text.Length if none does; pos is only read. Because the character at pos is never
        /// tested, a token is at least one character long, e.g. a whitespace search in "U1 R2" from
        /// 0 returns 2.
        /// </summary>
        private static int Find(
            Predicate<char> expression,
            string text,
            ref int pos)
        {
            // Start one char on from the previous end
            int i = pos + 1;
            for (; i < text.Length && !expression(text[i]); ++i)
            { }

            return i;
        }

        /// <summary>
        /// Removes one pair of enclosing single quotes. A lone quote, or text quoted on one side
        /// only, is returned unchanged.
        /// </summary>
        private static string StripQuotes(string str)
        {
            if (str.Length >= 2 && str[0] == '\'' && str[str.Length-1] == '\'')
                return str.Substring(1, str.Length - 2);
            else
                return str;
        }
    }
}

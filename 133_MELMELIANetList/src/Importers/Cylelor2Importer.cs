/*
 * Reads a netlist whose first line must start with "CYLELOR NETLIST 2.". Its bracketed blocks
 * become components with BOM data, and its parenthesised blocks become nets with pins. Parse walks
 * the remaining lines through a state machine. A "[" line opens a component block. Its DESIGNATOR
 * line is followed by the reference line, read by ReadComponentRef, and then by alternating key
 * and value lines. A "(" line opens a net block: the next line names the net and later lines are
 * REF-PIN pins. GetField maps keys to BOM fields and IsValidValue filters values, and the BOM is
 * stored under the reference only when the block closes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class Cylelor2Importer : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            NCNet currentNet = null;
            NCComponent currentComp = null;
            ComponentBomData.Builder currentBom = null;
            // Fields already accepted for the current component, cleared at each DESIGNATOR; the
            // first valid value for a field wins and later duplicates are dropped.
            var seenFields = new HashSet<BomField>();
            State state = State.Start;

            // Blank lines must reach the parser: a blank reference line yields no component, and a
            // blank value line is read as an empty value, which keeps keys and values paired.
            input.SkipBlankLines = false;

            string line = input.ReadLine();
            // A missing first line fails the same way as a wrong header.
            if (line == null || !Regex.IsMatch(line, @"^CYLELOR NETLIST 2\."))
            {
                throw new NetListImportException(input, "Missing header");
            }

            while ((line = input.ReadLine()) != null)
            {
                switch (state)
                {
                    case State.Start:
                        // Outside a block only a line's first character matters; other lines, and
                        // any text after the opening bracket or parenthesis, are ignored.
                        if (line.StartsWith("(", StringComparison.Ordinal))
                        {
                            state = State.InNet;
                        }
                        else if (line.StartsWith("[", StringComparison.Ordinal))
                        {
                            state = State.InComp;
                        }
                        break;

                    case State.InComp:
                        line = line.Trim();
                        // A block closed before any DESIGNATOR line adds nothing.
                        if (line == "]")
                        {
                            currentComp = null;
                            state = State.Start;
                        }
                        else if (line == "DESIGNATOR")
                        {
                            // ReadComponentRef consumes the line after DESIGNATOR, so the loop
                            // next sees the first key.
                            currentComp = ReadComponentRef(input);
                            currentBom = new ComponentBomData.Builder();
                            seenFields.Clear();
                            state = State.InCompGotRef;
                        }
                        break;

                    case State.InCompGotRef:
                        string key = line.Trim();
                        if (key == "]")
                        {
                            // The BOM is stored only if the reference line was non-blank;
                            // otherwise the fields collected for this block are dropped.
                            if (currentComp != null)
                            {
                                BomBuilder[currentComp.Reference] = currentBom.Build();
                                currentComp = null;
                            }
                            state = State.Start;
                        }
                        else
                        {
                            // Each key line is followed by its value line, read here so the loop
                            // stays aligned; end of file gives an empty value, which IsValidValue
                            // rejects. Example: "PARTTYPE" then "10K" stores "10K" as the Value
                            // field.
                            string value = input.ReadLine()?.Trim() ?? "";
                            BomField field = GetField(key);
                            if (field != BomField.None && IsValidValue(value) && !seenFields.Contains(field))
                            {
                                currentBom.Add(field, value);
                                seenFields.Add(field);
                            }
                        }
                        break;

                    case State.InNet:
                        // Only the first whitespace-separated token of the name line is used as
                        // the net name.
                        string[] bits = Regex.Split(line, @"\s+");
                        currentNet = GetNet(bits[0]);
                        state = State.InNetGotName;
                        break;

                    case State.InNetGotName:
                        // The greedy first group splits at the last dash of the leading token:
                        // "U1-A-3" gives reference "U1-A" and pin "3". A line that starts with
                        // whitespace does not match.
                        Match netMatch = Regex.Match(line, @"^(\S+)-(\S+)");
                        if (netMatch.Success)
                        {
                            if (currentNet == null)
                            {
                                throw new NetListImportException(input);
                            }

                            (string refDes, string pinNum) = netMatch;
                            CreatePin(currentNet, refDes, pinNum);
                        }
                        else if (line.StartsWith(")", StringComparison.Ordinal))
                        {
                            state = State.Start;
                        }
                        else if (line.Trim().Length > 0)
                        {
                            throw new NetListImportException(input);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the reference line that follows DESIGNATOR. End of file throws, and a blank line
        /// returns null so no BOM is stored for this block. Any other text goes to GetComponent
        /// untrimmed.
        /// </summary>
        private NCComponent ReadComponentRef(LineStreamReader input)
        {
            string line = input.ReadLine();
            if (line == null)
            {
                throw new NetListImportException(input);
            }

            if (line.Length == 0)
            {
                return null;
            }

            return GetComponent(line);
        }

        /// <summary>
        /// PARTTYPE is stored as the Value field. Other non-empty keys go through the BomFields
        /// lookup, and an empty key gives None, which the caller skips.
        /// </summary>
        private BomField GetField(string key)
        {
            if (key == "PARTTYPE")
            {
                return BomField.Value;
            }

            if (key.Length > 0)
            {
                return BomFields[key];
            }

            return BomField.None;
        }

        /// <summary>
        /// Empty values and a lone "*" count as absent.
        /// </summary>
        private bool IsValidValue(string value)
        {
            return !(value.Length == 0 || value == "*");
        }

        private enum State
        {
            Start,
            InComp,
            InCompGotRef,
            InNet,
            InNetGotName
        }
    }
}

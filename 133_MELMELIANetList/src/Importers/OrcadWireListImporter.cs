/*
 * Reads an Orcad wire list whose first non-blank line starts with "Wire List". It scans for a "<<<
 * Component List >>>" section, which fills BOM entries, and a "<<< Wire List >>>" section, which
 * builds nets and pins. Each section parser reads until the next "<<<" marker and hands that line
 * back through its ref parameter, so Parse examines it without reading again. Each section is
 * parsed at most once. The component list is optional, but a missing wire list fails the import.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    /// <summary>
    /// Importer for wirelist file, a part of the Orcad BOM format.
    /// </summary>
    internal class OrcadWireListImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            const string componentListId = "<<< Component List >>>";
            const string netListId = "<<< Wire List >>>";

            bool parsedComponents = false;
            bool parsedNets = false;

            input.SkipBlankLines = true;

            string line = input.ReadLine();
            // An empty file gives null here and fails like a missing header.
            if (line == null || !Regex.IsMatch(line, @"^Wire List"))
            {
                throw new NetListImportException(input, "Header line not found.");
            }

            line = input.ReadLine();
            while (line != null)
            {
                if (!parsedComponents && line.StartsWith(componentListId, StringComparison.Ordinal))
                {
                    ParseComponents(input, ref line);
                    parsedComponents = true;
                }
                else if (!parsedNets && line.StartsWith(netListId, StringComparison.Ordinal))
                {
                    ParseNets(input, ref line);
                    parsedNets = true;
                }
                else
                {
                    line = input.ReadLine();
                }
            }

            if (!parsedNets)
            {
                throw new NetListImportException(input, "Wire List start not found.");
            }
        }

        private void ParseComponents(LineStreamReader input, ref string line)
        {
            int descIndex = 0;
            line = input.ReadLine();
            // A null line also ends the loop, because null compared with false is not equal.
            while (line?.StartsWith("<<< ", StringComparison.Ordinal) == false)
            {
                // The value column width is found once. It comes from the first line longer than
                // 20 characters whose text up to a run of three or more spaces is itself longer
                // than 20. Example: "10K" padded to 30 characters, then "R1  Resistor", gives
                // descIndex 30.
                if (descIndex == 0 && line.Length > 20)
                {
                    Match descMatch = Regex.Match(line, @"^(.*? {3,})\S+");
                    if (descMatch.Success)
                    {
                        string desc = descMatch.Groups[1].Value;
                        if (desc.Length > 20)
                        {
                            descIndex = desc.Length;
                        }
                    }
                }

                // Text left of descIndex is the value, the first token from descIndex on is the
                // reference, and the rest is the description. Lines no longer than descIndex + 1
                // are skipped.
                if (descIndex > 0 && line.Length > descIndex + 1)
                {
                    string val = line.Substring(0, descIndex).Trim();
                    string rest = line.Substring(descIndex);
                    Match match = Regex.Match(rest, @"^(\S+)\s*(.*)");
                    if (match.Success)
                    {
                        (string refDes, string desc) = match;

                        desc = desc.Trim();
                        if (val.Length > 0 || desc.Length > 0)
                        {
                            // Only the first entry for a reference is kept; a later line for the
                            // same reference leaves it unchanged.
                            ComponentBomData existingData = BomBuilder[refDes];
                            if (existingData == ComponentBomData.Null)
                            {
                                BomBuilder[refDes] = new ComponentBomData.Builder()
                                    .AddDescription(desc)
                                    .AddValue(val)
                                    .Build();
                            }
                        }
                    }
                }

                line = input.ReadLine();
            }
        }

        private void ParseNets(LineStreamReader input, ref string line)
        {
            NCNet net = null;
            while ((line = input.ReadLine()) != null)
            {
                // A header like "[00012] GND" starts net GND. Indented lines like "  U1  3" add
                // pins to it, and pin lines before any header are ignored.
                Match headerMatch = Regex.Match(line, @"^\[\d+\]\s(\S+)");
                if (headerMatch.Success)
                {
                    net = GetNet(headerMatch.Groups[1].Value);
                }
                else
                {
                    Match netDescMatch = Regex.Match(line, @"^\s+(\S+)\s+(\S+)");
                    if (netDescMatch.Success && net != null)
                    {
                        (string refDes, string pin) = netDescMatch;
                        CreatePin(net, refDes, pin);
                    }
                    else if (line.StartsWith("<<<", StringComparison.Ordinal))
                    {
                        // The next section marker ends the list and stays in line for Parse to
                        // examine.
                        break;
                    }
                }
            }
        }
    }
}

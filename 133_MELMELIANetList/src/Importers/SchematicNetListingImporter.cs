/*
 * Reads a fixed-width schematic net listing with one pin per line. FilterHeaders streams the lines
 * and drops each five-line "Schematic Net Listing" header block wherever it appears, so Parse sees
 * only data lines. Each data line gives a BOM string, a component reference, a pin number, a
 * phantom flag and a net name. Every data line must match, or the import fails.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class SchematicNetListingImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;
            // Comment removal is off so the fixed-width lines reach the pattern unaltered.
            input.RemoveComments = false;

            foreach (string line in FilterHeaders(input))
            {
                Match match = Regex.Match(line, @"
							^(?<bom>.{32}) \              # bom string (assume fixed width so we can allow spaces)
							 (?<ref>\S+) \s+              # device reference
							 (?:\d+\s+){5}                # 5 numeric fields - ignore
							 (?<pinnum>\S+) \s+           # 'pin text' = pin number
							 (?:\d+\s+)                   # 'pin num' - ignore
							 (?<phantom>[01]) \           # 'phantom flag' - 0=connected pin, 1=unconnected pin
							 (?<netname>\S*)              # net name - is empty if phantom=1 or pin is NC
						", RegexOptions.IgnorePatternWhitespace);
                if (!match.Success)
                {
                    throw new NetListImportException(input);
                }

                // The BOM string comes from the first line seen for a reference; later lines of
                // the same component leave it unchanged.
                var component = TryCreateComponent(match.Groups["ref"].Value, out bool isNew);
                if (isNew)
                {
                    SetBom(component, match.Groups["bom"].Value.TrimEnd());
                }

                string netName = match.Groups["netname"].Value;
                string pinNum = match.Groups["pinnum"].Value;
                // A pin joins a net only when the flag is 0 and a net name is present; a flag of 1
                // or an empty name makes it a not-connected pin.
                if (match.Groups["phantom"].Value == "0" && netName.Length > 0)
                {
                    NCNet net = GetNet(netName);
                    CreatePin(net, component, pinNum);
                }
                else
                {
                    CreateNotConnectedPin(component, pinNum);
                }
            }
        }

        private static IEnumerable<string> FilterHeaders(LineStreamReader input)
        {
            while (true)
            {
                string line = input.ReadLine();
                if (line == null)
                {
                    yield break;
                }

                // The title line must be followed by these four lines, matched by prefix, or the
                // import aborts. None of the header lines is yielded.
                if (line == "Schematic Net Listing")
                {
                    if (!CheckNextLine(input, "--------"))
                    {
                        throw new NetListImportException(input);
                    }
                    if (!CheckNextLine(input, "Part "))
                    {
                        throw new NetListImportException(input);
                    }
                    if (!CheckNextLine(input, "Number "))
                    {
                        throw new NetListImportException(input);
                    }
                    if (!CheckNextLine(input, "--------"))
                    {
                        throw new NetListImportException(input);
                    }
                }
                else
                {
                    yield return line;
                }
            }
        }

        private static bool CheckNextLine(LineStreamReader input, string expectedStart)
        {
            string line = input.ReadLine();
            return line != null && line.StartsWith(expectedStart);
        }
    }
}

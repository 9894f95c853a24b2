/*
 * Imports a netlist that may open with a components section, whose lines give a component
 * reference and a second field. A nets section follows, made of NET lines that name a quoted net
 * and its comp-pin endpoints. The components section is read only when the first non-blank line is
 * its header, and it stops at the nets header. The nets section then runs to the end of the file.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.Common;

namespace MELMELIA.NetList.Importers
{
    internal class BoardStationImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            string line = input.ReadLine()!;
            if (line != null && Regex.IsMatch(line, @"#\s*BOARD STATION COMPONENTS FILE FORMAT"))
            {
                while ((line = input.ReadLine()) != null)
                {
                    if (Regex.IsMatch(line, @"#\s*BOARD STATION NETS FILE FORMAT"))
                        break;

                    line = Regex.Replace(line, @"^#.*$", "");
                    if (!Regex.IsMatch(line, @"^\s*$") &&
                        !Regex.IsMatch(line, @"^UNITS\b"))
                    {
                        var (compRef, related) = RequireMatch(line, @"^(\S+)\s+(\S+)");
                        GetComponent(compRef, related);
                    }
                }
            }

            // Either the file was empty or the components section ran to the end without a nets
            // header.
            if (line == null)
                throw new NetListImportException(input, "Unexpected end of file; no nets found");

            input.CommentPattern = new Regex(@"^#.*");

            // Skips the nets header, or a comment line that opened the file. If nothing follows,
            // no nets are read and no error is raised.
            if (line.StartsWith("#", StringComparison.Ordinal))
                line = input.ReadLine()!;

            while (line != null)
            {
                var (_, netName, pins) = RequireMatch(
                    line,
                    @"^NET \s+ ( ['""] ) (.*?) \1 \s+ (.*) \s*$",
                    RegexOptions.IgnorePatternWhitespace);

                var net = GetNet(netName);

                // Double-quoted text and parenthesised text are removed before the pins are split,
                // so that only "comp-pin" tokens remain.
                pins = Regex.Replace(pins, @""".*?""", "");
                pins = Regex.Replace(pins, @"\(.*?\)", "");
                pins = Regex.Replace(pins, @"^\s*(.*?)\s*$", @"$1");
                string[] endpoints = Regex.Split(pins, @"\s+");

                // The quote is optional but must match at both ends. Greedy matching splits at the
                // last '-', e.g. "U1-A-3" gives component U1-A and pin 3. Endpoints that don't
                // match are ignored.
                var pin = new Regex(
                    @"^ ('?) (\S+) - (\S+) \1 $",
                    RegexOptions.IgnorePatternWhitespace);

                foreach (string endpoint in endpoints)
                {
                    if (endpoint.Length > 0)
                    {
                        Match m = pin.Match(endpoint);
                        if (m.Success)
                            CreatePin(net, m.Groups[2].Value, m.Groups[3].Value);
                    }
                }

                line = input.ReadLine();
            }
        }
    }
}

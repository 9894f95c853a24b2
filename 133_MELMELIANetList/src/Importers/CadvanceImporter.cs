/*
 * Imports a Cadvance netlist. After the $NET_LIST marker it expects a 'comp {' block of components
 * with bracketed types, then a 'nets {' block of net entries ending in '};'. ReadNextLine trims
 * lines and joins multi-line entries until their terminating '};', so each loop below sees one
 * complete entry. Running out of input before a closing '}' throws LineParseException.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CadvanceImporter : ImporterBase
    {
        private static char[] SeparatorComma = new[] { ',' };

        public override bool IsBomCapable => true;

        protected override void Parse(IO.LineStreamReader input)
        {
            // The reads that follow expect the 'comp {' line to be the next line after this
            // marker.
            input.Scan(@"^\$NET_LIST\b");

            string line = ReadNextLine(input);
            if (line != "comp {")
            {
                throw new LineParseException(input);
            }

            // Components
            line = ReadNextLine(input);
            // Each entry matches something like 'R1 [10K]', and the bracket contents are trimmed
            // to form the component type.
            while (line != "}")
            {
                var (refdes, type) = RequireMatch(line, @"^(\S+) \s* \[(.*?)\]", RegexOptions.IgnorePatternWhitespace);
                var refdes2 = refdes;
                string type2 = type;

                type2 = type2.Trim();

                GetComponent(refdes2, type2);
                line = ReadNextLine(input);
            }

            line = ReadNextLine(input);
            if (line != "nets {")
            {
                throw new LineParseException(input);
            }

            line = ReadNextLine(input);
            while (line != "}")
            {
                // Spaces are ignored in this pattern. The net name may be quoted, and \1 requires
                // the same quote (or none) to close it. For example, '"GND" ={ U1-3, R2-1 };'
                // gives net GND with the pin text 'U1-3, R2-1 '.
                var m = RequireMatch(line, @"^(?<quote>""?) (?<net>.+?) \1 \s* =\{ (?<pins>.*) };", RegexOptions.IgnorePatternWhitespace);
                NCNet net = GetNet(m.Groups["net"].Value);

                // Each comma-separated item must be a ref-pin pair, and any item that does not
                // match fails RequireMatch.
                foreach (string pinSpec in m.Groups["pins"].Value.Split(SeparatorComma))
                {
                    // The first group is greedy and must be followed by '-', so 'A-B-3' gives
                    // component 'A-B' and pin '3'. Blanks around the hyphen are allowed.
                    var (component, pin) = RequireMatch(pinSpec, @"^\s* (\S+) - \s* (\S+) \s*$", RegexOptions.IgnorePatternWhitespace);
                    var component2 = component;
                    var pin2 = pin;
                    CreatePin(net, component2, pin2);
                }
                line = ReadNextLine(input);
            }
        }

        protected static string ReadNextLine(LineStreamReader input)
        {
            // Reaching the end of the input is an error here, because every block must be closed
            // by '}'.
            string line = input.ReadLine()?.Trim() ?? throw new LineParseException(input);

            // Block openers and closers are returned alone, so the loops above can detect section
            // boundaries.
            if (line.EndsWith("{") || line == "}")
            {
                return line;
            }

            StringBuilder? sb = null;

            // Trimmed pieces are concatenated with no separator until a piece ends in '};'. A line
            // that already ends that way is returned as is.
            while (!line.EndsWith("};"))
            {
                if (sb == null)
                {
                    sb = new StringBuilder(line);
                }
                line = input.ReadLine().Trim();
                sb.Append(line);
            }

            return sb != null ? sb.ToString() : line;
        }
    }
}

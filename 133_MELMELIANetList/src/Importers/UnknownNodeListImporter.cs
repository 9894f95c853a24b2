/*
 * Reads a netlist with a #PART section of "REF SHEET" lines and a #CONNECTIONS section of "NET
 * REF-PIN ..." lines, where a line ending in a backslash continues on the next. ReadLines rebuilds
 * these logical lines. Both loops read from the same reader, the second starting after the
 * #CONNECTIONS marker.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownNodeListImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;
            input.RemoveComments = false;

            // Everything up to a line ending in #PART is skipped, and without such a line the
            // import fails.
            if (input.Scan("#PART$") == null)
            {
                throw new NetListImportException(input, "Failed to find #PART section");
            }

            bool foundConnectionsSection = false;
            foreach (string line in ReadLines(input))
            {
                if (line == "#CONNECTIONS")
                {
                    foundConnectionsSection = true;
                    break;
                }

                var (reference, sheet) = RequireMatch(line, @"^(\S+)\s+(\S+)");
                // Components are created here, before any pins, from each reference and its second
                // field.
                GetComponent(reference, sheet);
            }

            if (!foundConnectionsSection)
            {
                throw new NetListImportException(input, "Failed to find #CONNECTIONS section");
            }

            foreach (string line in ReadLines(input))
            {
                var (name, rest) = RequireMatch(line, @"^(\S+)\s+(.*)");
                var net = GetNet(name);

                var parts = Regex.Split(rest.Trim(), @"\s+");
                foreach (string part in parts)
                {
                    // Each pin must contain exactly one dash: "U1-3" gives U1 and 3, while
                    // "U1-A-3" or "U13" throws.
                    string[] pin = part.Split('-');
                    if (pin.Length != 2)
                    {
                        throw new NetListImportException(input);
                    }

                    CreatePin(net, pin[0], pin[1]);
                }
            }
        }

        private IEnumerable<string> ReadLines(LineStreamReader input)
        {
            var buf = new StringBuilder();
            foreach (string line in input.ReadAllLines())
            {
                if (line == null)
                {
                    break;
                }

                // Merge continued lines
                if (line.EndsWith("\\"))
                {
                    buf.Append(line.Remove(line.Length - 1));
                    continue;
                }

                buf.Append(line);
                yield return buf.Take();
            }
        }
    }
}

/*
 * Imports an Eagle net listing. Everything up to the 'Net Part Pad' column header is skipped.
 * After it, each net starts with a line giving its name, part and pad, and any indented lines that
 * follow add more part/pad pairs. A blank line ends the current net.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class EagleImporter : ImporterBase
    {
        protected override void Parse(IO.LineStreamReader input)
        {
            string line;

            // Find the beginning of the net list
            do
            {
                line = input.ReadLine();
                if (line == null)
                {
                    // With no header, the method returns without importing anything instead of
                    // throwing.
                    return;
                }
            }
            while (!Regex.IsMatch(line, "^Net\\s+Part\\s+Pad"));

            NCNet net = null;

            while ((line = input.ReadLine()) != null)
            {
                string net_pin_desc;

                // Blank lines are not skipped by the reader here, because they carry meaning as
                // net separators.
                if (Regex.IsMatch(line, @"^\s*$"))
                {
                    // Blank line signifies the start of a new net
                    net = null;
                    continue;
                }

                if (net == null)
                {
                    // This line has the net name
                    var match = RequireMatch(line, @"^(\S+)\s+(.*)");
                    string net_name = match.Groups[1].Value;
                    net_pin_desc = match.Groups[2].Value;
                    net = GetNet(net_name);
                }
                else
                {
                    // These lines only have connections
                    var match = RequireMatch(line, @"^\s+(.*)");
                    net_pin_desc = match.Groups[1].Value;
                }

                string[] net_pin = Regex.Split(net_pin_desc, @"\s+");
                // Only the first two columns are used. For example, 'U1  7  extra' gives U1/7,
                // while a lone 'U1' throws.
                if (net_pin.Length < 2 || net_pin[0].Length == 0 || net_pin[1].Length == 0)
                {
                    throw new NetListImportException(input);
                }

                CreatePin(net, net_pin[0], net_pin[1]);
            }
        }
    }
}

/*
 * Imports a Calay netlist in which each net is one logical line such as '/GND U1(3) R2(1);'. The
 * line may be continued over several physical lines that end in commas. ReadNextLine joins those
 * pieces, and Parse splits the result into the net name and reference(pin) tokens. Calay90Importer
 * reuses ReadNextLine for its own variant.
 */
using System;
using System.Text;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CalayImporter : ImporterBase
    {
        protected override void Parse(IO.LineStreamReader input)
        {
            string line;
            while ((line = ReadNextLine(input)) != null)
            {
                // The leading '/' is dropped from the net name, and the trailing ';' is excluded
                // from the pin list.
                var (netName, pinList) = RequireMatch(line, @"^/(\S+)\s+(.*);$");
                string netName2 = netName;
                string pinList2 = pinList;

                NCNet net = GetNet(netName2);

                string[] pins = pinList2.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string pin in pins)
                {
                    // Every space-separated token must be reference(pin), so 'U1(3)' gives U1 and
                    // 3, and anything else throws via RequireMatch.
                    var (component, pins2) = RequireMatch(pin, @"^(\S+)\((\S+)\)$");
                    string component2 = component;
                    string pinNumber = pins2;

                    CreatePin(net, component2, pinNumber);
                }
            }
        }

        /// <summary>
        /// Returns one logical line, or null at end of file. Each trailing comma is replaced by a
        /// space before the next physical line is appended, so 'A U1(3),' followed by 'R2(1);'
        /// becomes 'A U1(3) R2(1);'.
        /// </summary>
        protected static string ReadNextLine(IO.LineStreamReader input)
        {
            string line = input.ReadLine();
            if (line == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder(line);
            while (line.EndsWith(","))
            {
                sb.Length--; // remove comma
                line = input.ReadLine();
                if (line == null)
                {
                    // A comma on the last line means the entry was never finished, so this is
                    // reported as an import error.
                    throw new NetListImportException(input, "Unexpected end of file");
                }
                sb.Append(' ');
                sb.Append(line);
            }
            return sb.ToString();
        }
    }
}

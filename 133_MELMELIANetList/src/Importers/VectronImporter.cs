/*
 * Reads a netlist where a "*NAME" line starts a net and lists pins as whitespace-separated
 * reference and pin pairs. Lines starting with a space add more pairs to the same net.
 */
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class VectronImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            string line;
            NCNet net = null;
            var sep = new char[] { ' ' };

            while ((line = input.ReadLine()) != null)
            {
                string pins;

                if (line.StartsWith("*"))
                {
                    // The name must be followed by whitespace, so a bare "*NAME" line does not
                    // match.
                    var (name, rest) = RequireMatch(line, @"^\*(\S+)\s+(.*?)\s*$");
                    net = GetNet(name);
                    pins = rest;
                }
                else if (line.StartsWith(" "))
                {
                    pins = line.Trim();
                }
                else
                {
                    throw new NetListImportException(input);
                }

                // An indented line before any net line is an error.
                if (net == null)
                {
                    throw new NetListImportException(input);
                }

                string[] items = pins.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                // Items come in pairs, so "*GND U1 7 U2 14" puts pin 7 of U1 and pin 14 of U2 on
                // GND, and an odd count throws.
                if (items.Length % 2 != 0)
                {
                    throw new NetListImportException(input);
                }

                for (int i = 0; i < items.Length; i += 2)
                {
                    CreatePin(net, items[i], items[i + 1]);
                }
            }
        }
    }
}

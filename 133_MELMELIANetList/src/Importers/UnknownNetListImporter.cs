/*
 * Reads a netlist that opens with "** NET LIST **" and has "Key: value" header lines, then net
 * blocks. Each block starts with "Net: NAME" and is followed by lines of space-separated REF-PIN
 * entries.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownNetListImporter : ImporterBase
    {
        private static readonly char[] PinSeparators = { ' ' };

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            string line = input.ReadLine();
            if (line == null || !line.StartsWith("** NET LIST **"))
            {
                throw new NetListImportException(input);
            }

            bool gotNet = false;
            NCNet net = null;

            while ((line = input.ReadLine()) != null)
            {
                // Once the first net has been seen, every line that is not a new net is treated as
                // pins of the current one.
                if (line.StartsWith("Net: "))
                {
                    gotNet = true;
                    Match netMatch = RequireMatch(line, @"Net: (\S+)");
                    net = GetNet(netMatch.Groups[1].Value);
                    continue;
                }

                if (gotNet)
                {
                    var items = line.Split(PinSeparators, System.StringSplitOptions.RemoveEmptyEntries);
                    // A line of spaces only splits into no items and is rejected.
                    if (items.Length == 0)
                    {
                        throw new NetListImportException(input);
                    }

                    foreach (string part in items)
                    {
                        // Greedy matching splits at the last dash: "U1-A-2" gives U1-A and 2.
                        var (reference, pinNumber) = RequireMatch(part, @"^(\S+)-(\S+)$");
                        CreatePin(net, reference, pinNumber);
                    }
                }
                else
                {
                    // Ignore other headers
                    RequireMatch(line, @"^\S+: ");
                }
            }
        }
    }
}

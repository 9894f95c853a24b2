/*
 * Reads a columnar report, ignoring everything up to and including a line starting with
 * "COMPONENT.LEG". After that it adds one pin per line of the form REF.PIN followed by five
 * fields, and skips other lines.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class RepairServicesImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            bool inSection = false;

            input.SkipBlankLines = true;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (inSection)
                {
                    // Group 3 is repeated five times, so it keeps its last capture, and the fifth
                    // field after REF.PIN becomes the net name. That field must be followed by
                    // whitespace, so a line ending right after it does not match. The reference is
                    // split at the last dot of the first token.
                    Match netMatch = Regex.Match(line, @"^(\S+)\.(\S+)\s+(?:(\S+)\s+){5}");
                    if (netMatch.Success)
                    {
                        (string refDes, string pinNum, string netName) = netMatch;

                        NCNet net = GetNet(netName);
                        CreatePin(net, refDes, pinNum);
                    }
                }
                else if (line.StartsWith("COMPONENT.LEG"))
                {
                    inSection = true;
                }
            }
        }
    }
}

/*
 * Reads a text report. All lines up to the header "SIGNAL NAME ... ASSOCIATED PIN NAMES" are
 * skipped. Pins are then read until the end-of-report marker or end of file. A line that starts
 * with a non-space character starts a new net. Indented lines add more pins to the current net,
 * and each pin token has the form "ref.pin".
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class LordaliaVisulaNetworkListImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            NCNet currentNet = null;

            input.SkipBlankLines = true;


            string line;

            //skip past the start labelling
            while ((line = input.ReadLine()) != null)
            {
                if (Regex.IsMatch(line, @"^SIGNAL NAME\s+ASSOCIATED PIN NAMES"))
                {
                    break;
                }
            }
            //there was no pin labelling
            if (null == line)
            {
                throw new NetListImportException(input, "Failed to find header line.");
            }

            while ((line = input.ReadLine()) != null)
            {
                // Stop at the end of the report.
                if (Regex.IsMatch(line, @"\*\*\* END OF REPORT \*\*\*"))
                {
                    break;
                }

                // Because "^(\S+)" needs a non-space first character, indented lines fail to match
                // and continue the current net. For example, "VCC U1.14 C1.1" gives net "VCC" and
                // the rest "U1.14 C1.1".
                var match = Regex.Match(line, @"^(\S+)\s*(.*)");

                if (match.Success)
                {
                    var (netName, newLine) = match;

                    line = newLine;

                    currentNet = GetNet(netName);
                }
                else if (null == currentNet)
                {
                    throw new NetListImportException(input);
                }

                foreach (var token in line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    // The first group is greedy, so the split falls at the last dot: "J1.A.3"
                    // gives "J1.A" and "3".
                    var (cptName, pinName) = RequireMatch(token, @"(\S+)\.(\S+)");
                    CreatePin(currentNet, cptName, pinName);
                }
            }
        }
    }
}

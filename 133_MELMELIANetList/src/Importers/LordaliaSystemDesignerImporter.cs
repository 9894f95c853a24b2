/*
 * Reads a netlist where a line "NAME: ref-pin ref-pin ..." starts a net. Following lines without a
 * colon prefix add further pins to that same net. Lines starting with '#' are skipped.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class LordaliaSystemDesignerImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            NCNet currentNet = null;

            input.SkipBlankLines = true;


            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Skip comments.
                if (Regex.IsMatch(line, "^#"))
                {
                    continue;
                }

                // The name is non-greedy, so it ends at the first colon. For example, "GND: U1-7
                // C3-2" gives net "GND" and the rest "U1-7 C3-2".
                var match = Regex.Match(line, @"^(\S*?):\s*(.*)");

                if (match.Success)
                {
                    var (sNetName, newLine) = match;

                    line = newLine;

                    currentNet = GetNet(sNetName);
                }
                else if (null == currentNet)
                {
                    throw new NetListImportException(input);
                }

                foreach (string s in Regex.Split(line, @"\s+"))
                {
                    // An indented line makes Regex.Split return an empty first token, which this
                    // skips.
                    if (s.Length <= 0) continue;

                    // The first group is greedy, so the split falls at the last hyphen: "J1-A-3"
                    // gives "J1-A" and "3".
                    var (compRef, pin) = RequireMatch(s, @"(\S+)-(\S+)");
                    CreatePin(currentNet, compRef, pin);
                }
            }
        }
    }
}

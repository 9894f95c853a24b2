/*
 * Reads a netlist where a ".REM NAME" line names the net for the pin lines that follow; other
 * lines starting with '.' are ignored. The net is looked up only when its first pin line arrives,
 * so a name with no pins never reaches GetNet. Pin lines before any .REM are ignored.
 */
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class RacalImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            string currentNetName = null;
            NCNet currentNet = null;

            input.SkipBlankLines = true;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (!line.StartsWith(".", System.StringComparison.Ordinal))
                {
                    if (currentNetName != null)
                    {
                        if (currentNet == null)
                        {
                            currentNet = GetNet(currentNetName);
                        }

                        // Pin lines hold pairs of tokens; an odd count aborts the import.
                        var ends = line.Trim().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                        if ((ends.Length % 2) == 1)
                        {
                            throw new NetListImportException(input);
                        }

                        for (int i = 0; i < ends.Length; i += 2)
                        {
                            string pinNum;

                            // The first token of each pair is cut before its last dash when it has
                            // one: "U1-A 3" gives CreatePin(net, "U1", "3").
                            Match pinNumMatch = Regex.Match(ends[i], @"^(.+)-");
                            pinNum = pinNumMatch.Success ? pinNumMatch.Groups[1].Value : ends[i];

                            CreatePin(currentNet, pinNum, ends[i + 1]);
                        }
                    }
                }
                else
                {
                    // '.REM' seems to be the only command we need to support.
                    Match remMatch = Regex.Match(line, @"^.REM\s+(\S+)");
                    if (remMatch.Success)
                    {
                        // Resetting currentNet makes the next pin line look up the new name.
                        currentNetName = remMatch.Groups[1].Value;
                        currentNet = null;
                    }
                }
            }
        }
    }
}

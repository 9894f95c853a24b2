/*
 * Imports the full-nets section of a CADSTAR connection check report. After the mismatch-section
 * header, each 'Master Net : name' line selects the current net. Later lines list pins as ref-pin
 * tokens until a dashed separator closes the block, and that separator ends the import.
 */
using System.Text.RegularExpressions;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CadStarConnectionCheckImporter : ImporterBase
    {
        public override string FormatDescription => "CADSTAR Connection Check Report";

        protected override void Parse(IO.LineStreamReader inputStream)
        {
            inputStream.SkipBlankLines = true;
            string line;
            while ((line = inputStream.ReadLine()) != null)
            {
                if (Regex.IsMatch(line, @"^FULL NETS WITH MISMATCHES -"))
                {
                    break;
                }
            }

            if (line == null)
            {
                throw new NetListImportException(inputStream, "Failed to find start of full nets list");
            }

            NCNet net = null;
            while ((line = inputStream.ReadLine()) != null)
            {
                var match = Regex.Match(line, @"Master Net\s*:\s*(\S+)");
                if (match.Success)
                {
                    net = GetNet(match.Groups[1].Value.Trim());
                    continue;
                }

                // Lines between the section header and the first master net carry no pins and are
                // skipped.
                if (net == null)
                {
                    continue;
                }

                // Only the first block is read, because the dashed line stops the whole parse and
                // not just the current net.
                if (line.StartsWith("---------------"))
                {
                    break; // end of this block
                }
                // The first group is greedy, so each token splits at its last hyphen: 'A-B-3'
                // gives component 'A-B' and pin '3'.
                var matches = Regex.Matches(line, @"(\S+)-(\S+)");
                if (matches.Count > 0)
                {
                    foreach (Match pinMatch in matches)
                    {
                        CreatePin(net, pinMatch.Groups[1].Value, pinMatch.Groups[2].Value);
                    }
                    continue;
                }

                // A line after a master net that is neither a separator nor holds any ref-pin
                // token is treated as malformed.
                throw new NetListImportException(inputStream);
            }
        }
    }
}

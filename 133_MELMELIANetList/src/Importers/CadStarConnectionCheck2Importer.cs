/*
 * Reads a CADSTAR connection check report. Lines are skipped until the layout-against-initial-data
 * header. After that, each 'Layout Tree : name' line selects the current net, and the lines that
 * follow give its pins as whitespace-separated reference/pin pairs. Summary lines are ignored, and
 * parsing stops at the end-of-checking marker.
 */
using System.Text.RegularExpressions;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CadStarConnectionCheck2Importer : ImporterBase
    {
        protected override void Parse(IO.LineStreamReader inputStream)
        {
            inputStream.SkipBlankLines = true;
            string line;
            while ((line = inputStream.ReadLine()) != null)
            {
                if (Regex.IsMatch(line, @"^CHECK LAYOUT AGAINST INITIAL DATA"))
                {
                    break;
                }
            }

            if (line == null)
            {
                // If the header never appears, the whole file has been read and line is null, so
                // nothing below would run.
                throw new NetListImportException(inputStream, "Failed to find expected header");
            }

            NCNet net = null;
            while ((line = inputStream.ReadLine()) != null)
            {
                // Summary count lines can appear between trees and carry no pins, so they are
                // skipped before any pin parsing.
                if (Regex.IsMatch(line, @"^(?:Nodes not found in initial data connections|Total nodes|Total connection)"))
                {
                    continue;
                }
                var match = Regex.Match(line, @"Layout Tree\s*:\s*(\S+)");
                if (match.Success)
                {
                    net = GetNet(match.Groups[1].Value.Trim());
                    continue;
                }

                // Lines before the first tree are ignored, so the end marker is only recognised
                // once a net has been selected.
                if (net == null)
                {
                    continue;
                }

                if (line.StartsWith("END OF CONNECTION CHECKING"))
                {
                    break;
                }
                string[] pins = Regex.Split(line.Trim(), @"\s+");
                // Tokens must pair up. For example, 'U1 3 R2 1' gives pins U1/3 and R2/1, while an
                // odd count or a lone token throws.
                if (pins.Length < 2 || pins.Length % 2 != 0)
                {
                    throw new NetListImportException(inputStream);
                }
                for (int i = 0; i < pins.Length; i += 2)
                {
                    CreatePin(net, pins[i], pins[i + 1]);
                }
            }
        }
    }
}

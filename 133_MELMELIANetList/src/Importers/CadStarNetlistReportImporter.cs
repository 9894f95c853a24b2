/*
 * Imports a CADSTAR netlist report. It skips to the 'Design Title :' line and then classifies each
 * line by its fixed-width layout. A three-character numeric prefix followed directly by text names
 * a net, while the same prefix followed by three spaces gives a reference and pin for the current
 * net. Reading stops at 'End of report', and any other line throws.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CadStarNetlistReportImporter : ImporterBase
    {
        protected override void Parse(IO.LineStreamReader inputStream)
        {
            inputStream.SkipBlankLines = true;
            string line;
            while ((line = inputStream.ReadLine()) != null)
            {
                if (Regex.IsMatch(line, @"^Design Title :"))
                {
                    break;
                }
            }

            if (line == null)
            {
                throw new NetListImportException(inputStream, "Failed to find Design Title");
            }

            // The fourth character must be non-blank, so '1  GND' names net 'GND'.
            var netMatch = new Regex(@"^\d[\d ][\d ](\S.*)$");
            // For example, '1     U1 5' adds pin U1/5. Net lines are tested first, so this only
            // sees lines whose fourth character is whitespace.
            var pinMatch = new Regex(@"^\d[\d ][\d ]\s{3}(\S+)\s+(\S+)");

            NCNet net = null;
            while ((line = inputStream.ReadLine()) != null)
            {
                var match = netMatch.Match(line);
                if (match.Success)
                {
                    net = GetNet(match.Groups[1].Value.Trim());
                    continue;
                }

                match = pinMatch.Match(line);
                if (match.Success)
                {
                    var (refdes, pin) = match;
                    CreatePin(net, refdes, pin);
                    continue;
                }

                if (line.Trim() == "End of report")
                {
                    break;
                }
                throw new NetListImportException(inputStream);
            }
        }
    }
}

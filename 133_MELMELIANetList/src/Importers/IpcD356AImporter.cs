/*
 * Reads an IPC-D-356A test netlist in two passes over one stream. The first pass reads the leading
 * P records and collects NNAME aliases that map short net names to long ones. The second reads
 * fixed-column 317/327 records, which become net pins or not-connected pins. Lines starting with C
 * are set as comments, and blank lines are skipped. The first pass must finish before the second,
 * because it pushes back the first non-P line for the second pass to read.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class IpcD356AImporter : ImporterBase
    {
        public override string FormatDescription => "IPC-D-356A";

        protected override void Parse(LineStreamReader input)
        {
            input.CommentPattern = new Regex(@"^C.*$");
            input.SkipBlankLines = true;

            var netNames = new Dictionary<string, string>();

            foreach (var netNameLine in ReadNetNameLines(input))
            {
                // The short name is columns 3 to 13 and the long name is everything from column
                // 14, both trimmed at the end. A later NNAME line for the same short name replaces
                // the earlier one.
                var shortName = netNameLine.Substring(3, 11).TrimEnd();
                var longName = netNameLine.Substring(14, netNameLine.Length - 14).TrimEnd();
                netNames[shortName] = longName;
            }

            foreach (var line in ReadNetLines(input))
            {
                // Handle shorted lines which just contains a start pin
                if (line.Length > 80 || line.Length < 28)
                {
                    // For now, will treat as error as there aren't a lot of instances of theses
                    throw new NetListImportException(input);
                }

                // Qualify against fields 7,8,9,10 (shorted info)
                if (line.Substring(17, 3) != "   ")
                {
                    throw new NetListImportException(input);
                }

                // Qualify against field 12/13 (opt number)
                if (line.Substring(26, 1) != "-")
                {
                    continue;
                }

                // Fixed columns: net name 3 to 16, component reference 20 to 25, pin 27 to 30,
                // each trimmed. Column 26 was checked above to hold '-'.
                var netName = line.Substring(3, 14).Trim();
                var cptRef = line.Substring(20, 6).Trim();
                var pin = line.Substring(27, 4).Trim();

                // Only names beginning with NNAME are replaced, and only when a matching alias was
                // read; otherwise the short name is kept.
                if (netName.StartsWith("NNAME") && netNames.TryGetValue(netName, out var longNetName))
                {
                    netName = longNetName;
                }

                // Records with VIA, NOREF or an empty reference, or with an empty pin, are
                // skipped.
                if (!IsValidComponentRef(cptRef) || pin.Length <= 0)
                {
                    continue;
                }

                if (netName == "N/C")
                {
                    // Net is not part of a net but still requires fixtures for test
                    CreateNotConnectedPin(cptRef, pin);
                }
                else if (netName.Length > 0)
                {
                    // An empty net name falls through both branches, so its pin is dropped.
                    var net = GetNet(netName);
                    CreatePin(net, cptRef, pin);
                }
            }
        }

        static bool IsValidComponentRef(string cptRef)
        {
            return cptRef.Length > 0 && cptRef != "VIA" && cptRef != "NOREF";
        }

        IEnumerable<string> ReadNetNameLines(LineStreamReader input)
        {
            string line;
            // Consumes P lines and yields only the NNAME ones. The first line not starting with P
            // is pushed back so ReadNetLines sees it.
            while ((line = input.ReadLine()) != null)
            {
                if (line.StartsWith("P"))
                {
                    if (line.StartsWith("P  NNAME"))
                    {
                        yield return line;
                    }
                }
                else
                {
                    input.PushBack(line);
                    yield break;
                }
            }
        }

        IEnumerable<string> ReadNetLines(LineStreamReader input)
        {
            // Stops at the first "P " or 999 line and ignores every other record type.
            foreach (var line in input.ReadAllLines())
            {
                if (line.StartsWith("P ") || line.StartsWith("999"))
                {
                    break;
                }
                if (line.StartsWith("327") || line.StartsWith("317"))
                {
                    yield return line;
                }
            }
        }
    }
}

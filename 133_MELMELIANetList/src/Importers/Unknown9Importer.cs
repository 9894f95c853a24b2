/*
 * Parses a netlist whose records are a leading number, a net name and whitespace-separated REF-PIN
 * entries, where one record may run over several physical lines. ReadRecords rebuilds the records
 * and Parse creates a pin for each entry.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class Unknown9Importer : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            foreach (string record in ReadRecords(input))
            {
                var (name, rest) = RequireMatch(record, @"^\d+\s+(\S+)\s+(.*)");

                var net = GetNet(name);

                var parts = Regex.Split(rest.Trim(), @"\s+");
                foreach (string part in parts)
                {
                    // The first group is greedy, so the split is at the last dash: "U1-A-2" gives
                    // U1-A and 2.
                    var (reference, pinNumber) = RequireMatch(part, @"^(\S+)-(\S+)$");
                    CreatePin(net, reference, pinNumber);
                }
            }
        }

        private IEnumerable<string> ReadRecords(LineStreamReader input)
        {
            var buf = new StringBuilder();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                // A line indented by three spaces continues the current record, and any other line
                // flushes the buffered record and starts a new one. Lines are joined with no
                // separator, so the indent is what keeps the tokens apart.
                if (!line.StartsWith("   ") && buf.Length > 0)
                {
                    yield return buf.Take();
                }

                buf.Append(line);
            }

            if (buf.Length > 0)
            {
                yield return buf.Take();
            }
        }
    }
}

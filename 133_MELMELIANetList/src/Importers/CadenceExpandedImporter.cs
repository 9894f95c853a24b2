/*
 * Reads an expanded netlist whose first line must be its FILE_TYPE header, working on logical
 * lines joined across '~' continuations. A NET_NAME line makes the quoted name on the following
 * line the current net. Each later NODE_NAME line adds a component pin to that net until the next
 * NET_NAME or an END. line.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CadenceExpandedImporter : ImporterBase
    {
        #region ImporterBase Members

        ///<inheritdoc />
        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = false;
            // Starts as null, so NODE_NAME lines before any NET_NAME become not-connected pins,
            // like those under a net named NC.
            NCNet net = null;

            // A file with no lines gives null here and fails like a missing header.
            string line = ReadNextLine(input);
            if (line == null || !line.StartsWith("FILE_TYPE = EXPANDEDNETLIST;", StringComparison.Ordinal))
                throw new NetListImportException(input, "Header not found");

            while ((line = ReadNextLine(input)) != null)
            {
                if (line.StartsWith("NET_NAME", StringComparison.Ordinal))
                {
                    line = ReadNextLine(input);
                    if (line == null)
                        throw new NetListImportException(input, "Unexpected end of file");

                    // The name needs at least one character between the quotes and ends at the
                    // first closing quote, so '' is rejected.
                    Match m = Regex.Match(line, @"^'(.+?)'");
                    if (!m.Success)
                        throw new NetListImportException(input);

                    string netName = m.Groups[1].Value;
                    net = netName == "NC" ? null : GetNet(m.Groups[1].Value);
                }
                else if (line.StartsWith("END.", StringComparison.Ordinal))
                    break;
                else
                {
                    Match m = Regex.Match(line, @"^NODE_NAME\s+(\S+)\s+(\S+)");
                    if (m.Success)
                    {
                        var (compRef, pinNum) = m;

                        if (net == null)
                            CreateNotConnectedPin(compRef, pinNum);
                        else
                            CreatePin(net, compRef, pinNum);
                    }
                }
            }
        }

        private string ReadNextLine(LineStreamReader input)
        {
            string line = input.ReadLine();
            if (line == null)
                return null;

            bool incomplete;
            do
            {
                // A trailing '~' is removed and the next line appended with no space, e.g.
                // "NODE_NAME U1 1~" plus "2" gives "NODE_NAME U1 12". If the file ends after a
                // '~', the line is returned with the '~' kept.
                incomplete = line.EndsWith("~");

                if (incomplete)
                {
                    string next = input.ReadLine();
                    if (next == null)
                        break;

                    line = line.Substring(0, line.Length - 1) + next;
                }
            }
            while (incomplete);

            return line;
        }
        #endregion
    }
}

/*
 * Reads a netlist of colon-separated records, each ending with a semicolon and possibly spread
 * over several lines. Every record must have exactly ten fields. The first field is the quoted net
 * name, the fifth is the component reference and the sixth is the pin number. An empty net name
 * records the pin as not connected instead of adding it to a net.
 */
using System;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class LordaliaCR5000Importer : ImporterBase
    {
        private readonly DelimitedFieldParser m_lineParser = new DelimitedFieldParser(':');

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Physical lines are joined with no separator until the text ends with ';'. End of
                // file in the middle of a record throws.
                while (!line.EndsWith(";", StringComparison.Ordinal))
                {
                    string nextLine = input.ReadLine();
                    if (nextLine == null)
                    {
                        throw new NetListImportException(input, "Unexpected end of file.");
                    }

                    line += nextLine;
                }

                var tokens = m_lineParser.ParseLine(line);

                // Any other field count rejects the record, for example a record holding an extra
                // ':'.
                if (tokens.Length != 10)
                {
                    throw new NetListImportException(input);
                }

                string netName = tokens[0].Unquote("\"");
                string compRef = tokens[4];
                string pinNum = tokens[5];

                // For example, a first field of "" unquotes to an empty name, so the pin becomes
                // not connected.
                if (0 == netName.Length)
                {
                    CreateNotConnectedPin(compRef, pinNum);
                }
                else
                {
                    NCNet net = GetNet(netName);
                    CreatePin(net, compRef, pinNum);
                }
            }
        }
    }
}

/*
 * Reads the .NETS section of a Seetrax netlist, skipping everything before it and stopping at
 * .ENDNETS or end of file. Each line does one of three things: it starts a named net, starts an
 * unnamed net that gets a generated name, or continues the previous net with '&'. The rest of the
 * line lists REF.PIN pins.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class SeetraxImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            // Generated names count up from here, so the first unnamed net is UNNAMED0050 and the
            // next UNNAMED0051.
            int unnamedId = 50;
            input.SkipBlankLines = true;
            string line;

            // Find the '.NETS' header
            do
            {
                line = input.ReadLine();
                if (line == null)
                {
                    throw new NetListImportException(input, "Did not find .NETS section");
                }
            }
            while (!Regex.IsMatch(line, @"^\.NETS$"));

            NCNet currentNet = null;

            var contRegex = new Regex(@"^\&\s*(.*)");
            var unnamedRegex = new Regex(@"^\.\s*(.*)");
            var namedRegex = new Regex(@"^(\S+)\s+(.*)");

            while ((line = input.ReadLine()) != null)
            {
                if (Regex.IsMatch(line, @"^\.ENDNETS$"))
                {
                    break;
                }

                string pins;
                // The order matters, because namedRegex would also accept lines starting with '&'
                // or '.' and read those characters as net names.
                Match match = contRegex.Match(line);
                if (match.Success)
                {
                    // A continuation line needs an earlier net in this section.
                    if (currentNet == null)
                    {
                        throw new NetListImportException(input, "Continuation of non-existing net");
                    }

                    pins = match.Groups[1].Value;
                }
                else
                {
                    match = unnamedRegex.Match(line);
                    if (match.Success)
                    {
                        currentNet = GetNet("UNNAMED" + (unnamedId++).ToString("d4", CultureInfo.InvariantCulture));

                        pins = match.Groups[1].Value;
                    }
                    else
                    {
                        match = namedRegex.Match(line);
                        if (match.Success)
                        {
                            currentNet = GetNet(match.Groups[1].Value);
                            pins = match.Groups[2].Value;
                        }
                        else
                        {
                            throw new NetListImportException(input);
                        }
                    }
                }

                // Leading whitespace gives an empty first part, which is skipped. Every other part
                // must contain a dot and is split at its last one, so "U1.2" gives U1 and 2.
                var pinStrings = Regex.Split(pins, @"\s+");
                foreach (string pinString in pinStrings)
                {
                    if (pinString.Length > 0)
                    {
                        (string refDes, string pinNum) = RequireMatch(pinString, @"(\S+)\.(\S+)");
                        CreatePin(currentNet, refDes, pinNum);
                    }
                }
            }
        }
    }
}

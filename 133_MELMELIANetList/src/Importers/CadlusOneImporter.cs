/*
 * Reads a netlist in which a line starting with a number and a net name opens a net and lists its
 * comp-pin tokens. Lines without that prefix add further pins to the last net opened.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CadlusOneImporter : ImporterBase
    {
        #region ImporterBase Members

        protected override void Parse(LineStreamReader input)
        {
            char[] space = { ' ' };
            string line;
            NCNet net = null;
            input.SkipBlankLines = true;

            while ((line = input.ReadLine()) != null)
            {
                line = line.TrimStart();

                if (!line.StartsWith("All netlist output") &&
                    !line.StartsWith("number "))
                {
                    string pinList;
                    // Example: "12 GND U1-7 R2-1" opens GND with pins U1/7 and R2/1, and a
                    // following line "C3-2" adds C3/2 to GND. A pin token can't open a net,
                    // because its '-' stops the leading digits from being followed by whitespace.
                    var netStart = Regex.Match(line, @"^\s*\d+\s+(\S+)\s*(.*)");
                    if (netStart.Success)
                    {
                        var (netName, netPins) = netStart;
                        net = GetNet(netName);
                        pinList = netPins;
                    }
                    else
                        pinList = line;

                    // Pin-only lines that come before any numbered net line are an error.
                    if (net == null)
                        throw new NetListImportException(input);

                    string[] pins = pinList.Split(space, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string pin in pins)
                    {
                        // A token must contain exactly one '-', so "U1-A-3" or "U1" fails the
                        // import.
                        string[] fields = pin.Split('-');
                        if (fields.Length != 2)
                            throw new NetListImportException(input);

                        CreatePin(net, fields[0], fields[1]);
                    }
                }
            }
        }
        #endregion
    }
}

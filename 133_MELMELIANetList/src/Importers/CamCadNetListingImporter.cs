/*
 * Imports a CAMCAD net listing made of '.NET name' lines followed by '.COMPPIN reference pin'
 * lines. A '.UNUSEDNET' line clears the current net, so its pins are recorded as not connected.
 * Other lines are ignored.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CamCadNetListingImporter : ImporterBase
    {
        public override string FormatDescription => "CAMCAD net listing";

        protected override void Parse(IO.LineStreamReader inputStream)
        {
            inputStream.SkipBlankLines = true;
            // Here only lines that start with ';' are dropped as comments.
            inputStream.CommentPattern = new Regex(@"^;.*$");

            NCNet net = null;
            foreach (string line in inputStream.ReadAllLines())
            {
                var match = Regex.Match(line, @"^\.NET\s+(\S+)");
                if (match.Success)
                {
                    net = GetNet(match.Groups[1].Value);
                }
                else if (line.Trim() == ".UNUSEDNET")
                {
                    // Pins following this marker, and any that come before the first .NET, have no
                    // net to join.
                    net = null;
                }
                else
                {
                    match = Regex.Match(line, @"^\.COMPPIN\s+(\S+)\s+(\S+)");
                    if (match.Success)
                    {
                        var (refdes, pin) = match;
                        string refdes2 = refdes;
                        string pin2 = pin;
                        if (net == null)
                        {
                            // With no current net, the pin is still recorded on its component, but
                            // as unconnected.
                            CreateNotConnectedPin(refdes2, pin2);
                        }
                        else
                        {
                            CreatePin(net, refdes2, pin2);
                        }
                    }
                }
            }
        }
    }
}

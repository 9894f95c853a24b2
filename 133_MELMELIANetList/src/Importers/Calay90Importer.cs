/*
 * Reads the Calay90 variant using the base class's comma-continued line joining. Net lines here
 * carry no leading '/', and each pin token wraps its pin number after an apostrophe inside
 * parentheses.
 */
using System;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class Calay90Importer : CalayImporter
    {
        protected override void Parse(IO.LineStreamReader input)
        {
            string line;
            while ((line = CalayImporter.ReadNextLine(input)) != null)
            {
                // The first token is the net name and the rest up to the final ';' is the pin
                // list, e.g. "GND U1('3) R2('1);".
                var (netName, pinList) = RequireMatch(line, @"^(\S+)\s+(.*);$");
                string netName2 = netName;
                string pinList2 = pinList;

                NCNet net = GetNet(netName2);

                string[] pins = pinList2.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string pin in pins)
                {
                    // For example, "U1('3)" gives component 'U1' and pin '3'. A token in any other
                    // form fails RequireMatch.
                    var (component, pins2) = RequireMatch(pin, @"^(\S+)\('(\S+)\)$");
                    string component2 = component;
                    string pinNumber = pins2;

                    CreatePin(net, component2, pinNumber);
                }
            }
        }
    }
}

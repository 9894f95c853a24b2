/*
 * Imports a CONCISE netlist. The first line must carry the header, and each following line up to
 * the end marker gives a net, a reference, a pin and an optional value. Quotes are stripped from
 * the net name and value. The BOM value is taken only from the line that first creates a
 * component.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class ConciseImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(IO.LineStreamReader input)
        {
            string? line = input.ReadLine();
            // The header must be on the very first line, because blank lines are not skipped here.
            if (line == null || !Regex.IsMatch(line, @"^CONCISE NET LIST\b"))
            {
                throw new NetListImportException(input, "Did not find CONCISE NET LIST header");
            }

            while ((line = input.ReadLine()) != null)
            {
                if (Regex.IsMatch(line, @"^END CONCISE NET LIST"))
                {
                    break;
                }

                // Everything after the third token is the value, e.g. '"VCC" U1 14 "74HC00"' gives
                // net VCC, U1, pin 14 and value 74HC00 once trimmed and unquoted.
                var (netName, refdes, pin, value) = RequireMatch(line, @"^(\S+)\s+(\S+)\s+(\S+)(.*)");

                // Strip surrounding whitespace
                value = Regex.Replace(value, @"^\s*(.*?)\s*$", "$1");

                // Strip quotes from the value and the net name
                value = Regex.Replace(value, @"""", "");
                netName = Regex.Replace(netName, @"""", "");

                // createdComponent is true only on the first line that mentions this reference.
                NCComponent comp = TryCreateComponent(refdes, out bool createdComponent);
                NCNet net = GetNet(netName);

                CreatePin(net, comp, pin);

                // So later lines for the same reference cannot change its BOM value.
                if (createdComponent)
                {
                    SetBom(comp, value, null);
                }
            }
        }
    }
}

/*
 * Reads a netlist whose component list follows a line ending in '}'. Each component opens with a
 * header line " ( ... A B C", lists pins as "  ( pin net )" and closes with " )"; a lone ")" ends
 * the list. Pins are buffered per component and handed to CreateComponent when the block closes.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class OrcadNetlistImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            var line = input.Scan(@"\}$");
            if (line == null)
            {
                throw new NetListImportException(input, "Did not find start of component list");
            }

            string compDesc = null, compRef = null;
            List<(string pinNum, string netName)> pins = new List<(string pinNum, string netName)>();

            while ((line = input.ReadLine()) != null)
            {
                if (line == ")")
                {
                    // A block still open when the closing ")" arrives is never passed to
                    // CreateComponent.
                    break;
                }

                if (compDesc != null && line == " )")
                {
                    // Arguments go in as (compDesc, compRef), so inside CreateComponent the
                    // reference is the second of the header's three trailing fields.
                    CreateComponent(compDesc, compRef, pins);
                    compDesc = null;
                    compRef = null;
                    pins.Clear();
                }
                else if (compDesc == null)
                {
                    // Of the last three fields, the final one is ignored, group 1 goes to compRef
                    // and group 2 goes to compDesc. For example, " ( 0001 DIP14 U1 7400" gives
                    // DIP14 and U1.
                    var m = RequireMatch(line, @"^ \( .*\s(\S+)\s+(\S+)\s+\S+$");
                    (compRef, compDesc) = m;
                }
                else
                {
                    var (pinNum, netName) = RequireMatch(line, @"^  \( (\S+)\s+(\S+) \)");
                    pins.Add((pinNum, netName));
                }
            }
        }

        void CreateComponent(string compRef, string compDesc,
                             List<(string pinNum, string netName)> pins)
        {
            // Components with no pins are dropped.
            if (pins.Count == 0)
            {
                return;
            }

            // A single-pin part is kept only when its reference is capital letters followed by
            // digits, so TP1 is kept and J1A is not.
            if (pins.Count == 1 && !Regex.IsMatch(compRef, @"^[A-Z]+[0-9]+$"))
            {
                return;
            }

            var cpt = GetComponent(compRef, compDesc);
            foreach (var (pinNum, netName) in pins)
            {
                // A net name starting with '?' marks the pin as not connected instead of joining a
                // net.
                if (netName.StartsWith("?"))
                {
                    CreateNotConnectedPin(cpt, pinNum);
                }
                else
                {
                    CreatePin(GetNet(netName), cpt, pinNum);
                }
            }
        }
    }
}

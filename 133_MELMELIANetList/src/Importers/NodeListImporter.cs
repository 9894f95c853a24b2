/*
 * Reads a report made of sections headed by lines starting with "<<< ". The sections are a
 * Component List of description and reference, a Node List (Net Order) of nets and pins, and an
 * optional Node List (Device Order), whose pins marked '?' become not-connected pins. Sections are
 * read in that order. Each section parser pushes back the next header so Parse can check which
 * section follows.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class NodeListImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            var line = input.Scan(@"^<<< Component List >>>");
            if (line == null)
            {
                throw new NetListImportException(input, "Component list not found");
            }

            // Each line whose first two tokens are a description and then a reference registers
            // the component. Other lines are ignored until the next header.
            while ((line = input.ReadLine()) != null && !line.StartsWith("<<< "))
            {
                var match = Regex.Match(line, @"^(\S+)\s+(\S+)");
                if (match.Success)
                {
                    var (cptDesc, cptRef) = match;
                    GetComponent(cptRef, cptDesc);
                }
            }

            // The header that ended the component list must be the net-order list.
            if (line == null || !line.Contains("Node List (Net Order)"))
            {
                throw new NetListImportException(input, "Node List not found");
            }

            ParseNets(input);

            if ((line = input.ReadLine()) != null && line.Contains("Node List (Device Order)"))
            {
                ParseDevices(input);
            }
        }

        void ParseNets(LineStreamReader input)
        {
            NCNet currentNet = null;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.StartsWith("<<< "))
                {
                    input.PushBack(line);
                    break;
                }

                // A line like "[3] GND" opens a net, and the indented lines below it give
                // reference and pin. Lines before the first net header are ignored.
                var m = Regex.Match(line, @"^\[\d+\]\s+(\S+)");
                if (m.Success)
                {
                    currentNet = GetNet(m.Groups[1].Value);
                }
                else if (currentNet != null)
                {
                    var (cptRef, pinNum) = RequireMatch(line, @"^\s+(\S+)\s+(\S+)");
                    CreatePin(currentNet, cptRef, pinNum);
                }
            }
        }

        void ParseDevices(LineStreamReader input)
        {
            NCComponent currentComponent = null;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Lines are trimmed, so blocks are recognised by their parentheses alone.
                line = line.Trim();

                if (line.StartsWith("<<< "))
                {
                    input.PushBack(line);
                    break;
                }

                if (currentComponent == null)
                {
                    // A ')' with no component open ends the device list. Otherwise a '( REF' line
                    // opens a component and ')' closes it.
                    if (line == ")")
                    {
                        break;
                    }

                    var m = RequireMatch(line, @"\(\s*(\S+)");
                    currentComponent = GetComponent(m.Groups[1].Value);
                }
                else
                {
                    if (line == ")")
                    {
                        currentComponent = null;
                        continue;
                    }

                    var (pinNum, staus) = RequireMatch(line, @"\(\s*(\S+)\s+(\S+)\s*\)");

                    // A pin whose status starts with '?' is added as not connected only if no net
                    // already created it. For example, "(5 ?)" adds pin 5 only when the component
                    // has no pin 5 yet.
                    if (staus[0] == '?' && currentComponent[pinNum] == null)
                    {
                        CreateNotConnectedPin(currentComponent, pinNum);
                    }
                }
            }
        }
    }
}

/*
 * Reads a nested brace netlist that must open with a "{COMPONENT" line. Inside "{SUBCOMP" blocks,
 * each "{I ... .PRT REF" line creates a component. Its "{CN" block lists pin and net pairs
 * attached to that component. State tracks which brace level the trimmed line belongs to, and each
 * "}" returns one level up.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class PcadImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            NCComponent currentComponent = null;
            State state = State.Start;

            string line = input.ReadLine();
            if (line == null || !Regex.IsMatch(line, @"^\{COMPONENT\b"))
            {
                throw new NetListImportException(input, "Missing COMPONENT header");
            }

            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();

                switch (state)
                {
                    case State.Start:
                        // At the top level only "{SUBCOMP" matters; other lines, including closing
                        // braces, are ignored.
                        if (Regex.IsMatch(line, @"^\{SUBCOMP$"))
                        {
                            state = State.InSubcomp;
                        }
                        break;

                    case State.InSubcomp:
                        if (line == @"}")
                        {
                            state = State.Start;
                        }
                        else
                        {
                            (string refDes, string val) = RequireMatch(line, @"^\{I\s+(.*)\.PRT\s+(\S+)$");
                            // GetComponent receives the token after .PRT first and the text before
                            // .PRT second: "{I 74HC00.PRT U3" gives GetComponent("U3", "74HC00").
                            currentComponent = GetComponent(val, refDes);
                            state = State.InI;
                        }
                        break;

                    case State.InI:
                        if (line == @"}")
                        {
                            state = State.InSubcomp;
                        }
                        else if (line == @"{CN")
                        {
                            state = State.InCn;
                        }
                        else
                        {
                            // Inside an instance only its closing brace or a "{CN" block is
                            // allowed.
                            throw new NetListImportException(input);
                        }
                        break;

                    case State.InCn:
                        if (line == @"}")
                        {
                            state = State.InI;
                        }
                        else
                        {
                            (string pin, string netName) = RequireMatch(line, @"^(\S+)\s+(\S+)$");
                            // Each connection line is exactly two tokens, pin then net. Net "?"
                            // marks the pin as not connected instead of joining a net named "?".
                            if (netName == "?")
                            {
                                CreateNotConnectedPin(currentComponent, pin);
                            }
                            else
                            {
                                NCNet net = GetNet(netName);
                                CreatePin(net, currentComponent, pin);
                            }
                        }
                        break;
                }
            }
        }

        private enum State
        {
            Start,
            InSubcomp,
            InI,
            InCn
        }
    }
}

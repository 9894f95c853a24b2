/*
 * Imports a netlist line by line, using flags to track the current section. PART_LIST lines create
 * components with descriptions. NETLIST lines give a net name followed by reference and pin pairs.
 * NET_LIST lines use quoted names, with a header line per net and one "ref" - "pin" line per pin.
 * In both net formats a trailing ';' closes the net held in currentNet, which carries across
 * lines. Reading stops at END_DESIGN.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class JtagTechImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            string line;
            bool inPartList = false;
            bool inPinList = false;
            bool inNetList = false;
            NCNet currentNet = null;

            while ((line = input.ReadLine()) != null)
            {
                // Ignores blank lines, lines containing DESIGN followed by a word,
                // JTN_SYNTAX_VERSION lines, and lines starting with '!' after optional whitespace.
                // Because '_' is a word character, \bDESIGN\b does not match END_DESIGN, so that
                // line still reaches the break below.
                if (!Regex.IsMatch(line, @"(^\s*$)|(\bDESIGN\b \S+)|(^JTN_SYNTAX_VERSION\b)|(^\s*!)", RegexOptions.ExplicitCapture))
                {
                    if (Regex.IsMatch(line, @"\bEND_DESIGN\b"))
                    {
                        break;
                    }
                    else if (Regex.IsMatch(line, @"\bPART_LIST\b"))
                    {
                        // The same word-boundary rule keeps END_PART_LIST, END_NETLIST and
                        // END_NET_LIST from matching the section openers tested before them.
                        inPartList = true;
                        inPinList = false;
                    }
                    else if (Regex.IsMatch(line, @"^\bEND_PART_LIST\b"))
                    {
                        // END_PART_LIST is recognised only at the start of a line.
                        inPartList = false;
                    }
                    else if (Regex.IsMatch(line, @"\bNETLIST\b"))
                    {
                        inPartList = false;
                        inPinList = true;
                        inNetList = false;
                    }
                    else if (Regex.IsMatch(line, @"\bNET_LIST\b"))
                    {
                        inPartList = false;
                        inPinList = false;
                        inNetList = true;
                    }
                    else if (Regex.IsMatch(line, @"\bEND_NETLIST\b"))
                    {
                        inPinList = false;
                    }
                    else if (Regex.IsMatch(line, @"\bEND_NET_LIST\b"))
                    {
                        inNetList = false;
                    }
                    else if (inPartList)
                    {
                        // The first token is the reference, and the rest, minus an optional
                        // trailing ';', is the description. Both pass through Unquote.
                        var (cptRef, description) = RequireMatch(line, @"^\s*(\S+)\s*(.*?);?\s*$");
                        GetComponent(cptRef.Unquote(), description.Unquote());
                    }
                    else if (inPinList)
                    {
                        if (currentNet == null)
                        {
                            // With no open net, the first token is the net name, and the rest of
                            // the line may already hold the first pin. For example, "GND U1 7"
                            // opens GND and adds pin 7 of U1, while a bare name continues on the
                            // next line.
                            var (netName, rest) = RequireMatch(line, @"^\s*(\S+)(.*)");
                            line = rest;

                            currentNet = GetNet(netName);

                            if (!Regex.IsMatch(line, @"\S"))
                            {
                                continue;
                            }
                        }

                        // Each pin is a reference and a pin number, optionally followed by ';' to
                        // close the net, e.g. "U2 3;".
                        var (cptRef, pinNum, nextChar) = RequireMatch(line, @"^\s*(\S+)\s+(\S+?)\s*(;?)\s*$");
                        CreatePin(currentNet, cptRef, pinNum);
                        if (nextChar == ";")
                        {
                            currentNet = null;
                        }
                    }
                    else if (inNetList)
                    {
                        if (currentNet == null)
                        {
                            // Starting a new net decl
                            var m = RequireMatch(line, @"^\s*""(.+?)"".*:");
                            // The header line must hold a quoted name followed somewhere by ':'.
                            // The first quoted string names the net.
                            currentNet = GetNet(m.Groups[1].Value);
                        }
                        else
                        {
                            // Parse component line
                            var (cptRef, pinNum, nextChar) = RequireMatch(line, @"^\s*""(.+?)""\s*-\s*""(.+?)"".*([,;])\s*$");
                            // A line such as "U1" - "7", adds pin 7 of U1 and keeps the net open;
                            // a line ending in ';' closes it.
                            CreatePin(currentNet, cptRef, pinNum);
                            if (nextChar == ";")
                            {
                                currentNet = null;
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Imports a Corelis netlist that starts with a $NETS line. It then has one line per net in the
 * form 'name; ref.pin ref.pin', ended by $END. The line regex separates the net name from the pin
 * list, and each space-separated pin is split at a dot into component and pin.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CorelisImporter : ImporterBase
    {
        /// <summary>
        /// Spaces in the pattern are ignored, so the name must be followed directly by ';'. For
        /// example, 'GND; U1.7 U2.7' gives net GND with pins 'U1.7 U2.7', while 'GND ;' does not
        /// match.
        /// </summary>
        static private readonly Regex m_lineMatch = new Regex(@"^ (?<netname> \S+) ; \s* (?<pinlist> .*?) \s* $", RegexOptions.IgnorePatternWhitespace);
        /// <summary>
        /// The component group is greedy, so the split is at the last dot: 'U1.A.3' gives component
        /// 'U1.A' and pin '3'.
        /// </summary>
        static private readonly Regex m_pinMatch = new Regex(@" (?<cpt> \S+) \. (?<pinnum> \S+) ", RegexOptions.IgnorePatternWhitespace);
        static private readonly char[] m_pinListSeparators = new char[] { ' ' };

        protected override void Parse(IO.LineStreamReader input)
        {
            input.SkipBlankLines = true;
            // Blank lines are skipped first, so the header must be the first non-blank line.
            var line = input.ReadLine()?.Trim();
            if (line != "$NETS")
            {
                throw new NetListImportException(input, "Missing $NETS header line");
            }
            foreach (var netline in input.ReadAllLines().Select(x => x.Trim()))
            {
                // Lines after $END are never read. Without $END, the loop simply ends with the
                // input.
                if (netline == "$END")
                {
                    break;
                }

                var m = m_lineMatch.Match(netline);
                if (!m.Success)
                {
                    throw new NetListImportException(input);
                }

                var netname = m.Groups["netname"].Value;
                var net = GetNet(netname);
                var pins = m.Groups["pinlist"].Value.Split(m_pinListSeparators, StringSplitOptions.RemoveEmptyEntries);
                foreach (var pinref in pins.Select(p => p.Trim()))
                {
                    // A token without a dot fails here and is reported with its text.
                    var pinmatch = m_pinMatch.Match(pinref);
                    if (!pinmatch.Success)
                    {
                        throw new NetListImportException(input, $"Invalid pin reference: '{pinref}'");
                    }

                    CreatePin(net, pinmatch.Groups["cpt"].Value, pinmatch.Groups["pinnum"].Value);
                }
            }
        }
    }
}

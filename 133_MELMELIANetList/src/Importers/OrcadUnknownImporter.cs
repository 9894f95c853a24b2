/*
 * Reads a line-based netlist where only lines starting with "*COMP" or "*NET" carry data; all
 * other lines and other "*" sections are skipped. ProcessComponent turns a component line into a
 * component with its description and value. ProcessNet turns a net line into a net and its pins.
 */
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class OrcadUnknownImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            while (input.ReadLine() is string line)
            {
                Match sectionMatch = Regex.Match(line, @"^\*(\S+)");
                if (sectionMatch.Success)
                {
                    switch (sectionMatch.Groups[1].Value)
                    {
                        case "COMP":
                            ProcessComponent(line);
                            break;
                        case "NET":
                            ProcessNet(line);
                            break;
                    }
                }
            }
        }

        private void ProcessComponent(string line)
        {
            // IgnorePatternWhitespace drops the literal spaces in the pattern, so the value must
            // appear as Value="..." somewhere after the quoted description.
            const string pattern = @"^\*COMP \s+ (?<ref>\S+) \s+ ""(?<desc>.*?)"" .* (:?Value="" (?<val>.*?) "")";

            Match match = Regex.Match(line, pattern, RegexOptions.IgnorePatternWhitespace);

            GetComponent(match.Groups["ref"].Value, match.Groups["desc"].Value, match.Groups["val"].Value);
        }

        private void ProcessNet(string line)
        {
            const string pattern1 = @"^\*NET \s+ ""(?<name>.*?)"" \s+ (?<rest>.*)";
            // Pin tokens look like U1."7", giving component U1 and pin 7; the pattern is not
            // anchored at the start of the token.
            const string pattern2 = @"(?<cpt>\S+) \. "" (?<pin>\S+?) """;

            Match netMatch = Regex.Match(line, pattern1, RegexOptions.IgnorePatternWhitespace);

            NCNet net = GetNet(netMatch.Groups["name"].Value);

            // Example: *NET "GND" U1."7" R2."1" yields net GND with pins U1/7 and R2/1; tokens not
            // in the pin form are skipped.
            string[] parts = Regex.Split(netMatch.Groups["rest"].Value.Trim(), @"\s+");
            foreach (string part in parts)
            {
                Match pinMatch = Regex.Match(part, pattern2, RegexOptions.IgnorePatternWhitespace);
                if (pinMatch.Success)
                {
                    CreatePin(net, pinMatch.Groups["cpt"].Value, pinMatch.Groups["pin"].Value);
                }
            }
        }
    }
}

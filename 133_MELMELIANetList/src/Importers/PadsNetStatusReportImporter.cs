/*
 * Reads a PADS net status report. After the "NET STATUS REPORT --" header, each line containing
 * SOURCES = and LOADS = names a net, and every other line lists that net's endpoints separated by
 * spaces. Text from "--- " to the end of a line is removed as a comment.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class PadsNetStatusReportImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            NCNet currentNet = null;

            input.SkipBlankLines = true;
            input.CommentPattern = new Regex(@"--- .*$");

            string line = input.ReadLine();
            if (line == null || !line.StartsWith(@"NET STATUS REPORT --", StringComparison.Ordinal))
            {
                throw new NetListImportException(input, "Missing header");
            }

            while ((line = input.ReadLine()) != null)
            {
                Match headerMatch = Regex.Match(line, @"^(\S+)\s*SOURCES =.*LOADS =.*UNDEFINED=*");
                if (headerMatch.Success)
                {
                    currentNet = GetNet(headerMatch.Groups[1].Value);
                    continue;
                }

                // Every token must be REF.PIN followed by a bracketed pair with a dash, so
                // "U1.3[a-b]" gives U1 and 3; any other token fails RequireMatch.
                string[] endPointStrings = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string endPointString in endPointStrings)
                {
                    (string refDes, string pin) = RequireMatch(endPointString,
                        @"^(\S+)\.(\S+?)\[\S+-\S+\]$");

                    // A dash suffix on the reference is dropped from its last dash, so "U1-A"
                    // becomes "U1".
                    Match sectionMatch = Regex.Match(refDes, @"^(\S+)-\S+$");
                    if (sectionMatch.Success)
                    {
                        refDes = sectionMatch.Groups[1].Value;
                    }

                    CreatePin(currentNet, refDes, pin);
                }
            }
        }
    }
}

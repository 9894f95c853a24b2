/*
 * Reads a node list whose logical lines may continue with a trailing backslash and whose '!'
 * comments are stripped. The file must start with #NODLISTVERSION and #PART headers. It then lists
 * "REF VALUE" components until a '#' line, which must be #CONNECTIONS, followed by one net per
 * line with REF-PIN endpoints. ReadNextLine does the joining, so every header and data check works
 * on whole logical lines.
 */
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class ScanWorksImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;
            input.CommentPattern = new Regex(@"!.*$");

            string line = ReadNextLine(input);
            // The first two logical lines must be the version and PART headers; an empty file
            // fails like a missing header.
            if (line == null || !Regex.IsMatch(line, @"#NODLISTVERSION"))
            {
                throw new NetListImportException(input, "Did not find NODLISTVERSION header");
            }

            line = ReadNextLine(input);
            if (!Regex.IsMatch(line, @"#PART\b"))
            {
                throw new NetListImportException(input, "Did not find PART header");
            }

            while ((line = ReadNextLine(input)) != null)
            {
                // The first '#' line after the parts ends the list and is then checked as the
                // CONNECTIONS header.
                if (Regex.IsMatch(line, @"^#"))
                {
                    break;
                }

                (string refDes, string val) = RequireMatch(line, @"^(\S+)\s+(\S+).*");
                // Only the first two tokens are used; more text on the line is ignored.
                GetComponent(refDes, val);
            }

            if (!Regex.IsMatch(line, @"#CONNECTIONS\b"))
            {
                throw new NetListImportException(input, "Did not find CONNECTIONS header");
            }

            while ((line = ReadNextLine(input)) != null)
            {
                (string netName, string pinsString) = RequireMatch(line, @"^(\S+)\s+(.*?)\s*$");

                // The first token names the net and the rest are endpoints; a line holding only a
                // name does not match. Each endpoint is split at its last dash, so "U1-A-3" gives
                // "U1-A" and "3".
                var net = GetNet(netName);

                string[] endPoints = pinsString.Split(new[] { " ", "\t" }, System.StringSplitOptions.RemoveEmptyEntries);
                foreach (string endPoint in endPoints)
                {
                    (string refDes, string pinNum) = RequireMatch(endPoint, @"^(\S+)-(\S+)");
                    CreatePin(net, refDes, pinNum);
                }
            }
        }

        private static string ReadNextLine(LineStreamReader input)
        {
            string line = input.ReadLine();
            if (line == null)
            {
                return null;
            }

            // Each continued line loses its backslash and is joined with a space, and the first
            // line without one ends the statement. Example: "GND U1-1 \" then "U2-7" gives "GND
            // U1-1  U2-7". At end of file the text joined so far is returned.
            if (line.EndsWith(@"\", System.StringComparison.Ordinal))
            {
                var builder = new StringBuilder(line.Substring(0, line.Length - 1));

                while ((line = input.ReadLine()) != null && line.EndsWith(@"\", System.StringComparison.Ordinal))
                {
                    builder.Append(" ").Append(line.Substring(0, line.Length - 1));
                }

                if (line != null)
                {
                    builder.Append(" ").Append(line);
                }
                return builder.ToString();
            }

            return line;
        }
    }
}

/*
 * Reads a text netlist made of a "BOARD = ...;" header, a PARTS section and a NETS section.
 * ParseComponents reads one reference per line, grouped under a type that a ';' closes. ParseNets
 * reads "NAME = REF/PIN ...;" statements, which ReadNextLine joins across physical lines. Parse
 * must call the two in this order and turns on '%' comment stripping only between them.
 */
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class PcadNltImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            string line;
            // Leading lines starting with '%' are skipped by hand because no comment pattern is
            // set yet.
            do
            {
                line = input.ReadLine();
            } while (line != null && line.StartsWith("%", System.StringComparison.Ordinal));

            if (line == null || !Regex.IsMatch(line, @"^BOARD = .*;\s*$"))
            {
                throw new NetListImportException(input, "Missing header");
            }

            line = input.ReadLine();
            // The exact text PARTS must be the very next non-blank line.
            if (line != "PARTS")
            {
                throw new NetListImportException(input, "Missing PARTS header");
            }

            ParseComponents(input, ref line);
            // Set only now, because in PARTS the text after '%' is the component value and must
            // not be stripped.
            input.CommentPattern = new Regex(@"%.*$");
            ParseNets(input, ref line);
        }

        private void ParseComponents(LineStreamReader input, ref string line)
        {
            string type = null;
            while ((line = input.ReadLine()) != null)
            {
                if (line == "NETS")
                {
                    break;
                }

                string refDes;
                string sep;
                string value;

                // A group's first line carries "TYPE = REF" and later lines only "REF". The
                // separator after the reference decides whether the group continues (',') or ends
                // (';'). Example: "CAP = C1, % 100n" then "C2; % 10n" gives C1 and C2 of type CAP
                // with values 100n and 10n.
                if (type == null)
                {
                    (type, refDes, sep, value) = RequireMatch(line, @"^(.*?)\s*=\s*(\S+)\s*([;,])\s*(?:%\s*(.*))?");
                    type = type.Trim();
                }
                else
                {
                    (refDes, sep, value) = RequireMatch(line, @"^\s*(\S+)\s*([,;])\s*(?:%\s*(.*))?");
                }

                value = value.Trim();

                bool lastInList = sep == ";";
                GetComponent(refDes, type, value);

                if (lastInList)
                {
                    type = null;
                }
            }
        }

        private void ParseNets(LineStreamReader input, ref string line)
        {
            while ((line = ReadNextLine(input)) != null)
            {
                (string name, string rest) = RequireMatch(line, @"^(\S+)\s*=\s*(.+?)\s*;");
                var net = GetNet(name);

                // The text between '=' and ';' is split on whitespace. Each part must be REF/PIN
                // and is split at its last slash.
                string[] parts = Regex.Split(rest, @"\s+");
                foreach (string part in parts)
                {
                    (string refDes, string pin) = RequireMatch(part, @"^(\S+)\/(\S+)$");
                    CreatePin(net, refDes, pin);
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

            // Lines are joined with a space until the trimmed text ends in ';', and blank lines
            // keep the loop going. Example: "GND = U1/7" and "U2/7;" give "GND = U1/7 U2/7;". End
            // of file inside a statement throws.
            var builder = new StringBuilder(line.Trim());

            while (builder.Length == 0 || builder[builder.Length - 1] != ';')
            {
                string nextPart = input.ReadLine();
                if (nextPart == null)
                {
                    throw new NetListImportException(input, "Unexpected end of file");
                }

                builder.Append(' ');
                builder.Append(nextPart.Trim());
            }

            return builder.ToString();
        }
    }
}

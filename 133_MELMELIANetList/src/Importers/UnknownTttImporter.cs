/*
 * Reads a netlist whose header starts with {$V1.n}. Each net is opened by a " NAME (" line and
 * continued by lines of nine spaces and a slash, and the closing line ends in ");". Every pin
 * entry is a comma list of at least 17 fields, from which the reference, pin name and description
 * are taken at fixed positions. Lines starting with "*" are comments, and END. stops reading.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownTttImporter : ImporterBase
    {
        private readonly char[] m_pinLineSep = { ',' };
        /// <summary>
        /// Net that continuation lines add to; it is shared with ParsePinLine and cleared when a
        /// line ends with ");".
        /// </summary>
        private NCNet m_curNet;
        /// <summary>
        /// Kept so ParsePinLine can report errors against the reader.
        /// </summary>
        private LineStreamReader m_input;

        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            m_input = input;
            input.CommentPattern = new Regex(@"^\*.*");
            input.SkipBlankLines = true;

            string header = input.ReadLine();
            if (header == null || !Regex.IsMatch(header, @"^\{\$V1\.\d\}"))
            {
                throw new LineParseException(input, "Invalid header");
            }

            foreach (string line in input.ReadAllLines())
            {
                if (line.StartsWith("END."))
                {
                    return;
                }

                Match match = Regex.Match(line, @"^ (\S+?)\s*\((.*)$");
                if (match.Success)
                {
                    var (netName, pinInfo) = match;
                    m_curNet = GetNet(netName);
                    ParsePinLine(pinInfo);
                    continue;
                }

                // Outside a net, any line other than a net opener or END. is an error; inside one,
                // lines of neither kind are ignored.
                if (m_curNet == null)
                {
                    throw new LineParseException(input);
                }

                match = Regex.Match(line, @"^ {9}\/(.*?)(\);)?$");
                if (match.Success)
                {
                    var (pinInfo, extraParen) = match;
                    ParsePinLine(pinInfo);

                    if (extraParen.Length > 0)
                    {
                        m_curNet = null;
                    }
                }
            }
        }

        private void ParsePinLine(string line)
        {
            string[] fields = line.Split(m_pinLineSep);

            if (fields.Length < 17)
            {
                throw new LineParseException(m_input);
            }

            // Field 2 is the reference and field 12 the pin. When the component is new, its BOM
            // description is field 0, or field 1 if field 0 is empty.
            NCComponent comp = TryCreateComponent(fields[2], out bool isNewComp);
            if (isNewComp)
            {
                string description = fields[0].Length > 0 ? fields[0] : fields[1];
                SetBom(comp, description, null);
            }

            CreatePin(m_curNet, comp, fields[12]);
        }
    }
}

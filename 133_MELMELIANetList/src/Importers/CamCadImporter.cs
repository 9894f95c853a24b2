/*
 * Imports a CAMCAD file split into sections by lines starting with ':'. PARTLIST rows create
 * components and record them under a part key, NETLIST rows add pins to nets, and PNDATA rows
 * attach a BOM value to every component recorded under a key. PNDATA therefore depends on PARTLIST
 * rows having been read earlier in the file. Rows are comma-separated with ';' comments stripped,
 * and field errors surface as NetListImportException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class CamCadImporter : ImporterBase
    {
        private enum Section
        {
            None,
            PartList,
            NetList,
            PnData
        }

        public override string FormatDescription => "CAMCAD";

        public override bool IsBomCapable => true;

        protected override void Parse(IO.LineStreamReader inputStream)
        {
            // m_lookup is instance state, so it is emptied both before and after a parse to keep
            // one import from seeing another's parts.
            m_lookup.Clear();

            // Everything from a ';' to the end of the line is treated as a comment.
            inputStream.CommentPattern = new Regex(";.*$");
            inputStream.SkipBlankLines = true;

            Section section = Section.None;
            try
            {
                foreach (string line in inputStream.ReadAllLines())
                {
                    if (line[0] == ':')
                    {
                        string? sectionName = line.Substring(1);
                        // Unrecognised section names map to None, and the rows under them are
                        // ignored until the next section line.
                        section = sectionName switch
                        {
                            "PARTLIST" => Section.PartList,
                            "NETLIST" => Section.NetList,
                            "PNDATA" => Section.PnData,
                            _ => Section.None
                        };
                        continue;
                    }

                    switch (section)
                    {
                        case Section.PartList:
                        {
                            ParsePart(SplitLine(line));
                            break;
                        }
                        case Section.NetList:
                        {
                            ParseNet(SplitLine(line));
                            break;
                        }
                        case Section.PnData:
                        {
                            ParseBomInfo(SplitLine(line));
                            break;
                        }
                    }
                }
            }
            catch (ParseException exc)
            {
                // The message is rewrapped so the error carries the reader's position.
                throw new NetListImportException(inputStream, exc.Message);
            }
            finally
            {
                m_lookup.Clear();
            }
        }

        /// <summary>
        /// Field 1 is the component reference and field 2 the key that PNDATA rows use to find it.
        /// </summary>
        private void ParsePart(List<string> fields)
        {
            if (fields.Count < 3)
            {
                throw new ParseException("Unexpected number of fields");
            }

            var component = GetComponent(fields[1]);

            var partRef = fields[2];

            // The dictionary holds multiple values per key, so several components can share one
            // part key.
            m_lookup.Add(partRef, component);
        }

        private void ParseNet(List<string> fields)
        {
            if (fields.Count < 4)
            {
                throw new ParseException("Unexpected number of fields");
            }

            // Field 1 is the net name, field 2 the component reference and field 3 the pin.
            var net = GetNet(fields[1]);
            CreatePin(net, fields[2], fields[3]);
        }

        /// <summary>
        /// Field 0 is the part key and field 7 the BOM value. An empty value leaves the components
        /// untouched.
        /// </summary>
        private void ParseBomInfo(List<string> fields)
        {
            if (fields.Count < 8)
            {
                throw new ParseException("Unexpected number of fields");
            }

            string bomValue = fields[7];

            if (bomValue.Length > 0)
            {
                string partRef = fields[0];
                foreach (var component in m_lookup[partRef])
                {
                    SetBom(component, bomValue, null);
                }
            }
        }

        /// <summary>
        /// Empty fields are kept, so column positions hold: 'a, b,,c' gives four fields with the
        /// third empty.
        /// </summary>
        private static List<string> SplitLine(string line)
        {
            return line.Split(new[] { ',' }).Select(f => f.Trim()).ToList();
        }

        private readonly MultiValueDictionary<string, NCComponent> m_lookup = new MultiValueDictionary<string, NCComponent>();
    }
}

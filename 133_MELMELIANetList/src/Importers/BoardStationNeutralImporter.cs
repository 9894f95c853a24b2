/*
 * Reads a keyword-per-line netlist. NET and COMP lines open a net or component record, N_PIN lines
 * add pins to the open net, and C_PROP lines carry quoted BOM properties for the open component.
 * Opening a net closes any component and opening a component closes any net, so pins and
 * properties attach to whichever record came last. Properties gathered in a builder are stored in
 * BomBuilder only when a C_PIN line follows them for the same component.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class BoardStationNeutralImporter : ImporterBase
    {
        #region ImporterBase members

        public override bool IsBomCapable
        {
            get { return true; }
        }

        protected override void Parse(LineStreamReader input)
        {
            string line;
            NCNet net = null;
            NCComponent comp = null;
            ComponentBomData.Builder bomBuilder = null;

            input.SkipBlankLines = true;
            input.RemoveComments = true;
            while ((line = input.ReadLine()) != null)
            {
                Match m = Regex.Match(line, @"^(\S+)");
                if (m.Success)
                {
                    switch (m.Groups[1].Value)
                    {
                        case "NET":
                            m = Regex.Match(line, @"^NET\s+(\S+)");
                            if (!m.Success)
                                break;
                            comp = null;
                            net = GetNet(m.Groups[1].Value);
                            break;

                        case "N_PIN":
                            // The lazy group ends the component at the first '-', so "N_PIN
                            // U1-A-3" gives component U1 and pin A-3. An N_PIN with no open net,
                            // including one after a COMP line, throws.
                            m = Regex.Match(line, @"^N_PIN\s+(\S+?)-(\S+)");
                            if (!m.Success)
                                break;

                            if (net == null)
                                throw new NetListImportException(input);

                            var (compRef, pin) = m;
                            CreatePin(net, compRef, pin);
                            break;

                        case "COMP":
                            m = Regex.Match(line, @"^COMP \s+ (\S+)", RegexOptions.IgnorePatternWhitespace);
                            if (!m.Success)
                                break;

                            net = null;
                            comp = GetComponent(m.Groups[1].Value);
                            // Properties gathered for the previous component but not yet flushed
                            // by a C_PIN line are dropped here, as are any still pending at the
                            // end of the file.
                            bomBuilder = null;
                            break;

                        case "C_PROP":
                            if (comp == null)
                                continue;

                            // A builder is created on the first property of a component, and again
                            // for the first property after each C_PIN flush.
                            if (bomBuilder == null)
                                bomBuilder = new ComponentBomData.Builder();

                            ParseBomData(line, bomBuilder);
                            break;

                        case "C_PIN":
                            // Only the first C_PIN after a run of C_PROP lines stores anything,
                            // because the builder is cleared once it has been stored.
                            if (comp != null && bomBuilder != null)
                            {
                                BomBuilder.Add(comp.Reference, bomBuilder.Build());
                                bomBuilder = null;
                            }
                            break;
                    }
                }
            }
        }

        #endregion

        private void ParseBomData(string line, ComponentBomData.Builder bom)
        {
            foreach ((string name, string str) in ParseFields(line))
            {
                // Value and description names are matched case-insensitively; any other name is
                // looked up in BomFields.
                if (IsValueField(name))
                    bom.AddValue(str);
                else if (IsDescriptionField(name))
                    bom.AddDescription(str);
                else
                    bom.Add(BomFields[name], str);
            }
        }

        private static IEnumerable<(string Name, string Data)> ParseFields(string line)
        {
            // Matches each opening parenthesis, name, comma and double-quoted text. The text stops
            // at the next double quote, e.g. (VAL, "10k") (description, "Resistor") yields VAL/10k
            // and description/Resistor.
            MatchCollection matches = Regex.Matches(
                line,
                @"\((\S+?), \s* ""(.*?)""",
                RegexOptions.IgnorePatternWhitespace);

            foreach (Match m in matches)
                yield return (m.Groups[1].Value, m.Groups[2].Value);
        }

        private static bool IsValueField(string name)
        {
            return
                string.Equals(name, "ansi_value", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(name, "VAL", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsDescriptionField(string name)
        {
            return string.Equals(name, "description", StringComparison.OrdinalIgnoreCase);
        }
    }
}

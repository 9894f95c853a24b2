/*
 * Reads a netlist with a PARTS section of reference definitions and BOM properties, followed by a
 * CONNECT section of nets. PARTS data is held in m_bom per uppercased reference, and the
 * GetComponent override turns it into BOM entries when a component is first created. CONNECT lists
 * each net as a /NAME/ line followed by pin lines and a closing ";", and reading ends at END.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownLayoutImporter : ImporterBase
    {
        /// <summary>
        /// BOM builders keyed by uppercased reference, so "r1" and "R1" share an entry.
        /// </summary>
        private readonly Dictionary<string, ComponentBomData.Builder> m_bom =
            new Dictionary<string, ComponentBomData.Builder>();

        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            string line = input.ReadLine();
            if (line == null || !line.StartsWith("LAYOUT", StringComparison.Ordinal))
            {
                throw new NetListImportException(input, "Missing header");
            }

            line = input.ReadLine();
            if (line.Trim() != "PARTS")
            {
                throw new NetListImportException(input, "Missing PARTS header");
            }

            ComponentBomData.Builder bomBuilder = null;

            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "CONNECT")
                {
                    break;
                }

                // A definition such as "R1 : 10K 0603;" starts a builder for R1 with description
                // "10K 0603", and later property lines go to this builder.
                var defMatch = Regex.Match(line, @"^(\S+)\s*:\s*(.+);$");
                if (defMatch.Success)
                {
                    var (reference, variant) = defMatch;
                    reference = reference.Trim().ToUpperInvariant();
                    bomBuilder = new ComponentBomData.Builder()
                        .AddDescription(variant.Trim());
                    m_bom[reference] = bomBuilder;
                    continue;
                }

                var propMatch = Regex.Match(line, @"^ \s* \/\* \s* ""\$(.+?)"" \s*=\s* ""(.*?)"" ", RegexOptions.IgnorePatternWhitespace);
                if (bomBuilder != null && propMatch.Success)
                {
                    var (key, value) = propMatch;
                    bomBuilder.Add(BomFields[key], value);
                }
            }

            // Reaching end of input before CONNECT is an error.
            if (line == null)
            {
                throw new NetListImportException(input, "Unexpected end of file");
            }

            NCNet net = null;

            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();

                // Between nets, only END. or a /NAME/ line is accepted.
                if (net == null)
                {
                    if (line == "END.")
                    {
                        break;
                    }

                    var netMatch = RequireMatch(line, @"^\/(\S+)\/$");
                    net = GetNet(netMatch.Groups[1].Value);
                    continue;
                }

                if (line == ";")
                {
                    net = null;
                    continue;
                }

                // Pin lines may start with "=" and split at the last dot that has text after it,
                // so "=U1.12" gives U1 and 12. Other lines inside a net are ignored.
                var pinMatch = Regex.Match(line, @"^=?(\S+)\.(\S+)");
                if (pinMatch.Success)
                {
                    var (reference, pinNumber) = pinMatch;
                    CreatePin(net, reference, pinNumber);
                }
            }
        }

        /// <summary>
        /// The BOM entry is built only when the reference first becomes a component, so later calls
        /// leave the stored entry as it is.
        /// </summary>
        protected override NCComponent GetComponent(string reference)
        {
            reference = reference.ToUpperInvariant();
            NCComponent comp = TryCreateComponent(reference, out bool isNewComp);

            if (isNewComp && m_bom.TryGetValue(reference, out var bomBuilder))
            {
                BomBuilder[reference] = bomBuilder.Build();
            }

            return comp;
        }
    }
}

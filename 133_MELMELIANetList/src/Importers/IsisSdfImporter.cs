/*
 * Imports an ISIS schematic description file. A PARTLIST section gives components and BOM data,
 * and a NETLIST section then gives nets and their pins. Each section is found by scanning forward
 * to a header of the form *NAME,count, so PARTLIST must come before NETLIST. The count in each
 * header is checked against the number of entries actually parsed. Part lines end in a property
 * list that ParseProperties splits into BOM fields.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class IsisSdfImporter : ImporterBase
    {
        public override string FormatDescription => "ISIS Schematic Description";

        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            var numParts = FindSection(input, "PARTLIST");
            ParsePartList(input, numParts);

            var numNets = FindSection(input, "NETLIST");
            ParseNetList(input, numNets);
        }

        void ParsePartList(LineStreamReader input, uint expectedParts)
        {
            uint numParts = 0;
            string line;
            // The part list ends at the first empty line or at end of input.
            while (!String.IsNullOrEmpty(line = input.ReadLine()))
            {
                // The first comma field is the reference and may contain no whitespace. The second
                // field is skipped, the third is the value, and the rest is the property string.
                // For example, "R1,x,10k,A=1" gives R1, 10k and "A=1".
                var (cptRef, partNumber, propsStr) = RequireMatch(line, @"^(\S+?),.*?,(.*?),(.*)");
                cptRef = cptRef.Trim();

                var bomBuilder = new ComponentBomData.Builder()
                                    .AddValue(partNumber.Trim());
                
                foreach (var prop in ParseProperties(propsStr))
                {
                    var (isisName, value) = prop;
                    // Each property name is looked up in BomFields to choose the BOM field it
                    // fills.
                    bomBuilder.Add(BomFields[isisName], value);
                }

                GetComponent(cptRef);

                BomBuilder[cptRef] = bomBuilder.Build();
                numParts++;
            }

            // A count that differs from the header in either direction aborts the import.
            if (numParts != expectedParts)
            {
                throw new NetListImportException(input, "Expecting {0} parts, but only found {1}.", expectedParts, numParts);
            }
        }

        void ParseNetList(LineStreamReader input, uint expectedNets)
        {
            int numNets = 0;
            string line;
            var charArray = new[] { ',' };
            while ((line = input.ReadLine()) != null)
            {
                // A net header has two or three comma fields: the name, the pin count, and an
                // optional third field that is not used.
                var tokens = line.Split(charArray);

                if (tokens.Length < 2 || tokens.Length > 3)
                {
                    throw new NetListImportException(input);
                }

                var net = GetNet(tokens[0]);

                // A zero or non-numeric pin count is rejected. Exactly that many pin lines must
                // follow.
                if (!uint.TryParse(tokens[1], out var numPins) || numPins == 0)
                {
                    throw new NetListImportException(input);
                }

                for (int i = 0; i < numPins; i++)
                {
                    if ((line = input.ReadLine()) == null)
                    {
                        throw new NetListImportException(input, "Unexpected end of file.");
                    }

                    line = line.Trim();

                    if (line.Length == 0)
                    {
                        throw new NetListImportException(input);
                    }

                    tokens = line.Split(charArray);

                    // Two-field pin lines are accepted but add no pin. Three-field lines use the
                    // first field as the reference and the third as the pin number, so "U1,x,7"
                    // adds pin 7 of U1.
                    if (tokens.Length != 2)
                    {
                        if (tokens.Length != 3)
                        {
                            throw new NetListImportException(input);
                        }

                        var compRef = tokens[0];
                        var pinNum = tokens[2];

                        CreatePin(net, compRef, pinNum);
                    }
                }

                numNets++;

                // Each net block must be followed by a blank line or by end of input. End of input
                // stops the loop.
                line = input.ReadLine();

                if (line == null)
                {
                    break;
                }
                else if (line.Trim().Length != 0)
                {
                    throw new NetListImportException(input);
                }
            }

            // A file with fewer or more net blocks than its header states is rejected.
            if (numNets != expectedNets)
            {
                throw new NetListImportException(input, "Expecting {0} nets, but only found {1}.", expectedNets, numNets);
            }
        }

        /// <summary>
        /// Splits comma-separated name=value pairs, where a value in double quotes may contain
        /// commas. For example, A=1,B="x,y" yields (A, 1) and (B, x,y). Parsing stops quietly,
        /// keeping the pairs already returned, on a missing '=', an empty name, nothing after '=',
        /// an unclosed quote, or a character other than ',' after a closing quote.
        /// </summary>
        IEnumerable<(string PropName, string Value)> ParseProperties(string props)
        {
            var pos = 0;
            while (pos < props.Length)
            {
                var start = pos;
                pos = props.IndexOf('=', start);
                if (pos < 0 || start == pos)
                {
                    yield break;
                }
                var name = props.Substring(start, pos - start);

                string value;

                if (++pos >= props.Length) // move past '='
                {
                    yield break;
                }

                if (props[pos] == '"')
                {
                    if (++pos >= props.Length) // move past '"'
                    {
                        yield break;
                    }

                    start = pos;
                    pos = props.IndexOf('"', start);
                    if (pos < 0)
                    {
                        yield break;
                    }

                    value = props.Substring(start, pos - start);

                    // Skip past closing '"'. If there are more chars, next should be ','
                    if (++pos < props.Length && props[pos++] != ',')
                    {
                        yield break;
                    }
                }
                else // Unquoted
                {
                    start = pos;
                    pos = props.IndexOf(',', start);
                    if (pos < 0)
                    {
                        pos = props.Length;
                    }

                    value = props.Substring(start, pos - start);

                    // An unquoted value runs to the next comma or to the end of the string.
                    // Stepping past the end finishes the loop.
                    ++pos; // move past ','
                }

                yield return (name, value);
            }
        }

        uint FindSection(LineStreamReader input, string name)
        {
            // Matches a line starting with *NAME, followed by digits, so "*NETLIST,42" gives 42.
            // The name is escaped so it is matched literally.
            var pattern = $@"^\*{Regex.Escape(name)},(\d+)";

            // Scan reads forward to the first matching line, so a missing header throws. A count
            // too large for uint also throws.
            var line = input.Scan(pattern);
            if (line == null)
            {
                throw new NetListImportException(input);
            }

            var m = Regex.Match(line, pattern);
            if (!m.Success)
            {
                throw new NetListImportException(input);
            }

            if (!uint.TryParse(m.Groups[1].Value, out var counts))
            {
                throw new NetListImportException(input);
            }

            return counts;
        }
    }
}

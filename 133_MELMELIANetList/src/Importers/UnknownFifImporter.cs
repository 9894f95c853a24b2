/*
 * Reads a dot-sectioned netlist in two passes. First the .PACK, .PART, .TREE and .COMP sections
 * are parsed into lookup tables keyed by hex index. Then CreateNetlistItems resolves those tables
 * into components, nets and pins. Because resolution waits until end of input, sections may appear
 * in any order, and lines outside them are skipped. Each section parser reads records until a line
 * starting with a dot or end of input, pushes that line back and returns, so the main loop sees
 * the next section header. All parsers share the m_fields buffer, which each ParseFields call
 * overwrites, so fields must be read before the next line is split.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.IO;
using MELMELIA.Common;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownFifImporter : ImporterBase
    {
        private const NumberStyles IndexNumberStyle = NumberStyles.AllowHexSpecifier;

        /// <summary>
        /// Scratch list holding the fields of the line most recently passed to ParseFields.
        /// </summary>
        private readonly List<string> m_fields = new List<string>(8);
        /// <summary>
        /// Packages, parts and nets are keyed by their index, and a repeated index replaces the
        /// earlier entry.
        /// </summary>
        private readonly Dictionary<int, Package> m_packages = new Dictionary<int, Package>();
        private readonly Dictionary<int, Part> m_parts = new Dictionary<int, Part>();
        private readonly Dictionary<int, Net> m_nets = new Dictionary<int, Net>();
        /// <summary>
        /// Components keep file order, which is the order in which their pins are created.
        /// </summary>
        private readonly List<Component> m_components = new List<Component>();

        /// <summary>
        /// File location without a line number, used for errors raised after reading, when the
        /// reader's position no longer points at the offending record.
        /// </summary>
        private FileLocation m_filename;

        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            m_filename = input.CurrentLocation.WithoutLineNumber();

            input.SkipBlankLines = true;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Only exact section header lines switch parsing; any other top-level line is
                // ignored.
                switch (line)
                {
                    case ".PACK":
                        ParsePackages(input);
                        break;

                    case ".PART":
                        ParseParts(input);
                        break;

                    case ".TREE":
                        ParseNets(input);
                        break;

                    case ".COMP":
                        ParseComponents(input);
                        break;
                }
            }

            CreateNetlistItems();
        }

        private void ParsePackages(LineStreamReader input)
        {
            while (ParsePackage(input, out Package package))
            {
                m_packages[package.Index] = package;
            }
        }

        /// <summary>
        /// Reads one package: a header line of at least six fields (index, then name), a required
        /// .PACKPINNAMES line, the pin names, and an optional .PAS to .PAE block that is skipped.
        /// Returns false when the section is over, leaving the ending line unread.
        /// </summary>
        private bool ParsePackage(LineStreamReader input, out Package package)
        {
            string line = input.ReadLine();

            if (AtEndOfSection(line))
            {
                input.PushBack(line);
                package = default;
                return false;
            }

            ParseFields(line);

            if (m_fields.Count < 6)
            {
                throw new NetListImportException(input);
            }

            int index = ParseIndex(m_fields[0]);
            string name = m_fields[1];

            line = input.ReadLine();
            // The order of the pin names is the pin order that CreateNetlistItems pairs with a
            // component's net list.
            if (line != ".PACKPINNAMES")
            {
                throw new NetListImportException(input);
            }

            List<string> pins = ParsePackagePins(input);

            line = input.ReadLine();
            // Any line other than .PAS is pushed back for the next record or section.
            if (line == ".PAS")
            {
                input.Scan(@"^\.PAE$");
            }
            else if (line != null)
            {
                input.PushBack(line);
            }

            package = new Package(index, name, pins);
            return true;
        }

        private List<string> ParsePackagePins(LineStreamReader input)
        {
            var pins = new List<string>();

            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Any dot line other than the end marker throws, while end of input simply ends
                // the list.
                if (line.StartsWith("."))
                {
                    if (line == ".PACKPINNAMES_END")
                    {
                        break;
                    }

                    throw new NetListImportException(input);
                }

                ParseFields(line);

                // Each pin line must hold exactly one field; a quoted name may contain spaces.
                if (m_fields.Count != 1)
                {
                    throw new NetListImportException(input);
                }

                pins.Add(m_fields[0]);
            }

            return pins;
        }

        private void ParseParts(LineStreamReader input)
        {
            while (ParsePart(input, out Part part))
            {
                m_parts[part.Index] = part;
            }
        }

        /// <summary>
        /// Reads one part of at least eight fields: field 0 is its index, field 1 its name and
        /// field 6 the index of its package. Any number of following .PM to .PP and .PARTPINS to
        /// .PARTPINS_END blocks are skipped, and the first other line is pushed back.
        /// </summary>
        private bool ParsePart(LineStreamReader input, out Part part)
        {
            string line = input.ReadLine();

            if (AtEndOfSection(line))
            {
                input.PushBack(line);
                part = default;
                return false;
            }

            ParseFields(line);

            if (m_fields.Count < 8)
            {
                throw new NetListImportException(input);
            }

            part = new Part(
                index: ParseIndex(m_fields[0]),
                name: m_fields[1],
                packageIndex: ParseIndex(m_fields[6])
            );

            while ((line = input.ReadLine()) != null)
            {
                if (line == ".PM")
                {
                    input.Scan(@"\.PP$");
                }
                else if (line == ".PARTPINS")
                {
                    input.Scan(@"^\.PARTPINS_END$");
                }
                else
                {
                    input.PushBack(line);
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Each net line gives the net's index in field 0 and its name in field 2. The loop ends at
        /// the first dot line or end of input, which is pushed back.
        /// </summary>
        private void ParseNets(LineStreamReader input)
        {
            while (true)
            {
                string line = input.ReadLine();
                if (AtEndOfSection(line))
                {
                    input.PushBack(line);
                    return;
                }

                ParseFields(line);
                var net = new Net(index: ParseIndex(m_fields[0]), name: m_fields[2]);
                m_nets[net.Index] = net;
            }
        }

        private void ParseComponents(LineStreamReader input)
        {
            while (ParseComponent(input, out Component component))
            {
                m_components.Add(component);
            }
        }

        /// <summary>
        /// Reads one component: field 1 is its part index and field 2 its reference. A required .CP
        /// line follows, then the net index of each pin, one per line, up to .PE.
        /// </summary>
        private bool ParseComponent(LineStreamReader input, out Component component)
        {
            string line = input.ReadLine();

            if (AtEndOfSection(line))
            {
                input.PushBack(line);
                component = default;
                return false;
            }

            ParseFields(line);

            if (m_fields.Count < 3)
            {
                throw new NetListImportException(input);
            }

            string reference = m_fields[2];
            int partIndex = ParseIndex(m_fields[1]);

            line = input.ReadLine();
            if (line != ".CP")
            {
                throw new NetListImportException(input);
            }

            List<int> nets = ParseComponentNets(input);

            component = new Component(reference, partIndex, nets);
            return true;
        }

        private List<int> ParseComponentNets(LineStreamReader input)
        {
            var nets = new List<int>();

            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line == ".PE")
                {
                    break;
                }

                ParseFields(line);

                // A line of only spaces yields no fields and is rejected.
                if (m_fields.Count < 1)
                {
                    throw new NetListImportException(input);
                }

                // Only the first field is used, and the position in this list is the pin position
                // in the package.
                nets.Add(ParseIndex(m_fields[0]));
            }

            return nets;
        }

        /// <summary>
        /// Splits a line on single spaces, treating text between double quotes as one field without
        /// the quotes, so 3 "DIP 14" x yields 3, DIP 14 and x. An unterminated quote takes the rest
        /// of the line, "" yields an empty field, and a quote inside an unquoted token stays
        /// ordinary text. Tabs are not separators.
        /// </summary>
        private void ParseFields(string line)
        {
            m_fields.Clear();

            int i = 0;
            while (i < line.Length)
            {
                if (line[i] == ' ')
                {
                    // Skip over whitespace
                    ++i;
                }
                else if (line[i] == '"')
                {
                    // Read quoted string
                    int end = line.IndexOf('"', i + 1);
                    if (end < 0)
                    {
                        end = line.Length;
                    }

                    m_fields.Add(line.Substring(i + 1, end - i - 1));
                    // Steps past the closing quote. When the quote was unterminated, this moves
                    // past the end of the line and stops the loop.
                    i = end + 1;
                }
                else
                {
                    // Read to next whitespace char
                    int end = line.IndexOf(' ', i + 1);
                    if (end < 0)
                    {
                        end = line.Length;
                    }

                    m_fields.Add(line.Substring(i, end - i));
                    i = end + 1;
                }
            }
        }

        /// <summary>
        /// Indexes are plain hexadecimal digits with no prefix, sign or surrounding spaces: "10"
        /// parses as 16 and "1F" as 31, while "0x1F" fails and throws.
        /// </summary>
        private static int ParseIndex(string field)
        {
            if (int.TryParse(field, IndexNumberStyle, CultureInfo.InvariantCulture, out int index))
            {
                return index;
            }

            throw new ParseException($"Invalid index: '{field}'");
        }

        /// <summary>
        /// End of input counts as the end of a section, as does any line starting with a dot.
        /// </summary>
        private static bool AtEndOfSection(string line)
        {
            return line?.StartsWith(".") != false;
        }

        /// <summary>
        /// For each component, looks up its part and then the part's package, and requires the
        /// component's net list and the package's pin list to be the same length. Position i pairs
        /// net index i with pin name i. For example, pins 1, 2, 3 with nets 12, 0, 12 put pins 1
        /// and 3 on the net indexed 0x12 and mark pin 2 not connected. A missing part, package or
        /// net, or a count mismatch, throws with the file location.
        /// </summary>
        private void CreateNetlistItems()
        {
            foreach (Component component in m_components)
            {
                if (!m_parts.TryGetValue(component.PartIndex, out Part part))
                {
                    throw new ParseException(m_filename, $"Part #{component.PartIndex} not found for component '{component.Reference}'");
                }

                // The component is requested before its package is checked, so it exists even when
                // the package lookup then fails.
                NCComponent comp = GetComponent(component.Reference, part.Name);

                if (!m_packages.TryGetValue(part.PackageIndex, out Package package))
                {
                    throw new ParseException(m_filename, $"Package #{part.PackageIndex} not found for part '{part.Name}' for component '{component.Reference}'");
                }

                if (component.Nets.Count != package.Pins.Count)
                {
                    throw new ParseException(m_filename, "Mismatch in number of pins bewteen component '" + component.Reference + "' and package '" + package.Name + "'");
                }

                for (int pinNum = 0; pinNum < component.Nets.Count; ++pinNum)
                {
                    int netIndex = component.Nets[pinNum];
                    string pinName = package.Pins[pinNum];

                    // Net index 0 marks an unconnected pin and is never looked up in m_nets.
                    if (netIndex == 0)
                    {
                        CreateNotConnectedPin(comp, pinName);
                        continue;
                    }

                    if (!m_nets.TryGetValue(netIndex, out Net net))
                    {
                        throw new ParseException(m_filename, $"Net #{netIndex} not found for pin '{component.Reference}.{pinName}'");
                    }

                    // Pins are attached through the net's name, not its index.
                    NCNet ncNet = GetNet(net.Name);
                    CreatePin(ncNet, comp, pinName);
                }
            }
        }

        /// <summary>
        /// Package record holding its index, name and pin names in order; the pin list is stored as
        /// given, not copied.
        /// </summary>
        private readonly struct Package
        {
            public int Index { get; }
            public string Name { get; }
            public List<string> Pins { get; }

            public Package(int index, string name, List<string> pins)
            {
                Index = index;
                Name = name;
                Pins = pins;
            }

            public override string ToString()
            {
                return $"#{Index} \"{Name}\" {Pins.StringJoin(",")}";
            }
        }

        /// <summary>
        /// Part record linking a part index and name to the index of its package.
        /// </summary>
        private readonly struct Part
        {
            public int Index { get; }
            public string Name { get; }
            public int PackageIndex { get; }

            public Part(int index, string name, int packageIndex)
            {
                Index = index;
                Name = name;
                PackageIndex = packageIndex;
            }

            public override string ToString()
            {
                return $"#{Index} \"{Name}\" Package=#{PackageIndex}";
            }
        }

        /// <summary>
        /// Net record from the .TREE section, holding the index and name.
        /// </summary>
        private readonly struct Net
        {
            public int Index { get; }
            public string Name { get; }

            public Net(int index, string name)
            {
                Index = index;
                Name = name;
            }

            public override string ToString()
            {
                return $"#{Index} \"{Name}\"";
            }
        }

        /// <summary>
        /// Component record holding the reference, the part index and one net index per package
        /// pin, in pin order.
        /// </summary>
        private readonly struct Component
        {
            public string Reference { get; }
            public int PartIndex { get; }
            public List<int> Nets { get; }

            public Component(string reference, int partIndex, List<int> nets)
            {
                Reference = reference;
                PartIndex = partIndex;
                Nets = nets;
            }

            public override string ToString()
            {
                return $"{Reference} Part=#{PartIndex} Pins={Nets.Count}";
            }
        }
    }
}

/*
 * Reads a block-structured netlist. A line such as "NET {" opens a section and a lone "}" closes
 * it. Inside DEFINITION, NET, GROUND and POWER sections, each entry has the form "key: a, b, c;"
 * and may run over several lines. Text is collected in valueBuilder until a trailing semicolon. It
 * is then split on commas and passed to the section's processor: DEFINITION entries give a key and
 * a list of references, and the net sections give a net name and a list of "ref(pin)" items. Lines
 * in any other section are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class LordaliaCcfImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            string line;
            string keyword = null;
            var valueBuilder = new StringBuilder();
            // Stays null outside a recognised section, so lines there are dropped until the next
            // section header.
            EntryProcessor keywordProcessor = null;

            input.SkipBlankLines = true;

            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();

                if ("}" == line)
                {
                    keywordProcessor = null;
                    continue;
                }

                // For example, "POWER {" gives group 1 "POWER". A line with anything after the
                // brace does not match.
                var match = Regex.Match(line, @"^(\S+)\s*\{$");

                if (match.Success)
                {
                    switch (match.Groups[1].Value)
                    {
                    case "DEFINITION":
                        keywordProcessor = new EntryProcessor(ProcessDefinition);
                        break;
                    case "NET":
                    case "GROUND":
                    case "POWER":
                        keywordProcessor = new EntryProcessor(ProcessNet);
                        break;
                    default:
                        keywordProcessor = null;
                        break;
                    }

                    continue;
                }

                if (null == keywordProcessor)
                {
                    continue;
                }

                // A null keyword means a new entry starts here. For example, "VCC: U1(14), U2("
                // gives keyword "VCC" and starts the value with "U1(14), U2(".
                if (null == keyword)
                {
                    (keyword, line) = RequireMatch(line, @"^(\S+)\s*:\s*(.*)$");
                    valueBuilder.Length = 0;
                    valueBuilder.Append(line);
                }
                else
                {
                    // A continuation line must not contain a colon, because a new entry cannot
                    // start before the current one has ended with ';'.
                    if (line.IndexOf(':') >= 0)
                    {
                        throw new NetListImportException(input);
                    }

                    valueBuilder.Append(line);
                }

                // The builder may be empty here when a key line ends right after the colon, so
                // the entry then continues on the following lines.
                if (valueBuilder.Length > 0 && valueBuilder[valueBuilder.Length - 1] == ';')
                {
                    // Remove trailing ;
                    valueBuilder.Length -= 1;

                    try
                    {
                        // For example, "U1(14), U2(7)" becomes "U1(14)" and "U2(7)", with
                        // surrounding spaces trimmed.
                        var vals = valueBuilder.ToString().Split(',').Select(elem => elem.Trim());

                        keywordProcessor(keyword, vals);
                    }
                    catch (ParseException e)
                    {
                        // Rethrown with the reader, so the error is tied to the current input
                        // position.
                        throw new NetListImportException(input, e.Message);
                    }

                    // Cleared only once the entry is complete, so the next line starts a new key.
                    keyword = null;
                    valueBuilder.Length = 0;
                }
            }
        }

        private delegate void EntryProcessor(string name, IEnumerable<string> elements);

        private void ProcessDefinition(string name, IEnumerable<string> elements)
        {
            // For example, "R0603: R1, R2;" calls GetComponent for R1 and for R2, each with
            // "R0603" as the second argument.
            foreach (string cptRef in elements)
            {
                GetComponent(cptRef, name);
            }
        }

        private void ProcessNet(string name, IEnumerable<string> elements)
        {
            var net = GetNet(name);

            foreach (var el in elements)
            {
                // For example, "U1(14)" gives component "U1" and pin "14".
                var (cpt, pin) = RequireMatch(el, @"(\S+)\((\S+)\)");
                CreatePin(net, cpt, pin);
            }
        }
    }
}

/*
 * Reads a line netlist in which each line has the form "TYPE: rest". Comment lines starting with
 * '#' and blank lines are dropped. A line without a type prefix throws, and unknown types are
 * ignored. NET lines give a quoted net name followed by "a-b" pin tokens, and PIN lines give
 * tokens for not-connected pins. A COMP line opens a component whose following Property lines fill
 * a BOM builder. That builder is flushed to BomBuilder when the next COMP line starts and once
 * more at end of file.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class XpeditionUnknownImporter : ImporterBase
    {
        /// <summary>
        /// References already opened. A repeated COMP line clears the current component, so its
        /// properties are dropped and the first BOM stays.
        /// </summary>
        private readonly HashSet<string> m_seenComponents = new HashSet<string>();

        /// <summary>
        /// Set together by ProcessComponent and cleared together by
        /// SetCurrentComponentBomIfNecessary.
        /// </summary>
        private NCComponent m_curComp = null;
        private ComponentBomData.Builder m_curCompBom = null;

        private static readonly Regex m_netRegex = new Regex("^'(?<net>\\S+)' (?<pins>.*)");

        /// <summary>
        /// Same shape as the net line, but the quoted name is not captured.
        /// </summary>
        private static readonly Regex m_unconnectedRegex = new Regex("^'\\S+' (?<pins>.*)");

        /// <summary>
        /// The first quoted field is skipped. For example, "'RES' 'R1'" gives ref "R1".
        /// </summary>
        private static readonly Regex m_compRegex = new Regex("^'\\S+?' '(?<ref>.*?)'");

        /// <summary>
        /// The value is greedy up to the last quote. For example, "'Value'='10k'" gives name
        /// "Value" and value "10k".
        /// </summary>
        private static readonly Regex m_propertyRegex = new Regex("^'(?<name>.*?)'='(?<value>.*)'");

        //                               1       2
        private static readonly Regex m_pinRegex = new Regex(@"(\S+)-(\S+)");

        public override bool IsBomCapable => true;

        protected override void Parse(LineStreamReader input)
        {
            var tokeniser = new Regex("^(?<type>\\S+)\\s*:\\s*(?<rest>.*)");

            input.SkipBlankLines = true;
            input.CommentPattern = new Regex("^#.*");

            foreach (string line in input.ReadAllLines())
            {
                var match = tokeniser.Match(line);
                if (!match.Success)
                {
                    throw new NetListImportException(input);
                }

                string rest = match.Groups["rest"].Value.Trim();

                switch (match.Groups["type"].Value)
                {
                case "NET":
                    ProcessNet(input, rest);
                    break;
                case "PIN":
                    ProcessNotConnectedPins(input, rest);
                    break;
                case "COMP":
                    // Finish the processing on the previous component.
                    SetCurrentComponentBomIfNecessary();
                    ProcessComponent(input, rest);
                    break;
                case "Property":
                    ProcessProperty(rest);
                    break;
                }
            }


            // Process the last component in the file.
            SetCurrentComponentBomIfNecessary();
        }

        private void ProcessNet(LineStreamReader input, string line)
        {
            var match = m_netRegex.Match(line);
            if (!match.Success)
            {
                throw new NetListImportException(input);
            }

            var net = GetNet(match.Groups["net"].Value);

            // Each token's two halves are passed to CreatePin in the order the regex captured
            // them, and the resulting pin is then added to the net.
            foreach (var (pinName, cptRef) in ProcessPins(input, match.Groups["pins"].Value))
            {
                var pin = CreatePin(pinName, cptRef);
                AddPinToNet(net, pin);
            }
        }

        private void ProcessNotConnectedPins(LineStreamReader input, string line)
        {
            var match = m_unconnectedRegex.Match(line);
            if (!match.Success)
            {
                throw new NetListImportException(input);
            }

            foreach (var (pinName, cptRef) in ProcessPins(input, match.Groups["pins"].Value))
            {
                CreateNotConnectedPin(pinName, cptRef);
            }
        }

        private IEnumerable<(string, string)> ProcessPins(LineStreamReader input, string pinString)
        {
            // The split is on single spaces, so a double space makes an empty token. The empty
            // token fails the pin regex and throws.
            foreach (var pinToken in pinString.Trim().Split(' '))
            {
                var pinMatch = m_pinRegex.Match(pinToken);

                if (!pinMatch.Success)
                {
                    throw new NetListImportException(input);
                }

                // For example, "U1-7" yields ("U1", "7"). The first group is greedy, so "J1-A-3"
                // yields ("J1-A", "3").
                yield return (pinMatch.Groups[1].Value, pinMatch.Groups[2].Value);
            }
        }

        private void ProcessComponent(LineStreamReader input, string line)
        {
            var match = m_compRegex.Match(line);
            if (!match.Success)
            {
                throw new NetListImportException(input);
            }

            var currentName = match.Groups["ref"].Value;

            // Opening the same reference again would replace its earlier BOM data, so repeats are
            // set aside instead.
            if (m_seenComponents.Contains(currentName))
            {
                m_curComp = null;
                return;
            }

            m_curComp = GetComponent(currentName);
            m_curCompBom = new ComponentBomData.Builder();
            m_seenComponents.Add(currentName);
        }

        private void SetCurrentComponentBomIfNecessary()
        {
            if (null == m_curComp || null == m_curCompBom) { return; }

            // Stored under the component's reference. Both fields are then cleared so a second
            // flush does nothing.
            BomBuilder[m_curComp.Reference] = m_curCompBom.Build();
            m_curComp = null;
            m_curCompBom = null;
        }

        private void ProcessProperty(string line)
        {
            var match = m_propertyRegex.Match(line);

            // Property lines that do not match, or that come before any COMP line or after a
            // repeated one, are ignored.
            if (!match.Success || null == m_curComp)
            {
                return;
            }

            string propName = match.Groups["name"].Value;
            string val = match.Groups["value"].Value.Trim();

            // Blank values add nothing to the BOM.
            if (val.Length <= 0) return;

            if ("Value" == propName)
            {
                m_curCompBom.AddValue(val);
            }
            else if ("Description" == propName)
            {
                m_curCompBom.AddDescription(val);
            }
            else
            {
                // Any name other than Value or Description is looked up through BomFields.
                m_curCompBom.Add(BomFields[propName], val);
            }
        }
    }
}

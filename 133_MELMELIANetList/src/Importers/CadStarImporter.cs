using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    /// <summary>
    /// Parses CADSTAR nets; lines before the first Net header are scanned for BOM part values,
    /// which are applied to components after all nets are read.
    /// </summary>
    internal class CadStarImporter : ImporterBase
    {
        public override bool IsBomCapable => true;

        protected override void Parse(IO.LineStreamReader inputStream)
        {
            string line;
            NCNet net = null;
            Dictionary<string, string> refdesValues = new Dictionary<string, string>();

            inputStream.SkipBlankLines = true;
            while ((line = inputStream.ReadLine()) != null)
            {
                var match = Regex.Match(line, @"^Net\s+(\d+)\s*:\s*(.*?)\s*$");
                if (match.Success)
                {
                    var (netNumber, netNameString) = match;
                    string netNumberString = netNumber;
                    string netName = netNameString;

                    // For example net 42 with no name becomes "00000042".
                    if (netName.Length == 0)
                    {
                        // Unnamed nets are given an 8-digit name equal to their net number
                        netName = string.Format(CultureInfo.InvariantCulture, "{0:d8}", Convert.ToInt32(netNumberString, CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        // Replace any spaces in net names with underscores
                        netName = netName.Replace(' ', '_');
                    }

                    net = GetNet(netName);
                }
                else if (net == null)
                {
                    // If not parsing a net, then check whether or not the line might describe a BOM part value for a component.
                    // These BOM values become part n 'named properties' which are appended to the end of each line, at index 31 onwards.
                    // For the first line describing a particular component, these named properties describe/override the component type.
                    if (line.Length >= 32)
                    {
                        // BOM data starts at column 31, so shorter lines carry none; the first
                        // non-empty value per refdes wins.
                        line = line.Substring(31, line.Length - 31);
                        var match2 = Regex.Match(line, @"^ (\S+) \s* (.*?) \s* $", RegexOptions.IgnorePatternWhitespace);
                        if (match2.Success)
                        {
                            var (refdes, partValue) = match2;
                            string partRef = refdes;
                            string value = partValue;
                            if (value.Length > 0 && !refdesValues.ContainsKey(partRef))
                            {
                                refdesValues[partRef] = value;
                            }
                        }
                    }
                }
                else
                {
                    // Remove key/value pairs enclosed within { }
                    line = Regex.Replace(line, @"\{.*?\}", string.Empty);

                    // Split the remaining line into fields, delimited by each contiguous block of whitespace
                    string[] fields = Regex.Split(line.Trim(), @"\s+");
                    // Pins are only recognised once a net header has been seen; until then every
                    // line is treated as possible BOM data.
                    int length = fields.Length;
                    // Fields are alternating components/refdes and pins
                    if (length % 2 != 0)
                    {
                        throw new NetListImportException(inputStream);
                    }

                    for (int i = 0; i < length; i += 2)
                    {
                        string component = fields[i];
                        string pin = fields[i + 1];

                        // Remove any trailing '-' character after the component names (annoying, but some exist in the wild)
                        var match2 = Regex.Match(component, @"^(\S+)-$");
                        if (match2.Success)
                        {
                            component = match2.Groups[1].Value;
                        }

                        // There are two types of pin refdes.
                        // 1) package pin name
                        // 2) schematic pin name, which in general should not be used.
                        // Where both types of name exist, they are delimited with a '/' character.
                        // The two names are in general the same, with the exception of unused gates. E.g. '17/*'.
                        // In this case we want to use the package pin name '17'.
                        var match3 = Regex.Match(pin, @"(\S+)\/(\S+)");
                        if (match3.Success)
                        {
                            var (pinName, _) = match3;
                            pin = pinName;
                        }

                        CreatePin(net, component, pin);
                    }
                }
            }

            // Values are only applied to components that ended up with pins, since components are
            // created by CreatePin here.
            foreach (var component in Board.Components)
            {
                if (refdesValues.TryGetValue(component.Reference, out string value))
                {
                    SetBom(component, value, null);
                }
            }
        }
    }
}

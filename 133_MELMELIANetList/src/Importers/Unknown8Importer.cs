/*
 * Reads a text netlist made of a components section followed by a signals section, skipping the
 * components entirely and turning each signal record into a net with its pins. Each record is a
 * net name, whitespace, then comma-separated REF-PIN entries, and a record whose line ends with a
 * comma carries on to the next line. Reading stops at the next line starting with "% " or at end
 * of input.
 */
using System;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class Unknown8Importer : ImporterBase
    {
        private static readonly char[] PinSeparators = { ',' };

        protected override void Parse(LineStreamReader input)
        {
            if (input.ReadLine()?.StartsWith("% COMPONENTS") != true)
            {
                throw new LineParseException(input);
            }

            // Skip over $COMPONENTS section
            if (input.Scan(@"^% SIGNALS") == null)
            {
                throw new LineParseException(input, "Failed to find SIGNALS section");
            }

            string line;
            // TrimEnd lets a trailing comma followed by spaces still count as a continuation.
            while ((line = input.ReadLine()?.TrimEnd()) != null)
            {
                if (line.StartsWith("% "))
                {
                    return;
                }

                while (line.EndsWith(","))
                {
                    string nextLine = input.ReadLine() ?? throw new LineParseException(input, "Unexpected end of file");
                    line += nextLine.Trim();
                }

                var (name, rest) = RequireMatch(line, @"^(\S+)\s+(.*)");

                NCNet net = GetNet(name);

                // Select is lazy, so a malformed entry throws only when it is reached, after the
                // earlier pins of the same net have been created.
                foreach ((string reference, string pinNumber) in rest.Split(PinSeparators)
                    .Select(pin =>
                    {
                        // Splits at the first dash: "U1-14" gives U1 and 14, "R1-A-2" gives R1 and
                        // A-2. An entry with no dash, or a dash at the start or end, is rejected.
                        int sep = pin.IndexOf('-');
                        if (sep <= 0 || sep >= pin.Length - 1)
                        {
                            throw new LineParseException(input);
                        }

                        return (
                            reference: pin.Substring(0, sep),
                            pinNumber: pin.Substring(sep + 1, pin.Length - (sep + 1))
                        );
                    })
                )
                {
                    CreatePin(net, reference, pinNumber);
                }
            }
        }
    }
}

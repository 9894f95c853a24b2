/*
 * Reads a comma-separated netlist with a fixed header and one net per row: the net name first,
 * then REF.PIN entries. A row with an empty net name lists unconnected pins.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownNetRefDesImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            string line = input.ReadLine();
            if (line?.StartsWith("Net Name,RefDes.PinNum List") != true)
            {
                throw new NetListImportException(input, "Missing header");
            }

            var sep = new char[] { ',' };

            while ((line = input.ReadLine()) != null)
            {
                string[] parts = line.Split(sep);
                // Each row needs a name field and at least one pin field.
                if (parts.Length < 2)
                {
                    throw new NetListImportException(input);
                }

                // For example, ",U1.5,U2.7" marks U1 pin 5 and U2 pin 7 as not connected.
                if (parts[0].Length == 0)
                {
                    foreach ((string refDes, string pinNum) in SplitPins(parts))
                    {
                        CreateNotConnectedPin(refDes, pinNum);
                    }
                }
                else
                {
                    var net = GetNet(parts[0]);

                    foreach ((string refDes, string pinNum) in SplitPins(parts))
                    {
                        CreatePin(net, refDes, pinNum);
                    }
                }
            }

            (string refDes, string pinNum) SplitPin(string pinRef)
            {
                // Splits at the first dot: "U1.A.3" gives U1 and A.3. No dot, or a dot at the
                // start or end, throws, and a trailing comma in the row gives an empty entry that
                // is rejected the same way.
                int pos = pinRef.IndexOf('.');
                if (pos <= 0 || pos == pinRef.Length - 1)
                {
                    throw new NetListImportException(input, $"Invalid pin: '{pinRef}'.");
                }

                return (refDes: pinRef.Substring(0, pos), pinNum: pinRef.Substring(pos + 1, pinRef.Length - pos - 1));
            }

            IEnumerable<(string refDes, string pinNum)> SplitPins(string[] pinParts)
            {
                // The sequence is lazy, so pins before a bad entry are already created when it
                // throws.
                return pinParts.Skip(1).Select(SplitPin);
            }
        }
    }
}

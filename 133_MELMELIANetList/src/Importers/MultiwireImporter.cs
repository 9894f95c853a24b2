/*
 * Reads fixed-width records until a line reading -1. Each record must be exactly 50 characters:
 * the net name fills the first 18 columns, and the rest holds a reference and a pin number
 * separated by whitespace.
 */
using System;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class MultiwireImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            string line;
            var charArray = new[] { ' ' };

            while ((line = input.ReadLine()) != null)
            {
                if (line == "-1")
                {
                    break;
                }

                if (line.Length != 50)
                {
                    throw new NetListImportException(input);
                }

                var netName = line.Substring(0, 18).TrimEnd();
                // The part after the name column must hold exactly two non-empty tokens.
                var (cptRef, pinNum) = RequireMatch(line.Substring(18, line.Length - 18), @"^(\S+)\s+(\S+)$");

                var net = GetNet(netName);

                CreatePin(net, cptRef, pinNum);
            }
        }
    }
}

/*
 * Reads lines of the form NET name ref-pin ref-pin ... and adds every listed pin to the named net.
 * The reader removes blank lines and comments first.
 */
using System;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class MentorNetsImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;
            input.RemoveComments = true;
            string line;
            var charArray = new[] { ' ', '\t' };

            while ((line = input.ReadLine()) != null)
            {
                var (netName, rest) = RequireMatch(line, @"^NET\s+(\S+)\s+(.*)$");

                // A name starting with a single quote loses its first and last characters, so
                // 'VCC' becomes VCC. A quoted name of two characters or fewer is rejected.
                if (netName.StartsWith("'", StringComparison.Ordinal))
                {
                    if (netName.Length <= 2)
                    {
                        throw new NetListImportException(input, "Invalid net name: {0}", netName);
                    }
                    netName = netName.Substring(1, netName.Length - 1 - 1);
                }

                var net = GetNet(netName);

                var components = rest.Split(charArray, StringSplitOptions.RemoveEmptyEntries);
                foreach (var component in components)
                {
                    // The greedy first group splits at the last '-', so R-1-2 gives reference R-1
                    // and pin 2.
                    var (cptRef, pinNum) = RequireMatch(component, @"^(\S+)-(\S+)$");
                    CreatePin(net, cptRef, pinNum);
                }
            }
        }
    }
}

/*
 * Reads records of the form "name NET REF PIN [-]". A trailing "-" means the net continues on the
 * next indented line, "REF PIN [-]", and each such line again ends in "-" when more pins follow. A
 * null currentNet means the next line must be a name record, and other lines are ignored in that
 * state.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
    internal class VutraxImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            string line;
            NCNet currentNet = null;
            input.SkipBlankLines = true;

            while ((line = input.ReadLine()) != null)
            {
                if (null == currentNet)
                {
                    var match = Regex.Match(line, @"^name\s+(\S+)\s+(\S+)\s+(\S+)(.*)");
                    if (match.Success)
                    {
                        var (sNetName, compRef, pinNum, suffix) = match;

                        // An "N/C" net marks the pin as not connected. Because currentNet stays
                        // null, a "-" after it starts no continuation.
                        if ("N/C" == sNetName)
                        {
                            currentNet = null;
                            CreateNotConnectedPin(compRef, pinNum);
                        }
                        else
                        {
                            currentNet = GetNet(sNetName);
                            CreatePin(currentNet, compRef, pinNum);
                        }

                        // The suffix is the rest of the line. For example, "name GND U1 7 -"
                        // leaves " -", which keeps the net open. Any other suffix, including an
                        // empty one, ends it.
                        if ("-" != suffix.Trim())
                        {
                            currentNet = null;
                        }
                    }
                }
                else
                {
                    var (compRef, pinNum, suffix) = RequireMatch(line, @"^\s+(\S+)\s+(\S+)(\s+-)?");
                    CreatePin(currentNet, compRef, pinNum);

                    // With no trailing "-", this line is the net's last pin.
                    if ("-" != suffix.Trim())
                    {
                        currentNet = null;
                    }
                }
            }
        }
    }
}

using System;
using MELMELIA.IO;
using MELMELIA.Common;

namespace MELMELIA.NetList.Importers
{
    /// <summary>
    /// Imports Allegro .rpt files.
    /// See "Design_Entry_HDL_Flow_User_Guide" PDF for a description of the .rpt files.
    /// </summary>
    /// <remarks>
    /// This only imports the nets at the moment.
    /// </remarks>
    internal class AllegroReportImporter : ImporterBase
    {
        #region ImporterBase Members

        ///<inheritdoc />
        protected override void Parse(LineStreamReader input)
        {
            // Blank lines are returned as lines, so a blank line after the header will fail the
            // net-line pattern.
            input.SkipBlankLines = false;

            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Everything before the "Net Name,Net Pins" header is ignored. Every line after it
                // must be "net,pins".
                if (line.StartsWith("Net Name,Net Pins"))
                    break;
            }

            if (line == null)
                throw new NetListImportException(input, "Could not find nets header line");

            char[] space = { ' ' };

            while ((line = input.ReadLine()) != null)
            {
                var (netName, pinList) = RequireMatch(line, @"^(\S+?),(.*)");
                var net = GetNet(netName);

                string[] pins = pinList.Trim().Split(space, StringSplitOptions.RemoveEmptyEntries);
                foreach (string pin in pins)
                {
                    // Each pin is "comp.pin", split at the last '.' because the first group is
                    // greedy.
                    var (compRef, pinNum) = RequireMatch(pin, @"^(\S+)\.(\S+)$");
                    CreatePin(net, compRef, pinNum);
                }
            }
        }
        #endregion
    }
}

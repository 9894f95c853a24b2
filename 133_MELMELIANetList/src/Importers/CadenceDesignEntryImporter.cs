/*
 * Reads a comma-separated netlist that must open with a :CADFILEINFO line and contain a :NETLIST
 * section. Every line after that, up to :ENDNETLIST or the end of the file if that marker is
 * missing, names one connection.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    /// <summary>
    /// Imports data from a Cadence Design Entry file
    /// (see SPB16.0_Spd-Rel03_Ice0x_Rel02_Pspice_Flow_UserGuide.pdf,
    /// section 9.2.3)
    /// </summary>
    internal class CadenceDesignEntryImporter : ImporterBase
    {
        #region ImporterBase Members

        ///<inheritdoc/>
        protected override void Parse(LineStreamReader input)
        {
            input.SkipBlankLines = true;

            string line = input.ReadLine()!;
            if (line == null || !line.StartsWith(":CADFILEINFO", StringComparison.Ordinal))
                throw new NetListImportException(input, "Missing header line");

            while ((line = input.ReadLine()) != null)
            {
                if (line.StartsWith(":NETLIST", StringComparison.Ordinal))
                    break;
            }
            if (line == null)
                throw new NetListImportException(input, "No 'NETLIST' section found");

            while ((line = input.ReadLine()) != null)
            {
                if (line.StartsWith(":ENDNETLIST", StringComparison.Ordinal))
                    break;

                // Commas and the whitespace around them separate fields, and the first field is
                // not used. Example: "1, GND, U1, 7" connects pin 7 of U1 to net GND.
                string[] fields = Regex.Split(line, @"\s*,\s*");
                if (fields.Length < 4)
                    throw new NetListImportException(input);

                // The net is created before the via test, so a net whose only entries are vias
                // still exists.
                var net = GetNet(fields[1]);
                string compRef = fields[2];

                // Vias are labelled as "VIA1", "VIA<something>" and are skipped.
                if (!Regex.IsMatch(compRef, @"^VIA\d+$"))
                    CreatePin(net, compRef, fields[3]);
            }
        }

        #endregion
    }
}

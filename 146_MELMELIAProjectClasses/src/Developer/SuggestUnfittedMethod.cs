using System.Collections.Generic;

namespace MELMELIA.ProjectClasses.Developer
{
    /// <summary>
    /// Bitmask values to determine what unfitted detection methods 
    /// to use when suggesting new unfitted devices
    /// </summary>
    [System.Flags]
    public enum SuggestUnfittedMethod
    {
        /// <summary>
        /// Zero selects no method, and HasMethod with None always returns false because the mask is
        /// empty.
        /// </summary>
        None = 0,
        Filters                  = 0b00000001,   //Match keywords in the device note
        Unfitted                 = 0b00000010,   //Devices marked with "Unfitted" as the fitment
        MissingFromNetlistBom    = 0b00000100,   //Devices that are missing from the netlist BOM
        MissingFromBomFile       = 0b00001000,   //Devices that are missing from the BOM file
        MissingFromSchematic     = 0b00010000,   //Devices that have been omitted from the schematic

        /// <summary>
        /// Default method set for the 'Suggest Unfitted' box
        /// </summary>
        Default = Filters | Unfitted | MissingFromBomFile,

        /// <summary>
        /// Devices missing from the BOM file or the schematic
        /// </summary>
        Missing = MissingFromBomFile | MissingFromSchematic,

        /// <summary>
        /// Complete set of available options, using all sources we can think of.
        /// </summary>
        All = Filters | Unfitted | MissingFromNetlistBom | Missing
    }

    /// <summary>
    /// Helpers that turn a SuggestUnfittedMethod mask into concrete checks.
    /// </summary>
    public static class SuggestUnfittedMethodExtensions
    {
        /// <summary>
        /// Return an array of sources to check which devices are missing
        /// </summary>
        public static BomSourceType[] GetSourcesToCheckForMissingDevices(this SuggestUnfittedMethod chosenMethods)
        {
            // Capacity 3 matches the three "missing from" flags below; other flags add no source.
            List<BomSourceType> sources = new List<BomSourceType>(3);

            // Sources are added in a fixed order (BOM file, netlist, schematic), whatever the
            // order of the chosen flags.
            if (chosenMethods.HasMethod(SuggestUnfittedMethod.MissingFromBomFile))
                sources.Add(BomSourceType.BomFile);

            if (chosenMethods.HasMethod(SuggestUnfittedMethod.MissingFromNetlistBom))
                sources.Add(BomSourceType.Netlist);

            if (chosenMethods.HasMethod(SuggestUnfittedMethod.MissingFromSchematic))
                sources.Add(BomSourceType.Schematic);

            return sources.ToArray();
        }

        /// <summary>
        /// Determine if the chosen methods has this method enabled
        /// </summary>
        public static bool HasMethod(this SuggestUnfittedMethod methodToCheck, SuggestUnfittedMethod toFind)
        {
            // True if any bit of toFind is set, so a combined mask such as Missing matches when
            // only one of its flags is chosen.
            return ((methodToCheck & toFind) != 0);
        }
    }
}

namespace MELMELIA.ProjectClasses.Variants
{
    using System.Collections.Generic;
    using System.Linq;
    using ProjectClasses;
    using ProjectClasses.Logic;

    using ProjectClasses.BuildVariants;

    /// <summary>
    /// Provides extension methods on <see cref="Board"/>.
    /// </summary>
    public static class BoardExtensions
    {
        /// <summary>
        /// Get all the JTAG devices from this board and its variants.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns>An enumeration of all JTAG devices.</returns>
        public static IEnumerable<JtagDeviceBase> GetRootAndVariantJtagDevices(this Board board)
        {
            // Variant devices are appended after the board's own devices with no de-duplication,
            // so a device present in both appears twice.
            IEnumerable<JtagDeviceBase> variantDevices = board.Variants.SelectMany(
                v => v.Variations.JtagDeviceVariations.Select(a => a.Device));

            return board.JtagDevices.Concat(variantDevices);
        }

        /// <summary>
        /// Get all the test devices from this board and its variants.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns>An enumeration of all test devices.</returns>
        public static IEnumerable<TestDevice> GetRootAndVariantTestDevices(this Board board)
        {
            IEnumerable<TestDevice> variantDevices = board.Variants.SelectMany(
                v => v.Variations.TestDeviceVariations.Select(tdv => tdv.Device));

            return board.TestDevices.Concat(variantDevices);
        }

        /// <summary>
        /// Get all the logic devices from this board and its variants.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns>An enumeration of all logic devices.</returns>
        public static IEnumerable<LogicDevice> GetRootAndVariantLogicDevices(this Board board)
        {
            IEnumerable<LogicDevice> variantDevices = board.Variants.SelectMany(
                v => v.Variations.LogicDeviceVariations.Select(tdv => tdv.Device));

            return board.LogicDevices.Concat(variantDevices);
        }

        /// <summary>
        /// Gets all pin-connection entries from this board and its variants, with the board's own
        /// connections first.
        /// </summary>
        public static IEnumerable<ConnectPDD> GetRootAndVariantPddConnections(this Board board)
        {
            IEnumerable<ConnectPDD> variantConnections = board.Variants.SelectMany(
                v => v.Variations.ConnectionVariations.Select(cv => cv.Connection).OfType<ConnectPDD>());

            return board.PDDConnections.Concat(variantConnections);
        }

        /// <summary>
        /// Get all the Bsdl files from this board and its variants.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns>An enumeration of all Bsdl files.</returns>
        public static IEnumerable<MelmeliaFile> GetRootAndVariantBsdlFiles(this Board board)
        {
            // Every BSDL file of every JTAG device is returned, root devices first, with no
            // de-duplication.
            return board.GetRootAndVariantJtagDevices().SelectMany(jd => jd.AllBsdlFiles);
        }

        /// <summary>
        /// Get all the BOM files from this board and its variants.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns>An enumeration of all BOM files.</returns>
        public static IEnumerable<MelmeliaFile> GetRootAndVariantBomFiles(this Board board)
        {
            // A missing root BOM is skipped, and so is any variant without a current BOM source or
            // file.
            if (board.BomFile != null)
            {
                yield return board.BomFile;
            }
            foreach (MelmeliaFile bomFile in board.Variants.Select(v => v.BomParameters.CurrentBomFileSource?.File).Where(f => f != null))
            {
                yield return bomFile;
            }
        }

        /// <summary>
        /// Get all the Schematic files from this board and its variants.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns>An enumeration of all Schematic files.</returns>
        public static IEnumerable<SchematicFile> GetRootAndVariantSchematicFiles(this Board board)
        {
            IEnumerable<SchematicFile> variantFiles = board.Variants.SelectMany(v => v.SchematicFiles);

            return board.Schematics.Concat(variantFiles);
        }

        /// <summary>
        /// Get all the MCD files from this board and its variants.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns>An enumeration of all MCD files.</returns>
        public static IEnumerable<McdFile> GetRootAndVariantMcdFiles(this Board board)
        {
            // Only MulticoreDevice entries have MCD files; other JTAG devices are left out.
            IEnumerable<McdFile> variantMcdFiles = board.Variants.SelectMany(
                v => v.Variations.JtagDeviceVariations.Select(jd => jd.Device).OfType<MulticoreDevice>().Select(d => d.File));

            return board.JtagDevices.OfType<MulticoreDevice>().Select(d => d.File).Concat(variantMcdFiles);
        }
    }
}

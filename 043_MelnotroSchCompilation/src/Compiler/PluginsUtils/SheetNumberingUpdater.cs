using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.Compilation.Compiler.PluginsUtils
{
    /// <summary>
    /// Writes the resolver's current and total sheet numbers into each numbered schematic.
    /// </summary>
    public class SheetNumberingUpdater
    {
        #region Private Members

        private readonly ISheetNumberingResolver resolver;
        private readonly IUpdateSchematicData updater;

        private SheetNumberingUpdater(ISheetNumberingResolver resolver, IUpdateSchematicData updater)
        {
            this.resolver = resolver;
            this.updater = updater;
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Updates sheet numbers for the current project structure.
        /// Replaces both the current and total sheet numbers.
        /// </summary>
        /// <param name="resolver">Resolver used for gathering information regarding sheet numbers.</param>
        /// <param name="updater">The updater object for updating the compilation object data.</param>
        /// <scope>Methods from Melnotro.Sch.Core</scope>
        public static void UpdateSheetNumbers(ISheetNumberingResolver resolver, IUpdateSchematicData updater)
        {
            new SheetNumberingUpdater(resolver, updater).UpdateSheetNumbers();
        }

        private void UpdateSheetNumbers()
        {
            // Same total for all sheets; schematics the resolver skipped receive no update.
            var sheetTotal = this.resolver.GetTotalSheetsNumber().ToString();

            foreach (var sheetNumbering in this.resolver.GetSheetNumbering())
            {
                this.updater.UpdateSheetNumbering(sheetNumbering.Key, sheetNumbering.Value.ToString(), sheetTotal);
            }
        }
        #endregion
    }
}

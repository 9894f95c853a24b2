/*
 * Adds one sheet entry to the sheet symbol found by id and passes the changed symbol back to
 * AddOrUpdateObject. Ids that are missing, or that are not a SheetSymbol, make Execute do nothing.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Interfaces.Data.Objects;

namespace Melnotro.Sch.Core.Commands
{
    public class AddSheetEntry: Command
    {
        private readonly SheetEntry sheetEntry;
        private readonly Layer2Id sheetSymbolId;

        public AddSheetEntry(SheetEntry sheetEntry, Layer2Id sheetSymbolId)
        {
            this.sheetEntry = sheetEntry;
            this.sheetSymbolId = sheetSymbolId;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            if (editHandler.GetObject(sheetSymbolId) is SheetSymbol sheetSymbol)
            {
                // The entry is attached before the symbol is resubmitted, so the handler receives
                // the symbol with the new entry.
                sheetSymbol.AddSheetEntry(sheetEntry);
                editHandler.AddOrUpdateObject(sheetSymbol);
            }
        }
    }
}

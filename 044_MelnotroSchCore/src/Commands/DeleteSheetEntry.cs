/*
 * Removes a sheet entry from the SheetSymbol that owns it. PinBaseDisconnect runs first, then the
 * symbol drops the entry. A missing id, or an owner that is not a SheetSymbol, leaves everything
 * unchanged.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Interfaces.Data.Enums;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteSheetEntry : Command
    {
        private readonly Layer2Id sheetEntryId;

        public DeleteSheetEntry(Layer2Id sheetEntryId)
        {
            this.sheetEntryId = sheetEntryId;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            if (editHandler.GetObject(sheetEntryId)?.OwnerObject is SheetSymbol sheetSymbol)
            {
                var disconnectEntry = new Connectivity.PinBaseDisconnect(sheetEntryId);
                disconnectEntry.Execute(editHandler);
                sheetSymbol.RemoveSheetEntry(sheetEntryId);
            }
        }
    }
}

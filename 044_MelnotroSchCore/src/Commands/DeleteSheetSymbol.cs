/*
 * Deletes a sheet symbol. SheetSymbolDisconnect runs first, then DeletePartBase, which also runs
 * PartBaseDisconnect before removing it by id. Non-SheetSymbol ids do nothing, because the base
 * call sits inside the type check.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteSheetSymbol : DeletePartBase
    {
        public DeleteSheetSymbol(Layer2Id sheetSymbolId) : base(sheetSymbolId)
        {
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(ObjectId);
            if (coreObject is SheetSymbol)
            {
                var disconnectSheetSymbol = new Connectivity.SheetSymbolDisconnect(ObjectId, Layer2Id.Empty, Layer2Id.Empty);
                disconnectSheetSymbol.Execute(editHandler);
                base.Execute(editHandler);
            }
        }
    }
}

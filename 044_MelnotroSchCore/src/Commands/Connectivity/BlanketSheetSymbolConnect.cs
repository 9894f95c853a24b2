/*
 * Links a blanket and a sheet symbol in both directions. When both ids resolve to a blanket and a
 * sheet symbol, each records the other's id, blanket first; otherwise Execute leaves the model
 * unchanged.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class BlanketSheetSymbolConnect : ConnectObjects
    {
        private readonly Layer2Id blanketId;
        private readonly Layer2Id sheetSymbolId;

        public BlanketSheetSymbolConnect(Layer2Id blanketId, Layer2Id sheetSymbolId)
        {
            this.blanketId = blanketId;
            this.sheetSymbolId = sheetSymbolId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(blanketId) is Blanket blanket) {
                if (editHandler.GetObject(sheetSymbolId) is SheetSymbol sheetSymbol) {
                    blanket.ConnectSheetSymbol(sheetSymbolId);
                    sheetSymbol.ConnectBlanket(blanketId);
                }
            }
        }
    }
}

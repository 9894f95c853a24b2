/*
 * Removes links between a blanket and its directive objects, connections and sheet symbols, and
 * has each partner drop its link back. It does this by running the partner's own disconnect
 * command with the blanket's id. With no partner id given it clears every link; with one it clears
 * only that link. The partner commands call back here with a specific id, so the two commands go
 * back and forth until a removal call reports nothing removed.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class BlanketDisconnect : DisconnectObject
    {
        private readonly Layer2Id directiveObjectId;
        private readonly Layer2Id connectionId;
        private readonly Layer2Id sheetSymbolId;

        public BlanketDisconnect(Layer2Id blanketId) : this(blanketId, Layer2Id.Empty, Layer2Id.Empty, Layer2Id.Empty)
        {
        }

        public BlanketDisconnect(Layer2Id blanketId, Layer2Id directiveObjectId, Layer2Id connectionId,
            Layer2Id sheetSymbolId) : base(blanketId)
        {
            this.directiveObjectId = directiveObjectId;
            this.connectionId = connectionId;
            this.sheetSymbolId = sheetSymbolId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(ObjectId) is Blanket blanket) {
                // All three partner ids empty, as the single-argument constructor sets them, means
                // a full disconnect. Otherwise only the first non-empty id is acted on, checked in
                // the order directive object, connection, sheet symbol, and the rest are ignored.
                if (directiveObjectId == Layer2Id.Empty && connectionId == Layer2Id.Empty &&
                    sheetSymbolId == Layer2Id.Empty) {
                    // Each bulk removal returns the ids it unlinked. Each partner command is given
                    // this blanket's id, so the partner takes its single-link branch and removes
                    // only the link back here.
                    foreach (var directiveObjectIdToDisconnect in blanket.DisconnectDirectiveObjects()) {
                        new DirectiveObjectDisconnect(directiveObjectIdToDisconnect, Layer2Id.Empty, ObjectId)
                            .Execute(editHandler);
                    }

                    foreach (var connectionIdToDisconnect in blanket.DisconnectConnections()) {
                        new ConnectionDisconnect(connectionIdToDisconnect, Layer2Id.Empty, Layer2Id.Empty, ObjectId,
                                Layer2Id.Empty)
                            .Execute(editHandler);
                    }

                    foreach (var sheetSymbolIdToDisconnect in blanket.DisconnectSheetSymbols()) {
                        new SheetSymbolDisconnect(sheetSymbolIdToDisconnect, ObjectId, Layer2Id.Empty)
                            .Execute(editHandler);
                    }
                }
                else if (directiveObjectId != Layer2Id.Empty) {
                    // The partner command is started only when this side reports the link removed,
                    // which ends the exchange with the partner's reverse call once a removal
                    // returns false.
                    if (blanket.DisconnectDirectiveObject(directiveObjectId)) {
                        new DirectiveObjectDisconnect(directiveObjectId, Layer2Id.Empty, ObjectId)
                            .Execute(editHandler);
                    }
                }
                else if (connectionId != Layer2Id.Empty) {
                    if (blanket.DisconnectConnection(connectionId)) {
                        new ConnectionDisconnect(connectionId, Layer2Id.Empty, Layer2Id.Empty, ObjectId, Layer2Id.Empty)
                            .Execute(editHandler);
                    }
                }
                else if (sheetSymbolId != Layer2Id.Empty) {
                    if (blanket.DisconnectSheetSymbol(sheetSymbolId)) {
                        new SheetSymbolDisconnect(sheetSymbolId, ObjectId, Layer2Id.Empty).Execute(editHandler);
                    }
                }
            }
        }
    }
}

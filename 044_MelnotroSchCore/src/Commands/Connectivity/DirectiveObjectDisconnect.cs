/*
 * Removes links between a directive object and its connections and blankets, and has each partner
 * drop its link back. It does this by running the partner's disconnect with this object's id. Both
 * ids empty means clear everything; otherwise the connection id takes precedence over the blanket
 * id.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class DirectiveObjectDisconnect : DisconnectObject
    {
        private readonly Layer2Id connectionId;
        private readonly Layer2Id blanketId;

        public DirectiveObjectDisconnect(Layer2Id directiveObjectId) : this(directiveObjectId, Layer2Id.Empty,
            Layer2Id.Empty)
        {
        }

        public DirectiveObjectDisconnect(Layer2Id directiveObjectId, Layer2Id connectionId, Layer2Id blanketId) : base(
            directiveObjectId)
        {
            this.connectionId = connectionId;
            this.blanketId = blanketId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(ObjectId) is DirectiveObject directiveObject) {
                // On the full path the bulk removals return the ids they unlinked. Each partner
                // command is told which directive object to drop, so it takes its single-link
                // branch.
                if (connectionId == Layer2Id.Empty && blanketId == Layer2Id.Empty) {
                    foreach (var connectionToDisconnect in directiveObject.DisconnectConnections()) {
                        new ConnectionDisconnect(connectionToDisconnect, Layer2Id.Empty, ObjectId, Layer2Id.Empty,
                                Layer2Id.Empty)
                            .Execute(editHandler);
                    }

                    foreach (var blanketIdToDisconnect in directiveObject.DisconnectBlankets()) {
                        new BlanketDisconnect(blanketIdToDisconnect, ObjectId, Layer2Id.Empty, Layer2Id.Empty)
                            .Execute(editHandler);
                    }
                }
                else if (connectionId != Layer2Id.Empty) {
                    // The partner command runs only if this side removed the link, so the
                    // partner's reverse call stops the exchange when its removal returns false.
                    if (directiveObject.DisconnectConnection(connectionId)) {
                        new ConnectionDisconnect(connectionId, Layer2Id.Empty, ObjectId, Layer2Id.Empty, Layer2Id.Empty)
                            .Execute(editHandler);
                    }
                }
                else if (blanketId != Layer2Id.Empty) {
                    if (directiveObject.DisconnectBlanket(blanketId)) {
                        new BlanketDisconnect(blanketId, ObjectId, Layer2Id.Empty, Layer2Id.Empty).Execute(editHandler);
                    }
                }
            }
        }
    }
}

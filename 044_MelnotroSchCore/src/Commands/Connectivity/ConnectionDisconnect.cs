/*
 * Removes links between a connection and its pins, directive objects, blankets and net labels,
 * then runs each partner's disconnect so the partner drops its side too. All partner ids empty
 * means clear every link. Otherwise only the first non-empty id is handled, checked in the order
 * pin, directive object, blanket, net label. Other disconnect commands here call back with one
 * partner id set.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class ConnectionDisconnect : DisconnectObject
    {
        private readonly Layer2Id pinId;
        private readonly Layer2Id directiveObjectId;
        private readonly Layer2Id blanketId;
        private readonly Layer2Id netLabelId;

        /// <summary>
        /// Single-argument form for a full disconnect; BusDisconnect reaches it through its base
        /// call.
        /// </summary>
        public ConnectionDisconnect(Layer2Id connectionId) : this(connectionId, Layer2Id.Empty, Layer2Id.Empty,
            Layer2Id.Empty, Layer2Id.Empty)
        {
        }

        public ConnectionDisconnect(Layer2Id connectionId, Layer2Id pinId, Layer2Id directiveObjectId,
            Layer2Id blanketId, Layer2Id netLabelId) : base(connectionId)
        {
            this.pinId = pinId;
            this.directiveObjectId = directiveObjectId;
            this.blanketId = blanketId;
            this.netLabelId = netLabelId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(ObjectId) is Design.Connection connection) {
                if (pinId == Layer2Id.Empty && directiveObjectId == Layer2Id.Empty && blanketId == Layer2Id.Empty &&
                    netLabelId == Layer2Id.Empty) {
                    // Pins are disconnected through the single-argument PinBaseDisconnect, which
                    // carries no connection id. The other partner commands below pass this
                    // connection's id back instead.
                    foreach (var pinIdToDisconnect in connection.DisconnectPins()) {
                        new PinBaseDisconnect(pinIdToDisconnect).Execute(editHandler);
                    }

                    foreach (var directiveObjectIdToDisconnect in connection.DisconnectDirectiveObjects()) {
                        new DirectiveObjectDisconnect(directiveObjectIdToDisconnect, ObjectId, Layer2Id.Empty)
                            .Execute(editHandler);
                    }

                    // Blankets receive this connection's id in their connection slot, so
                    // BlanketDisconnect takes its single-connection branch.
                    foreach (var blanketIdToDisconnect in connection.DisconnectBlankets()) {
                        new BlanketDisconnect(blanketIdToDisconnect, Layer2Id.Empty, ObjectId, Layer2Id.Empty)
                            .Execute(editHandler);
                    }

                    foreach (var netLabelIdToDisconnect in connection.DisconnectNetLabels()) {
                        new NetLabelDisconnect(netLabelIdToDisconnect, ObjectId).Execute(editHandler);
                    }
                }
                else if (pinId != Layer2Id.Empty) {
                    if (connection.DisconnectPin(pinId)) {
                        new PinBaseDisconnect(pinId).Execute(editHandler);
                    }
                }
                else if (directiveObjectId != Layer2Id.Empty) {
                    if (connection.DisconnectDirectiveObject(directiveObjectId)) {
                        new DirectiveObjectDisconnect(directiveObjectId, ObjectId, Layer2Id.Empty).Execute(editHandler);
                    }
                }
                else if (blanketId != Layer2Id.Empty) {
                    if (connection.DisconnectBlanket(blanketId)) {
                        new BlanketDisconnect(blanketId, Layer2Id.Empty, ObjectId, Layer2Id.Empty)
                            .Execute(editHandler);
                    }
                }
                else if (netLabelId != Layer2Id.Empty) {
                    if (connection.DisconnectNetLabel(netLabelId)) {
                        new NetLabelDisconnect(netLabelId, ObjectId).Execute(editHandler);
                    }
                }
            }
        }
    }
}

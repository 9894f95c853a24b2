/*
 * Links a blanket and a connection in both directions. Execute looks up both ids through the edit
 * handler. Only when each one resolves to the expected type does it record the connection on the
 * blanket and then the blanket on the connection.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class BlanketConnectionConnect : ConnectObjects
    {
        private readonly Layer2Id blanketId;
        private readonly Layer2Id connectionId;

        public BlanketConnectionConnect(Layer2Id blanketId, Layer2Id connectionId)
        {
            this.blanketId = blanketId;
            this.connectionId = connectionId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(blanketId) is Blanket blanket) {
                if (editHandler.GetObject(connectionId) is Connection connection) {
                    blanket.ConnectConnection(connection.Id);
                    connection.ConnectBlanket(blanketId);
                }
            }
        }
    }
}

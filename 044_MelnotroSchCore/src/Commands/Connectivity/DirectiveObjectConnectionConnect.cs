/*
 * Links a directive object and a connection in both directions. Execute resolves both ids through
 * the edit handler and acts only if they are a DirectiveObject and a Connection. The directive
 * object then records the connection, and the connection records the directive object.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class DirectiveObjectConnectionConnect : ConnectObjects
    {
        private readonly Layer2Id directiveObjectId;
        private readonly Layer2Id connectionId;

        public DirectiveObjectConnectionConnect(Layer2Id directiveObjectId, Layer2Id connectionId)
        {
            this.directiveObjectId = directiveObjectId;
            this.connectionId = connectionId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(directiveObjectId) is DirectiveObject directiveObject) {
                if (editHandler.GetObject(connectionId) is Design.Connection connection) {
                    directiveObject.ConnectConnection(connectionId);
                    connection.ConnectDirectiveObject(directiveObjectId);
                }
            }
        }
    }
}

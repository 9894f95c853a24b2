/*
 * Deletes a connection in two steps. First ConnectionDisconnect runs with the connection id and
 * four empty ids, then DeleteObject removes the connection by id. Ids that are not a Connection
 * leave the model unchanged.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteConnection: DeleteObject
    {
        public DeleteConnection(Layer2Id connectionId) : base(connectionId)
        {
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(ObjectId);
            if (coreObject is Connection)
            {
                var disconnectBlanket = new Connectivity.ConnectionDisconnect(ObjectId, Layer2Id.Empty, Layer2Id.Empty, Layer2Id.Empty, Layer2Id.Empty);
                disconnectBlanket.Execute(editHandler);
                base.Execute(editHandler);
            }
        }
    }
}

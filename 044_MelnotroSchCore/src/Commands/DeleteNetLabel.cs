/*
 * Deletes a net label by running NetLabelDisconnect with one empty id and then removing it through
 * DeleteObject. Ids that are not a NetLabel change nothing.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteNetLabel: DeleteObject
    {
        public DeleteNetLabel(Layer2Id netLabelId) : base(netLabelId)
        {
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(ObjectId);
            if (coreObject is NetLabel)
            {
                var disconnectNetLabel = new Connectivity.NetLabelDisconnect(ObjectId, Layer2Id.Empty);
                disconnectNetLabel.Execute(editHandler);
                base.Execute(editHandler);
            }
        }
    }
}

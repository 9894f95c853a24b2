/*
 * Deletes a directive object in two steps. First DirectiveObjectDisconnect runs with its id and
 * two empty ids, then DeleteObject removes it. Ids that are not a DirectiveObject are ignored, so
 * nothing is disconnected or removed.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteDirectiveObject: DeleteObject
    {
        public DeleteDirectiveObject(Layer2Id directiveObjectId) : base(directiveObjectId)
        {
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(ObjectId);
            if (coreObject is DirectiveObject)
            {
                var disconnectDirectiveObject = new Connectivity.DirectiveObjectDisconnect(ObjectId, Layer2Id.Empty, Layer2Id.Empty);
                disconnectDirectiveObject.Execute(editHandler);
                base.Execute(editHandler);
            }
        }
    }
}

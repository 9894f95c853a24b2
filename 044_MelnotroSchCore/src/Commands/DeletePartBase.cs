/*
 * Disconnects a part with PartBaseDisconnect and then deletes it by id. Unlike most deletes here,
 * it checks no type first, so it runs for whatever id it holds.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeletePartBase: DeleteObject
    {
        public DeletePartBase(Layer2Id partBaseId):base(partBaseId)
        {
            
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var disconnectPart = new Connectivity.PartBaseDisconnect(ObjectId,Layer2Id.Empty);
            disconnectPart.Execute(editHandler);
            base.Execute(editHandler);
        }
    }
}

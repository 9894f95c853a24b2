/*
 * Base delete command. It keeps the target id for subclasses in ObjectId, and Execute removes that
 * id through the edit handler with no type check and no disconnect.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteObject : Command
    {
        protected Layer2Id ObjectId { get; }

        public DeleteObject(Layer2Id objectId)
        {
            this.ObjectId = objectId;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            editHandler.DeleteObject(ObjectId);
        }
    }
}

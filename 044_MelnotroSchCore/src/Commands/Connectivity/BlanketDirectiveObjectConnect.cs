/*
 * Links a blanket and a directive object in both directions. Execute resolves both ids through the
 * edit handler. If either one is missing or of another type nothing changes; otherwise each side
 * records the other's id, blanket first.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class BlanketDirectiveObjectConnect : ConnectObjects
    {
        private readonly Layer2Id blanketId;
        private readonly Layer2Id directiveObjectId;

        public BlanketDirectiveObjectConnect(Layer2Id blanketId, Layer2Id directiveObjectId)
        {
            this.blanketId = blanketId;
            this.directiveObjectId = directiveObjectId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(blanketId) is Blanket blanket) {
                if (editHandler.GetObject(directiveObjectId) is DirectiveObject directiveObject) {
                    blanket.ConnectDirectiveObject(directiveObject.Id);
                    directiveObject.ConnectBlanket(blanketId);
                }
            }
        }
    }
}

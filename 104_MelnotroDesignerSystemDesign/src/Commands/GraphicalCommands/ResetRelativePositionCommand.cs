/*
 * Asks a relative-position provider to reset a linked property item's position. Execute and
 * Rollback make the same ResetPosition call with the same item, and the command stores no earlier
 * position.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class ResetRelativePositionCommand : CommandBase
    {
        private readonly LinkedPropertyDocumentItem linkedProperty;
        private readonly IRelativePositionProvider<LinkedPropertyDocumentItem, LinkedItemRelativePosition> provider;
        
        public ResetRelativePositionCommand(LinkedPropertyDocumentItem linkedProperty,
            IRelativePositionProvider<LinkedPropertyDocumentItem,
            LinkedItemRelativePosition> provider)
        {
            this.linkedProperty = linkedProperty;
            this.provider = provider;
        }

        public override void Execute()
        {
            // The provider decides the resulting position; the command holds only the item and the
            // provider.
            provider.ResetPosition(linkedProperty);
        }

        public override void Rollback()
        {
            provider.ResetPosition(linkedProperty);
        }
    }
}

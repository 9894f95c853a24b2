/*
 * Sets a module's rectangle to a new value and can restore the old one. The old rectangle is
 * captured when the command is constructed, so build it before changing the module. Execute and
 * Rollback each assign one of the two stored rectangles.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class ChangeModuleLocationCommand : CommandBase
    {
        public ChangeModuleLocationCommand(ModuleDocumentItem item, Rect newRect)
        {
            drawingItem = item;
            newItemRect = newRect;
            oldItemRect = item.Rect;
        }

        public override void Execute()
        {
            drawingItem.Rect = newItemRect;
        }

        public override void Rollback()
        {
            drawingItem.Rect = oldItemRect;
        }

        private readonly ModuleDocumentItem drawingItem;
        private readonly Rect newItemRect;
        private readonly Rect oldItemRect;
    }
}

/*
 * Flips and rotates arrays of drawing items through a command context. Each operation has a Can
 * check that takes the same item array.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public interface IDrawingItemMoveService
    {
        void FlipByX(DrawingDocumentItem[] documentItems, ICommandContext commandContext);

        void FlipByY(DrawingDocumentItem[] documentItems, ICommandContext commandContext);

        bool CanFlipByX(DrawingDocumentItem[] documentItems);

        bool CanFlipByY(DrawingDocumentItem[] documentItems);

        bool CanRotate(DrawingDocumentItem[] documentItems);

        /// <summary>
        /// clockwise chooses the direction. Like the flips, the change is made through the supplied
        /// ICommandContext.
        /// </summary>
        void Rotate(DrawingDocumentItem[] documentItems, bool clockwise, ICommandContext commandContext);
    }
}

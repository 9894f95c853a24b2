/*
 * Offers flip and rotate of drawing items as a single MEF-exported service. The importing
 * constructor builds one flipper and one rotator and initializes each with the same
 * property-command and collision services. Every method then forwards to one of them. The
 * can-check methods take no command context, while the action methods pass their context on.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    /// <summary>
    /// MEF composes this class as the IDrawingItemMoveService implementation. Its constructor
    /// dependencies are supplied by import.
    /// </summary>
    [Export(typeof(IDrawingItemMoveService))]
    public class DrawingItemMoveService : IDrawingItemMoveService
    {
        private readonly DrawingItemFlipper flipper;
        private readonly DrawingItemRotator rotator;

        [ImportingConstructor]
        public DrawingItemMoveService([Import]IPropertyCommandService propertyCommandService,
            [Import]ICollisionService collisionService)
        {
            // Initialize is called straight after construction, so both helpers hold their
            // services before any flip or rotate call reaches them.
            flipper = new DrawingItemFlipper();
            flipper.Initialize(propertyCommandService, collisionService);

            rotator = new DrawingItemRotator();
            rotator.Initialize(propertyCommandService, collisionService);
        }

        public void FlipByX(DrawingDocumentItem[] documentItems, ICommandContext commandContext)
        {
            flipper.FlipByX(documentItems, commandContext);
        }

        public void FlipByY(DrawingDocumentItem[] documentItems, ICommandContext commandContext)
        {
            flipper.FlipByY(documentItems, commandContext);
        }

        public bool CanFlipByX(DrawingDocumentItem[] documentItems)
        {
            return flipper.CanFlipByX(documentItems);
        }

        public bool CanFlipByY(DrawingDocumentItem[] documentItems)
        {
            return flipper.CanFlipByY(documentItems);
        }

        public bool CanRotate(DrawingDocumentItem[] documentItems)
        {
            return rotator.CanRotate(documentItems);
        }

        public void Rotate(DrawingDocumentItem[] documentItems, bool clockwise, ICommandContext commandContext)
        {
            // The rotator takes the context before the direction, which is the reverse of this
            // method's parameter order.
            rotator.Rotate(documentItems, commandContext, clockwise);
        }
    }
}

/*
 * Carries a request to redraw part of the drawing: who asked, what to redraw and how far. Execute
 * and Rollback change nothing. The information is read through the properties, and whether Target
 * or LogicalTarget is set depends on which constructor was used.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class InvalidateVisualCommand : CommandBase, IInvalidateVisualCommand
    {
        public InvalidateVisualCommand(object sender, DrawingDocumentItem target, InvalidateType invalidateType)
        {
            Sender = sender;
            Target = target;
            Type = invalidateType;
        }

        /// <summary>
        /// Shortcut for redrawing just the given item, with Type set to Target.
        /// </summary>
        public InvalidateVisualCommand(object sender, DrawingDocumentItem target)
            : this(sender, target, InvalidateType.Target)
        {
        }

        /// <summary>
        /// For a logical object only Sender, LogicalTarget and Type are set; Target and ItemsType
        /// stay null.
        /// </summary>
        public InvalidateVisualCommand(object sender, BaseLogicalObject target)
        {
            Sender = sender;
            LogicalTarget = target;
            Type = InvalidateType.Target;
        }

        /// <summary>
        /// Chains to the first constructor with Type Children, then records the optional child item
        /// kind in ItemsType.
        /// </summary>
        public InvalidateVisualCommand(object sender, ItemsHostDrawingDocumentItem target, DrawingDocumentItemType? itemTypes)
            : this(sender, target, InvalidateType.Children)
        {
            ItemsType = itemTypes;
        }

        public object Sender { get; private set; }

        public DrawingDocumentItem Target { get; private set; }

        public BaseLogicalObject LogicalTarget { get; private set; }

        public InvalidateType Type { get; private set; }

        public DrawingDocumentItemType? ItemsType { get; private set; }

        public override void Execute()
        {
        }

        public override void Rollback()
        {
        }
    }
}

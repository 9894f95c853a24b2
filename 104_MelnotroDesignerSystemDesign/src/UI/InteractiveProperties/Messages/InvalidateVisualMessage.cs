/*
 * Immutable message asking for a redraw of a graphical item or a logical object, with an
 * invalidation type and an optional item-type filter.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Infrastructure.Messaging.Interfaces;

#pragma warning disable 1591

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages
{
    public class InvalidateVisualMessage : IInvalidateVisualMessage
    {
        public InvalidateVisualMessage(object sender, DrawingDocumentItem target, BaseLogicalObject logicalTarget, InvalidateType type, DrawingDocumentItemType? itemsType)
        {
            Sender = sender;
            Target = target;
            Type = type;
            ItemsType = itemsType;
            LogicalTarget = logicalTarget;
        }

        public DrawingDocumentItemType? ItemsType { get; }
        public object Sender { get; }
        public DrawingDocumentItem Target { get; }
        public BaseLogicalObject LogicalTarget { get; }
        public InvalidateType Type { get; }
        /// <summary>
        /// Through ISpecifiedMessage the target is the drawing item when set, otherwise the logical
        /// object, and null when neither is given.
        /// </summary>
        object ISpecifiedMessage.Target => Target ?? (object)LogicalTarget;
    }
}

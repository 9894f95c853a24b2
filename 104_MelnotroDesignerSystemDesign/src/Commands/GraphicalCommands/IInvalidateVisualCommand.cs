// Interface of InvalidateVisualCommand.
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public interface IInvalidateVisualCommand : Melnotro.Infrastructure.Commands.Interfaces.ICommand
    {
        object Sender { get; }
        DrawingDocumentItem Target { get; }
        BaseLogicalObject LogicalTarget { get; }
        InvalidateType Type { get; }
        DrawingDocumentItemType? ItemsType { get; }
    }
}

/*
 * Drop-target contract for document items that is also an IObservablePoint. Items enter and leave
 * the host, a drop begins and then ends or is cancelled, and two flags report whether a visual is
 * accepted or has entered.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    public interface IDragDropHost : IObservablePoint
    {
        bool IsVisualAccepted { get; }

        bool IsVisualEntered { get; }

        bool BeginDrop(DrawingDocumentItem item, bool isConnected);

        void EndDrop(DrawingDocumentItem item, bool cancel);

        bool Enter(DrawingDocumentItem item);

        void Leave(DrawingDocumentItem item);
    }
}

using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    /// <summary>
    /// The editor to delete simple primitives.
    /// </summary>
    [Export(typeof(IDrawingItemEditor))]
    public class SimplePrimitivesDeletingEditor : DrawingItemDeletionEditor<DrawingDocumentItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimplePrimitivesDeletingEditor"/> class.
        /// </summary>
        public SimplePrimitivesDeletingEditor()
            : base(DrawingDocumentItemType.Callout,
                DrawingDocumentItemType.Circle,
                DrawingDocumentItemType.FunctionalBlock,
                DrawingDocumentItemType.Line,
                DrawingDocumentItemType.Note,
                DrawingDocumentItemType.Picture,
                DrawingDocumentItemType.Text,
                DrawingDocumentItemType.Rectangle,
                DrawingDocumentItemType.PowerPort,
                DrawingDocumentItemType.Arc,
                DrawingDocumentItemType.Arc3,
                DrawingDocumentItemType.Region)
        {
        }
    }
}

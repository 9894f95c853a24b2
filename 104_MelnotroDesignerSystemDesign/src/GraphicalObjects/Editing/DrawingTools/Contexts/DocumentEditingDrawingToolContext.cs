/*
 * Tool context that remembers the document UI it was last given, together with that UI's editing
 * interface.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools.Contexts
{
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    public class DocumentEditingDrawingToolContext : DrawingToolContextBase
    {
        public DocumentEditingDrawingToolContext()
        {
            // Any IDrawingDocumentUI pushed as a source lands in Update, which refreshes both
            // properties together.
            RegisterSourceHandler<IDrawingDocumentUI>(Update);
        }

        public IDrawingDocumentEditing DocumentEditing { get; private set; }

        public IDrawingDocumentUI DocumentUI { get; private set; }

        public void Update(IDrawingDocumentUI ui)
        {
            this.DocumentUI = ui;
            this.DocumentEditing = ui.Editing;
        }
    }
}

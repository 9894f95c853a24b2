// Creation of new system-design documents (called by SystemDesignServerDocument).
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Tabs
{
    public interface IDrawingDocumentFactory
    {
        /// <summary>A new document: one standard-size sheet, the engineering defaults and line style presets.</summary>
        DrawingDocument CreateEmptyDocument();
    }

    [Export(typeof(IDrawingDocumentFactory))]
    public class DrawingDocumentFactory : IDrawingDocumentFactory
    {
        private readonly IComponentCompositionService compositionService;

        [ImportingConstructor]
        public DrawingDocumentFactory([Import] IComponentCompositionService compositionService)
        {
            this.compositionService = compositionService;
        }

        public DrawingDocument CreateEmptyDocument()
        {
            var document = new DrawingDocument(0, new LogicalDocument(0));
            var page = DrawingDocumentPage.FromStandardSize(null, PageSizingMode.StandardSize);
            page.Id = document.GenItemId();
            document.Pages.Add(page);
            var defaults = compositionService.TryResolve<IPrimitiveDefaultsService>();
            if (defaults != null)
            {
                document.DocumentOptions.LineStyleSettings = defaults.GetEngineeringDefaultsLineStyleSettings();
                defaults.ApplyEngineeringDefaultsToDocument(document);
            }
            document.IsModified = false;
            return document;
        }
    }
}

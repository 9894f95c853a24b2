/*
 * Moves drawings to and from DXF files: each call creates a new DXF service, uses the composition
 * service kept from the constructor, runs the import or export, and disposes the service when the
 * call ends.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.PcbDrawing.Contracts;

namespace Melnotro.Designer.PcbDrawing.Importers
{
    public class ImportersEntry
    {
        private IComponentCompositionService componentCompositionService;

        public ImportersEntry(IComponentCompositionService componentCompositionService)
        {
            this.componentCompositionService = componentCompositionService;
            this.componentCompositionService.SatisfyImportsOnce(this);
        }

        public void ImportFromDxf(
            string fileName,
            DrawingDocument document,
            bool silent = false)
        {
            var imp = new DxfImportingService();
            using (imp)
            {
                // The service is created with new rather than through composition, so its imports
                // are filled here, before ImportFromFile runs.
                componentCompositionService.SatisfyImportsOnce(imp);
                imp.ImportFromFile(fileName, document, silent);
            }
        }

        public void ExportToDxf(string filename, IDrawingDocumentRenderer renderer)
        {
            var exp = new DxfExportingService();
            using (exp)
            {
                var wrapper = exp.GetExportContext(componentCompositionService, renderer.Document.MeasurementSystem);

                renderer.RenderToWrapper(wrapper);
                // The wrapper is committed only after the renderer has drawn into it and before
                // the file is saved.
                wrapper.Commit();

                exp.SaveToFile(filename);
            }
        }
    }
}

/*
 * Owns the Teigha runtime, a new drawing database and a drawing context that writes entities into
 * that database, so drawing code can be exported to a DXF file. GetExportContext has to run first,
 * because it creates all three objects; SaveToFile and Dispose both use them. Dispose then
 * releases the context, the database and the runtime, in that order.
 */
using System;
using Teigha.DatabaseServices;
using Melnotro.Designer.PcbDrawing.Importers.Implementation;

namespace Melnotro.Designer.PcbDrawing.Contracts
{
    public class DxfExportingService : IDisposable
    {
        private Teigha.Runtime.Services runtimeServices;
        private Database database;
        private DxfDrawingContextWrapper export;

        public DxfDrawingContextWrapper GetExportContext(IComponentCompositionService componentCompositionService, MeasurementSystem units)
        {
            runtimeServices = new Teigha.Runtime.Services();
            this.database = new Database();
            export = new DxfDrawingContextWrapper(this.database, componentCompositionService, units);
            return export;
        }

        public void SaveToFile(string filename)
        {
            this.database.DxfOut(filename, 16, false);
        }

        public void Dispose()
        {
            export.Dispose();
            this.database.Dispose();
            runtimeServices.Dispose();
        }
    }
}

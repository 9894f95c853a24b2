/*
 * Exports the document's stackup impedance profiles to Simbeor at OutputPath, working on a clone
 * of the stackup under this exporter's dimensional preferences.
 */
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DocumentExporters
{
    public class SimbeorDocumentExporter : DocumentExporterBase
    {
        public SimbeorDocumentExporter(IStackupDocument document, string outputPath, Data.Dimensional.DimPreferences dimPreferences = null)
            : base(document, outputPath, dimPreferences)
        {
        }

        public override void Export()
        {
            Data.Dimensional.IDimPreferences defaultDimPreferences = Data.Dimensional.DimPreferences.Current;
            // DimPreferences.Current is global, so the exporter's preferences replace it only for
            // the duration of the export.
            Data.Dimensional.DimPreferences.Current = DimPreferences;
            try
            {
                (Document as IStackupDocumentInternal).CloneStackup().ExportImpedanceProfilesToSimbeor(OutputPath);
            }
            finally
            {
                // Runs even if the export throws, so the earlier preferences are always restored.
                Data.Dimensional.DimPreferences.Current = defaultDimPreferences;
            }
        }
    }
}

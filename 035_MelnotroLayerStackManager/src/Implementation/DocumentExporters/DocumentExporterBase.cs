/*
 * Base for exporters that write an IStackupDocument to a path; subclasses implement Export using
 * the dimensional preferences held here.
 */
using Melnotro.Data.Dimensional;

namespace Melnotro.LayerStackManager.Implementation.DocumentExporters
{
    public abstract class DocumentExporterBase
    {
        protected IStackupDocument Document { get; }
        protected string OutputPath { get; }
        protected DimPreferences DimPreferences { get; }

        public DocumentExporterBase(IStackupDocument document, string outputPath, DimPreferences dimPreferences = null)
        {
            Document = document;
            OutputPath = outputPath;
            // With no preferences given, falls back to as-is units with automatic precision, so
            // subclasses get a default instead of null.
            DimPreferences = dimPreferences ?? DimPreferences.CreateAsIsUnitAutoPrecisionPreferences();
        }

        public abstract void Export();


    }
}

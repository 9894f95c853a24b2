/*
 * Entry point for stack-up documents. It lists templates, hands out the data serializer and the
 * default layer schema, creates or opens documents, and exports them. Each document links back to
 * its manager through IStackupDocument.LayerStackManager.
 */
namespace Melnotro.LayerStackManager
{
    using System.Collections.Generic;
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.LayerStackManager.DataModel.Documents;
    using Melnotro.LayerStackManager.Services;

    public interface ILayerStackManager
    {
        IEnumerable<IStackupTemplate> GetStackupTemplates();
        IStackupDocumentDataSerializer GetDocumentDataSerializer();

        ITypeMetadataProvider GetDefaultLayerSchema();
        IStackupDocument CreateNewStackupDocument();
        IStackupDocument CreateNewStackupDocument(string filePath);
        IStackupDocument OpenStackupDocument(string filePath, bool isReadOnly);

        /// <summary>
        /// dimPreferences defaults to null, so callers may leave it out; format picks one of the
        /// two DocumentExportFormat values.
        /// </summary>
        void ExportDocument(IStackupDocument document, string outputPath, DocumentExportFormat format, DimPreferences dimPreferences = null);
    }
}

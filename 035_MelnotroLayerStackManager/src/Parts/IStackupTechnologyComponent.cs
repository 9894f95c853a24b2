/*
 * Declares a pluggable technology component that supplies layer schema, schema extensions,
 * stack-up templates and default materials. It also takes part in feature-set negotiation and in
 * post-processing of data changes, and it builds a services provider for each document.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Features;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Parts
{
    public interface IStackupTechnologyComponent : IComponent
    {
        /// <summary>
        /// Has the same NegotiateFeatureSet and OnFeatureSetChanged pair as
        /// IStackupDocumentServicesProvider.
        /// </summary>
        void NegotiateFeatureSet(NegotiateFeatureSetEventArgs e);
        void OnFeatureSetChanged();
        void PostProcessDataChanges(IStackupDataTransactionContext transactionContext);

        ILayerSchemaProvider LayerSchemaProvider { get; }
        ILayerSchemaExtensionProvider LayerSchemaExtensionProvider { get; }
        IStackupTemplateProvider StackupTemplateProvider { get; }
        IEntityLibrary DefaultMaterials { get; }

        IStackupDocumentServicesProvider CreateDocumentServicesProvider(IStackupDocument document);
    }
}

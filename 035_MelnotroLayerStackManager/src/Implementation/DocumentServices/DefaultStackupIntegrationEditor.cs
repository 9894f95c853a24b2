/*
 * Implements the stackup integration editor with no behaviour. It reports no dependencies for any
 * layer, and it leaves the transaction context and document untouched in its change
 * post-processing, reset and layer-check hooks. Callers can therefore invoke these hooks in any
 * order without effect.
 */
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.Abstractions.DataInterfaces;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Services.DataServices;

namespace Melnotro.LayerStackManager.Implementation.DocumentServices
{
    public class DefaultStackupIntegrationEditor : IStackupIntegrationEditor
    {
        public bool LayerHaveDependencies(LayerId layerId, IStackupDocumentInternal document)
        {
            // False is returned for every layer id, whatever the document holds.
            return false;
        }

        public void LayerEditorPostProcessChanges(IStackupDataTransactionContext transactionContext)
        {
        }

        public void PostProcessDataChanges(IStackupDataTransactionContext transactionContext)
        {
        }

        public void ResetChanges()
        {
        }

        public void BeginLayerCheck(IStackupDocumentInternal document)
        {
        }

        public void EndLayerCheck(IStackupDocumentInternal document)
        {
        }
    }
}

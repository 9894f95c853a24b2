/*
 * Hooks integration into editing through a layer dependency check with a BeginLayerCheck and
 * EndLayerCheck pair. It also post-processes layer-editor and general data changes and resets its
 * changes.
 */
namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupIntegrationEditor
    {
        bool LayerHaveDependencies(LayerId layerId, IStackupDocumentInternal document);

        void LayerEditorPostProcessChanges(IStackupDataTransactionContext transactionContext);

        void PostProcessDataChanges(IStackupDataTransactionContext transactionContext);

        void ResetChanges();

        void BeginLayerCheck(IStackupDocumentInternal document);

        void EndLayerCheck(IStackupDocumentInternal document);
    }
}

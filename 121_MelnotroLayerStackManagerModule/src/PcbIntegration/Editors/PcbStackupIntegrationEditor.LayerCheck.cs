using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Editors
{
    internal partial class PcbStackupIntegrationEditor
    {
        // Nothing is prepared for a run of layer checks: LayerHaveDependencies asks the board each time.
        public void BeginLayerCheck(IStackupDocumentInternal document)
        {
        }

        public void EndLayerCheck(IStackupDocumentInternal document)
        {
        }
    }
}

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    public partial class DocumentMapperLayerData
    {
        public bool IsShared => layer.IsShared;
    }
}

using System.Linq;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Integrations.Document;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    public abstract partial class LsmDocumentBase
    {
        ILayerStackManagerEntity[] ILayerStackServerDocument.GetSelectedEntities()
        {
            return GetSelectedEntities().Cast<ILayerStackManagerEntity>().ToArray();
        }
    }
}

/*
 * The stack-up entity, which adds an optional layer id and a list of layer properties.
 */
namespace Melnotro.LayerStackManager.Integrations.Stackup
{
    public interface ILayerStackStackupEntity : ILayerStackEntity
    {
        LayerId? LayerId { get; set; }
        ILayerStackStackupProperty[] LayerProperties { get; }
    }
}

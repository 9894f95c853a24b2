/*
 * Reports one layer-ordering problem: the stack, the layer concerned and a text description.
 */
namespace Melnotro.LayerStackManager
{
    public interface ILayerOrderingError
    {
        ILayerStack Stack { get; }
        ILayer      Layer { get; }
        string      Description { get; }
    }
}

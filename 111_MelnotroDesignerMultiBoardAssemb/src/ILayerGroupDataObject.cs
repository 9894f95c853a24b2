/*
 * Data object for a group of layers, selected by a LayerGroupFilter.
 */
using RT_MBA.Types;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface ILayerGroupDataObject : IDataObject
    {
        LayerGroupFilter Filter { get; }
    }
    }

/*
 * Part item for a layer group, carrying a LayerGroupFilter as its Filter.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class LayerGroupDataObject : PartItemDataObject, ILayerGroupDataObject
    {
        public LayerGroupFilter Filter { get; set; }
    }
}

/*
 * Part item for a component group, carrying a ComponentGroupFilter as its Filter.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class ComponentGroupDataObject : PartItemDataObject, IComponentGroupDataObject
    {
        public ComponentGroupFilter Filter { get; set; }
    }
}

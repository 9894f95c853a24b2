/*
 * Base for layer, layer group and component group items, linking each one to a part through
 * ParentPartData.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class PartItemDataObject : GenericTreeItemDataObject, IPartItemDataObject
    {
        public IPartDataObject ParentPartData { get; set; }
    }
}

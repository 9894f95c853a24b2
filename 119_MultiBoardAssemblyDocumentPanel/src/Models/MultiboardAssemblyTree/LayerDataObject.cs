/*
 * Part item that names one PCB layer through its V7_Layer LayerId.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using PCB;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class LayerDataObject : PartItemDataObject, ILayerDataObject
    {
        public V7_Layer LayerId { get; set; }
    }
}

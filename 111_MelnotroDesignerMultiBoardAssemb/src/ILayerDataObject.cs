/*
 * Data object for a single board layer, identified by its V7_Layer.
 */
using PCB;
using RT_MBA.Types;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface ILayerDataObject : IDataObject
        {
        V7_Layer LayerId { get; }
        }
    }

/*
 * Exposes a wire as ISdWire. All members are inherited from the physical connection adapter.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal class WireAdapter : PhysicalConnectionAdapter<Wire>, ISdWire
    {
        internal WireAdapter(Wire adaptedObject) : base(adaptedObject)
        {
        }
    }
}

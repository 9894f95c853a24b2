/*
 * Draws a device core as a component always tagged JTAG, on the core z-order layer, and labels it
 * "Core:" in ToString.
 */
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Explorer
{
    /// <summary> This shape represents a device core. </summary>
    internal class CoreComponentShape : ComponentShape
    {
        public CoreComponentShape(int parentIndex, int offset, DeviceDescriptor comp, string name)
            : base(parentIndex, offset, comp, name, Type.Jtag)
        {
            // Replaces the component z-order set by the base constructor.
            ZOrder = ExplorerShapeZOrder.Core;
        }

        public override string ToString()
        {
            return "Core: " + Component.ToString(Component.BoardSpecified, true);
        }
    }
}

/*
 * Presents one physical connection wrapper as an address row: the from name is the first pin's
 * description, the to name is the last pin's, and the net name falls back to a fixed label.
 */
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries
{
    public class DrawingObjectAddressAdapter : IDrawingObjectAddress
    {
        private readonly PhysicalConnectionWrapperBase connectionWrapper;

        public DrawingObjectAddressAdapter(PhysicalConnectionWrapperBase wrapper)
        {
            connectionWrapper = wrapper;
        }

        public string GetFromName()
        {
            return connectionWrapper.GetFirstPinDescription();
        }

        public string GetToName()
        {
            return connectionWrapper.GetLastPinDescription(true);
        }

        public string GetNetName()
        {
            // A null NetName and an empty one both yield "No net".
            if(!string.IsNullOrEmpty(connectionWrapper.NetName))
                return connectionWrapper.NetName;
            
            return "No net";
        }
    }
}

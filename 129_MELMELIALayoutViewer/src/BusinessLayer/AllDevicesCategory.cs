/*
 * Selector category that accepts every device descriptor whatever the query service reports, and
 * names each element by calling ToString(false) on it.
 */
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class AllDevicesCategory : Category<DeviceDescriptor>
    {
        public AllDevicesCategory() : base("All Devices")
        {
        }

        public override bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, DeviceDescriptor element)
        {
            return true;
        }

        protected override string GetElementName(DeviceDescriptor element)
        {
            return element.ToString(false);
        }
    }
}

/*
 * Device query service backed by the descriptors given to Initialise, which are returned as the
 * devices in circuit. External hardware, default categories and external board names are always
 * empty, BOM field data is always an empty string, and no device is reported unfitted.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class LayoutDeviceSelectorQueryService : LayoutSelectorQueryService<DeviceDescriptor>, IDeviceSelectorQueryService
    {
        /// <summary>
        /// Null until Initialise has been called.
        /// </summary>
        public IEnumerable<DeviceDescriptor> DevicesInCircuit { get { return m_descriptors; } }
        public IEnumerable<DeviceDescriptor> DevicesOnExternalHardware { get => Enumerable.Empty<DeviceDescriptor>(); }
        public IEnumerable<Category<DeviceDescriptor>> DefaultCategories
        {
            get
            {
                return Enumerable.Empty<Category<DeviceDescriptor>>();
            }
        }
        public IEnumerable<string> ExternalBoardNames { get => Enumerable.Empty<string>(); }

        public string GetDeviceBomFieldData(DeviceDescriptor device, BomField field)
        {
            return "";
        }

        public bool IsDeviceUnfitted(DeviceDescriptor device)
        {
            return false;
        }
    }
}

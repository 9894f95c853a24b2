using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer.NetCategorisation
{
    public partial class UnassignedNetCategoriser
    {
        /// <summary>
        /// The nets one hop from the nets assigned this type, through fitted low-value resistors
        /// or connectors; the assigned nets themselves are left out.
        /// </summary>
        private IEnumerable<NetDescriptor> GetLinkedNets(PowerNetType type)
        {
            var assignedNets = m_queryNetController.GetAssignedPowerNets(type);

            return assignedNets
                .SelectMany(n => m_queryNetController.AllConnectedPins(n))
                .Select(p => p.Device)
                .Where(d => m_deviceFiltersController.IsDeviceLowValueResistorOrConnector(d) && IsFitted(d))
                .SelectMany(d => m_queryDeviceController.GetPinsOnDevice(d))
                .Select(p => m_queryPinController.GetNet(p))
                .Except(assignedNets);
        }
    }
}

/*
 * Adapts the project query, filter, bill-of-materials and unfitted-suggestion controllers into two
 * facades that the device and net selector controls read from. Every member forwards straight to
 * one injected controller. Neither class holds any state beyond the references set in its
 * constructor. The properties are expression-bodied, so they call their controller again on every
 * access and return whatever it gives at that moment.
 */
using System.Collections.Generic;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Categories
{
    /// <summary>
    /// Each read of a property below calls the matching controller again, so a caller that
    /// enumerates twice may get different results if the project changes in between.
    /// </summary>
    [Lifetime(Lifetimes.LiveQuerySession)]
    internal class DeviceSelectorQueryService : IDeviceSelectorQueryService
    {
        private readonly IQueryDeviceController m_queryDevice;
        private readonly IDeviceFiltersController m_filters;
        private readonly IBomController m_bomController;
        private readonly IUnfittedDeviceSuggester m_queryUnfitted;

        public DeviceSelectorQueryService(
            IQueryDeviceController queryDevice,
            IDeviceFiltersController filters,
            IBomController bomController,
            IUnfittedDeviceSuggester queryUnfitted)
        {
            m_queryDevice = queryDevice;
            m_filters = filters;
            m_bomController = bomController;
            m_queryUnfitted = queryUnfitted;
        }

        public string GetDeviceBomFieldData(DeviceDescriptor device, BomField field)
        {
            return m_bomController.GetDeviceBomFieldData(device, field);
        }

        public IEnumerable<DeviceDescriptor> DevicesInCircuit => m_queryDevice.GetDevicesInCircuit();

        public IEnumerable<DeviceDescriptor> DevicesOnExternalHardware
            => m_queryDevice.GetDevicesOnExternalHardware();

        public IEnumerable<Category<DeviceDescriptor>> DefaultCategories => m_filters.GetDeviceCategories();

        public IEnumerable<string> AllBoardNames => m_queryDevice.AllBoardNames;
        public IEnumerable<string> ExternalBoardNames => m_queryDevice.ExternalBoardNames;

        /// <summary>
        /// A device counts as unfitted here when the suggester proposes it as unfitted, not because
        /// of a setting stored on the device.
        /// </summary>
        public bool IsDeviceUnfitted(DeviceDescriptor device) => m_queryUnfitted.IsSuggestedAsUnfitted(device);
    }

    /// <summary>
    /// Net-side counterpart of the class above. It reads board names from the same device
    /// controller, so both selectors list the same boards.
    /// </summary>
    [Lifetime(Lifetimes.LiveQuerySession)]
    internal class NetSelectorQueryService : INetSelectorQueryService
    {
        private readonly IQueryNetController m_queryNet;
        private readonly IQueryDeviceController m_queryDevice;
        private readonly NetFiltersController m_filters;

        public NetSelectorQueryService(
            IQueryNetController queryNet, IQueryDeviceController queryDevice, NetFiltersController filters)
        {
            m_queryNet = queryNet;
            m_queryDevice = queryDevice;
            m_filters = filters;
        }

        public IEnumerable<Category<NetDescriptor>> DefaultCategories => m_filters.GetNetCategories();

        public IEnumerable<string> AllBoardNames => m_queryDevice.AllBoardNames;

        public IEnumerable<NetDescriptor> NetsInCircuit => m_queryNet.GetNetsInCircuit();
    }
}

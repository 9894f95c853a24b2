using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Controls.Selectors
{
    /// <summary>A group a selector shows its elements in.</summary>
    public interface ICategory<T>
    {
        bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, T element);
    }

    /// <summary>What the device selector asks about the devices of the open project or board.</summary>
    public interface IDeviceSelectorQueryService
    {
        IEnumerable<DeviceDescriptor> DevicesInCircuit { get; }
        IEnumerable<DeviceDescriptor> DevicesOnExternalHardware { get; }
        IEnumerable<Category<DeviceDescriptor>> DefaultCategories { get; }
        IEnumerable<string> AllBoardNames { get; }
        IEnumerable<string> ExternalBoardNames { get; }
        string GetDeviceBomFieldData(DeviceDescriptor device, BomField field);
        bool IsDeviceUnfitted(DeviceDescriptor device);
    }

    /// <summary>What the net selector asks about the nets of the open project or board.</summary>
    public interface INetSelectorQueryService
    {
        IEnumerable<NetDescriptor> NetsInCircuit { get; }
        IEnumerable<Category<NetDescriptor>> DefaultCategories { get; }
    }
}

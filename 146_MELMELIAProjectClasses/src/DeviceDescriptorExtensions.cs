/*
 * Converts a DeviceDescriptor into a DeviceRef, keeping its reference and IsExternal flag and
 * choosing how the board name is attached.
 */
using MELMELIA.Common;
using MELMELIA.Tool.Part.Components;
using System.Diagnostics.CodeAnalysis;
using MELMELIA.Common.XJEnum;
using MELMELIA.Common.Wire;
using MELMELIA.ProjectClasses.PowerSupply;
using MELMELIA.Common.XJException;
namespace MELMELIA.ProjectClasses
{
    public static class DeviceDescriptorExtensions
    {
        public static DeviceRef ToDeviceRef(this DeviceDescriptor device)
        {
            // A null or empty board name gives a reference with no board.
            if (string.IsNullOrEmpty(device.BoardName)) { return new DeviceRef(device.Reference) { IsExternal = device.IsExternal }; }
            if (device.BoardSpecified) { return new DeviceRef(device.BoardName, device.Reference) { IsExternal = device.IsExternal }; }
            // When BoardSpecified is false, the board name is applied afterwards through
            // RenameBoard rather than passed to the constructor.
            DeviceRef deviceRef = new DeviceRef(device.Reference) { IsExternal = device.IsExternal };
            deviceRef.RenameBoard(device.BoardName);
            return deviceRef;
        }
    }
}

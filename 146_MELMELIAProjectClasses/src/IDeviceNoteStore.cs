using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Common interface for looking up additional device notes.
    /// </summary>
    public interface IDeviceNoteStore
    {
        /// <summary>
        /// Looks up the stored note for a device descriptor.
        /// </summary>
        string DeviceNote(DeviceDescriptor key);
        void AddDeviceNote(DeviceDescriptor key, string note);

        /// <summary>
        /// Remove a device descriptor from the list of extra devices
        /// </summary>
        /// <param name="key"></param>
        void RemoveDevice(DeviceDescriptor key);
    }
}

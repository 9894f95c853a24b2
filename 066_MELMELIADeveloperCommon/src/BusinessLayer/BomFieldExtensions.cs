using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    public static class BomFieldExtensions
    {
        /// <summary>
        /// The device name followed by the device's data in the BOM field, e.g. "R12 (10k)" for the
        /// value field; the plain name for no field or when the device has no data in it.
        /// </summary>
        public static string GetDeviceDisplayName(this BomField field, string deviceName, DeviceDescriptor device, IBomController bomController)
        {
            if (field == null || field.Equals(BomField.None))
            {
                return deviceName;
            }

            string data = bomController.GetDeviceBomFieldData(device, field);
            return string.IsNullOrEmpty(data) ? deviceName : string.Format("{0} ({1})", deviceName, data);
        }
    }
}

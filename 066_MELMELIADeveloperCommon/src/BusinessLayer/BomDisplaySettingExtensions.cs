/*
 * Builds the entries for a combo box that picks a BomDisplaySetting, and formats a device name
 * according to the chosen setting. The device name can be followed by the device's BOM description
 * or BOM value, both read from the given IBomController.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Configuration;
using MELMELIA.Common;
using MELMELIA.Common.Datastructures;
using MELMELIA.Common.Reflection;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    public static class BomDisplaySettingExtensions
    {
        /// <summary>
        /// Create <see cref="TypedControlItem"/> entries for a combo box control
        /// </summary>
        [NotNull, ItemNotNull]
        public static IEnumerable<TypedControlItem<BomDisplaySetting>> CreateComboBoxEntries()
        {
            // Entries are yielded lazily, one per enum value, in the order GetValues returns them.
            foreach (var settingType in EnumExtensions.GetValues<BomDisplaySetting>())
            {
                var displayedText = OutputFormatAttribute.ToString(settingType);
                yield return new TypedControlItem<BomDisplaySetting>(displayedText, settingType);
            }
        }

        public static string GetDeviceDisplayName([NotNull] this BomDisplaySetting setting, [NotNull] string deviceName, [NotNull] DeviceDescriptor device, [NotNull] IBomController bomController)
        {
            // Both lookups run whatever the setting is.
            string bomDescription = bomController.GetDeviceBomDescription(device);
            string bomValue = bomController.GetDeviceBomValue(device);

            // An empty description falls through, so the name is shown without a suffix.
            if (bomDescription.Length > 0 && setting == BomDisplaySetting.BOMDescription)
            {
                return string.Format("{0} ({1})", deviceName, bomDescription);
            }

            // For example, name "R1" with value "10k" under BOMValue gives "R1 (10k)".
            if (bomValue.Length > 0 && setting == BomDisplaySetting.BOMValue)
            {
                return string.Format("{0} ({1})", deviceName, bomValue);
            }

            // Reached by any other setting, or when the selected text is empty.
            return deviceName;
        }
    }
}

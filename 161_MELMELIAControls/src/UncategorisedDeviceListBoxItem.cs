/*
 * List box line for an uncategorised device, keeping the device in Tag, which BaseItem returns,
 * and showing text built from its component and BOM fields.
 */
using System.Text;
using MELMELIA.Controls.Properties;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Represents an uncategorised device in the error listbox
    /// </summary>
    public class UncategorisedDeviceListBoxItem : StringListBoxItem
    {
        public UncategorisedDeviceListBoxItem(UncategorisedDevice device)
          : base(string.Empty)
        {
            Tag = device;
            LabelMessage = GetMessage(device);
        }

        /// <summary>
        /// With no component, it uses the resource message for too many uncategorised devices.
        /// Otherwise it prints the display name, then any non-empty BOM value and description in
        /// parentheses, joined by "/". Value 10k with description Resistor gives " (10k/Resistor)",
        /// a description alone gives " (Resistor)", and neither, or no BOM, gives the name alone.
        /// </summary>
        private string GetMessage(UncategorisedDevice device)
        {
            StringBuilder message = new StringBuilder();
            if (device.Component == null)
            {
                message.Append(Resources.TooManyUncategorisedDevices);
            }
            else
            {
                message.Append("Uncategorised Device: ").Append(device.Component.DisplayName);
                if (device.Component.Bom != null)
                {
                    bool haveDescription = !string.IsNullOrEmpty(device.Component.Bom.GetFieldValue(BomField.Description));
                    bool haveValue = !string.IsNullOrEmpty(device.Component.Bom.GetFieldValue(BomField.Value));

                    if (haveValue)
                    {
                        message.Append(" (").Append(device.Component.Bom.GetFieldValue(BomField.Value));
                    }
                    if (haveDescription)
                    {
                        message.Append(haveValue ? "/" : " (");
                        message.Append(device.Component.Bom.GetFieldValue(BomField.Description));
                    }
                    if (haveValue || haveDescription)
                    {
                        message.Append(")");
                    }
                }
            }
            return message.ToString();
        }

        public override object BaseItem => Tag;
    }
}

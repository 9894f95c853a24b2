/*
 * Decides whether a pin may join a component without clashing with a pin it already has, and can
 * warn the user with a dialog when it may not.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators
{
    internal static class ComponentHelper
    {
        internal static bool CanAddPin(this Component component, Pin pin, bool showMessage)
        {
            string pinSourceId = EcoHelper.GetSourceId(pin);
            string existingId = null;
            bool found = false;

            // Each existing pin is compared by PinId. When both the new pin and the existing one
            // have non-empty source ids, the source ids are compared instead. Example: pins with
            // PinId 1 and 1 but source ids A and B are distinct, while pins with PinId 1 and 2
            // that share source id A clash.
            foreach (Pin existingPin in component.Pins)
            {
                existingId = existingPin.PinId;
                string newId = pin.PinId;
                if (!string.IsNullOrEmpty(pinSourceId))
                {
                    string existingSourceId = EcoHelper.GetSourceId(existingPin);
                    if (!string.IsNullOrEmpty(existingSourceId))
                    {
                        existingId = existingSourceId;
                        newId = pinSourceId;
                    }
                }

                if (string.Equals(existingId, newId))
                {
                    found = true;
                    break;
                }
            }

            // A component with no pins never sets found, so any pin is accepted.
            if (!found) return true;

            if (showMessage)
            {
                // existingId holds the id that matched, either a PinId or a source id. The new
                // pin's PinId is shown only if that matched id is null.
                MessageBox.Show(
                    $"Pin \"{existingId ?? pin.PinId}\" is already exists in component \"{component.Designator}\".", "Warning",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return false;
        }
    }
}

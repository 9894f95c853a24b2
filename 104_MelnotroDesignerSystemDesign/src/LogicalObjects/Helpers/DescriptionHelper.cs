/*
 * Builds display text for pins: the bare pin id, a "Pin id (net)" form, and a bracketed form
 * prefixed by a component or entry designator and, on request, by the owner's designator. A pin
 * with no external net name shows "No net".
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.ExternalData;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class DescriptionHelper
    {
        internal static string GetDescription(this Pin pin)
        {
            return pin.PinId;
        }

        internal static string GetDescription1(this Pin pin)
        {
            // A null pin yields an empty string instead of throwing.
            if (pin != null)
            {
                return "Pin " + pin.GetDescription() + " (" + pin.GetExternalNetDescription() + ")";
            }

            return string.Empty;
        }

        internal static string GetDescription2(this Pin pin, bool withComponentOwner = false)
        {
            if (pin == null)
            {
                return string.Empty;
            }

            var descr = "[" + pin.GetDescription() + "] (" + pin.GetExternalNetDescription() + ")";

            if (pin.Component == null)
            {
                return descr;
            }

            // Example: pin "5" on net "GND" of component "X1" in module "M2" gives "X1[5] (GND)",
            // or "M2-X1[5] (GND)" with withComponentOwner.
            if (pin.Component.Owner is Module)
            {
                descr = pin.Component.Designator + descr;
                if (withComponentOwner)
                {
                    descr = ((Module) pin.Component.Owner).Designator + "-" + descr;
                }

                return descr;
            }

            if (pin.Component.Owner is CompoundConnection)
            {
                var entry = pin.GetEntry();
                // Inside a compound connection the pin's entry designator takes the place of the
                // component's when GetEntry finds an entry.
                descr = (entry != null ? entry.Designator : pin.Component.Designator) + descr;
                if (withComponentOwner)
                {
                    descr = ((CompoundConnection) pin.Component.Owner).Designator + "-" + descr;
                }

                return descr;
            }

            // Any other owner, null included, gets only the component designator.
            return pin.Component.Designator + descr;
        }


        internal static string GetExternalNetDescription(this Pin pin)
        {
            var extNetName = pin.ExternalNetName;
            // Only null or empty counts as missing; a whitespace-only net name is shown as it is.
            if (!string.IsNullOrEmpty(extNetName))
            {
                return extNetName;
            }

            return "No net";
        }
    }
}

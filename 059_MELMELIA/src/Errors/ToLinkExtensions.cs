/*
 * Extension methods turn file locations, descriptors and net-class objects into error links. The
 * net-class overloads first convert to a descriptor and then reuse the descriptor overloads to
 * pick the link type.
 */
using JetBrains.Annotations;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Errors
{
    /// <summary>
    /// Methods for converting common data types into error links.
    /// </summary>
    public static class ToLinkExtensions
    {
        [NotNull]
        public static FileLocationLink ToLink(this MELMELIA.Common.FileLocation location)
        {
            return new FileLocationLink(location);
        }

        [NotNull]
        public static DescriptorLink ToLink(this PinDescriptor pin)
        {
            return new PinDescriptorLink(pin);
        }

        [NotNull]
        public static DescriptorLink ToLink(this IDescriptor descriptor)
        {
            // Pin descriptors get a PinDescriptorLink, whose enabled state depends on the pin's
            // device.
            if (descriptor is PinDescriptor p) return ToLink(p);
            return new DescriptorLink(descriptor);
        }

        [NotNull]
        public static DescriptorLink ToLink(this NCComponent cpt)
        {
            // The cast binds the call to the IDescriptor overload, so the pin check above still
            // applies.
            return ToLink((IDescriptor)cpt.ToDescriptor());
        }

        [NotNull]
        public static DescriptorLink ToLink(this NCNetBase net)
        {
            return ToLink(net.ToDescriptor());
        }

        [NotNull]
        public static DescriptorLink ToLink(this NCPin pin)
        {
            return ToLink(pin.ToDescriptor());
        }
    }
}

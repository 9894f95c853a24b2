/*
 * Maps a descriptor's runtime class to its DescriptorType tag, and renders a descriptor as text
 * without its board name, optionally keeping only letters and digits.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    public static class IDescriptorExtensions
    {
        public static DescriptorType GetDescriptorType(this IDescriptor descriptor)
        {
            // A null descriptor matches no type pattern, so it reaches default and throws
            // ArgumentException like any other unlisted type.
            switch (descriptor)
            {
                case DeviceDescriptor _:
                    return DescriptorType.Device;
                case PinDescriptor _:
                    return DescriptorType.Pin;
                case NetDescriptor _:
                    return DescriptorType.Net;
                case BoardDescriptor _:
                    return DescriptorType.Board;
                default:
                    throw new ArgumentException("Descriptor type not supported");
            }
        }

        /// <summary>
        /// The element's name without its board; with <paramref name="outputAlphaOnly"/>, only its
        /// letters and digits.
        /// </summary>
        public static string ToString(this IDescriptor descriptor, bool outputAlphaOnly)
        {
            string text = descriptor.ToString(includeBoardName: false);
            // For example, "R-12" becomes "R12".
            return outputAlphaOnly ? new string(Array.FindAll(text.ToCharArray(), char.IsLetterOrDigit)) : text;
        }
    }
}

/*
 * Two text forms of a pin, both passing addSpaceInBrackets true, that differ only in the
 * addSquareBracketsOnNetName flag.
 */
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    static class PinDescriptorExtensions
    {
        public static string DeviceAndPinString(this PinDescriptor pin)
        {
            return pin.ToString(addSquareBracketsOnNetName: false, addSpaceInBrackets: true);
        }

        public static string FullName(this PinDescriptor pin)
        {
            return pin.ToString(addSquareBracketsOnNetName: true, addSpaceInBrackets: true);
        }

    }
}

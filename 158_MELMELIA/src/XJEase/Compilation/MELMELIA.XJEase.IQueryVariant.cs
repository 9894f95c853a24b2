using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>   Interface for query variant. </summary>
    // 'Variant' in name is kept to differentiate it from IVariantQuery
    internal interface IQueryVariant
    {
        /// <summary>   Query if 'device' has BSDL variants. </summary>
        /// <param name="device">   The device. </param>
        /// <returns>   True if the device has associated BSDL variants, false if not. </returns>
        bool DoesJtagDeviceHaveBsdlVariants(DeviceDescriptor device);

        /// <summary>   Query if 'device' is core in other variant. </summary>
        /// <param name="device">   The device. </param>
        /// <param name="coreName"> Name of the core. </param>
        /// <returns>   True if core in other variant, false if not.</returns>
        bool IsCoreInOtherVariant(DeviceDescriptor device, string coreName);

        /// <summary>   Query if 'device' is JTAG in other variant. </summary>
        /// <param name="device">   The device. </param>
        /// <returns>   True if JTAG in other variant, false if not. </returns>
        bool IsJtagInOtherVariant(DeviceDescriptor device);
    }
}

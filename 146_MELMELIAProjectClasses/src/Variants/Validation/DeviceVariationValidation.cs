using System;

namespace MELMELIA.ProjectClasses.Variants.Validation
{
    /// <summary>
    /// Class for testing whether a <see cref="Device"/> object is valid to be added in a variant.
    /// It identifies <see cref="Device"/> type based upon the force type and/or BSDL file.
    /// </summary>
    internal class DeviceVariationValidation : DeviceVariationValidationBase<Device>
    {
        /// <summary>
        /// Root devices are looked up through the given predicate, and BSDL data is parsed with the
        /// core parser.
        /// </summary>
        public DeviceVariationValidation(Func<DeviceRef, bool> isConnectDevice)
            : base(new QueryRootDeviceAdapter(isConnectDevice), CoreBsdlParser.ParseBsdlInfo)
        {
        }
    }
}

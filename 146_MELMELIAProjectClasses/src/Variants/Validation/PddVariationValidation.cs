/*
 * Adapts device variation validation to roots that are ConnectPDD items. The adapter reports no
 * JTAG, test or multicore status and no chain info, so a JTAG device variation gets the
 * non-JTAG-to-JTAG error. A PDD connection variation can fail only on missing categorisation or a
 * reference mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.Errors;


namespace MELMELIA.ProjectClasses.Variants.Validation
{
    class PddVariationValidation : DeviceVariationValidationBase<ConnectPDD>
    {
        /// <summary>
        /// Variant BSDL files are parsed with CoreBsdlParser.ParseBsdlInfo.
        /// </summary>
        public PddVariationValidation(System.Func<DeviceRef, bool> isConnectDevice)
           : base(
                new ConnectPddQueryRootAdapater(isConnectDevice),
                CoreBsdlParser.ParseBsdlInfo
            )
        {
        }
    }


    class ConnectPddQueryRootAdapater : IQueryRootAdapter<ConnectPDD>
    {
        readonly System.Func<DeviceRef, bool> m_isConnectDevice;


        public ConnectPddQueryRootAdapater(System.Func<DeviceRef, bool> isConnectDevice)
        {
            m_isConnectDevice = isConnectDevice;
        }


        public IEnumerable<ChainNameAndPins> GetChainInfo(ConnectPDD item)
        {
            return Enumerable.Empty<ChainNameAndPins>();
        }

        public bool IsConnectDevice(DeviceRef device)
        {
            return m_isConnectDevice(device);
        }

        public bool IsJtag(ConnectPDD item)
        {
            return false;
        }

        public bool IsJtagTest(ConnectPDD item)
        {
            return false;
        }

        public bool IsMcd(ConnectPDD item)
        {
            return false;
        }

        public bool IsMissingCategorisation(ConnectPDD item)
        {
            // A null root counts as missing categorisation. The base class then accepts it only
            // when the variation's device is a connect device.
            return item == null;
        }

        public DeviceDescriptor ToDescriptor(ConnectPDD item)
        {
            // A null root gives a null descriptor, which makes the base class skip its
            // reference-mismatch checks.
            return item?.Reference.ToDescriptor();
        }
    }
}

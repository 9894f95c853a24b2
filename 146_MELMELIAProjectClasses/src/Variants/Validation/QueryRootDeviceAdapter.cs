/*
 * Answers validation queries for roots held as Device objects. A TestDevice is judged by the JTAG
 * device it wraps, so the JTAG, multicore, test and chain queries look through it. A null item
 * counts as missing categorisation and has no descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;


namespace MELMELIA.ProjectClasses.Variants.Validation
{
    class QueryRootDeviceAdapter : IQueryRootAdapter<Device>
    {
        readonly System.Func<DeviceRef, bool> m_isConnectDevice;


        public QueryRootDeviceAdapter(System.Func<DeviceRef, bool> isConnectDevice)
        {
            m_isConnectDevice = isConnectDevice;
        }


        public IEnumerable<ChainNameAndPins> GetChainInfo(Device item)
        {
            // Chain info comes from the file's chains for a multicore device, from the component's
            // existing BSDL for any other JTAG device, and is empty for a non-JTAG device.
            switch (GetJtagDevice(item))
            {
                case MulticoreDevice mcd:
                    return mcd.File.Chains.Select(c =>
                        new ChainNameAndPins(
                            c.Cores.Select(a => a.Name),
                            c.Pins.Tdi,
                            c.Pins.Tdo));

                case JtagDevice jtag:

                    // Reads the BSDL already on NCComponent and does not parse anything.
                    return new ChainNameAndPins(
                            jtag.Cores.Select(c => c.Name),
                            jtag.NCComponent.Bsdl.PortTdi,
                            jtag.NCComponent.Bsdl.PortTdo).Singleton();

                default:
                    return Enumerable.Empty<ChainNameAndPins>();
            }
        }
        public bool IsConnectDevice(DeviceRef device)
        {
            return m_isConnectDevice(device);
        }

        public bool IsJtag(Device item)
        {
            return GetJtagDevice(item) != null;
        }

        public bool IsJtagTest(Device item)
        {
            // True only when the resolved JTAG device has a TestDevice set; a null or non-JTAG
            // item gives false.
            return GetJtagDevice(item)?.TestDevice != null;
        }

        public bool IsMcd(Device item)
        {
            return GetJtagDevice(item) is MulticoreDevice;
        }

        public bool IsMissingCategorisation(Device item)
        {
            return item == null;
        }

        public DeviceDescriptor ToDescriptor(Device item)
        {
            return item?.ToDescriptor();
        }

        /// <summary>
        /// A null device or any device that is neither JTAG nor a TestDevice gives null.
        /// </summary>
        static JtagDeviceBase GetJtagDevice(Device device)
            => device switch
            {
                JtagDeviceBase a => a,
                TestDevice b    => b.JtagDevice,

                _    => null
            };
    }
}

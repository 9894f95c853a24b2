/*
 * Answers the circuit questions asked during compilation, such as whether a board, device, core,
 * net or pin exists and how many pins it has, by searching an NCCircuit. JTAG chain questions go
 * to the chain description, and the variant query decides when a missing JTAG device, core or pin
 * should not be reported. Results come back as descriptors rather than circuit objects, and a
 * missing item gives null, zero or ComponentBsdlInfo.Null instead of an exception. Cores of
 * multicore devices are reached through FindMcdCore, which steps from a device component to its
 * multicore board.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Compilation
{
    internal class CompiletimeCircuitQueryAdapter : ICircuitQueryAdapter
    {
        public CompiletimeCircuitQueryAdapter(NCCircuit circuit, IChainDescription chainDesc,
                IQueryVariant queryVariant)
        {
            m_circuit = circuit;
            m_chainDesc = chainDesc;
            m_queryVariant = queryVariant;
        }

        /// <summary>
        /// Builds the three collaborators from a project: its circuit, its chain and a QueryVariant
        /// over it.
        /// </summary>
        public CompiletimeCircuitQueryAdapter(Project project)
            : this(project.NCCircuit, project.Chain, new QueryVariant(project))
        {
        }

        public bool IsChainComplete() => m_chainDesc.IsChainComplete;

        public IEnumerable<JtagDeviceDescriptor> GetChainDevices()
        {
            // An incomplete chain yields no devices at all rather than a partial list.
            if (!IsChainComplete())
                return Enumerable.Empty<JtagDeviceDescriptor>();

            return m_chainDesc.ChainOrder
                .Select(c => c.ToDescriptor())
                .Cast<JtagDeviceDescriptor>();
        }

        public bool BoardExists(string board)
        {
            return m_circuit.GetBoardByName(board) != null;
        }

        public DeviceDescriptor FindDevice(string board, string device)
        {
            m_circuit.SearchComponent(board, device, out NCComponent cpt);
            return cpt?.ToDescriptor();
        }

        public IEnumerable<DeviceDescriptor> FindDevices(string deviceRef)
        {
            // Looks up the reference on every board except virtual multicore boards and yields one
            // descriptor for each board that has it; the query runs lazily, again on each
            // enumeration.
            return m_circuit.Boards
                .Where(board => board.Type != BoardType.VirtualMulticore)
                .Select(board => new { board, cpt = board.GetComponent(deviceRef) })
                .Where(a => a.cpt != null)
                .Select(a => a.cpt.ToDescriptor());
        }

        public JtagDeviceDescriptor FindCore(JtagDeviceDescriptor device, string coreName)
        {
            JtagDeviceDescriptor coreDesc = new JtagDeviceDescriptor(
                device.BoardName, device.Reference, coreName);
            // The new core descriptor is returned only when FindMcdCore locates that core;
            // otherwise the result is null.
            NCComponent cpt = FindMcdCore(coreDesc);
            if (cpt != null)
            {
                return coreDesc;
            }
            return null;
        }

        public bool IsMulticoreDevice(DeviceDescriptor device)
        {
            // A descriptor that is already a core is never treated as multicore, and neither is a
            // component that cannot be found.
            if (device is JtagDeviceDescriptor jtagDevice && jtagDevice.IsMcdCore)
                return false;

            if (!m_circuit.SearchComponent(device.BoardName, device.Reference, out NCComponent cpt))
            {
                // Shouldn't ever get here because we should have checked if the
                // component was a device or not before querying if was MCD.
                return false;
            }

            return cpt.IsMulticoreJtagComponent;
        }

        public NetDescriptor FindNet(string board, string netName)
        {
            // If the board-scoped search fails and a board was given, the net is retried with no
            // board under a dotted name; for example, board B1 and net CLK search for B1.CLK.
            if (!m_circuit.SearchNet(board, netName, out NCNetBase net) && board != null)
            {
                string mcdName = board + '.' + netName;
                m_circuit.SearchNet("", mcdName, out net);
            }
            if (net == null)
                return null;

            // Nets that are not NCNet get an empty board name, which GetNetPinCount turns back
            // into null when it searches.
            NCNet realNet = net as NCNet;
            if (realNet == null)
                return new NetDescriptor("", net.Name);
            return new NetDescriptor(realNet.Board.Name, realNet.Name);
        }

        public PinDescriptor FindPin(string board, string device, string pinNum, out bool suppressMissingErrors)
        {
            suppressMissingErrors = false;

            if (m_circuit.SearchPin(board, device, pinNum, out NCPin pin))
            {
                return pin.ToDescriptor();
            }

            // The flag becomes true only when the pin is missing and the variant query reports
            // BSDL variants for its device.
            suppressMissingErrors = m_queryVariant.DoesJtagDeviceHaveBsdlVariants(
                new DeviceDescriptor(board, device));

            return null;
        }

        public int GetDevicePinCount(DeviceDescriptor device)
        {
            if (m_circuit.SearchComponent(device.BoardName, device.Reference, out NCComponent cpt))
            {
                return cpt.Pins.Count;
            }
            else
            {
                return 0;
            }
        }

        public int GetNetPinCount(NetDescriptor net)
        {
            if (m_circuit.SearchNet(net.BoardName.Length == 0 ? null : net.BoardName,
                    net.NetName, out NCNetBase netBase))
            {
                return netBase.ConnectedPinCount;
            }
            else
            {
                return 0;
            }
        }

        public ComponentBsdlInfo GetBsdlInfo(JtagDeviceDescriptor device)
        {
            // A null core name means the device component itself supplies the BSDL; otherwise the
            // core's component on the multicore board does, and any failed lookup gives
            // ComponentBsdlInfo.Null.
            if (device.CoreName == null)
            {
                if (m_circuit.SearchComponent(device.BoardName, device.Reference, out NCComponent cpt))
                {
                    return cpt.Bsdl;
                }
                else
                {
                    return ComponentBsdlInfo.Null;
                }
            }
            else
            {
                NCComponent mcdCpt = FindMcdCore(device);
                if (mcdCpt == null)
                    return ComponentBsdlInfo.Null;
                return mcdCpt.Bsdl;
            }
        }

        private NCComponent FindMcdCore(JtagDeviceDescriptor coreDesc)
        {
            // Steps from the device component to its MulticoreBoard and looks up the core name as
            // a component on that board, returning null if either step finds nothing.
            m_circuit.SearchComponent(coreDesc.BoardName, coreDesc.Reference, out NCComponent cpt);
            if (cpt == null)
                return null;

            NCBoard mcdBoard = cpt.MulticoreBoard;
            if (mcdBoard == null)
                return null;

            return m_circuit.SearchComponent(mcdBoard, coreDesc.CoreName, out int _);
        }

        public bool ShouldSuppressMissingJtagErrors(DeviceDescriptor device)
        {
            // A missing JTAG descriptor is always reported; only other devices are checked against
            // other variants.
            if (device is JtagDeviceDescriptor)
            {
                return false;
            }

            return m_queryVariant.IsJtagInOtherVariant(device);
        }

        public bool ShouldSuppressMissingJtagCoreErrors(JtagDeviceDescriptor device, string coreName)
        {
            return m_queryVariant.IsCoreInOtherVariant(device, coreName);
        }

        public bool ShouldSuppressMissingPinErrors(PinDescriptor pin)
        {
            return m_queryVariant.DoesJtagDeviceHaveBsdlVariants(pin.Device);
        }

        public bool ShouldSuppressMissingPinErrors(DeviceDescriptor pin)
        {
            return m_queryVariant.DoesJtagDeviceHaveBsdlVariants(pin);
        }


        private readonly NCCircuit m_circuit;
        private readonly IChainDescription m_chainDesc;
        private readonly IQueryVariant m_queryVariant;
    }
}

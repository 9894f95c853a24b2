/*
 * Resolves textual device, net and pin references into runtime objects of an RTCircuit, and
 * reports lookup failures as XJEaseRuntimeException. RuntimeCircuitQuery sends each reference
 * through a CircuitQuery built over a RuntimeCircuitQueryAdapter. The adapter answers that query's
 * questions directly from the RTCircuit, and gets JTAG chain order from a delegate. The adapter
 * and the query are created lazily on first use and then reused, and the device range parser
 * shares the same adapter. The adapter reports the chain as complete and returns false from each
 * of its error-suppression hooks.
 */
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime
{
	class RuntimeCircuitQuery : IRuntimeCircuitQuery
	{
		public RuntimeCircuitQuery(RTCircuit circuit, IRuntimeJtag jtag)
		{
			m_circuit = circuit;
			m_jtag = jtag;
		}

		/// <summary>
		/// When a JTAG device is wanted and not found, the reference is queried again to choose the
		/// error: unknown device, multicore device without a core name, or not a JTAG device.
		/// </summary>
		public RTComponent FindDevice(string deviceRef, bool wantJtagDevice = false)
		{
            if (wantJtagDevice)
            {
                var jtagDevice = Query.FindJtagDevice(deviceRef, out var _);
                if (jtagDevice == null)
                {
                    if (Query.FindDevice(deviceRef).FirstDevice == null)
                    {
                        throw new XJEaseRuntimeException("Invalid device '" + deviceRef + "'.");
                    }
                    else if (Query.IsMulticoreDevice(deviceRef))
                    {
                        throw new XJEaseRuntimeException("Device '" + deviceRef + "' contains multiple cores and no core name has been specified.");
                    }
                    throw new XJEaseRuntimeException("'" + deviceRef + "' is not a JTAG device.");
                }

                return m_circuit.ResolveJtagComponent(jtagDevice);
            }

            var result = Query.FindDevice(deviceRef);
		    // If several boards hold the reference, only the first match is used.
		    var device = result.FirstDevice;
			if (device == null)
			{
				throw new XJEaseRuntimeException("Invalid device '" + deviceRef + "'.");
			}
			return m_circuit.GetComponent(device.BoardName, device.Reference);
		}

		public RTNetLink FindNet(string netRef)
		{
            var netDescriptor = Query.FindNet(netRef);
		    if (netDescriptor == null)
		    {
                throw new XJEaseRuntimeException("Invalid net '" + netRef + "'.");
            }
			return m_circuit.GetNetLink(netDescriptor.BoardName, netDescriptor.NetName);
		}

		public IActivePin FindPin(string pinRef)
		{
            // The suppress flag from the query is discarded, so a missing pin always throws.
            PinDescriptor pinDescriptor = Query.FindPin(pinRef, out var _);
            if (pinDescriptor == null)
            {
                throw new XJEaseRuntimeException("Invalid pin '" + pinRef + "'.");
            }

            var component = m_circuit.GetComponent(pinDescriptor.BoardName, pinDescriptor.Device.Reference);
			return component.Pins[pinDescriptor.PinKey];
		}

		public IActivePin FindBusPin(RuntimeBus bus, int index)
		{
			// The index must be below PinCount. A bit that has no pin raises "No such pin."
			// instead.
			if (index >= bus.PinCount)
			{
				throw new XJEaseRuntimeException($"Bus index {index} invalid for bus {bus.Name}.");
			}
			var pin = bus[index];
			if (pin == null)
			{
				throw new XJEaseRuntimeException("No such pin.");
			}
			return pin;
		}

		public DeviceRangeParser CreateDeviceRangeParser()
		{
			return new DeviceRangeParser(QueryAdapter);
		}

		private ICircuitQueryAdapter QueryAdapter
		{
			// The delegate reads m_jtag.Chain.Components on every call, so chain changes made
			// after construction are seen.
			get { return _adapter ?? (_adapter = new RuntimeCircuitQueryAdapter(m_circuit, () => m_jtag.Chain.Components)); }
		}

		private CircuitQuery Query
		{
			get { return _query ?? (_query = new CircuitQuery(QueryAdapter)); }
		}

		private readonly RTCircuit m_circuit;
		private readonly IRuntimeJtag m_jtag;

		private RuntimeCircuitQueryAdapter _adapter;
		private CircuitQuery _query;
	}

	class RuntimeCircuitQueryAdapter : ICircuitQueryAdapter
	{
		public RuntimeCircuitQueryAdapter(RTCircuit circuit, System.Func<IEnumerable<RTComponent>> chainOrder)
		{
			m_circuit = circuit;
			m_chainOrder = chainOrder;
		}

	    public bool IsChainComplete()
	    {
	        return true;
	    }

	    public IEnumerable<JtagDeviceDescriptor> GetChainDevices()
	    {
	        // Cast throws during enumeration if any chain component's descriptor is not a
	        // JtagDeviceDescriptor.
	        return m_chainOrder().Select(c => c.ToDescriptor()).Cast<JtagDeviceDescriptor>();
	    }

	    public bool BoardExists(string name)
	    {
	        return m_circuit.Boards.Any(b => b.Name == name);
	    }

	    public DeviceDescriptor FindDevice(string board, string device)
	    {
	        var result = m_circuit.GetComponent(board, device);
	        return result?.ToDescriptor();
	    }

	    public IEnumerable<DeviceDescriptor> FindDevices(string deviceRef)
	    {
	        // Testplan boards are skipped. Results are yielded lazily, one descriptor per board
	        // that holds the reference.
	        foreach (var board in m_circuit.Boards.Where(b => b.Type != NetClasses.BoardType.Testplan))
	        {
	            var rtDevice = m_circuit.GetComponent(board.Name, deviceRef);
	            if (rtDevice != null)
	            {
	                yield return rtDevice.ToDescriptor();
	            }
	        }
	    }

	    /// <summary>
	    /// Returns the descriptor built here rather than the runtime core, and returns null when
	    /// the circuit has no such core.
	    /// </summary>
	    public JtagDeviceDescriptor FindCore(JtagDeviceDescriptor device, string coreName)
	    {
	        var core = new JtagDeviceDescriptor(device.BoardName, device.Reference, coreName);
	        var rtCore = m_circuit.FindMcdCore(core);
	        if (rtCore != null)
	        {
	            return core;
	        }
	        return null;
	    }

	    public bool IsMulticoreDevice(DeviceDescriptor device)
	    {
	        // An MCD core descriptor is itself treated as not multicore.
	        if (device is JtagDeviceDescriptor jtagDevice && jtagDevice.IsMcdCore)
	        {
	            return false;
	        }
	        var rtDevice = m_circuit.GetComponent(device.BoardName, device.Reference);
	        if (rtDevice == null)
	        {
	            return false;
	        }
	        return rtDevice.Type.IsMulticoreJtagComponent();
	    }

	    /// <summary>
	    /// First looks up the net on the given board. If that fails and a board was given, it tries
	    /// "board.net" on the empty board name, e.g. board "B1" and net "CLK" look up "B1.CLK"
	    /// under "". A null board name on a found net is returned as "".
	    /// </summary>
	    public NetDescriptor FindNet(string board, string netName)
	    {
	        var result = m_circuit.GetNetLink(board, netName);
	        if (result != null)
	        {
	            return new NetDescriptor(result.BoardName ?? "", result.Name);
	        }
	        else if (result == null && board != null)
	        {
	            var qualifiedName = board + "." + netName;
	            result = m_circuit.GetNetLink("", qualifiedName);
	            if (result != null)
	            {
	                return new NetDescriptor("", qualifiedName);
	            }
	        }
	        return null;
	    }

	    public PinDescriptor FindPin(string board, string device, string pinNum, out bool suppressMissingErrors)
	    {
	        // This adapter never sets the flag to true.
	        suppressMissingErrors = false;
	        var component = m_circuit.GetComponent(board, device);
	        if (component == null)
	        {
	            return null;
	        }
	        var resultPin = component[pinNum];
	        if (resultPin == null)
	        {
	            return null;
	        }
	        // The descriptor is built from the resolved pin's own component and PinNum.
	        return new PinDescriptor(resultPin.Component.ToDescriptor(), resultPin.PinNum);
	    }

	    /// <summary>
	    /// Returns zero for an unknown device, as GetNetPinCount does for an unknown net.
	    /// </summary>
	    public int GetDevicePinCount(DeviceDescriptor device)
	    {
	        var component = m_circuit.GetComponent(device.BoardName, device.Reference);
	        if (component == null)
	        {
	            return 0;
	        }
	        return component.Pins.Count;
	    }

	    public int GetNetPinCount(NetDescriptor net)
	    {
	        var rtNet = m_circuit.GetNet(net.BoardName, net.NetName);
	        if (rtNet == null)
	        {
	            return 0;
	        }
	        return rtNet.Pins.Count;
	    }

	    /// <summary>
	    /// Returns the Null sentinel when the device cannot be resolved.
	    /// </summary>
	    public NetClasses.ComponentBsdlInfo GetBsdlInfo(JtagDeviceDescriptor device)
	    {
	        var rtDevice = m_circuit.ResolveJtagComponent(device);
	        if (rtDevice == null)
	        {
	            return NetClasses.ComponentBsdlInfo.Null;
	        }
	        return rtDevice.Bsdl;
	    }

	    /// <summary>
	    /// Each suppression hook returns false, so missing devices, cores and pins are always
	    /// reported.
	    /// </summary>
	    public bool ShouldSuppressMissingJtagErrors(DeviceDescriptor a)
	    {
	        return false;
	    }

	    public bool ShouldSuppressMissingJtagCoreErrors(JtagDeviceDescriptor a, string _)
	    {
	        return false;
	    }

	    public bool ShouldSuppressMissingPinErrors(PinDescriptor pin)
	    {
	        return false;
	    }

	    public bool ShouldSuppressMissingPinErrors(DeviceDescriptor pin)
	    {
	        return false;
	    }

		private readonly RTCircuit m_circuit;
		private readonly System.Func<IEnumerable<RTComponent>> m_chainOrder;
	}
}

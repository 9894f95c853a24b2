/*
 * Exposes JTAG chain operations and device queries to test scripts at runtime. TargetJtag wraps an
 * IRuntimeJtag: it checks access and validates each operation before it flushes, holds off,
 * applies SAFE, checks the chain, runs a connection test or drives PIO pins, and it answers chain
 * and device position questions from a RuntimeChainDescription. Conntest stores its error messages
 * in a field that ConntestResult later reads by index, so ConntestResult gives empty text until a
 * Conntest call has run. TargetJtagDeviceQuery looks up a device by reference and reports its BSDL
 * data: IDCODE, IR capture, IR length and instruction opcodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ConnectionTest;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Runtime.Isolation;
using MELMELIA.XJEase.Runtime.Logging;
using MELMELIA.XJEase.Target;
using Profile = MELMELIA.ProjectClasses.Profile;

//This is the target that will be passed to tests at runtime.

namespace MELMELIA.XJEase.Runtime
{

public class TargetJtag : ITargetJtag
{
	readonly RuntimeChainDescription	m_chainDesc;
	readonly IRuntimeIo					m_io;
	readonly IRuntimeJtag				m_jtag;
	readonly CircuitBase				m_circuit;
	/// <summary>
	/// Replaced by every Conntest call through RunConnTest's out parameter and null before the
	/// first one; ConntestResult reads it.
	/// </summary>
	List<string>						m_connTestErrorList;

	internal TargetJtag(RuntimeChainDescription chainDesc, IRuntimeIo io, IRuntimeJtag jtag, CircuitBase circuit)
	{
		m_chainDesc	= chainDesc;
		m_io		= io;
		m_jtag		= jtag;
		m_circuit	= circuit;
	}

	#region ITargetJtag members

	public void Flush()
	{
		m_jtag.CheckJtagAccess();
		m_jtag.ValidateOperation("use 'FLUSH'", waitForTrstHigh: true, senseCarrierDetect: false);
		m_jtag.Flush();
	}

	public void StartHoldoff()
	{
		m_jtag.CheckJtagAccess();
		m_jtag.Chain.Holdoff(true);
	}

	/// <summary>
	/// Leaving holdoff does not repeat the access check that StartHoldoff makes.
	/// </summary>
	public void EndHoldoff()
	{
		m_jtag.Chain.Holdoff(false);
	}

	public void Safe(FileLocation location)
	{
		m_jtag.SetWaveformCurrentLocation(location);
		m_jtag.CheckJtagAccess(validateLicense: false);
		m_jtag.ValidateOperation("use 'SAFE'", waitForTrstHigh: true, senseCarrierDetect: false);

		// The safe bitstream is only shifted once the TAP state is known, so an unknown state is
		// refused here rather than scanning blind.
		if (m_jtag.Chain.Hwif.TapState == JtagState.Unknown)
			throw new XJEaseRuntimeException("Cannot apply SAFE to the JTAG chain before the JTAG state is known.");

		m_jtag.FlushIfInHoldoff(() => m_jtag.Chain.SafeBitstream());

		m_jtag.ClearWaveformCurrentLocation();
	}

	public void ExternalSafe(FileLocation location)
	{
		m_jtag.ValidateOperation("use 'EXTERNAL_SAFE'", waitForTrstHigh: false, senseCarrierDetect: false);
		m_jtag.SetWaveformCurrentLocation(location);
		m_jtag.Chain.Circuit.CalculateAndApplyExternalSafeBitstream();
		// Listeners are told of the external safe scan only if any have subscribed.
		m_jtag.Chain.InternalScanPerformed?.Invoke(this, WaveformScanEvents.ExternalSafe);
		m_jtag.ClearWaveformCurrentLocation();
	}

	public void CheckChain(ref IntValue result)
	{
		m_jtag.ValidateOperation("use 'CHECKCHAIN'", waitForTrstHigh: false, senseCarrierDetect: false);
		uint detectedDevices = 0;

		// Licensing and TRST-abort failures are excluded from the filter below, so they reach the
		// caller; other hardware errors are printed and swallowed.
		bool ExceptionsToThrow(HardwareException he)
			=> he is LicensingException || he is TrstAbortException;

		try
		{
            m_jtag.CheckChain(out detectedDevices);
		}
		catch (BrokenChainException bce)
		{
			// Set the return value of CHECKCHAIN to 0 if a chain integrity problem is encountered, and print a suitable message.
			m_io.PrintError("CHECKCHAIN: {0}\n", bce.Message);

			// A full count here would read as success, so it becomes 0, while a partial count is
			// kept: on a 4-device chain, 4 becomes 0 but 2 stays 2.
			if (detectedDevices == m_jtag.Chain.ComponentCount)
				detectedDevices = 0;
		}
		catch (HardwareException he) when (!ExceptionsToThrow(he))
		{
			// Set the return value of CHECKCHAIN to 0 if an XJLink problem is encountered, and print a suitable message.
			m_io.PrintError("CHECKCHAIN: {0}\n", he.Message);

			if (detectedDevices == m_jtag.Chain.ComponentCount)
				detectedDevices = 0;
		}

		result = new IntValue(detectedDevices);
	}

	public void Conntest(ref IntValue errors)
	{
		// Uses the circuit's ConntestParm as the output level.
		Conntest(m_circuit.ConntestParm, ref errors);
	}

	public void Conntest(IntValue outputLevel, ref IntValue errors)
	{
		// The net and pin counts are discarded by this overload.
		IntValue nets = default, pins = default;
		Conntest(outputLevel, ref errors, ref nets, ref pins);
	}

	public void Conntest(IntValue outputLevel, ref IntValue errors, ref IntValue nets, ref IntValue pins)
	{
		m_jtag.CheckJtagAccess(validateLicense: false);
		m_jtag.ValidateOperation("use 'CONNTEST'", waitForTrstHigh: false, senseCarrierDetect: false);
		m_jtag.MarkWaveformScanEvent(WaveformScanEvents.Conntest);
		// The level is read with GetValue32 and cast to CTDebugLevel, so it must fit in 32 bits.
		System.Diagnostics.Trace.Assert(outputLevel.ValueWidth <= 32);

		var debugLevel = (CTDebugLevel)outputLevel.GetValue32();
		int errorCount = m_jtag.RunConnTest(debugLevel, out m_connTestErrorList, out uint ctNets, out uint ctPins);
		nets = new IntValue(ctNets);
		pins = new IntValue(ctPins);
		errors = new IntValue((uint)errorCount);
	}

	public void ConntestResult(IntValue index, ref StringValue errorText)
	{
		int i = (int)index.GetValue32();

		// Widths over 31 bits are refused so the int cast cannot be negative. The index is
		// 0-based, and an index past the end gives empty text rather than an error: with 2 stored
		// errors, index 2 returns "".
		if (index.ValueWidth > 31 || m_connTestErrorList == null || i >= m_connTestErrorList.Count)
		{
			errorText = "";
			return;
		}

		errorText = m_connTestErrorList[i];
	}

    /// <summary>
    /// The read flag only picks the wording of PioAccessCheck's error messages.
    /// </summary>
    public void PioAccessInputRead(uint pinsToInputRead, bool read)
    {
        PioAccessCheck(read);
        PioAccessInputReadCore(pinsToInputRead);
    }

    public IntValue PioAccessReadWrite(PioDriveValues driveValues, bool read)
    {
        PioAccessCheck(read);
        return PioAccessReadWriteCore(driveValues, read);
    }

    private void PioAccessCheck(bool read)
    {
        m_jtag.CheckJtagAccess(validateLicense: true);
        // The original XJLink only allows PIO access inside a raw JTAG block and outside holdoff.
        if (m_jtag.Chain.Hwif.Type == XJLinkType.V1)
        {
            if (!m_jtag.InRawJtagBlock)
                throw new XJEaseRuntimeException("Cannot " + (read ? "read" : "set") + " PIO pins outside a 'JTAG' block when using an original XJLink");

            if (m_jtag.Chain.InHoldOff)
                throw new XJEaseRuntimeException("Cannot " + (read ? "read" : "set") + " PIO pins inside a 'HOLDOFF' block when using an original XJLink");
        }
    }

	private void PioAccessInputReadCore(uint pinsToInputRead)
	{
        // Example: requested pins 0b0110 with current inputs 0b0010 give a mask of 0b0100. That is
        // nonzero, so all of 0b0110 is set as inputs. If every requested pin is already an input,
        // the hardware is not touched.
        uint currentInputs = GetCurrentPioInputs(m_jtag.Chain.Hwif);

        // Apply the current inputs to the input read mask
        uint InputMask = pinsToInputRead & ~currentInputs;

        // If any requested pins are not already inputs, set all requested pins as inputs
        if (InputMask != 0)
            m_jtag.Chain.Hwif.PioAccess(set: 0, clear: 0, pinsToInputRead, read: false);
    }

    private IntValue PioAccessReadWriteCore(PioDriveValues driveValues, bool read)
    {
        uint pioData = m_jtag.Chain.Hwif.PioAccess(driveValues.SetMask, driveValues.ClearMask, driveValues.InputMask, read);
        
		m_jtag.SetPioUsed();

        // A read returns the pin data as a 20-bit value; a write returns 0.
        return read ? new IntValue(pioData, 20) : new IntValue(0);
	}


    /// <summary>
    /// Bit i of the returned mask is set when PIO i is in the Input state.
    /// </summary>
    uint GetCurrentPioInputs(HardwareHandle hwif)
    {
        DriveValue[] pios = hwif.GetPioState();

        uint mask = 0;

        for (int i = 0; i < pios.Length; ++i)
            if (pios[i] == DriveValue.Input)
                mask |= (1U << i);

        return mask;
    }

	public void GetJtagDeviceCount(IntValue chainNum, ref IntValue count)
	{
		IntValue GetJtagDeviceCountCore()
		{
			int chainIndex = ExtractChainIndex(chainNum);

			// A chain number past the end gives a count of 0 instead of the error that
			// GetJtagDevice raises.
			if (chainIndex >= m_chainDesc.Routes.Count)
				return new IntValue(0);

			// A dynamic chain counts only the devices in the active profile or subchain, which can
			// be fewer than the static route.
			if (m_jtag.Chain.IsDynamicChain)
			{
				var order = GetTapDynamicChainOrder(chainIndex);
				return new IntValue((uint)order.Count());
			}

			return new IntValue((uint)m_chainDesc.Routes[chainIndex].Count);
		}

		count = GetJtagDeviceCountCore();
	}

	public void GetJtagDevice(IntValue chainNum, IntValue deviceNum, ref StringValue result)
	{
		int chainIndex = ExtractChainIndex(chainNum);
		int deviceIndex = ExtractDeviceIndex(chainIndex, deviceNum);

		if (m_jtag.Chain.IsDynamicChain)
		{
			var order = GetTapDynamicChainOrder(chainIndex);

			// ExtractDeviceIndex checked the static route; the dynamic order can be shorter, so
			// the position is checked again. Count and ElementAt each re-run the lazy query.
			if (deviceIndex >= order.Count())
				throw new XJEaseRuntimeException($"There is no JTAG device at position '{deviceIndex + 1}' in chain '{chainIndex + 1}'");

			result = order.ElementAt(deviceIndex);
		}
		else
		{
			result = m_chainDesc.Routes[chainIndex][deviceIndex].DisplayName;
		}
	}

	private IEnumerable<string> GetTapDynamicChainOrder(int chainIndex)
	{
		List<RTComponent> chainOrder;

		// With no profile, devices are kept if they belong to the named subchain; with a profile,
		// they are kept if they belong to any of its subchains.
		if (m_jtag.Chain.Profile == null)
		{
			var subchain = m_chainDesc
				.Subchains.Find(p => p.Name == m_jtag.Chain.Subchain);

			chainOrder = m_chainDesc.ChainOrder.Where(d => subchain.DevicesInChain.Contains(d.ToDescriptor())).ToList();
		}
		else
		{
			var profile = m_chainDesc
				.Profiles.Find(p => p.Name == m_jtag.Chain.Profile);

			chainOrder = m_chainDesc.ChainOrder.Where(d =>
				profile.Subchains.Any(s => s.DevicesInChain.Contains(d.ToDescriptor()))).ToList();
		}

		// Pairs every route device with every kept device and keeps the pairs whose display names
		// match, so names come out in route order.
		return m_chainDesc.Routes[chainIndex]
			.SelectMany(d => chainOrder, (d, dr) => new { d, dr })
			.Where(a => a.d.DisplayName == a.dr.DisplayName)
			.Select(a => a.dr.DisplayName);
	}

	private int ExtractChainIndex(IntValue chainNum)
	{
		if (chainNum.IsZero)
			throw new XJEaseRuntimeException("JTAG Chain is 1-based.");

		// Example: chain number 1 gives index 0. There is no upper bound check here; callers test
		// the index against Routes.
		int index = (int)chainNum.GetValue32() - 1;

		return index;
	}

	private int ExtractDeviceIndex(int chainIndex, IntValue deviceNum)
	{
		if (deviceNum.IsZero)
			throw new XJEaseRuntimeException("JTAG device positions are 1-based.");

		int index = (int)deviceNum.GetValue32() - 1;

		// The chain index is checked here too, so GetJtagDevice fails with this message for an
		// unknown chain.
		if (chainIndex >= m_chainDesc.Routes.Count || index >= m_chainDesc.Routes[chainIndex].Count)
			throw new XJEaseRuntimeException($"There is no JTAG device at position '{index + 1}' in chain '{chainIndex + 1}'");

		return index;
	}

	/// <summary>
	/// These pass the chain description's lists straight through, not copies.
	/// </summary>
	public IList<Profile> Profiles => m_chainDesc.Profiles;

	public IList<Subchain> Subchains => m_chainDesc.Subchains;

	public List<RTComponent> ChainOrder => m_chainDesc.ChainOrder;

	#endregion
}

public class TargetJtagDeviceQuery : ITargetJtagDeviceQuery
{
	readonly IRuntimeCircuitQuery	m_circuitQuery;

	internal TargetJtagDeviceQuery(IRuntimeCircuitQuery circuitQuery)
	{
		m_circuitQuery = circuitQuery;
	}

	#region ITargetJtagDeviceQuery members

	public void GetIdcode(StringValue deviceRef, ref IntValue mask, ref IntValue code, ref IntValue hasCode)
	{
		RTComponent component = m_circuitQuery.FindDevice(deviceRef.Value, true);

		NCRegisterMask idcode = component.Bsdl.IdCode;

		// An IDCODE value of 0 counts as no IDCODE: mask and code come back as 1-bit zeros and
		// hasCode as false.
		if (idcode.Value == 0)
		{
			mask = new IntValue(0, 1);
			code = new IntValue(0, 1);
			hasCode = false;
			return;
		}

		const UInt32 stdIdCodeWidth = 32;
		// IDCODE mask and value are always reported at 32 bits.
		mask = new IntValue(idcode.Mask, stdIdCodeWidth);
		code = new IntValue(idcode.Value, stdIdCodeWidth);
		hasCode = true;
	}

	public void GetIrCapture(StringValue deviceRef, ref IntValue mask, ref IntValue value)
	{
		RTComponent component = m_circuitQuery.FindDevice(deviceRef.Value, true);

		NCMaskedValue irCapture = component.Bsdl.IrCapture;

		// Mask and value are resized to the device's instruction length, so their widths match the
		// instruction register.
		uint irLen = (uint)component.InstructionLen;
		mask	= irCapture.Mask.OfWidth(irLen);
		value	= irCapture.Value.OfWidth(irLen);
	}

	public void GetIrLength(StringValue deviceRef, ref IntValue length)
	{
		RTComponent component	= m_circuitQuery.FindDevice(deviceRef.Value, true);
		length	= new IntValue((ulong)component.InstructionLen);
	}

	public void IsInstructionSupported(StringValue deviceRef, StringValue opcode, ref IntValue result)
	{
		RTComponent component = m_circuitQuery.FindDevice(deviceRef.Value, true);
		// The bool from Contains is stored in the IntValue result.
		result = component.Bsdl.Instructions.Contains(opcode.Value);
	}

	public void GetOpcode(StringValue deviceRef, StringValue instruction, ref IntValue opcode)
	{
		RTComponent component = m_circuitQuery.FindDevice(deviceRef.Value, true);
		// An unknown instruction name is caught by the null check below and raised as an invalid
		// opcode.
		NCJtagInstruction instruct = component.Bsdl.Instructions[instruction.Value];

		if (instruct == null)
			throw new XJEaseRuntimeException("'" + instruction.Value + "' is not a valid opcode.");

		uint irLen = (uint)component.InstructionLen;

		// Copies the opcode one bit at a time into an IR-length value, bit 0 to bit 0; for a 4-bit
		// IR, bits 0 to 3 are copied.
		var ret = new IntValueBuilder(irLen);
		for (uint bit = 0; bit < irLen; ++bit)
			ret[bit] = instruct.Opcode.GetBit(bit);

		opcode = ret;
	}

	#endregion
}

} // end namespace MELMELIA.XJEase.Runtime

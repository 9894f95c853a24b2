using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// An open connection to an XJLink: the JTAG chain behind it (IR and DR data sets, TAP state,
    /// TCK frequency, headers and trailers), its pin map and PIO pins. Scans are carried out at
    /// once, so the asynchronous calls complete before they return and a checkpoint has nothing
    /// left to wait for.
    /// </summary>
    public abstract partial class HardwareHandle : IDisposable
    {
        /// <summary>The byte shifted through the chain behind the data to prove the chain is whole.</summary>
        public const int DefaultMagicByte = 0xA5;

        private const int MagicBits = 8;

        private readonly DataSet m_dr = new DataSet(DataSetType.Dr, 0);
        private readonly DataSet m_ir = new DataSet(DataSetType.Ir, 0);
        private HeadersTrailers m_headersTrailers;
        private PinMapping m_startupPinMap;
        private Frequency m_tckFrequency = Frequency.SafeTck;
        private uint m_holdoffDepth;

        protected HardwareHandle(IXJLink link, HardwareConfig config)
        {
            XJLink = link;
            Config = config ?? new HardwareConfig();
        }

        public IXJLink XJLink { get; }
        public HardwareConfig Config { get; set; }
        public uint SerialNumber => XJLink.SerialNumber;
        public XJLinkType Type => XJLink.Type;

        public DataSet Dr => m_dr;
        public DataSet Ir => m_ir;

        public uint DrLength
        {
            get => m_dr.ChainLength;
            set => m_dr.Resize(value);
        }

        public uint IrLength
        {
            get => m_ir.ChainLength;
            set => m_ir.Resize(value);
        }

        public JtagState TapState
        {
            get => TapController.State;
            set => TapController.State = value;
        }

        public virtual byte MagicByte { get; set; } = DefaultMagicByte;
        public virtual bool MagicByteEnabled { get; set; } = true;

        public bool DynamicChainDebug { get; set; }
        public bool DynamicChainDebugJtagData { get; set; }
        public bool InTrst { get; set; }
        public bool IsDynamicChain { get; set; }
        public bool SuppressTckWarnings { get; set; }
        public bool TimeOutOccurred { get; set; }
        public bool IsDisposed { get; private set; }
        public bool InHoldoff => m_holdoffDepth > 0;

        public PinMapping PinMap { get; private set; }

        /// <summary>Runs the test-reset sequence; the link's own runner unless replaced.</summary>
        public ISequenceRunner TrstRunner { get; set; }

        public event EventHandler ChainReset;
        public event EventHandler TckFrequencyChanged;

        public Frequency TckFrequency
        {
            get => m_tckFrequency;
            set
            {
                var applied = SetupFrequencyInternal(TdiTckDriver.Tck, value);
                if (applied != m_tckFrequency)
                {
                    m_tckFrequency = applied;
                    TckFrequencyChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #region Link-specific parts

        private protected abstract Tap TapController { get; }

        /// <summary>One TCK cycle with the given TMS and TDI; returns TDO.</summary>
        private protected abstract bool ClockTck(bool tms, bool tdi);

        private protected abstract Frequency SetupFrequencyInternal(TdiTckDriver tck, Frequency freq);

        private protected abstract void SwitchPowerInternal(bool powerOn);

        /// <summary>Sets, clears, releases (input) or returns to their pin-map function the PIO pins in the masks; returns the pin levels.</summary>
        public abstract uint PioAccess(uint pinsSet, uint pinsUnset, uint pinsInput, uint pinsUnselect, bool read, bool verify);


        public abstract ISequenceRunner GetDefaultSequenceRunner();

        /// <summary>Applies a pin map to the link's connector.</summary>
        private protected abstract void ApplyPinMap(PinMapping pinmap);

        #endregion

        public void SwitchPower(bool powerOn) => SwitchPowerInternal(powerOn);

        /// <summary>Loads a pin map; the first one loaded is the one <see cref="RestorePinMap"/> returns to.</summary>
        public virtual void SetupPinMap(PinMapping value, bool verify)
        {
            if (verify)
            {
                var error = value.CheckPinMap(false);
                if (error != null)
                    throw new PinMapException(error);
            }
            if (m_startupPinMap == null)
                m_startupPinMap = value;
            PinMap = value;
            ApplyPinMap(value);
            TrstRunner ??= GetDefaultSequenceRunner();
        }

        public virtual void RestorePinMap()
        {
            if (m_startupPinMap != null)
            {
                PinMap = m_startupPinMap;
                ApplyPinMap(m_startupPinMap);
            }
        }

        /// <summary>Puts every TAP in Test-Logic-Reset and then Run-Test/Idle.</summary>
        public virtual void Reset()
        {
            TapController.Reset();
            TapController.MoveTo(JtagState.Idle);
            ChainReset?.Invoke(this, EventArgs.Empty);
        }

        public void ScanIR(JtagState endState, bool rti) => Scan(true, endState, rti, true);

        public void ScanDR(JtagState endState, bool rti) => Scan(false, endState, rti, true);

        public void AsyncScanIR(JtagState endState, bool rti, ScanEventHandler callback, ScanDataOptions options) =>
            AsyncScan(true, endState, rti, callback, options);

        public void AsyncScanDR(JtagState endState, bool rti, ScanEventHandler callback, ScanDataOptions options) =>
            AsyncScan(false, endState, rti, callback, options);

        private void AsyncScan(bool ir, JtagState endState, bool rti, ScanEventHandler callback, ScanDataOptions options)
        {
            var status = ErrorCode.Success;
            try
            {
                Scan(ir, endState, rti, options != ScanDataOptions.None);
            }
            catch (BrokenChainException)
            {
                status = ErrorCode.ReadUnexpectedData;
            }
            if (callback != null)
            {
                callback(this, new ScanEventArgs(ir ? Ir : Dr, status));
            }
            else if (status != ErrorCode.Success)
            {
                throw new BrokenChainException("The JTAG chain appears to be broken.");
            }
        }

        /// <summary>
        /// Shifts the IR or DR data set through the chain, headers and trailers around it and the
        /// magic byte in front, captures what comes out, and leaves the TAPs in the end state (or
        /// Run-Test/Idle). The magic byte must come out behind the chain's data, else the chain is
        /// broken.
        /// </summary>
        private void Scan(bool ir, JtagState endState, bool rti, bool checkChain)
        {
            var data = ir ? Ir : Dr;
            var header = ir ? m_headersTrailers?.IrHeader : m_headersTrailers?.DrHeader;
            var trailer = ir ? m_headersTrailers?.IrTrailer : m_headersTrailers?.DrTrailer;
            var bits = new List<bool>();
            if (MagicByteEnabled)
                for (int i = 0; i < MagicBits; i++)
                    bits.Add((MagicByte >> i & 1) != 0);
            int dataStart = bits.Count + (header?.Length ?? 0);
            if (header != null)
                bits.AddRange(header);
            for (uint i = 0; i < data.ChainLength; i++)
                bits.Add(data.GetOutCell(i) != 0);
            if (trailer != null)
                bits.AddRange(trailer);

            TapController.MoveTo(ir ? JtagState.IrShift : JtagState.DrShift);
            var tdo = new bool[bits.Count];
            for (int i = 0; i < bits.Count; i++)
                tdo[i] = ClockTck(i == bits.Count - 1, bits[i]);
            TapController.State = ir ? JtagState.IrExit1 : JtagState.DrExit1;

            int chainLength = bits.Count - (MagicByteEnabled ? MagicBits : 0);
            int captureStart = (header?.Length ?? 0);
            for (uint i = 0; i < data.ChainLength; i++)
                data.SetInCell(i, tdo[captureStart + i]);

            var update = ir ? JtagState.IrUpdate : JtagState.DrUpdate;
            TapController.MoveTo(update);
            if (rti || endState == JtagState.Idle)
                TapController.MoveTo(JtagState.Idle);
            else if (endState != update && endState != JtagState.Null)
                TapController.MoveTo(endState);

            if (MagicByteEnabled && checkChain)
            {
                for (int i = 0; i < MagicBits; i++)
                {
                    if (tdo[chainLength + i] != ((MagicByte >> i & 1) != 0))
                        throw new BrokenChainException("The JTAG chain appears to be broken.");
                }
            }
        }

        /// <summary>
        /// Scans a data set's worth of cells at a time while nothing else is queued: there is no
        /// queue here, so these only track the holdoff depth.
        /// </summary>
        public void AsyncHoldoff() => m_holdoffDepth++;

        public void AsyncFlush() => m_holdoffDepth = 0;

        public void AsyncCheckpoint()
        {
        }

        public void TmsFlush()
        {
        }

        public void ChainCopy(DataSet destination, uint destinationOffset, uint length, IntValue source, uint sourceOffset) =>
            destination.CopyFrom(destinationOffset, length, source, sourceOffset);

        /// <summary>Bits shifted around the data of every IR and DR scan, to bypass devices out of the chain.</summary>
        public void SetHeadersTrailers(HeadersTrailers headersTrailers, bool apply)
        {
            m_headersTrailers = headersTrailers;
        }

        public HeadersTrailers GetHeadersTrailers() => m_headersTrailers;

        /// <summary>Clocks TCK with TMS low (Run-Test/Idle cycles after a scan).</summary>
        public void ClockChain(uint count, bool waitForCompletion) => TapController.ClockChain(count);

        /// <summary>
        /// Resets the chain, which selects IDCODE (or BYPASS) in every device, and reads the
        /// IDCODEs: a captured 1 starts a 32-bit IDCODE, a 0 is a device in BYPASS (IDCODE 0).
        /// </summary>
        public void GetIdCodes(bool keepTapState, int deviceCount, out List<uint> idCodes)
        {
            idCodes = new List<uint>();
            var savedLength = DrLength;
            var saved = Dr.Clone();
            try
            {
                Reset();
                DrLength = (uint)Math.Max(deviceCount, 1) * 32;
                for (uint i = 0; i < DrLength; i++)
                    Dr.SetCell(i, 1);
                ScanDR(JtagState.Idle, true);
                uint pos = 0;
                while (idCodes.Count < deviceCount && pos < DrLength)
                {
                    if (Dr.GetCell(pos) == 0)
                    {
                        idCodes.Add(0);
                        pos++;
                        continue;
                    }
                    uint id = 0;
                    for (int b = 0; b < 32 && pos < DrLength; b++, pos++)
                        if (Dr.GetCell(pos) != 0)
                            id |= 1u << b;
                    idCodes.Add(id);
                }
            }
            finally
            {
                saved.CopyTo(Dr);
                DrLength = savedLength;
            }
        }

        /// <summary>
        /// Shifts a payload through the IR (Channel1) or DR and counts the cells it passes: the
        /// length of the register, found as where the payload comes out. False if it never does
        /// within <paramref name="maxLength"/> cells.
        /// </summary>
        public bool VariableLengthScan(DataSetType type, uint expectedLength, uint maxLength, byte[] payload, uint payloadBits, out DataSet dataSet, out uint length)
        {
            bool ir = type == DataSetType.Channel1 || type == DataSetType.Ir;
            var pattern = new bool[payloadBits];
            for (int i = 0; i < payloadBits; i++)
                pattern[i] = (payload[i / 8] >> (i % 8) & 1) != 0;

            TapController.MoveTo(ir ? JtagState.IrShift : JtagState.DrShift);
            int total = (int)(maxLength + payloadBits);
            var tdo = new bool[total + payloadBits];
            for (int i = 0; i < tdo.Length; i++)
            {
                bool tdi = i < payloadBits ? pattern[i] : ir;
                tdo[i] = ClockTck(i == tdo.Length - 1, tdi);
            }
            TapController.State = ir ? JtagState.IrExit1 : JtagState.DrExit1;
            TapController.MoveTo(JtagState.Idle);

            dataSet = new DataSet(type, maxLength);
            length = 0;
            for (uint start = 0; start <= maxLength; start++)
            {
                bool match = true;
                for (int i = 0; i < payloadBits && match; i++)
                    match = tdo[start + i] == pattern[i];
                if (match)
                {
                    length = start;
                    for (uint i = 0; i < Math.Min(start, maxLength); i++)
                        dataSet.SetInCell(i, tdo[i]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Measures each device's boundary register in turn (the others in BYPASS) and compares it with its BSDL length.</summary>
        public bool CheckDrLengths(IList<NetClasses.ComponentBsdlInfo> devices, CancellationToken token, bool stopOnError,
            PrintFormattedTextString printText, Action<string> printError)
        {
            bool ok = true;
            var saved = Ir.Clone();
            var savedLength = IrLength;
            try
            {
                uint irTotal = (uint)devices.Sum(d => (long)d.InstructionLen);
                for (int d = 0; d < devices.Count; d++)
                {
                    token.ThrowIfCancellationRequested();
                    IrLength = irTotal;
                    uint offset = 0;
                    // Devices are given TDI end first; the IR is indexed from the TDO end.
                    for (int k = devices.Count - 1; k >= 0; k--)
                    {
                        var bsdl = devices[k];
                        var opcode = k == d ? bsdl.Instructions["SAMPLE"]?.Opcode : null;
                        for (uint b = 0; b < bsdl.InstructionLen; b++)
                            Ir.SetCell(offset + b, opcode == null || b < opcode.Value.Width && opcode.Value.GetBit(b) ? 1 : 0);
                        offset += bsdl.InstructionLen;
                    }
                    ScanIR(JtagState.Idle, true);
                    uint expected = (uint)devices[d].BoundaryLength + (uint)devices.Count - 1;
                    if (!VariableLengthScan(DataSetType.Dr, expected, expected + 64, new byte[] { 0x96, 0xE3, 0x2D, 0x69 }, 32, out _, out uint found) || found != expected)
                    {
                        ok = false;
                        printError?.Invoke($"Device {d + 1}: boundary register length {found - (uint)devices.Count + 1}, expected {devices[d].BoundaryLength}\n");
                        if (stopOnError)
                            break;
                    }
                    else
                    {
                        printText?.Invoke($"Device {d + 1}: boundary register length {devices[d].BoundaryLength}\n", "");
                    }
                }
            }
            finally
            {
                IrLength = savedLength;
                saved.CopyTo(Ir);
            }
            return ok;
        }

        /// <summary>Calibrates the TDO sampling point for the current TCK; links without a skew setting have nothing to do.</summary>
        public virtual void AutoSkew()
        {
        }

        public virtual void AutoSkew(int deviceCount) => AutoSkew();

        public virtual void AutoSkew(string device, int deviceCount) => AutoSkew(deviceCount);

        /// <summary>
        /// Sets the TCK frequency of a dynamic chain. Outside a test reset it is applied at once
        /// (true); inside one it is left to the caller, which must first count the devices.
        /// </summary>
        public virtual bool ApplyDynamicFrequency(string device, Frequency freq, bool allowFallback, bool skew)
        {
            if (InTrst)
                return false;
            TckFrequency = freq;
            if (skew)
                AutoSkew(device, 0);
            return true;
        }

        /// <summary>
        /// Sends a raw packet; the callback gets the words sent back. Only controllers with a packet
        /// interface (XJLink2) override this.
        /// </summary>
        public virtual void SubmitPacket(RawPacket packet, EventHandler<ScanEventArgs> callback)
        {
            throw new NotSupportedException($"The {GetType().Name} handle cannot send raw packets.");
        }

        /// <summary>
        /// Hands this handle's state over to another process. Only controllers that can carry their
        /// state across processes override this.
        /// </summary>
        public virtual ITeleportData Teleport(uint targetProcessId, bool permanent)
        {
            throw new NotSupportedException($"The {GetType().Name} handle cannot be handed over to another process.");
        }

        /// <summary>Takes back the state handed over by <see cref="Teleport"/> into this live handle.</summary>
        public virtual void Materialise(ITeleportData teleportData)
        {
            throw new NotSupportedException($"The {GetType().Name} handle cannot take over another process's handle.");
        }

        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}

/*
 * Keeps an in-memory image of the output bits for every boundary-scan cell in a chain of JTAG
 * components and drives a hardware handle to load instructions and shift data through that chain.
 * Pin requests (SetOutput, SetEnable, SetDefaultInputVal, SetPinACMode) write bits into the
 * whole-chain builder at each component's BoundaryOffset. When the component's last-scanned data
 * register slice covers the cell, they also patch the hardware DR buffer at LastBoundaryOffset,
 * and dirty flags catch two different values written to one cell before the next scan. BaseScan
 * picks each component's instruction, lays out the IR and DR through SetDeviceInstruction, scans,
 * and counts scans; reads and control-cell timing rely on that layout and count. Safe-bitstream
 * building, frequency, pin-map, holdoff and raw/SWD helpers sit on top, and events from the handle
 * invalidate the cached instruction state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ConnectionTest;
using MELMELIA.Errors;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.Runtime.BrokenChain;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.DynamicChain;
using MELMELIA.Runtime.Output;

namespace MELMELIA.Runtime
{
    public class JtagChain : IDisposable
    {
        /// <summary>
        /// BaseScan allows this many asynchronous DR scans in a row with
        /// ScanDataOptions.LoadHardware; on the next one it passes ScanDataOptions.None and
        /// restarts the count, and any synchronous DR scan also restarts it.
        /// </summary>
        private const int MaxScansWithoutChainCheck = 16;
        /// <summary>
        /// Only the starting capacity of m_changeList; the list grows past it when more offsets are
        /// recorded between resets.
        /// </summary>
        private const int ChangeListSize = 1000;

        public IEnumerable<RTComponent> Components { get; }
        public RTCircuit Circuit { get; }
        public HardwareHandle Hwif { get; }

        public string Profile { get; }
        public string Subchain { get; }

        public bool IsDynamicChain { get; }
        public bool HardwareAccessEnabled { get; private set; } = true;

        /// <summary>
        /// Per component in scan order, the DR length under EXTEST, which is its boundary length;
        /// filled once by SetupChain.
        /// </summary>
        public int[] DefaultDrLengths { get; }
        public int ComponentCount => m_componentScanOrder.Count;

        /// <summary>
        /// Sum of InstructionLen over the chain's components, accumulated by SetupChain, which also
        /// gives each component its InstructionOffset from the running total.
        /// </summary>
        public uint IrLength { get; private set; }

        public bool InHoldOff => m_holdOffDepth != 0;
        public event Action HoldoffChanged;

        /// <summary>
        /// Reverse of the sequence given to the constructor, so the last component passed gets
        /// BoundaryOffset 0.
        /// </summary>
        public IList<RTComponent> ComponentScanOrder => m_componentScanOrder;

        public Frequency TargetFrequency { get; private set; }
        /// <summary>
        /// A frequency request changes the target only when its priority is at least this value;
        /// see SetFrequency and PresetFrequency.
        /// </summary>
        private FreqPriority m_frequencyPriority;
        /// <summary>
        /// Instruction last loaded into each component, indexed like m_componentScanOrder.
        /// ResetChainState sets every entry to Invalid, which makes the next SetNextInstruction
        /// treat every device as changed.
        /// </summary>
        private NCInstruction[] m_lastInstruction;
        /// <summary>
        /// One flag per bit of the output chain, set when a value is requested for that cell since
        /// the last ResetChangedFlags; SetChainValue uses it to reject a second, different value
        /// for the same cell.
        /// </summary>
        private readonly bool[] m_valueDirty;
        /// <summary>
        /// Offsets flagged in m_valueDirty, so ResetChangedFlags clears only those entries instead
        /// of the whole array; an offset written twice appears twice.
        /// </summary>
        private readonly List<uint> m_changeList = new List<uint>(ChangeListSize);

        private bool m_lockPinMap;
        private bool m_doAutoSkew;

        private bool m_isDisposed;
        /// <summary>
        /// True while this class itself changes the TCK frequency, so TckFrequencyChanged does not
        /// overwrite TargetFrequency and its priority during that change.
        /// </summary>
        private bool m_settingFreq;
        private ReadOnlyCollection<RTComponent> m_componentScanOrder;
        /// <summary>
        /// Kept in a field and passed to AsyncScanDR; it only records a failing status in
        /// m_lastScanError for CheckForAsyncHardwareError to throw later.
        /// </summary>
        private ScanEventHandler m_asyncDrHandler;
        /// <summary>
        /// Sticky until ResetChainState; CheckForAsyncHardwareError throws on it but does not clear
        /// it.
        /// </summary>
        private ErrorCode m_lastScanError;

        /// <summary>
        /// Nesting depth of Holdoff(true) calls; only the transitions 0→1 and 1→0 reach the
        /// hardware.
        /// </summary>
        private uint m_holdOffDepth = 0;
        /// <summary>
        /// Total BoundaryLength of all components, which is also the width of m_wholeOChain and
        /// m_valueDirty.
        /// </summary>
        private uint m_drLength = 0;
        /// <summary>
        /// Magic byte saved while MagicByte is off, so switching it back on restores the previous
        /// value.
        /// </summary>
        private byte m_saveMagicByte;
        /// <summary>
        /// Asynchronous DR scans since the last synchronous one or the last periodic check;
        /// compared with MaxScansWithoutChainCheck.
        /// </summary>
        private int m_scansWithoutChainCheck;

        public IOutputHandler OutputHandler;

        /// <summary>
        /// Turning the magic byte off saves the current byte and writes 0; turning it on restores
        /// the saved byte. Setting the state it already has does nothing, so the saved byte is not
        /// overwritten by the zero.
        /// </summary>
        public bool MagicByte
        {
            get => Hwif.MagicByteEnabled;
            set
            {
                if (value && !Hwif.MagicByteEnabled)
                {
                    Hwif.MagicByte = m_saveMagicByte;
                    Hwif.MagicByteEnabled = true;
                }
                else if (!value && Hwif.MagicByteEnabled)
                {
                    m_saveMagicByte = Hwif.MagicByte;
                    Hwif.MagicByte = 0;
                    Hwif.MagicByteEnabled = false;
                }
            }
        }

        /// <summary>
        /// Desired output bit for every boundary cell of every component, indexed BoundaryOffset +
        /// cell index; this is the data source for DR scans.
        /// </summary>
        private IntValueBuilder m_wholeOChain;
        /// <summary>
        /// Snapshot of m_wholeOChain taken by DisableHwAccess and put back by RestoreHwAccess.
        /// </summary>
        private IntValue m_copyChain;
        /// <summary>
        /// Set when SetChainValue writes a bit; BaseScan reads it to decide on a scan even when no
        /// component is marked modified.
        /// </summary>
        private bool m_chainDataModified;
        /// <summary>
        /// True right after CreateSafeBitstreamData and cleared by any RecordValueSet; while true,
        /// BaseScan returns early unless a read or forced scan is pending.
        /// </summary>
        private bool m_safeIsUnmodified;
        public bool DirChangeRequired = false;
        public bool ForceNextScan = false;
        public bool CheckConflictingWrites = true;
        public bool IgnoreConflictingDriversOnNet = false;
        public bool SaveWaveform = false;
        /// <summary>
        /// Set by any output, enable or read request and cleared by BaseScan when it resets change
        /// flags; together with ReadRequired it decides whether Scan shifts data.
        /// </summary>
        public bool ChainModified { get; private set; }
        public bool ReadRequired { get; private set; }
        /// <summary>
        /// Incremented once per BaseScan that actually scans; control cells store this number when
        /// enabled or disabled so reads can tell how many scans ago the change happened.
        /// </summary>
        public int ScanCount { get; private set; }

        /// <summary>
        /// None stops BaseScan from calling OutputChain when a synchronous DR scan reports a broken
        /// chain.
        /// </summary>
        public BrokenChainInformation BrokenChainFlags = BrokenChainInformation.Raw;
        public EventHandler<BrokenChainFormatter> BrokenChain;
        public EventHandler<WaveformScanEvents> InternalScanPerformed;
        public EventHandler<WaveformScanEvents> HiddenWaveformScans;

        /// <summary>
        /// Non-dynamic chain: with no profile or subchain name, IsDynamicChain is false.
        /// </summary>
        public JtagChain(RTCircuit circuit, IEnumerable<RTComponent> components, HardwareHandle hwif)
            : this(circuit, components, hwif, null, null)
        {

        }

        public JtagChain(RTCircuit circuit, IEnumerable<RTComponent> components, HardwareHandle hwif, string profileName, string subchainName)
        {
            Circuit = circuit;
            Hwif = hwif;
            // The chain counts as dynamic when either name is non-empty.
            IsDynamicChain = !string.IsNullOrEmpty(profileName) || !string.IsNullOrEmpty(subchainName);
            HardwareAccessEnabled = true;
            Profile = profileName;
            Subchain = subchainName;
            m_asyncDrHandler = CheckScanError;
            Components = components;
            // Example: components A, B, C are scanned as C, B, A, so C's cells start at offset 0
            // of the DR.
            m_componentScanOrder = new ReadOnlyCollection<RTComponent>(components.Reverse().ToList());
            // With no hardware handle the pin map is unlocked and auto skew is on.
            m_lockPinMap = Hwif?.Config.LockPinMap ?? false;
            m_doAutoSkew = Hwif?.Config.AutoSkew ?? true;
            OutputHandler = new NullOutputHandler();
            CheckConflictingWrites = true;
            BrokenChainFlags = BrokenChainInformation.Raw;

            // TargetFrequency stays at its default unless the hardware config provides a
            // frequency.
            if (Hwif?.Config.Frequency != null)
            {
                TargetFrequency = Hwif.Config.Frequency.Value;
                m_frequencyPriority = Hwif.Config.FrequencyPriority;
            }

            int len = m_componentScanOrder.Count;
            DefaultDrLengths = new int[len];
            m_lastInstruction = new NCInstruction[len];
            // SetupChain must run first because it computes m_drLength, which sizes the builder
            // and the dirty array created next.
            SetupChain();
            m_wholeOChain = new IntValueBuilder(m_drLength);
            m_valueDirty = new bool[m_drLength];

            // These subscriptions are removed in Dispose; chain resets and external frequency
            // changes reach this object through them.
            if (Hwif != null)
            {
                Hwif.DrLength = m_drLength;
                Hwif.IrLength = IrLength;
                Hwif.ChainReset += OnResetChain;
                Hwif.TckFrequencyChanged += TckFrequencyChanged;
            }
        }

        /// <summary>
        /// Builds the full safe data (logic defaults and constant nets) in memory only; nothing is
        /// scanned.
        /// </summary>
        public void CreateSafeBitstream()
        {
            CreateSafeBitstreamData(true);
        }

        /// <summary>
        /// Clears only the dirty flags listed in m_changeList, so the next round of pin writes
        /// starts without conflicts.
        /// </summary>
        public void ResetChangedFlags()
        {
            for (int i = 0; i < m_changeList.Count; i++)
            {
                m_valueDirty[m_changeList[i]] = false;
            }
            m_changeList.Clear();
            m_chainDataModified = false;
        }

        /// <summary>
        /// From here ForceScan and BaseScan return without touching hardware; m_copyChain keeps the
        /// chain as it was so later writes can be discarded.
        /// </summary>
        public void DisableHwAccess()
        {
            HardwareAccessEnabled = false;
            m_copyChain = m_wholeOChain.Build();
        }

        /// <summary>
        /// Puts back the snapshot and clears every pending-change flag, so writes made while access
        /// was disabled are dropped and do not trigger a scan.
        /// </summary>
        public void RestoreHwAccess()
        {
            m_wholeOChain = m_copyChain;
            DirChangeRequired = false;
            ChainModified = false;
            ResetChangedFlags();
            ReadRequired = false;
            HardwareAccessEnabled = true;
        }

        public IntValue GetCurrentChain()
        {
            return m_wholeOChain.OfWidth(m_drLength);
        }

        /// <summary>
        /// Loads each component's instruction opcode into the IR and builds the matching DR layout.
        /// dcOffset is the component's position in the DR for this mix of instructions:
        /// boundary-type instructions copy its slice of the desired chain, bypass-type ones a
        /// single 0 bit, IDCODE 32 zero bits. Example: boundary lengths 10, 5, 20 with EXTEST,
        /// BYPASS, EXTEST give offsets 0, 10, 11 and a DR of 31 bits. LastBoundaryOffset/Length
        /// record that layout for reads and direct DR patches.
        /// </summary>
        public void SetDeviceInstruction(NCInstruction[] instructions)
        {
            // Sets the hardware IR and DR lengths for this instruction mix before any cell is
            // written.
            UpdateHwifChainLengths(instructions);
            IntValueBuilder wholeOChain = new IntValueBuilder(m_wholeOChain);
            IntValue zeroes = new IntValue(0, 32);
            int i = 0;
            uint dcOffset = 0;
            foreach (RTComponent device in m_componentScanOrder)
            {
                SetCurrentInstruction(device, instructions[i]);
                switch (instructions[i])
                {
                case NCInstruction.EXTEST:
                case NCInstruction.SAMPLE:
                case NCInstruction.INTEST:
                case NCInstruction.HOLD:
                case NCInstruction.EXTEST_PULSE:
                case NCInstruction.EXTEST_TRAIN:
                    // Copies the component's BoundaryLength bits, starting at its BoundaryOffset
                    // in the desired chain, into the DR at dcOffset.
                    Hwif.ChainCopy(Hwif.Dr, (uint)dcOffset, (uint)device.BoundaryLength, wholeOChain, (uint)device.BoundaryOffset);
                    device.LastBoundaryOffset = (int)dcOffset;
                    device.LastBoundaryLength = device.BoundaryLength;
                    dcOffset += (uint)device.BoundaryLength;
                    break;
                case NCInstruction.BYPASS:
                case NCInstruction.HIGHZ:
                case NCInstruction.CLAMP:
                    Hwif.Dr.SetCell((uint)dcOffset, 0);
                    device.LastBoundaryOffset = (int)dcOffset;
                    device.LastBoundaryLength = 1;
                    dcOffset++;
                    break;
                case NCInstruction.IDCODE:
                    Hwif.ChainCopy(Hwif.Dr, (uint)dcOffset, 32, zeroes, 0);
                    device.LastBoundaryOffset = (int)dcOffset;
                    device.LastBoundaryLength = 32;
                    dcOffset += 32;
                    break;
                default:
                    // Invalid or any other unlisted instruction stops the layout with an
                    // exception; components earlier in the loop already have their new IR bits and
                    // offsets.
                    throw new CircuitException("Component " + device.DisplayName + " invalid instruction setting.");
                }
                i++;
            }

            // Store the current instructions
            if (instructions != m_lastInstruction)
                instructions.CopyTo(m_lastInstruction, 0);
        }

        #region Frequency Setting
        /// <summary>
        /// A zero target is first replaced by FindMaxFrequency, the lowest maximum among the
        /// circuit's JTAG components, before asking the hardware to apply it.
        /// </summary>
        public void ApplyDynamicFrequency(bool allowFallback)
        {
            if (TargetFrequency == Frequency.Zero)
                TargetFrequency = FindMaxFrequency();

            Hwif.ApplyDynamicFrequency(
                ComponentScanOrder.FirstOrDefault()?.DisplayName,
                TargetFrequency,
                allowFallback,
                true);
        }

        /// <summary>
        /// A request below the current priority does not change the frequency: it re-applies the
        /// existing target (dynamic chains) or only re-runs auto skew. The range check applies only
        /// to requests with enough priority.
        /// </summary>
        public void SetFrequency(Frequency frequency, FreqPriority priority)
        {

            if (priority >= m_frequencyPriority)
            {
                if (frequency < Frequency.MinTck || frequency > Frequency.MaxTck)
                {
                    throw new HardwareException(string.Format("Frequency {0} is out of range ({1} - {2})",
                        frequency.Format(), Frequency.MinTck.Format(), Frequency.MaxTck.Format()));
                }
            }

            // SetDynamicFrequency returns false once it has already applied the frequency or reset
            // the subchain, which ends this call; true means it counted the devices in TRST and
            // setting the TCK below still has to happen.
            if (Hwif.IsDynamicChain)
            {
                if (priority < m_frequencyPriority)
                {
                    if (!SetDynamicFrequency(TargetFrequency, m_frequencyPriority))
                    {
                        return;
                    }
                }
                else
                {
                    if (!SetDynamicFrequency(frequency, priority))
                    {
                        return;
                    }
                }
            }

            using (new StoreScanData(Hwif, false, false))
            {
                // Marks the change as internal so TckFrequencyChanged leaves TargetFrequency and
                // the priority alone.
                m_settingFreq = true;
                try
                {
                    // The magic byte is forced on with the default value before auto skew runs;
                    // m_saveMagicByte is not touched here.
                    Hwif.MagicByteEnabled = true;
                    Hwif.MagicByte = (byte)HardwareHandle.DefaultMagicByte;
                    if (priority < m_frequencyPriority)
                    {
                        AutoSkew();
                        return;
                    }
                    Hwif.TckFrequency = frequency;
                    try
                    {
                        AutoSkew();
                    }
                    catch (BrokenChainException)
                    {
                        if (Hwif.InTrst)
                        {
                            Hwif.TckFrequency = frequency;
                            OutputHandler.EmitWarning(new Warning(WarningId.TckFrequencyErrorInTrst));
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // The target becomes the frequency the hardware reports after the change,
                    // which is then stored with the new priority.
                    TargetFrequency = Hwif.TckFrequency;
                    m_frequencyPriority = priority;
                }
                finally
                {
                    m_settingFreq = false;
                }
            }
        }

        /// <summary>
        /// True gives the stored target; false gives the frequency currently set on the hardware.
        /// </summary>
        public Frequency GetFrequency(bool firstJtag)
        {
            if (firstJtag)
                return TargetFrequency;
            else
                return Hwif.TckFrequency;
        }

        public FreqPriority GetFrequencyPriority()
        {
            return m_frequencyPriority;
        }

        /// <summary>
        /// A pin map locked by the hardware config is only replaced when override is true.
        /// </summary>
        public void SetPinMap(PinMapping pinmap, bool @override = false)
        {
            if (!m_lockPinMap | @override)
            {
                Hwif?.SetupPinMap(pinmap, true);
            }
        }

        /// <summary>
        /// A priority above Hardware keeps the stored target and only warns when the BSDL-derived
        /// maximum is lower; otherwise the BSDL-derived maximum is applied and becomes the target,
        /// with the priority left unchanged.
        /// </summary>
        public void AutoSetFrequency(bool autoskew)
        {
            Frequency guessedTargetFrequency = FindMaxFrequency();
            try
            {
                m_settingFreq = true;
                if (m_frequencyPriority > FreqPriority.Hardware)
                {
                    Hwif.TckFrequency = TargetFrequency;
                    if (!Hwif.SuppressTckWarnings && guessedTargetFrequency < TargetFrequency)
                    {
                        OutputHandler.EmitWarning(new Warning(WarningId.TckFrequencyTooHigh));
                    }
                    if (autoskew)
                        AutoSkew();
                }
                else
                {
                    Hwif.TckFrequency = guessedTargetFrequency;
                    if (autoskew)
                        AutoSkew();
                    TargetFrequency = guessedTargetFrequency;
                }
            }
            finally
            {
                m_settingFreq = false;
            }
        }

        /// <summary>
        /// Records a frequency without touching hardware, but only when the priority is at least
        /// the stored one.
        /// </summary>
        public void PresetFrequency(Frequency frequency, FreqPriority priority)
        {
            if (priority >= m_frequencyPriority)
            {
                TargetFrequency = frequency;
                m_frequencyPriority = priority;
            }
        }

        /// <summary>
        /// Stores frequency and priority unconditionally, unlike PresetFrequency.
        /// </summary>
        public void InitialiseFrequency(Frequency frequency, FreqPriority priority)
        {
            TargetFrequency = frequency;
            m_frequencyPriority = priority;
        }
        #endregion

        /// <summary>
        /// Narrows the startup pin map to the subchain reached by tdiPins. First pass: TDI pins not
        /// listed become ignored, listed ones record which TCK and TMS drivers they use, and TDO
        /// pins whose matching TDI is not listed become ignored with slowest slew and weakest
        /// drive. Second pass: TCK and TMS pins of letters no listed TDI uses become ignored.
        /// Example: tdiPins holds only TdiPinB with TCKB and TMSB drivers, so only TckPinB and
        /// TmsPinB survive.
        /// </summary>
        public void SetDynamicChainPinMap(PinMapping startupPinMap, List<PinUsage> tdiPins, bool firstTime)
        {
            if (Hwif == null)
                return;

            // On the first call the full startup map is applied before narrowing.
            if (firstTime)
                SetPinMap(startupPinMap, true);

            uint pinmask = 0;
            TdiTckSeen tdiTckSeen = TdiTckSeen.NoTck;
            TdiTmsSeen tdiTmsSeen = TdiTmsSeen.NoTms;
            PinMapping tmpPinMap = startupPinMap.Clone();

            // Pins is indexed 0 to 19 here, and pin i maps to bit i of pinmask.
            for (int i = 0; i < 20; ++i)
            {
                if (startupPinMap.Pins[i].Usage.IsTdiPin() ||
                    startupPinMap.Pins[i].Usage.IsTmsPin() ||
                    startupPinMap.Pins[i].Usage.IsTckPin())
                {
                    // This mask covers the TDI, TMS and TCK pins of the full startup map, before
                    // any are ignored.
                    pinmask |= 1U << i;
                }

                if (tmpPinMap.Pins[i].Usage.IsTdiPin())
                {
                    if (tdiPins.Contains(tmpPinMap.Pins[i].Usage))
                    {
                        UpdateTdiTckSeen(tmpPinMap.Pins[i].TdiTckDriver, ref tdiTckSeen);
                        UpdateTdiTmsSeen(tmpPinMap.Pins[i].TdiTmsDriver, ref tdiTmsSeen);
                    }
                    else
                    {
                        tmpPinMap.Pins[i].Usage = PinUsage.IgnoredPin;
                        tmpPinMap.Pins[i].InputVoltage = PinInputVoltage.None;
                    }
                }
                else if (tmpPinMap.Pins[i].Usage.IsTdoPin())
                {
                    if (!tdiPins.Contains(TdiFromTdo(tmpPinMap.Pins[i].Usage)))
                    {
                        tmpPinMap.Pins[i].Usage = PinUsage.IgnoredPin;
                        tmpPinMap.Pins[i].Slew = SlewRate.VerySlow;
                        tmpPinMap.Pins[i].Strength = DriveStrength.Weakest;
                    }
                }
            }

            Hwif.PioAccess(0, pinmask, 0, 0, false, true);

            // The mask is rebuilt from the narrowed map, so it holds only the TDI, TCK and TMS
            // pins that remain in use.
            pinmask = 0;
            for (int i = 0; i < 20; ++i)
            {
                if ((tmpPinMap.Pins[i].Usage.IsTckPin() &&
                    !TdiTckSeenMatch(tdiTckSeen, tmpPinMap.Pins[i].Usage)) ||
                    (tmpPinMap.Pins[i].Usage.IsTmsPin() &&
                    !TdiTmsSeenMatch(tdiTmsSeen, tmpPinMap.Pins[i].Usage)))
                {
                    tmpPinMap.Pins[i].Usage = PinUsage.IgnoredPin;
                    tmpPinMap.Pins[i].InputVoltage = PinInputVoltage.None;
                }

                if (tmpPinMap.Pins[i].Usage.IsTdiPin() ||
                    tmpPinMap.Pins[i].Usage.IsTckPin() ||
                    tmpPinMap.Pins[i].Usage.IsTmsPin())
                {
                    pinmask |= 1U << i;
                }
            }

            SetPinMap(tmpPinMap, true);

            Hwif.PioAccess(0, 0, 0, pinmask, false, true);
        }

        /// <summary>
        /// Writes the disable bitstream (BSDL safe chains, every pin's requested enable off)
        /// without logic defaults or constant nets, then stamps the control cells with the current
        /// scan count.
        /// </summary>
        public virtual void SetAllDisableNoConstant()
        {
            CreateDisableBitstream();
            RecordScanNumber();
        }

        /// <summary>
        /// Saving the default byte in m_saveMagicByte means a later MagicByte = true after raw mode
        /// restores this value.
        /// </summary>
        public void InitialiseHardware(bool autoskew = true)
        {
            Hwif.MagicByte = m_saveMagicByte = (byte)HardwareHandle.DefaultMagicByte;
            Hwif.MagicByteEnabled = true;
            Hwif.SwitchPower(true);
            AutoSetFrequency(autoskew);
        }

        /// <summary>
        /// Like InitialiseHardware but marks the hardware as a dynamic chain and resets the TAP
        /// instead of setting the frequency.
        /// </summary>
        public void InitialiseDynamicChain()
        {
            Hwif.IsDynamicChain = true;
            Hwif.MagicByte = m_saveMagicByte = (byte)HardwareHandle.DefaultMagicByte;
            Hwif.MagicByteEnabled = true;
            Hwif.SwitchPower(true);
            Hwif.Reset();
        }

        /// <summary>
        /// Applies the external safe bitstream, then puts every device in EXTEST with one IR scan
        /// and two DR scans. Each broken-chain failure is rethrown with a message naming the step
        /// and the profile. With no devices only the external safe bitstream is applied.
        /// </summary>
        public void CompleteProfile()
        {
            Circuit.CalculateAndApplyExternalSafeBitstream();

            if (ComponentCount == 0)
            {
                return;
            }

            var instr = new NCInstruction[m_componentScanOrder.Count];
            for (int i = 0; i < m_componentScanOrder.Count; i++)
                instr[i] = NCInstruction.EXTEST;

            SetDeviceInstruction(instr);
            try
            {
                // The IR must be loaded before the DR scans so the DR layout matches the EXTEST
                // one built by SetDeviceInstruction.
                Hwif.ScanIR(JtagState.IRUpdate, true);
            }
            catch (BrokenChainException)
            {
                throw new BrokenChainException(
                    "Broken chain detected when scanning all JTAG devices in profile '" + Profile + "' into EXTEST.");
            }

            try
            {
                Hwif.ScanDR(JtagState.IRUpdate, true);
            }
            catch (BrokenChainException)
            {
                throw new BrokenChainException(
                    "Broken chain detected on first Boundary Scan Register scan in EXTEST in profile '" + Profile + "'.");
            }

            try
            {
                Hwif.ScanDR(JtagState.IRUpdate, true);
            }
            catch (BrokenChainException)
            {
                throw new BrokenChainException(
                    "Broken chain detected after applying safe bitstream in profile '" + Profile + "'.");
            }
        }

        public void ValidateDynamicChain()
        {
            // An empty subchain has nothing to validate; the message is printed only when dynamic
            // chain debugging is on.
            if (ComponentCount == 0)
            {
                if (Hwif.DynamicChainDebug)
                {
                    OutputHandler.TextOutput(OutputTextType.UserText, null,
                        "No JTAG devices to validate in subchain '" + Subchain + "'.\n\n");
                }
                return;
            }

            // Validation needs a known TAP state, otherwise it stops with an exception before any
            // scan.
            if (Hwif.TapState == JtagState.Unknown)
            {
                throw new HardwareException("Cannot start TRST Validate step as system does not know current JTAG state in subchain '" + Subchain + "'.");
            }

            ValidateDynamicChain dynChainVal = new ValidateDynamicChain(Hwif, this, OutputHandler);
            dynChainVal.Validate();
        }

        public void Reset()
        {
            Hwif.SwitchPower(true);
            Hwif.RestorePinMap();
            Hwif.Reset();
        }

        /// <summary>
        /// Nested holdoffs: only the outermost start and the matching final end reach the hardware
        /// and raise HoldoffChanged. Example: start, start, end leaves depth 1 with no flush; the
        /// second end flushes.
        /// </summary>
        public void Holdoff(bool start)
        {
            if (start)
            {
                if (m_holdOffDepth++ == 0)
                {
                    Hwif.AsyncHoldoff();
                    HoldoffChanged();
                }
            }
            else
            {
                // Each end must follow a start; an unmatched end fails the assertion.
                Trace.Assert(m_holdOffDepth != 0);
                if (--m_holdOffDepth == 0)
                {
                    Hwif.AsyncFlush();
                    HoldoffChanged();
                }
            }
        }

        public uint GetHoldoffDepth()
        {
            return m_holdOffDepth;
        }

        /// <summary>
        /// Sets the depth directly; a non-zero depth requests a hardware holdoff, and
        /// HoldoffChanged is raised whenever the depth changes.
        /// </summary>
        public void SetHoldoffDepth(uint state)
        {
            if (state != m_holdOffDepth)
            {
                m_holdOffDepth = state;
                if (m_holdOffDepth > 0)
                {
                    Hwif.AsyncHoldoff();
                }
                HoldoffChanged();
            }
        }

        /// <summary>
        /// Raw mode runs with the magic byte off; the current byte is kept in m_saveMagicByte by
        /// the property setter.
        /// </summary>
        public void StartRaw()
        {
            MagicByte = false;
        }

        /// <summary>
        /// No TAP reset is issued while the hardware is in TRST.
        /// </summary>
        public void Restart()
        {
            if (Hwif.InTrst)
            {
                return;
            }
            Hwif.Reset();
        }

        /// <summary>
        /// Leaves raw mode: magic byte and pin map restored, IR length set back to the chain's full
        /// length, and instruction state invalidated so the next scan reloads every instruction
        /// before the reset.
        /// </summary>
        public void EndRaw()
        {
            MagicByte = true;
            Hwif.RestorePinMap();
            Hwif.IrLength = IrLength;
            ResetChainState();
            Restart();
        }

        /// <summary>
        /// Auto skew is only attempted when the chain has devices; with forceReset, a static
        /// chain's next scan is also forced, while a dynamic chain is left unscanned.
        /// </summary>
        public void SwdBackToJtag(bool forceReset)
        {
            MagicByte = true;
            Hwif.RestorePinMap();
            if (ComponentCount > 0)
            {
                AutoSkew();
            }
            if (forceReset)
            {
                Restart();
                // If our chain is dynamic then after the reset we don't
                // want to start scanning because we are likely in
                // the middle of validating it.
                if (!IsDynamicChain)
                {
                    ForceNextScan = true;
                }
            }
        }

        /// <summary>
        /// Full safe bitstream including logic-block defaults, then scanned to the hardware.
        /// </summary>
        public virtual void SafeBitstream()
        {
            DoSafeBitstream(true);
        }

        /// <summary>
        /// Safe bitstream without logic defaults; constant nets are only used when their source
        /// priority is at least OutputEnableSafeVals.
        /// </summary>
        public void DefaultBitstreamWithAnalyserConstants()
        {
            DoSafeBitstream(false);
        }

        /// <summary>
        /// Predicts SetEnable's result without changing the chain. For a pin whose output cell also
        /// acts as control cell, RequestedEnableVal is set temporarily to evaluate the pending
        /// output write and then restored. The answer compares the control bit in the desired chain
        /// with the bit that the requested state needs.
        /// </summary>
        public bool WhatWouldSetEnableReturn(RTPin pin, bool enable)
        {
            RTCell scancell = pin.ScanCellC;
            bool res = false;
            var component = pin.Component;
            uint o_offset;
            bool o_enable = pin.RequestedEnableVal;
            if (scancell == pin.ScanCellO && scancell != null)
            {
                pin.RequestedEnableVal = enable;
                if (enable)
                {
                    if (pin.RequestedWriteVal != pin.ScanCellO.DisableValue)
                    {
                        res = WhatWouldSetOutputReturn(pin, pin.RequestedWriteVal);
                    }
                }
            }
            pin.RequestedEnableVal = o_enable;
            if (scancell == null)
            {
                throw new CircuitException("No control cell on " + pin.DisplayName + " (" + pin.Name + ").");
            }
            // The output cell's DisableValue sets the polarity: with DisableValue true, enabling
            // needs a 0 in the control cell and disabling a 1.
            bool one = pin.ScanCellO.DisableValue;
            bool zero = !one;
            o_offset = (uint)(scancell.Index + component.BoundaryOffset);
            bool true_enable = enable ? zero : one;
            if (GetChainValue(o_offset) == true_enable)
            {
                return res;
            }
            else
            {
                // An output cell that is also the control cell is not rewritten here when
                // enabling, so the prediction is false in that case.
                if ((scancell == pin.ScanCellO) && (enable))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Enables or disables the pin's drive by writing its control cell. If the cell already
        /// holds the needed bit, the write is only recorded for conflict checks and the method
        /// returns whether the output changed. Otherwise it updates the cell's
        /// ControlEnabled/ControlDisabled/ControlLast stamps, which
        /// PinCannotBeReadBecauseCurrentlyOutputting uses, writes the bit and marks the component
        /// modified.
        /// </summary>
        public virtual bool SetEnable(RTPin pin, bool enable)
        {
            if (!pin.Component.InChain)
                throw new CircuitException("Unable to control " + pin.DisplayName + " (" + pin.Name + ") in current chain.");
            RTComponent component = pin.Component;
            RTCell scancell = pin.ScanCellC;
            uint o_offset;
            bool changed = false;
            // Output cell doubling as control cell: enabling writes the remembered value through
            // SetOutput; in every other case the remembered write value becomes the disable value.
            if (scancell == pin.ScanCellO && scancell != null)
            {
                pin.RequestedEnableVal = enable;
                if (enable)
                {
                    if (pin.RequestedWriteVal != pin.ScanCellO.DisableValue)
                    {
                        changed = SetOutput(pin, pin.RequestedWriteVal);
                    }
                    else
                    {
                        pin.RequestedWriteVal = pin.ScanCellO.DisableValue;
                    }
                }
                else
                {
                    pin.RequestedWriteVal = pin.ScanCellO.DisableValue;
                }
            }
            if (scancell == null)
            {
                throw new CircuitException("No control cell on " + pin.DisplayName + " (" + pin.Name + ").");
            }
            RTCell cell = component.Cells[scancell.Index];
            bool one = pin.ScanCellO.DisableValue;
            bool zero = !one;
            o_offset = (uint)(scancell.Index + component.BoundaryOffset);
            bool true_enable = enable ? zero : one;
            if (GetChainValue(o_offset) != true_enable)
            {
                if (enable)
                {
                    // A toggle within one scan is undone: if the cell was disabled during this
                    // same scan, the earlier disable stamp is restored from ControlLast. Example:
                    // ScanCount 5, disabled at 5 then enabled at 5 restores ControlDisabled to its
                    // previous value and sets ControlEnabled to 5.
                    if (cell.ControlDisabled == ScanCount)
                    {
                        cell.ControlDisabled = cell.ControlLast;
                    }
                    cell.ControlLast = cell.ControlEnabled;
                    cell.ControlEnabled = ScanCount;
                }
                else
                {
                    if (cell.ControlEnabled == ScanCount)
                    {
                        cell.ControlEnabled = cell.ControlLast;
                    }
                    cell.ControlLast = cell.ControlDisabled;
                    cell.ControlDisabled = ScanCount;
                }
            }
            else
            {
                RecordValueSet(o_offset, false);
                return changed;
            }
            // For a combined cell only disabling writes here; enabling was already written through
            // SetOutput above.
            if (scancell == pin.ScanCellO)
            {
                if (!enable)
                {
                    SetChainValue(o_offset, one, pin.DisplayName);
                    // The hardware DR buffer is patched only when the component's current layout
                    // includes this cell, i.e. it was last loaded with a boundary-type
                    // instruction; otherwise the bit waits for the next SetDeviceInstruction.
                    if (scancell.Index < component.LastBoundaryLength)
                    {
                        Hwif.Dr.SetCell(
                            (uint)(component.LastBoundaryOffset + scancell.Index), one ? 1 : 0);
                    }
                    component.IsModified = true;
                    ChainModified = true;
                    changed = true;
                }
                RecordValueSet(o_offset, false);
                return changed;
            }
            // Enabling a common control cell turns on every pin it controls. First each controlled
            // pin's output is matched to its net: power and ground nets get their rail value, and
            // other nets copy the first other enabled, output-ready driver. The newly enabled pins
            // then drive what the net already carries.
            if ((true_enable == zero) && (scancell.IsCommonControl))
            {
                // (Common Control) Essentially, this will scan through all the pins controlled by 
                // this control cell. It will then equiescent any nets that are dependent on these pins.
                foreach (RTPin commonControlledPin in scancell.ControlledPins)
                {
                    if (commonControlledPin.Net.IsPowerGround)
                    {
                        //Equiescent power and ground pins
                        SetOutput(commonControlledPin, (commonControlledPin.Net.Category == NetCategory.Powered));
                    }
                    else
                    {

                        using (var list = commonControlledPin.Net.OutputPins.GetEnumerator())
                        {
                            while (list.MoveNext())
                            {
                                var pinInNet = list.Current;
                                if (commonControlledPin != pinInNet)
                                {
                                    if (pinInNet.IsOutputReady && pinInNet.IsEnabled)
                                    {
                                        SetOutput(commonControlledPin, pinInNet.ReadOutput());
                                        break; //Jump out because we only need to find one to do the equiescing
                                    }
                                    else
                                    {
                                        continue; //Check another pin
                                    }
                                }
                                else
                                {
                                    continue; //Check another pin
                                }
                            }
                        }
                    }
                }
            }
            // The control bit is written with conflict checking, so a different value requested
            // for the same cell since the last reset throws PinConflictException.
            SetChainValue(o_offset, true_enable, pin.DisplayName);
            if (scancell.Index < component.LastBoundaryLength)
            {
                Hwif.Dr.SetCell(
                    (uint)(component.LastBoundaryOffset + scancell.Index), (true_enable) ? 1 : 0);
            }
            component.IsModified = true;
            ChainModified = true;
            return true;
        }

        /// <summary>
        /// Cell-level form of SetEnable: same stamps, chain write and DR patch, without the
        /// combined-cell handling or common-control matching. The first controlled pin's name is
        /// used only in conflict messages, and "?" is printed when the cell controls no pins.
        /// </summary>
        public virtual void SetCellEnable(RTCell cell, bool enable)
        {
            // If present, we use the control cell's CONTROL_CELL_DISABLE_VALUE.
            // Otherwise we assume that CONTROL_CELL_DISABLE_VALUE ==
            // safe_value for the control cell.
            bool disable_val;
            if (cell.ControlCellDisableValue.HasValue)
            {
                disable_val = cell.ControlCellDisableValue.Value;
            }
            else
            {
                disable_val = cell.SafeValue != 0;
            }
            RTComponent component = cell.Component;
            int offset = component.BoundaryOffset;
            int o_offset = cell.Index + offset;
            bool true_enable = enable ? !disable_val : disable_val;
            if (GetChainValue((uint)o_offset) != true_enable)
            {
                if (enable)
                {
                    if (cell.ControlDisabled == ScanCount)
                    {
                        cell.ControlDisabled = cell.ControlLast;
                    }
                    cell.ControlLast = cell.ControlEnabled;
                    cell.ControlEnabled = ScanCount;
                }
                else
                {
                    if (cell.ControlEnabled == ScanCount)
                    {
                        cell.ControlEnabled = cell.ControlLast;
                    }
                    cell.ControlLast = cell.ControlDisabled;
                    cell.ControlDisabled = ScanCount;
                }
            }
            else
            {
                RecordValueSet((uint)o_offset, false);
                return;
            }
            RTPin commonControlledPin = null;
            if (cell.ControlledPins.Count > 0)
            {
                foreach (RTPin p in cell.ControlledPins)
                {
                    commonControlledPin = p;
                    break;
                }
            }
            SetChainValue((uint)o_offset, true_enable, commonControlledPin?.DisplayName);
            if (cell.Index < component.LastBoundaryLength)
            {
                Hwif.Dr.SetCell((uint)
                                (component.LastBoundaryOffset + cell.Index),
                                (true_enable) ? 1 : 0);
            }
            component.IsModified = true;
            ChainModified = true;
        }

        /// <summary>
        /// Returns the previous flags so callers can restore them, as DoSafeBitstream does.
        /// </summary>
        public BrokenChainInformation SetChainDebugOutput(BrokenChainInformation value)
        {
            BrokenChainInformation old = BrokenChainFlags;
            BrokenChainFlags = value;
            return old;
        }

        public virtual bool SetOutput(RTPin pin, bool value)
        {
            return SetOutput(pin, value, false);
        }

        /// <summary>
        /// Same path as SetOutput with evaluateOnly set, so nothing is written or recorded.
        /// </summary>
        public bool WhatWouldSetOutputReturn(RTPin pin, bool value)
        {
            return SetOutput(pin, value, true);
        }

        /// <summary>
        /// Writes the AC input cell when the pin has one, otherwise its plain input cell, and the
        /// DR patch picks the cell the same way. Returns false without recording anything when the
        /// bit already has that value.
        /// </summary>
        public bool SetDefaultInputVal(RTPin pin, bool value)
        {
            RTComponent component = pin.Component;
            if (!pin.IsAcPin)
            {
                throw new CircuitException("Pin " + pin.DisplayName + " (" + pin.Name + ") is not an AC-capable pin.");
            }
            if (pin.ScanCellI_AC == null && pin.ScanCellI == null)
            {
                throw new CircuitException("No AC input cell on " + pin.DisplayName + " (" + pin.Name + ").");
            }

            int o_offset;
            if (pin.ScanCellI_AC != null)
            {
                o_offset = pin.ScanCellI_AC.Index + component.BoundaryOffset;
            }
            else
            {
                o_offset = pin.ScanCellI.Index + component.BoundaryOffset;
            }

            if (GetChainValue((uint)o_offset) == value)
            {
                return false;
            }
            SetChainValue((uint)o_offset, value, pin.DisplayName);

            if (pin.ScanCellI_AC != null && pin.ScanCellI_AC.Index < component.LastBoundaryLength)
            {
                Hwif.Dr.SetCell(
                    (uint)(component.LastBoundaryOffset + pin.ScanCellI_AC.Index),
                    (value) ? 1 : 0);
            }
            else if (pin.ScanCellI != null && pin.ScanCellI.Index < component.LastBoundaryLength)
            {
                Hwif.Dr.SetCell((uint)(component.LastBoundaryOffset + pin.ScanCellI.Index),
                                (value) ? 1 : 0);
            }
            component.IsModified = true;
            ChainModified = true;
            return true;
        }

        /// <summary>
        /// The AC selection cell holds 1 for CTMode.AC and 0 for any other mode; an unchanged bit
        /// returns without recording.
        /// </summary>
        public void SetPinACMode(RTPin pin, CTMode mode)
        {
            RTComponent component = pin.Component;
            if (pin.ScanCellACSel == null)
            {
                throw new CircuitException("No AC Selection cell on " + pin.DisplayName + " (" +
                    pin.Name + ").");
            }
            bool value = false;
            if (mode == CTMode.AC)
            {
                value = true;
            }
            uint o_offset = (uint)(pin.ScanCellACSel.Index + component.BoundaryOffset);
            if (GetChainValue(o_offset) == value)
            {
                return;
            }
            SetChainValue(o_offset, value, pin.DisplayName);
            if (pin.ScanCellACSel.Index < component.LastBoundaryLength)
            {
                Hwif.Dr.SetCell(
                    (uint)(component.LastBoundaryOffset + pin.ScanCellACSel.Index),
                    (value) ? 1 : 0);
            }
            component.IsModified = true;
            ChainModified = true;
        }

        /// <summary>
        /// For every other pin on the net that belongs to another component and is enabled and
        /// output-ready: buffer and common-controlled pins are driven to value, the rest are
        /// disabled, so only compatible drivers remain.
        /// </summary>
        public static void EnsureOutputCompatible(IActivePin pin, bool value, RTComponent testDevice)
        {
            foreach (var p in pin.Net.Pins)
            {
                if (p != pin)
                {
                    if (p.Component != testDevice &&
                        p.IsOutputReady && p.IsEnabled)
                    {
                        var pinIsCommonControlled = (p as RTPin)?.HasCommonControl ?? false;
                        if (p.IsBufferPin || pinIsCommonControlled)
                        {
                            // It will now request the pin to become buffered
                            p.SetOutput(value);
                        }
                        // Doesn't appear to be a buffer pin.
                        else
                        {
                            // It will now disable the pin and make it uncontrollable
                            p.SetEnable(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same rule over the net's output pins, but a pin that cannot be disabled
        /// (CircuitException, e.g. no control cell) is driven to value instead.
        /// </summary>
        public void EnsureLogicOutputCompatible(RTNet net, bool value, RTComponent testDevice)
        {
            foreach (var output in net.OutputPins)
            {
                if (output.Component != testDevice &&
                    output.IsOutputReady && output.IsEnabled)
                {
                    var pinIsCommonControlled = (output as RTPin)?.HasCommonControl == true;
                    if (output.IsBufferPin || pinIsCommonControlled)
                    {
                        // It will now request the pin to become buffered
                        output.SetOutput(value);
                    }
                    // Doesn't appear to be a buffer pin.
                    else
                    {
                        try
                        {
                            output.SetEnable(false);
                        }
                        catch (CircuitException)
                        {
                            output.SetOutput(value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the component for a read-back scan. When the component's current DR slice is empty
        /// (LastBoundaryLength 0) the chain also has to be rescanned, so ChainModified is set too.
        /// </summary>
        public virtual void NotifyRead(RTPin pin)
        {
            if (pin.ScanCellI == null && !pin.IsSelfMonitoringOutput)
            {
                throw new CircuitException("No input cell on " + pin.DisplayName + " (" + pin.Name + ").");
            }
            pin.Component.IsModified = true;
            if (pin.Component.LastBoundaryLength == 0)
            {
                ChainModified = true;
            }
            ReadRequired = true;
        }

        public void ForceComponentRead(RTComponent cpt)
        {
            cpt.IsModified = true;
            ChainModified = true;
            ReadRequired = true;
        }

        /// <summary>
        /// Answers from the desired chain, not from hardware. A pin with an output cell but no
        /// control cell always counts as enabled.
        /// </summary>
        public virtual bool IsEnabled(RTPin pin)
        {
            int offset;
            RTComponent component = pin.Component;
            if (!component.InChain)
                throw new CircuitException("Unable to control " + pin.DisplayName + " (" + pin.Name + ") in current chain.");
            if (pin.ScanCellO == null)
            {
                throw new CircuitException("Unable to control " + pin.DisplayName + " (" + pin.Name + ").");
            }
            if (pin.ScanCellC == null)
            {
                return true;
            }
            offset = pin.ScanCellC.Index + component.BoundaryOffset;

            return m_wholeOChain[offset] != pin.ScanCellO.DisableValue;
        }

        /// <summary>
        /// Returns true when no value is available and false with value filled from the hardware DR
        /// buffer. Unavailable means the input cell lies outside the component's current DR slice,
        /// or the pin may still be driving. A self-monitoring output without an input cell is read
        /// from its output cell.
        /// </summary>
        public virtual bool Read(RTPin pin, out bool value)
        {
            value = false;
            int offset;
            RTComponent component = pin.Component;
            if (pin.ScanCellI == null && !pin.IsSelfMonitoringOutput)
            {
                throw new CircuitException("Unable to read value of " + pin.DisplayName + " (" + pin.Name + ").");
            }
            if (pin.ScanCellI != null)
            {
                if (pin.ScanCellI.Index >= component.LastBoundaryLength)
                {
                    return true;
                }
                else if (PinCannotBeReadBecauseCurrentlyOutputting(pin))
                {
                    return true;
                }
                else
                {
                    offset = pin.ScanCellI.Index + component.LastBoundaryOffset;
                    value = Hwif.Dr.GetCell((uint)offset) != 0;
                }
            }
            else if (pin.IsSelfMonitoringOutput)
            {
                offset = pin.ScanCellO.Index + component.LastBoundaryOffset;
                value = Hwif.Dr.GetCell((uint)offset) != 0;
            }
            return false;
        }

        /// <summary>
        /// For a bidirectional pin whose output cell does not monitor itself, compares scans since
        /// its control cell was last disabled and enabled. It is unreadable if disabled in the last
        /// scan or less, or if enabled more than one scan ago and no earlier than the disable.
        /// Example: ScanCount 10, disabled at 3, enabled at 7 gives ages 7 and 3, so unreadable;
        /// disabled at 7, enabled at 3 gives ages 3 and 7, so readable.
        /// </summary>
        public bool PinCannotBeReadBecauseCurrentlyOutputting(RTPin pin)
        {
            if (pin.IsBidir && (!pin.ScanCellO.IsSelfMonitoringOutput))
            {
                RTCell ctrlcell = pin.Component.Cells[pin.ScanCellC.Index];
                int ctrlcell_disabled = ScanCount - ctrlcell.ControlDisabled;
                int ctrlcell_enabled = ScanCount - ctrlcell.ControlEnabled;
                if ((ctrlcell_disabled <= 1) ||
                    (
                        (ctrlcell_enabled > 1) &&
                        (ctrlcell_enabled <= ctrlcell_disabled)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// AC counterpart of Read plus PinCannotBeReadBecauseCurrentlyOutputting: true means
        /// unavailable (not AC-input ready, outside the current slice, or a non-readable AC bidir
        /// still driving), false means value was read.
        /// </summary>
        public bool ReadACReceiverVal(RTPin pin, out bool value)
        {
            RTComponent component = pin.Component;
            value = false;
            if (pin.ScanCellI_AC == null)
            {
                throw new CircuitException("Unable to read AC receiver value of " + pin.DisplayName + " (" +
                    pin.Name + ").");
            }
            if (!pin.IsAcInputReady || pin.ScanCellI_AC.Index >= component.LastBoundaryLength)
            {
                return true;
            }
            if (pin.IsAcBidir && !pin.IsAcReadableBidir)
            {
                RTCell ctrlcell = component.Cells[pin.ScanCellC.Index];
                int ctrlcell_disabled = ScanCount - ctrlcell.ControlDisabled;
                int ctrlcell_enabled = ScanCount - ctrlcell.ControlEnabled;
                if ((ctrlcell_disabled <= 1) || (
                    (ctrlcell_enabled > 1) && (
                    ctrlcell_enabled <= ctrlcell_disabled)))
                {
                    return true;
                }
            }
            int offset = pin.ScanCellI_AC.Index + component.LastBoundaryOffset;
            value = Hwif.Dr.GetCell((uint)offset) != 0;
            return false;
        }

        /// <summary>
        /// Returns the desired output bit, not the value last shifted through the hardware.
        /// </summary>
        public virtual bool ReadOutput(RTPin pin)
        {
            if (pin.ScanCellO == null)
            {
                throw new CircuitException("Unable to read the output value of " + pin.DisplayName + ".");
            }
            RTComponent component = pin.Component;

            return GetChainValue((uint)(pin.ScanCellO.Index + component.BoundaryOffset));
        }

        /// <summary>
        /// Reads the control bit from the hardware DR at the last layout offset; the pin is enabled
        /// when that bit differs from the output cell's DisableValue. A pin without a control cell
        /// is always enabled.
        /// </summary>
        public bool SampleIsEnabled(RTPin pin)
        {
            if (pin.ScanCellO == null)
            {
                throw new CircuitException("Unable to control " + pin.DisplayName + " (" + pin.Name + ").");
            }
            if (pin.ScanCellC == null)
            {
                return true;
            }
            RTComponent component = pin.Component;
            uint offset = (uint)(pin.ScanCellC.Index + component.LastBoundaryOffset);
            int value = Hwif.Dr.GetCell(offset);

            return pin.ScanCellO.DisableValue == (value == 0);
        }

        public bool SampleReadOutput(RTPin pin)
        {
            if (pin.ScanCellO == null)
            {
                throw new CircuitException("Unable to read output value of " + pin.DisplayName + " (" + pin.Name + ").");
            }
            RTComponent component = pin.Component;
            int offset = pin.ScanCellO.Index + component.LastBoundaryOffset;

            return Hwif.Dr.GetCell((uint)offset) != 0;
        }

        /// <summary>
        /// Normal scan: clears the change flags and scans when anything changed or a read is
        /// pending.
        /// </summary>
        public virtual void Scan()
        {
            BaseScan(false, true);
        }

        /// <summary>
        /// Does not reset change flags and never does a synchronous DR scan, so it only scans when
        /// chain data was written or ForceNextScan is set.
        /// </summary>
        public void DoSetupScan()
        {
            BaseScan(true, false);
        }

        public virtual void ScanForced()
        {
            ForceScan(true);
        }

        /// <summary>
        /// Waits on queued asynchronous work, then throws any error the async DR handler recorded.
        /// </summary>
        public void Checkpoint()
        {
            Hwif.AsyncCheckpoint();
            CheckForAsyncHardwareError();
        }

        /// <summary>
        /// Sends surrounding devices through bypass. Indexes run over the constructor order
        /// (reverse of scan order): devices before firstDevice go into the trailers, devices after
        /// lastDevice into the headers. Each adds its full instruction length of ones to the IR
        /// part, which is the BYPASS opcode in IEEE 1149.1, and one zero bit to the DR part.
        /// Example: IR lengths 4, 8, 5, 6 with first 1 and last 2 give a 4-bit IR trailer, a 6-bit
        /// IR header and 1-bit DR header and trailer.
        /// </summary>
        public void BypassHeadersTrailers(int firstDevice, int lastDevice)
        {
            uint irPreSize = 0, irPostSize = 0, drPreSize = 0, drPostSize = 0;
            foreach (var p in m_componentScanOrder.Reverse().Select((n, i) => new { Value = n, Index = i }))
            {
                if (p.Index < firstDevice)
                {
                    irPostSize += p.Value.Bsdl.InstructionLen;
                    ++drPostSize;
                }
                else if (p.Index > lastDevice)
                {
                    irPreSize += p.Value.Bsdl.InstructionLen;
                    ++drPreSize;
                }
            }

            HeadersTrailers headersTrailers = new HeadersTrailers();

            if (irPreSize > 0)
                headersTrailers.IrHeader = HeadersTrailers.MakeAllOnesBuffer(irPreSize);
            if (irPostSize > 0)
                headersTrailers.IrTrailer = HeadersTrailers.MakeAllOnesBuffer(irPostSize);
            if (drPreSize > 0)
                headersTrailers.DrHeader = HeadersTrailers.MakeAllZeroesBuffer(drPreSize);
            if (drPostSize > 0)
                headersTrailers.DrTrailer = HeadersTrailers.MakeAllZeroesBuffer(drPostSize);

            // Empty parts stay unset, so a side with no devices gets no header or trailer.
            Hwif.SetHeadersTrailers(headersTrailers, false);
        }

        public void ClearHeadersTrailers()
        {
            Hwif.SetHeadersTrailers(null, false);
        }

        public void SetForceInstruction(RTComponent cpt, NCInstruction instr)
        {
            cpt.ForceInstruction = instr;
        }

        /// <summary>
        /// Fills one entry per component in scan order; a component whose instruction is Invalid
        /// after a reset is reported with its EXTEST length. The array must hold at least
        /// ComponentCount entries.
        /// </summary>
        public void GetLastDrLengths(int[] drLength)
        {
            for (int i = 0; i < m_componentScanOrder.Count; i++)
            {
                drLength[i] = GetDrLength(
                    m_componentScanOrder[i],
                    (m_lastInstruction[i] == NCInstruction.Invalid) ? NCInstruction.EXTEST :
                    m_lastInstruction[i]);
            }
        }

        public void CheckIdCodes()
        {
            // Codes are reversed before being matched against Components, whose order is the
            // reverse of ComponentScanOrder; the first mismatch found is thrown.
            Hwif.GetIdCodes(false, ComponentCount, out List<uint> idCodesFound);
            idCodesFound.Reverse();

            var checker = new IdcodeChecker(idCodesFound, Components.Select(c => c.Bsdl));
            if (checker.HasError)
                throw new HardwareException(checker.GetFirstError());
        }

        /// <summary>
        /// After a reset at least one instruction is Invalid and the DR layout is empty, so a
        /// forced scan with read-back is needed before pins can be read.
        /// </summary>
        public void PrepareInvalidChainForRead()
        {
            if (m_lastInstruction.Contains(NCInstruction.Invalid))
            {
                ForceScan(true);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Unsubscribes from the handle, unwinds any open holdoff so queued scans are flushed, then
        /// waits on async work and ignores any error. The handle is only touched when it exists and
        /// is not disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                if (Hwif?.IsDisposed == false)
                {
                    Hwif.ChainReset -= OnResetChain;
                    Hwif.TckFrequencyChanged -= TckFrequencyChanged;
                    while (m_holdOffDepth > 0)
                        Holdoff(false);
                    try
                    {
                        Hwif.AsyncCheckpoint();
                    }
                    catch
                    {
                        // No action
                    }
                }
            }
            m_isDisposed = true;
        }

        /// <summary>
        /// Assigns each component its DR and IR offsets from running totals and fills
        /// DefaultDrLengths. Example: boundary lengths 10 and 5 with IR lengths 4 and 8 give
        /// BoundaryOffsets 0 and 10, InstructionOffsets 0 and 4, m_drLength 15 and IrLength 12.
        /// </summary>
        private void SetupChain()
        {
            int len = m_componentScanOrder.Count;

            // For a dynamic chain every JTAG component in the circuit starts out of the chain; the
            // loop below marks only this chain's components in.
            if (Circuit != null)
            {
                // If the chain is a dynamic chain then no components in the chain...
                foreach (var component in Circuit.JtagComponents)
                {
                    // ...are in the chain, otherwise they are.
                    component.InChain = !IsDynamicChain;
                }

                foreach (var component in Circuit.AllComponents)
                {
                    foreach (IActivePin pin in component.Pins)
                    {
                        // Each runtime pin gets a reference to this chain for its own read and
                        // write calls.
                        if (pin is RTPin p)
                            p.SetJtagChain(this);
                    }
                }
            }

            for (int i = 0; i < len; i++)
            {
                RTComponent cpt = m_componentScanOrder[i];
                cpt.BoundaryOffset = (int)m_drLength;
                cpt.InstructionOffset = (int)IrLength;
                cpt.InChain = true;
                cpt.LastBoundaryLength = 0;
                cpt.LastBoundaryOffset = 0;
                m_drLength += (uint)cpt.BoundaryLength;
                IrLength += (uint)cpt.InstructionLen;
                DefaultDrLengths[i] = GetDrLength(m_componentScanOrder[i], NCInstruction.EXTEST);
            }
            // Drivers and inputs are recomputed after the InChain flags change.
            Circuit?.UpdateNetDriversAndInputs();
        }

        /// <summary>
        /// Marks the cell as requested in this scan for conflict checks; changed distinguishes a
        /// real write, which forces a scan, from a request that matched the existing bit.
        /// </summary>
        private void RecordValueSet(uint offset, bool changed)
        {
            m_valueDirty[offset] = true;
            m_changeList.Add(offset);
            m_safeIsUnmodified = false;
            if (changed)
            {
                m_chainDataModified = true;
            }
        }

        /// <summary>
        /// Rejects a different value for a cell already requested since the last ResetChangedFlags;
        /// repeating the same value is allowed. With CheckConflictingWrites off, the later write
        /// wins.
        /// </summary>
        private void SetChainValue(uint offset, bool value, string pinDisplayName)
        {
            if (CheckConflictingWrites)
            {
                if (m_valueDirty[offset])
                {
                    // Even if the user has requested an error for chain changes,
                    // we don't want an error if the user is setting the same value.
                    if (m_wholeOChain[offset] != value)
                    {
                        throw new PinConflictException(
                            "Attempting to set pin " + (pinDisplayName ?? "?") + " to two different values.");
                    }
                }
            }
            m_wholeOChain[offset] = value;
            RecordValueSet(offset, true);
        }

        private bool GetChainValue(uint offset)
        {
            return m_wholeOChain[offset];
        }

        /// <summary>
        /// Writes each component's BSDL safe chain when it has one, which must match its boundary
        /// length; otherwise only its first cell is cleared. Every pin's requested enable is set
        /// off, and the whole desired chain is copied into the DR from offset 0 using the full
        /// boundary layout.
        /// </summary>
        private void CreateDisableBitstream()
        {
            Hwif.DrLength = m_drLength;
            Hwif.IrLength = IrLength;
            foreach (RTComponent device in m_componentScanOrder)
            {
                var safeChain = device.Bsdl.SafeChain;
                Trace.Assert(
                    safeChain == null ||
                    safeChain.Count == 0 || safeChain.Count == device.BoundaryLength,
                    "Component safe chain valid");

                if (safeChain != null && safeChain.Count > 0)
                {
                    CopySafeChainDataIntoWholeChain(safeChain, device.BoundaryOffset);
                }
                else
                {
                    // The remaining cells of a component without a safe chain keep whatever value
                    // they held.
                    m_wholeOChain[device.BoundaryOffset] = false;
                }
                foreach (RTPin p in device.Pins)
                {
                    p.RequestedEnableVal = false;
                }
            }
            Hwif.ChainCopy(Hwif.Dr, 0, m_drLength, m_wholeOChain, 0);
        }

        private void CopySafeChainDataIntoWholeChain(IList<byte> safeChain, int offset)
        {
            for (int i = 0; i < safeChain.Count; i++)
            {
                m_wholeOChain[i + offset] = safeChain[i] != 0;
            }
        }

        /// <summary>
        /// Stamps every control cell with the current scan count according to the desired chain, so
        /// later read checks measure ages from this point. Pins sharing a cell stamp it again with
        /// the same result.
        /// </summary>
        private void RecordScanNumber()
        {
            foreach (RTComponent component in m_componentScanOrder)
            {
                foreach (RTPin pin in component.Pins)
                {
                    if (pin.ScanCellC != null)
                    {
                        if (IsEnabled(pin))
                        {
                            pin.ScanCellC.ControlEnabled = ScanCount;
                        }
                        else
                        {
                            pin.ScanCellC.ControlDisabled = ScanCount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text for a pin conflict: heading, constant providers on the net,
        /// uncategorised or excluded devices disabling it, pins sharing a common control cell when
        /// cntrlCell is set, and logic-device pins on the same net. Trailing line breaks are
        /// trimmed.
        /// </summary>
        private string GenerateConflictMessage(string mainText, IActivePin pin, bool cntrlCell)
        {
            var conflict = new System.Text.StringBuilder();

            // A pin without a net is reported as a constant-pin error, otherwise as a
            // safe-bitstream error.
            conflict.AppendFormat("Error setting up {0}: {1}\r\n", pin.Net == null ? "Constant Pin" : "Safe Bitstream", mainText);

            if (pin.Net != null)
            {
                bool needsHeading = true;
                foreach (string value in pin.Net.FormattedConstantProviders(null))
                {
                    if (needsHeading)
                    {
                        conflict.AppendFormat($"Constant pins:\r\n");
                        needsHeading = false;
                    }
                    conflict.AppendLine("    " + value);
                }
                if (pin.Net.DontTouch || pin.Net.HasExcludedDevice)
                {
                    bool needsHeading2 = true;
                    foreach (var p in pin.Net.Pins)
                    {
                        if ((p.Component.Type == NCCompType.NCCOMPTYPE_UNCATEGORISED) ||
                            (p.Component.Type == NCCompType.NCCOMPTYPE_EXCLUDE))
                        {
                            if (needsHeading2)
                            {
                                conflict.AppendFormat($"Net disabled by uncategorised or excluded devices:\r\n");
                                needsHeading2 = false;
                            }
                            conflict.AppendLine("    " + p.DisplayName);
                        }
                    }
                }
            }
            else
            {
                conflict.Append("\r\n");
            }
            if ((pin is RTPin) && cntrlCell && (((RTPin)pin).ScanCellC.IsCommonControl))
            {
                conflict.Append("Control cell applies to:\r\n");
                foreach (var p in ((RTPin)pin).ScanCellC.ControlledPins)
                {
                    if (p.Net != null)
                    {
                        string logic = "";
                        if (p.Net.LogicBlocks.Count > 0)
                        {
                            logic = " (logic present on net)";
                        }
                        bool containsAccessComp = false;
                        foreach (string value in p.Net.FormattedConstantProviders(p.DisplayName))
                        {
                            conflict.AppendLine("    " + value + logic);
                            containsAccessComp = true;
                        }

                        if (p.Net.DontTouch || p.Net.HasExcludedDevice)
                        {
                            // Sorted with NumStringComparer and keyed by display name, so each
                            // excluded component appears once in the list.
                            SortedList<string, RTComponent> excludedComponents = new SortedList<string, RTComponent>(new MELMELIA.Common.NumStringComparer());
                            foreach (var p2 in p.Net.Pins)
                            {
                                var c = p2.Component;
                                if ((c.Type == NCCompType.NCCOMPTYPE_UNCATEGORISED) ||
                                    (c.Type == NCCompType.NCCOMPTYPE_EXCLUDE))
                                {
                                    if (!excludedComponents.ContainsKey(c.DisplayName))
                                    {
                                        excludedComponents.Add(c.DisplayName, c);
                                    }
                                }
                            }
                            System.Text.StringBuilder compList = new System.Text.StringBuilder();
                            bool first = true;
                            foreach (var cpt in excludedComponents.Keys)
                            {
                                if (!first)
                                {
                                    compList.Append(", ");
                                }
                                first = false;
                                compList.Append(cpt);
                            }
                            conflict.AppendFormat("Pin {0} (on net {1}), which is disabled by uncategorised and/or excluded device{2} {3}.\r\n",
                                p.DisplayName, p.Net.DisplayName, excludedComponents.Count > 1 ? "s" : "", compList.ToString());
                            containsAccessComp = true;
                        }

                        if (!containsAccessComp)
                        {
                            conflict.AppendLine("    " + p.DisplayName + logic);
                        }
                    }
                    else
                    {
                        conflict.AppendLine("    " + p.DisplayName);
                    }
                }
            }
            if (pin.Net != null)
            {
                List<string> logicBlockPinsFound = new List<string>();
                foreach (RTLogicBlock block in pin.Net.LogicBlocks)
                {
                    foreach (RTLogicBlockNode node in block.Nodes)
                    {
                        if (node.RelevantNet == pin.Net)
                        {
                            if (!logicBlockPinsFound.Contains(node.DisplayName))
                                logicBlockPinsFound.Add(node.DisplayName);
                        }
                    }
                }
                if (logicBlockPinsFound.Count > 0)
                {
                    conflict.AppendFormat("Logic device pins on same net as pin {0}:\r\n", pin.DisplayName);
                    foreach (string value in logicBlockPinsFound)
                    {
                        conflict.AppendLine("    " + value);
                    }
                }
            }

            return conflict.ToString().TrimEnd();
        }
        /// <summary>
        /// Order matters: logic blocks reset and work out constraints, the disable bitstream is
        /// written, logic defaults are added, constraints cleared, then each non-overridden
        /// constant net is driven or released through its pin driver. Last, control cells are
        /// stamped and change flags cleared, and m_safeIsUnmodified is set. The flags from building
        /// therefore do not count as user writes, and BaseScan can skip until something changes.
        /// </summary>
        private void CreateSafeBitstreamData(bool useLogicAndDisableValues)
        {
            if (useLogicAndDisableValues)
            {
                foreach (var block in Circuit.LogicBlocks)
                {
                    block.ResetCurrentStateInformation();
                    block.DetermineConnTestConstraints();
                }
            }
            CreateDisableBitstream();
            if (useLogicAndDisableValues)
            {
                AddLogicDefaultsToSafeBitstream();
                foreach (var block in Circuit.LogicBlocks)
                {
                    block.ClearConnTestConstraints();
                }
            }
            foreach (var net in Circuit.Nets)
            {
                if (net.IsConstantNet && !net.ConstantValueOverridden)
                {
                    var driver = net.CurrentDriver;
                    if (driver?.IsPin == true)
                    {
                        // With the full build every constant net is used; the reduced build takes
                        // only nets whose value source has at least OutputEnableSafeVals priority.
                        if (useLogicAndDisableValues || net.ConstantValueSourcePriority >= NetConstantValueSourcePriority.OutputEnableSafeVals)
                        {
                            // A NoDrive constant disables the driver; otherwise it is enabled and
                            // driven high or low.
                            if (net.ConstantValue == DriveValue.NoDrive) // Z
                            {
                                SetSafeStates(driver.Pin, net, false, false);
                            }
                            else
                            {
                                SetSafeStates(driver.Pin, net, true, net.ConstantValue == DriveValue.High);
                            }
                        }
                    }
                }
            }
            RecordScanNumber();
            ResetChangedFlags();
            m_safeIsUnmodified = true;
        }

        /// <summary>
        /// Blocks with a preferred state are handled first (each inserted at the front, so their
        /// relative order is reversed). Each block picks a state compatible with its neighbours,
        /// collecting constraints it adds in constAdded. Then every connected, non-output node
        /// drives its net to the chosen level, and the added constraints are removed.
        /// </summary>
        private void AddLogicDefaultsToSafeBitstream()
        {
            List<KeyValuePair<RTLogicBlock, RTLogicConstraint>> constAdded = new List<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
            List<RTLogicBlock> blocksReordered = new List<RTLogicBlock>();

            foreach (var block in Circuit.LogicBlocks)
            {
                if (block.HasPreferredState)
                    blocksReordered.Insert(0, block);
                else
                    blocksReordered.Add(block);
            }

            foreach (var block in blocksReordered)
            {
                block.FindCompatibleStateForBlockAndNeighbouringBlocks(constAdded);
            }
            // Now put any drivers/pins on logic blocks to safe states (some of them, because
            // if we've gone and found a safe state for the logic blocks, we can only control
            // *some* of the input pins to the required pin states!
            foreach (var block in Circuit.LogicBlocks)
            {
                foreach (var node in block.Nodes)
                {
                    TTPinVal val = block.CurrentNodeStates[node.NodeIndex];
                    if ((!val.IsOutput()) && (val != TTPinVal.NoConnect))
                    {
                        SetSafeStates(node.RelevantNet.CurrentDriver?.Pin, node.RelevantNet, true, val == TTPinVal.DriveHigh);
                    }
                }
            }
            foreach (var constraintPair in constAdded)
            {
                constraintPair.Key.RemoveConstraint(constraintPair.Value);
            }
        }
        /// <summary>
        /// Does nothing for a null pin or one whose component is out of the chain. When enabling,
        /// the value is set first on the whole net (all output-ready pins) or on the pin alone,
        /// then the enable state is applied unless the pin is a buffer pin. Conflicts are rethrown
        /// with GenerateConflictMessage's detail.
        /// </summary>
        private void SetSafeStates(IActivePin pin, RTNetBase net, bool enableVal, bool setVal)
        {
            if (pin != null ? !pin.Component.InChain : true)
            {
                return;
            }
            if (enableVal)
            {
                try
                {
                    if (net != null)
                        SetNetOutput(net, setVal, null);
                    else
                        pin.SetOutput(setVal);
                }
                catch (PinConflictException ex)
                {
                    string msg = "Attempting to set pin " + pin.DisplayName + " to two different values";
                    throw new PinConflictException(GenerateConflictMessage(msg, pin, false), ex);
                }
            }
            try
            {
                // If the pin is a buffer pin, we cannot change its enabled state
                if (!pin.IsBufferPin)
                {
                    pin.SetEnable(enableVal);
                }
            }
            catch (PinConflictException ex)
            {
                string msg = "Common control and/or logic device trying to set pin " + pin.DisplayName + " to be both enabled and disabled";
                throw new PinConflictException(GenerateConflictMessage(msg, pin, true), ex);
            }
        }

        /// <summary>
        /// Looks the opcode up in the BSDL by the instruction's enum name and writes its bits into
        /// the IR buffer, bit i at InstructionOffset + i, for InstructionLen bits.
        /// </summary>
        private void SetCurrentInstruction(RTComponent cpt, NCInstruction instr)
        {
            int offset = cpt.InstructionOffset;
            var instruction = cpt.Bsdl.Instructions[instr.ToString()];
            if (instruction == null)
            {
                throw new CircuitException(string.Format("Instruction {0} is invalid for component {1}.", instruction, cpt.DisplayName));
            }
            int len = cpt.InstructionLen;
            IntValue opcode = instruction.Opcode;
            for (uint i = 0; i < (long)len; i++)
            {
                bool val = opcode.GetBit(i);
                Hwif.Ir.SetCell((uint)(offset + i), val ? 1 : 0);
            }
        }

        /// <summary>
        /// DR length a component presents under an instruction: boundary length for boundary-type
        /// instructions, 1 for bypass-type, 32 for IDCODE; anything else throws.
        /// </summary>
        private int GetDrLength(RTComponent cpt, NCInstruction instruction)
        {
            switch (instruction)
            {
            case NCInstruction.EXTEST:
            case NCInstruction.SAMPLE:
            case NCInstruction.INTEST:
            case NCInstruction.HOLD:
            case NCInstruction.EXTEST_PULSE:
            case NCInstruction.EXTEST_TRAIN:
                return cpt.BoundaryLength;
            case NCInstruction.BYPASS:
            case NCInstruction.HIGHZ:
            case NCInstruction.CLAMP:
                return 1;
            case NCInstruction.IDCODE:
                return 32;
            default:
                throw new CircuitException("Component " + cpt.DisplayName + " invalid instruction setting.");
            }
        }

        private void UpdateHwifChainLengths(NCInstruction[] instructions)
        {
            GetLengths(instructions, out int irLength, out int drLength);
            Hwif.IrLength = (uint)irLength;
            Hwif.DrLength = (uint)drLength;
        }

        /// <summary>
        /// IR length is always the sum of all instruction lengths; DR length depends on each
        /// component's instruction, taken index by index.
        /// </summary>
        private void GetLengths(NCInstruction[] instructions, out int irLength, out int drLength)
        {
            irLength = 0;
            drLength = 0;
            for (int i = 0; i < m_componentScanOrder.Count; i++)
            {
                var dev = m_componentScanOrder[i];
                irLength += dev.InstructionLen;
                drLength += GetDrLength(dev, instructions[i]);
            }
        }

        /// <summary>
        /// Chooses each device's next instruction: ForceInstruction first, then
        /// PreferredInstruction while the device has no pending writes, else EXTEST when modified,
        /// CLAMP when the BSDL has it and no waveform is saved, EXTEST otherwise. Returns None when
        /// nothing changes, OneScan when any instruction changes, and TwoScans when any device must
        /// pass through HOLD first.
        /// </summary>
        private ScansRequired SetNextInstruction(NCInstruction[] instr)
        {
            bool PreloadRequired(NCInstruction lastInstruction, NCInstruction selectInstr)
            {
                // Preload through HOLD is needed only when the target requires it, the device is
                // not already in HOLD or a preload-type instruction, and the chain is static or
                // the hardware is in TRST.
                return
                    selectInstr.RequiresPreload() &&
                    lastInstruction != NCInstruction.HOLD &&
                    !lastInstruction.RequiresPreload() &&
                    (!IsDynamicChain || Hwif.InTrst);
            }

            var scansNeeded = ScansRequired.None;

            for (int i = 0; i < m_componentScanOrder.Count; i++)
            {
                var device = m_componentScanOrder[i];
                var lastInstr = m_lastInstruction[i];
                var forceInstr = device.ForceInstruction;
                var pinstr = device.PreferredInstruction;

                if (forceInstr == NCInstruction.Invalid && pinstr != NCInstruction.Invalid && !device.IsModified)
                    forceInstr = pinstr;

                NCInstruction instrToScan;

                if (forceInstr == NCInstruction.Invalid)
                {
                    if (device.IsModified)
                    {
                        instrToScan = NCInstruction.EXTEST;
                    }
                    else if (!SaveWaveform && device.Bsdl.Instructions["CLAMP"] != null)
                    {
                        instrToScan = NCInstruction.CLAMP;
                    }
                    else
                    {
                        instrToScan = NCInstruction.EXTEST;
                    }
                }
                else
                {
                    instrToScan = forceInstr;
                }

                if (PreloadRequired(lastInstr, instrToScan))
                {
                    instrToScan = NCInstruction.HOLD;
                    // Once TwoScans is set it is kept, even if later devices change only their
                    // instruction.
                    scansNeeded = ScansRequired.TwoScans;
                }

                instr[i] = instrToScan;
                if (instrToScan != lastInstr && scansNeeded == ScansRequired.None)
                    scansNeeded = ScansRequired.OneScan;
            }

            return scansNeeded;
        }

        /// <summary>
        /// Marks every component whose BSDL has EXTEST as modified, so they all move to EXTEST with
        /// their full boundary data, then scans and flushes pending TMS activity. Does nothing
        /// while hardware access is disabled.
        /// </summary>
        public void ForceScan(bool readRequired)
        {
            if (!HardwareAccessEnabled)
                return;
            ChainModified = true;
            ReadRequired = readRequired;
            foreach (RTComponent c in m_componentScanOrder)
            {
                if (c.Bsdl.Instructions["EXTEST"] != null)
                {
                    c.IsModified = true;
                }
            }
            Scan();
            Hwif.TmsFlush();
        }

        /// <summary>
        /// Auto skew runs only when enabled in the config; a dynamic chain passes its first
        /// device's name and device count.
        /// </summary>
        private void AutoSkew()
        {
            if (m_doAutoSkew)
            {
                if (IsDynamicChain)
                {
                    Hwif.AutoSkew(m_componentScanOrder[0].DisplayName, m_componentScanOrder.Count);
                }
                else
                {
                    Hwif.AutoSkew();
                }
            }
        }

        /// <summary>
        /// Lowest BSDL maximum frequency over all JTAG components in the circuit, not only this
        /// chain, clamped to the range MinTck to MaxTck.
        /// </summary>
        private Frequency FindMaxFrequency()
        {
            Frequency result = Frequency.MaxTck;

            foreach (RTComponent cpt in Circuit.JtagComponents)
            {
                Frequency compMax = cpt.Bsdl.MaxFrequency;
                if (compMax < result)
                    result = compMax;
            }

            if (result < Frequency.MinTck)
                result = Frequency.MinTck;

            return result;
        }

        /// <summary>
        /// Three outcomes. If the hardware accepts the frequency, or the hardware is not in TRST
        /// (then the subchain is reset), the target and priority are stored and false tells
        /// SetFrequency to stop. In TRST with a known TAP state, every device is put in BYPASS and
        /// a payload scan counts them; true is returned only when the count matches ComponentCount.
        /// </summary>
        private bool SetDynamicFrequency(Frequency frequency, FreqPriority priority)
        {
            if (Hwif.ApplyDynamicFrequency(
                ComponentScanOrder.FirstOrDefault()?.DisplayName,
                frequency,
                false,
                false))
            {
                TargetFrequency = frequency;
                m_frequencyPriority = priority;
                // Returning false to avoid the last stage
                return false;
            }

            if (!Hwif.InTrst)
            {
                TargetFrequency = frequency;
                m_frequencyPriority = priority;
                Hwif.Reset();
                // Returning false to avoid the last stage
                return false;
            }

            if (Hwif.TapState == JtagState.Unknown)
            {
                throw new HardwareException("Cannot SETFREQ as system does not know current JTAG state in subchain '" + Subchain + "' reset.");
            }

            var instr = new NCInstruction[m_componentScanOrder.Count];
            for (int i = 0; i < m_componentScanOrder.Count; i++)
                instr[i] = NCInstruction.BYPASS;

            SetDeviceInstruction(instr);

            try
            {
                Hwif.ScanIR(JtagState.IRUpdate, true);
            }
            catch (BrokenChainException)
            {
                throw new BrokenChainException(
                    "Broken chain detected performing Instruction Register scan to put devices into BYPASS in SETFREQ in subchain '" + Subchain + "' reset.");
            }

            bool drData = false;
            uint dataSetDataLen;
            using (new StoreScanData(Hwif, false, true))
            {
                try
                {
                    byte[] payload = { 0x96, 0xE3, 0x2D, 0x69 };
                    // The flag returned and dataSetDataLen are checked below: false means the data
                    // after the payload was not as expected, and the length must equal the number
                    // of devices.
                    drData = Hwif.VariableLengthScan(DataSetType.PayloadScan, (uint)ComponentCount, 256, payload, 32, out DataSet _, out dataSetDataLen);
                }
                catch (BrokenChainException)
                {
                    throw new BrokenChainException(
                        "Broken chain detected performing Data Register scan to count devices in SETFREQ in subchain '" + Subchain + "' reset.");
                }
            }

            if (!drData)
            {
                throw new BrokenChainException(
                    "Invalid data seen after magic value performing Data Register scan to count devices in SETFREQ in subchain '" + Subchain + "' reset.");
            }

            if (dataSetDataLen != (uint)ComponentCount)
            {
                throw new HardwareException(
                    "Incorrect number of devices found performing Data Register scan to count devices in SETFREQ in subchain '" + Subchain + "' reset.");
            }

            return true;
        }

        /// <summary>
        /// Maps a TDO letter to its TDI letter so SetDynamicChainPinMap can tell whether a TDO
        /// belongs to a listed TDI; any other usage throws.
        /// </summary>
        private PinUsage TdiFromTdo(PinUsage tdo)
        {
            switch (tdo)
            {
            case PinUsage.TdoPin: return PinUsage.TdiPin;
            case PinUsage.TdoPinB: return PinUsage.TdiPinB;
            case PinUsage.TdoPinC: return PinUsage.TdiPinC;
            case PinUsage.TdoPinD: return PinUsage.TdiPinD;
            default: throw new ArgumentException("Unexpected TDO pin");
            }
        }

        /// <summary>
        /// These flag enums represent what TMS and TDI pins are on subchains that we have already
        /// set up. We don't want to share (say) a branch point's TMS pin A if it is also used as
        /// an IO pin, so we will convert that into an ignored pin.
        /// </summary>
        [Flags]
        private enum TdiTmsSeen
        {
            NoTms = 0,
            Tms = 1,
            Tmsb = 2,
            Tmsc = 4,
            Tmsd = 8,
        }

        /// <summary>
        /// Same one-bit-per-letter layout for TCK pins; UpdateTdiTckSeen sets the bits and
        /// TdiTckSeenMatch tests them.
        /// </summary>
        [Flags]
        private enum TdiTckSeen
        {
            NoTck = 0,
            Tck = 1,
            Tckb = 2,
            Tckc = 4,
            Tckd = 8,
        }

        /// <summary>
        /// Adds the bit for the TMS letter this TDI pin uses; other driver values add nothing.
        /// </summary>
        private void UpdateTdiTmsSeen(TdiTmsDriver driver, ref TdiTmsSeen tdiTmsSeen)
        {
            switch (driver)
            {
            case TdiTmsDriver.TMS: tdiTmsSeen |= TdiTmsSeen.Tms; break;
            case TdiTmsDriver.TMSB: tdiTmsSeen |= TdiTmsSeen.Tmsb; break;
            case TdiTmsDriver.TMSC: tdiTmsSeen |= TdiTmsSeen.Tmsc; break;
            case TdiTmsDriver.TMSD: tdiTmsSeen |= TdiTmsSeen.Tmsd; break;
            default: break;
            }
        }

        private void UpdateTdiTckSeen(TdiTckDriver driver, ref TdiTckSeen tdiTckSeen)
        {
            switch (driver)
            {
            case TdiTckDriver.TCK: tdiTckSeen |= TdiTckSeen.Tck; break;
            case TdiTckDriver.TCKB: tdiTckSeen |= TdiTckSeen.Tckb; break;
            case TdiTckDriver.TCKC: tdiTckSeen |= TdiTckSeen.Tckc; break;
            case TdiTckDriver.TCKD: tdiTckSeen |= TdiTckSeen.Tckd; break;
            default: break;
            }
        }

        /// <summary>
        /// True when the pin is a TMS pin whose letter has already been recorded; untracked pins
        /// return false and are ignored by the caller.
        /// </summary>
        private bool TdiTmsSeenMatch(TdiTmsSeen seen, PinUsage usage)
        {
            if ((seen & TdiTmsSeen.Tms) == TdiTmsSeen.Tms && usage == PinUsage.TmsPin)
                return true;
            if ((seen & TdiTmsSeen.Tmsb) == TdiTmsSeen.Tmsb && usage == PinUsage.TmsPinB)
                return true;
            if ((seen & TdiTmsSeen.Tmsc) == TdiTmsSeen.Tmsc && usage == PinUsage.TmsPinC)
                return true;
            if ((seen & TdiTmsSeen.Tmsd) == TdiTmsSeen.Tmsd && usage == PinUsage.TmsPinD)
                return true;

            return false;
        }

        private bool TdiTckSeenMatch(TdiTckSeen seen, PinUsage usage)
        {
            if ((seen & TdiTckSeen.Tck) == TdiTckSeen.Tck && usage == PinUsage.TckPin)
                return true;
            if ((seen & TdiTckSeen.Tckb) == TdiTckSeen.Tckb && usage == PinUsage.TckPinB)
                return true;
            if ((seen & TdiTckSeen.Tckc) == TdiTckSeen.Tckc && usage == PinUsage.TckPinC)
                return true;
            if ((seen & TdiTckSeen.Tckd) == TdiTckSeen.Tckd && usage == PinUsage.TckPinD)
                return true;

            return false;
        }
        /// <summary>
        /// In a dynamic chain, a TCK change made outside this class becomes the new target with
        /// OnChainRead priority.
        /// </summary>
        private void TckFrequencyChanged(object sender, EventArgs e)
        {
            if (Hwif?.IsDynamicChain == true && !m_settingFreq)
            {
                TargetFrequency = Hwif.TckFrequency;
                m_frequencyPriority = FreqPriority.OnChainRead;
            }
        }

        private void OnResetChain(object sender, EventArgs e)
        {
            ResetChainState();
        }

        /// <summary>
        /// After a chain reset every stored instruction becomes Invalid, so the next scan reloads
        /// all of them. Every DR slice becomes empty, so reads report no value and direct DR
        /// patches are skipped until SetDeviceInstruction runs. Any recorded async error is
        /// cleared.
        /// </summary>
        private void ResetChainState()
        {
            for (int i = 0; i < m_lastInstruction.Length; i++)
            {
                m_lastInstruction[i] = NCInstruction.Invalid;
            }
            foreach (RTComponent cpt in m_componentScanOrder)
            {
                cpt.LastBoundaryLength = 0;
                cpt.LastBoundaryOffset = 0;
            }

            m_lastScanError = ErrorCode.None;

            if (SaveWaveform)
            {
                HiddenWaveformScans?.Invoke(
                    this, WaveformScanEvents.Reset);
            }
        }

        /// <summary>
        /// Needs a known TAP state. The first scan runs with broken-chain output off; on a broken
        /// chain the caller's flags are restored and the scan retried once, so a second failure
        /// reports the chain and propagates. Hardware and circuit errors are swallowed after
        /// restoring the flags. Change flags are then cleared, async work awaited and the flags
        /// restored.
        /// </summary>
        private void DoSafeBitstream(bool useFullDeveloperProjectInfo)
        {
            if (Hwif.TapState == JtagState.Unknown)
            {
                throw new HardwareException("Cannot apply SAFE to the JTAG chain before the JTAG state is known.");
            }

            BrokenChainInformation flags = SetChainDebugOutput(BrokenChainInformation.None);

            CreateSafeBitstreamData(useFullDeveloperProjectInfo);
            Circuit.CalculateAndApplyExternalSafeBitstream();
            if (ComponentCount > 0)
            {
                try
                {
                    ForceScan(true);
                }
                catch (BrokenChainException)
                {
                    SetChainDebugOutput(flags);
                    ForceScan(true);
                }
                catch (HardwareException)
                {
                    SetChainDebugOutput(flags);
                }
                catch (CircuitException)
                {
                    SetChainDebugOutput(flags);
                }
                ResetChangedFlags();
                Hwif.AsyncCheckpoint();
                SetChainDebugOutput(flags);
            }

            if (SaveWaveform)
            {
                InternalScanPerformed?.Invoke(this, WaveformScanEvents.Init);
            }
        }

        /// <summary>
        /// Power nets may only be driven high and ground nets low. Every output-ready pin not on
        /// testDevice is driven, whether enabled or not.
        /// </summary>
        private void SetNetOutput(RTNetBase net, bool value, RTComponent testDevice)
        {
            if (net.Category == NetCategory.Powered)
            {
                Trace.Assert(value);
            }
            else if (net.Category == NetCategory.Grounded)
            {
                Trace.Assert(!value);
            }

            foreach (var output in net.OutputPins)
            {
                if ((output.Component != testDevice) && output.IsOutputReady)
                {
                    output.SetOutput(value);
                }
            }
        }

        /// <summary>
        /// Writes the pin's output cell. For an output cell that also controls enable, the value is
        /// only remembered while the pin is requested disabled, since writing it would change the
        /// enable state. evaluateOnly reports whether the bit would change without writing or
        /// recording. An unchanged bit is still recorded for conflict checks.
        /// </summary>
        private bool SetOutput(RTPin pin, bool value, bool evaluateOnly)
        {
            if (!pin.Component.InChain)
                throw new CircuitException("Unable to control " + pin.DisplayName + " (" + pin.Name + ") in current chain.");
            RTComponent component = pin.Component;
            RTCell scancell;
            uint o_offset;
            scancell = pin.ScanCellO;
            if (pin.ScanCellC == scancell && pin.ScanCellC != null)
            {
                if (!evaluateOnly)
                {
                    pin.RequestedWriteVal = value;
                }
                if (!pin.RequestedEnableVal)
                {
                    return false;
                }
            }
            if (scancell == null)
            {
                throw new CircuitException("No output cell on " + pin.DisplayName + " (" + pin.Name + ").");
            }
            o_offset = (uint)(scancell.Index + component.BoundaryOffset);
            if (GetChainValue(o_offset) != value)
            {
                if (evaluateOnly)
                {
                    return true;
                }
                SetChainValue(o_offset, value, pin.DisplayName);
                if (scancell.Index < component.LastBoundaryLength)
                {
                    Hwif.Dr.SetCell((uint)(component.LastBoundaryOffset + scancell.Index), value ? 1 : 0);
                }
                component.IsModified = true;
                ChainModified = true;
                return true;
            }
            else if (!evaluateOnly)
            {
                RecordValueSet(o_offset, false);
            }
            return false;
        }

        /// <summary>
        /// Compiled only in DEBUG builds; throws on the first net with two enabled output-ready
        /// pins driving opposite levels.
        /// </summary>
        [Conditional("DEBUG")]
        private void CheckForConflict()
        {
            if (IgnoreConflictingDriversOnNet)
                return;

            foreach (RTNet net in Circuit.Nets)
            {
                bool val = false;
                IActivePin valPin = null;
                foreach (var p in net.Pins)
                {
                    var component = p.Component;
                    if (p.IsOutputReady && p.IsEnabled)
                    {
                        bool v = p.ReadOutput();
                        if ((valPin != null) && (val != v))
                        {
                            throw new PinConflictException(
                                "Drive conflict detected: pin " + p.DisplayName + " is driving the net " +
                                (v ? "High" : "Low") + " but pin " + valPin.DisplayName + " is driving it " +
                                (val ? "High" : "Low") + ".");
                        }
                        valPin = p;
                        val = v;
                    }
                }
            }
        }

        /// <summary>
        /// Collects each component's last DR bits and pin states and hands them to the BrokenChain
        /// handlers; nothing happens without components or with an empty DR.
        /// </summary>
        private void OutputChain()
        {
            if (m_componentScanOrder.Count == 0 || Hwif.Dr.ChainLength == 0)
                return;

            List<ComponentState> chainState = new List<ComponentState>();
            for (int i = 0; i < m_componentScanOrder.Count; i++)
            {
                var comp = m_componentScanOrder[i];
                string bits = GetChainDataString(Hwif.Dr, comp);
                ComponentState state = new ComponentState(comp, bits, m_lastInstruction[i]);
                StorePinState(state, comp);
                chainState.Add(state);
            }

            BrokenChain?.Invoke(this, new BrokenChainFormatter(chainState, BrokenChainFlags));
        }

        /// <summary>
        /// Bits of the component's current DR slice as '1'/'0' in ascending offset order; an empty
        /// slice gives an empty string.
        /// </summary>
        private string GetChainDataString(DataSet data, RTComponent cpt)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for (int i = cpt.LastBoundaryOffset + cpt.LastBoundaryLength, j = cpt.LastBoundaryOffset; j < i; j++)
            {
                s.Append(data.GetCell((uint)j) != 0 ? '1' : '0');
            }

            return s.ToString();
        }

        /// <summary>
        /// Pin values are recorded only for components last loaded with EXTEST: written values for
        /// enabled outputs from the desired chain, read values only when Read reports one
        /// available.
        /// </summary>
        private void StorePinState(ComponentState state, RTComponent cpt)
        {
            if (state.Instruction != NCInstruction.EXTEST)
                return;

            foreach (var pin in cpt.Pins.OfType<RTPin>())
            {
                if ((pin.ScanCellI != null) || (pin.ScanCellO != null))
                {
                    PinState pinState = new PinState(pin.PinNum, pin.Name, pin.SimpleNet.Name);
                    if (pin.ScanCellO != null)
                    {
                        if (IsEnabled(pin))
                        {
                            pinState.WriteValue = ReadOutput(pin) ? DriveValue.High : DriveValue.Low;
                        }
                    }
                    if (pin.ScanCellI != null)
                    {
                        if (!Read(pin, out bool val))
                            pinState.ReadValue = val ? DriveValue.High : DriveValue.Low;
                    }
                    state.Add(pinState);
                }
            }
        }

        private void CheckScanError(object o, ScanEventArgs e)
        {
            if (e.Status != ErrorCode.None)
            {
                m_lastScanError = e.Status;
            }
        }

        /// <summary>
        /// Skips when the safe bitstream is untouched with no read or force pending, or hardware
        /// access is off. Earlier async errors are thrown before anything new is scanned. A scan
        /// happens when data was written or forced, or, for a normal scan, when the chain changed
        /// or a read is pending. It loads instructions if any change and scans DR synchronously
        /// when reading or saving a waveform, otherwise asynchronously. A second IR scan follows
        /// when HOLD was needed.
        /// </summary>
        private void BaseScan(bool noSyncScan, bool resetChainChangedFlags)
        {
            // ForceScan(true) sets ReadRequired, so the scan that applies a fresh safe bitstream
            // is not skipped here.
            if (m_safeIsUnmodified && !ReadRequired &&
                !ForceNextScan)
            {
                return;
            }
            if (!HardwareAccessEnabled)
                return;
            m_safeIsUnmodified = false;
            CheckForAsyncHardwareError();
            foreach (RTLogicBlock block in Circuit.LogicBlocks)
            {
                block.ClearXJEaseImplicitConstraints();
            }
            // Captured before ResetChangedFlags clears m_chainDataModified.
            bool chainDataModified = (m_chainDataModified | ForceNextScan);
            ForceNextScan = false;
            if (resetChainChangedFlags)
                ResetChangedFlags();

            // Second argument for the IR and DR scans below: true when reading or when the
            // hardware is not in TRST.
            bool rti = ReadRequired || !Hwif.InTrst;

            if (chainDataModified || (resetChainChangedFlags &&
                (ChainModified || ReadRequired)))
            {
                NCInstruction[] instrSet = new NCInstruction[m_componentScanOrder.Count];
                if (resetChainChangedFlags)
                {
                    ChainModified = false;
                    DirChangeRequired = false;
                }

                var scansNeeded = SetNextInstruction(instrSet);

                if (scansNeeded == ScansRequired.OneScan || scansNeeded == ScansRequired.TwoScans)
                {
                    SetDeviceInstruction(instrSet);
                    Hwif.AsyncScanIR(JtagState.IRUpdate, rti, null, ScanDataOptions.LoadHardware);
                }

                if (SaveWaveform || (!noSyncScan && ReadRequired))
                {
                    try
                    {
                        Hwif.ScanDR(JtagState.IRUpdate, true);
                        m_scansWithoutChainCheck = 0;
                    }
                    catch (BrokenChainException)
                    {
                        if (BrokenChainFlags != BrokenChainInformation.None)
                        {
                            // The chain contents are reported before the broken-chain exception
                            // propagates, unless reporting is turned off.
                            OutputChain();
                        }
                        throw;
                    }
                }
                else
                {
                    var scanDataOptions = ScanDataOptions.LoadHardware;
                    if (++m_scansWithoutChainCheck >= MaxScansWithoutChainCheck)
                    {
                        m_scansWithoutChainCheck = 0;
                        scanDataOptions = ScanDataOptions.None;
                    }
                    Hwif.AsyncScanDR(JtagState.IRUpdate, rti, m_asyncDrHandler, scanDataOptions);
                }

                // Second pass: stored instructions are now HOLD, so PreloadRequired is false and
                // the target instructions load after the DR scan has preloaded the boundary data.
                // SetDeviceInstruction also rebuilds the DR layout for them.
                if (scansNeeded == ScansRequired.TwoScans)
                {
                    SetNextInstruction(instrSet);
                    SetDeviceInstruction(instrSet);
                    Hwif.AsyncScanIR(JtagState.IRUpdate, rti, null, ScanDataOptions.LoadHardware);
                }

                if (resetChainChangedFlags)
                {
                    foreach (RTComponent comp in m_componentScanOrder)
                        comp.IsModified = false;
                    ReadRequired = false;
                }
                // Only scans that get this far count, so control-cell ages advance only with real
                // scans.
                ScanCount++;
            }
        }

        /// <summary>
        /// ReadUnexpectedData becomes a broken-chain error, any other status a general hardware
        /// error. The stored status is not cleared here, so later calls throw again until
        /// ResetChainState runs.
        /// </summary>
        private void CheckForAsyncHardwareError()
        {
            if (m_lastScanError != ErrorCode.None)
            {
                if (m_lastScanError == ErrorCode.ReadUnexpectedData)
                {
                    throw new BrokenChainException("The JTAG chain appears to be broken.");
                }
                else
                {
                    throw new HardwareException("JTAG scan failed.");
                }
            }
        }
    }
}

/*
 * Implements an XJLink 2 hardware handle on top of HardwareHandle. Construction chooses an I/O
 * provider (playback, an override, USB or PXI, optionally wrapped for tracing), builds the IoQueue
 * around it and initialises the device, disposing itself if that fails. Hardware state is applied
 * lazily. On first use, CheckHardwareInit pushes the pins, the TCK and signal-generator
 * frequencies and the button interrupts. DownloadFpgaIfRequired reloads the FPGA whenever the pin
 * map has changed or the CRC differs. A skew cache keyed by chain name and frequency feeds
 * AutoSkew and ApplyDynamicFrequency. Teleport snapshots this state for another process, and
 * Cleanup disposes the queue and provider after the base class has cleaned up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using MELMELIA.BitFile;
using MELMELIA.Common;
using MELMELIA.ExceptionHandling;
using MELMELIA.FileDebug;
using MELMELIA.Hwif.Common;
using MELMELIA.Hwif.XJLink2.Trace;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;

// Disable object allocation warnings
// warning CA1806 : MELMELIA.Hwif.XJLink.XJLink2Handle.XJLink2Handle(void*,MELMELIA.PinMap.PinMapping): New is an unused local

#pragma warning disable 1806

namespace MELMELIA.Hwif.XJLink2
{
    /// <summary>
    /// Implements <see cref="IHardwareHandle"/> to access an XJLink 2 device.
    /// </summary>
    public abstract partial class XJLink2Handle : HardwareHandle, ITapIoProviderXJLink2, IPllRegistersIoProvider
    {
        #region Constants
        /// <summary>
        /// Minimum time after FPGA programming before GetPinFrequency reads a frequency;
        /// EnsureMinimumTimeSinceFpgaFirstProgrammed sleeps for whatever part of it remains.
        /// </summary>
        internal static readonly TimeSpan FrequencyReadStartupDelay = TimeSpan.FromSeconds(2.5);
        /// <summary>
        /// The matching minimum for ADC reads in ReadVoltageFromADC.
        /// </summary>
        internal static readonly TimeSpan VoltageReadStartupDelay = TimeSpan.FromMilliseconds(100);

        internal static readonly int[] FpgaSoftGrounds = { -1, 0, -1, 1, -1, 2, -1, 3, -1, -1, 4, -1, 5, -1, 6, -1, 7, -1 };

        internal static readonly FpgaPin[] SoftGrounds2Pin =
        {
            new FpgaPin(1),
            new FpgaPin(3),
            new FpgaPin(5),
            new FpgaPin(7),
            new FpgaPin(10),
            new FpgaPin(12),
            new FpgaPin(14),
            new FpgaPin(16)
        };
        #endregion Constants

        protected XJLink2Handle(XJLink xjlink, PinMapping pinMapping, HardwareConfig config, IXJLink2IoProvider overrideIoProvider) : base(xjlink, pinMapping)
        {
            // Assigned first because CreateIoProvider reads Config to decide whether to wrap the
            // provider for tracing.
            Config = config;
            m_ioProvider = CreateIoProvider(overrideIoProvider);
            // The queue wraps the chosen provider; Io returns this field, so every request made in
            // this class passes through it.
            m_ioQueue = new IoQueue(m_ioProvider, 65536, 65536, 512, 32768, null, false);

            unsafe
            {
                // The provider's reference handle is passed to initialisation as a raw pointer.
                void* hDev = (void*) m_ioProvider.ReferenceHandle();
                CheckedInit(m_ioProvider, hDev);
            }
        }

        /// <summary>
        /// Any initialisation failure disposes the partly built handle, ignoring errors from
        /// disposal, so the initialisation exception is the one callers see.
        /// </summary>
        private unsafe void CheckedInit(IXJLink2IoProvider ioProvider, void* hDev)
        {
            try
            {
                Init(ioProvider, hDev);
            }
            catch (Exception)
            {
                try
                {
                    ((IDisposable)this)?.Dispose();
                }
                catch (Exception)
                {
                    // Discard exceptions here since we want to maintain the original
                    // exception that caused the problem.
                }
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        #region Private Fields
        /// <summary>
        /// A typed copy of the base raw handle, set in SetupDeviceHandle.
        /// </summary>
        private protected RawXJLink2Handle m_rawHandle2;

        /// <summary>
        /// Rather than setting an initial skew value on each device type, Auto Skew can raise an exception if it believes the device to be the wrong family.
        /// Setting m_skewStepCount to 0 will go to the first skew step, which in testing, would appear to always work
        /// </summary>
        private static int m_skewStepCount = 16;

        private static int m_skewOffset = 7;

        /// <summary>
        /// Cache key used when no chain name is given: AutoSkew(int) and skew overrides with an
        /// empty JtagName both use it.
        /// </summary>
        private const string DynamicChainSkewString = "_no_dynamic_chain_";

        // m_irChainDesc is owned by base class
        private ChainDesc m_irDesc;

        // m_drChainDesc is owned by base class
        private ChainDesc m_drDesc;

        /// <summary>
        /// The provider built by CreateIoProvider; Cleanup disposes it after the queue.
        /// </summary>
        private IXJLink2IoProvider m_ioProvider;

        /// <summary>
        /// The IOQueue to use for low-level IO
        /// </summary>
        private IoQueue m_ioQueue;

        /// <summary>
        /// The object managing the LEDs on the XJLink and handling the LEDC command
        /// </summary>
        private LedControl2 m_leds;

        private bool m_started;
        /// <summary>
        /// Unmanaged PIO state. Teleport reads its first 8 bytes, and Cleanup frees it with
        /// FreeHGlobal when platform resources are disposed.
        /// </summary>
        private unsafe PioWriteData* m_pioState;

        private readonly XJLink2XilinxBitFile m_bitFile;

        /// <summary>
        /// CRC of the last FPGA image. A value of 0 forces DownloadFpgaIfRequired to download, and
        /// NotifyPowerCycle resets it to 0.
        /// </summary>
        private uint m_lastCrc;

        /// <summary>
        /// Prevents simultaneous FPGA downloads from interacting (downloaded by us in multi-threaded environments)
        /// </summary>
        private readonly object m_fpgaDownloadLock = new object();

        /// <summary>
        /// A performance counter timestamp indicating when the FPGA was last programmed (or 0 the FPGA has not been programmed)
        /// </summary>
        private long m_fpgaProgrammedTimestamp;

        /// <summary>
        /// Set by SetupPinMap and consumed, under the download lock, by DownloadFpgaIfRequired,
        /// which applies the map to the bit file.
        /// </summary>
        private bool m_pinMapChanged;

        /// <summary>
        /// Waited on with TimeoutConfig after pin configuration writes.
        /// </summary>
        private ConfigCompletionCounter m_configCompletion;

        private readonly PinConfig m_pinConfig;

        /// <summary>
        /// The last known voltage setting for bank 1
        /// </summary>
        private int m_bank1Voltage;

        /// <summary>
        /// The last known voltage setting for bank 2
        /// </summary>
        private int m_bank2Voltage;

        /// <summary>
        /// The last known state of the clock inputs
        /// </summary>
        private XJLink2ClockInputs m_clockInputsEnabled;

        /// <summary>
        /// The signal-generator base frequency last pushed to the PLL; ApplySigGenBaseFrequency
        /// does nothing while this equals the requested frequency.
        /// </summary>
        private Frequency m_appliedSigGenBaseFrequency;

        private int m_signalGeneratorPinIndex;

        private readonly PllRegisters m_pllRegisters;

        /// <summary>
        /// Per-block JTAG configuration; after a download, DownloadFpgaIfRequired forces the first
        /// four entries to be rewritten in full.
        /// </summary>
        private JtagBlockConfig[] m_jtagBlocks;

        private SkewValue m_tckSkew;
        private SkewValue m_tmsSkew;
        private SkewValue m_tdiSkew;
        private SkewValue m_tdoSkew;

        /// <summary>
        /// Raised by the skew setters whenever a block or pin skew changed.
        /// </summary>
        private bool m_skewIsDirty;

        /// <summary>
        /// Power state recorded by SwitchPowerInternal and carried across Teleport.
        /// </summary>
        private bool m_powerState;

        /// <summary>
        /// Maps a chain name and TCK frequency to skew values; it is filled from the configured
        /// overrides and by AutoSkew.
        /// </summary>
        private readonly Dictionary<DynamicChainFrequency, SkewCacheEntry> m_skewCache;

        /// <summary>
        /// The 32-bit marker that FindAutoSkewOffset searches for in captured data.
        /// </summary>
        private const uint AutoSkewMagicValue = 0x96AB0361;
        #endregion Private Fields

        #region CPP/CLI methods and properties

        /// <summary>
        /// If true then any data shifts performed will prepend/expect a magic byte
        /// depending on the chain we are shifting
        /// </summary>
        public override bool MagicByteEnabled
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // No work is done when the value is unchanged, so repeated assignments never shift
                // the buffer contents twice.
                if (base.MagicByteEnabled != value)
                {
                    // Work on a copy so that we don't break existing values.
                    using (BufferRef drOutBuffer = new BufferRef(Dr.OutBuffer))
                    using (BufferRef irOutBuffer = new BufferRef(Ir.OutBuffer))
                    {
                        uint drOutLength = 0;
                        uint irOutLength = 0;

                        if (BufferRef.op_PointerDereference(drOutBuffer) != null)
                        {
                            // Chain length in bytes, rounded up; for example, a 13-bit chain gives
                            // (13 + 7) >> 3 = 2 bytes.
                            drOutLength = (m_drDesc.TotalLength + 7) >> 3;
                            // Enabling allocates 2 bytes more than the old buffer used; disabling
                            // allocates the same size.
                            if (value)
                                Dr.OutBuffer.op_Assign(Buffers.Get(drOutBuffer.op_MemberSelection().Used + 2));
                            else
                                Dr.OutBuffer.op_Assign(Buffers.Get(drOutBuffer.op_MemberSelection().Used));
                        }
                        if (BufferRef.op_PointerDereference(irOutBuffer) != null)
                        {
                            irOutLength = (m_irDesc.TotalLength + 7) >> 3;
                            if (value)
                                Ir.OutBuffer.op_Assign(Buffers.Get(irOutBuffer.op_MemberSelection().Used + 2));
                            else
                                Ir.OutBuffer.op_Assign(Buffers.Get(irOutBuffer.op_MemberSelection().Used));
                        }

                        // The base flag changes between the reallocation and the copy-back.
                        base.MagicByteEnabled = value;
                        if (BufferRef.op_PointerDereference(drOutBuffer) != null)
                        {
                            // Enabling copies the old data one byte later in the new buffer,
                            // leaving offset 0 for the magic byte. Disabling copies from offset 1
                            // of the old buffer to offset 0, which drops the magic byte.
                            if (value)
                                ChainByteCopy(Dr.OutBuffer.op_Implicit(), 1, drOutBuffer.op_Implicit(), 0, drOutLength);
                            else
                                ChainByteCopy(Dr.OutBuffer.op_Implicit(), 0, drOutBuffer.op_Implicit(), 1, drOutLength);
                        }

                        if (BufferRef.op_PointerDereference(irOutBuffer) != null)
                        {
                            // The same one-byte shift is applied to the instruction register
                            // buffer.
                            if (value)
                                ChainByteCopy(Ir.OutBuffer.op_Implicit(), 1, irOutBuffer.op_Implicit(), 0, irOutLength);
                            else
                                ChainByteCopy(Ir.OutBuffer.op_Implicit(), 0, irOutBuffer.op_Implicit(), 1, irOutLength);
                        }
                    }
                }
            }
        }

        private new XJLink2TapFrequencyCollection TckFrequencies
        {
            // The getter casts, so the base collection must be an XJLink2TapFrequencyCollection.
            get => (XJLink2TapFrequencyCollection)base.TckFrequencies;
            set => base.TckFrequencies = value;
        }
        #endregion

        #region Public Methods and Properties

        private protected abstract void CheckDriverVersion();
        private protected abstract void CheckFirmwareVersion();

        /// <summary>
        /// Gets the teleport data for this XJLink
        /// </summary>
        /// <param name="targetProcessId">The process ID of the new process</param>
        /// <param name="permanent">Permanently close the handle, without closing chain to target</param>
        /// <returns>The teleport data</returns>
        /// <remarks>
        /// The state of the device is preserved by the teleport unless the <paramref name="permanent"/> flag is set to true.
        /// This method may only be used as part of an atomic teleport operation.
        /// If this method returns an object or this handle is closed, the old process will revert control back to this object.
        /// Using the handle after calling this function and before calling <see cref="Receive(ITeleportData)"/> or Disposing
        /// of the instance will result in undefined behaviour.
        /// </remarks>
        public override unsafe ITeleportData Teleport(uint targetProcessId, [MarshalAs(UnmanagedType.U1)] bool permanent)
        {
            XJLink2TeleportData teleportData = new XJLink2TeleportData(this, targetProcessId);
            TeleportInitialise(teleportData);

            // Button interrupts are turned off before any state is captured.
            ConfigureButton(false);

            teleportData.Started = m_started;
            // The PIO state is copied from unmanaged memory as one raw 64-bit value.
            teleportData.PioState = (ulong) (*(long*) m_pioState);
            teleportData.LastCrc = m_lastCrc;
            teleportData.FpgaProgrammedTimestamp = m_fpgaProgrammedTimestamp;
            teleportData.PinmapChanged = m_pinMapChanged;
            teleportData.PinConfig.op_Assign(m_pinConfig);
            teleportData.Bank1Voltage = m_bank1Voltage;
            teleportData.Bank2Voltage = m_bank2Voltage;
            teleportData.ClockInputsEnabled = m_clockInputsEnabled;
            teleportData.SigGenBaseFrequency = m_frequencySigGenBase;
            teleportData.AppliedSigGenBaseFrequency = m_appliedSigGenBaseFrequency;
            teleportData.PllRegisters.op_Assign(m_pllRegisters);
            // Each JTAG block config is copied into a new object, so later changes on this handle
            // do not reach the teleport data.
            for (int index = 0; index < m_jtagBlocks.Length; index++)
            {
                teleportData.JtagBlocks[index] = new JtagBlockConfig(m_jtagBlocks[index]);
            }
            teleportData.TckSkew = m_tckSkew;
            teleportData.TmsSkew = m_tmsSkew;
            teleportData.TdiSkew = m_tdiSkew;
            teleportData.TdoSkew = m_tdoSkew;
            teleportData.SkewIsDirty = m_skewIsDirty;
            // Cache entries are copied one key at a time into the teleport data's own cache.
            foreach (var item in m_skewCache)
            {
                SkewCacheEntry e = item.Value;
                teleportData.SkewCache[item.Key] = e;
            }
            teleportData.PowerState = m_powerState;
            teleportData.TapCount = m_tapCount;

            //The object was transfered to the new instance, so do not cleanup anything
            CleanupMode mode = permanent ? CleanupMode.Disposing : CleanupMode.ChainOnTeleport;
            // After the snapshot, cleanup runs in ChainOnTeleport mode, or in Disposing mode when
            // permanent is true.
            Cleanup(mode);
            return teleportData;
        }

        public override void Reset()
        {
            // Ensures the first-use hardware setup has run before the base class resets the chain.
            CheckHardwareInit();
            base.Reset();
        }

        public override void CheckHardwareInit()
        {
            if (!m_started)
            {
                // The flag is set before the apply calls, so a nested CheckHardwareInit made by
                // them returns at once. If one of them throws, the flag stays set, and the setup
                // is not repeated until NotifyPowerCycle clears it.
                m_started = true;
                ApplyPins(false);
                ApplyFrequency();
                ApplySigGenBaseFrequency();
                // Button interrupts are enabled only when something subscribes to button events.
                ConfigureButton(HaveButtonSubscribers);
            }
        }

        public override uint PioAccess(uint pinsSet, uint pinsUnset, uint pinsInput, uint pinsUnselect, [MarshalAs(UnmanagedType.U1)] bool read,
            [MarshalAs(UnmanagedType.U1)] bool verify)
        {
            CheckHardwareInit();
            // Public PIO access always runs the first-use setup; internal callers in this class
            // use PioAccessCore directly.
            return PioAccessCore(pinsSet, pinsUnset, pinsInput, pinsUnselect, read, verify);
        }

        public override uint PioAccess(uint pinsSet, uint pinsUnset, uint pinsInput, [MarshalAs(UnmanagedType.U1)] bool read)
        {
            // This shorter overload unselects no pins and always verifies.
            return PioAccess(pinsSet, pinsUnset, pinsInput, 0, read, true);
        }

        public override ISequenceRunner GetDefaultSequenceRunner() => new SequenceRunnerXJLink2(this);

        /// <summary>
        /// Reads the XJLink device's unique ID
        /// </summary>
        /// <remarks>Reads the Device ID and returns a 20-bit hash of the 64-bit ID.
        /// </remarks>
        /// <returns>The ID</returns>
        public override unsafe int GetFpgaIdHash()
        {
            // The FPGA must be loaded and the queue started before the ID read command can run.
            DownloadFpgaIfRequired();
            IoCommandData[] commands = { new IoCommandData(IoCommand.DnaRead, 0, 4) };
            var requestData = IoCommandData.CreateIoCommandRequest(Buffers, commands);
            AbortableEventAsyncRequest request = new AbortableEventAsyncRequest(this, requestData);
            SubmitSafeIoRequest(request, false);
            request.Wait(TimeoutConfig);
            if ((int)request.Status < 0)
            {
                throw new HardwareException("Failed to access the hardware");
            }

            // The first 8 bytes of the reply hold the 64-bit ID.
            ulong id = *(ulong*) requestData.InBuffer.op_MemberSelection().Data;
            // XORs three overlapping slices and keeps 20 bits. For example, id = 0x100000 gives
            // (id >> 20) = 1 and id & 0xFFFFF = 0, so the hash is 1. Casting to int before the XOR
            // leaves the low 20 bits the same as in CreateFpgaIdHash.
            return ((int) (id >> 40) ^ (int) (id >> 20) ^ (int) id) & 0xFFFFF;
        }

        public override DataSet GetDataSet(DataSetType type, uint sizeOut, uint sizeIn)
        {
            DataSet dataset = GetDataSet(type);
            dataset.Resize(sizeOut, sizeIn);
            return dataset;
        }

        public override DataSet GetDataSet(DataSetType type)
        {
            // Only Dr selects the data register descriptor; every other type, including Config,
            // uses the instruction register descriptor.
            ChainDesc desc = type == DataSetType.Dr ? m_drDesc : m_irDesc;
            // New datasets inherit the handle's current magic byte and its enabled state.
            DataSetXJLink2 dataset = new DataSetXJLink2(Buffers, desc, type) { MagicByte = MagicByte, MagicByteEnabled = MagicByteEnabled };
            return dataset;
        }

        public override void EmptySkewCache()
        {
            // The cache is cleared and then refilled from the configured overrides, so measured
            // auto-skew results are lost but the overrides survive.
            m_skewCache.Clear();

            foreach (SkewOverride skewOverride in m_config.AutoSkewOverrides)
            {
                // An empty JtagName maps to the shared key for unnamed chains.
                var jtagDesignName = skewOverride.JtagName.Length == 0 ? DynamicChainSkewString : skewOverride.JtagName;

                var key = new DynamicChainFrequency(jtagDesignName, skewOverride.Frequency);
                SkewCacheEntry entry = new SkewCacheEntry();
                SkewCacheEntry tmp = new SkewCacheEntry();

                // Only the TDO skew comes from the override; if it cannot be applied, the rebuild
                // stops with an exception and the cache keeps only the overrides added so far.
                if (!entry.TryApplyTdoSkew(skewOverride.SkewValue, out tmp))
                {
                    throw new HardwareException(
                        $"Could not apply skew override for TCK freqency {skewOverride.Frequency} to the chain ending at {skewOverride.JtagName}.");
                }

                // A later override with the same name and frequency replaces an earlier one.
                m_skewCache[key] = tmp;
            }
        }
        public override void AutoSkew(string device, int deviceCount)
        {
            // The cache key is the chain name plus the current TCK frequency.
            var frequencyCache = new DynamicChainFrequency(device, TckFrequency);
            if (!m_skewCache.TryGetValue(frequencyCache, out SkewCacheEntry entry))
            {
                // At or below SafeTck no measurement is made, so the default entry is cached and
                // later calls at that speed use default skew.
                if (TckFrequency > Frequency.SafeTck)
                    entry = AutoSkewCore(deviceCount);

                // Dictionary.Add throws on an existing key, so the key is checked again after
                // AutoSkewCore runs.
                if (!m_skewCache.ContainsKey(frequencyCache))
                    m_skewCache.Add(frequencyCache, entry);
            }

            // Cached or measured values go through the setters, and ApplySkew then sends them to
            // the hardware.
            TckSkew = entry.TckSkew;
            TmsSkew = entry.TmsSkew;
            TdiSkew = entry.TdiSkew;
            TdoSkew = entry.TdoSkew;
            ApplySkew();
        }

        public override void AutoSkew(int deviceCount)
        {
            // Unnamed chains share one cache slot per frequency.
            AutoSkew(DynamicChainSkewString, deviceCount);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ApplyDynamicFrequency(string device, Frequency freq, [MarshalAs(UnmanagedType.U1)] bool allowFallback,
            [MarshalAs(UnmanagedType.U1)] bool allowForce)
        {
            bool result = false;
            var frequencyCache = new DynamicChainFrequency(device, freq);
            SkewCacheEntry entry = new SkewCacheEntry();

            // A null device bypasses the cache: the frequency is used with default skew.
            if (device == null)
            {
                TckFrequencies.SetRequestedTckFrequency(0, freq);
                ResetSkewValues();
                result = true;
            }
            else if (m_skewCache.TryGetValue(frequencyCache, out entry)) //Auto Skew values exist for this speed on this device
            {
                // A cached entry for this chain and frequency supplies all four skews.
                TckFrequencies.SetRequestedTckFrequency(0, freq);
                TckSkew = entry.TckSkew;
                TmsSkew = entry.TmsSkew;
                TdiSkew = entry.TdiSkew;
                TdoSkew = entry.TdoSkew;
                result = true;
            }
            else
            {
                // Without cached skew, a frequency at or below SafeTck is used with default skew.
                // Above it, allowFallback drops to SafeTck; without it, allowForce keeps the
                // requested frequency with default skew. With neither, nothing changes and false
                // is returned. Fallback wins when both flags are set.
                if (freq <= Frequency.SafeTck)
                {
                    //we set Auto Skew to be done on ApplyDynamicFrequency > SafeTck so its assumed the user must do auto skew manually
                    TckFrequencies.SetRequestedTckFrequency(0, freq);
                    ResetSkewValues();
                    result = true;
                }
                else if (allowFallback)
                {
                    var safeFreq = Frequency.SafeTck;
                    TckFrequencies.SetRequestedTckFrequency(0, safeFreq);
                    ResetSkewValues();
                    result = true;
                }
                else if (allowForce)
                {
                    TckFrequencies.SetRequestedTckFrequency(0, freq);
                    ResetSkewValues();
                    result = true;
                }

                //else we did not manage to apply the dynamic frequency
            }

            // The skew setters above only update configs; this method sends the frequency but does
            // not call ApplySkew.
            if (result) //only apply the new frequencies if we were successful
                ApplyFrequency();

            return result;
        }

        #region SetupPinMap
        public override void SetupPinMap(PinMapping value, [MarshalAs(UnmanagedType.U1)] bool verify)
        {
            List<string> errors = null;
            //If the device object ran with a pinmap for another device, e.g. XJLink
            if (!value.IsXJLink2)
            {
                errors = null;
                // Maps for other devices are converted, and the first conversion error rejects the
                // map.
                value = value.ConvertToXJLink2(out errors);
                if (errors.Count > 0)
                {
                    throw new PinMapException(string.Format("The pinmap is not compatible with XJLink2: {0}", errors[0]));
                }
            }

            // Marks the bit file as needing the new map; DownloadFpgaIfRequired applies it and
            // then compares CRCs.
            m_pinMapChanged = true;
            base.SetupPinMap(value, verify);
        }
        #endregion

        /// <summary>
        /// Configures the device for SWD - overriding however the device object is sitting at the time.
        /// The obect will need to be reset in order to return to JTAG
        /// </summary>
        public override void SetupSwdPinMap()
        {
            // Runs in this order: move the old TAP pins to PIO, reconfigure the pin and JTAG block
            // for SWD, then flag that the next SWD packet carries a clear-error request.
            SetupSwd_OverrideFirstTapController();
            SetupSwd_SetupConfig();
            m_swdClearError = true;

            var swdInoutMask = 1 << PinMap.SwdIo;
            // SwdClk and SwdIo are passed in the unselect mask without verification.
            PioAccessCore(0, 0, 0, (1U << PinMap.SwdClk) | (uint)swdInoutMask, false, false);
        }

        public override void SetupSafePinMap(PinMapping pinmapping)
        {
            PinMapping xjlinkPinMap = pinmapping;

            if (!pinmapping.IsXJLink2)
            {
                List<string> errors = new List<string>();
                xjlinkPinMap = pinmapping.ConvertToXJLink2(out errors);
            }

            // The safe copy never powers pins 1 or 11 from USB, and its PIO pin list is emptied.
            var safePinMap = new PinMapping(xjlinkPinMap) { PowerPin1FromUSB = false, PowerPin11FromUSB = false };
            safePinMap.PioPins.Clear();

            uint inputMask = 0;

            for (int i = 0; i < 20; i++)
            {
                ConnectorPin srcPin = xjlinkPinMap.Pins[i];

                switch (srcPin.Usage)
                {
                    // Output soft grounds, signal-generator, clock and RTCK pins keep the usage
                    // copied from the source map and are collected in inputMask.
                    case PinUsage.XjLink2OutputSoftGround:
                    case PinUsage.XjLink2SignalGenerator:
                    case PinUsage.Clock:
                    case PinUsage.RtckIn:
                        inputMask |= (1U << i);
                        break;
                    // Input soft grounds become PIO pins with the Pio input voltage, keeping their
                    // strength and slew.
                    case PinUsage.XjLink2InputSoftGround:
                        safePinMap.Pins[i] = new ConnectorPin(PinUsage.Pio, PinInputVoltage.Pio)
                        {
                            Strength = srcPin.Strength,
                            Slew = srcPin.Slew
                        };
                        break;
                    // Every other pin becomes PIO with its own input voltage, keeping its strength
                    // and slew.
                    default:
                        safePinMap.Pins[i] = new ConnectorPin(PinUsage.Pio, srcPin.InputVoltage)
                        {
                            Strength = srcPin.Strength,
                            Slew = srcPin.Slew
                        };
                        break;
                }
            }

            // Input mask inputs are left as 0 so nothing will be driven on those pins
            PioAccessCore(0, 0, ~inputMask & 0xFFFFF, inputMask, false, false);  
            // The safe map is installed without verification, and then the first-use setup runs if
            // it has not already.
            SetupPinMap(safePinMap, false);
            CheckHardwareInit();
        }

        public override void RestorePinMap()
        {
            base.RestorePinMap();
            // After the base class restores the map, the JTAG pins are handed back to their JTAG
            // functions.
            RestoreJtagPins();
        }

        internal override void VerifyPinMap(PinMapping pinMapping, [MarshalAs(UnmanagedType.U1)] bool checkTdiTdo)
        {
            VerifyPinMapInternal(pinMapping, checkTdiTdo);
        }

        public override void VerifyPinMap(PinMapping pinMapping)
        {
            // The public overload always includes the TDI and TDO checks.
            VerifyPinMapInternal(pinMapping, true);
        }

        /// <summary>
        /// Gets the frequency of the specified pin
        /// </summary>
        /// <param name="pinNumber">The connector pin number (1-20)</param>
        /// <param name="timePeriod">Defines the time window over which to measured the pin's frequency.</param>
        /// <returns>The frequency of the pin measured over the provided time window in Hz</returns>
        /// <remarks>
        /// This method can be used to measure TCK, TMS, RTCK, TDO or TDI. The higher the value for <paramref name="timePeriod"/>,
        /// the higher the resolution of the measurement but the larger the time taken.
        /// </remarks>
        public override unsafe uint GetPinFrequency(uint pinNumber, FrequencyReadTimePeriod timePeriod)
        {
            CheckHardwareInit();
            // Converts the 1-based pin number to a 0-based connector index; a pin with no FPGA pin
            // returns 0 without any hardware access.
            uint Index = pinNumber - 1;

            if (!FpgaPin.TryFromConnectorIndex((int) Index, out FpgaPin pin))
                return 0;

            // Waits until at least 2.5 s have passed since the FPGA was programmed, and throws if
            // it never was.
            EnsureMinimumTimeSinceFpgaFirstProgrammed(FrequencyReadStartupDelay);

            // The pin select index goes in the low bits, with the time period shifted left by 6.
            int data = pin.PinSelectIndex | (int) timePeriod << 6;
            IoCommandData[] allCommands = { new IoCommandData(IoCommand.FrequencyRead, data, 2) };
            DataSet dataSet = IoCommandData.CreateIoCommandRequest(Buffers, allCommands);
            AbortableEventAsyncRequest request = new AbortableEventAsyncRequest(this, dataSet);

            SubmitSafeIoRequest(request, false);
            
            int w;
            // Each wait is longer than its measuring window: 8000 ms for 5 s, 15000 ms for 10 s,
            // and 2000 ms for every shorter period.
            if (timePeriod == FrequencyReadTimePeriod.S_5)
                w = 8000;
            else if (timePeriod == FrequencyReadTimePeriod.S_10)
                w = 15000;
            else
                w = 2000;
            request.Wait(w);

            if ((int)request.Status < 0)
            {
                throw new HardwareException("Failed to access the hardware");
            }

            // The first 4 bytes of the reply hold the raw counter for the window.
            int counter = *(int*) dataSet.InBuffer.op_MemberSelection().Data;

            uint result;
            // Scales the window's count to a per-second value. For example, Ms_500 doubles it, so
            // 1000 becomes 2000, and S_5 divides by 5, so 50000 becomes 10000.
            switch (timePeriod)
            {
                case FrequencyReadTimePeriod.Ms_1:
                    result = unchecked((uint) (int) (counter * 992.969696969697));
                    break;
                case FrequencyReadTimePeriod.Ms_10:
                    result = unchecked((uint) (int) (counter * 99.2969696969697));
                    break;
                case FrequencyReadTimePeriod.Ms_50:
                    result = unchecked((uint) (int) (counter * 19.85939393939394));
                    break;
                case FrequencyReadTimePeriod.Ms_100:
                    result = unchecked((uint) (int) (counter * 9.92969696969697));
                    break;
                case FrequencyReadTimePeriod.Ms_500:
                    result = unchecked((uint) (counter * 2));
                    break;
                case FrequencyReadTimePeriod.S_1:
                    result = unchecked((uint) counter);
                    break;
                case FrequencyReadTimePeriod.S_5:
                    result = unchecked((uint) (counter / 5));
                    break;
                case FrequencyReadTimePeriod.S_10:
                    result = unchecked((uint) (counter / 10));
                    break;
                // Any period not listed returns 0.
                default:
                    result = 0;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Given a pin number, checks whether it is a constant value pin (ground)
        /// </summary>
        /// <param name="pinNumber">The connector pin number (1-20)</param>
        /// <returns>True if the pin is a constant, false otherwise</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsConstantPin(uint pinNumber)
        {
            // Pins 10 and 20 are always ground, matching VerifyPinMapInternal; numbers outside
            // 1–20 throw.
            if (1 <= pinNumber && pinNumber <= 20)
            {
                switch (pinNumber)
                {
                    case 10:
                    case 20:
                        return true;
                    default:
                        return false;
                }
            }
            throw new ArgumentException("Invalid pin number");
        }
        #endregion

        #region Internal Methods and Properties
        /// <summary>
        /// Io exposes the queue field, which becomes null after a cleanup with the Finalizing flag.
        /// </summary>
        internal override IIoQueue Io => m_ioQueue;

        internal static void VerifyPinMapInternal(PinMapping pinMapping, [MarshalAs(UnmanagedType.U1)] bool checkTdiTdo)
        {
            // Indices 9 and 19 are connector pins 10 and 20, and both must be AlwaysGround.
            if (pinMapping.Pins[9].Usage != PinUsage.AlwaysGround)
                throw new PinMapException("Error in pin map: Pin 10 can only be GND.");
            if (pinMapping.Pins[19].Usage != PinUsage.AlwaysGround)
                throw new PinMapException("Error in pin map: Pin 20 can only be GND.");

            for (int i = 0; i < 20; i++)
            {
                // i is zero-based, so an even index is an odd-numbered connector pin. Index 3 (pin
                // 4) may be an input soft ground; index 2 (pin 3) throws.
                if (pinMapping.Pins[i].Usage == PinUsage.XjLink2InputSoftGround && i % 2 == 0)
                    throw new PinMapException("Cannot use pin {0} as a soft ground; it must be an even numbered pin.", i + 1);
            }

            for (int i = 0; i < 20; i++)
            {
                // A slew rate must be set on output pins and only on them; likewise an input
                // voltage must be set on input pins and only on them.
                if (PinMapping.IsOutputPin(pinMapping.Pins[i].Usage))
                {
                    if (pinMapping.Pins[i].Slew == SlewRate.None)
                        throw new PinMapException("Error in pin map: Pin {0} - must have a slewrate on a pin if it is an output pin.", i + 1);
                }
                else
                {
                    if (pinMapping.Pins[i].Slew != SlewRate.None)
                        throw new PinMapException("Error in pin map: Pin {0} - cannot have a slewrate on a pin if it is not an output pin.", i + 1);
                }

                if (PinMapping.IsInputPin(pinMapping.Pins[i].Usage))
                {
                    if (pinMapping.Pins[i].InputVoltage == PinInputVoltage.Unknown)
                        throw new PinMapException("Error in pin map: Pin {0} - must have an input voltage on a pin if it is an input pin.", i + 1);
                }
                else
                {
                    if (pinMapping.Pins[i].InputVoltage != PinInputVoltage.Unknown)
                        throw new PinMapException("Error in pin map: Pin {0} - cannot have an input voltage on a pin if it is not an input pin.", i + 1);
                }
            }

            // Both bank output voltages must lie between 1100 and 3500 inclusive.
            if (pinMapping.OutputVoltageBank1 < 1100 || pinMapping.OutputVoltageBank1 > 3500)
                throw new PinMapException("Error in pin map: Output voltage in Bank 1 should be between 1.1V and 3.5V");
            if (pinMapping.OutputVoltageBank2 < 1100 || pinMapping.OutputVoltageBank2 > 3500)
                throw new PinMapException("Error in pin map: Output voltage in Bank 2 should be between 1.1V and 3.5V");
            // The XJLink2-specific checks run before the shared base checks.
            HardwareHandle.VerifyPinMapInternal(pinMapping, checkTdiTdo);
        }

        internal override void SetCurrentPins(ConnectorPin[] pinMap)
        {
            // Copies into m_currentPins from index 0, so pinMap must fit within it.
            pinMap.CopyTo(m_currentPins, 0);
        }

        internal override void ApplySigGenBaseFrequency()
        {
            // Runs only after the first-use setup, with a running queue, and when the requested
            // frequency differs from the one already applied.
            if (m_started && Io != null && Io.IsRunning && m_frequencySigGenBase != m_appliedSigGenBaseFrequency)
            {
                XJLink2ClockInputs originalState = m_clockInputsEnabled;
                // Pll2Reference is removed from the clock inputs while PLL 2 is reprogrammed.
                ApplyClockInputsEnabled(originalState & ~XJLink2ClockInputs.Pll2Reference);

                var pllParameters = PllParameters2.CalcPllParameters(m_frequencySigGenBase);
                ApplyPllParameters(2, pllParameters);

                // Signal-generator pins drive only when the frequency is non-zero; a zero
                // frequency turns their outputs off.
                foreach (FpgaPin pin in FpgaPin.All)
                {
                    FpgaPin srcPin = pin;
                    if (m_pinConfig.get_PinAssign(srcPin) == FpgaPinAssignment.SigGen)
                    {
                        var zeroFreq = Frequency.Zero;
                        m_pinConfig.set_OutputEnable(srcPin, m_frequencySigGenBase != zeroFreq);
                    }
                }

                // The pin changes are written in one batch through WritePinConfig.
                m_pinConfig.WriteChanges(WritePinConfig);

                if (m_frequencySigGenBase != Frequency.Zero)
                {
                    // A non-zero frequency also turns on Pll2FreeRunningClock.
                    ApplyClockInputsEnabled(m_clockInputsEnabled | XJLink2ClockInputs.Pll2FreeRunningClock);
                }

                // Recorded last, so a thrown failure lets the next call try again.
                m_appliedSigGenBaseFrequency = m_frequencySigGenBase;
            }
        }

        internal override void NotifyPowerCycle()
        {
            // Zero voltages make SetOutputVoltages resend its initial writes, a zero CRC forces
            // the next FPGA download, and clearing m_started makes CheckHardwareInit run again.
            m_bank1Voltage = 0;
            m_bank2Voltage = 0;
            m_lastCrc = 0;
            m_started = false;
        }

        internal static DeviceVariant GetVariant(XJLinkType type, string devicePath)
        {
            switch (type)
            {
                case XJLinkType.XJLink2Usb:
                    return DeviceVariant.Unknown;
                case XJLinkType.XJLink2Pxi:
                    // PXI variants come from the PCI device ID, and unrecognised IDs fall back to
                    // Quickstep2; USB devices report Unknown.
                    switch (PxiUtility.GetPciDeviceId(devicePath))
                    {
                        case PciDeviceId.Xjlink2Pxi1A:
                            return DeviceVariant.Quickstep2;
                        case PciDeviceId.Xjlink2Pxi2A:
                            return DeviceVariant.Quickstep3;
                        case PciDeviceId.Xjlink2Pre3A:
                        case PciDeviceId.Xjlink2X3A:
                            return DeviceVariant.ATP3;
                        default:
                            return DeviceVariant.Quickstep2;
                    }
                default:
                    throw new ArgumentException($"Invalid XJLink2 type: {type}");
            }
        }

        internal static int GetBankForPin(int pinNum)
        {
            // Pins 1–10 are bank 0 and pins 11–20 are bank 1; for example, pin 10 gives 0 and pin
            // 11 gives 1.
            if (1 <= pinNum && pinNum <= 20)
                return pinNum > 10 ? 1 : 0;

            throw new ArgumentOutOfRangeException(nameof(pinNum));
        }
        #endregion

        #region Private Methods and Properties
        /// <summary>
        /// Milliseconds allowed for configuration waits and for the ID and ADC reads.
        /// </summary>
        private const int TimeoutConfig = 5000;
        private int m_tapCount;
        /// <summary>
        /// Set by SetupSwdPinMap; CreateSwdDataset adds the clear-error flag to one packet and then
        /// clears it.
        /// </summary>
        private bool m_swdClearError;

        private protected override Frequency SetupFrequencyInternal(TdiTckDriver tck, Frequency freq)
        {
            TckFrequencies.SetRequestedTckFrequency(tck, freq);
            // Returns the frequency the collection reports for this TCK, which can differ from the
            // one requested.
            return TckFrequencies.GetTckFrequency(tck);
        }

        private protected override Frequency SetupSigGenBaseFrequencyInternal(Frequency freq)
        {
            var pllParameters = PllParameters2.CalcPllParameters(freq);
            // Stores the frequency the PLL parameters actually yield rather than the request;
            // ApplySigGenBaseFrequency later sends it to the hardware.
            return m_frequencySigGenBase = pllParameters.SystemFrequency;
        }

        private protected override void SwitchPowerInternal([MarshalAs(UnmanagedType.U1)] bool powerOn)
        {
            // Switching power off before first use does nothing, so the hardware is not
            // initialised just to power it down.
            if (m_started || powerOn)
            {
                CheckHardwareInit();

                if (powerOn)
                {
                    // When powering on, USB power for pins 1 and 11 follows the current pin
                    // mapping; when powering off, both are cleared.
                    m_pinConfig.set_UsbPower(0, CurrentPinMapping.PowerPin1FromUSB);
                    m_pinConfig.set_UsbPower(1, CurrentPinMapping.PowerPin11FromUSB);
                }
                else
                {
                    m_pinConfig.set_UsbPower(0, false);
                    m_pinConfig.set_UsbPower(1, false);
                }

                m_pinConfig.WriteChanges(WritePinConfig);
                // Waits for the configuration write, then reselects every non-PIO pin before
                // recording the new state.
                m_configCompletion.Wait(TimeoutConfig);
                RestoreAllPins();
                m_powerState = powerOn;
            }
        }

        private void DisposeHandle()
        {
            Cleanup(CleanupMode.Disposing);
        }

        private void FinalizeHandle()
        {
            Cleanup(CleanupMode.Finalizing);
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both paths reach base.Dispose through finally, even if the cleanup throws.
            if (disposing)
            {
                try
                {
                    DisposeHandle();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    FinalizeHandle();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private protected override unsafe void Cleanup(CleanupMode mode)
        {
            // Does nothing once the handle is disposed.
            if (!IsDisposed)
            {
                try
                {
                    // Only modes that contain the Finalizing flag touch the hardware and the
                    // queue.
                    if ((mode & CleanupMode.Finalizing) != 0)
                    {
                        if (CanAccess)
                        {
                            try
                            {
                                // With Unconfigure, target power is switched off first; a
                                // HardwareException here or in the checkpoint is ignored.
                                if ((mode & CleanupMode.Unconfigure) != 0)
                                {
                                    SwitchPowerInternal(false);
                                }
                                // Waits up to 3000 for queued I/O before the queue is aborted.
                                Io.Checkpoint(3000);
                            }
                            catch (HardwareException)
                            {
                            }
                        }

                        // Abort the IO queue first so that if it proceeds to the top
                        // of the queue it knows not to perform the I/O.
                        m_ioQueue?.Abort();
                    }
                }
                catch (HardwareException)
                {
                }

                base.Cleanup(mode);
                if ((mode & CleanupMode.Finalizing) != 0)
                {
                    // Dispose of the queue after the HardwareHandle base class has had a
                    // chance to do its clean-up of the root key (which performs low-level I/O).
                    m_ioQueue?.Dispose();
                    // Nulling the field makes Io return null, so SubmitSafeIoRequest and
                    // ApplyClockInputsEnabled do no I/O afterwards.
                    m_ioQueue = null;

                    // The provider is disposed last, after the queue that uses it.
                    m_ioProvider?.Dispose();
                }

                // The unmanaged PIO state is released only in modes with
                // DisposingPlatformResources.
                if ((mode & CleanupMode.DisposingPlatformResources) != 0)
                    Marshal.FreeHGlobal((IntPtr)m_pioState);

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Resets the skew values and clears the skew values cache.
        /// </summary>
        private protected override void InitialConfig()
        {
            // Skew goes back to defaults and the cache back to the overrides alone before the base
            // configuration runs.
            ResetSkewValues();
            EmptySkewCache();

            base.InitialConfig();
        }

        /// <summary>
        /// Restores the JTAG pins which are defined in the current pin
        /// mapping to their normal function.
        /// </summary>
        private protected override void RestoreJtagPins()
        {
            int pinConfiguration = 0;
            PinMapping currentPinMapping = CurrentPinMapping;
            // Sets one bit per connector pin with a JTAG usage; JTAG pins at indices 0, 2 and 4
            // give 0b10101 = 21, which is passed as the unselect mask with verification.
            for (int pinNum = 0; pinNum < 20; pinNum++)
            {
                if (currentPinMapping.Pins[pinNum].Usage.IsJtagPin())
                {
                    pinConfiguration = pinConfiguration | 1 << pinNum;
                }
            }
            PioAccessCore(0U, 0U, 0U, (uint)pinConfiguration, false, true);
            m_jtagPinsEnabled = true;
        }

        private protected void RestoreAllPins()
        {
            int pinConfiguration = 0;
            PinMapping currentPinMapping = CurrentPinMapping;
            // Every pin not used as PIO is put in the unselect mask, using the same call
            // RestoreJtagPins uses for JTAG pins.
            for (int pinNum = 0; pinNum < 20; pinNum++)
            {
                if (currentPinMapping.Pins[pinNum].Usage != PinUsage.Pio)
                {
                    pinConfiguration = pinConfiguration | 1 << pinNum;
                }
            }

            PioAccessCore(0, 0, 0, (uint)pinConfiguration, false, true);
        }

        private protected override unsafe void SetupDeviceHandle(void* hDev)
        {
            base.SetupDeviceHandle(hDev);

            // The base raw handle must be a RawXJLink2Handle. The queue is attached before the
            // version checks, which check the driver first and then the firmware.
            var handle = (RawXJLink2Handle)m_rawHandle;
            m_rawHandle2 = handle;
            handle.Io = m_ioQueue;

            CheckDriverVersion();
            CheckFirmwareVersion();
        }

        private protected override void ConfigureButton([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            // Does nothing before the first-use setup or when the hardware is not accessible.
            if (m_started && CanAccess)
            {
                DataSet requestData;
                if (enable)
                {
                    // Enabling sends InterruptEnable and then StatusClear, both with data 3, in
                    // one request.
                    IoCommandData[] allCommands =
                    {
                        new IoCommandData(IoCommand.InterruptEnable, 3, 0),
                        new IoCommandData(IoCommand.StatusClear, 3, 0)
                    };
                    requestData = IoCommandData.CreateIoCommandRequest(Buffers, allCommands);
                }
                else
                {
                    IoCommandData[] allCommands = { new IoCommandData(IoCommand.InterruptEnable, 0, 0) };
                    requestData = IoCommandData.CreateIoCommandRequest(Buffers, allCommands);
                }

                AbortableEventAsyncRequest request = new AbortableEventAsyncRequest(this, requestData);
                // The request is submitted without waiting for it to complete.
                SubmitSafeIoRequest(request, false);
            }
        }

        internal void EnsureMinimumTimeSinceFpgaFirstProgrammed(TimeSpan minTime)
        {
            // A zero timestamp means the FPGA was never programmed.
            if (m_fpgaProgrammedTimestamp == 0)
                throw new HardwareException("The XJLink has not been programmed");

            // Elapsed time is computed from Stopwatch ticks. With minTime 2.5 s and 1 s elapsed it
            // sleeps 1.5 s; once minTime has passed it returns at once.
            var expiredTimeInTicks = Stopwatch.GetTimestamp() - m_fpgaProgrammedTimestamp;
            var expiredTime = TimeSpan.FromSeconds((double)expiredTimeInTicks / Stopwatch.Frequency);
            if (expiredTime < minTime)
                Thread.Sleep(minTime - expiredTime);
        }

        internal unsafe uint ReadVoltageFromADC(int bank, int channel)
        {
            CheckHardwareInit();

            // Only banks 1 and 2 are valid; any other bank throws ArgumentOutOfRangeException.
            switch (bank)
            {
                case 1:
                case 2:
                    EnsureMinimumTimeSinceFpgaFirstProgrammed(VoltageReadStartupDelay);

                    var command = bank == 1 ? IoCommand.Vread1 : IoCommand.Vread2;
                    IoCommandData[] commands = { new IoCommandData(command, channel, 1) };

                    var requestData = IoCommandData.CreateIoCommandRequest(Buffers, commands);
                    AbortableEventAsyncRequest request = new AbortableEventAsyncRequest(this, requestData, true);

                    SubmitSafeIoRequest(request, false);
                    request.Wait(TimeoutConfig);

                    if ((int)request.Status < 0)
                    {
                        throw new HardwareException("Failed to access the hardware");
                    }

                    ushort reply = *(ushort*) requestData.InBuffer.op_MemberSelection().Data;
                    // The top 4 bits of the reply echo the channel and are checked against the
                    // channel requested.
                    int adcChannel = (reply >> 12) & 15;

                    if (channel != adcChannel)
                    {
                        throw new HardwareException($"Expected to read from ADC channel {channel}, but channel read back was {adcChannel}");
                    }
                    // The low 12 bits are scaled linearly so that 4095 gives 5000; for example,
                    // 2048 gives 10240000 / 4095 = 2500.
                    return unchecked((uint) ((reply & 4095) * 5000 / 4095));

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Computes the hash value of a 64-bit FPGA id.
        /// </summary>
        /// <param name="id">The 64-bit FPGA id.</param>
        /// <returns>The hash.</returns>
        internal static uint CreateFpgaIdHash(ulong id)
        {
            // Gives the same 20-bit hash as GetFpgaIdHash; for example, 0x10000000001 yields 1 ^ 0
            // ^ 1 = 0.
            return unchecked((uint)((id >> 40) ^ (id >> 20) ^ id) & 0xFFFFF);
        }

        internal void FireAsyncHardwareException(HardwareException he)
        {
            // The queue and pending timers are aborted first, even when the error is then
            // suppressed.
            m_ioQueue.Abort();

            // Abort any queued up timer events
            m_abortTimers.Set();

            // RTCK timeouts are raised to subscribers only when RaiseErrorOnRtckTimeout is set.
            if (he is RtckTimeoutException && !RaiseErrorOnRtckTimeout)
            {
                GC.KeepAlive(this);
                return;
            }

            OnAsyncHardwareError(this, new AsyncHardwareErrorEventArgs(he));
            GC.KeepAlive(this);
        }

        private IXJLink2IoProvider CreateIoProvider(IXJLink2IoProvider overrideIoProvider)
        {
            IXJLink2IoProvider ioProvider;
            // Providers are chosen in this order: playback mode, then the override unless
            // recording, then by XJLink type; any other type throws.
            if (FileDebugSystem.CurrentMode == FDMode.Playback)
            {
                ioProvider = new PlaybackIoProvider(this);
            }
            else if (FileDebugSystem.CurrentMode != FDMode.Record && overrideIoProvider != null)
            {
                ioProvider = overrideIoProvider;
            }
            else if (m_xjlink.Type == XJLinkType.XJLink2Usb)
            {
                ioProvider = new UsbXJLink2IoProvider(this);
            }
            else if (m_xjlink.Type == XJLinkType.XJLink2Pxi)
            {
                ioProvider = new PxiXJLink2IoProvider(this);
            }
            else
            {
                throw new InvalidOperationException($"Unknown XJLink type: {m_xjlink.Type}");
            }

            // Tracing wraps whichever provider was chosen, but only when both a trace level and a
            // trace handle are configured.
            if (Config.TraceIo != IoTraceLevel.None && Config.TraceHandle != IntPtr.Zero)
            {
                return new Trace.TraceIoProvider(ioProvider, Config.TraceIo, Config.TraceHandle);
            }
            else
            {
                return ioProvider;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool DownloadFpgaIfRequired()
        {
            bool didFpgaDownload;
            // The lock keeps pin map application, the CRC check and the download together when
            // several threads call this.
            lock (m_fpgaDownloadLock)
            {
                if (m_pinMapChanged)
                {
                    m_bitFile.ApplyPinMap(PinMap);
                    m_pinMapChanged = false;
                }
                // After a power cycle m_lastCrc is 0, so a download always happens; a bit file
                // whose CRC matches the last one skips it.
                didFpgaDownload = m_lastCrc == 0 || m_bitFile.Crc != m_lastCrc;

                if (didFpgaDownload)
                {
                    DownloadFpga();
                    // After a download, the pin config and the first four JTAG blocks are written
                    // in full on their next write, and the TCK frequency is marked dirty.
                    m_pinConfig.ForceNextWrite();
                    for (int i = 0; i < 4; i++)
                    {
                        m_jtagBlocks[i].ForceNextWrite();
                    }

                    TckFrequencies.IsDirty = true;
                }

                // The queue is started whether or not a download happened; a null queue is only
                // logged.
                var io = Io;
                if (io == null)
                {
                    OutputSource.Error.WriteLine("IoQueue is null, cannot start");
                }
                else if (!io.IsRunning)
                {
                    io.Start();
                }

                // Returns false when no download happened, which skips the reapplication below.
                if (!didFpgaDownload)
                    return false;

                // After a fresh image, the frequency, the recorded clock inputs, the PLL features
                // and the LEDs are all applied again.
                ApplyFrequency();

                XJLink2ClockInputs originalClockState = m_clockInputsEnabled;
                ApplyClockInputsEnabled(originalClockState);

                DisableUnusedPllFeatures();
                m_leds.ForceUpdate();
                return true;
            }
        }

        #region SWD_support

        private void SetupSwd_OverrideFirstTapController()
        {
            uint outputMask = 0;
            uint inputMask = 0;

            // TCK pins go in the first mask and TMS and TDI pins in the second, matching
            // PioAccess's pinsSet and pinsUnset order.
            foreach (var fpgaPin in FpgaPin.All)
            {
                var pin = fpgaPin;
                int i = pin.ConnectorPinIndex;

                switch (m_currentPins[i].Usage)
                {
                    case PinUsage.Tck:
                        outputMask |= (1U << i);
                        break;
                    case PinUsage.Tms:
                        inputMask |= (1U << i);
                        break;
                    case PinUsage.Tdi:
                        inputMask |= (1U << i);
                        break;
                }
            }

            PioAccessCore(outputMask, inputMask, 0, 0, false, false);
        }

        private void SetupSwd_SetupConfig()
        {
            SetupSwd_SetupPinConfiguration();
            SetupSwd_SetupJtagBlock();

            // Waits up to TimeoutConfig for both configuration writes to complete.
            m_configCompletion.Wait(TimeoutConfig);
        }

        private void SetupSwd_SetupPinConfiguration()
        {
            //Clear previous JTAG configuration 
            foreach (var fpgaPin in FpgaPin.All)
            {
                var pin = fpgaPin;

                int index = pin.ConnectorPinIndex;
                // Outputs on every current JTAG pin are switched off first, so none of them keeps
                // driving.
                if (m_currentPins[index].Usage.IsJtagPin())
                {
                    m_pinConfig.set_OutputEnable(pin, false);
                    m_pinConfig.set_ConditionalOutputEnable(pin, false);
                }
            }

            //TCK
            var tckPin = FpgaPin.FromConnectorIndex(PinMap.SwdClk);
            // SwdClk takes the Tck1 assignment and always drives.
            m_pinConfig.set_PinAssign(tckPin, FpgaPinAssignment.Tck1);
            m_pinConfig.set_OutputEnable(tckPin, true);
            m_pinConfig.set_ConditionalOutputEnable(tckPin, false);

            //TDIO - timing wise it appears we can use TDI OR TDO atleast at 100kHz. THis saves reconfiguring anything in the JTAG Block
            var swdIoPin = FpgaPin.FromConnectorIndex(PinMap.SwdIo);
            // SwdIo takes the Tdi1 assignment and drives only conditionally.
            m_pinConfig.set_PinAssign(swdIoPin, FpgaPinAssignment.Tdi1);
            m_pinConfig.set_OutputEnable(swdIoPin, false);
            m_pinConfig.set_ConditionalOutputEnable(swdIoPin, true);

            m_pinConfig.WriteChanges(WritePinConfig);
        }

        private void SetupSwd_SetupJtagBlock()
        {
            ResetSkewValues();

            // Block 0's TDO also reads from SwdIo, so that one pin carries both directions.
            var tdoPin = PinMap.SwdIo;
            m_jtagBlocks[0].TdoPin = tdoPin;

            m_jtagBlocks[0].WriteChanges(WriteJtagBlockConfig);
        }

        private DataSetXJLink2 CreateSwdDataset([MarshalAs(UnmanagedType.U1)] bool read)
        {
            // Read packets return 6 bytes and writes return 2; the outbound size is 10 bytes
            // either way.
            int payloadLength = read ? 6 : 2;
            DataSetXJLink2 result = (DataSetXJLink2)GetDataSet(DataSetType.Config, 2 + 8, (uint)payloadLength);

            var packet = read ? PacketType.SwdRead : PacketType.SwdWrite;
            // Only the first packet after SetupSwdPinMap carries the clear-error flag, which is
            // reset here.
            if (m_swdClearError)
                packet |= PacketType.SwdClearError;

            result.WriteFpgaPacketHeader(0, 1, packet, 3, 13);
            m_swdClearError = false;
            return result;
        }

        #endregion SWD_support

        /// <summary>
        /// Submits a request to the I/O queue.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="needReplacement">If set to true then a replacement
        /// inbound buffer will be allocated for the request if there is a
        /// resend attempt because the request has timed out.</param>
        private void SubmitSafeIoRequest(AsyncRequest request, [MarshalAs(UnmanagedType.U1)] bool needReplacement)
        {
            var q = Io;
            // When the queue is missing or stopped the request is not submitted; an error line is
            // logged instead.
            if (q != null && q.IsRunning)
            {
                q.SubmitRequest(request, needReplacement);
            }
            else
            {
                OutputSource.Error.WriteLine($"IoQueue is {GetIoDescription()}, cannot submit request");
            }
        }

        /// <summary>
        /// Submits an interrupt request to the I/O queue.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="needReplacement">If set to true then a replacement
        /// inbound buffer will be allocated for the request if there is a
        /// resend attempt because the request has timed out.</param>
        private void SubmitSafeIoInterruptRequest(AsyncRequest request, [MarshalAs(UnmanagedType.U1)] bool needReplacement)
        {
            var q = Io;
            if (q != null && q.IsRunning)
            {
                q.SubmitInterruptRequest(request, needReplacement);
            }
            else
            {
                OutputSource.Error.WriteLine($"IoQueue is {GetIoDescription()}, cannot submit interrupt request");
            }
        }

        private string GetIoDescription()
        {
            // Describes the queue state for log messages as null, running or stopped.
            if (Io == null)
            {
                return "null";
            }
            else if (Io.IsRunning)
            {
                return "running";
            }
            else
            {
                return "stopped";
            }
        }

        /// <summary>
        /// Gets the PIO values from the byte size raw pio data.
        /// </summary>
        /// <param name="dataset">The dataset.</param>
        /// <returns>Component value</returns>
        internal unsafe uint GetPioValues(DataSet dataset)
        {
            uint result = 0;

            // The first 4 bytes of the reply are sample bits indexed by FPGA pin.
            uint pioSampleResult = (uint)*(int*) dataset.InBuffer.op_MemberSelection().Data;

            for (uint index = 0; index < 20; index++)
            {
                // Each connector index that has an FPGA pin takes that FPGA bit. If connector
                // index 3 maps to FPGA index 7 and bit 7 is set, result bit 3 is set; indices
                // without an FPGA pin stay 0.
                if (FpgaPin.TryFromConnectorIndex((int) index, out var pin))
                {
                    if (((1 << pin.Index) & (int)pioSampleResult) != 0)
                    {
                        result |= (1U << (int) index);
                    }
                }
            }

            return result;
        }

        internal PinConfig PinConfiguration => m_pinConfig;

        internal JtagBlockConfig[] JtagBlocks => m_jtagBlocks;

        internal virtual void WritePllRegisterValue(int address, byte value)
        {
            // Bit 7 of the register address is set before the I2C write to device 210; reads use
            // the same address form.
            I2cWrite(210, address | 128, value, true);
        }

        void IPllRegistersIoProvider.Write(int address, byte value)
        {
            WritePllRegisterValue(address, value);
        }

        internal virtual byte ReadPllRegisterValue(int address)
        {
            // Reads run the first-use setup; writes do not.
            CheckHardwareInit();
            return I2cRead(210, address | 128);
        }

        byte IPllRegistersIoProvider.Read(int address)
        {
            return ReadPllRegisterValue(address);
        }

        internal byte ReadPSURegisterValue(int address)
        {
            int failureCount = 0;
            bool error;
            byte result = 0;
            CheckHardwareInit();
            // Makes up to six attempts; if every one fails, 0 is returned without an exception.
            do
            {
                error = false;
                try
                {
                    result = I2cRead(192, address);
                }
                catch (I2cErrorException)
                {
                    error = true;
                    failureCount++;
                }
            } while (error && failureCount <= 5);

            return result;
        }

        /// <summary>
        /// Clocks the chain the given number of times using TMS.
        /// </summary>
        /// <param name="count">The number of clock pulses to issue.</param>
        internal virtual void TmsClockChain(uint count)
        {
            // Passes true to ClockChain to select clocking through TMS.
            ClockChain(count, true);
        }

        void ITapIoProvider.ClockChain(uint count)
        {
            TmsClockChain(count);
        }
        #endregion
    }
}
#pragma warning restore 1806

/*
 * Owns the live JTAG chain for a running script and arbitrates between JTAG scans, SWD operations,
 * raw JTAG blocks and holdoff over one hardware interface. SetupJtagChain builds each chain from
 * the full chain order, a named profile or a subchain. When it replaces a previous chain, it
 * carries the frequency and holdoff depth across. JTAG accesses go through CheckJtagAccess and SWD
 * operations through CheckSwdAccess; both share m_swdMode and the holdoff flags to switch pin
 * mappings, run the first-access chain check and refuse mixing the two modes inside a holdoff.
 * Flush sets the holdoff depth to zero so pending hardware work is pushed out before a mode
 * change. The safe bitstream, external hardware boards and waveform capture are kept in step with
 * whichever chain is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ConnectionTest;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.BrokenChain;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase.Runtime.Isolation;
using MELMELIA.XJEase.Target;
// using static MELMELIA.XJEase.Runtime.Constants.XJJtagConstants;

namespace MELMELIA.XJEase.Runtime
{
    internal class RuntimeJtag : IRuntimeJtag
    {
        private readonly IRuntimeIo m_io;

        private readonly PinMapping m_currentPinMap;
        private readonly PinMapping m_startupPinMap;
        private readonly RTCircuit m_circuit;
        private readonly RuntimeChainDescription m_chainDesc;
        private readonly HardwareHandle m_hwif;
        private readonly Frequency m_freq;
        private readonly WaveformConfig m_waveformConfig;

        private readonly WaveformCapture m_waveformCapture;

        /// <summary>
        /// Null means no override; when set, SetupJtagChain presets it on the first chain this
        /// instance builds, in preference to m_freq.
        /// </summary>
        private Frequency? m_tckFreqOverride;

        /// <summary>
        /// Nesting counters for raw JTAG and SWD blocks; the Enter methods return true only for the
        /// outermost entry (0 to 1), and the Leave methods only when the count falls back to 0.
        /// </summary>
        private int m_rawDepth;
        private int m_swdDepth;

        /// <summary>
        /// Cached chain contents captured after the safe bitstream is created or applied; read
        /// through SafeBitstream, which refreshes it first when any net has been flagged.
        /// </summary>
        private IntValue m_safebitStream;

        /// <summary>
        /// None while the pins use the JTAG mapping; Pinmap after a standalone SWD operation or
        /// DisableSwdMode; Block inside an SWD block, where the SWD mapping is kept until the block
        /// is left.
        /// </summary>
        private SwdMode m_swdMode;

        private bool m_performedJtagScanInHoldoff;  // Tracks JTAG accesses - disallow SWD inside holdoff
        private bool m_performedSwdInHoldoff;       // Tracks SWD accesses - disallow JTAG inside holdoff

        /// <summary>
        /// Cleared by a successful CheckChain and left true when it fails, so the next JTAG access
        /// repeats hardware initialisation and the chain check.
        /// </summary>
        public bool FirstAccess { get; set; } = true;

        public bool FirstAccessEnabled { get; set; } = true;

        public Frequency? TckFreqOverride
        {
            get => m_tckFreqOverride;
            // Setting null only clears the stored value; the current chain keeps whatever
            // frequency it already has.
            set
            {
                m_tckFreqOverride = value;
                if (m_tckFreqOverride.HasValue)
                {
                    Chain?.PresetFrequency(m_tckFreqOverride.Value, FreqPriority.Override);
                }
            }
        }

        public JtagChain Chain { get; private set; }

        /// <summary>
        /// Lazily rebuilds the safe bitstream when any net was modified by an XJEase constant;
        /// otherwise returns the cached value unchanged.
        /// </summary>
        public IntValue SafeBitstream
        {
            get
            {
                UpdateSafeBitstreamIfRequired();
                return m_safebitStream;
            }
        }

        public JtagConfiguration Config { get; set; }

        public RawJtagState RawState { get; set; }

        public int ModuleDepth { get; set; }

        public bool InTrst => Chain.Hwif.InTrst;

        public IEnumerable<RTComponent> ExternalComponents { get; private set; } = new List<RTComponent>();

        public bool IsDynamicChain => Chain.IsDynamicChain;

        public bool Disposed { get; private set; }

        /// <summary>
        /// Write-only; forwards to the waveform capture, whose flag SetupJtagChain copies onto each
        /// new chain it creates.
        /// </summary>
        public bool SaveWaveform { set => m_waveformCapture.SaveWaveform = value; }

        public RuntimeJtag(RTCircuit circuit,
                           PinMapping currentPinMap,
                           PinMapping startupPinMap,
                           RuntimeChainDescription chainDesc,
                           JtagConfiguration jtagConfig,
                           HardwareHandle hwif,
                           IRuntimeIo io,
                           Frequency freq,
                           WaveformConfig waveformConfig)
        {
            m_circuit = circuit;
            m_currentPinMap = currentPinMap;
            m_startupPinMap = startupPinMap;
            m_chainDesc = chainDesc;
            Config = jtagConfig;
            m_hwif = hwif;
            m_io = io;
            m_freq = freq;
            m_waveformConfig = waveformConfig;

            // The capture receives this instance so it can call back into it; its JtagChain is
            // assigned at the end of SetupJtagChain.
            m_waveformCapture = new WaveformCapture(m_circuit, m_waveformConfig, m_io, this);

            // Computed before the first chain so ExternalComponents reflects the boards currently
            // marked available for test.
            UpdateExternalComponentsList();

            // A null chain description gives an empty chain; startup is true and fallback allowed
            // for this first build.
            var chainorder = chainDesc?.ChainOrder ?? new List<RTComponent>();
            SetupJtagChain(chainorder, null, null, true, true);

            // This subscription is removed again in Dispose(bool).
            TargetDebugInterface.Sync += SyncHardware;
        }

        /// <summary>
        /// Cleanup hardware interface and devices.  Not just Jtag things, caller will handle other runtime parts
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposed is set even when disposing is false, but only a disposing call releases the
        /// chain; a second call does nothing more because Disposed is already true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!Disposed && disposing)
            {
                TargetDebugInterface.Sync -= SyncHardware;

                if (Chain != null)
                {
                    Chain.Dispose();
                    // Chain is null from here on; CheckChain tests Disposed before touching the
                    // chain in its finally block.
                    Chain = null;
                }
            }

            Disposed = true;
        }

        /// <summary>
        /// Pairs with RestoreState: snapshots the first-access flag and the raw JTAG state, then
        /// clears the raw state so the caller starts outside any raw JTAG block. SWD depth and mode
        /// are not part of the snapshot.
        /// </summary>
        public SavedJtagState ResetState()
        {
            var savedJtagState = new SavedJtagState(FirstAccess, RawState, m_rawDepth);

            RawState = null;
            m_rawDepth = 0;

            return savedJtagState;
        }

        /// <summary>
        /// Puts back exactly the three values ResetState saved.
        /// </summary>
        public void RestoreState(SavedJtagState savedJtagState)
        {
            FirstAccess = savedJtagState.FirstAccess;
            RawState = savedJtagState.RawState;
            m_rawDepth = savedJtagState.RawDepth;
        }

        public void SetupSubchain(string subchainName)
        {
            var selectedDevices = new List<RTComponent>();

            var subchain = m_chainDesc.Subchains.Where(s => s.Name == subchainName).FirstOrDefault();

            // Only the external boards listed by this subchain stay available for test.
            UpdateAvailableExternalHardware(new List<Subchain> { subchain });

            // Only set up external hardware given by profile
            foreach (var device in m_chainDesc.ChainOrder)
            {
                if (subchain.DevicesInChain.Contains(device.ToDescriptor()))
                {
                    selectedDevices.Add(device);
                }
            }

            // No profile is passed, so the chain uses the dynamic-chain pin map without selecting
            // profile sequences; startup is false, so a dynamic chain gets its frequency applied
            // straight away.
            SetupJtagChain(selectedDevices, null, subchain, false, true);
        }

        public void RunSubchainSequence(string subchainName)
        {
            // With a configured reset sequence, that sequence drives the hardware; without one, a
            // TMS reset followed by subchain validation is used, and only when the chain has
            // devices.
            if (m_startupPinMap.Sequences.SubchainResets.ContainsKey(subchainName))
            {
                var sequence = m_startupPinMap.Sequences.SubchainResets[subchainName];

                // Warning only: the sequence still runs, but without a validate step the chain is
                // not checked.
                if (m_hwif.DynamicChainDebug && !sequence.ContainsValidateSingleSubchain && Chain.ComponentCount > 0)
                {
                    m_io.PrintText($"Subchain '{subchainName}' has no validate step in its Test Reset Sequence so Check Chain will not be run on it.\n");
                }

                // Forcing Unknown first means a sequence that never establishes a TAP state is
                // detected below instead of inheriting a stale state.
                m_hwif.TapState = JtagState.Unknown;
                sequence.Run(m_hwif.TrstRunner);

                if (Chain.ComponentCount > 0)
                {
                    if (m_hwif.TapState == JtagState.Unknown)
                    {
                        throw new TrstAbortException($"Subchain '{subchainName}' reset sequence has not left the chain in a known TAP state.");
                    }
                    else if (m_hwif.TapState != JtagState.ShiftIR && m_hwif.TapState != JtagState.ShiftDR)
                    {
                        // A chain left in a known state other than Shift-IR or Shift-DR is moved
                        // on by ScanIR with ShiftDR as its target state.
                        m_hwif.ScanIR(JtagState.ShiftDR, false);
                    }
                }
            }
            else if (Chain.ComponentCount > 0)
            {
                m_hwif.TrstRunner.TmsReset();
                m_hwif.TrstRunner.ValidateSubchain();
            }
        }

        /// <summary>
        /// Rebuilds availability from scratch: every external board is cleared first, then
        /// re-enabled when a given subchain names it, so boards not named by any of these subchains
        /// become unavailable.
        /// </summary>
        private void UpdateAvailableExternalHardware(IEnumerable<Subchain> subchains)
        {
            // Holds components on external-hardware boards, so a board with several components is
            // visited once per component.
            var boards = m_circuit.AllComponents.Where(cpt => cpt.Board.IsExternalHardware).ToList();

            foreach (var board in boards)
            {
                board.Board.ExternalHardware.AvailableForTest = false;
            }

            foreach (var subchain in subchains)
            {
                // Subchains without an external hardware list contribute nothing.
                if (subchain.ExternalHardware != null)
                {
                    foreach (var externalDev in subchain.ExternalHardware)
                    {
                        foreach (var board in boards)
                        {
                            if (board.Board.Name == externalDev)
                            {
                                board.Board.ExternalHardware.AvailableForTest = true;
                            }
                        }
                    }
                }
            }

            // Refreshes ExternalComponents, which the external-hardware methods iterate.
            UpdateExternalComponentsList();
        }

        private void UpdateExternalComponentsList()
        {
            // Recomputed only here, so a change to AvailableForTest is reflected only after this
            // runs again.
            ExternalComponents = m_circuit.AllComponents.Where(cpt => cpt.Board.IsExternalHardware && cpt.Board.ExternalHardware.AvailableForTest).ToList();
        }

        public void SelectProfile(string profileName, bool startup, bool allowFallback)
        {
            // First throws when no profile has this name.
            var profile = m_chainDesc.Profiles.First(p => p.Name == profileName);

            UpdateAvailableExternalHardware(profile.Subchains);

            // Pairs each device in ChainOrder with each profile subchain and keeps the device when
            // that subchain lists it; order follows ChainOrder, and a device listed by two of the
            // profile's subchains appears twice.
            var chainorder = m_chainDesc.ChainOrder.SelectMany(d => profile.Subchains, (d, s) => new { d, s })
                .Where(a => a.s.DevicesInChain.Contains(a.d.ToDescriptor())).Select(a => a.d);

            SetupJtagChain(chainorder.ToList(), profile, null, startup, allowFallback);
        }

        /// <summary>
        /// Set up JTAG chain
        /// </summary>
        /// <param name="startup">Used for dynamic chains where first access is not guaranteed to be after a Trst this program. </param>
        private void SetupJtagChain(IList<RTComponent> chainorder, Profile profile, Subchain subchain, bool startup, bool allowFallback)
        {
            // If building, pin mapping or safe bitstream creation throws, Chain still refers to
            // the previous chain, because the swap happens further down.
            var newChain = new JtagChain(m_circuit, chainorder, m_hwif, profile?.Name, subchain?.Name)
            {
                OutputHandler = m_io.Output,
                SaveWaveform = m_waveformCapture.SaveWaveform,
            };

            // Profile and subchain chains both use the startup pin map in dynamic-chain form, but
            // only a profile also selects its named sequences; with neither, the current static
            // pin map is applied.
            if (profile != null)
            {
                m_startupPinMap.Sequences.SetProfile(profile.Name);
                newChain.SetDynamicChainPinMap(m_startupPinMap, m_chainDesc.GetTdiPinsInUse(), startup);
            }
            else if (subchain != null)
            {
                newChain.SetDynamicChainPinMap(m_startupPinMap, m_chainDesc.GetTdiPinsInUse(), startup);
            }
            else
            {
                newChain.SetPinMap(m_currentPinMap);
            }

            // Without a hardware handle, no safe bitstream is created for this chain and the
            // cached value is left as it was.
            if (m_hwif != null)
            {
                m_safebitStream = SetupSafeBitstream(newChain);
                ResetSafeBitstreamModifiedByXJEaseConstant();
            }

            // External hardware's safe bitstream is recalculated for every new chain, with or
            // without a hardware handle.
            m_circuit.CalculateExternalSafeBitstream();

            // Handlers are attached to the new chain and removed from the old one below, so events
            // from a replaced chain no longer reach this instance.
            newChain.BrokenChain += OnBrokenChain;
            newChain.InternalScanPerformed += OnInternalScanPerformed;
            newChain.HiddenWaveformScans += OnHiddenWaveformScans;
            newChain.HoldoffChanged += OnHoldoffChanged;

            var oldChainExisted = false;

            if (Chain != null)
            {
                var oldchain = Chain;

                // Move state etc to new chain
                newChain.InitialiseFrequency(oldchain.GetFrequency(true), oldchain.GetFrequencyPriority());
                // Holdoff depth is carried over only when the old chain is inside a holdoff;
                // otherwise the new chain keeps its own depth.
                if (oldchain.InHoldOff)
                {
                    newChain.SetHoldoffDepth(oldchain.GetHoldoffDepth());
                }

                // Delete current chain and detach event handlers
                oldchain.BrokenChain -= OnBrokenChain;
                oldchain.InternalScanPerformed -= OnInternalScanPerformed;
                oldchain.HiddenWaveformScans -= OnHiddenWaveformScans;
                oldchain.HoldoffChanged -= OnHoldoffChanged;
                oldchain.Dispose();

                oldChainExisted = true;
            }

            Chain = newChain;

            // Presetting happens only for the first chain this instance builds, and not for a
            // dynamic chain at startup. Example: the constructor's static chain (startup true, no
            // old chain) gets the override or m_freq, while a profile selected later inherits the
            // old chain's frequency instead.
            if (!Chain.IsDynamicChain || !startup)
            {
                if (!oldChainExisted)
                {
                    if (m_tckFreqOverride.HasValue)
                    {
                        Chain.PresetFrequency(m_tckFreqOverride.Value, FreqPriority.Override);
                    }
                    else if (m_freq != Frequency.Zero)
                    {
                        Chain.PresetFrequency(m_freq, FreqPriority.Default);
                    }
                }
            }

            // Dynamic chains outside startup take their frequency from ApplyDynamicFrequency, with
            // allowFallback passed through.
            if (Chain.IsDynamicChain && !startup)
            {
                Chain.ApplyDynamicFrequency(allowFallback);
            }

            // Waveform capture follows the current chain.
            m_waveformCapture.JtagChain = Chain;
        }

        private void SyncHardware(object sender, EventArgs e)
        {
            // Forces a hardware sync, passing false while the chain is in holdoff, then pushes
            // captured waveform scans to the UI.
            m_hwif.AsyncCheckpointForceSync(!Chain.InHoldOff);

            SendWaveformScans();
        }

        private void OnInternalScanPerformed(object sender, WaveformScanEvents e)
        {
            // Internal scans are saved with no file location and no PIO read data.
            m_waveformCapture.SaveWaveformData(e, default, default);
        }

        private void OnHiddenWaveformScans(object sender, WaveformScanEvents e)
        {
            // Hidden scans are only recorded as scan events, not saved as waveform data like
            // internal scans.
            this.MarkWaveformScanEvent(e);
        }

        public void UpdateWaveformScanCounts()
        {
            m_waveformCapture.UpdateScanCounts();
        }

        public void MarkWaveformScanEvent(WaveformScanEvents @event)
        {
            m_waveformCapture.AddScanEvent(@event);
        }

        public void SaveWaveformData(FileLocation location = default, IntValue pioReadData = default)
        {
            m_waveformCapture.SaveWaveformData(WaveformScanEvents.None, location, pioReadData);
        }

        public void SetWaveformCurrentLocation(FileLocation location)
        {
            m_waveformCapture.SetWaveformCurrentLocation(location);
        }

        public void ClearWaveformCurrentLocation()
        {
            m_waveformCapture.ClearWaveformCurrentLocation();
        }

        public void SendWaveformScans()
        {
            m_waveformCapture.SendWaveformScansToUi();
        }

        private void OnBrokenChain(object sender, BrokenChainFormatter e)
        {
            // Output broken chain detail to output window
            m_io.Output.FormattedOutput(e);
        }

        /// <summary>
        /// Creates the safe bitstream on a chain that is not yet installed and returns its
        /// contents, surfacing circuit errors as XJEaseException with the original kept as inner
        /// exception.
        /// </summary>
        private static IntValue SetupSafeBitstream(JtagChain chain)
        {
            try
            {
                chain.CreateSafeBitstream();

                return chain.GetCurrentChain();
            }
            catch (CircuitException ex)
            {
                throw new XJEaseException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Applies the safe bitstream through the current chain and re-caches the resulting
        /// contents; clearing the net flags stops SafeBitstream from rebuilding it straight away.
        /// </summary>
        private void DoSafeBitstream()
        {
            Chain.SafeBitstream();

            m_safebitStream = Chain.GetCurrentChain();

            ResetSafeBitstreamModifiedByXJEaseConstant();
        }

        /// <summary>
        /// Reset flags used to stop mixing JTAG and SWD accesses inside holdoffs when we exit the holdoff
        /// </summary>
        private void OnHoldoffChanged()
        {
            // Flags are cleared only when the chain reports it is no longer in holdoff; a change
            // that stays in holdoff keeps them.
            if (!Chain.InHoldOff)
            {
                m_performedJtagScanInHoldoff = false;
                m_performedSwdInHoldoff = false;
            }
        }

        /// <summary>
        /// Called before a JTAG operation: switches pins back from SWD when needed, performs the
        /// first-access chain check and records JTAG use inside a holdoff. The holdoff and SWD
        /// block errors are raised before any hardware is touched.
        /// </summary>
        public void CheckJtagAccess(bool preserveSwdMode = false)
        {
            if (m_swdMode != SwdMode.None && preserveSwdMode)
            {
                // Do not break out of SWD mode or check chain - used by Write Memory Block
                return;
            }

            // With hardware access disabled, as after SetupForSimulation, nothing else is checked
            // or changed.
            if (!Chain.HardwareAccessEnabled)
            {
                return;
            }

            CheckJtagAndSwdInsideHoldoff(isJtagScan: true);

            if (m_swdMode == SwdMode.Block && m_currentPinMap.IsSwdOnTapPins())
            {
                throw new XJEaseRuntimeException(@"Cannot use JTAG inside an 'SWD' block when JTAG and SWD share TAP pins");
            }

            // On first access from SWD mode, pending work is flushed, then RestoreJtagPins returns
            // to the JTAG mapping and sets m_swdMode to None before the chain check runs; without
            // checkDevices, devices are not counted.
            if (FirstAccessEnabled && FirstAccess)
            {
                if (m_swdMode != SwdMode.None)
                {
                    Flush(
                        () =>
                        {
                            RestoreJtagPins();
                            CheckChain(checkDevices: false, out var _);
                        }
                    );
                }
                else
                {
                    CheckChain(checkDevices: false, out var _);
                }
            }
            else if (m_swdMode != SwdMode.None)
            {
                // Later accesses from SWD mode flush first, then hand the pins back to JTAG,
                // passing whether SWD shares the TAP pins.
                Flush(
                    () =>
                    {
                        m_swdMode = SwdMode.None;
                        Chain.SwdBackToJtag(m_currentPinMap.IsSwdOnTapPins());
                    }
                );
            }

            // Calls with preserveSwdMode that reach here do not mark JTAG use in holdoff.
            if (Chain.InHoldOff && !preserveSwdMode)
            {
                // Getting here means a JTAG scan has been performed in holdoff.

                // In holdoff mode we can't do JTAG and SWD, so record that a JTAG scan was performed, and raise
                // an error if SWD is also attempted
                m_performedJtagScanInHoldoff = true;
            }
        }

        /// <summary>
        /// Counterpart of CheckJtagAccess for SWD operations. enteringBlock sets Block mode; a
        /// standalone operation sets Pinmap unless a block is already active, so single operations
        /// inside a block do not downgrade its mode.
        /// </summary>
        private void CheckSwdAccess(bool enteringBlock)
        {
            if (InRawJtagBlock && m_currentPinMap.IsSwdOnTapPins())
            {
                throw new XJEaseRuntimeException(@"Cannot use SWD inside a 'JTAG' block when JTAG and SWD share TAP pins");
            }

            CheckJtagAndSwdInsideHoldoff(isJtagScan: false);

            // No chain check runs here and FirstAccess stays true, so a later JTAG access still
            // performs the full check.
            if (FirstAccessEnabled && FirstAccess && m_swdMode == SwdMode.None)
            {
                Chain.InitialiseHardware(false);
            }

            if (m_swdMode == SwdMode.None)
            {   // Get into SWD mode
                // The pin map switch runs through Flush so pending work is sent before the mapping
                // changes.
                Flush(
                    () => Chain.Hwif.SetupSwdPinMap());
            }

            MarkWaveformScanEvent(WaveformScanEvents.Swd);

            if (enteringBlock)
            {
                m_swdMode = SwdMode.Block;
            }
            else if (m_swdMode != SwdMode.Block)
            {
                m_swdMode = SwdMode.Pinmap;
            }

            if (Chain.InHoldOff)
            {
                // Getting here means an SWD scan has been performed in holdoff.

                // In holdoff mode we can't do JTAG and SWD, so record that a SWD scan was performed, and raise
                // an error if JTAG is also attempted
                m_performedSwdInHoldoff = true;
            }
        }

        /// <summary>
        /// Method to check that a transition between JTAG / SWD mode is allowed.
        /// </summary>
        private void CheckJtagAndSwdInsideHoldoff(bool isJtagScan)
        {
            // Refuses one kind of access in a holdoff once the other kind has been recorded;
            // outside holdoff any mix is allowed.
            if (Chain.InHoldOff && ((isJtagScan && m_performedSwdInHoldoff) || (!isJtagScan && m_performedJtagScanInHoldoff)))
            {
                throw new XJEaseRuntimeException(@"Cannot use JTAG and SWD inside a HOLDOFF block");
            }
        }

        /// <summary>
        /// Public form always counts devices.
        /// </summary>
        public void CheckChain(out uint deviceCount)
        {
            CheckChain(checkDevices: true, out deviceCount);
        }

        /// <summary>
        /// Saves the debug output setting, RTCK timeout setting and holdoff depth, and restores
        /// them in finally whether the check succeeds or throws.
        /// </summary>
        private void CheckChain(bool checkDevices, out uint deviceCount)
        {
            deviceCount = 0;

            var hwif = Chain.Hwif;

            // Cancellation is checked before and between hardware steps so a cancelled run stops
            // at the next step.
            m_io.Cancellation.ThrowIfCancellationRequested();

            //suppress connection test style error output for a broken chain
            var brokenChainInformation = Chain.SetChainDebugOutput(BrokenChainInformation.None);
            var oldRtckTimeout = hwif.RaiseErrorOnRtckTimeout;
            var holdoffDepth = Chain.GetHoldoffDepth();

            var success = false;

            try
            {
                // RTCK timeouts are not raised as errors during the check; the previous setting is
                // restored in finally.
                hwif.RaiseErrorOnRtckTimeout = false;

                if (hwif.IsDynamicChain)
                {
                    // Dynamic chains are re-initialised on every check, and the device count comes
                    // straight from the chain's component count.
                    FirstAccess = true; //poll for TDO connection before scanning IR and DR
                    Chain.InitialiseDynamicChain();
                    if (checkDevices)
                    {
                        deviceCount = (uint)Chain.ComponentCount;
                    }
                }
                else
                {
                    // Hardware is initialised only on first access; FirstAccess is cleared before
                    // the call, but finally sets it back to true if anything below fails.
                    if (FirstAccess)
                    {
                        FirstAccess = false;
                        Chain.InitialiseHardware();
                    }

                    if (checkDevices)
                    {
                        m_io.Cancellation.ThrowIfCancellationRequested();
                        Chain.Reset();

                        m_io.Cancellation.ThrowIfCancellationRequested();
                        deviceCount = hwif.CountDevices(m_io.Cancellation);
                    }

                    m_io.Cancellation.ThrowIfCancellationRequested();

                    try
                    {
                        // With IDCODE checking off, a reset is done instead.
                        if (Config.IdcodeCheckEnabled)
                            Chain.CheckIdCodes();
                        else
                            Chain.Reset();
                    }
                    catch (BrokenChainException ex) when (checkDevices)
                    {
                        // Only when counting devices is a broken chain reported as having no
                        // devices; otherwise the original exception propagates.
                        throw new BrokenChainException("No devices found in JTAG chain.", ex);
                    }

                    m_io.Cancellation.ThrowIfCancellationRequested();

                    // A successful static-chain check ends by applying the safe bitstream.
                    DoSafeBitstream();
                }

                success = true;
            }
            finally
            {
                // Example: a cancellation thrown during CountDevices leaves success false, so
                // FirstAccess becomes true and the next access starts over.
                FirstAccess = !success;

                // Dispose nulls Chain, so chain settings are restored only while this instance is
                // not disposed.
                if (!Disposed)
                {
                    Chain.SetChainDebugOutput(brokenChainInformation);
                    Chain.SetHoldoffDepth(holdoffDepth);
                }

                hwif.RaiseErrorOnRtckTimeout = oldRtckTimeout;
                // Dynamic chain debug is switched off after every check, successful or not.
                hwif.DynamicChainDebug = false;
            }
        }

        /// <summary>
        /// Throws when the operation is attempted inside a raw JTAG block or a holdoff unless the
        /// matching allowance is set; the raw JTAG check is made first.
        /// </summary>
        public void ValidateOperation(string opDescription, bool allowedInHoldoff = false, bool allowedInRawJtag = false)
        {
            if (!allowedInRawJtag && InRawJtagBlock)
            {
                throw new XJEaseRuntimeException($"Cannot {opDescription} inside a 'JTAG' block.");
            }

            if (!allowedInHoldoff && InHoldOff)
            {
                throw new XJEaseRuntimeException($"Cannot {opDescription} inside a 'HOLDOFF' block.");
            }
        }

        /// <summary>
        /// For each available external board, disabled boards drop pending scanned changes and shut
        /// down, and enabled boards still in Unknown state are initialised; boards in other states
        /// are left alone.
        /// </summary>
        public void InitialiseExternalHardware(bool connTest)
        {
            foreach (var cpt in ExternalComponents)
            {
                var liveBoard = cpt.Board.ExternalHardware;

                if (!ExternalHardwareEnabled(cpt.Board.Type, connTest))
                {
                    if (liveBoard.State == ExternalHardwareStateMachine.HardwareState.Scanned)
                    {
                        liveBoard.DiscardChanges();
                    }

                    liveBoard.Shutdown();
                }
                else if (liveBoard.State == ExternalHardwareStateMachine.HardwareState.Unknown)
                {
                    // Debug output is passed only when the board type has a config entry with
                    // ShowDebugOutput true; otherwise null is passed.
                    bool verboseDebug = Config.ExternalHardwareConfig?.ContainsKey(cpt.Board.Type) == true
                        && Config.ExternalHardwareConfig[cpt.Board.Type].ShowDebugOutput == true;
                    var output = verboseDebug ? m_io.Output : null;

                    liveBoard.Initialise(output);
                }
            }
        }

        /// <summary>
        /// Pending changes are discarded only for boards in Scanning or Scanned state.
        /// </summary>
        public void ClearPendingExternalHardwareChanges()
        {
            foreach (var cpt in ExternalComponents)
            {
                var liveBoard = cpt.Board.ExternalHardware;

                if (liveBoard.State == ExternalHardwareStateMachine.HardwareState.Scanned
                    || liveBoard.State == ExternalHardwareStateMachine.HardwareState.Scanning)
                {
                    liveBoard.DiscardChanges();
                }
            }
        }

        /// <summary>
        /// A board type with no configuration entry, or no configuration at all, counts as enabled;
        /// for a connection test it must also be marked UseInConnTest.
        /// </summary>
        private bool ExternalHardwareEnabled(BoardType boardType, bool connTest)
        {
            if (Config.ExternalHardwareConfig?.ContainsKey(boardType) != true)
            {
                return true;
            }

            if (connTest)
            {
                return Config.ExternalHardwareConfig[boardType].UseInConnTest && Config.ExternalHardwareConfig[boardType].Enabled;
            }
            else
            {
                return Config.ExternalHardwareConfig[boardType].Enabled;
            }
        }

        public bool InHoldOff => Chain.InHoldOff;

        /// <summary>
        /// RawState must be set as well as a positive depth for code to count as inside a raw JTAG
        /// block.
        /// </summary>
        public bool InRawJtagBlock => RawState != null && m_rawDepth > 0;

        public bool EnterRawJtagBlock()
        {
            // Example: the first call moves 0 to 1 and returns true; a nested call moves 1 to 2
            // and returns false.
            return m_rawDepth++ == 0;
        }

        public bool LeaveRawJtagBlock()
        {
            // Example: leaving at depth 2 returns false, leaving at depth 1 returns true.
            return --m_rawDepth == 0;
        }

        public bool InSwdBlock => m_swdDepth > 0;

        public bool EnterSwdBlock()
        {
            return m_swdDepth++ == 0;
        }

        public bool LeaveSwdBlock()
        {
            return --m_swdDepth == 0;
        }

        /// <summary>
        /// Recorded only while a raw JTAG state exists; RestoreJtagPins uses it to decide whether
        /// the pin map must be restored.
        /// </summary>
        public void SetPioUsed()
        {
            if (RawState != null)
            {
                RawState.PioUsed = true;
            }
        }

        public void RestoreJtagPins()
        {
            // Determine if PIO has been used: don't use HardwareAccessEnabled 
            // flag, same as CheckSwdAccess
            if (RawState?.PioUsed == true || m_swdMode != SwdMode.None)
            {
                Chain.Hwif.RestorePinMap();

                // Inside a holdoff, a holdoff checkpoint is taken before the ordinary checkpoint.
                if (Chain.InHoldOff)
                {
                    Chain.Hwif.AsyncHoldoffCheckpoint();
                }

                Chain.Hwif.AsyncCheckpoint();

                // Afterwards neither PIO use nor SWD mode is pending, so a second call does
                // nothing.
                if (RawState != null)
                {
                    RawState.PioUsed = false;
                }

                m_swdMode = SwdMode.None;
            }
        }

        #region SWD related

        /// <summary>
        /// Sends the data bytes as one raw SWD packet sized by length, then returns to JTAG if the
        /// chain is in TRST and no SWD block is open.
        /// </summary>
        public void SwdRawSend(IntValue length, IntValue data)
        {
            CheckSwdAccess(enteringBlock: false);

            PerformSwdRawSend(length.GetValue32(), data.GetByteArrayValue());

            SwdBackToJtagInReset();
        }

        private void SwdBackToJtagInReset()
        {
            // End any isolated SWD operations as soon as not required
            // If inside SWD block, leave SWD mode until block exited, to prevent unnecessary change between pin mappings
            if (InTrst && m_swdMode != SwdMode.Block)
            {
                Flush();

                Chain.SwdBackToJtag(forceReset: false);

                m_swdMode = SwdMode.None;
            }
        }

        /// <summary>
        /// Packs bytes little-endian, two per 16-bit payload word. Example: 55 bits gives (55 + 15)
        /// / 16 = 4 words, and seven bytes fill words 0 to 2 and only the low byte of word 3. Bytes
        /// beyond the word count are ignored, and missing bytes leave the words as RawPacket
        /// created them.
        /// </summary>
        private void PerformSwdRawSend(uint bitLength, byte[] data)
        {
            var pkt = CreateSwdRawPacket(bitLength, receive: false);

            int inputByte = 0;
            int inputLength = data.Length;
            uint wordCount = (bitLength + 15) / 16;
            for (int i = 0; i < wordCount; i++)
            {
                if (inputByte < inputLength)
                {
                    pkt[i] = data[inputByte++];
                }

                if (inputByte < inputLength)
                {
                    pkt[i] |= (ushort)(data[inputByte++] << 8);
                }
            }

            Chain.Hwif.SubmitPacket(pkt, null);
        }

        /// <summary>
        /// Shared by send and receive: sizes the payload in 16-bit words and records how many bits
        /// of the last word are used, minus one. Example: 55 bits gives 4 words and ExtraBits 55 -
        /// 48 - 1 = 6; 16 bits gives 1 word and ExtraBits 15.
        /// </summary>
        private static RawPacket CreateSwdRawPacket(uint bitLength, bool receive)
        {
            uint wordCount = (bitLength + 15) / 16;
            // Example: a 0-bit request gives 0 words and throws, as does any length needing more
            // than MaxPayloadWordCount words.
            if (wordCount == 0 || wordCount > RawPacket.MaxPayloadWordCount)
            {
                throw new XJEaseRuntimeException($"Data length ({bitLength}) must be greater than 0 and less than or equal to {RawPacket.MaxPayloadWordCount * 16} bits.");
            }

            var pkt = new RawPacket((int)wordCount)
            {
                Fpga = 0,
                Port = 1,
                PacketType = receive ? (byte)0x91 : (byte)0x80,
                ExtraBits = (byte)(bitLength - ((wordCount - 1) * 16) - 1),
                ReturnWords = receive ? (int)wordCount : 0,
            };

            pkt.ReturnHeaderTag &= 0xFF00;
            return pkt;
        }

        public IntValue SwdRawReceive(IntValue length)
        {
            CheckSwdAccess(enteringBlock: false);

            var returnData = PerformSwdRawReceive(length.GetValue32());

            SwdBackToJtagInReset();

            return returnData;
        }

        /// <summary>
        /// Submits a receive packet whose callback fills returnVal through the lambda's capture;
        /// this method relies on the Flush that follows to have the callback run before returnVal
        /// is returned. A failed status or missing input data yields a zero value.
        /// </summary>
        public IntValue PerformSwdRawReceive(uint bitLength)
        {
            var pkt = CreateSwdRawPacket(bitLength, receive: true);

            IntValue returnVal = new IntValue(0u);

            Chain.Hwif.SubmitPacket(
                pkt,
                (o, e) => SwdRawReceiveCallback(e, bitLength, out returnVal)
            );

            Flush();

            SwdBackToJtagInReset();

            return returnVal;
        }

        /// <summary>
        /// Reassembles received bits into bytes: whole 16-bit words are copied two bytes at a time,
        /// and the final word is shifted right so its valid bits start at bit 0. Example: 20 bits
        /// with four input bytes copies bytes 0 and 1, then extraBits is 4, so the last word is
        /// shifted right by 12 and its low byte becomes byte 2 of 3.
        /// </summary>
        private static void SwdRawReceiveCallback(ScanEventArgs e, uint bitLength, out IntValue receiveData)
        {
            receiveData = new IntValue(0u);

            if (e.Status != ErrorCode.OK)
            {
                return;
            }

            if (e.Data.HasDataIn)
            {
                var inData = e.Data.GetInData();

                uint receiveLength = (bitLength + 7) / 8;
                var receiveBuffer = new byte[receiveLength];

                int inByte = 0;
                int outByte = 0;
                // The loop stops with the final two input bytes left for the partial-word handling
                // below.
                while ((inByte + 2) < inData.Length)
                {
                    receiveBuffer[outByte++] = (byte)inData[inByte++];
                    receiveBuffer[outByte++] = (byte)inData[inByte++];
                }

                // Example: 32 bits gives extraBits 16 and a shift of 0, and both bytes of the last
                // word are kept because receiveLength is 4.
                uint extraBits = bitLength % 16;

                if (extraBits == 0)
                {
                    extraBits = 16;
                }

                uint lastData = (uint)(inData[inByte] | (inData[inByte + 1] << 8)) >> (int)(16 - extraBits);

                receiveBuffer[outByte++] = (byte)lastData;

                // The high byte of the last word is stored only if the result still has room for
                // it.
                if (outByte != receiveLength)
                {
                    receiveBuffer[outByte] = (byte)(lastData >> 8);
                }

                receiveData = new IntValue(receiveBuffer, bitLength);
            }
        }

        /// <summary>
        /// Register read through the hardware interface, wrapped in the same SWD entry check and
        /// return to JTAG as the raw operations.
        /// </summary>
        public IntValue SwdRead(bool ap, IntValue address)
        {
            CheckSwdAccess(enteringBlock: false);

            var read = Chain.Hwif.SwdRead(ap, address);

            SwdBackToJtagInReset();

            return read;
        }

        public void SwdWrite(bool ap, IntValue address, IntValue data)
        {
            CheckSwdAccess(enteringBlock: false);

            // Writes wider than 32 bits are rejected after CheckSwdAccess has already switched to
            // SWD mode.
            if (data.Width > 32)
            {
                throw new XJEaseRuntimeException($"Data width ({data.Width}) must be less than or equal to 32 bits.");
            }

            Chain.Hwif.SwdWrite(ap, address, data);

            SwdBackToJtagInReset();
        }

        /// <summary>
        /// Sends four raw sequences of 55, 16, 55 and 10 bits from the byte tables, then sets Block
        /// mode so later SWD operations keep the SWD mapping until DisableSwdMode or a JTAG access
        /// switches back. The 10-bit send fits in one word, so only its single table byte is
        /// packed.
        /// </summary>
        public void EnableSwdMode()
        {
            CheckSwdAccess(enteringBlock: true);

            var headerBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            var jtagDormantToSwdSeq = new byte[] { 0x9E, 0xE7 };
            var swdLineResetSeq = new byte[] { 0x00 };

            PerformSwdRawSend(bitLength: 55, data: headerBytes);
            PerformSwdRawSend(bitLength: 16, data: jtagDormantToSwdSeq);
            PerformSwdRawSend(bitLength: 55, data: headerBytes);
            PerformSwdRawSend(bitLength: 10, data: swdLineResetSeq);

            m_swdMode = SwdMode.Block;
        }

        /// <summary>
        /// Sends raw sequences of 55, 16 and 10 bits, where the 10-bit send takes only the first
        /// two header bytes. The mode becomes Pinmap so SwdBackToJtagInReset can return to JTAG
        /// when the chain is in TRST.
        /// </summary>
        public void DisableSwdMode()
        {
            CheckSwdAccess(enteringBlock: false);

            var headerBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            var swdToJtagSeq = new byte[] { 0x3C, 0xE7 };

            PerformSwdRawSend(bitLength: 55, data: headerBytes);
            PerformSwdRawSend(bitLength: 16, swdToJtagSeq);
            PerformSwdRawSend(bitLength: 10, data: headerBytes);

            m_swdMode = SwdMode.Pinmap;

            SwdBackToJtagInReset();
        }

        #endregion

        /// <summary>
        /// Returns the number of formatted errors, or 1 when the test fails to set up or run, in
        /// which case errorList stays null and nets and pins stay 0.
        /// </summary>
        public int RunConnTest(CTDebugLevel outputLevel, out List<string> errorList, out uint nets, out uint pins)
        {
            errorList = null;
            nets = 0;
            pins = 0;

            var connTestConfig = Config.ConnTestConfig ?? new ConnTestConfig();
            // Output level is a bit mask: MINIMAL reduces fixture data, and HIDE_PROGRESS turns
            // off progress display.
            var minimal = ((int)outputLevel & (int)CTDebugLevel.MINIMAL) != 0;

            try
            {
                var connTest = new ConnTest(connTestConfig, Chain, m_io.Output, Config.ShowDevelopmentWarnings)
                {
                    DisplayProgress = ((uint)outputLevel & (uint)CTDebugLevel.HIDE_PROGRESS) == 0,
                    ReduceTestFixtureData = minimal,
                    FullOutputDir = Config.ConnTestOutputDir,
                };

                // A cancellation requested during Run aborts the test; disposing the registration
                // afterwards stops later cancellations from calling Abort.
                using (var rhCancel = m_io.Cancellation.Register(() => connTest.Abort()))
                {
                    connTest.Run();
                }

                // The safe bitstream is applied after a completed test, before the results are
                // formatted.
                DoSafeBitstream();

                errorList = connTest.Errors.Select(e => new CTTextFormatter(e, outputLevel).OutputToString()).ToList();

                m_io.PrintConnTestOutput(outputLevel, connTest.Errors, connTest.FullDataWriter?.FullOutputFileName);

                nets = (uint)connTest.NetsTested;
                pins = (uint)connTest.PinsTested;

                return errorList.Count;
            }
            catch (ConnTestSetupException ex)
            {
                m_io.PrintError("Connection test initialisation failed: {0}", ex.Message);
                return 1;
            }
            catch (ConnTestRuntimeException ex)
            {
                m_io.PrintError("Error whilst running connection test: {0}", ex.Message);
                return 1;
            }
        }

        public void PrepareInvalidChainForRead()
        {
            Chain.PrepareInvalidChainForRead();
        }

        /// <summary>
        /// Works in three passes: boards still Scanning preload their data, the chain is scanned
        /// (or its changed flags reset when the TAP state is Unknown), then boards now Scanned
        /// apply their changes. The board passes act only when some board needs more than one scan
        /// or the TAP state is known.
        /// </summary>
        public void UpdateHardwareToApplyDriverChange()
        {
            var multipleScans = ExternalComponents.Any(c => c.Board.ExternalHardware.ScanCount > 1);

            foreach (var cpt in ExternalComponents)
            {
                var liveBoard = cpt.Board.ExternalHardware;

                if (multipleScans || Chain.Hwif.TapState != JtagState.Unknown)
                {
                    if (liveBoard.State == ExternalHardwareStateMachine.HardwareState.Scanning)
                    {
                        liveBoard.PreloadData();
                    }
                }
            }

            if (Chain.Hwif.TapState != JtagState.Unknown)
            {
                Chain.Scan();
            }
            else
            {
                Chain.ResetChangedFlags();
            }

            foreach (var cpt in ExternalComponents)
            {
                var liveBoard = cpt.Board.ExternalHardware;

                if (multipleScans || Chain.Hwif.TapState != JtagState.Unknown)
                {
                    if (liveBoard.State == ExternalHardwareStateMachine.HardwareState.Scanned)
                    {
                        liveBoard.ApplyChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Pairs with CleanupAfterSimulation: logic block states are stored, and hardware access is
        /// switched off on the chain and every external board, so chain operations run without
        /// touching hardware.
        /// </summary>
        public void SetupForSimulation()
        {
            foreach (var block in m_circuit.LogicBlocks)
            {
                block.StoreLogicState();
            }

            Chain.DisableHwAccess();

            if (Chain.Circuit.AnyExternalHardware)
            {
                foreach (var board in Chain.Circuit.Boards.Where(b => b.IsExternalHardware))
                {
                    board.ExternalHardware.DisableHwAccess();
                }
            }
        }

        /// <summary>
        /// Reverses SetupForSimulation in the same order.
        /// </summary>
        public void CleanupAfterSimulation()
        {
            foreach (var block in m_circuit.LogicBlocks)
            {
                block.RevertToStoredLogicState();
            }

            Chain.RestoreHwAccess();

            if (Chain.Circuit.AnyExternalHardware)
            {
                foreach (var board in Chain.Circuit.Boards.Where(b => b.IsExternalHardware))
                {
                    board.ExternalHardware.RestoreHwAccess();
                }
            }
        }

        /// <summary>
        /// Adapts an Action to Flush&lt;T&gt;; the returned 0 is discarded.
        /// </summary>
        public void Flush(Action action = null)
        {
            Flush(() =>
            {
                action?.Invoke();

                return 0;
            });
        }

        /// <summary>
        /// Performs the action after flushing, if in holdoff mode
        /// </summary>
        /// <param name="action">Action to do, after flushing if in holdoff</param>
        public void FlushIfInHoldoff(Action action = null)
        {
            if (InHoldOff)
            {
                Flush(action);
            }
            else
            {
                action?.Invoke();
            }
        }

        /// <summary>
        /// Sets the holdoff depth to 0 so the async flush, checkpoint and action run outside
        /// holdoff, then restores the depth even if the action throws. Example: at depth 2 the
        /// action runs at depth 0, and the chain is back at 2 afterwards.
        /// </summary>
        public T Flush<T>(Func<T> action)
        {
            var holdoffDepth = Chain.GetHoldoffDepth();

            Chain.SetHoldoffDepth(0);

            try
            {
                Chain.Hwif.AsyncFlush();
                Chain.Hwif.AsyncCheckpoint();

                return action.Invoke();
            }
            finally
            {
                Chain.SetHoldoffDepth(holdoffDepth);
            }
        }

        /// <summary>
        /// Runs only when some net was flagged by an XJEase constant. The bitstream is rebuilt in
        /// simulation mode so hardware is not accessed, and runtime, pin conflict and circuit
        /// errors keep the previous cached value. Flags are cleared and simulation undone in every
        /// case, so a failed rebuild is not retried until a net is flagged again.
        /// </summary>
        private void UpdateSafeBitstreamIfRequired()
        {
            if (!m_circuit.Nets.Any(n => n.SafeBitstreamModifiedByXJEaseConstant)) return;
            try
            {
                //Get pins driven and patterns
                SetupForSimulation();
                Chain.CreateSafeBitstream();

                m_safebitStream = Chain.GetCurrentChain();
            }
            catch (XJEaseRuntimeException) { }
            catch (MELMELIA.Runtime.Circuit.PinConflictException) { }
            catch (CircuitException) { }
            finally
            {
                ResetSafeBitstreamModifiedByXJEaseConstant();
                CleanupAfterSimulation();
            }
        }

        private void ResetSafeBitstreamModifiedByXJEaseConstant()
        {
            foreach (var net in m_circuit.Nets)
            {
                net.SafeBitstreamModifiedByXJEaseConstant = false;
            }
        }
    }
}

/*
 * Wraps a HardwareHandle with chain-level operations: setting pin maps and power, reading IDCODEs,
 * counting devices, finding instruction-register lengths and searching for the highest TCK
 * frequency a chain tolerates. A background ChainUtilsThread does continuous work (IDCODE scans,
 * pin voltages, pin toggling), and its results come back as window messages to a hidden
 * NativeWindow, whose WndProc turns them into this class's public events. The thread and window
 * exist only after Start, which nearly every public method calls first, so setup happens lazily on
 * first use. Methods that drive the hardware directly pause the thread around their own hardware
 * access and resume it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.PinMap;
namespace MELMELIA.Hwif
{
    // Utitility functions that act on a JTAG chain.
    public class ChainUtils : IDisposable
    {
        #region Events...
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public event EventHandler<PinValueChangedEventArgs> PinValueChanged;
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public event EventHandler PinVoltageRead;
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public event EventHandler IdcodesScan;
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public event EventHandler XJLinkRemoved;
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public event EventHandler<AsyncHardwareErrorEventArgs> AsyncHardwareError;
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public event EventHandler StoppedTogglingAllPins;
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public event EventHandler<WarningEventArgs> PrintWarning;

        /// <summary>
        /// The delegate is copied to a local before the null test, so an unsubscribe on another
        /// thread between the test and the call cannot make the call hit null. Every raise_ method
        /// below uses the same pattern.
        /// </summary>
        protected void raise_PinValueChanged(object sender, PinValueChangedEventArgs e)
        {
            EventHandler<PinValueChangedEventArgs> handler = PinValueChanged;
            if (handler != null)
                handler(sender, e);
        }

        protected void raise_PinVoltageRead(object sender, System.EventArgs e)
        {
            EventHandler handler = PinVoltageRead;
            if (handler != null)
                handler(sender, e);
        }

        protected void raise_IdcodesScan(object sender, System.EventArgs e)
        {
            EventHandler handler = IdcodesScan;
            if (handler != null)
                handler(sender, e);
        }

        protected void raise_XJLinkRemoved(object sender, System.EventArgs e)
        {
            EventHandler handler = XJLinkRemoved;
            if (handler != null)
                handler(sender, e);
        }

        protected void raise_AsyncHardwareError(object sender, AsyncHardwareErrorEventArgs e)
        {
            EventHandler<AsyncHardwareErrorEventArgs> handler = AsyncHardwareError;
            if (handler != null)
                handler(sender, e);
        }

        protected void raise_StoppedTogglingAllPins(object sender, System.EventArgs e)
        {
            EventHandler handler = StoppedTogglingAllPins;
            if (handler != null)
                handler(sender, e);
        }

        protected void raise_PrintWarning(object sender, WarningEventArgs e)
        {
            EventHandler<WarningEventArgs> handler = PrintWarning;
            if (handler != null)
                handler(sender, e);
        }
        #endregion

        // Provides a hidden window to receive windows messages.
        private class HiddenWindow : NativeWindow
        {
            /// <summary>
            /// Set by InitialiseHiddenWindow before the handle is created, so every message handled
            /// below can reach the owning instance.
            /// </summary>
            internal ChainUtils m_parent;

            /// <summary>
            /// Runs on the thread that created the window handle, which is whichever thread first
            /// called Start, so every event raised here reaches its handlers on that thread. Each
            /// hardware message maps to one event, and any other message falls through to the
            /// default window procedure.
            /// </summary>
            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                switch (m.Msg)
                {
                    case HardwareHandle.XJL_REMOVED:
                        m_parent.raise_XJLinkRemoved(m_parent, System.EventArgs.Empty);
                        break;
                    case HardwareHandle.PORT_CHANGED:
                        // WParam carries the pin port bits. Going through Int64 and an unchecked
                        // cast keeps the low 32 bits without an overflow exception, whether the
                        // process is 32- or 64-bit.
                        uint port = unchecked((uint)m.WParam.ToInt64());
                        m_parent.raise_PinValueChanged(m_parent, new PinValueChangedEventArgs(port));
                        break;
                    case HardwareHandle.IDCODES_SCAN:
                        m_parent.raise_IdcodesScan(m_parent, System.EventArgs.Empty);
                        // This is the only message whose Result is set explicitly, so a
                        // synchronous sender receives zero.
                        m.Result = IntPtr.Zero;
                        break;
                    case HardwareHandle.PIN_VOLTAGE_READ:
                        m_parent.raise_PinVoltageRead(m_parent, System.EventArgs.Empty);
                        break;
                    case HardwareHandle.ASYNC_ERROR:
                        // The message does not carry the error itself; FireAsyncHardwareError
                        // reads it from the thread's LastError.
                        m_parent.FireAsyncHardwareError();
                        break;
                    case HardwareHandle.STOPPED_TOGGLE_ALL_PINS:
                        m_parent.raise_StoppedTogglingAllPins(m_parent, System.EventArgs.Empty);
                        break;
                    default:
                        base.WndProc(ref m);
                        break;
                }
            }
        }

        /// <summary>
        /// Becomes null once Dispose has run.
        /// </summary>
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public HardwareHandle Hwif
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_hwif; }
        }

        // Public settings.
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public bool AutoSkewEnabled
        {
            // Start sets this back to true when it initialises the hardware, so a value written
            // before the first Start is overwritten; set it afterwards to turn auto-skew off.
            get { return m_autoSkewEnabled; }
            set { m_autoSkewEnabled = value; }
        }
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public bool Debug
        {
            // When true, GetIdCodes and FindIrLength calls in this class receive true as their
            // scan flag.
            get { return m_debug; }
            set { m_debug = value; }
        }
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public Frequency DynamicFrequency
        {
            get { return m_DynamicFrequency; }
            set { m_DynamicFrequency = value; }
        }

        /// <summary>
        /// Only the window object is created here; its handle and the worker thread wait for Start.
        /// The pin map starts as the device's SafePinMap, so methods that verify m_lastPinMap have
        /// one before SetupPinMap is called. Take is balanced by Release in Dispose.
        /// </summary>
        public ChainUtils(HardwareHandle hwif)
        {
            m_window = new HiddenWindow();

            m_hwif = hwif;
            m_lastPinMap = hwif.Device.SafePinMap;

            m_hwif.Take();
        }

        /// <summary>
        /// The thread is disposed only if Start created it. Nulling m_hwif makes a second Dispose
        /// skip the release and stops FireAsyncHardwareError from raising events afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_thread != null)
                    m_thread.Dispose();
                if (m_hwif != null)
                {
                    m_hwif.Release();
                    m_hwif = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public void Start()
        {
            // m_started makes repeated calls do nothing. The window is created before the hardware
            // because InitialiseHardware hands the window handle to the new thread.
            if (!m_started)
            {
                InitialiseHiddenWindow();
                InitialiseHardware();
                m_started = true;
            }
        }

        [NetClasses.Obfuscation(Feature = "Renamer", Exclude = false)]
        public void SetupPinMap(PinMapping pinmap, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool verify)
        {
            // Start must come before Pause because m_thread is null until Start runs.
            Start();

            // The thread stays paused while the map changes, and finally resumes it even when the
            // check or the hardware call throws.
            m_thread.Pause();
            try
            {
                if(verify)
                {
                    // CheckPinMap returns null for an acceptable map. Otherwise its error text is
                    // wrapped in a PinMapException before any hardware change is made.
                    string pinMapError = pinmap.CheckPinMap(true);
                    if(pinMapError != null)
                        throw new PinMapException(string.Format("Error in pin map: {0}", pinMapError));
                }

                m_hwif.SetupPinMap(pinmap, verify);
                // Tells the thread that the pin map changed since it last ran.
                m_thread.PinmapChanged = true;

                List<string> printWarnings = null;
                // The flag given to Convert is true for every device type except XJLink1. The
                // converted map becomes m_lastPinMap, which the frequency and error searches later
                // verify against, and the conversion warnings are dropped.
                byte isXjlink1 = m_hwif.Device.Type == XJLinkType.XJLink1 ? (byte)0 : (byte)1;
                m_lastPinMap = PinMapping.Convert(pinmap, isXjlink1 != 0, out printWarnings);
            }
            finally
            {
                m_thread.Resume();
            }
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public void SetupPinMap(PinMapping pinmap)
        {
            // Installs the map without running CheckPinMap or asking the hardware to verify.
            SetupPinMap(pinmap, false);
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public void SwitchPower([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool powered)
        {
            Start();

            // Power is switched while the background thread is paused.
            m_thread.Pause();
            try
            {
                m_hwif.SwitchPower(powered);
            }
            finally
            {
                m_thread.Resume();
            }
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual void StartIdcodes()
        {
            // The last pin map is verified before Start, so on a first call a bad map throws
            // before any window or thread is created.
            m_hwif.VerifyPinMap(m_lastPinMap);
            Start();

            // The scan runs on the background thread, and its results arrive through the
            // IdcodesScan event and GetLastIdcodes.
            m_thread.StartIdcodes();
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual uint[] GetLastIdcodes()
        {
            Start();
            // Returns whatever the thread last stored; no new scan is made. The next two getters
            // behave the same way for voltages and pin values.
            return m_thread.LastIdCodes;
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual uint[] GetLastPinVoltages()
        {
            Start();
            return m_thread.LastPinVoltages;
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual uint GetLastPinValues()
        {
            Start();
            return m_thread.LastPinValues;
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual void StopIdcodes()
        {
            Start();

            m_thread.StopIdcodes();
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual void StartToggle(int pinNum)
        {
            Start();

            // Toggling runs on the background thread, which reports the end of a stop-all through
            // the StoppedTogglingAllPins event.
            m_thread.StartToggle(pinNum);
        }
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual void StopToggle(int pinNum)
        {
            Start();

            m_thread.StopToggle(pinNum);
        }
        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual void StopToggleAllPins()
        {
            Start();

            m_thread.StopToggleAllPins();
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public void PauseUpdates()
        {
            Start();

            // Exposes the thread's pause directly. Callers pair it with ResumeUpdates, just as
            // this class pairs Pause with Resume in finally blocks.
            m_thread.Pause();
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public void ResumeUpdates()
        {
            Start();

            m_thread.Resume();
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual Frequency FindMaxFrequency(CancellationToken cancel, IList<NetClasses.NCComponent> components, out bool noSample, out bool sampleFailed)
        {
            // Bisects the frequencies from GetValidFrequencies(TckFindFreqMaxSample) and judges
            // each by whether SAMPLE and the boundary data scan without a HardwareException.
            // noSample means the IDCODE overload ran instead, because there were no components or
            // one lacked SAMPLE or an instruction length. sampleFailed means no tested frequency
            // passed, so the IDCODE overload ran as a fallback.
            noSample = false;
            sampleFailed = false;
            int totalInstructions = 0;
            int totalBoundaries = 0;
            Start();
            if(components != null && components.Count > 0)
            {
                foreach(MELMELIA.NetClasses.NCComponent component in components)
                {
                    // A single component without SAMPLE or with a zero instruction length sends
                    // the whole search to the IDCODE method. For the others, the totals sum
                    // lengths across all components to size the chain's IR and DR.
                    if(component.Bsdl.Instructions["SAMPLE"] == null || component.Bsdl.InstructionLen <= 0)
                    {
                        noSample = true;
                        break;
                    }
                    totalInstructions += (int)component.Bsdl.InstructionLen;
                    totalBoundaries += (int)component.Bsdl.BoundaryLength;
                }
            }
            else
            {
                noSample = true;
            }
            if(noSample)
            {
                return FindMaxFrequency(cancel);
            }

            // The pause happens outside the try. The catch below resumes the thread only when
            // verification fails, and the later finally resumes it after the search.
            m_thread.Pause();

            PinMapping pinmap = m_lastPinMap;
            try
            {
                if(pinmap == null)
                    throw new System.InvalidOperationException("No pinmap setup");

                this.m_hwif.VerifyPinMap(pinmap);
                this.m_hwif.EmptySkewCache();
            }
            catch
            {
                m_thread.Resume();
                throw;
            }

            // Saved so the finally block can put the TCK back, whatever frequency the search ends
            // on.
            Frequency origTck = m_hwif.TckFrequency;

            m_hwif.IrLength = (uint) totalInstructions;
            m_hwif.DrLength = (uint) totalBoundaries;
            m_hwif.MagicByte = 150;
            m_hwif.MagicByteEnabled = true;

            int insn = 0;
            int bndry = 0;
            Common.XJInteger.IntValueBuilder ir = new IntValueBuilder(false, (uint) totalInstructions);
            Common.XJInteger.IntValueBuilder dr = new IntValueBuilder(false, (uint) totalBoundaries);
            // Components are packed from the last in the list to the first. With components[0] of
            // IR length 4 and components[1] of length 8, bits 0-7 hold components[1]'s SAMPLE
            // opcode and bits 8-11 hold components[0]'s, giving totalInstructions 12. The DR is
            // packed the same way using boundary lengths.
            for(int n = components.Count - 1; n >= 0; n--)
            {
                MELMELIA.NetClasses.NCComponent comp = components[n];

                IntValue opcode = comp.Bsdl.Instructions["SAMPLE"].Opcode;
                for(uint c = 0; c < comp.Bsdl.InstructionLen; c++)
                {
                    byte bit = opcode.GetBit(c) ? (byte) 1 : (byte) 0;
                    ir[c + (uint)insn] = bit != 0;
                }
                insn += (int) comp.Bsdl.InstructionLen;

                IList<byte> safechain = comp.Bsdl.SafeChain;
                // The safe chain is used only when it has exactly one entry per boundary cell;
                // otherwise every cell of that component is set to 1.
                if (safechain != null && safechain.Count == (int)comp.Bsdl.BoundaryLength)
                {
                    for (uint c = 0; c < comp.Bsdl.BoundaryLength; c++)
                    {
                        byte bit = safechain[(int)c] != 0 ? (byte)1 : (byte)0;
                        dr[c + (uint)bndry] = bit != 0;
                    }
                }
                else
                {
                    for (uint c = 0; c < comp.Bsdl.BoundaryLength; c++)
                        dr[c + (uint)bndry] = true;
                }
                bndry += (int) comp.Bsdl.BoundaryLength;
            }

            try
            {
                // Skew and the first IR load happen at SafeTck. A dynamic chain applies the
                // frequency under the last component's display name; any other chain runs AutoSkew
                // followed by a reset.
                Frequency lowfreq = Frequency.SafeTck;
                m_hwif.TckFrequency = lowfreq;
                if (m_autoSkewEnabled)
                {
                    if (m_hwif.IsDynamicChain)
                        m_hwif.ApplyDynamicFrequency(components[components.Count - 1].DisplayName, lowfreq, false, true);
                    else
                    {
                        m_hwif.AutoSkew();
                        m_hwif.Reset();
                    }
                }

                IntValue icap = ir.Build();
                m_hwif.ChainCopy(m_hwif.Ir, 0, (uint) totalInstructions, icap, 0);
                // SAMPLE is loaded into every device once here. Inside the loop it is reloaded
                // only after a skew step.
                m_hwif.ScanIR(JtagState.Idle, true);

                Frequency[] possibleFreqs = GetValidFrequencies(TckFindFreqMaxSample);

                // Each round tests the midpoint, moves high down on a failure and low up on a
                // pass, and ends when the test index reaches high. With 10 frequencies: test 4
                // passes (low 4), test 6 fails (high 6), test 5 passes (low 5), then diff 1 tests
                // 6 again. A failure there returns index 4, a pass returns index 5.
                int low = 0;
                int high = possibleFreqs.Length - 1;
                bool shouldTryLower = false;
                bool scanPassed = false;

                while (true)
                {
                    cancel.ThrowIfCancellationRequested();

                    int diff = high - low;
                    int test = ((diff <= 1) ? high : ((diff / 2) + low));

                    Frequency testfreq = possibleFreqs[test];

                    shouldTryLower = false;

                    try
                    {
                        this.m_hwif.TckFrequency = testfreq;
                        // This branch checks m_hwif.Config.AutoSkew, not m_autoSkewEnabled, which
                        // was the setting that gated the skew at SafeTck above.
                        if (m_hwif.Config.AutoSkew)
                        {
                            if (!m_hwif.IsDynamicChain)
                                m_hwif.AutoSkew(components.Count);
                            else
                                m_hwif.ApplyDynamicFrequency(components[components.Count - 1].DisplayName, testfreq, false, true);

                            icap = ir.Build();
                            m_hwif.ChainCopy(m_hwif.Ir, 0, (uint) totalInstructions, icap, 0);
                            m_hwif.ScanIR(JtagState.Idle, true);
                        }

                        // The DR pattern is rebuilt and shifted IdcodesLoopCount (3) times. The
                        // returned data is not compared, so a frequency passes when none of the
                        // scans throws a HardwareException.
                        IntValue dataout = dr.Build();
                        m_hwif.ChainCopy(m_hwif.Dr, 0, (uint) totalBoundaries, dataout, 0);

                        for (int i = 0; i < IdcodesLoopCount; i++)
                            m_hwif.ScanDR(JtagState.Idle, true);

                        scanPassed = true;
                    }
                    catch (HardwareException)
                    {
                        shouldTryLower = true;
                    }

                    // scanPassed is not reset inside the loop, so this branch falls back only when
                    // no frequency tested so far has completed its scans. A dynamic chain throws
                    // instead of falling back.
                    if (test == high)
                    {
                        if (!scanPassed)
                        {
                            if (m_hwif.IsDynamicChain)
                                throw new HardwareException("Get Max TCK failed");

                            sampleFailed = true;
                            Frequency res = FindMaxFrequency(cancel);
                            return res;
                        }
                        else
                        {
                            // The result steps one index below the final test on a pass and two on
                            // a failure, clamped at 0. With a single frequency in the list, the
                            // index is 0 either way.
                            int skip = shouldTryLower ? 2 : 1;
                            test -= skip;
                            if (test < 0)
                                test = 0;

                            return possibleFreqs[test];
                        }
                    }

                    if (shouldTryLower)
                        high = test;
                    else
                        low = test;
                }
            }
            finally
            {
                // Restoring the original TCK is best-effort. An exception from it is swallowed, so
                // the thread is still resumed and the search's own result or exception is kept.
                try
                {
                    m_hwif.TckFrequency = origTck;
                }
                catch { }
                m_thread.Resume();
            }
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual Frequency FindMaxFrequency(CancellationToken cancel)
        {

            // Uses the IDCODEs read at SafeTck as a reference and bisects
            // GetValidFrequencies(TckFindFreqMax). A frequency fails when any of IdcodesLoopCount
            // reads returns a different count or value, or throws a HardwareException. The
            // original TCK is captured before Start so that finally can restore it.
            Frequency origTck = m_hwif.TckFrequency;
            Frequency freq = default(Frequency);
            Start();
            try
            {
                m_thread.Pause();

                PinMapping pinmap = m_lastPinMap;
                if (pinmap == null)
                    throw new System.InvalidOperationException("No pinmap setup");

                this.m_hwif.VerifyPinMap(pinmap);
                this.m_hwif.EmptySkewCache();

                Frequency lowfreq = Frequency.SafeTck;
                m_hwif.TckFrequency = lowfreq;

                if (m_autoSkewEnabled)
                    this.m_hwif.AutoSkew();

                bool scanchain = m_debug;

                List<uint> idcodes = m_hwif.GetIdCodes(scanchain, 0);
                int numDevices = (int)m_hwif.CountDevices(cancel);

                // The reference must agree with CountDevices at SafeTck. Otherwise a
                // BrokenChainException stops the search before any higher frequency is tried.
                if (numDevices != idcodes.Count)
                    throw new BrokenChainException(String.Format("The number of idcodes found ({0}) did not match the number of devices found in the chain ({1}). Try assigning BSDL files to the devices in the chain.", idcodes.Count, numDevices));

                Frequency[] possibleFreqs = GetValidFrequencies(TckFindFreqMax);

                int low = 0;
                int high = possibleFreqs.Length - 1;

                while (true)
                {
                    cancel.ThrowIfCancellationRequested();

                    int diff = high - low;
                    int test = ((diff <= 1) ? high : ((diff / 2) + low));

                    Frequency testfreq = possibleFreqs[test];

                    bool shouldTryLower = false;
                    try
                    {
                        this.m_hwif.TckFrequency = testfreq;
                        if (m_autoSkewEnabled)
                            this.m_hwif.AutoSkew(numDevices);

                        // All three reads run even after one fails. A mismatch in the count, or in
                        // any single IDCODE, marks the frequency as failed.
                        for (int i = 0; i < IdcodesLoopCount; i++)
                        {
                            bool scan = m_debug;
                            List<uint> retidcodes = m_hwif.GetIdCodes(scan, 0);

                            if (retidcodes.Count != numDevices)
                            {
                                shouldTryLower = true;
                            }
                            else
                            {
                                for (int c = 0; c < idcodes.Count; c++)
                                {
                                    if (idcodes[c] != retidcodes[c])
                                    {
                                        shouldTryLower = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (HardwareException)
                    {
                        shouldTryLower = true;
                    }

                    // Uses the same end rule as the SAMPLE overload: one index below the final
                    // test on a pass, two on a failure, never below 0.
                    if (test == high)
                    {
                        int skip = shouldTryLower ? 2 : 1;
                        test -= skip;
                        if (test < 0)
                            test = 0;

                        freq = possibleFreqs[test];

                        break;
                    }

                    if (shouldTryLower)
                        high = test;
                    else
                        low = test;
                }
            }
            finally
            {
                try
                {
                    m_hwif.TckFrequency = origTck;
                }
                catch { }
                m_thread.Resume();
            }
            return freq;
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual int FindJtagErrors(CancellationToken cancelToken, ref List<uint> idcodes, out bool brokenChain, int TAPIndex, Frequency minFrequency)
        {
            // Reads IDCODEs and counts devices at minFrequency, then counts again at the current
            // TCK, returning the second count. idcodes receives the IDCODEs in reverse of
            // GetIdCodes order. brokenChain is set when the low-frequency count throws. A count
            // that fails or differs only at the current TCK is thrown as a BrokenChainException
            // naming minFrequency. When the TCK is not above minFrequency, both counts run at the
            // current TCK.
            List<uint> foundIdcodes = null;
            brokenChain = false;
            uint countLow = 0;
            uint countHi = 0;
            PinMapping oldPinMap = null;
            Start();
            m_thread.Pause();
            try
            {
                oldPinMap = m_hwif.GetPinMap();
                // A non-zero TAPIndex isolates that TAP in a pin map freshly read from the
                // hardware. finally reinstalls the map saved in oldPinMap. Index 0 leaves the map
                // alone.
                if (TAPIndex != 0)
                {
                    PinMapping newPinMap = m_hwif.GetPinMap();
                    newPinMap.IsolatePinMapTap(TAPIndex);
                    m_hwif.SetupPinMap(newPinMap, false);
                }

                PinMapping pinmap = m_lastPinMap;
                if(pinmap == null) 
                    throw new System.InvalidOperationException("No pinmap setup");
                this.m_hwif.VerifyPinMap(pinmap);

                cancelToken.ThrowIfCancellationRequested();
                this.m_hwif.EmptySkewCache();

                Frequency origTck = m_hwif.TckFrequency;

                bool resetThenAutoskew = false;
                Frequency freq = origTck;
                // The chain is reset and skewed at minFrequency only when the current TCK is
                // higher. resetThenAutoskew records that the TCK must be put back before the
                // second count.
                if (freq > minFrequency)
                {
                    m_hwif.TckFrequency = minFrequency;
                    resetThenAutoskew = true;
                }

                // A BrokenChainException from the reset or the skew is ignored so that IDCODEs can
                // still be read.
                try { m_hwif.Reset(cancelToken); }
                catch (BrokenChainException) {/* Carry on for idcodes */}

                if (m_autoSkewEnabled)
                {
                    try { m_hwif.AutoSkew(); }
                    catch (BrokenChainException) {/* Carry on for idcodes */}
                }

                cancelToken.ThrowIfCancellationRequested();

                bool doscan = m_debug;
                foundIdcodes = m_hwif.GetIdCodes(doscan, 0);

                // 256 or more IDCODEs is treated as a broken chain.
                if (foundIdcodes.Count >= MaxDevices)
                    throw new BrokenChainException("Too many devices.");

                try
                {
                    // A failed low-frequency count sets brokenChain and leaves countLow at 0
                    // instead of throwing.
                    countLow = m_hwif.CountDevices(cancelToken);
                }
                catch (HardwareException)
                {
                    brokenChain = true;
                }

                if (resetThenAutoskew)
                {
                    m_hwif.TckFrequency = freq;

                    if (m_autoSkewEnabled)
                    {
                        try { m_hwif.AutoSkew(); }
                        catch (HardwareException ex)
                        {
                            // A skew failure after restoring the TCK is only reported through
                            // PrintWarning; the second count still runs.
                            raise_PrintWarning(this, new WarningEventArgs(ex.Message));
                        }
                    }
                }

                try
                {
                    countHi = m_hwif.CountDevices(cancelToken);
                }
                catch (HardwareException)
                {
                    // A high-frequency failure is thrown only if the low-frequency count
                    // succeeded. If both counts failed, countHi stays 0, equal to countLow, and
                    // the method returns 0 with brokenChain true.
                    if (!brokenChain)
                        throw new BrokenChainException(string.Format("JTAG chain broken at this TCK frequency, but fine at {0}.\r\n\r\nPerhaps the TCK frequency is too high.", minFrequency.Format()));
                }

                // For example, 3 devices counted at minFrequency and 2 at the current TCK throws
                // this exception.
                if (countLow != countHi)
                    throw new BrokenChainException(string.Format("Number of devices counted at this TCK frequency differs from number at {0}.\r\n\r\nPerhaps the TCK frequency is too high.", minFrequency.Format()));
            }
            finally
            {
                if (TAPIndex != 0)
                    this.m_hwif.SetupPinMap(oldPinMap, false);
                m_thread.Resume();
            }

            // Reached only when the try completed, so on any exception the caller's idcodes list
            // is left unchanged.
            foundIdcodes.Reverse();
            idcodes = foundIdcodes;
            return (int)countHi;
        }

        [NetClasses.Obfuscation(Feature = "Renamer", Exclude = false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        public virtual int FindJtagErrors(CancellationToken cancelToken, ref List<uint> idcodes, out bool brokenChain, int TAPIndex)
        {
            // COM hardware is checked once at SafeTck. Other hardware tries SafeTck first and
            // retries at MinTck when that attempt threw a HardwareException, reported a broken
            // chain, or counted a different number of devices than IDCODEs read.
            int result = 0;
            Start();

            if (m_hwif.Type == HardwareType.COM)
            {
                Frequency freqCOM = Frequency.SafeTck;
                return FindJtagErrors(cancelToken, ref idcodes, out brokenChain, TAPIndex, freqCOM);
            }

            bool failed = false;
            brokenChain = false;
            try
            {
                Frequency freq = Frequency.SafeTck;
                result = FindJtagErrors(cancelToken, ref idcodes, out brokenChain, TAPIndex, freq);
            }
            catch (PinMapException)
            {
                // Pin map, licensing and TRST failures go to the caller instead of triggering the
                // MinTck retry; only other HardwareExceptions do.
                throw;
            }
            catch (LicensingException)
            {
                throw;
            }
            catch (TrstFailedException)
            {
                throw;
            }
            catch (HardwareException)
            {
                failed = true;
            }

            // idcodes here is the reversed list set by the successful call, so the device count is
            // compared with the number of IDCODEs read.
            if (!failed && !brokenChain && result == idcodes.Count)
                return result;

            Frequency freqMin = Frequency.MinTck;
            return FindJtagErrors(cancelToken, ref idcodes, out brokenChain, TAPIndex, freqMin);
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual IList<uint>[] CalculateIrLengths(List<NetClasses.NCComponent> components, List<int> idcodes)
        {
            // Reads the chain's combined instruction-register capture and splits it at each 1 bit
            // into runs, which IrLengthSplitter matches against the components and idcodes. IEEE
            // 1149.1 requires every IR capture to end in binary 01, so a 1 marks the lowest bit of
            // a device's register.
            Start();
            m_thread.Pause();

            uint irlen;
            try
            {
                IntValue irCapture = new IntValue();
                m_hwif.Reset();
                irlen = m_hwif.FindIrLength((uint) components.Count, false, out irCapture);
                m_hwif.IrLength = irlen;
                // All ones is the BYPASS opcode in IEEE 1149.1, so this scan leaves every device
                // in bypass, and the code then reads Ir back as the captured bits.
                for(uint c = 0; c < irlen; c++)
                    m_hwif.Ir.SetCell(c, 1);

                m_hwif.ScanIR(JtagState.Idle, false);
            }
            finally
            {
                m_thread.Resume();
            } // try

            int countSize = 1;
            List<int> splitSizes = new List<int>();
            for (uint c = 0; c < irlen; c++)
            {
                int bit = m_hwif.Ir.GetCell(c);
            }

            // Bit 0 must be 1 because the lowest bit of any capture is 1; a 0 there throws a
            // HardwareException.
            if (m_hwif.Ir.GetCell(0) == 0)
                throw new HardwareException("Invalid data received from the hardware.");

            // Captured bits 1,0,0,0,1,0 from bit 0 give runs [4, 2]. Each 1 after bit 0 closes the
            // current run and starts a new run of length 1, and the last run is added after the
            // loop.
            for (uint c = 1; c < irlen; c++)
            {
                if (m_hwif.Ir.GetCell(c) != 0)
                {
                    splitSizes.Add(countSize);
                    countSize = 1;
                }
                else
                    countSize++;
            }
            splitSizes.Add(countSize);

            IrLengthSplitter calculator = new IrLengthSplitter(splitSizes, irlen, components, idcodes);
            return calculator.CalculateIrLengths();
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual int GetIrLength(int numDevices, out IntValue irCapture)
        {
            // Verifies the last pin map before Start, then passes the device count to
            // FindIrLength, and irCapture receives the capture it reports.
            this.m_hwif.VerifyPinMap(m_lastPinMap);
            Start();

            bool scan = m_debug;
            return (int)m_hwif.FindIrLength((uint)numDevices, scan, out irCapture);
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public virtual List<uint> GetIdCodes()
        {
            Start();

            bool doscan = m_debug;
            // The list is reversed here, matching the order FindJtagErrors returns.
            List<uint> idcodes = m_hwif.GetIdCodes(doscan, 0);
            idcodes.Reverse();
            return idcodes;
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public virtual void SetFrequency(Frequency frequency)
        {
            // Returns before Start when the frequency already matches, so the thread is not paused
            // and no skew runs.
            if (m_hwif.TckFrequency == frequency)
                return;
            Start();
            m_thread.Pause();
            try
            {
                m_hwif.TckFrequency = frequency;
                if (m_autoSkewEnabled)
                {
                    try
                    {
                        // A BrokenChainException from the skew is swallowed, so the new frequency
                        // stays set.
                        m_hwif.AutoSkew();
                    }
                    catch (BrokenChainException) { }
                }
            }
            finally
            {
                m_thread.Resume();
            }
        }

        [NetClasses.Obfuscation(Feature="Renamer", Exclude=false)]
        public static void SetBypass(NetClasses.NCComponent comp, uint instructionLen)
        {
            // Replaces the component's BSDL with one that holds only its instruction length and an
            // IR capture of value 1 under mask 3. This means the two lowest bits must read 01, as
            // IEEE 1149.1 requires of every capture, and higher bits are not checked. For
            // instructionLen 4, any capture xx01 matches.
            NetClasses.ComponentBsdlInfo.Builder builder = new NetClasses.ComponentBsdlInfo.Builder(comp.Reference);
            builder.InstructionLen = instructionLen;
            IntValue bypass = new IntValue(1, instructionLen);
            IntValue mask = new IntValue(3, instructionLen);
            builder.IrCapture = new NetClasses.NCMaskedValue(bypass, mask);
            comp.Bsdl = builder.Build();
        }

        internal void FireAsyncHardwareError(HardwareException he)
        {
            // A null exception is ignored. The event is raised only while the handle is held and
            // not unplugged, so nothing fires after Dispose or for errors after removal.
            if (he != null)
            {
                EventHandler<AsyncHardwareErrorEventArgs> handler = AsyncHardwareError;
                if (m_hwif != null && !m_hwif.IsUnplugged)
                {
                    AsyncHardwareErrorEventArgs e = new AsyncHardwareErrorEventArgs(he);
                    if (handler != null)
                        handler(this, e);
                }
            }
        }

        internal void FireAsyncHardwareError()
        {
            // Called for the ASYNC_ERROR message, whose error is stored on the thread rather than
            // carried in the message.
            FireAsyncHardwareError(this.m_thread.LastError);
        }

        private void InitialiseHiddenWindow()
        {
            // Set first so that any message routed to WndProc finds its owner. A fresh GUID gives
            // each instance's window a distinct caption, and the default CreateParams carry no
            // visible style.
            m_window.m_parent = this;
            CreateParams createParams = new CreateParams();

            Guid guid = Guid.NewGuid();
            createParams.Caption = guid.ToString();
            m_window.CreateHandle(createParams);
        }

        private unsafe void InitialiseHardware()
        {
            // Auto-skew is switched on here, overwriting any earlier AutoSkewEnabled setting.
            m_autoSkewEnabled = true;

            // Errors raised by the hardware handle pass through the same filter as errors posted
            // by the thread.
            m_hwif.AsyncHardwareError += new EventHandler<AsyncHardwareErrorEventArgs>(HardwareHandle_AsyncHardwareError);
            IntPtr hwnd = m_window.Handle;

            unsafe
            {
                // The thread is constructed with the hidden window's handle, narrowed to int.
                m_thread = new ChainUtilsThread(m_hwif, (int)hwnd.ToInt64());
            }
        }

        private void HardwareHandle_AsyncHardwareError(object sender, AsyncHardwareErrorEventArgs e)
        {
            FireAsyncHardwareError(e.Exception);
        }

        private void RestorePinMap(ConnectorPin[] original)
        {
            // A null original installs the pins of a freshly created Jtagger pin map. Any
            // exception from building or setting the pins is swallowed and not reported to the
            // caller.
            try
            {
                ConnectorPin[] pinmap = original;
                if(original == null)
                {
                    PinMapping pinmapJtagger = (PinMapping) PinmapFactory.Create(PinMappingType.Jtagger, false);
                    pinmap = pinmapJtagger.PinMap;
                }
                m_hwif.SetPins(pinmap);
            }
            catch(System.Exception)
            {

            }
        }

        private unsafe void UpdatePinMap(int tms, int tck, int tdi, int tdo, ConnectorPin[] pinmap, int* constantPins, DriveStrength drive)
        {
            // IsConstantPin takes pins numbered 1-20, while the arrays use indexes 0-19.
            // constantPins needs at least 20 entries, with -1 marking a pin that may be
            // reassigned. Every free non-constant pin is first reset to Unused, then TMS, TCK, TDI
            // and TDO, given as 0-based indexes or -1 for none, are placed on free pins.
            for (int i = 0; i < 20; i++)
            {
                if (!m_hwif.IsConstantPin((uint)i + 1) && constantPins[i] == -1)
                {
                    byte type = m_hwif.Type == XJLinkType.XJLink1 ? (byte)0 : (byte)1;
                    pinmap[i] = new ConnectorPin(PinUsage.Unused, drive, type != 0);
                }
            }

            if (tms != -1 && constantPins[tms] == -1)
            {
                byte type = m_hwif.Type == XJLinkType.XJLink1 ? (byte)0 : (byte)1;
                pinmap[tms] = new ConnectorPin(PinUsage.TMS, drive, type != 0);
            }
            if (tck != -1 && constantPins[tck] == -1)
            {
                byte type = m_hwif.Type == XJLinkType.XJLink1 ? (byte)0 : (byte)1;
                pinmap[tck] = new ConnectorPin(PinUsage.TCK, drive, type != 0);
            }
            if (tdi != -1 && constantPins[tdi] == -1)
            {
                byte type = m_hwif.Type == XJLinkType.XJLink1 ? (byte)0 : (byte)1;
                pinmap[tdi] = new ConnectorPin(PinUsage.TDI, drive, type != 0);
            }
            if (tdo != -1 && constantPins[tdo] == -1)
            {
                byte type = m_hwif.Type == XJLinkType.XJLink1 ? (byte)0 : (byte)1;
                // TDO is built without a drive strength, unlike the other three signals.
                pinmap[tdo] = new ConnectorPin(PinUsage.TDO, type != 0);
            }

            m_hwif.SetPins(pinmap);

            // Tells the background thread the pins changed, as SetupPinMap does.
            m_thread.PinmapChanged = true;
        }

        private unsafe void FindPullups(int* pinValues)
        {
            // A single PIO read supplies all 20 pins: bit i belongs to pin i+1, and constant pins
            // report 0. With port 0x5, pinValues[0] and pinValues[2] are 1 and the rest are 0.
            uint port = m_hwif.PioRead();
            for (int i = 0; i < 20; i++)
            {
                int pin = i + 1;
                if (m_hwif.IsConstantPin((uint)pin))
                    pinValues[i] = 0;
                else
                    pinValues[i] = (int)((port >> i) & 1);
            }
        }

        private uint TckFindFreqMax
        {
            get
            {
                // The cap is in MHz, like MaxTck.ToMHz(). COM hardware is capped at 60 for the
                // IDCODE search, and other hardware at MaxTck.
                if (m_hwif.Type == HardwareType.COM)
                    return 60;
                return (uint)Frequency.MaxTck.ToMHz();
            }
        }

        private uint TckFindFreqMaxSample
        {
            get
            {
                // The cap for the SAMPLE search is lower on COM hardware, 41 MHz; other hardware
                // again uses MaxTck.
                if (m_hwif.Type == HardwareType.COM)
                    return 41;
                return (uint)Frequency.MaxTck.ToMHz();
            }
        }

        /// <summary>
        /// FindJtagErrors treats this many IDCODEs or more as a broken chain.
        /// </summary>
        private const int MaxDevices = 256;
        private const uint TckFindFreqMaxSafe = 41;
        private const uint TckMaxFreqXJLink1 = 60;
        private const int FindFreqLoopCount = 3;
        /// <summary>
        /// Number of DR scans or IDCODE reads made at each tested frequency in both
        /// FindMaxFrequency overloads.
        /// </summary>
        private const int IdcodesLoopCount = 3;

        /// <summary>
        /// Pairs a frequency step with the top of the band it applies to.
        /// </summary>
        private struct MaxTckRange
        {
            private Frequency m_step;
            private Frequency m_max;
            public Frequency Step { get { return m_step; } }
            public Frequency Max { get { return m_max; } }
            internal MaxTckRange(Frequency step, Frequency max)
            {
                m_step = step;
                m_max = max;
            }
        }

        /// <summary>
        /// Four bands in rising order, each with its own step. For example, the first band covers
        /// up to 1 MHz in ten 100 kHz steps, and the last uses 1 MHz steps up to MaxTck.
        /// </summary>
        private static readonly MaxTckRange[] m_xjlink2TckRanges = new MaxTckRange[]
        {
            new MaxTckRange(Frequency.FromKHz(100), Frequency.FromMHz(1)),
            new MaxTckRange(Frequency.FromKHz(200), Frequency.FromMHz(2)),
            new MaxTckRange(Frequency.FromKHz(500), Frequency.FromMHz(20)),
            new MaxTckRange(Frequency.FromMHz(1), Frequency.MaxTck),
        };

        /// <summary>
        /// Set once by Start so that a second window or thread is never created.
        /// </summary>
        private bool m_started;
        private readonly HiddenWindow m_window;
        /// <summary>
        /// Null after Dispose.
        /// </summary>
        private HardwareHandle m_hwif;
        /// <summary>
        /// Null until Start creates it.
        /// </summary>
        private ChainUtilsThread m_thread;
        /// <summary>
        /// The map verified before frequency and error searches. It starts as the device's
        /// SafePinMap and is replaced by each SetupPinMap call.
        /// </summary>
        private PinMapping m_lastPinMap;

        private bool m_autoSkewEnabled;
        private bool m_debug;
        private Frequency m_DynamicFrequency;
    }
}

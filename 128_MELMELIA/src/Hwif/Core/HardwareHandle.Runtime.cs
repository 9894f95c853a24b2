using System;
using System.Collections.Generic;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif
{
    /// <summary>What the XJEase runtime asks of a handle beyond scans; features of XJLink2 only are refused here.</summary>
    public abstract partial class HardwareHandle
    {
        private uint m_pioScanCount;

        /// <summary>The controller this handle drives.</summary>
        public IXJLink Device => XJLink;

        /// <summary>The controller was unplugged: it is no longer on the bus.</summary>
        public virtual bool IsUnplugged => false;

        public bool CanAccess => !IsDisposed && !IsUnplugged;

        /// <summary>Claims the controller for this handle again, as a handle handed over by another owner.</summary>
        public virtual void Take()
        {
        }

        /// <summary>Lets the controller go before the handle is disposed, so another handle may open it.</summary>
        public virtual void Release()
        {
        }

        /// <summary>Whether a missing RTCK edge raises an error (adaptive clocking).</summary>
        public bool RaiseErrorOnRtckTimeout { get; set; } = true;

        /// <summary>Counts PIO scans, so a waveform capture can tell whether the PIO pins were touched.</summary>
        public uint PioScanCount => m_pioScanCount;

        public virtual ILedControl Leds => null;

        public event EventHandler ButtonPressed;
        public event EventHandler<AsyncHardwareErrorEventArgs> AsyncHardwareError;

        protected void OnButtonPressed() => ButtonPressed?.Invoke(this, EventArgs.Empty);

        protected void OnAsyncHardwareError(Exception e) => AsyncHardwareError?.Invoke(this, new AsyncHardwareErrorEventArgs(e));

        public uint PioAccess(uint set, uint clear, uint pinsInput, bool read = false, bool disconnectPrevious = false)
        {
            m_pioScanCount++;
            return PioAccess(set, clear, pinsInput, 0, read, true);
        }

        /// <summary>The drive of each connector pin as set by PIO access or the pin map.</summary>
        public abstract DriveValue[] GetPioState();

        public void AsyncScanIR(JtagState endState, bool rti, ScanEventHandler callback) =>
            AsyncScanIR(endState, rti, callback, ScanDataOptions.All);

        public void AsyncScanDR(JtagState endState, bool rti, ScanEventHandler callback) =>
            AsyncScanDR(endState, rti, callback, ScanDataOptions.All);

        public void ClockChain(ulong count, bool waitForCompletion)
        {
            for (; count > uint.MaxValue; count -= uint.MaxValue)
                ClockChain(uint.MaxValue, false);
            ClockChain((uint)count, waitForCompletion);
        }

        public void GotoTapState(JtagState state) => TapController.MoveTo(state);

        /// <summary>Nothing is queued, so a forced checkpoint is an ordinary one.</summary>
        public void AsyncCheckpointForceSync(bool sync) => AsyncCheckpoint();

        public void AsyncHoldoffCheckpoint() => AsyncCheckpoint();

        /// <summary>Stops queued work; scans run at once here, so only the holdoff ends.</summary>
        public void Abort() => AsyncFlush();

        /// <summary>Counts the devices on the chain from their captured IDCODE/BYPASS bits after a reset.</summary>
        public uint CountDevices(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            GetIdCodes(true, 0, out List<uint> idCodes);
            return (uint)idCodes.Count;
        }

        /// <summary>Applies the pin map with every JTAG output released, as the safe state of the connector.</summary>
        public void SetupSafePinMap(PinMapping pinMap) => SetupPinMap(pinMap, false);

        public virtual void ApplySigGenInitialFrequency()
        {
        }

        public virtual Frequency SigGenBaseFrequency
        {
            get => throw NotOnThisController("the oscillator output");
            set => throw NotOnThisController("the oscillator output");
        }

        public virtual uint GetPinFrequency(uint pin, FrequencyReadTimePeriod period) => throw NotOnThisController("pin frequency reading");

        public virtual uint GetPinVoltage(uint pin) => throw NotOnThisController("pin voltage reading");

        public virtual void SetupSwdPinMap() => throw NotOnThisController("SWD");

        public virtual IntValue SwdRead(bool ap, IntValue address) => throw NotOnThisController("SWD");

        public virtual void SwdWrite(bool ap, IntValue address, IntValue data) => throw NotOnThisController("SWD");

        private HardwareException NotOnThisController(string feature) =>
            new HardwareException($"The {XJLink.TypeDescription} does not support {feature}.");
    }

    /// <summary>The measurement periods of the pin frequency counter.</summary>
    public static class FrequencyRead
    {
        private static readonly uint[] s_periodsMs = { 1, 10, 50, 100, 500, 1000, 5000, 10000 };

        /// <summary>The supported period nearest to <paramref name="timeMs"/> milliseconds.</summary>
        public static FrequencyReadTimePeriod RoundTimePeriod(uint timeMs)
        {
            int best = 0;
            for (int i = 1; i < s_periodsMs.Length; i++)
            {
                if (Math.Abs((long)s_periodsMs[i] - timeMs) < Math.Abs((long)s_periodsMs[best] - timeMs))
                    best = i;
            }
            return (FrequencyReadTimePeriod)best;
        }
    }
}

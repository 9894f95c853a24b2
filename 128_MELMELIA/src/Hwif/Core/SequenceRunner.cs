using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// Runs a test-reset sequence on an XJLink's own pins. Steps that need more than the link
    /// (XJEase calls, external hardware, profiles, subchains) are refused; the XJEase runtime
    /// wraps this runner to provide them.
    /// </summary>
    internal abstract class SequenceRunner : ISequenceRunner
    {
        private readonly HardwareHandle m_handle;
        private volatile bool m_abort;

        protected SequenceRunner(HardwareHandle hh)
        {
            m_handle = hh;
        }

        public SequenceCollection Sequences => m_handle.PinMap?.Sequences;

        public Stack<string> CallStackList { get; } = new Stack<string>();

        /// <summary>Marks the link as in a test reset until the returned object is disposed.</summary>
        public IDisposable Initialise()
        {
            bool wasInTrst = m_handle.InTrst;
            m_abort = false;
            m_handle.InTrst = true;
            return new ActionDisposable(() => m_handle.InTrst = wasInTrst);
        }

        public abstract void SetPins(IEnumerable<SetStep> steps);

        public void Sleep(uint ms)
        {
            CheckAbort();
            Thread.Sleep((int)ms);
        }

        public void TmsReset()
        {
            CheckAbort();
            m_handle.Reset();
        }

        public void XJEaseFunction(SequenceXJEase xjeaseFunction) =>
            throw new HardwareException("Trst function {0} cannot run without the XJEase runtime", xjeaseFunction.Function);

        public void SetExternalHardwarePins(IEnumerable<SetStep> steps) =>
            throw new HardwareException("Setting pins on external hardware is not supported in test reset sequences in this context");

        /// <summary>The link alone has no circuit whose constants could follow the reset pins.</summary>
        public void UpdateTrstConstants(IEnumerable<SetStep> steps)
        {
        }

        public void ResetProfile(SequenceProfile profileSequence) =>
            throw new HardwareException("Profile {0} cannot be selected without the JTAG runtime", profileSequence.Profile);

        public void SelectSubchain(string subchain) =>
            throw new InvalidOperationException("Select subchain not valid in this context");

        public void ValidateSubchain() =>
            throw new InvalidOperationException("Validate subchain not valid in this context");

        public void SafeBitstream() =>
            throw new InvalidOperationException("Safe bitstream not valid in this context");

        public void TryAbort() => m_abort = true;

        private void CheckAbort()
        {
            if (m_abort)
                throw new TrstAbortException("Test reset sequence aborted");
        }

        protected static PioPin FindPioPinByName(PinMapping pinmap, string name) =>
            pinmap.PioPins.FirstOrDefault(p => p.Name == name) ??
            throw new HardwareException("PIO pin {0} is not in the pin map", name);

        /// <summary>Drives a connector pin high or low, or releases it (any other value).</summary>
        protected static void SetPin(ConnectorPin[] pins, int index, DriveValue value)
        {
            pins[index].Usage = value == DriveValue.High ? PinUsage.VCC : value == DriveValue.Low ? PinUsage.GND : PinUsage.Input;
        }
    }
}

/*
 * Runs test reset sequences for an XJEase target by wrapping the HardwareHandle's TrstRunner. Most
 * calls go straight to that base runner, while XJEase-specific steps act on the target circuit and
 * its JTAG state. Initialise must come first: it saves and resets the JTAG state and returns a
 * handle whose disposal restores it. Subchain and profile steps reconfigure the chain, passing
 * InitialiseHardware as the callback that refreshes external hardware and net state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Runtime.Isolation;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime
{
    class XJEaseSequenceRunner : ISequenceRunner
    {
        readonly HardwareHandle m_hwif;
        readonly ISequenceRunner m_base;
        readonly CircuitBase m_target;
        readonly PinMapping m_curPinMapping;

        public XJEaseSequenceRunner(HardwareHandle hwif, CircuitBase target, PinMapping curPinMapping)
        {
            if (hwif.TrstRunner == null)
            {
                throw new InvalidOperationException("HardwareHandle has no TrstRunner set");
            }
            m_hwif = hwif;
            m_base = hwif.TrstRunner;
            m_target = target;
            m_curPinMapping = curPinMapping;
        }

        public SequenceCollection Sequences { get { return m_base.Sequences; } }

        public Stack<string> CallStackList { get { return m_base.CallStackList; } }

        public IDisposable Initialise()
        {
            IDisposable baseInit = m_base.Initialise();

            SavedJtagState jtagState = m_target.JtagState.ResetState();
            m_target.JtagState.FirstAccess = false;

            // Teardown runs in the reverse order of setup: the JTAG state is restored before the
            // base runner's initialisation is disposed.
            return new Common.ActionDisposable(() =>
            {
                m_target.JtagState.RestoreState(jtagState);
                baseInit.Dispose();
            });
        }

#pragma warning disable CS0618 // Type or member is obsolete
        public void SetPins(IEnumerable<SetStep> steps)
#pragma warning restore CS0618 // Type or member is obsolete
        {
            m_base.SetPins(steps);
        }

        public void Sleep(uint ms)
        {
            m_base.Sleep(ms);
        }

        public void TmsReset()
        {
            m_base.TmsReset();
        }

        public void XJEaseFunction(SequenceXJEase xjeaseFunction)
        {
            // Stays true unless the function returned normally; the finally block uses it to
            // decide whether a checkpoint failure may be rethrown.
            bool exit = true;
            try
            {
                MethodInfo method = FindMethod(xjeaseFunction);
                // The call stack entries are joined into one string and passed along with the
                // target; the method is invoked with no arguments.
                m_target.InvokeXJEaseMethod(String.Join("\u0001", CallStackList), method, m_target, new object[] { });
                exit = false;
            }
            catch (CodeAbortException e)
            {
                throw new TrstAbortException(e.Location, e.BareMessage, e);
            }
            catch (CodeExitException e)
            {
                throw new TrstAbortException(e.Location, "An XJEase function in the test reset sequence called EXIT", e);
            }
            catch (XJEaseException e)
            {
                throw new HardwareException("Error in test reset sequence: " + e.Message, e);
            }
            finally
            {
                // No checkpoint is made once the hardware has timed out. If the function itself
                // threw, a HardwareException from the checkpoint is swallowed, so the translated
                // error from the catch blocks is the one that escapes.
                if (!m_hwif.TimeOutOccurred)
                {
                    try
                    {
                        m_hwif.AsyncCheckpoint();
                    }
                    catch (MELMELIA.Hwif.HardwareException)
                    {
                        if (!exit)
                        {
                            throw;
                        }
                    }
                }
            }
        }

        public void SetExternalHardwarePins(IEnumerable<SetStep> steps)
        {
            // Partition steps into those that do and don't relate to a pin on an external hardware board
            IEnumerable<SetStep> relevantSteps = steps.Where(s => s.Pin.IsExternal);

            // For the relevant ones, convert pin name to PinDescriptor
            List<PinDescriptor> relevantPins = relevantSteps.Select(step => m_curPinMapping.ExternalPins[step.Pin.PioPinName].Pin).ToList();

            // We currently only support controlling pins on one hardware board, so all the
            // external hardware PinDescriptors must reference the same board.
            string boardName = relevantPins[0].BoardName;
            // The board named by the first external pin is used for all of them, and every other
            // external pin must name the same board.
            RTBoard extHardwareBoard = m_target.Circuit.Boards.First(b => b.Name == boardName);
            if (!relevantPins.All(p => p.BoardName.Equals(extHardwareBoard.Name)))
            {
                throw new TrstAbortException("Cannot set pins on more than one external hardware board in the same step.");
            }

            try
            {
                // relevantSteps is a lazy query that is enumerated again here; ctr pairs each step
                // with the descriptor built at the same position, which relies on both passes
                // yielding the steps in the same order.
                int ctr = 0;
                foreach (SetStep step in relevantSteps)
                {
                    PinDescriptor descriptor = relevantPins[ctr];
                    DriveValue val = step.Value;

                    RTComponent comp = m_target.Circuit.GetComponent(descriptor.BoardName, descriptor.Device.Reference);
                    IActivePin pin = comp.Pins.FirstOrDefault(p => p.PinNum == descriptor.PinKey);

                    // Z releases the pin by disabling its driver; any other value drives it, true
                    // for One and false otherwise, with the level set before the enable.
                    if (val == DriveValue.Z)
                    {
                        pin.SetEnable(false);
                    }
                    else
                    {
                        pin.SetOutput(val == DriveValue.One ? true : false);
                        pin.SetEnable(true);
                    }
                    ctr++;
                }

                // Note: Only cards that require post-programming checks to be completed explicitly use this interface
                if (extHardwareBoard.ExternalHardware.State == ExternalHardwareStateMachine.HardwareState.Programmed)
                {
                    // The new pin values are preloaded and then applied only when the board is in
                    // the Programmed state; in other states they are only set on the pin objects.
                    extHardwareBoard.ExternalHardware.PreloadData();
                    extHardwareBoard.ExternalHardware.ApplyChanges();
                }
            }
            catch (System.InvalidOperationException ex)
            {
                // An InvalidOperationException raised while setting pins or applying changes is
                // reported as a TRST abort that carries the original exception.
                throw new TrstAbortException("Error setting pins on external hardware", ex);
            }
        }

        public void UpdateTrstConstants(IEnumerable<SetStep> steps)
        {
            m_target.Circuit.UpdateTrstConstants(m_curPinMapping, steps);
        }

        public void ResetProfile(SequenceProfile profileSequence)
        {
            // Profiles are matched by exact name; if none matches, the exception stops the
            // sequence before any subchain is set up.
            MELMELIA.ProjectClasses.Profile profile = m_target.Jtag.Profiles.Where(p => p.Name == profileSequence.Profile).FirstOrDefault();
            if (profile == null)
            {
                throw new ArgumentOutOfRangeException("Couldn't find the profile");
            }

            foreach (MELMELIA.ProjectClasses.Subchain s in profile.Subchains)
            {
                // Each subchain is pushed while it is set up, so the call stack names it; the pop
                // in finally keeps the stack balanced even when setup throws.
                CallStackList.Push("Subchain: " + s);
                try
                {
                    m_target.SetupSubchain(s.Name, true, InitialiseHardware);
                }
                finally
                {
                    CallStackList.Pop();
                }
            }

            m_target.SelectProfile(profile.Name, true);
        }

        /// <summary>
        /// Passed to SetupSubchain as the initialisation callback: external hardware is initialised
        /// first, then net drivers and inputs are recomputed, and the external safe bitstream is
        /// calculated last from that state.
        /// </summary>
        void InitialiseHardware()
        {
            m_target.JtagState.InitialiseExternalHardware(false);
            m_target.Circuit.UpdateNetDriversAndInputs();
            m_target.Circuit.CalculateExternalSafeBitstreamOnInitialisedHardware();
        }

        public void SelectSubchain(string subchain)
        {
            // The TAP state is saved first and written back in the finally block, so the hardware
            // handle keeps the same TAP state whether or not subchain setup throws.
            JtagState tapState = m_hwif.TapState;
            string previousSubchain = m_target.JtagState.Chain.Subchain;
            try
            {
                // The requested subchain is set up with the flag true, then the previously active
                // one is set up again with the flag false.
                m_target.SetupSubchain(subchain, true, InitialiseHardware);
                m_target.SetupSubchain(previousSubchain, false, InitialiseHardware);
            }
            finally
            {
                m_hwif.TapState = tapState;
            }
        }

        public void ValidateSubchain()
        {
            m_target.JtagState.Chain.ValidateDynamicChain();
        }

        public void SafeBitstream()
        {
            m_target.JtagState.Chain.SafeBitstream();
        }

	/// <summary>
	/// Attempts to abort TRST execution.
	/// </summary>
        public void TryAbort()
        {
            m_base.TryAbort();
        }

        private MethodInfo FindMethod(SequenceXJEase xjeaseFunction)
        {
            try
            {
                TestFunctionCircuit tfc = new TestFunctionCircuit(xjeaseFunction.Function, xjeaseFunction.CodeName);
                // Matching uses two empty value arrays, in line with the empty argument array used
                // when the method is invoked.
                return tfc.MatchMethod(m_target, new Common.XJInteger.IXJEaseValue[] { }, new Common.XJInteger.IXJEaseValue[] { });
            }
            catch (XJEaseException)
            {
                throw new HardwareException("Trst function {0} not found", xjeaseFunction.Function);
            }
        }

    }
}

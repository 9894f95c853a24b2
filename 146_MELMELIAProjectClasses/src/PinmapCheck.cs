/*
 * Validates a chain's pin mapping and publishes problems through four error containers that
 * observers attach to. The four cover the mapping itself, chain index mismatches, test reset
 * sequence synchronisation and unresolved external pins. Check takes the chain's current pin
 * mapping, runs the checks in turn, then rebuilds the constant drives that test reset pins and
 * spare header pins place on circuit nets. Those constant providers are kept in a list, so each
 * later run detaches the previous set before registering new ones. Check returns true on every
 * path, so results show only through the containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.ProjectClasses
{
    internal class PinmapCheck : ICheck, IErrorAndWarningObservable
    {
        private readonly ChainDescription m_chain;
        /// <summary>
        /// Finds the XJLink board and its header pins in the project's circuit; it is built once
        /// from the circuit when this check is created.
        /// </summary>
        private readonly XJLinkConnectionController m_xjlinkConnectionController;
        /// <summary>
        /// Copy of the chain's pin mapping reference taken at the start of each Check; the private
        /// helpers read this field rather than the chain.
        /// </summary>
        private PinMapping m_pinMapping;
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        private readonly ErrorContainer m_mappingError = new ErrorContainer(null);
        private readonly ErrorContainer m_indexError = new ErrorContainer(null);
        private readonly ErrorContainer m_trsError = new ErrorContainer(null);
        private readonly ErrorContainer m_externalPinError = new ErrorContainer(null);

        /// <summary>
        /// Constant providers registered on nets by the last run, kept so ClearTrstConstants can
        /// detach them before the next run adds new ones.
        /// </summary>
        private readonly List<TrstConstantProvider> m_constantPins = new List<TrstConstantProvider>();

        public PinmapCheck(ChainDescription chain)
        {
            m_chain = chain;
            m_xjlinkConnectionController = new XJLinkConnectionController(chain.Project.NCCircuit);
        }

        public bool Check()
        {
            m_pinMapping = m_chain.PinMapping;

            // Only the mapping and index errors are cleared here; the TRST and external pin
            // containers are reset inside their own checks, which run only when the mapping is
            // valid.
            m_mappingError.Value = null;
            m_indexError.Value = null;

            // A missing or invalid mapping skips every check and also leaves the constant
            // providers from the previous run attached.
            if (m_pinMapping?.IsValid != true)
            {
                return true;
            }

            // The pin configuration plausibility part of CheckPinMap is turned off for XJLink2
            // mappings and when both the first TDI and first TDO pins are unset.
            bool skipPinConfigPlausibilityCheck = m_pinMapping.IsXJLink2
                || (m_chain.TdiPins[0] == null && m_chain.TdoPins[0] == null);
            string error = m_pinMapping.CheckPinMap(!skipPinConfigPlausibilityCheck);
            if (error != null)
            {
                m_mappingError.Value = new Error(ErrorCategory.PinmapModelIssue, m_chain.Location, $"{error}")
                {
                    Screens = new[] { ScreenId.PinMapping }
                };
            }

            // A mapping error does not stop the later checks; all of them run and each fills its
            // own container.
            CheckPinmap(m_pinMapping);
            CheckTrstSequenceSynchronisation();
            CheckExternalPinsResolved();

            SetConstantNets();

            return true;
        }

        /// <summary>
        /// Empties all four containers but leaves the registered constant providers attached to
        /// their nets.
        /// </summary>
        public void ClearCheck()
        {
            m_mappingError.Value = null;
            m_indexError.Value = null;
            m_trsError.Value = null;
            m_externalPinError.Value = null;
        }

        private void CheckPinmap(PinMapping m_pinMapping)
        {
            var chainTaps = m_chain.TapsDefined;
            // Number of chain indices the JTAG chain setup defines, used below to decide whether a
            // mismatch at index 0 matters.
            int numChains = chainTaps.Count(i => i);

            if (m_pinMapping.IsXJLink2)
            {
                List<bool> PinMapTaps = m_pinMapping.TapsDefined;

                // Compares the first four tap flags of the chain and the mapping, reports at most
                // the first index that differs, then stops.
                for (int i = 0; i < 4; i++)
                {
                    if (chainTaps[i] != PinMapTaps[i])
                    {
                        string chainNum = (i + 1).ToString();
                        // Index 0 uses the unnumbered TDI/TDO names, so i = 2 reports chain 3 with
                        // TDI3/TDO3.
                        string tap = (i == 0 ? "" : (i + 1).ToString());

                        if (chainTaps[i])
                        {
                            m_indexError.Value = new Error($"Chain with Pin Mapping Index {chainNum} is defined in the JTAG Chain Setup, but neither TDI{tap} or TDO{tap} is defined in the Pin Mapping")
                            {
                                Screens = new[] { ScreenId.PinMapping, ScreenId.JtagChainSetup }
                            };
                        }
                        else if (i > 0 || numChains > 1)
                        {
                            // At index 0, a tap defined only in the mapping is reported only when
                            // the chain defines more than one index; either way the loop stops at
                            // this first mismatch.
                            m_indexError.Value = new Error($"Chain with Pin Mapping Index {chainNum} is not defined in the JTAG Chain Setup, but TDI{tap} or TDO{tap} is defined in the Pin Mapping")
                            {
                                Screens = new[] { ScreenId.JtagChainSetup, ScreenId.PinMapping }
                            };
                        }

                        break;
                    }
                }
            }
            else if (chainTaps[1] || chainTaps[2] || chainTaps[3])
            {
                // A non-XJLink2 mapping supports only index 1, so a chain defined at any of
                // indices 2 to 4 is an error.
                m_indexError.Value = Error.FromString("A chain with a Pin Mapping Index other than 1 is defined in the JTAG Chain Setup.\n" +
                    "This is not compatible with this pin mapping. Ensure that only one JTAG chain is defined on the JTAG Chain screen, and that its Pin Mapping Index is set to 1.")
                    .AddScreens(ScreenId.JtagChainSetup, ScreenId.PinMapping);
            }
        }

        private void SetConstantNets()
        {
            // Previous providers are detached first, so repeated checks do not stack drives on the
            // same nets.
            ClearTrstConstants();

            NCBoard xjlink = m_xjlinkConnectionController.XJLink;
            // Header pin constants need the XJLink board, but the TRST final values are still
            // applied when no board is found.
            if (xjlink != null)
            {
                SetPinMapConstants();
            }

            SetTrstFinalValueConstants(xjlink);
        }

        private void SetTrstFinalValueConstants(NCBoard xjlink)
        {
            PinMap.Sequences.Sequence trst = m_pinMapping.Sequences.TrstSequence;
            if (trst == null)
            {
                return;
            }

            // The set sequence that the pins will eventually be driven to.
            SequenceSet set = trst.Steps.ToList().FindLast(s => s is SequenceSet) as SequenceSet;
            if (set == null)
            {
                return;
            }

            // For TRST pins that are driven to a constant over the entire run, create a constant drive for them.
            foreach (SetStep step in set.Steps)
            {
                // Only steps that set a TestReset pin produce constants; other pins in the final
                // set step are left alone.
                if (step.Pin.Usage == PinUsage.TestReset)
                {
                    // The TRST pin could be an internal or external pin
                    if (!step.Pin.IsExternal && xjlink != null)
                    {
                        // The PIO pin name gives a header pin number, which is matched as a string
                        // against the XJLink PINS component; First needs a PIO pin with that name
                        // to exist.
                        uint pinNum = m_pinMapping.PioPins.First(p => p.Name == step.Pin.PioPinName).Pin.PinNum;
                        NCPin pin = xjlink.GetComponent("PINS").Pins.FirstOrDefault(p => p.PinNum == pinNum.ToString());
                        if (pin != null)
                        {
                            var constantProvider = new TrstConstantProvider(pin, step.Value);
                            AddConstantPin(constantProvider);
                        }
                    }
                    else
                    {
                        // External pins are found by name; an unknown name or a null Pin produces
                        // no constant.
                        PinDescriptor descriptor = m_pinMapping.ExternalPins.FirstOrDefault(p => p.Name == step.Pin.PioPinName)?.Pin;
                        if (descriptor != null)
                        {
                            // External hardware needs to be resolved
                            NCBoard board = m_chain.Project.NCCircuit.Boards[descriptor.BoardName];
                            if (board != null)
                            {
                                // An unknown device reference leaves no pin to drive, so
                                // nothing is registered for it.
                                NCComponent device = board.GetComponent(descriptor.Device.Reference);
                                NCPin pin = device?.Pins.FirstOrDefault(p => p.PinNum == descriptor.PinKey);
                                if (pin != null)
                                {
                                    var constantProvider = new TrstConstantProvider(pin, step.Value);
                                    AddConstantPin(constantProvider);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SetPinMapConstants()
        {
            // Walks all 20 header positions; header pins are numbered from 1, hence i + 1.
            for (int i = 0; i < 20; i++)
            {
                ConnectorPin connectorPin = m_pinMapping.Pins[i];
                if (connectorPin.Usage == PinUsage.NotConnected ||
                    connectorPin.Usage == PinUsage.XJLink2TargetRef)
                {
                    NCPin xjlinkPin = m_xjlinkConnectionController.GetXJLinkHeaderPin(i + 1);

                    // Unconnected positions are held low and target reference positions high.
                    DriveValue driveValue = (connectorPin.Usage == PinUsage.NotConnected) ? DriveValue.Low : DriveValue.High;
                    var constantProvider = new TrstConstantProvider(xjlinkPin, driveValue);
                    AddConstantPin(constantProvider);
                }
            }
        }

        private void AddConstantPin(TrstConstantProvider provider)
        {
            // The provider is recorded before it is attached to its pin's net, so
            // ClearTrstConstants can later detach it.
            m_constantPins.Add(provider);
            provider.ConstantPin.Net.AddConstantProvider(provider, null);
        }

        private void ClearTrstConstants()
        {
            foreach (TrstConstantProvider provider in m_constantPins)
            {
                provider.Detach();
            }

            m_constantPins.Clear();
        }

        private void CheckTrstSequenceSynchronisation()
        {
            m_trsError.Value = null;

            var seq = m_pinMapping.Sequences.TrstSequence;
            if (seq == null)
            {
                return;
            }

            // Each sequence that TransitiveClosure(true) returns for the TRST sequence is checked
            // with its own controller.
            foreach (var s in seq.TransitiveClosure(true))
            {
                var controller = new TestResetSequenceController(s, m_pinMapping);

                for (int i = 0; i < s.Steps.Count; ++i)
                {
                    // Only set steps are checked; the first unsynchronised one is reported with a
                    // step number counted from 1 (index 2 becomes step 3), and checking ends
                    // there.
                    if (s.Steps[i] is SequenceSet && !controller.CheckStepSynchronised(i, out string error))
                    {
                        var e = new Error($"Test Reset Sequence: synchronisation issue in step {i + 1}")
                        {
                            Screens = new[] { ScreenId.PinMapping }
                        };

                        e.AddDetail(new ErrorDetail(error));

                        m_trsError.Value = e;
                        return;
                    }
                }
            }
        }

        private void CheckExternalPinsResolved()
        {
            m_externalPinError.Value = null;

            // Ignore any unused pins
            m_pinMapping.RemoveUnusedExternalPins();

            // Each remaining external pin is resolved against the project; only the first failure
            // is reported, naming the sequence that sets it.
            foreach (var pin in m_pinMapping.ExternalPins)
            {
                var error = pin.Pin.ToPinRef().Resolve(m_chain.Project);
                if (error != null)
                {
                    PinMap.Sequences.Sequence containingSeq = FindSequenceContainingPin(pin);

                    // containingSeq is null when no sequence's first set step uses the pin, and it
                    // then appears as an empty name.
                    Error e = new Error($"Unable to resolve external hardware pin \"{pin.Name}\" in sequence \"{containingSeq}\"")
                    {
                        Screens = new[] { ScreenId.PinMapping }
                    };

                    e.AddDetail(new ErrorDetail(error.Message));

                    m_externalPinError.Value = e;
                    return;
                }
            }
        }

        private PinMap.Sequences.Sequence FindSequenceContainingPin(ExternalHardwarePin pin)
        {
            foreach (PinMap.Sequences.Sequence seq in m_pinMapping.Sequences)
            {
                // Only the first set step of each sequence is searched, matching on PIO pin name.
                if (seq.FirstOrDefault(s => s is SequenceSet) is SequenceSet set)
                {
                    if (set.Steps.Any(s => s.Pin.PioPinName == pin.Name))
                    {
                        return seq;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// All four containers get the observer, so it is told of every kind of pin mapping error;
        /// the return value comes from adding it to the observer list.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            m_externalPinError.Attach(observer);
            m_indexError.Attach(observer);
            m_mappingError.Attach(observer);
            m_trsError.Attach(observer);
            return m_observers.Add(observer);
        }
    }
}

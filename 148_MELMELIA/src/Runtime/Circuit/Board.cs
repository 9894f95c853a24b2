using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using ProtoBuf;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Hwif;

namespace MELMELIA.Runtime.Circuit
{
    /// <summary>
    /// Circuit model used directly for testing
    /// </summary>
    [ProtoContract(AsReferenceDefault = true)]
    public class RTCircuit
    {
        public IEnumerable<RTBoard> Boards => m_boards.Values;
        public ICollection<RTComponent> AllComponents => m_allComponents.Values;
        public ICollection<RTComponent> JtagComponents => m_jtagComponents.Values;
        public ICollection<RTNet> Nets => m_nets.Values;
        public ReadOnlyCollection<RTCoupledNet> CoupledNets => m_coupledNets.AsReadOnly();
        
        public IEnumerable<RTNet> TermRefNets => m_termRefNets.Keys;
        public ICollection<RTLogicBlock> LogicBlocks => m_logicBlocks.Values;

        public bool AnyExternalHardware => m_boards.Any(b => b.Value.IsExternalHardware);
        public bool LogicDebugEnabled { get => m_logicDebugEnabled; set => m_logicDebugEnabled = value; }

        /// <summary>
        /// All components in circuit
        /// </summary>
        [ProtoMember(1)] readonly Dictionary<string, RTComponent> m_allComponents;
        /// <summary>
        /// All JTAG components in circuit
        /// </summary>
        [ProtoMember(2)] readonly Dictionary<string, RTComponent> m_jtagComponents = new Dictionary<string, RTComponent>();
        [ProtoMember(3)] readonly Dictionary<string, RTComponent> m_logicComponents = new Dictionary<string, RTComponent>();
        /// <summary>
        /// All Nets in the circuit
        /// </summary>
        [ProtoMember(4)] readonly Dictionary<string, RTNet> m_nets;
        [ProtoMember(5, AsReference = true)] readonly List<RTCoupledNet> m_coupledNets;
        [ProtoMember(6)] readonly Dictionary<int, RTLogicBlock> m_logicBlocks;
        ///<summary>Net keeper to Nets</summary>
        [ProtoMember(7)] readonly Dictionary<RTNet, List<RTNet>> m_termRefNets = new Dictionary<RTNet, List<RTNet>>();
        /// <summary>
        /// The top level boards in the circuit
        /// </summary>
        [ProtoMember(8)] readonly Dictionary<string, RTBoard> m_boards = new Dictionary<string, RTBoard>();

        [ProtoMember(9)] bool m_logicDebugEnabled;

        /// <summary>
        /// Explicit constructor 
        /// </summary>
        public RTCircuit(NCCircuit ncCircuit)
        {
            // Sized from the summed component count of all boards so the dictionary does not grow
            // while AddComponents fills it; keys are "board.reference".
            m_allComponents = new Dictionary<string, RTComponent>(ncCircuit.Boards.SelectMany(b => b.Components).Count());
            // Components must exist before nets, because net drivers and inputs and the pins of
            // connectors are resolved to runtime components by key.
            AddComponents(ncCircuit);

            m_nets = new Dictionary<string, RTNet>(ncCircuit.AllNets.Count());
            m_coupledNets = new List<RTCoupledNet>(ncCircuit.CoupledNets.Count);

            // Nets are added before CompleteSimpleNets and AddLogicBlocks, since both look up
            // entries in m_nets by super net key and would throw or miss otherwise.
            AddNets(ncCircuit);
            CompleteSimpleNets(ncCircuit);

            m_logicBlocks = new Dictionary<int, RTLogicBlock>(ncCircuit.LogicBlocks.Count);
            AddLogicBlocks(ncCircuit);

            // Drivers and inputs are set up last because they refer to components, nets and logic
            // blocks that must all be present by now.
            SetupNetDriversAndInputs(ncCircuit);

            foreach(RTLogicBlock lb in LogicBlocks)
            {
                // Truth table caches are reset only after every block and net is wired, so nothing
                // cached refers to a half-built circuit.
                lb.ResetTruthTableCaches();
            }
        }

        /// <summary>
        /// Used by protobuf-net when restoring; the non-initialised collections are created here so
        /// that deserialisation has instances to fill.
        /// </summary>
        private RTCircuit() 
        {
            m_allComponents = new Dictionary<string, RTComponent>();
            m_nets = new Dictionary<string, RTNet>();
            m_coupledNets = new List<RTCoupledNet>();
            m_logicBlocks = new Dictionary<int, RTLogicBlock>();
        }

        /// <summary>
        /// Logic blocks are completed before boards; board post-deserialisation receives this
        /// circuit and may rely on the restored blocks.
        /// </summary>
        [ProtoAfterDeserialization]
        void OnDeserialization()
        {
            foreach (RTLogicBlock logicBlock in LogicBlocks)
            {
                logicBlock.PostDeserialize();
            }

            foreach(RTBoard b in Boards)
            {
                b.PostDeserialize(this);
            }
        }

        /// <summary>
        /// Any machine already attached to an external board is shut down before a new one replaces
        /// it, so two machines never drive the same hardware.
        /// </summary>
        public void SetupExternalHardware(HardwareHandle hwif)
        {
            var externalBoards = from b in Boards where b.IsExternalHardware select b;
            foreach (var board in externalBoards)
            {
                board.ExternalHardware?.Shutdown();
                board.ExternalHardware = board.Type.CreateExternalMachine(this, board, hwif);
            }
        }

        #region Setup

        /// <summary>
        /// Add new copy of objects for the components in a board.
        /// </summary>
        void AddComponents(NCCircuit ncCircuit)
        {
            // go through the runtime circuit
            foreach (NCBoard ncBoard in ncCircuit.Boards)
            {
                RTBoard rtBoard = new RTBoard(this, ncBoard);
                // Board names must be unique; a duplicate name throws from Dictionary.Add and the
                // circuit is not built.
                m_boards.Add(ncBoard.Name, rtBoard);

                // go through list of components in the run time circuit
                foreach (NCComponent comp in ncBoard.Components)
                {
                    RTComponent rtComponent = new RTComponent(comp, rtBoard);
                    string key = MakeComponentKey(comp);
                    // Duplicate "board.reference" keys throw here, which enforces unique component
                    // references within a board.
                    m_allComponents.Add(key, rtComponent);
                    // Multicore JTAG components are kept out of the JTAG list; they are reached
                    // through their owning component instead.
                    if (comp.IsJtagComponent && !comp.IsMulticoreJtagComponent)
                    {
                        m_jtagComponents.Add(key, rtComponent);
                    }
                }
            }
        }

        /// <summary>
        /// add new copies of the objects for the nets the circuit
        /// </summary>
        /// <param name="ncCircuit">circuit to load nets from</param>
        void AddNets(NCCircuit ncCircuit)
        {
            // With no nets the coupled nets and bias terminations are skipped as well, since there
            // is nothing for them to refer to.
            if (!ncCircuit.AllNets.Any())
            {
                return;
            }

            // The error code from GetJtagNets is not checked; only the returned keys are used.
            int err = 0;
            var jtagNets = ncCircuit.GetJtagNets(ref err).Select(n => n.Key).ToSet();

            foreach (var ncNet in ncCircuit.AllNets)
            {
                var isJtagNet = jtagNets.Contains(ncNet.Key);
                RTNet rtNet = new RTNet(ncNet, this, isJtagNet);
                AddNet(rtNet);
            }

            //go through circuit to find the coupled nets and create the runtime representation
            foreach (NCCoupledNet ncCoupledNet in ncCircuit.CoupledNets)
            {
                RTCoupledNet rtCoupledNet = new RTCoupledNet(ncCoupledNet, this);
                m_coupledNets.Add(rtCoupledNet);

                //iterate through all of the differential terminations within the coupled net
                SetupDiffTerminations(rtCoupledNet, ncCoupledNet);
            }

            // A second pass is needed because bias and differential terminations look up other
            // nets that must already have been added in the first pass.
            foreach (NCNetBase ncNet in ncCircuit.AllNets)
            {
                RTNet rtNet = m_nets[ncNet.Key];

                if (ncNet.BiasTerminatedTo != null)
                {
                    // find reference to connected net
                    RTNet refTargetNet = NCNetToRTNet(ncNet.BiasTerminatedTo);
                    rtNet.RefTerminatedTo = refTargetNet;
                }
                SetupDiffTerminations(rtNet, ncNet);

                // Builds the reverse map from each reference-terminated net to the nets terminated
                // to it, used by GetBiasTerminatedNets.
                if (rtNet.RefTerminatedTo != null)
                {
                    if (m_termRefNets.TryGetValue(rtNet.RefTerminatedTo, out List<RTNet> nets))
                    {
                        nets.Add(rtNet);
                    }
                    else
                    {
                        // Most reference nets are expected to have few terminated nets, so the
                        // list starts with capacity 2.
                        m_termRefNets.Add(rtNet.RefTerminatedTo, new List<RTNet>(2) { rtNet });
                    }
                }
            }
        }

        /// <summary>
        /// Links a net to the nets on the far side of its differential termination connectors; the
        /// list stays null, and nothing is added, when the net has none.
        /// </summary>
        void SetupDiffTerminations(RTNetBase rtNet, NCNetBase ncNet)
        {
            List<RTNet> diffTermNets = null;

            foreach (var term in ncNet.DiffTermConnectors)
            {
                if (diffTermNets == null) 
                {
                    diffTermNets = new List<RTNet>();
                }

                // A connector whose ends are both off this net adds nothing; the far end's super
                // net key is used because m_nets holds only super nets.
                if (ncNet.IsPinConnected(term.From))
                {
                    diffTermNets.Add(m_nets[term.To.Net.SuperNet.Key]);
                }
                else if (ncNet.IsPinConnected(term.To))
                {
                    diffTermNets.Add(m_nets[term.From.Net.SuperNet.Key]);
                }
            }

            //check to see if any diff term connectors were added
            if (diffTermNets != null) 
            {
                rtNet.AddDiffTerminatedNets(diffTermNets);
            }
        }

        void AddLogicBlocks(NCCircuit ncCircuit)
        {
            foreach (NCLogicBlock block in ncCircuit.LogicBlocks)
            {
                // Incomplete blocks that belong to a super block are skipped silently; only an
                // incomplete top-level block stops the setup.
                if (block.BlockComplete)
                {
                    // Complete blocks with no truth table rows are not added, so
                    // NCLogicBlockToRTLogicBlock will assert for them.
                    if (block.NumTruthTableRows > 0)
                    {
                        RTLogicBlock rtBlock = new RTLogicBlockFactory(block, this)
                            .BuildRTLogicBlock();

                        m_logicBlocks.Add(rtBlock.Id, rtBlock);

                        foreach (RTLogicBlockNode node in rtBlock.Nodes)
                        {
                            // Ensure node has a reference to the correct RTNet instance.
                            if (m_nets.TryGetValue(node.RelevantNet.Key, out RTNet net))
                            {
                                // Nodes are repointed to the RTNet instance held by this circuit
                                // so that every node and the net share one object.
                                node.RelevantNet = net;
                            }
                         }
                    }
                }
                else if (block.SuperBlocks.Count == 0)
                {
                    //Not checking if basic logic block is int test mode as that happens in trst->rst so we cant run int tests anyway.
                    throw new RTCircuitSetupException(
                        $"MELMELIA detected an internal error representing the following Logic block and cannot run tests.\n{block.CompleteBlockString}");
                }
            }
        }
        
        internal void SetupNetDriversAndInputs(NCCircuit ncCircuit)
        {
            foreach(var ncNet in ncCircuit.AllNets)
            {
                var net = NCNetToRTNet(ncNet);
                net.SetupDrivers(this, ncNet);
                net.SetupInputs(this, ncNet);
            }
        }

        /// <summary>
        /// Clears the current driver and input of every net and picks again with no components
        /// excluded.
        /// </summary>
        public void UpdateNetDriversAndInputs()
        {
            foreach (RTNet net in Nets)
            {
                net.CurrentDriver = null;
                net.CurrentInput = null;
                net.PickNextDriver(Enumerable.Empty<RTComponent>());
                net.PickNextInput(Enumerable.Empty<RTComponent>());
            }
        }

        void CompleteSimpleNets(NCCircuit circuit)
        {
            foreach (var boardPair in m_boards)
            {
                var ncBoard = circuit.GetBoardByName(boardPair.Key);

                foreach (var simpleNet in boardPair.Value.Nets)
                {
                    // Each simple net on a board is linked to the runtime super net that contains
                    // it; the board name must exist in the source circuit.
                    NCNetBase ncNet = ((NCNetBase)ncBoard.GetNet(simpleNet.Value.Name)).SuperNet;
                    simpleNet.Value.SuperNet = m_nets[ncNet.Key];
                }
            }
        }

        public RTComponent GetLogicComponent(string displayName)
        {
            m_logicComponents.TryGetValue(displayName, out var component);
            return component;
        }

        #endregion

        /// <summary>
        /// Nets on TRST pins get the step value as a constant with TRST chain priority. External
        /// pins are found through the pin map's external hardware pin; other pins are found by
        /// number on the "PINS" component of the "XJLINK" board, and the step is skipped if that
        /// component is absent.
        /// </summary>
        public void UpdateTrstConstants(PinMap.PinMapping pinMap, IEnumerable<PinMap.Sequences.SetStep> steps)
        {
            IEnumerable<PinMap.Sequences.SetStep> trstSteps = steps
                .Where(s => s.Pin.Usage == PinMap.PinUsage.Trst);

            foreach (PinMap.Sequences.SetStep step in trstSteps)
            {
                IActivePin pin = null;
                if (step.Pin.IsExternal)
                {
                    PinMap.ExternalHardwarePin expin = pinMap.ExternalPins[step.Pin.PioPinName];
                    Common.PinDescriptor pinDesc = expin.Pin;

                    RTComponent comp = GetComponent(pinDesc.BoardName, pinDesc.Device.Reference);
                    // Pin numbers are compared as strings, so the PIO pin number is converted with
                    // ToString before matching.
                    pin = comp.Pins.FirstOrDefault(p => p.PinNum == pinDesc.PinKey);
                }
                else
                {
                    RTComponent xjLinkPinsComp = GetComponent("XJLINK", "PINS");
                    if (xjLinkPinsComp == null)
                    {
                        continue;
                    }
                    uint pinNum = pinMap.PioPins[step.Pin.PioPinName].Pin.PinNum;
                    pin = xjLinkPinsComp.Pins.FirstOrDefault(p => p.PinNum == pinNum.ToString());
                }

                // A step whose pin is not found on the component is ignored.
                if (pin != null)
                {
                    pin.Net.ConstantValue = step.Value;
                    pin.Net.ConstantValueSourcePriority = Common.ConstProviderPriority.ChainTrst;
                }
            }
        }

        public void ResetTrstConstants()
        {
            foreach (KeyValuePair<string, RTNet> net in m_nets)
            {
                net.Value.ResetTrstConstants();
            }
        }

        /// <summary>
        /// Get a component by name
        /// </summary>
        /// <param name="board">board name or null for any board</param>
        /// <param name="component">name of component</param>
        /// <returns>component or null if not found</returns>
        public RTComponent GetComponent(string board, string component)
        {
            // With no board, a reference is returned only if it is unique across all boards; zero
            // or several matches give null.
            if (board == null)
            {
                // iterate through all the components if no board is specified
                List<RTComponent> complist = m_allComponents.Values.Where(c => c.Reference == component).ToList();
                if (complist.Count() == 1)
                {
                    // return component if one match found
                    return complist[0];
                }
            }
            else
            {
                m_allComponents.TryGetValue(board + "." + component, out RTComponent comp);
                if (comp != null)
                {
                    return comp;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetComponent, returns the first match even when the reference is ambiguous and
        /// reports the match count in numFound.
        /// </summary>
        public RTComponent SearchComponent(string compRef, out int numFound)
        {
            List<RTComponent> matches = AllComponents.Where(c => c.Reference == compRef).ToList();
            numFound = matches.Count;
            return matches.FirstOrDefault();
        }

        /// <summary>
        /// Get a simple net by name
        /// </summary>
        /// <param name="board">board name or null for any board</param>
        /// <param name="net">net name</param>
        /// <returns>net or null if not found</returns>
        public RTSimpleNet GetSimpleNet(string board, string net)
        {
            IEnumerable<RTBoard> boards;
            RTSimpleNet retNet;
            // An empty board name is treated like null and searches all boards.
            if (string.IsNullOrEmpty(board))
            {
                // check whether any boards in circuit
                if (m_boards.Count == 0)
                {
                    // no boards in circuit so return nothing
                    return null;
                }
                // search all the boards in circuit
                boards = m_boards.Values;
            }
            else
            {
                // specified a board name
                // try and find a board with the correct name
                if (m_boards.TryGetValue(board, out RTBoard rtBoard))
                {
                    // found a valid board
                    // search this board for the net
                    boards = new[] { rtBoard };
                }
                else
                {
                    // couldnt find a board matching the specified name
                    return null;
                }
            }

            // go through boards in search list
            retNet = null;
            // A net name found on more than one board is ambiguous and yields null, as does a name
            // found on none.
            foreach (var brd in boards)
            {
                // check whether found our net
                if (brd.Nets.TryGetValue(net, out var rtNet))
                {
                    // found the net on this board
                    if (retNet != null)
                    {
                        // found more than one matching net
                        return null;
                    }
                    retNet = rtNet;
                }
            }

            return retNet;
        }

        /// <summary>
        /// Get a net by net string
        /// </summary>
        /// <param name="board">board name or null for any board</param>
        /// <param name="net">name of net</param>
        /// <returns>net</returns>
        public RTNet GetNet(string board, string net)
        {
            // Super net keys are "board.net"; with no board the net name is used as the whole key.
            var name = string.IsNullOrEmpty(board) ? net : board + "." + net;
            if (m_nets.TryGetValue(name, out var result))
            {
                return result;
            }
            return null; 
        }

        /// <summary>
        /// Get a net link from superset of all nested nets by net string
        /// </summary>
        /// <param name="board">board name or null for any board</param>
        /// <param name="net">name of net</param>
        /// <returns>net link or null if net not found</returns>
        public RTNetLink GetNetLink(string board, string net)
        {
            // Super nets are tried first; a name that matches both a super net and a simple net
            // resolves to the super net.
            var superNet = GetNet(board, net);
            if (superNet != null)
            {
                return superNet.RTNetLink;
            }
            var simple = GetSimpleNet(board, net);
            if (simple != null)
            {
                return simple.RTNetLink;
            }
            return null;
        }

        public void AddNet(RTNet net)
        {
            m_nets.Add(net.Key, net);
        }

        public IEnumerable<RTNet> GetBiasTerminatedNets(RTNet refTermNet)
        {
            // Only reference-terminated nets may be queried; a net with none attached gives an
            // empty sequence, not null.
            if (!refTermNet.IsRefTerm)
            {
                throw new System.ArgumentException($"Net {refTermNet.DisplayName} is not a ref term net");
            }
            if (m_termRefNets.TryGetValue(refTermNet, out List<RTNet> nets))
            {
                return nets;
            }
            return Enumerable.Empty<RTNet>();
        }

        /// <summary>
        /// Display names must be unique among logic components or Add throws.
        /// </summary>
        internal void AddLogicComponent(RTComponent cpt) => m_logicComponents.Add(cpt.DisplayName, cpt);

        /// <summary>
        /// Return a RTPin from an NCPin
        /// </summary>
        /// <param name="ncPin">netclass pin</param>
        /// <returns>runtime pin</returns>
        public IActivePin GetRuntimePin(NCPin ncPin)
        {
            // get the runtime comp for the netclass component the netclass pin is part of
            RTComponent cpt = NCComponentToRTComponent(ncPin.Component);
            // get the runtime pin corresponding to the netclass pin by performing a name lookup
            IActivePin rtPin = cpt.Pins[ncPin.PinNum];
            // A missing runtime pin is reported through Trace.Assert, and null is still returned
            // when the assertion does not stop execution.
            System.Diagnostics.Trace.Assert(rtPin != null, $"Found RTPin for {ncPin.DisplayName}");
            return rtPin;
        }

        /// <summary>
        /// Gets the pin to use for displayed circuit diagram or error message for this pin.
        /// This bridges from logic pins to mcd pins so the logic pin is not displayed directly to user but instead the correct mcd pin.
        /// </summary>
        public IActivePin GetDisplayPin(IActivePin pin)
        {
            IActivePin displayPin = null;
            // Only runtime pins of a component owned by a multicore device are mapped, to the
            // owning device's pin of the same number; anything else is shown as given.
            if (pin is RTPin rtPin)
            {
                RTComponent component = rtPin.Component;
                RTComponent mcdJtagComponent = component.GetOwningMcd();
                if (mcdJtagComponent != null)
                {
                    displayPin = mcdJtagComponent.Pins[rtPin.PinNum];
                }
            }
            return displayPin ?? pin;
        }

        /// <summary>
        /// Return a RTComponent from an NCComponent
        /// </summary>
        /// <param name="comp">netclass component</param>
        /// <returns>runtime component</returns>
        public RTComponent NCComponentToRTComponent(NCComponent comp)
        {
            if (comp == null)
            {
                throw new System.ArgumentNullException(nameof(comp));
            }

            // get the runtime component corresponding to the netclass component by name look up
            m_allComponents.TryGetValue(MakeComponentKey(comp), out RTComponent rtComponent);

            // Returns null after the assertion when the component was not registered under its
            // "board.reference" key.
            System.Diagnostics.Trace.Assert(rtComponent != null, $"Found RTComponent for {comp.DisplayName}");
            return rtComponent;
        }

        /// <summary>
        /// Return the RTNet for an NCNet
        /// </summary>
        /// <param name="net">netclass net</param>
        /// <returns>runtime net</returns>
        public RTNet NCNetToRTNet(NCNetBase net)
        {
            // get the runtime net corresponding to the netclass net by name look up (.SuperNet is necessary!)
            m_nets.TryGetValue(net.SuperNet.Key, out RTNet rtNet);
            System.Diagnostics.Trace.Assert(rtNet != null, $"Found RTNet for {net.Key}");
            return rtNet;
        }

        public RTLogicBlock NCLogicBlockToRTLogicBlock(NCLogicBlock block)
        {
            m_logicBlocks.TryGetValue(block.Id, out RTLogicBlock rtBlock);
            System.Diagnostics.Trace.Assert(rtBlock != null, "Found RTLogicBlock");
            return rtBlock;
        }

        /// <summary>
        /// Find the key for the specified component
        /// </summary>
        /// <param name="ncComponent">netclass component</param>
        /// <returns>key for board and component: "board.component"</returns>
        private static string MakeComponentKey(NCComponent ncComponent)
        {
            // Example: board "B1" and reference "U3" give "B1.U3".
            return ncComponent.Board.Name + "." + ncComponent.Reference;
        }

        /// <summary>
        /// Puts each available, initialised external board into safe values, discarding any
        /// registered but unapplied changes first.
        /// </summary>
        public void CalculateExternalSafeBitstream()
        {
            foreach (var board in Boards.Where(b => b.IsExternalHardware)
                .Where(b => b.ExternalHardware.AvailableForTest && b.ExternalHardware.State != ExternalHardwareStateMachine.HardwareState.NotInitialised))
            {
                if (board.ExternalHardware.State == ExternalHardwareStateMachine.HardwareState.ChangesRegistered)
                {
                    board.ExternalHardware.DiscardChanges();
                }

                // This branch cannot be reached because NotInitialised boards are filtered out
                // above.
                if (board.ExternalHardware.State == ExternalHardwareStateMachine.HardwareState.NotInitialised)
                {
                    board.ExternalHardware.Initialise(null);
                }
                board.ExternalHardware.SetSafeValues();
            }
        }

        /// <summary>
        /// Safe values are calculated first, then preloaded where registered and applied where
        /// pending, so both stages are reached in one call.
        /// </summary>
        public void CalculateAndApplyExternalSafeBitstream()
        {
            CalculateExternalSafeBitstream();

            foreach (var board in Boards.Where(b => b.IsExternalHardware)
                .Where(b => b.ExternalHardware.AvailableForTest))
            {
                // PreloadData is expected to move the state to ChangesPending, letting the next
                // check apply it in the same pass.
                if (board.ExternalHardware.State == ExternalHardwareStateMachine.HardwareState.ChangesRegistered)
                {
                    board.ExternalHardware.PreloadData();
                }

                if (board.ExternalHardware.State == ExternalHardwareStateMachine.HardwareState.ChangesPending)
                {
                    board.ExternalHardware.ApplyChanges();
                }
            }
        }

        /// <summary>
        /// Boards in any state other than Initialised, including those with changes in progress,
        /// are left untouched.
        /// </summary>
        public void CalculateExternalSafeBitstreamOnInitialisedHardware()
        {
            foreach(var board in Boards.Where(b => b.IsExternalHardware).Where(b => b.ExternalHardware.AvailableForTest)
                        .Where(b => b.ExternalHardware.State == ExternalHardwareStateMachine.HardwareState.Initialised))
            {
                board.ExternalHardware.SetSafeValues();
            }
        }
    }

    /// <summary>
    /// Raised when the runtime circuit cannot be built
    /// </summary>
    [System.Serializable]
    public class RTCircuitSetupException : System.Exception
    {
        public RTCircuitSetupException()
        {
        }

        public RTCircuitSetupException(string message) : base(message)
        {
        }

        public RTCircuitSetupException(string message, System.Exception inner) : base(message, inner)
        {
        }

        protected RTCircuitSetupException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

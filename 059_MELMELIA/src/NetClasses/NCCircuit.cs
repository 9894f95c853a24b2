/*
 * Holds a circuit's boards, cross-board supernets, coupled nets and logic blocks, and answers
 * lookups and JTAG net queries over them. Boards are added through AddBoard, which links each one
 * back to this circuit and attaches every registered observer. Nets, components and logic blocks
 * reach the circuit's shared state through PendingLogicUpdates, GenerateNewNetId and the
 * display-name caches, and the caches are reset whenever the board collection changes. Setting
 * DoChecks to true flushes pending logic updates, runs every net and coupled-net check, then
 * reports unanalysable logic. SuspendChecks turns checking off for a scope and restores the
 * previous setting when disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ExternalHardware;
using MELMELIA.JTAG.Analysis;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// Root of the netlist model; also relays errors and warnings from its boards, supernets, logic
    /// blocks and its own faulty-logic error to attached observers.
    /// </summary>
    public class NCCircuit : IErrorAndWarningObservable
    {
        /// <summary>
        /// Initial value of MaxTruthTableRows for each new circuit.
        /// </summary>
        private const int LogicDefaultMaxTruthTableRows = 1200;

        /// <summary>
        /// Recomputed only when DoChecks is set to true, so boards added afterwards are not
        /// reflected until checks are switched on again.
        /// </summary>
        public bool AnyExternalHardware { get; private set; }
        public string DisplayName { get { return Name; } }
        public string Name { get; set; }
        public BoardCollection Boards { get; } = new BoardCollection();
        public NCSuperNetCollection SuperNets = new NCSuperNetCollection();
        public List<NCCoupledNet> CoupledNets = new List<NCCoupledNet>();
        public IList<NCLogicBlock> LogicBlocks { get { return m_logicBlocks.AsReadOnly(); } }
        public HashSet<NCLogicBlock> OversizeBlocks = new HashSet<NCLogicBlock>();
        public NCBoard XJLinkBoard
        {
            get
            {
                // Returns the first board of that type, or null when the circuit has none.
                return this.Boards.FirstOrDefault(b => b.Type == BoardType.XJLink2);
            }
        }
        public bool DoChecks
        {
            get
            {
                return m_doChecks;
            }

            // Writing true reruns the full check pass even when checks were already on; writing
            // either value is pushed down to every component on every board.
            set
            {
                m_doChecks = value;
                if (value)
                {
                    AnyExternalHardware = this.Boards.Any(b => b.IsExternalHardware);

                    // An oversize error in any block keeps the whole pending set, including blocks
                    // already updated, so they are retried on the next enable. Blocks after the
                    // failing one are not updated in this pass.
                    bool clearAllPendingLogicUpdates = true;

                    foreach (NCLogicBlock b in PendingLogicUpdates)
                    {
                        b.UpdateConnectedNodes();
                        if (b.ContainsOverSizeError)
                        {
                            clearAllPendingLogicUpdates = false;
                            break;
                        }
                    }

                    if (clearAllPendingLogicUpdates)
                    {
                        PendingLogicUpdates.Clear();
                    }

                    // The callback tests ChecksEnabled when each check runs, so a net disabled
                    // part-way through the run has its remaining checks skipped.
                    PendingChecksCollection<NCNetBase> checks = new PendingChecksCollection<NCNetBase>((net, check, state) =>
                    {
                        if (net.ChecksEnabled)
                        {
                            check.Check(state);
                        }
                    });

                    // Checks must be enabled on every net before the checks are gathered and run
                    // below, or the ChecksEnabled test in the callback would skip them.
                    foreach (NCNetBase n in AllNets)
                    {
                        n.EnableChecks();
                    }

                    foreach (NCCoupledNet n in CoupledNets)
                    {
                        n.EnableChecks();
                    }

                    checks.AddRange(AllNets, n => n.AllChecks);
                    checks.AddRange(CoupledNets, n => n.AllChecks);

                    checks.RunAllChecks();

                    // Runs after the net checks so the logic error reflects the logic blocks as
                    // they stand once the pending updates have been applied.
                    CheckLogic();
                }
                else
                {
                    // Only nets from AllNets are disabled here; coupled nets keep their current
                    // setting.
                    foreach (NCNetBase n in AllNets)
                    {
                        n.DisableChecks();
                    }
                }

                foreach (NCBoard b in Boards)
                {
                    foreach (NCComponent cpt in b.Components)
                    {
                        cpt.DoChecks = value;
                    }
                }
            }
        }

        /// <summary>
        /// Reports only the first logic block that is incomplete and belongs to no superblock. The
        /// single error slot is cleared when no such block remains, so a resolved problem
        /// disappears on the next check.
        /// </summary>
        private void CheckLogic()
        {
            NCLogicBlock faulty = null;
            foreach (NCLogicBlock lb in LogicBlocks)
            {
                if (!lb.BlockComplete && lb.SuperBlocks.Count == 0)
                {
                    faulty = lb;
                    break;
                }
            }

            if (faulty == null)
            {
                m_faultyLogicError.Value = null;
            }
            else
            {
                m_faultyLogicError.Value = new Error(ErrorCategory.Logic, $"Cannot analyse logic connected to block comprising {faulty.CompleteBlockString}\nPlease check the logic is correctly categorised.");
            }
        }

        private readonly List<NCLogicBlock> m_logicBlocks = new List<NCLogicBlock>();
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        /// <summary>
        /// Single error slot owned by CheckLogic; observers attach to it in Attach, so setting or
        /// clearing Value is how the logic error is raised or withdrawn.
        /// </summary>
        private readonly ErrorContainer m_faultyLogicError = new ErrorContainer(null);

        private bool m_doChecks = true;
        /// <summary>
        /// Blocks queued for UpdateConnectedNodes; they are drained when DoChecks is set to true.
        /// </summary>
        internal HashSet<NCLogicBlock> PendingLogicUpdates = new HashSet<NCLogicBlock>();
        /// <summary>
        /// Null means the cached answer is stale; the ShouldDisplay properties recompute it on the
        /// next read.
        /// </summary>
        private bool? m_displayBoardNamesForComponents;
        private bool? m_displayBoardNamesForNets;
        public int MaxTruthTableRows = LogicDefaultMaxTruthTableRows;
        /// <summary>
        /// When false, UpdateLogicBlocks does nothing.
        /// </summary>
        internal bool UpdateLogic = true;

        public NCCircuit()
        {
            // Any change to the board collection can change whether board names are needed to tell
            // items apart, so both cached answers are dropped.
            Boards.Changed += (_, e) => InvalidateDisplayBoardNameValue();
        }

        public NCBoard AddNewBoard(string name)
        {
            return AddBoard(new NCBoard(name));
        }

        public NCBoard AddExternalBoard(string name, BoardType type, IBoardInformation extraInfo = null)
        {
            return AddBoard(new NCBoard(name, type) { ExtraInformation = extraInfo });
        }

        /// <summary>
        /// A board with that exact reserved name is filled in by ExternalBoards before it is linked
        /// to the circuit. The back-reference and the observers are set before Boards.Add, which
        /// also triggers the display-name cache reset.
        /// </summary>
        public NCBoard AddBoard(NCBoard board)
        {
            if (board.Name == "XJLINK")
            {
                ExternalBoards.PopulateXjlink2Board(board);
            }

            board.Circuit = this;
            m_observers.AttachAllTo(board);
            Boards.Add(board);
            return board;
        }

        /// <summary>
        /// Removes the board's connections from every supernet before dropping the board, and
        /// clears its components' checks.
        /// </summary>
        public void RemoveBoard(NCBoard board)
        {
            //remove any net connections on board
            bool continueCheck = true;

            // Each pass takes the first connection found on the board, removes it, then rescans
            // from the start, because removal changes the collections being enumerated. The loop
            // ends when SuperNets is empty or a pass ends with continueCheck false.
            while (continueCheck)
            {
                NCSuperNet superNetToSearch = null;
                NCConnectionBase connectionToRemove = null;
                if (SuperNets.Count == 0)
                {
                    break;
                }
                foreach (NCSuperNet snet in SuperNets)
                {
                    foreach (NCConnectionBase connection in snet.Connectors)
                    {
                        if (connection.IsOnBoard(board))
                        {
                            continueCheck = true;
                            superNetToSearch = snet;
                            connectionToRemove = connection;
                            break;
                        }
                        else
                        {
                            continueCheck = false;
                        }
                    }
                    if (continueCheck)
                    {
                        break;
                    }
                }
                if (superNetToSearch != null && connectionToRemove != null)
                {
                    // The removal overload is chosen by the connection's concrete type; a
                    // connection of any other type is not removed.
                    if (connectionToRemove is NCConnector connectorToRemove)
                    {
                        superNetToSearch.RemoveConnector(connectorToRemove);
                    }
                    else if (connectionToRemove is NCNetConnection netConnectionToRemove)
                    {
                        superNetToSearch.RemoveConnector(netConnectionToRemove);
                    }
                }
            }

            foreach (NCComponent cpt in board.Components)
            {
                cpt.ClearAllChecks();
            }

            Boards.Remove(board);
        }

        public void RemoveAllBoards()
        {
            Boards.Clear();
        }

        public NCBoard GetBoardByName(string name)
        {
            // Null is rejected, but an empty name returns the only board when exactly one exists
            // and null otherwise. For example, with boards "A" and "B", an empty name gives null.
            Guard.AgainstNull(name, "name");
            if (string.IsNullOrEmpty(name))
            {
                //No name - check there is only one board
                return Boards.Count == 1 ? Boards.Single() : null;
            }
            return Boards[name];
        }
        /// <summary>
        /// The board is taken out and re-added so the collection's lookup by name uses the new
        /// name. The duplicate check runs first, so a clash throws before anything changes.
        /// </summary>
        public void RenameBoard(NCBoard board, string newName)
        {
            if (board.Name == newName)
            {
                return;
            }

            if (Boards.Contains(newName))
            {
                throw new ArgumentException("A board named " + newName + " already exists");
            }

            Boards.Remove(board);
            board.Name = newName;
            Boards.Add(board);
        }


        /// <summary>
        /// Use in a using block. Nesting keeps the outer setting. For example, with checks on, the
        /// outer scope saves true and the inner scope saves false, so disposing the inner leaves
        /// checks off and disposing the outer turns them back on, running the full check pass.
        /// </summary>
        public IDisposable SuspendChecks()
        {
            bool saveValue = DoChecks;
            DoChecks = false;
            return new ActionDisposable(() => DoChecks = saveValue);
        }

        private ushort m_currentNetId;

        /// <summary>
        /// Hands out the counter value and then increments it, so IDs start at 0 and run up to
        /// 65534; once the counter reaches 65535 every further request throws and that value is
        /// never issued.
        /// </summary>
        internal ushort GenerateNewNetId()
        {
            if (m_currentNetId == ushort.MaxValue)
            {
                throw new InvalidOperationException("Exceeded the maximum possible number of net IDs");
            }
            return m_currentNetId++;
        }

        /// <summary>
        /// Computed lazily and cached until InvalidateDisplayBoardNameValue clears it.
        /// </summary>
        internal bool ShouldDisplayBoardNamesForComponents
        {
            get
            {
                if (!m_displayBoardNamesForComponents.HasValue)
                {
                    m_displayBoardNamesForComponents = CalculateShouldDisplayBoardNamesForComponents();
                }
                return m_displayBoardNamesForComponents.Value;
            }
        }

        internal bool ShouldDisplayBoardNamesForNets
        {
            get
            {
                if (!m_displayBoardNamesForNets.HasValue)
                {
                    m_displayBoardNamesForNets = CalculateShouldDisplayBoardNamesForNets();
                }
                return m_displayBoardNamesForNets.Value;
            }
        }

        /// <summary>
        /// Board names are needed when there is more than one normal board. With at most one normal
        /// board they are needed only if there is one normal board and at least one external or
        /// test-fixture board that repeats one of its component references. For example, R1 on the
        /// normal board and R1 on a fixture gives true.
        /// </summary>
        private bool CalculateShouldDisplayBoardNamesForComponents()
        {
            var interestingBoards = Boards.Where(b => b.Type == BoardType.Normal);
            if (interestingBoards.Count() > 1)
            {
                return true;
            }
            // A board counts as extra if its type has any bit in ExternalMask set, or is exactly
            // TestFixture.
            var extraBoards = Boards.Where(b =>
                (b.Type & BoardType.ExternalMask) != 0 || b.Type == BoardType.TestFixture);
            if (!interestingBoards.Any() || !extraBoards.Any())
            {
                return false;
            }
            //Check for duplicate component names.      
            IEnumerable<string> interestingRefs = interestingBoards.Single().Components.Select(c => c.Reference);

            IEnumerable<string> extraRefs = extraBoards.SelectMany(b => b.Components).Select(c => c.Reference);
            return extraRefs.Intersect(interestingRefs).Any();
        }

        /// <summary>
        /// Unlike components, nets get board names only when there is more than one normal board.
        /// </summary>
        private bool CalculateShouldDisplayBoardNamesForNets()
        {
            var interestingBoards = Boards.Where(b => b.Type == BoardType.Normal);
            return interestingBoards.Count() > 1;
        }

        internal void InvalidateDisplayBoardNameValue()
        {
            m_displayBoardNamesForComponents = null;
            m_displayBoardNamesForNets = null;
        }

        /// <summary>
        /// With a null board every board is searched. nFound counts the matches, and the component
        /// returned is the one from the last board that matched. With a board given, nFound is 0 or
        /// 1.
        /// </summary>
        public NCComponent SearchComponent(NCBoard board, string compRef, out int nFound)
        {
            NCComponent foundComponent = null;
            nFound = 0;
            if (board == null)
            {
                foreach (NCBoard b in Boards)
                {
                    NCComponent cpt = b.GetComponent(compRef);
                    if (cpt != null)
                    {
                        foundComponent = cpt;
                        nFound++;
                    }
                }
            }
            else
            {
                foundComponent = board.GetComponent(compRef);
                if (foundComponent != null)
                {
                    nFound = 1;
                }
            }
            return foundComponent;
        }

        /// <summary>
        /// Search for net using board name and net in string form
        /// </summary>
        /// <param name="boardString">Specified board name</param>
        /// <param name="netString">Specified net name</param>
        /// <param name="ncNetBase">The net base containing net</param>
        public bool SearchNet(string boardString, string netString, out NCNetBase ncNetBase)
        {
            ncNetBase = null;
            if (string.IsNullOrEmpty(netString))
            {
                return false;
            }

            List<NCNetBase> foundNets = new List<NCNetBase>();
            // A supernet can only be found by name when no board is given; a named board restricts
            // the search to that board's own nets.
            bool matchingBoards = !string.IsNullOrEmpty(boardString);
            if (!matchingBoards)
            {
                //Board string not set, check for supernets
                foreach (NCSuperNet ncSuperNet in SuperNets)
                {
                    if (ncSuperNet.Name == netString)
                    {
                        ncNetBase = ncSuperNet;
                        return true;
                    }
                }
            }

            foreach (NCBoard board in Boards.Where(b => !matchingBoards || b.Name == boardString))
            {
                NCNet net = board.Nets[netString];

                if (net != null)
                {
                    // With a board name the first match is returned at once. Without one a net
                    // name found on several boards is ambiguous and ends in false below.
                    if (matchingBoards)
                    {
                        ncNetBase = net;
                        return true;
                    }
                    foundNets.Add(net);
                }
            }

            // For example, "GND" present on two boards and given no board name yields false with
            // ncNetBase left null.
            if (foundNets.Count == 1)
            {
                ncNetBase = foundNets[0];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Search for component by name using board name and component in string form
        /// </summary>
        /// <param name="board">Board name in string form</param>
        /// <param name="component">Component name in string form</param>
        /// <param name="ncComponent">The component found</param>
        /// <returns>True when component found, false otherwise</returns>
        public bool SearchComponent(string board, string component, out NCComponent ncComponent)
        {
            ncComponent = null;

            if (string.IsNullOrEmpty(component))
            {
                return false;
            }
            NCBoard searchBoard = null;
            // A named board that does not exist fails outright rather than widening to all boards.
            if (!string.IsNullOrEmpty(board))
            {
                searchBoard = Boards[board];
                if (searchBoard == null)
                {
                    return false;
                }
            }

            ncComponent = SearchComponent(searchBoard, component, out int nFound);
            // Without a board, a reference found on more than one board counts as not found, so
            // callers never get an arbitrary one of several matches.
            if (nFound != 1)
            {
                ncComponent = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Search for pin by name using board name, component name and pin name
        /// </summary>
        /// <param name="boardString">Board name in string form</param>
        /// <param name="componentString">Component name in string form</param>
        /// <param name="pinString">Pin name in string form</param>
        /// <param name="ncPin">Pin found</param>
        /// <returns>True when pin found, false otherwise</returns>
        public bool SearchPin(string boardString, string componentString, string pinString, out NCPin ncPin)
        {
            ncPin = null;

            if (string.IsNullOrEmpty(componentString) || string.IsNullOrEmpty(pinString))
            {
                return false;
            }

            if (!SearchComponent(boardString, componentString, out NCComponent ncComponent))
            {
                return false;
            }

            // Relies on SearchComponent having returned exactly one component, so ncComponent is
            // non-null here.
            ncPin = ncComponent.Pins[pinString];
            return ncPin != null;
        }

        /// <summary>
        /// The incoming value of maxNoOfDrivers is ignored and reset to 0. Nets whose ConstantValue
        /// is Input are skipped. Categorised nets are returned only if they are power/ground with a
        /// JTAG-connected pin, and they do not count toward maxNoOfDrivers.
        /// </summary>
        public List<NCNetBase> GetJtagNets(ref int maxNoOfDrivers)
        {
            List<NCNetBase> nets = new List<NCNetBase>();
            maxNoOfDrivers = 0;
            foreach (NCNetBase net in AllNets)
            {
                if (net.ConstantValue != DriveValue.Input)
                {
                    // A pin is JTAG-connected when it has any of the ScanCellI, ScanCellO or
                    // ScanCellI_AC cells.
                    bool hasJtagConnectedPin = net.AllConnectedPins.Any(pin => pin.ScanCellI != null || pin.ScanCellO != null || pin.ScanCellI_AC != null);
                    if (net.IsCategorised)
                    {
                        if (hasJtagConnectedPin && net.IsPowerGround)
                        {
                            nets.Add(net);
                        }
                    }
                    else if (hasJtagConnectedPin)
                    {
                        nets.Add(net);

                        // A pin counts as a driver when it, or failing that its grouped pin, has
                        // an output cell whose control cell is absent or controls at most one pin.
                        // For example, pin A with an output cell and no control cell, pin B whose
                        // control cell controls four pins, and pin C with no cells but a grouped
                        // pin under a one-pin control cell give 2 drivers.
                        int noOfDrivers = 0;
                        foreach (NCPin pin in net.AllConnectedPins)
                        {
                            if (pin.ScanCellO != null)
                            {
                                if ((pin.ScanCellC == null) || (pin.ScanCellC.ControlledPins.Count <= 1))
                                {
                                    noOfDrivers++;
                                }
                            }
                            else if (pin.GroupedPin?.ScanCellO != null)
                            {
                                if ((pin.GroupedPin.ScanCellC == null) || (pin.GroupedPin.ScanCellC.ControlledPins.Count <= 1))
                                {
                                    noOfDrivers++;
                                }
                            }
                        }

                        if (noOfDrivers > maxNoOfDrivers)
                        {
                            maxNoOfDrivers = noOfDrivers;
                        }
                    }
                }
            }
            return nets;
        }

        /// <summary>
        /// Same selection and driver count as GetJtagNets, but each net belonging to a coupled net
        /// is replaced by the coupled net itself, so the coupled pair is reported and counted as
        /// one entry.
        /// </summary>
        public List<NCNetBase> GetJtagDot6Nets(ref int maxNoOfDrivers)
        {
            List<NCNetBase> nets = new List<NCNetBase>();
            maxNoOfDrivers = 0;
            List<NCNetBase> nonDotSixNets = new List<NCNetBase>();

            foreach (NCNetBase net in AllNets)
            {
                if (net.CoupledNet == null)
                {
                    nonDotSixNets.Add(net);
                }
            }

            foreach (NCCoupledNet coupledNet in CoupledNets)
            {
                nonDotSixNets.Add(coupledNet);
            }

            foreach (NCNetBase net in nonDotSixNets)
            {
                if (net.ConstantValue != DriveValue.Input)
                {
                    bool hasJtagConnectedPin = net.AllConnectedPins.Any(pin => pin.ScanCellI != null || pin.ScanCellO != null || pin.ScanCellI_AC != null);
                    if (net.IsCategorised)
                    {
                        if (hasJtagConnectedPin && net.IsPowerGround)
                        {
                            nets.Add(net);
                        }
                    }
                    else if (hasJtagConnectedPin)
                    {
                        nets.Add(net);

                        int noOfDrivers = 0;
                        foreach (NCPin pin in net.AllConnectedPins)
                        {
                            if (pin.ScanCellO != null)
                            {
                                if ((pin.ScanCellC == null) || (pin.ScanCellC.ControlledPins.Count <= 1))
                                {
                                    noOfDrivers++;
                                }
                            }
                            else if (pin.GroupedPin?.ScanCellO != null)
                            {
                                if ((pin.GroupedPin.ScanCellC == null) || (pin.GroupedPin.ScanCellC.ControlledPins.Count <= 1))
                                {
                                    noOfDrivers++;
                                }
                            }
                        }

                        if (noOfDrivers > maxNoOfDrivers)
                        {
                            maxNoOfDrivers = noOfDrivers;
                        }
                    }
                }
            }
            return nets;
        }

        /// <summary>
        /// Evaluated afresh on every enumeration. Board nets merged into a supernet are left out,
        /// since their SuperNet is not themselves, and the supernets are appended once each, so
        /// every electrical net appears once.
        /// </summary>
        public IEnumerable<NCNetBase> AllNets
        {
            get
            {
                var boardNets = Boards
                    .SelectMany(b => b.Nets)
                    .Where(n => n.SuperNet == n).Cast<NCNetBase>();// exclude internal supernet member nets

                return boardNets.Concat(SuperNets);
            }
        }

        /// <summary>
        /// The route list is both the starting point and the set of pins not to revisit. On success
        /// its last pin is dropped and the found pins appended in its place; on failure the list is
        /// unchanged. An empty list throws.
        /// </summary>
        public static bool FindRoute(List<NCPin> route, NCPin finalPin)
        {
            if (route.Count == 0)
                throw new ArgumentException("At least one pin must be specified in route");
            List<NCPin> newPins = FindRoute(route.Last(), finalPin, route);
            if (newPins.Count > 0)
            {
                route.RemoveAt(route.Count - 1);
                route.AddRange(newPins);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The observer is also stored in m_observers so that boards and logic blocks added later
        /// get it. The other attachments happen even when the add reports false, and the return
        /// value reflects only that add.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            bool didAttach = m_observers.Add(observer);
            m_faultyLogicError.Attach(observer);
            foreach (var board in Boards)
            {
                board.Attach(observer);
            }
            SuperNets.Attach(observer);
            return didAttach;
        }

        /// <summary>
        /// The graph alternates between pins and nets, and only pins are kept, so a path pin, net,
        /// pin becomes two pins.
        /// </summary>
        private static List<NCPin> FindRoute(NCPin startPin, NCPin finalPin, IEnumerable<NCPin> visited)
        {
            var graph = new CircuitGraph<object>(GetGraphConnectedObjects);
            return graph.FindRoute(startPin, finalPin, visited).OfType<NCPin>().ToList();
        }

        /// <summary>
        /// Get objects connected to the specified object in the graph used by FindRoute
        /// When a net is passed in, the pins connected to it are returned.
        /// </summary>
        /// <param name="obj">Net or NCPin</param>
        private static IEnumerable<object> GetGraphConnectedObjects(object obj)
        {
            if (obj is NCNet net)
            {
                foreach (NCPin pin in net.DirectlyConnectedPins)
                {
                    yield return pin;
                }
            }
            else if (obj is NCPin pin)
            {
                yield return pin.Net;

                // Crossing from a component's TDI to its TDO lets a route pass through the device
                // along its scan chain.
                if (pin == pin.Component.TapPin[NCPinType.TDI])
                {
                    yield return pin.Component.TapPin[NCPinType.TDO];
                }

                // Board-to-board connectors inside a supernet link a pin directly to its partner
                // pin on the other side.
                if (pin.Net.SuperNet is NCSuperNet snet)
                {
                    foreach (NCConnectionBase connection in snet.Connectors)
                    {
                        if (connection is NCConnector connector && connector.Contains(pin))
                        {
                            yield return connector.OtherPin(pin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The new block receives every observer already registered through Attach.
        /// </summary>
        internal void AddLogicBlock(NCLogicBlock b)
        {
            m_logicBlocks.Add(b);
            m_observers.AttachAllTo(b);
        }

        /// <summary>
        /// A removed block is also dropped from EnDirMergeLogicBlocks so that list keeps no stale
        /// entries.
        /// </summary>
        internal void RemoveLogicBlock(NCLogicBlock b)
        {
            m_logicBlocks.Remove(b);
            if (EnDirMergeLogicBlocks.Contains(b))
            {
                EnDirMergeLogicBlocks.Remove(b);
            }
        }

        internal void UpdateLogicBlocks()
        {
            if (UpdateLogic)
            {
                //unfortunately we can't just use a foreach loop as multiple blocks may get
                //destroyed leading to the list of logic blocks changing while
                //we are still enumerating it.
                List<NCLogicBlock> blocksToCheck = new List<NCLogicBlock>(LogicBlocks);
                foreach (NCLogicBlock b in blocksToCheck)
                {
                    if (b.NeedsDestroying)
                    {
                        b.Destroy();
                    }
                }

                blocksToCheck = new List<NCLogicBlock>(LogicBlocks);
                foreach (NCLogicBlock b in blocksToCheck)
                {
                    // Blocks with no nodes are skipped and keep their NeedsRecheck flag. A block
                    // flagged for both recheck and update has UpdateConnectedNodes run in both
                    // passes.
                    if (b.NeedsRecheck && b.Nodes.Count > 0)
                    {
                        b.ResetAndCheckTTForShortedNodes();
                        b.UpdateConnectedNodes();
                        b.NeedsRecheck = false;
                    }
                }

                blocksToCheck = new List<NCLogicBlock>(LogicBlocks);
                foreach (NCLogicBlock b in blocksToCheck)
                {
                    if (b.NeedsUpdate)
                    {
                        b.UpdateConnectedNodes();
                        b.NeedsUpdate = false;
                    }
                }
            }
        }

        internal List<NCLogicBlock> EnDirMergeLogicBlocks = new List<NCLogicBlock>();

        /// <summary>
        /// A don't-touch standalone net counts as 1. A don't-touch supernet counts only its member
        /// nets with UnderlyingDontTouch set, so a supernet of three members with two such members
        /// adds 2, and one with none adds 0.
        /// </summary>
        public int DontTouchNetCount
        {
            get
            {
                int count = 0;
                foreach (NCNetBase net in AllNets)
                {
                    if (net.DontTouch)
                    {
                        if (net is NCSuperNet snet)
                        {
                            count += snet.MemberNets.Count(n => n.UnderlyingDontTouch);
                        }
                        else
                        {
                            count += 1;
                        }
                    }
                }
                return count;
            }
        }
    }

    public static class NCComponentExtensions
    {
        /// <summary>
        /// Only components whose type is still Invalid can need categorising. Such a component
        /// needs it if it is reachable over JTAG or externally, or is an uncategorised pull
        /// resistor on a TAP net or on a net with a compliance pin.
        /// </summary>
        public static bool IsCategorisationRequired(this NCComponent cpt)
        {
            if (cpt.ComponentType != NCCompType.Invalid)
            {
                return false;
            }
            return cpt.IsJtagAccessible
                   || cpt.IsExternallyAccessible
                   || cpt.IsUncategorisedPullResistorOnTapNet()
                   || cpt.IsUncategorisedPullResistorOnNetWithCompliancePin();
        }

        public static int CountPinsInNetlist(this NCComponent cpt) => cpt.Pins.CountInNetlist;
    }
}

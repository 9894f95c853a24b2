/*
 * Holds a test project's boards, external hardware, inter-board connections, JTAG chain, variants,
 * tests and runner settings, and keeps the NCCircuit's board list matching the project's boards.
 * The DoChecks flag gates most resolution: turning it on pushes the flag to the circuit and every
 * board, then checks the chain and the inter-board connections, and most Resolve/Detach helpers
 * below do their work only while it is set. Adding a board runs in order: reject a duplicate file
 * or name, link the board to the project and its observers, find or create its circuit board,
 * resolve it, then register its logic files and variant data. Removal runs the reverse inside a
 * ProjectUpdater scope. Compatibility versions are collected by walking every feature in use, and
 * that walk also refreshes each subchain's external-hardware subset flag.
 */
#nullable enable

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.Extensions;
using MELMELIA.CommonCS;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.ProjectClasses.Writing;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses.Hardware;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Several members are IProject members, and the base class supplies the file, Io, errors,
    /// include-file events and observers (m_observers) used throughout.
    /// </summary>
    public class Project : PreambleBase, IProject
    {
        public const string CustomGlobalsFileName = "CustomGlobals.xje";

        /// <summary>
        /// Replaced only through PDDFiles, whose setter attaches the current observers to the new
        /// collection.
        /// </summary>
        private PDDFileCollection m_pddFiles = new PDDFileCollection();
        /// <summary>
        /// Replaced only through LibraryFiles; unlike PDDFiles, the setter attaches no observers.
        /// </summary>
        private IncludedLibraryFileCollection m_libraryFiles = new IncludedLibraryFileCollection();

        /// <summary>
        /// Project-owned boards keyed by board name; after a rename, RenameBoard calls RefreshKeys
        /// so lookups by the new name work.
        /// </summary>
        private readonly CaselessStringKeyCollection<Board> m_boards = new CaselessStringKeyCollection<Board>();
        /// <summary>
        /// External hardware boards; CheckBoardName also searches this collection, so a board and
        /// an external board cannot share a name.
        /// </summary>
        private readonly StringKeyCollection<ExternalBoard> m_externalBoards = new StringKeyCollection<ExternalBoard>();
        /// <summary>
        /// Project-wide variants in insertion order; each one maps board names to per-board variant
        /// data.
        /// </summary>
        private readonly List<Variant> m_variants = new List<Variant>();

        /// <summary>
        /// Only connections that are not held by a single board; intra-board connections live in
        /// each Board's own list.
        /// </summary>
        private readonly ConnectionList m_connectionList = new ConnectionList(false);
        /// <summary>
        /// Starts with no test groups and is replaced through the TestList setter, which detaches
        /// the old list first.
        /// </summary>
        private TestList m_testList = new TestList(Array.Empty<RunnerTestGroup>());
        /// <summary>
        /// Never null: the TestFunctions setter turns a null value into a fresh NullTestFunctions.
        /// </summary>
        private ITestFunctions m_testFunctions = new NullTestFunctions();

        /// <summary>
        /// Makes sure Files is disposed at most once, even if Dispose is called repeatedly.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Number of generated board names so far; it grows even when the generated name is later
        /// rejected.
        /// </summary>
        private int m_unnamedBoardCount;
        /// <summary>
        /// Built once in the constructor and kept for the project's lifetime; boards and
        /// connections detach from it and re-resolve against it, but it is never replaced.
        /// </summary>
        private readonly ChainDescription m_jtagChain;
        /// <summary>
        /// Null until ConnectionTest is first read or set.
        /// </summary>
        private ConnTestParams? m_connectionTestParams;

        /// <summary>
        /// Assigned only through the RunnerConfig property so the change handlers are always
        /// subscribed to the current instance.
        /// </summary>
        private RunnerConfig m_runnerConfig;
        /// <summary>
        /// Optional; null means no board initialisation test, and the resolve and detach helpers
        /// then do nothing.
        /// </summary>
        private RunnerTestGroup? m_boardInitTest;

        /// <summary>
        /// Backing field for DoChecks, read directly by the test resolve/detach helpers.
        /// </summary>
        private bool m_doChecks;
        /// <summary>
        /// True only while the DoChecks setter runs; the finally block resets it even when a check
        /// throws.
        /// </summary>
        private bool m_inDoChecks;

        /// <summary>
        /// Uses an IO context rooted at "." and a fresh empty circuit.
        /// </summary>
        public Project(string filename)
            : this(new BaseIoContext("."), new NCCircuit(), filename)
        {
        }

        /// <summary>
        /// Same as the main constructor with a fresh empty circuit.
        /// </summary>
        public Project(RootIoContext ioContext, string filename, bool addErrors = true)
            : this(ioContext, new NCCircuit(), filename, addErrors)
        {
        }

        /// <summary>
        /// The base class receives the project file that ioContext creates for filename, typed as a
        /// project file.
        /// </summary>
        public Project(RootIoContext ioContext, NCCircuit circuit, string filename, bool addErrors = true)
            : base(ioContext, ioContext.CreateFile(filename, MelmeliaFileType.ProjectFile))
        {
            Guard.AgainstNull(ioContext, nameof(ioContext));
            Guard.AgainstNull(filename, nameof(filename));

            // NCCircuit is still unassigned at this point, so the overridden Name setter only sets
            // the base name here.
            Name = "New Project";
            NCCircuit = circuit ?? throw new ArgumentNullException(nameof(circuit));
            LDDFiles = new LDDFileCollection();

            // m_runnerConfig is still null, so the setter skips the detach step and only
            // subscribes and resolves.
            RunnerConfig = new RunnerConfig();

            // CodeErrors.AutoAdd is seeded from addErrors.
            CodeErrors.AutoAdd = addErrors;
            // The file collection starts with the project's own file.
            Files = new ProjectFileCollection(this) { FileName };
            DeviceFiles = new DeviceFileCollection(this);
            // The chain starts with a Safe pin mapping.
            m_jtagChain = new ChainDescription(this, PinmapFactory.Create(PinMappingType.Safe, false));

            BusIndex = new PinBusIndex();

            // Created before any observer can be attached, so Attach from here on hands observers
            // to the tracker.
            ProjectTracker = new ProjectTracker(this);
            RevisionDeviceRefTracker = new DeviceReferenceTracker();

            // Subscribed in the constructor so every later switch of DoChecks to true also makes
            // the bus index scavenge.
            DoChecksChanged += (enabled) =>
            {
                if (enabled) BusIndex.Scavenge();
            };
        }

        /// <summary>
        /// The base class is disposed on every call, while Files is disposed only on the first call
        /// that is also a managed dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!m_disposed)
            {
                if (disposing)
                    Files.Dispose();
                m_disposed = true;
            }
        }

        /// <summary>
        /// Does nothing while DoChecks is false, so adding connections during a bulk load skips
        /// chain checks until checks are turned back on.
        /// </summary>
        internal void CheckJTAGChain()
        {
            if (DoChecks)
                m_jtagChain.CheckAll();
        }

        /// <summary>
        /// Checks only inter-board connections; board-level connections are checked when each
        /// board's DoChecks is set.
        /// </summary>
        private void CheckConnections()
        {
            if (!DoChecks)
                return;

            foreach (var cnxn in m_connectionList)
                cnxn.Check();
        }

        /// <summary>
        /// The caller owns the returned object and should dispose it, as the using blocks in this
        /// class do.
        /// </summary>
        public IDisposable GetUpdater()
        {
            return new ProjectUpdater(this);
        }
        
        public ProjectTracker ProjectTracker { get; }
        
        public DeviceReferenceTracker RevisionDeviceRefTracker { get; }
        
        public bool InitialLoad { get; set; }

        /// <summary>
        /// Renames the circuit too, but only once NCCircuit has been assigned.
        /// </summary>
        public override string Name
        {
            set
            {
                if (NCCircuit != null)
                    NCCircuit.Name = value;
                base.Name = value;
            }
        }

        /// <summary>
        /// Never empty, because the project-file enumeration always begins with Base, so Max has a
        /// value; reading this also updates the subchains' external-hardware subset flags.
        /// </summary>
        public ProjectCompatVersion CircuitCompatVersion
            => EnumerateProjectFileCompatVersionInfo().Max(v => v.CompatVersion);

        /// <summary>
        /// The full enumeration starts with the project-file items, so it is never empty and Max
        /// always has a value.
        /// </summary>
        public System.Version MinCompatibleMelmeliaVersion
            => EnumerateCompatVersionInfo().Select(i => i.CompatVersion.Version).Max();

        public ProjectCompatVersion RecordedCompatVersion { get; set; } = ProjectCompatVersion.Base;
        public ExternalApiCollection ExternalApis { get; } = new ExternalApiCollection();
        public List<string> DeselectedRootProfiles { get; } = new List<string>();
        public IReadOnlyList<string> DeselectedProfiles { get; set; } = new List<string>();

        /// <summary>
        /// Cast back to RootIoContext because every constructor passes one to the base class.
        /// </summary>
        public RootIoContext Io
        {
            get => (RootIoContext)base.Io;
            set => base.Io = value;
        }

        public DeviceFileCollection DeviceFiles { get; }

        public IEnumerable<IConnectionListItem> InterBoardConnections => m_connectionList;

        /// <summary>
        /// Lazy: each board's device connections come first, then the inter-board ConnectDevices,
        /// read at the moment of enumeration.
        /// </summary>
        public IEnumerable<ConnectDevices> AllDeviceToDeviceConnections
        {
            get
            {
                foreach (var brd in m_boards)
                {
                    foreach (var cnxn in brd.DeviceConnections)
                    {
                        yield return cnxn;
                    }
                }

                foreach (var cnxn in InterBoardConnections.OfType<ConnectDevices>())
                {
                    yield return cnxn;
                }
            }
        }

        /// <summary>
        /// Null is rejected with ArgumentNullException, and the current observers are attached to
        /// the new collection.
        /// </summary>
        public PDDFileCollection PDDFiles
        {
            get => m_pddFiles;
            set
            {
                m_pddFiles = value ?? throw new ArgumentNullException();
                m_observers.AttachAllTo(m_pddFiles);
            }
        }

        public LDDFileCollection LDDFiles { get; }
        /// <summary>
        /// Null is rejected; no observers are attached to the new collection.
        /// </summary>
        public IncludedLibraryFileCollection LibraryFiles
        {
            get => m_libraryFiles;
            set => m_libraryFiles = value ?? throw new ArgumentNullException();
        }

        public IChainDescription Chain => m_jtagChain;

        /// <summary>
        /// Reading creates default parameters on first use, so the getter never returns null; the
        /// setter rejects null through Guard.
        /// </summary>
        public ConnTestParams ConnectionTest
        {
            get => m_connectionTestParams ??= new ConnTestParams();
            set => m_connectionTestParams = Guard.AgainstNull(value, nameof(value));
        }

        /// <summary>
        /// Set once in the constructor; boards are added to and removed from it as project boards
        /// come and go.
        /// </summary>
        public NCCircuit NCCircuit { get; }

        /// <summary>
        /// The order matters: the flag reaches the circuit and every board first, so
        /// device-to-device connections are resolved before the chain and inter-board connections
        /// are checked.
        /// </summary>
        public bool DoChecks
        {
            get => m_doChecks;
            set
            {
                m_inDoChecks = true;
                try
                {
                    m_doChecks = value;
                    // Propagated on every set, including false, so disabling checks also turns
                    // them off in the circuit and boards.
                    NCCircuit.DoChecks = value;
                    foreach (var b in Boards)
                        b.DoChecks = value;

                    if (value)
                    {
                        CheckJTAGChain();

                        // Resolve cross-board connections now that we have linked boards and resolved
                        // all device-to-device connections
                        CheckConnections();
                    }
                    // Raised for both true and false, after the checks, while m_inDoChecks is
                    // still true.
                    DoChecksChanged?.Invoke(value);
                }
                finally
                {
                    m_inDoChecks = false;
                }
            }
        }

        public ProjectFileCollection Files { get; }

        /// <summary>
        /// Raises XJEaseCodeChanged on every set, even when the same instance is assigned again.
        /// </summary>
        public ITestFunctions TestFunctions
        {
            get => m_testFunctions;
            set
            {
                m_testFunctions = value ?? new NullTestFunctions();
                XJEaseCodeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when the compiled XJEase code, and so the test functions it provides, is replaced.</summary>
        public event EventHandler XJEaseCodeChanged;

        public IPinBusIndex BusIndex { get; }

        /// <summary>
        /// Wrapped read-only; use AddVariant and RemoveVariant to change the list.
        /// </summary>
        public IEnumerable<Variant> Variants => m_variants.AsReadOnly();

        #region Events
        /// <summary>
        /// Fired when a board is added to the project.
        /// </summary>
        public event EventHandler<BoardEventArgs> BoardAdded;

        /// <summary>
        /// Fired when a board is removed from the project.
        /// </summary>
        public event EventHandler<BoardEventArgs> BoardRemoved;

        /// <summary>
        /// Fired when external hardware is added
        /// </summary>
        public event EventHandler<ValueEventArgs<ExternalBoard>> ExternalBoardAdded;

        /// <summary>
        /// Fired when external hardware is removed
        /// </summary>
        public event EventHandler<ValueEventArgs<ExternalBoard>> ExternalBoardRemoved;

        /// <summary>
        /// Raised by OnDeviceFileAssigned after the file has been added to DeviceFiles.
        /// </summary>
        public event Action<DeviceFile>? DeviceFileAssigned;
        public event Action<DeviceFile>? DeviceFileUnassigned;

        /// <summary>
        /// Raised by OnTestDeviceAssignedToDeviceFile.
        /// </summary>
        public event Action<TestDevice>? TestDeviceAssignedToDeviceFile;
        public event Action<TestDevice>? TestDeviceUnAssignedFromDeviceFile;

        /// <summary>
        /// Raised by OnPinMapChanged.
        /// </summary>
        public event Action<Project>? PinMapChanged;
        /// <summary>
        /// Raised at the end of the DoChecks setter with the new value.
        /// </summary>
        public event Action<bool>? DoChecksChanged;

        #endregion

        /// <summary>
        /// Read-only view; boards change only through AddBoard, RemoveBoard and RenameBoard.
        /// </summary>
        public ReadOnlyStringKeyCollection<Board> Boards => m_boards.AsReadOnly();
        public ReadOnlyStringKeyCollection<ExternalBoard> ExternalBoards => m_externalBoards.AsReadOnly();

        /// <summary>
        /// Returns null at runtime when the project has no boards, despite the non-nullable type.
        /// </summary>
        public Board FirstBoard => m_boards.FirstOrDefault()!;

        /// <summary>
        /// The old list is detached before the swap, so its errors and warnings leave CodeErrors
        /// before the new list's are added.
        /// </summary>
        public TestList TestList
        {
            get => m_testList;
            set
            {
                DetachTestList();
                m_testList = Guard.AgainstNull(value, nameof(value));
                ResolveTestList();
            }
        }

        /// <summary>
        /// Null is allowed and clears the test; the detach and resolve helpers skip a null test.
        /// </summary>
        public RunnerTestGroup? BoardInitialisationTest
        {
            get => m_boardInitTest;
            set
            {
                DetachBoardInitialisationTest();
                m_boardInitTest = value;
                ResolveBoardInitialisationTest();
            }
        }

        /// <summary>
        /// Comes from the current TestFunctions, so with the default NullTestFunctions it is
        /// whatever that object reports.
        /// </summary>
        public IEnumerable<RunnerTestFunction> AllRunnerTestFunctions => m_testFunctions.AvailableTestFunctions;

        /// <summary>
        /// Gets or sets the test running parameters.
        /// </summary>
        public RunnerConfig RunnerConfig
        {
            get => m_runnerConfig;
            // The old config is detached and unsubscribed first, so its errors leave CodeErrors
            // and its events stop re-resolving the project.
            set
            {
                if (m_runnerConfig != null)
                {
                    DetachRunnerConfig();
                    m_runnerConfig.PropertyChanged -= RunnerConfig_PropertyChanged;
                    m_runnerConfig.RuntimeChanged -= RunnerConfig_RuntimeChanged;
                }

                // Null is rejected before subscribing, and the new config is resolved straight
                // away (only if DoChecks is set).
                m_runnerConfig = Guard.AgainstNull(value, nameof(value));
                m_runnerConfig.PropertyChanged += RunnerConfig_PropertyChanged;
                m_runnerConfig.RuntimeChanged += RunnerConfig_RuntimeChanged;
                ResolveRunnerConfig();
            }
        }

        /// <summary>
        /// Lazy flattening over current boards; the result changes if boards are added during
        /// enumeration.
        /// </summary>
        public IEnumerable<TestDevice> TestDevices => m_boards.SelectMany(b => b.TestDevices);
        public IEnumerable<JtagDeviceBase> JtagDevices => m_boards.SelectMany(b => b.JtagDevices);
        /// <summary>
        /// Only each board's LogicDevices; variant logic devices are reached separately through
        /// GetRootAndVariantLogicDevices.
        /// </summary>
        public IEnumerable<LogicDevice> LogicDevices
        {
            get
            {
                foreach (var brd in m_boards)
                {
                    foreach (var dev in brd.LogicDevices)
                    {
                        yield return dev;
                    }
                }
            }
        }

        /// <summary>
        /// Set to true by InvalidateRefsForRevision, which never resets it.
        /// </summary>
        public bool UnderRevision { get; set; }

        /// <summary>
        /// Detaches all inter-board connections and board items that refer to the <see cref="JtagDeviceBase"/> instance <paramref name="jd"/>.
        /// </summary>
        public void DetachAllRelatedToJtagDevice(JtagDeviceBase jd)
        {
            //Remove all connections that refer to this device
            foreach (var cnxn in this.InterBoardConnections)
            {
                // A device is matched by both reference and board name, and only on resolved ends;
                // the else-if makes sure each connection is detached at most once even when both
                // ends match.
                if (cnxn is ConnectDevices)
                {
                    ConnectDevices cd = cnxn as ConnectDevices;
                    if (cd.DeviceFrom.Resolved && cd.DeviceFrom.Reference == jd.Reference
                        && cd.DeviceFrom.BoardName == jd.Board.Name)
                    {
                        // Detached connections stay in m_connectionList unresolved, which lets
                        // ResolveAllRelatedToJtagDevice resolve them again later.
                        cd.Detach();
                    }
                    else if (cd.DeviceTo.Resolved && cd.DeviceTo.Reference == jd.Reference
                        && cd.DeviceTo.BoardName == jd.Board.Name)
                    {
                        cd.Detach();
                    }
                }
                else if (cnxn is ConnectPins)
                {
                    // Pin connections are matched through the device that owns each pin, with the
                    // same rules as device connections.
                    ConnectPins cp = cnxn as ConnectPins;
                    if (cp.PinFrom.Device.Resolved && cp.PinFrom.Device.Reference == jd.Reference
                        && cp.PinFrom.Device.BoardName == jd.Board.Name)
                    {
                        cp.Detach();
                    }
                    else if (cp.PinTo.Device.Resolved && cp.PinTo.Device.Reference == jd.Reference
                        && cp.PinTo.Device.BoardName == jd.Board.Name)
                    {
                        cp.Detach();
                    }
                }
            }

            //Detach the jd's boards
            foreach (var brd in Boards)
            {
                // Boards are matched by name, so only the board that holds jd has its items
                // detached.
                if (brd.Name == jd.Board.Name)
                {
                    brd.DetachAllRelatedToJtagDevice(jd);
                }
            }

        }

        /// <summary>
        /// Resolves project to match <see cref="JtagDeviceBase"/> instance <paramref name="jd"/>.
        /// </summary>
        public void ResolveAllRelatedToJtagDevice(JtagDeviceBase jd)
        {
            //Reattach all connections that were reffered to this device
            var context = new ConnectorResolveContext(this, null);
            // Every unresolved inter-board connection is retried in one mass-connect scope, not
            // only those that referred to jd.
            using (context.StartMassConnect())
            {
                foreach (var cnxn in InterBoardConnections.Where(cnxn => !cnxn.Resolved))
                {
                    cnxn.Resolve(context);
                }
            }

            //Reattach the underlying NC reference in the board of the relevant device
            var brd = Boards.FirstOrDefault(b => b.Name == jd.Board.Name);
            // Only the board with jd's board name is resolved; nothing happens if no board has
            // that name.
            brd?.ResolveAllRelatedToJtagDevice(jd);

            //Resolve the overarching scan chain
            m_jtagChain.Resolve();

            // Re-resolves the test list, runner config and board initialisation test, but only
            // while DoChecks is set.
            ResolveRunnerTests();
        }

        /// <summary>
        /// Adds a board to the project.
        /// </summary>
        /// <remarks>
        /// Connections to devices not loaded onto the board are not resolved.
        /// </remarks>
        /// <param name="b">The board to add.</param>
        public Error? AddBoard(Board b)
        {
            // Logic files are resolved by default.
            return AddBoard(b, resolveLogic: true);
        }

        /// <summary>
        /// Adds a board to the project.
        /// </summary>
        /// <remarks>
        /// Connections to devices not loaded onto the board are not resolved.
        /// </remarks>
        /// <param name="b">The board to add.</param>
        /// <param name="resolveLogic">Whether to resolve the attached Logic file.</param>
        public Error? AddBoard(Board b, bool resolveLogic)
        {
            // The duplicate-file check compares full paths and returns before any state changes;
            // boards without a file name are skipped on both sides.
            if (!string.IsNullOrEmpty(b.Filename))
            {
                var filefullpath = Io.GetFullPath(b.Filename.ProjectFileName);
                foreach (var brd in Boards)
                {
                    if (!string.IsNullOrEmpty(brd.Filename))
                    {
                        var fullpath = Io.GetFullPath(brd.Filename.ProjectFileName);
                        if (PathUtils.PathsEqual(filefullpath, fullpath))
                            return new Error(b.Location, $"Cannot have two boards referencing the same file, \"{b.Filename}\".");
                    }
                }
            }
            // A generated name is given before the name check, but it can still collide with a
            // board that already uses that name, in which case the next check rejects it.
            if (string.IsNullOrEmpty(b.Name))
                b.RenameBoard(GetNewBoardName());

            // Rejects the reserved XJLINK name and any name already used by a board or external
            // board.
            Error? err = CheckBoardName(b);
            if (err != null)
                return err;

            // Set only after every rejection above, so a rejected board keeps its previous
            // Project.
            b.Project = this;

            m_observers.AttachAllTo(b);

            // Reuses a circuit board with the same name if there is one, otherwise creates one.
            AddNCBoard(b, false);

            // The flag is passed straight on as the argument of ResolveBoard.
            if (resolveLogic)
            {
                b.ResolveBoard(true);
            }
            else
            {
                b.ResolveBoard(false);
            }
            // Functional tests are copied once the board is resolved, and the board joins the
            // collection just before BoardAdded, so handlers can find it in Boards.
            b.CopyFuncTestsToNCBoard();
            m_boards.Add(b);

            BoardAdded?.Invoke(this, new BoardEventArgs(b));

            // Root and variant logic files are registered; AddLogicFile keeps a single LDD entry
            // per key.
            foreach (var logicDevice in b.GetRootAndVariantLogicDevices())
            {
                AddLogicFile(logicDevice.LDDFile);
            }
            // Each project variant gets data for this board: the board's own variant with the same
            // name (culture-invariant, ignoring case) is reused as is, otherwise an empty variant
            // is built from a cloned BOM and the board's schematics.
            foreach (var variant in Variants)
            {
                if (!variant.BoardData.ContainsKey(b.Name))
                {
                    var existingBoardVariant = b.Variants.FirstOrDefault(v => string.Equals(v.VariantName, variant.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (existingBoardVariant != null)
                    {
                        // if a board already exists containing a variant with a name that's in use
                        // copy it because we don't know how it's different, if it is different
                        variant.AddBoardData(b.Name, existingBoardVariant);
                    }
                    else
                    {
                        // The BOM is cloned so the new variant's BOM edits don't change the
                        // board's base BOM object.
                        var bomInfo = b.BomInfo.Clone();
                        var newBoardVariant = new BoardVariantData(variant.Name, bomInfo, b.Schematics);
                        variant.AddBoardData(b.Name, newBoardVariant);
                        b.AddVariantData(newBoardVariant);
                    }
                }
            }

            // Null means the board was added.
            return null;
        }

        /// <summary>
        /// Removes a board and any connections to it from the project.
        /// </summary>
        /// <param name="name">Name of the board to remove.</param>
        public void RemoveBoard(string name, out List<IConnectionListItem>? interBrdCnxnsRemoved)
        {
            // An unknown name removes nothing and sets interBrdCnxnsRemoved to null rather than an
            // empty list.
            if (m_boards.TryGetValue(name, out Board? b))
                RemoveBoard(b, out interBrdCnxnsRemoved);
            else
                interBrdCnxnsRemoved = null;
        }

        /// <summary>
        /// Removes a board and any connections to it from the project.
        /// </summary>
        /// <param name="board">Board to remove.</param>
        public void RemoveBoard(Board board, out List<IConnectionListItem>? interBrdCnxnsRemoved)
        {
            // Swaps in the project's own instance with the same name, so an equal-named copy
            // removes the real board; a board whose circuit board is not in the circuit throws.
            board = Boards.FirstOrDefault(bd => bd.Name == board.Name) ?? board;
            if (!NCCircuit.Boards.Contains(board.NCBoard))
                throw new ArgumentException("Board is not part of the project");

            // The returned list holds every inter-board connection that touched the board, so
            // callers can restore them.
            interBrdCnxnsRemoved = new List<IConnectionListItem>();

            // Collected before removal starts, because RemoveConnections below changes
            // m_connectionList.
            foreach (var cnxn in m_connectionList)
            {
                if (cnxn.IsOnBoard(board))
                {
                    interBrdCnxnsRemoved.Add(cnxn);
                }
            }

            // All removal steps run inside one ProjectUpdater scope.
            using (new ProjectUpdater(this))
            {
                // Remove connections to other boards
                RemoveConnections(interBrdCnxnsRemoved);

                var pullConnections = new List<IConnectionListItem>();
                var otherConnections = new List<IConnectionListItem>();
                // We detach pull connections first, as we must detach the corresponding pulldown connections
                // before detaching the relevant PDDs.
                foreach (var cnxn in board.IntraBoardConnections)
                {
                    var isPullConnection = false;
                    if (cnxn is ConnectPDD pdd && pdd.HasPullConnection)
                    {
                        pullConnections.Add(cnxn);
                        isPullConnection = true;
                    }

                    if (!isPullConnection)
                    {
                        otherConnections.Add(cnxn);
                    }
                }

                // Pull connections go first, as the comment above explains, then all other
                // intra-board connections.
                foreach (var conn in pullConnections)
                    conn.Detach();

                foreach (var cnxn in otherConnections)
                {
                    cnxn.Detach();
                }

                // Variant data for this board is dropped from each project variant with a matching
                // name, ignoring case.
                foreach (var variant in board.Variants)
                {
                    var global = Variants.FirstOrDefault(v => string.Equals(v.Name, variant.VariantName, StringComparison.InvariantCultureIgnoreCase));
                    global?.RemoveBoardData(board.Name);
                }

                // Logic files associated with the board are removed once the board is gone, so its
                // own devices no longer count as references
                var boardLogicDevices = board.GetRootAndVariantLogicDevices().ToList();

                // Remove NC reference
                board.DetachBoard();
                // The board leaves the circuit and the collection only after DetachBoard, so its
                // items are released while the circuit still holds it.
                NCCircuit.RemoveBoard(board.NCBoard);
                m_boards.Remove(board);

                // Each logic file is dropped only if no remaining board device and no variant
                // still uses it.
                foreach (var ld in boardLogicDevices)
                    RemoveLogicFileIfNotReferenced(ld.LDDFile);

                // Raised inside the updater scope, before the chain is re-resolved and while
                // board.Project still points here.
                BoardRemoved?.Invoke(this, new BoardEventArgs(board));
            }

            // The chain is resolved again after the board is gone so it stops pointing at that
            // board's devices.
            m_jtagChain.Resolve();

            // Cleared last, so BoardRemoved handlers still see the board's project.
            board.Project = null;
        }

        /// <summary>
        /// Renames a board in the project and any references to it.
        /// </summary>
        /// <remarks>
        /// No renaming will take place if a board with the <paramref name="oldName"/> cannot be found.
        /// Board with <paramref name="newName"/> must not exist.
        /// </remarks>
        /// <param name="oldName">Name of the board to change.</param>
        /// <param name="newName">New name the board will use.</param>
        public void RenameBoard(string oldName, string newName)
        {
            // An unknown oldName does nothing, and newName is not checked against other boards
            // here.
            if (m_boards.TryGetValue(oldName, out Board board))
            {
                RenameBoard(board, newName);
            }
        }

        /// <summary>
        /// Renames a board owned by this project and all references to it.
        ///
        /// This function should only be used when dealing with a board that is resolved against this project.
        /// </summary>
        /// <remarks>
        /// A board with name <paramref name="newName"/> must not exist.
        /// </remarks>
        /// <param name="brd">Board to rename.</param>
        /// <param name="newName">New name to use.</param>
        public void RenameBoard(Board brd, string newName)
        {
            // The old name is captured before renaming because every later step searches for it.
            string oldName = brd.Name;
            brd.RenameBoard(newName);

            // Changes board name key in the Board and DeviceFile collections
            m_boards.RefreshKeys();
            // Collections keyed by board name are re-keyed, otherwise lookups by the new name
            // fail.
            DeviceFiles.RefreshKeys();

            // Update inter board connections
            foreach (var cnxn in InterBoardConnections)
            {
                // Each inter-board connection replaces oldName with newName in its own references.
                cnxn.RenameBoard(oldName, newName);
            }

            // Update tests
            foreach (var tg in TestList)
            {
                // Every function of every test group is renamed too.
                foreach (var test in tg.Functions)
                    test.RenameBoard(oldName, newName);
            }

            // Update jtag chain
            foreach (var port in Chain.TdiPins)
            {
                // Null port entries in the TDI and TDO lists are skipped.
                if (port != null)
                {
                    if (port.Pin.Device.BoardName == oldName)
                        port.Pin.Device.RenameBoard(newName);
                }
            }

            foreach (var port in Chain.TdoPins)
            {
                if (port != null)
                {
                    if (port.Pin.Device.BoardName == oldName)
                        port.Pin.Device.RenameBoard(newName);
                }
            }

            // Subchains rename their own board references.
            foreach (var sc in Chain.Subchains)
            {
                sc.RenameBoard(oldName, newName);
            }

            // Detach followed by Resolve rebuilds the chain's links under the new names.
            Chain.Detach();
            Chain.Resolve();

            // Update varitants
            foreach (var variant in Variants)
            {
                // Variants re-key their per-board data under the new name.
                variant.RenameBoard(oldName, newName);
            }
        }
        /// <summary>
        /// Add external board to the project
        /// </summary>
        public Error? AddExternalBoard(ExternalBoard board, bool loadFromFile)
        {
            // Project is set before Resolve; on an error the board is not added to the circuit or
            // collection, but its Project stays set.
            board.Project = this;
            Error? err = board.Resolve(loadFromFile);

            if (err == null)
            {
                AddNCBoard(board, true);
                m_observers.AttachAllTo(board);
                // Read before this board is added, so the new board copies the flags of the first
                // existing external board of the same type, if there is one.
                var settings = GetExternalHardwareConfigSettings();
                if (settings.ContainsKey(board.Type))
                {
                    board.SetEnable(settings[board.Type].Enabled);
                    board.SetUseInConnTest(settings[board.Type].UseInConnTest);
                    board.SetAllowSettingsOverride(settings[board.Type].AllowSettingsOverride);
                    board.SetShowDebugOutput(settings[board.Type].ShowDebugOutput);
                }
                // Added to the collection only after the circuit board exists and observers are
                // attached.
                m_externalBoards.Add(board);

                // Attach all inter board connections to the external board.
                board.MakeInterBoardConnections();

                // Raised only on success; a failed Resolve raises nothing and returns its error.
                ExternalBoardAdded?.Invoke(this, ValueEventArgs.Create(board));
            }

            return err;
        }

        /// <summary>
        /// Remove external board from the project
        /// </summary>
        public void RemoveExternalBoard(ExternalBoard board)
        {
            // The project's own instance with the same name is used, so an equal-named copy also
            // works.
            board = ExternalBoards.FirstOrDefault(bd => bd.Name == board.Name) ?? board;
            //Remove external board from the connectors
            List<IConnectionListItem> connectorsToDetach = new List<IConnectionListItem>();
            // Pin, device and ICT-net connections that touch the external board are collected
            // first, then removed together.
            foreach (var item in m_connectionList)
            {
                if ((item is ConnectPins cnxn && cnxn.IsOnExternalBoard(board)) ||
                    (item is ConnectDevices && (item as ConnectDevices).IsOnExternalBoard(board)))
                {
                    connectorsToDetach.Add(item);
                }
                else if (item is IctNetConnection && (item as IctNetConnection).IsOnExternalBoard(board)) 
                {
                    connectorsToDetach.Add(item);
                }
            }

            // RemoveConnections opens its own updater inside this one.
            using (new ProjectUpdater(this))
            {
                // Remove connections to other boards
                RemoveConnections(connectorsToDetach);

            }

            // The board is detached only after every connection to it has been removed.
            board.Detach();

            // See if we can find this board in the list of UUT boards and clear any external hw info set in the board.
            if (!string.IsNullOrEmpty(board.UutBoardName))
            {
                this.Boards[board.UutBoardName].NCBoard.RemoveExternalHwInfo();
            }

            // Only a board that got a circuit board is removed from the circuit.
            if (board.NCBoard != null)
                NCCircuit.RemoveBoard(board.NCBoard);

            m_externalBoards.Remove(board);
            board.Project = null;


            // Raised after the board has left the collection and its Project is cleared.
            ExternalBoardRemoved?.Invoke(this, ValueEventArgs.Create(board));
        }

        /// <summary>
        /// One entry per board type, taken from the first board of that type; for example, if two
        /// boards of one type are enabled and then disabled, Enabled is true.
        /// </summary>
        public Dictionary<BoardType, ExternalBoardConfig> GetExternalHardwareConfigSettings()
        {
            Dictionary<BoardType, ExternalBoardConfig> result = new Dictionary<BoardType, ExternalBoardConfig>();
            foreach (var hdw in m_externalBoards)
            {
                if (!result.ContainsKey(hdw.Type))
                {
                    result.Add(hdw.Type, new ExternalBoardConfig() { UseInConnTest = hdw.UseInConnTest, Enabled = hdw.Enabled, AllowSettingsOverride = hdw.AllowSettingsOverride, ShowDebugOutput = hdw.ShowDebugOutput });
                }
            }
            return result;
        }

        /// <summary>
        /// The reserved check ignores case, so "xjlink" is rejected too; names of boards and
        /// external boards share one namespace.
        /// </summary>
        private Error? CheckBoardName(IBoard board)
        {
            if (string.Equals(board.Name, "XJLINK", StringComparison.InvariantCultureIgnoreCase))
                return new Error(board.Location, $"Cannot have a board with the name XJLINK");

            if (m_boards.ContainsKey(board.Name) || m_externalBoards.ContainsKey(board.Name))
                return new Error(board.Location, $"Cannot have two boards with the same name ({board.Name}).");

            return null;
        }

        /// <summary>
        /// Gives "unnamed", then "unnamed1", "unnamed2" and so on; the counter never goes back,
        /// even after removals.
        /// </summary>
        private string GetNewBoardName()
        {
            var name = "unnamed";
            if (m_unnamedBoardCount != 0)
                name += m_unnamedBoardCount.ToString();
            ++m_unnamedBoardCount;
            return name;
        }

        /// <summary>
        /// Three cases: no circuit board yet, so reuse the circuit's board with that name or create
        /// one (external or normal); a circuit board not yet in the circuit, so add it; otherwise
        /// nothing.
        /// </summary>
        private void AddNCBoard(IBoard b, bool isExternal)
        {
            if (b.NCBoard == null)
            {
                NCBoard? nb = NCCircuit.Boards[b.Name];
                if (nb == null)
                {
                    if (isExternal)
                    {
                        b.NCBoard = NCCircuit.AddExternalBoard(b.Name, b.Type, null);
                    }
                    else
                    {
                        b.NCBoard = NCCircuit.AddNewBoard(b.Name);
                    }
                }
                else
                {
                    b.NCBoard = nb;
                }
            }
            else if (!NCCircuit.Boards.Contains(b.NCBoard))
            {
                NCCircuit.AddBoard(b.NCBoard);
            }
        }

        /// <summary>
        /// No resolve context is passed, so the board or inter-board path builds its own if needed.
        /// </summary>
        public Error? AddConnection(string? boardName, IConnectionListItem cnxn)
            => AddConnection(boardName, cnxn, null);

        /// <summary>
        /// Routing order: an unknown board name fails first, then intra-board connections go to a
        /// board, and everything else goes into the inter-board list.
        /// </summary>
        private Error? AddConnection(string? boardName, IConnectionListItem cnxn, ConnectorResolveContext? context)
        {
            if (boardName != null && !Boards.ContainsKey(boardName))
            {
                var msg = FormattableMessage.Construct($"Cannot add connection ", cnxn.ErrorDisplay(true), $" as board {boardName} cannot be found");
                return new Error(cnxn.Location, msg);
            }

            if (cnxn.IsIntraBoardCnxn)
            {
                if (boardName == null)
                {
                    // Without a board name, the first board the connection lies on takes it, with
                    // a context for that board's circuit board if none was given.
                    Board? b = Boards.FirstOrDefault(b => cnxn.IsOnBoard(b));
                    if (b != null)
                        return b.AddConnection(cnxn, context ?? new ConnectorResolveContext(this, b.NCBoard));

                    // Pin and device connections whose board is not in the project fall back to
                    // the inter-board list instead of failing.
                    if (cnxn is ConnectPins || cnxn is ConnectDevices)
                    {
                        return AddInterBoardCnxn(cnxn, context);
                    }
                    else
                    {
                        FormattableString msgParts;
                        // PDD connections give an error that names the board when the reference
                        // has one.
                        if (cnxn is ConnectPDD cnxnPdd)
                        {
                            if (cnxnPdd.Reference.BoardName != null)
                                msgParts = $"Cannot add component {cnxnPdd.Reference.BoardName}.{cnxnPdd.Reference.Reference} as board {cnxnPdd.Reference.BoardName} cannot be found";
                            else
                                msgParts = $"Cannot add component {cnxnPdd.Reference.Reference} as cannot determine which board it is on";
                        }
                        else
                        {
                            // Any other intra-board type throws instead of returning an error.
                            throw new NotSupportedException("Unknown connection type");
                        }

                        return new Error(cnxn.Location, msgParts);
                    }
                }
                else
                {
                    // The named board is known to exist from the first check; the context may be
                    // null here.
                    return Boards[boardName].AddConnection(cnxn, context);
                }
            }

            return AddInterBoardCnxn(cnxn, context);
        }

        /// <summary>
        /// A duplicate that was previously saved and has the same Enabled state is accepted
        /// silently and returns null; any other duplicate is an error.
        /// </summary>
        private Error? AddInterBoardCnxn(IConnectionListItem cnxn, ConnectorResolveContext? context)
        {
            if (m_connectionList.Contains(cnxn))
            {
                if (cnxn.PreviouslySaved)
                {
                    // Found by equality, because Contains matched an equal connection that may be
                    // a different object.
                    var prevCnxn = m_connectionList.First(c => c.Equals(cnxn));

                    if (prevCnxn.Enabled == cnxn.Enabled)
                        return null;
                }
                var msg = FormattableMessage.Construct($"Cannot add connection ", cnxn.ErrorDisplay(true), $" as it already exists in the project");
                return new Error(cnxn.Location, msg);
            }

            // Added before resolving, so the connection is in the list whatever Resolve does.
            m_connectionList.Add(cnxn);

            m_observers.AttachAllTo(cnxn);

            // An XJLink2 connection makes sure the XJLINK external board exists; an error from
            // that is returned at the end, but the connection stays added.
            var err = CheckAddXJLinkBoard(cnxn);

            // Only resolve the new connection
            context ??= new ConnectorResolveContext(this, null);
            // Only the new connection is resolved, using the caller's context when one is given.
            cnxn.Resolve(context);

            // The chain is checked only when DoChecks is set.
            CheckJTAGChain();

            AddConnectionFiles(cnxn);

            return err;
        }

        /// <summary>
        /// Adds an inter-board connection to the project.
        /// </summary>
        /// <remarks>
        /// Intra-board connections are forwarded to <see cref="Board.AddConnection(IConnectionListItem)"/>.
        /// If the connection references devices not on either of the boards
        /// it is forwarded to the connection list shared between these boards.
        /// </remarks>
        public Error? AddConnection(IConnectionListItem cnxn)
        {
            // A context with no board is created here, unlike the two-argument overload, which
            // passes none.
            var context = new ConnectorResolveContext(this, null);
            return AddConnection(null, cnxn, context);
        }

        /// <summary>
        /// A missing or null board name gives a context with no circuit board; every connection is
        /// marked with previouslySaved, and one failure does not stop the rest.
        /// </summary>
        public IEnumerable<Error> AddConnections(IEnumerable<IConnectionListItem> cnxns, string? boardName = null, bool previouslySaved = false)
        {
            Boards.TryGetValue(boardName ?? "", out Board? board);
            var context = new ConnectorResolveContext(this, board?.NCBoard);
            // All connections resolve inside one mass-connect scope.
            using (context.StartMassConnect())
            {
                var errors = new List<Error>();
                foreach (IConnectionListItem cnxn in cnxns)
                {
                    cnxn.PreviouslySaved = previouslySaved;
                    var err = AddConnection(boardName, cnxn, context);
                    if (err != null)
                        errors.Add(err);
                }
                // The scope is disposed on return, so mass connect has ended before the caller
                // reads the errors.
                return errors;
            }
        }

        /// <summary>
        /// Intra-board connections go to the first board they are on; all others are looked up by
        /// equality in the inter-board list.
        /// </summary>
        public void RemoveConnections(IEnumerable<IConnectionListItem> cnxns)
        {
            using (new ProjectUpdater(this))
            {
                foreach (var cnxn in cnxns)
                {
                    bool isIntraBoardCnxn = false;
                    if (cnxn.IsIntraBoardCnxn)
                    {
                        foreach (var b in Boards)
                        {
                            if (cnxn.IsOnBoard(b))
                            {
                                b.RemoveConnection(cnxn);
                                // Marked so the inter-board search below is skipped.
                                isIntraBoardCnxn = true;
                                break;
                            }
                        }
                    }

                    if (!isIntraBoardCnxn)
                    {
                        // Use equality to locate cnxn object to avoid resolution differences failing
                        // equality test
                        foreach (var c in m_connectionList)
                        {
                            if (c.Equals(cnxn))
                            {
                                // Only the first equal entry is removed, and the break stops the
                                // loop right after the list is changed during enumeration.
                                m_connectionList.Remove(c);
                                c.Detach();
                                // Removing the last XJLink2 connection also removes the XJLINK
                                // external board.
                                CheckRemoveXJLinkBoard();

                                RemoveConnectionFiles(cnxn);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The device reference's board name picks the board that removes it.
        /// </summary>
        public bool RemoveConnection(DeviceRef devref)
        {
            return Boards[devref.BoardName].RemoveConnection(devref);
        }

        /// <summary>
        /// True as soon as any board uses the file.
        /// </summary>
        public bool UsingPDDFile(PDDFile file)
        {
            foreach (Board b in Boards)
            {
                if (b.UsingPDDFile(file))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The file is always offered to Files, but the LDD is added only when its key is not
        /// already there.
        /// </summary>
        public void AddLogicFile(LDDFile ldd)
        {
            Files.Add(ldd.File);
            if (!LDDFiles.ContainsKey(ldd.Key))
                LDDFiles.Add(ldd);
        }

        public bool RemoveLogicFileIfNotReferenced(LDDFile ldd)
        {
            // Short-circuit order: a device holding this exact LDD instance or any variant
            // variation that refers to it keeps the file, and only then is it removed.
            return !LogicDevices.Any(d => ReferenceEquals(d.LDDFile, ldd)) && !IsLogicFileUsedInVariant(ldd) && RemoveLogicFile(ldd);
        }

        private bool IsLogicFileUsedInVariant(LDDFile file)
        {
            // Walks each variant's per-board logic device variations and compares their LDD files
            // with Equals.
            return Variants.Any(v => v.BoardData.Any(bd => bd.Value.Variations.LogicDeviceVariations.Any(variation => variation.Device.LDDFile.Equals(file))));
        }

        private bool RemoveLogicFile(LDDFile ldd)
        {
            // The file is removed from Files before the check, even when the LDD collection does
            // not hold it.
            Files.Remove(ldd.File);
            var removed = LDDFiles.ContainsKey(ldd.File.ProjectFileName);
            if (removed)
            {
                LDDFiles.Remove(ldd);
            }
            // True only when the LDD collection had the file's project name as a key.
            return removed;
        }

        /// <summary>
        /// Swaps out the specified LDD file for <paramref name="ldd"/> in the LDD File
        /// collection and all boards in the project.
        /// </summary>
        public void ReplaceLogicFile(LDDFile ldd, string key)
        {
            // Nothing changes unless the LDD was registered; it is then registered again and every
            // board swaps the entry for key.
            if (RemoveLogicFile(ldd))
            {
                AddLogicFile(ldd);

                foreach (Board b in Boards)
                {
                    b.ReplaceLogicFile(ldd, key);
                }
            }
        }

        /// <summary>
        /// Only PDD connections bring a file; the PDD file's name is added to Files.
        /// </summary>
        internal void AddConnectionFiles(IConnectionListItem cnxn)
        {
            if (cnxn is ConnectPDD cpdd)
                Files.Add(cpdd.PDDFile.Filename);
        }

        /// <summary>
        /// Removes the file name that AddConnectionFiles added for a PDD connection.
        /// </summary>
        internal void RemoveConnectionFiles(IConnectionListItem cnxn)
        {
            if (cnxn is ConnectPDD cpdd)
                Files.Remove(cpdd.PDDFile.Filename);
        }

        private Error? CheckAddXJLinkBoard(IConnectionListItem cnxn)
        {
            // Only XJLink2 connections create the board, and only when no external board has the
            // key "XJLINK".
            if (cnxn.IsXJLink2Connection())
            {
                try
                {
                    if (!m_externalBoards.ContainsKey("XJLINK"))
                    {
                        var xjlink2 = ExternalBoard.Create(BoardType.XJLINK2, null);
                        
                        // No file is loaded; any resolve error is passed back to
                        // AddInterBoardCnxn.
                        return AddExternalBoard(xjlink2, false);
                    }
                }
                catch (PluginLoadException e)
                {
                    // Plugin load failures become an error instead of an exception.
                    return new Error((Exception) e);
                }
            }
            return null;
        }

        private void CheckRemoveXJLinkBoard()
        {
            // Checked after each removal; the XJLINK board goes once no inter-board connection is
            // an XJLink2 one.
            var noMoreXjlinkCnxns = !m_connectionList.Any(x => x.IsXJLink2Connection());
            if (noMoreXjlinkCnxns && m_externalBoards.ContainsKey("XJLINK"))
            {
                RemoveExternalBoard(m_externalBoards["XJLINK"]);
            }
        }

        public void AddVariant(Variant variant)
        {
            // A variant added twice is not guarded against here.
            m_variants.Add(variant);
            foreach (var board in Boards)
            {
                foreach (var boardVariant in board.Variants)
                {
                    // Matches board variants by name with ordinal case-insensitive comparison.
                    if (string.Equals(boardVariant.VariantName, variant.Name, StringComparison.OrdinalIgnoreCase))
                        variant.AddBoardData(board.Name, boardVariant);
                }

                // Boards with no matching variant get an empty one with default BOM parameters and
                // no schematics.
                if (!variant.BoardData.ContainsKey(board.Name))
                {
                    var data = new BoardVariantData(variant.Name, new BomParameters(), Enumerable.Empty<SchematicFile>());
                    variant.AddBoardData(board.Name, data);
                    board.AddVariantData(data);
                }
            }

            // Every board entry in the variant's data is then pushed to its board; names with no
            // board are skipped by the null-conditional.
            foreach ((string boardName, BoardVariantData variantData) in variant.BoardData)
            {
                Boards[boardName]?.AddVariantData(variantData);
            }
        }

        public void RemoveVariant(Variant variant)
        {
            // Each board with data in the variant loses that data; boards no longer present are
            // skipped.
            m_variants.Remove(variant);
            foreach (var (boardName, boardData) in variant.BoardData)
            {
                Boards[boardName]?.RemoveVariantData(boardData);
            }
        }

        /// <summary>
        /// Re-resolution order: the named boards, then the chain, tests, inter-board connections,
        /// and finally the revision tracker and key refresh; unknown names are skipped.
        /// </summary>
        public void InvalidateRefsForRevision(IEnumerable<string> boardsToRevise)
        {
            UnderRevision = true;

            var boardsUnderRevision = new List<Board>();
            foreach (var name in boardsToRevise)
            {
                if (Boards.TryGetValue(name, out var brd))
                {
                    boardsUnderRevision.Add(brd);
                    // Each board is detached and resolved again with logic files.
                    brd.DetachBoard();
                    brd.ResolveBoard(true);
                }
            }

            m_jtagChain.Detach();
            m_jtagChain.Resolve();

            // Unlike ResolveTestList, this runs whether or not DoChecks is set.
            TestList.Detach();
            TestList.Resolve(this);

            var context = new ConnectorResolveContext(this, null);
            using (context.StartMassConnect())
            {
                // Every inter-board connection is detached and resolved again within one
                // mass-connect scope.
                foreach (var cnxn in m_connectionList)
                {
                    cnxn.Detach();
                    cnxn.Resolve(context);
                }
            }

            // Device refs of manual devices on the revised boards are passed as the active set.
            var activeDeviceRefs = boardsUnderRevision
                .SelectMany(b => b.ManualDevices
                    .Select(md => md.ToDescriptor().ToDeviceRef()));
            RevisionDeviceRefTracker.InvalidateBoards(this, boardsToRevise, new HashSet<DeviceRef>(activeDeviceRefs));

            // Keys are refreshed after re-resolution, for the project list and for each revised
            // board's connections.
            m_connectionList.RefreshKeys();
            foreach (var b in boardsUnderRevision)
            {
                b.RefreshConnectionKeys();
            }
        }
        #region Tests

        /// <summary>
        /// Each Resolve helper adds an object's errors to CodeErrors and each Detach removes them,
        /// so they run in detach-then-resolve pairs; with DoChecks off nothing happens here.
        /// </summary>
        public void ResolveRunnerTests()
        {
            if (m_doChecks)
            {
                DetachTestList();
                ResolveTestList();

                DetachRunnerConfig();
                ResolveRunnerConfig();

                DetachBoardInitialisationTest();
                ResolveBoardInitialisationTest();
            }
        }

        public void ResolveExternalFunctionCalls()
        {
            ResolveRunnerTests();
        }

        private void ResolveTestList()
        {
            // Resolution needs DoChecks, but errors and warnings are added either way, matching
            // what DetachTestList removes.
            if (m_doChecks)
                m_testList.Resolve(this);

            CodeErrors.AddRange(m_testList.Errors);
            CodeErrors.AddRange(m_testList.Warnings);
        }

        private void DetachTestList()
        {
            // Errors are removed before the list is detached, so stale entries don't stay in
            // CodeErrors.
            CodeErrors.Remove(m_testList.Errors);
            CodeErrors.Remove(m_testList.Warnings);
            if (m_doChecks)
                m_testList.Detach();
        }

        private void ResolveRunnerConfig()
        {
            // Only the errors are shown for the runner config; it has no warnings step.
            if (m_doChecks)
                m_runnerConfig.Resolve(this);

            CodeErrors.AddRange(m_runnerConfig.Errors);
        }

        private void DetachRunnerConfig()
        {
            CodeErrors.Remove(m_runnerConfig.Errors);
            if (m_doChecks)
                m_runnerConfig.Detach();
        }

        private void ResolveBoardInitialisationTest()
        {
            // A null test adds nothing.
            if (m_boardInitTest == null)
                return;

            if (m_doChecks)
                m_boardInitTest.Resolve(this);

            CodeErrors.AddRange(m_boardInitTest.Errors);
        }

        private void DetachBoardInitialisationTest()
        {
            if (m_boardInitTest == null)
                return;

            CodeErrors.Remove(m_boardInitTest.Errors);
            if (m_doChecks)
                m_boardInitTest.Detach();
        }

        /// <summary>
        /// Both config events re-run the detach/resolve pair, so CodeErrors follows each change.
        /// </summary>
        void RunnerConfig_PropertyChanged(object sender, EventArgs e)
        {
            ReResolveRunnerConfig();
        }

        void RunnerConfig_RuntimeChanged(object sender, EventArgs e)
        {
            ReResolveRunnerConfig();
        }

        /// <summary>
        /// Detach runs first so the config's old errors are not left in CodeErrors.
        /// </summary>
        private void ReResolveRunnerConfig()
        {
            DetachRunnerConfig();
            ResolveRunnerConfig();
        }
        #endregion

        #region File events

        /// <summary>
        /// Include-file changes refresh Files and re-resolve the runner tests, which takes effect
        /// only with DoChecks set.
        /// </summary>
        protected override void OnIncludeFileAdded(MelmeliaFile file)
        {
            base.OnIncludeFileAdded(file);
            Files.Add(file);
            ResolveExternalFunctionCalls();
        }

        protected override void OnIncludeFileRemoved(MelmeliaFile file)
        {
            base.OnIncludeFileRemoved(file);
            Files.Remove(file);
            ResolveExternalFunctionCalls();
        }

        protected override void OnIncludeFileReordered(object sender, EventArgs e)
        {
            base.OnIncludeFileReordered(sender, e);
            // Order can change which functions are found, so tests are resolved again.
            ResolveExternalFunctionCalls();
        }

        #endregion

        #region Notification method

        protected internal void OnTestDeviceAssignedToDeviceFile(TestDevice dev)
        {
            TestDeviceAssignedToDeviceFile?.Invoke(dev);
        }

        protected internal void OnTestDeviceUnAssignedFromDeviceFile(TestDevice dev)
        {
            TestDeviceUnAssignedFromDeviceFile?.Invoke(dev);
        }

        /// <summary>
        /// The device file is added to DeviceFiles before the event, so handlers see it there.
        /// </summary>
        protected internal void OnDeviceFileAssigned(DeviceFile df)
        {
            DeviceFiles.Add(df);
            DeviceFileAssigned?.Invoke(df);
        }

        protected internal void OnDeviceFileUnassigned(DeviceFile df)
        {
            // Removed before the event, so handlers no longer find it in DeviceFiles.
            DeviceFiles.Remove(df);
            DeviceFileUnassigned?.Invoke(df);
        }

        protected internal void OnPinMapChanged()
        {
            PinMapChanged?.Invoke(this);
        }

        #endregion

        /// <summary>
        /// Writes the project file to the disk.
        /// </summary>
        /// <param name="directory">Directory to write project file to.</param>
        public void Write(string directory, bool trimTrailingWhitespace = false)
        {
            // Writes under the project file's current name.
            Write(directory, FileName.FileName, trimTrailingWhitespace);
        }

        /// <summary>
        /// Writes the project file to the disk.
        /// </summary>
        /// <param name="directory">Directory to write project file to.</param>
        /// <param name="filename">Name to write file as in the directory.</param>
        public void Write(string directory, string filename, bool trimTrailingWhitespace = false)
        {
            // Subchain subset flags are refreshed first so the writer sees current values.
            UpdateSubchainsExternalHardwareSubset();

            CircuitFileWriter writer = new CircuitFileWriter(this);

            writer.Write(directory, filename, trimTrailingWhitespace);
        }

        /// <summary>
        /// Base comes first, so the result is never empty; boards without their own file count here
        /// because they are stored in the project file.
        /// </summary>
        private IEnumerable<CompatVersionInfo<ProjectCompatVersion>> EnumerateProjectFileCompatVersionInfo()
        {
            yield return ProjectCompatVersion.Base.ToInfo();

            foreach (var brd in m_boards.Where(b => b.Filename == null))
            {
                foreach (var i in brd.EnumerateCompatVersionsInfo())
                    yield return i;
            }

            foreach (var i in m_externalBoards.SelectMany(b => b.CompatVersionInfo))
                yield return i;

            // The ConnectionTest getter creates default parameters when none exist, so its items
            // are always listed.
            if (ConnectionTest != null)
            {
                foreach (var i in ConnectionTest.CompatVersionsInfo)
                {
                    yield return i;
                }
            }

            // XJLink2 mapping counts only for a built-in mapping that has no pin map file name.
            if (Chain.PinMapping != null
                && Chain.PinMapping.CompatVersion >= PinmapCompatVersion.XJLink2Mapping
                && Chain.PinmapFilename == null)
            {
                yield return ProjectCompatVersion.XJLink2Mapping.ToInfo();
            }

            if (LibraryFiles.Any())
            {
                yield return ProjectCompatVersion.BoardInit_ProjectLibrary
                    .ToInfo("The project file contains files assigned from the MELMELIA XJEase library");
            }

            if (BoardInitialisationTest != null)
            {
                yield return ProjectCompatVersion.BoardInit_ProjectLibrary.ToInfo("The project has board initialisation functions defined");
            }

            // Always yields the chain's auto-skew version.
            yield return Chain.AutoSkew.CompatVersion;

            // Lazy query, evaluated once for Any and again for the connection descriptions.
            var disabledCnxns = m_connectionList.Where(c => !c.Enabled);
            if (disabledCnxns.Any())
            {
                yield return ProjectCompatVersion.XJLinkConnections
                    .ToInfo("One or more connections have been disabled",
                        disabledCnxns.Select(c => c.ConnectFrom + " -> " + c.ConnectTo));
            }

            // Device connections count when either end is external.
            var deviceConnections = m_connectionList.OfType<ConnectDevices>()
                .Where(c => c.DeviceFrom.IsExternal || c.DeviceTo.IsExternal);
            if (deviceConnections.Any())
            {
                yield return ProjectCompatVersion.XJLinkConnections
                    .ToInfo("Connections have been made to XJLink2 pins",
                        deviceConnections.Select(c => c.ConnectFrom + " -> " + c.ConnectTo));
            }

            var pinConections = m_connectionList.OfType<ConnectPins>()
                .Where(c => c.IsExternalHardwareConnection());
            if (pinConections.Any())
            {
                yield return ProjectCompatVersion.XJLinkConnections
                    .ToInfo("Connections have been made to XJLink2 PIO pins",
                        pinConections.Select(c => c.ConnectFrom + " -> " + c.ConnectTo));
            }

            foreach (var i in m_testList.EnumerateCompatVersionInfo())
                yield return i;

            // Called for its side effect too: each subchain's IsExternalHardwareSubset is updated
            // while listing.
            var hasExternalInSubchain = UpdateSubchainsExternalHardwareSubset();
            if (hasExternalInSubchain)
            {
                yield return ProjectCompatVersion.ExternalInSubchains.ToInfo(
                    "One or more subchains contain a subset of external hardware");
            }

            if (HasExternalHardwareOnlySubchain())
            {
                yield return ProjectCompatVersion.ExternalInSubchains.ToInfo(
                    "A subchain contains only external hardware and no JTAG devices");
            }

            // Profiles count when the chain has profiles or subchains, or when the project has any
            // external board.
            if (Chain.Profiles.Count > 0 || Chain.Subchains.Count > 0 || m_externalBoards.Any())
            {
                yield return ProjectCompatVersion.Profiles.ToInfo();
            }

            // A recorded version or any board at FullBoardFile or later keeps that level.
            if (RecordedCompatVersion >= ProjectCompatVersion.FullBoardFile ||
                Boards.Any(b => b.CompatVersion >= ProjectCompatVersion.FullBoardFile))
            {
                yield return ProjectCompatVersion.FullBoardFile.ToInfo();
            }

            // Any library file not from the Melmelia library needs user-defined library support.
            if (LibraryFiles.Any(f => f.LibraryId != LibraryIds.Melmelia))
            {
                yield return ProjectCompatVersion.UserDefinedLibraries.ToInfo();
            }

            foreach (var i in RunnerConfig.Privileges.EnumerateCompatVersionInfo())
                yield return i;
            
            // Any variant at all requires the Variants level.
            if (Variants.Any())
                yield return ProjectCompatVersion.Variants.ToInfo();
        }

        /// <summary>
        /// Updates whether a subchain contains a set of external hardware that is not all the available external hardware.
        /// </summary>
        /// <returns>Whether a subchain contained a subset of external hardware.</returns>
        private bool UpdateSubchainsExternalHardwareSubset()
        {
            // A subchain is a subset when it lacks at least one external board name; for example,
            // boards A and B with a subchain listing only A set it true, and with no external
            // boards every flag is false.
            var hasSubset = false;
            foreach (var sc in m_jtagChain.Subchains)
            {
                var isSubset = false;
                foreach (var hw in m_externalBoards)
                {
                    if (!sc.ExternalHardware.Contains(hw.Name))
                    {
                        isSubset = true;
                        hasSubset = true;
                        // One missing board is enough, so the remaining ones are skipped.
                        break;
                    }
                }
                sc.IsExternalHardwareSubset = isSubset;
            }

            return hasSubset;
        }

        /// <summary>
        /// Adds what lives outside the project file: pin mapping, XJEase code, boards with their
        /// own file, device files and their XJEase code, and PDD files.
        /// </summary>
        public IEnumerable<CompatVersionInfo> EnumerateCompatVersionInfo()
        {
            foreach (var i in EnumerateProjectFileCompatVersionInfo())
                yield return i;

            foreach (var i in Chain.PinMapping.EnumerateCompatVersionsInfo())
                yield return i;

            foreach (var i in XJEaseCompatVersionInfoList)
                yield return i;

            // Boards with a file name are listed here, which complements the project-file walk
            // that lists only those without one.
            foreach (Board b in m_boards.Where(b => b.Filename != null))
            {
                foreach (var i in b.EnumerateCompatVersionsInfo())
                    yield return i;
            }

            foreach (var df in DeviceFiles)
            {
                foreach (var i in df.EnumerateCompatVersionInfo())
                    yield return i;

                foreach (var i in df.XJEaseCompatVersionInfoList)
                    yield return i;
            }

            foreach (var df in PDDFiles)
            {
                foreach (var i in df.EnumerateCompatVersionInfo())
                    yield return i;
            }
        }

        public bool DeepEquals(Project other)
        {
            if (this == null && other == null)
                return true;
            if (this == null || other == null)
                return false;
            // Device files and PDD files compare item by item with the deep comparer; LDD files
            // and external boards use their default Equals.
            if (!DeviceFiles.Equals(other.DeviceFiles, DeepEqualityComparer<DeviceFile>.Default))
                return false;
            if (!m_pddFiles.Equals(other.m_pddFiles, DeepEqualityComparer<PDDFile>.Default))
                return false;
            if (!LDDFiles.Equals(other.LDDFiles))
                return false;
            if (!m_jtagChain.DeepEquals(other.m_jtagChain))
                return false;

            if (!m_boards.Equals(other.m_boards, DeepEqualityComparer<Board>.Default))
                return false;

            if (!m_externalBoards.Equals(other.m_externalBoards))
                return false;

            // A null ConnectionTest on this side requires null on the other too.
            if (ConnectionTest == null)
            {
                if (other.ConnectionTest != null)
                    return false;
            }
            else if (!ConnectionTest.DeepEquals(other.ConnectionTest))
                return false;

            if (!m_connectionList.DeepEquals(other.m_connectionList))
                return false;

            // Copies are sorted so test group order does not affect the result, and the real lists
            // stay unchanged.
            var testList = new List<RunnerTestGroup>(m_testList);
            var otherTestList = new List<RunnerTestGroup>(other.m_testList);

            testList.Sort();
            otherTestList.Sort();

            if (testList.Count != otherTestList.Count)
                return false;

            for (var i = 0; i != testList.Count; i++)
            {
                if (!testList[i].DeepEquals(otherTestList[i]))
                    return false;
            }

            // Variants must match in count and every variant here must be in the other list by its
            // default equality.
            if (m_variants.Count != other.m_variants.Count)
                return false;

            if (m_variants.Any(v => !other.m_variants.Contains(v)))
                return false;

            // Base-class state is compared last.
            return base.DeepEquals(other);
        }

        /// <summary>
        /// With AutoAdd set, each error is also passed to the attached observers.
        /// </summary>
        public override void AddHardError(Error e)
        {
            base.AddHardError(e);
            if (AutoAdd)
                m_observers.AddError(e);
        }

        /// <summary>
        /// With AutoAdd set, each error in the sequence is passed to the observers after the base
        /// class records them.
        /// </summary>
        public override void AddHardErrors(IEnumerable<Error> errors)
        {
            base.AddHardErrors(errors);
            if (AutoAdd)
            {
                foreach (var e in errors)
                    m_observers.AddError(e);
            }
        }

        /// <summary>
        /// Same forwarding rule as hard errors.
        /// </summary>
        public override void AddSoftError(Error e)
        {
            base.AddSoftError(e);
            if (AutoAdd)
                m_observers.AddError(e);
        }

        /// <summary>
        /// Same forwarding rule as AddHardErrors.
        /// </summary>
        public override void AddSoftErrors(IEnumerable<Error> errors)
        {
            base.AddSoftErrors(errors);
            if (AutoAdd)
            {
                foreach (var e in errors)
                    m_observers.AddError(e);
            }
        }

        /// <summary>
        /// Once ProjectTracker exists the tracker takes the observer and nothing else here runs;
        /// the direct path runs only before the constructor assigns ProjectTracker.
        /// </summary>
        public override bool Attach(IErrorAndWarningObserver observer)
        {
            if (ProjectTracker != null)
                return ProjectTracker.Attach(observer);

            NCCircuit.Attach(observer);
            m_jtagChain.Attach(observer);
            m_pddFiles.Attach(observer);
            LDDFiles.Attach(observer);
            DeviceFiles.Attach(observer);

            // Each current board gets the observer, as do external boards and inter-board
            // connections below.
            foreach (var removedBoard in Boards)
                removedBoard.Attach(observer);

            foreach (var board in m_externalBoards)
                board.Attach(observer);

            foreach (IConnectionListItem cnxn in m_connectionList)
                cnxn.Attach(observer);

            // Finishes with the base class attach, whose result is returned.
            return base.Attach(observer);
        }

        public override void Accept(ProjectFileVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// True when any subchain's tap group has no pins, which the compat listing reports as a
        /// subchain made only of external hardware.
        /// </summary>
        private bool HasExternalHardwareOnlySubchain()
        {
            return m_jtagChain.Subchains.Any(s => s.TapGroup.NoPinsTapGroup);
        }
    }
}

/*
 * Keeps everything defined for one board: its netlist, the devices declared in each category,
 * power nets, constant pins, connections, disconnects, manual devices, functional tests, variants,
 * configuration values and library files. Each Add method stores an item in its own collection and
 * attaches the board's registered error observers to it. It resolves the item at once only when an
 * NCBoard has been assigned; otherwise ResolveBoard later resolves everything in a fixed order.
 * Setting Project registers the board's files with that project and clearing it removes them
 * again, and assigning NCBoard parses the netlist into it. EnumerateCompatVersionsInfo works out
 * which saved-file version the current contents require.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.PcolaSoq;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.ProjectClasses.Writing;

namespace MELMELIA.ProjectClasses
{
    public class Board
        : IBoard,
            IHasKey,
            INote,
            IPreambleItem,
            IDeepEquatable<Board>,
            IErrorAndWarningObservable,
            IIoRoot,
            IProjectFile
    {
        #region Fields
        /// <summary>
        /// Appended to the names of the groups built by MakePcolaGroup. It is static and writable,
        /// so a change affects only groups created afterwards.
        /// </summary>
        public static string GeneratedGroupSuffix = "[generated]";

        /// <summary>
        /// Non-null once a public constructor has run, because the NetList setter ignores null and
        /// the constructor guards against it. Many members dereference it without a check.
        /// </summary>
        private Netlist m_netList;
        /// <summary>
        /// JTAG devices keyed by reference. Each one is also registered in the shared Devices
        /// collection through AddToAllDevices.
        /// </summary>
        private readonly KeyedCollection<string, JtagDeviceBase> m_jtagDevices = new KeyedCollection<string, JtagDeviceBase>(d => d.Reference);
        private readonly KeyedCollection<string, TestDevice> m_testDevices = new KeyedCollection<string, TestDevice>(d => d.Reference);
        /// <summary>
        /// Each category collection below holds only devices of that kind, while Devices holds one
        /// entry per reference across all categories.
        /// </summary>
        private readonly LogicDeviceCollection m_logicDevices = new LogicDeviceCollection();
        /// <summary>
        /// The ignored, unfitted and excluded lists are plain lists, so their Remove methods find
        /// entries by a case-insensitive reference search rather than by key.
        /// </summary>
        private readonly List<IgnoredDevice> m_ignoredDevices = new List<IgnoredDevice>();
        private readonly List<UnfittedDevice> m_unfittedDevices = new List<UnfittedDevice>();
        private readonly List<ExcludedDevice> m_excludedDevices = new List<ExcludedDevice>();
        private readonly ConstantPinCollection m_constantPins = new ConstantPinCollection();
        /// <summary>
        /// Holds every intra-board connection, including passive-device (PDD) entries.
        /// AddConnection rejects duplicates before anything is added here.
        /// </summary>
        private readonly ConnectionList m_connectionList = new ConnectionList(true);
        /// <summary>
        /// Created on the first AddDisconnect. Null means no disconnect was ever added, and every
        /// reader checks for that.
        /// </summary>
        private Dictionary<string, DisconnectPin> m_disconnects;
        /// <summary>
        /// Created lazily on the first AddManualDevice, like m_disconnects.
        /// </summary>
        private Dictionary<string, ManualDevice> m_manualDevices;
        /// <summary>
        /// The BomInfo setter subscribes to this object's BomFileSourceChanged event so that
        /// m_bomFile follows the current BOM source.
        /// </summary>
        private BomParameters m_bomParams;
        private MelmeliaFile m_bomFile;
        private readonly HashSet<SchematicFile> m_schematics = new HashSet<SchematicFile>();
        /// <summary>
        /// Observers registered through Attach. Items added later are attached with AttachAllTo, so
        /// they report to the same observers as items that were present earlier.
        /// </summary>
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        private ConfigValueCollection m_configValues = new ConfigValueCollection();
        /// <summary>
        /// One configuration error per device reference, tracked so that UpdateConfigError can
        /// withdraw the old error from the observers before raising a new one.
        /// </summary>
        private readonly Dictionary<string, Error> m_configErrors = new Dictionary<string, Error>();
        private IncludedLibraryFileCollection m_libraryFiles = new IncludedLibraryFileCollection();
        private string m_note = "";
        /// <summary>
        /// Makes the LibraryFiles setter one-shot. The default collection created here does not
        /// count as a set.
        /// </summary>
        private bool m_libraryFilesSet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ObservableErrorsAndWarnings m_parseErrorsAndWarnings = new ObservableErrorsAndWarnings();
        private Project m_project;
        private NCBoard m_ncboard;
        private ExternalBoard m_externalBoard;
        private readonly StringKeyCollection<BoardVariantData> m_variants = new StringKeyCollection<BoardVariantData>();
        /// <summary>
        /// Board type used while there is no NCBoard. ResolveBoard copies it onto the NCBoard once
        /// one exists.
        /// </summary>
        private BoardType m_type;
        private bool m_doChecks;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_parseFailed;
        #endregion

        #region Properties
        public string Name { get; set; }
        /// <summary>
        /// Reads from the NCBoard when there is one. The setter writes both places, so the value is
        /// kept if the NCBoard is later replaced.
        /// </summary>
        public BoardType Type
        {
            get
            {
                if (m_ncboard != null)
                {
                    return m_ncboard.Type;
                }
                return m_type;
            }
            set
            {
                if (m_ncboard != null)
                {
                    m_ncboard.Type = value;
                }
                m_type = value;
            }
        }
        public IIoContext Io { get; set; }

        public MelmeliaFile Filename { get; set; }

        public bool ContainsFullInfo { get; set; }

        /// <summary>
        /// The private setter moves the file in the owning project's file list: it removes the old
        /// file and adds the new one. Without a project only the field changes.
        /// </summary>
        public MelmeliaFile BomFile
        {
            get => m_bomFile;
            private set
            {
                if (m_bomFile != null)
                {
                    m_project?.Files.Remove(m_bomFile);
                }
                m_bomFile = value;
                if (m_bomFile != null)
                {
                    m_project?.Files.Add(m_bomFile);
                }
            }
        }

        /// <summary>
        /// Unsubscribes from the old parameters, rejects null, recomputes BomFile from the new
        /// current source, and then subscribes. Later changes to the BOM source therefore update
        /// BomFile through BomFileSourceChanged.
        /// </summary>
        public BomParameters BomInfo
        {
            get => m_bomParams;
            set
            {
                if (m_bomParams != null)
                {
                    m_bomParams.BomFileSourceChanged -= BomFileSourceChanged;
                }
                m_bomParams = value ?? throw new ArgumentNullException();
                BomFile = GetCurrentBomFile();
                m_bomParams.BomFileSourceChanged += BomFileSourceChanged;
            }
        }

        public string Key => Name;
        public FileLocation Location { get; set; }

        public string Note
        {
            get => m_note;
            set
            {
                m_note = Guard.AgainstNull(value, nameof(value));
            }
        }

        public string Description { get; set; } = "";

        /// <summary>
        /// A null value is ignored, so the netlist can never be cleared. Otherwise the old netlist
        /// is detached, the new one gets this board's observers and a back-reference, and it is
        /// parsed straight away if an NCBoard already exists.
        /// </summary>
        public Netlist NetList
        {
            get { return m_netList; }
            set
            {
                if (value == null)
                    return;

                m_netList?.Detach();

                m_netList = value;
                m_observers.AttachAllTo(m_netList);
                m_netList.Board = this;
                if (m_ncboard != null)
                {
                    ParseNetList();
                }
            }
        }

        public IEnumerable<SchematicFile> Schematics
        {
            get { return m_schematics; }
        }

        /// <summary>
        /// A non-null value is stamped with the current board name. RenameBoard keeps that name in
        /// step later.
        /// </summary>
        public ExternalBoard ExternalHardware
        {
            get { return m_externalBoard; }
            set
            {
                m_externalBoard = value;
                if (value != null)
                {
                    value.UutBoardName = Name;
                    m_observers.AttachAllTo(m_externalBoard);
                }
            }
        }

        public IList<Error> ParseErrors
        {
            [DebuggerStepThrough]
            get => m_parseErrorsAndWarnings.Errors;
        }

        public Error NetListError
        {
            // Dereferences the netlist directly; this relies on m_netList being set by the
            // constructor.
            get { return m_netList.NetListError; }
        }

        /// <summary>
        /// True only when the netlist format carries layout data and the netlist also has an
        /// original filename.
        /// </summary>
        public bool HasLayout
        {
            get
            {
                return m_netList.Format.HasLayout() && m_netList.OriginalFilename != null;
            }
        }

        public bool ParseFailed
        {
            [DebuggerStepThrough]
            get => m_parseFailed;
        }

        /// <summary>
        /// Can be replaced once with a non-null collection. A second assignment throws
        /// InvalidOperationException.
        /// </summary>
        public IncludedLibraryFileCollection LibraryFiles
        {
            get => m_libraryFiles;
            set
            {
                Guard.AgainstNull(value, nameof(value));
                if (m_libraryFilesSet)
                {
                    throw new InvalidOperationException("Cannot change LibraryFiles collection");
                }
                m_libraryFiles = value;
                m_libraryFilesSet = true;
            }
        }

        public bool UnprobeableDevicesSet { get; set; }

        /// <summary>
        /// A board belongs to at most one project. To move it, first set null and then set the new
        /// project.
        /// </summary>
        public Project Project
        {
            [DebuggerStepThrough]
            get => m_project;
            internal set
            {
                if (m_project != null && value != null)
                {
                    throw new InvalidOperationException("Cannot reassign a board from one project to another.");
                }
                // RemoveAllFiles runs before the reference is cleared because it works through
                // m_project.
                if (value == null)
                {
                    RemoveAllFiles();
                    m_project = null;
                    return;
                }

                // Assigning a project attaches its tracker as an error observer, registers the
                // board's files, and makes the board follow the project's DoChecks setting.
                m_project = value;
                Attach(m_project.ProjectTracker);
                AddAllFiles();
                DoChecks = m_project.DoChecks;
            }
        }

        public NCBoard NCBoard
        {
            get
            {
                return m_ncboard;
            }
            // Stores the NCBoard and parses the netlist into it. For a netlist of Unknown format
            // it marks the format description as invalid and skips parsing.
            set
            {
                m_ncboard = value;
                if (m_netList.Format == NetListFormat.Unknown)
                {
                    m_netList.SetFormatDesc("Invalid");
                    return; // can't do any parsing
                }

                ParseNetList();
            }
        }

        /// <summary>
        /// Turning checks on immediately runs checks on the netlist, each test device, each
        /// connection and the external board, if there is one. Turning them off runs nothing.
        /// </summary>
        internal bool DoChecks
        {
            get
            {
                return m_doChecks;
            }
            set
            {
                m_doChecks = value;
                if (m_doChecks)
                {
                    m_netList.Check();
                    foreach (TestDevice testDevice in TestDevices)
                    {
                        testDevice.Check();
                    }
                    foreach (IConnectionListItem conn in m_connectionList)
                    {
                        conn.Check();
                    }
                    m_externalBoard?.Check();
                }
            }
        }

        /// <summary>
        /// Lazy filter over PowerNets; it is evaluated each time it is enumerated.
        /// </summary>
        public IEnumerable<PowerNet> PowerNetsByType(PowerNetType type)
        {
            foreach (PowerNet net in PowerNets)
            {
                if (net.Type == type)
                {
                    yield return net;
                }
            }
        }

        /// <summary>
        /// Shared by all device categories and keyed by reference. A part that is both JTAG and
        /// test appears here once, as its TestDevice (see AddToAllDevices).
        /// </summary>
        public KeyedCollection<string, Device> Devices { get; } = new KeyedCollection<string, Device>(d => d.Reference);
        public ReadOnlyKeyedCollection<string, JtagDeviceBase> JtagDevices => m_jtagDevices.AsReadOnly();
        public IReadOnlyCollection<ConstantPin> ConstantPins => m_constantPins;
        public ReadOnlyKeyedCollection<string, TestDevice> TestDevices => m_testDevices.AsReadOnly();
        /// <summary>
        /// Read-only view over m_logicDevices, created in the private constructor.
        /// </summary>
        public ReadOnlyLogicDeviceCollection LogicDevices { get; }
        public IReadOnlyList<IgnoredDevice> IgnoredDevices => m_ignoredDevices;
        public IReadOnlyList<UnfittedDevice> UnfittedDevices => m_unfittedDevices;
        public IReadOnlyList<ExcludedDevice> ExcludedDevices => m_excludedDevices;
        public IEnumerable<IConnectionListItem> IntraBoardConnections => m_connectionList;
        public IEnumerable<ConnectPDD> PDDConnections => m_connectionList.OfType<ConnectPDD>();
        public IEnumerable<ConnectDevices> DeviceConnections => m_connectionList.OfType<ConnectDevices>();
        /// <summary>
        /// Pins disconnected from the netlist
        /// </summary>
        public IEnumerable<DisconnectPin> Disconnects => m_disconnects != null ? m_disconnects.Values : Enumerable.Empty<DisconnectPin>();
        /// <summary>
        /// Devices without netlist entries
        /// </summary>
        public IEnumerable<ManualDevice> ManualDevices => m_manualDevices != null ? m_manualDevices.Values : Enumerable.Empty<ManualDevice>();
        public StringKeyCollection<PowerNet> PowerNets { get; } = new StringKeyCollection<PowerNet>();
        public IReadOnlyConfigValueCollection ConfigValues => m_configValues;
        public StringKeyCollection<FunctionalTest> FunctionalTests { get; } = new StringKeyCollection<FunctionalTest>();
        public List<string> UnprobeableDevices { get; } = new List<string>();

        /// <summary>
        /// User-defined groups. Unlike the groups generated below, these are what
        /// UserAssignedPcolas and the PcolaSoq compatibility check look at.
        /// </summary>
        public List<PcolaGroup> UserAssignedPcolaGroups { get; } = new List<PcolaGroup>(0);
        public IEnumerable<Pcola> UserAssignedPcolas => UserAssignedPcolaGroups.SelectMany(g => g.Devices);
        public IEnumerable<Soq> UserAssignedSoqs => UserAssignedPcolas.SelectMany(x => x.Connections);

        /// <summary>
        /// One generated group per category. Each board gets its own instances because the property
        /// initialisers run for every instance.
        /// </summary>
        public PcolaGroup TestPcolaGroup { get; } = MakePcolaGroup("Test devices");
        public PcolaGroup LogicPcolaGroup { get; } = MakePcolaGroup("Logic devices");
        public PcolaGroup JtagPcolaGroup { get; } = MakePcolaGroup("JTAG devices");
        public PcolaGroup PolarPassivePcolaGroup { get; } = MakePcolaGroup("Passive devices (orientation relevant)");
        /// <summary>
        /// The only generated group built with the non-polar device weight set.
        /// </summary>
        public PcolaGroup NonPolarPassivePcolaGroup { get; } = MakePcolaGroup("Passive devices (orientation irrelevant)", defaultScores: null, deviceWeights: PcolaWeightSet.MelmeliaNonPolarDefault);
        /// <summary>
        /// Scores its devices as Ignored by default. It is not part of GeneratedPcolaGroups, so
        /// RenameBoard does not pass it a board rename.
        /// </summary>
        public PcolaGroup UnassignedPcolas { get; } = MakePcolaGroup("Unassigned devices", defaultScores: new PcolaScoreSet(PcolaSoqScore.Ignored));
        /// <summary>
        /// Generated <see cref="PcolaGroup"/>s, not saved in .brd files.
        /// </summary>
        /// <remarks> Empty groups aren't returned.</remarks>
        public IEnumerable<PcolaGroup> GeneratedPcolaGroups
        {
            get
            {
                // Fixed yield order: JTAG, logic, test, polar passive, then non-polar passive.
                // Groups with no devices are skipped.
                foreach (var group in new[] { JtagPcolaGroup, LogicPcolaGroup, TestPcolaGroup, PolarPassivePcolaGroup, NonPolarPassivePcolaGroup })
                {
                    if (group.Devices.Any())
                    {
                        yield return group;
                    }
                }
            }
        }

        private static PcolaGroup MakePcolaGroup(string name,
            PcolaWeightSet deviceWeights = null,
            PcolaScoreSet defaultScores = null)
        {
            return new PcolaGroup
            {
                Name = $"{name} {GeneratedGroupSuffix}",
                ConnectionWeights = SoqWeightSet.MelmeliaDefault,
                DeviceWeights = deviceWeights ?? PcolaWeightSet.MelmeliaPolarDefault,
                DefaultDeviceScores = defaultScores ?? new PcolaScoreSet(PcolaSoqScore.None),
                Type = PcolaGroup.GroupType.AutoGenerated,
            };
        }

        /// <summary>
        /// A record of which MELMELIA version most recently wrote this board file.
        /// Used for looking back along brd versions since ranges aren't specified in the xml
        /// </summary>
        internal ProjectCompatVersion RecordedCompatVersion { get; set; } = ProjectCompatVersion.Base;

        public IEnumerable<BoardVariantData> Variants => m_variants.AsReadOnly();
        #endregion

        /// <summary>
        /// BomInfo is assigned here so that the BOM event subscription exists before anything else.
        /// m_netList is still null at this point, so nothing here may touch it.
        /// </summary>
        private Board()
        {
            Note = "";
            BomInfo = new BomParameters();
            LogicDevices = m_logicDevices.AsReadOnly();
        }
        /// <param name="ioContext">Records the directory of the file where this board was found</param>
        public Board(IIoContext ioContext, Netlist netlist)
            : this()
        {
            // Io is set before NetList, so the netlist is attached to a board that already knows
            // its IO context.
            Io = ioContext;
            // Guarded explicitly because the NetList setter would silently ignore null.
            NetList = Guard.AgainstNull(netlist, nameof(netlist));
        }
        public Board(string name, IIoContext ioContext, Netlist netlist)
            : this(ioContext, netlist)
        {
            Name = name;
        }

        public void SetName(string boardName)
        {
            Name = boardName;
        }

        public void AddSchematic(SchematicFile schematic)
        {
            // The set ignores a schematic that is already present.
            m_schematics.Add(schematic);
        }

        public void AddSchematics(IEnumerable<SchematicFile> schematics)
        {
            m_schematics.AddRange(schematics);
        }

        /// <summary>
        /// Replaces the whole set; duplicates in the input collapse.
        /// </summary>
        public void SetSchematics(IEnumerable<SchematicFile> schematics)
        {
            m_schematics.Clear();
            AddSchematics(schematics);
        }

        #region Configuration
        /// <summary>
        /// Allowed only while the current configuration collection is empty. The passed collection
        /// object itself becomes the board's collection.
        /// </summary>
        public void SetInitialConfig(ConfigValueCollection initialConfig)
        {
            Guard.AgainstNull(initialConfig, nameof(initialConfig));
            if (m_configValues.Any())
            {
                throw new InvalidOperationException("Cannot change ConfigurationValues collection");
            }
            m_configValues = initialConfig;
        }

        /// <summary>
        /// Every configuration change is followed by a re-check, so the tracked error for that
        /// device stays current.
        /// </summary>
        public void UpdateDeviceConfig(string deviceReference, IEnumerable<ConfigValue> newConfig)
        {
            m_configValues.UpdateDeviceConfig(deviceReference, newConfig);
            UpdateConfigError(deviceReference);
        }

        public void UpdateDeviceFile(string deviceReference, IEnumerable<Variable> variablesToBeSet)
        {
            m_configValues.UpdateDeviceFile(deviceReference, variablesToBeSet);
            UpdateConfigError(deviceReference);
        }

        public IEnumerable<ConfigValue> GetDeviceConfig(string deviceReference)
        {
            return m_configValues[deviceReference];
        }

        /// <summary>
        /// Withdraws any tracked error for the device, re-checks it through a descriptor built for
        /// this board, and raises and tracks a new error only if the check returns one. At most one
        /// error per device is active at any time.
        /// </summary>
        private void UpdateConfigError(string deviceReference)
        {
            if (m_configErrors.TryGetValue(deviceReference, out var existingError))
            {
                //If there's an existing error, remove it- we'll add one back if necessary.
                m_observers.RemoveError(existingError);
                m_configErrors.Remove(deviceReference);
            }
            var deviceDescriptor = MakeDeviceDescriptor(deviceReference);
            var error = m_configValues.CheckDevice(deviceDescriptor);
            if (error != null)
            {
                m_observers.AddError(error);
                m_configErrors.Add(deviceReference, error);
            }
        }

        /// <summary>
        /// The NCBoard decides when present. Otherwise the board name is shown only when the
        /// project has more than one board; a board without a project counts as the only board.
        /// </summary>
        private bool ShouldDisplayBoardName => NCBoard?.ShouldDisplayBoardName ?? !OnlyBoardInProject;
        private DeviceDescriptor MakeDeviceDescriptor(string deviceRef)
        {
            return new DeviceDescriptor(Name, deviceRef) { DisplayBoardName = ShouldDisplayBoardName };
        }

        /// <summary>
        /// Devices without a device file get an empty variable set, so any earlier expectation for
        /// them is cleared rather than left in place.
        /// </summary>
        private void UpdateExpectedVariablesFromDeviceFiles()
        {
            foreach (var device in TestDevices)
            {
                if (device.DeviceFile != null)
                {
                    UpdateDeviceFile(device.Reference, device.DeviceFile.Configuration);
                }
                else
                {
                    UpdateDeviceFile(device.Reference, Enumerable.Empty<Variable>());
                }
            }
        }
        #endregion

        #region Connections

        public ConnectPDD FindPDDConnection(string reference)
        {
            // Matches on the plain reference string with ordinal equality and returns the first
            // match, or null.
            return PDDConnections.FirstOrDefault(pdd => pdd.Reference.Reference == reference);
        }

        /// <summary>
        /// True when there is no project at all, or when the project has exactly one board.
        /// </summary>
        public bool OnlyBoardInProject => Project == null || Project.Boards.Count == 1;

        /// <summary>
        /// On a reference clash AddToAllDevices returns its error and nothing else changes.
        /// Otherwise the device joins the JTAG collection, shares its NoWarn flag with a linked
        /// test device, resolves if the board is resolved, triggers a project JTAG chain check, and
        /// registers its BSDL files with the project.
        /// </summary>
        public Error AddJTAGDevice(JtagDeviceBase device)
        {
            var error = AddToAllDevices(device);
            if (error != null)
            {
                return error;
            }
            m_jtagDevices.Add(device);
            device.Board = this;
            if (device.TestDevice != null)
            {
                device.TestDevice.NoWarn = device.NoWarn;
            }
            if (m_ncboard != null)
            {
                device.ReResolve();
            }
            Project?.CheckJTAGChain();
            if (Project != null)
            {
                AddJtagDeviceFiles(device);
            }
            return null;
        }

        /// <summary>
        /// This is an iterator, so no device is added until the result is enumerated, and only as
        /// far as it is enumerated. Callers must consume the whole sequence.
        /// </summary>
        public IEnumerable<Error> AddJTAGDevices(IEnumerable<JtagDeviceBase> devices)
        {
            foreach (JtagDeviceBase device in devices)
            {
                Error error = AddJTAGDevice(device);
                if (error != null)
                {
                    yield return error;
                }
            }
            yield break;
        }

        /// <summary>
        /// When the JTAG device is merged with a test device, the Devices entry is that test device
        /// and it stays. The test device loses its functionally-tested link and is resolved again
        /// on its own. Otherwise the JTAG device leaves Devices too.
        /// </summary>
        public bool RemoveJTAGDevice(string reference)
        {
            var device = m_jtagDevices[reference];
            if (device == null)
            {
                return false;
            }
            m_jtagDevices.Remove(device);
            TestDevice testDevice = device.TestDevice;
            if (testDevice == null)
            {
                Devices.Remove(device);
                device.Detach();
            }
            else
            {
                device.Detach();
                testDevice.UnsetFunctionallyTested();
                testDevice.Detach();
                testDevice.Resolve();
            }
            if (Project != null)
            {
                Project.CheckJTAGChain();
                RemoveJtagDeviceFiles(device);
            }
            return true;
        }

        /// <summary>
        /// Returns false when the reference is missing or is not a plain JtagDevice. Enum.Parse
        /// throws if newInstruction does not name an NCInstruction value.
        /// </summary>
        public bool EditJTAGDevice(string reference, string newFileName, List<string> newPackages, bool newNoWarn, string newInstruction, bool newInternalPullValue)
        {
            var device = m_jtagDevices[reference] as JtagDevice;
            if (device == null)
            {
                return false;
            }
            // Copy of the current core, kept so that the old definition can be restored if the
            // edited one fails to resolve.
            JtagCore prevBsdlCore = new JtagCore(device.Bsdl, (string)null);
            bool prevNoWarn = device.NoWarn;
            device.Detach();
            // The new file name is paired with the previous file's path as a board-relative file,
            // so only the name changes and the directory stays.
            JtagCore newBsdl = new JtagCore("", true, new MelmeliaFile(newFileName, prevBsdlCore.Filename.FilePath, MelmeliaFileType.BoardRelative, prevBsdlCore.Filename.IoContext), device.Board.Io)
            {
                DefaultInstruction = (NCInstruction)Enum.Parse(typeof(NCInstruction), newInstruction),
                InternalPulls = newInternalPullValue,
            };
            newBsdl.AddPackages(newPackages);
            device.NoWarn = newNoWarn;
            device.Bsdl = newBsdl;
            m_observers.AttachAllTo(newBsdl);
            device.Resolve();
            // Rollback: restores the old core and NoWarn and resolves again. If even that fails,
            // the component's BSDL information is cleared. The method returns false in both cases.
            if (!device.Resolved)
            {
                device.Bsdl = prevBsdlCore;
                device.NoWarn = prevNoWarn;
                device.Resolve();
                if (!device.Resolved)
                {
                    device.NCComponent.ClearBSDLInfo();
                }
                return false;
            }
            return true;
        }

        private void AddJtagDeviceFiles(JtagDeviceBase jd)
        {
            // Files without a FileName are skipped. The method dereferences m_project, so it is
            // called only when a project is set.
            m_project.Files.AddRange(jd.AllBsdlFiles.Where(f => f.FileName != null));
        }

        private void RemoveJtagDeviceFiles(JtagDeviceBase jd)
        {
            foreach (MelmeliaFile file in jd.AllBsdlFiles.Where(f => f.FileName != null))
            {
                m_project.Files.Remove(file);
            }
        }

        /// <summary>
        /// Same sequence as AddJTAGDevice, except that project runner tests are re-resolved, and
        /// only when the new device actually resolved.
        /// </summary>
        public Error AddTestDevice(TestDevice device)
        {
            var error = AddToAllDevices(device);
            if (error != null)
            {
                return error;
            }
            m_testDevices.Add(device);
            device.Board = this;
            if (device.JtagDevice != null)
            {
                device.JtagDevice.NoWarn = device.NoWarn;
            }
            if (m_ncboard != null)
            {
                device.ReResolve();
            }

            if (Project != null && device.Resolved)
            {
                Project.ResolveRunnerTests();
            }
            return null;
        }

        /// <summary>
        /// Lazy iterator: devices are added only while the result is enumerated.
        /// </summary>
        public IEnumerable<Error> AddTestDevices(IEnumerable<TestDevice> devices)
        {
            foreach (TestDevice device in devices)
            {
                Error error = AddTestDevice(device);
                if (error != null)
                {
                    yield return error;
                }
            }
            yield break;
        }

        /// <summary>
        /// The configuration entry is removed under DisplayName, not under the raw reference.
        /// </summary>
        public bool RemoveTestDevice(string reference)
        {
            var device = m_testDevices[reference];
            if (device == null)
            {
                return false;
            }
            m_testDevices.Remove(device);
            m_configValues.RemoveDeviceConfig(device.DisplayName);

            // Test cover groups exist only on resolved devices. The device's own group goes first,
            // then the groups on pins of other components that its busses reach.
            if (device.Resolved)
            {
                // remove possible test cover groups from test device and pins
                device.NCComponent.RemoveTestCoverGroup((string)device.Filename);
                foreach (DeviceBus bus in device.Busses)
                {
                    for (int i = 0; i < bus.PinCount; i++)
                    {
                        if (bus[i] != null && bus[i].Component != device.NCComponent)
                        {
                            // note: "removal" also removes the test cover group if it was the last pin referencing it
                            device.DeviceFile.RemoveAssociatedPin(bus[i]);
                            if (!device.DeviceFile.ContainsAssociatedPin(bus[i]))
                            {
                                bus[i].Component.RemoveTestCoverGroup((string)device.DeviceFile.FileName);
                            }
                        }
                    }
                }
            }

            DeviceFile deviceFile = device.DeviceFile;

            // A JTAG-capable test device may wrap a JTAG device. Its Devices entry is swapped back
            // to that JTAG device, which is then resolved on its own.
            if (device.Type.IsJtagTestComponent())
            {
                // device can have a JTAG entry too, unsplit it
                Device devEntry = Devices[device.Reference];
                Devices.Remove(device);
                JtagDeviceBase jDevice = ((TestDevice)devEntry).JtagDevice;
                jDevice.UnsetFunctionallyTested();
                device.DeviceFile = null;
                jDevice.Detach();
                device.Detach();
                Devices.Add(jDevice);
                // resolve the JTAG device
                jDevice.Resolve();
            }
            else
            {
                device.DeviceFile = null;
                Devices.Remove(device);
                device.Detach();
            }
            Project?.ResolveRunnerTests();
            // Runs after the device is gone, so the usage check no longer counts the removed
            // device.
            RemoveFromLibraryFilesIfUnused(deviceFile);
            return true;
        }

        /// <summary>
        /// A null file is a no-op. The device file's library entry is dropped only when no base
        /// test device and no variant test device uses it. Each include is dropped when no current
        /// test device's file lists it.
        /// </summary>
        public void RemoveFromLibraryFilesIfUnused(DeviceFile deviceFile)
        {
            if (deviceFile == null)
            {
                return;
            }

            //The test device file needs removing if it's not used for the base case, and not used in any variants.
            IncludedLibraryFile libFile = GetLibraryFile(deviceFile.FileName);
            bool baseCaseIsEmpty()
            {
                // Compares project-relative paths with PathUtils.PathsEqual. Test devices without
                // a device file compare with a null path.
                return !TestDevices.Any(td => PathUtils.PathsEqual(td.DeviceFile?.FileName.ProjectFileName, deviceFile.FileName.ProjectFileName));
            }
            bool variantsAreEmpty()
            {
                bool usesDeviceFile(BoardVariantData data)
                {
                    return data.Variations.TestDeviceVariations.Any(tdv => tdv.Device.Filename.Equals(deviceFile.FileName));
                }
                return !Variants.Any(usesDeviceFile);
            }
            
            //Remove the test device file if no longer included anywhere.
            if (libFile != null && baseCaseIsEmpty() && variantsAreEmpty())
            {
                LibraryFiles.Remove(libFile.FileName);
            }
            
            //Test device files can have include files. We need to check and remove those too.
            foreach (var include in deviceFile.IncludeFiles)
            {
                libFile = GetLibraryFile(include);
                //If there's a library file with the include's name, and there are no other test devices using the include, remove it.
                bool shouldRemove = libFile != null && !TestDevices.Any(d => TestDeviceUsesInclude(d, include));
                if (shouldRemove)
                {
                    LibraryFiles.Remove(libFile.FileName);
                }
            }
        }
        /// <summary>
        /// False for a device without a device file; otherwise it checks whether any of the file's
        /// includes equals the given file.
        /// </summary>
        internal static bool TestDeviceUsesInclude(TestDevice device, MelmeliaFile include)
        {
            var testDeviceFile = device.DeviceFile;
            return (testDeviceFile != null)
                && testDeviceFile.IncludeFiles.Any(i => i.Equals(include));
        }

        /// <summary>
        /// After the clash check and insertion, the device resolves only if the board is resolved,
        /// and its LDD file is registered with the project when there is one.
        /// </summary>
        public Error AddLogicDevice(LogicDevice device)
        {
            var error = AddToAllDevices(device);
            if (error != null)
            {
                return error;
            }

            m_logicDevices.Add(device);
            device.Board = this;

            if (m_ncboard != null)
            {
                device.Resolve();
            }

            m_project?.AddLogicFile(device.LDDFile);
            return null;
        }

        public IEnumerable<Error> AddLogicDevices(IEnumerable<LogicDevice> devices)
        {
            foreach (LogicDevice device in devices)
            {
                Error error = AddLogicDevice(device);
                if (error != null)
                {
                    yield return error;
                }
            }
            yield break;
        }

        /// <summary>
        /// The device is detached while Board still points here and is unlinked only afterwards.
        /// The project drops the LDD file only if no other device references it.
        /// </summary>
        public bool RemoveLogicDevice(string deviceRef)
        {
            if (m_logicDevices.TryGetValue(deviceRef, out LogicDevice device))
            {
                device.Detach();
                m_logicDevices.Remove(device);
                Devices.Remove(device);
                m_project?.RemoveLogicFileIfNotReferenced(device.LDDFile);
                device.Board = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null key selects every logic device from the same LDD file. Otherwise it selects only
        /// those whose type key matches or whose type definition uses the key as a truth table key.
        /// All selected devices are detached before any is switched to the new file.
        /// </summary>
        internal void ReplaceLogicFile(LDDFile ldd, string key)
        {
            IEnumerable<LogicDevice> toRemove;
            if (key == null)
            {
                // The selection is a lazy query, so both loops below evaluate it again.
                toRemove = m_logicDevices.Where(ld => ld.LDDFile.File.Equals(ldd.File));
            }
            else
            {
                // Logic devices reference the name of the logic device type,
                // Logic device types may contain outputs which reference a truth table key.
                toRemove = m_logicDevices.Where(ld => ld.LDDFile.File.Equals(ldd.File)
                    && (ld.DeviceTypeKey == key
                    || LogicDefinitionContainsTruthTableKey(ld.LDDFile, ld.Namespace, ld.DeviceTypeKey, key)));
            }

            foreach (LogicDevice device in toRemove)
            {
                device.Detach();
            }
            foreach (LogicDevice device in toRemove)
            {
                device.ReplaceLDDFile(ldd);
            }
        }

        /// <summary>
        /// True when any gate in any pin-out of the named device type references the truth table
        /// key. It is false when the file is null or the type is not found.
        /// </summary>
        private bool LogicDefinitionContainsTruthTableKey(LDDFile lDDFile, LDDFileNamespace ns, string deviceTypeKey, string truthTableKey )
        {
            if ( lDDFile == null )
            {
                return false;
            }
            if ( lDDFile.LogicDeviceTypes.TryGetValue(ns, deviceTypeKey, out var device))
            {
                return device.PinOuts.SelectMany( lpo => lpo.LogicGates, (lpo, gate) => (lpo, gate))
                    .Where( a => a.gate.TruthTableKey == truthTableKey).Select( a => a.gate.TruthTableKey).Any();
            }
            return false;
        }

        /// <summary>
        /// Board is set before the clash check and reset to null if the check fails, so a rejected
        /// device is not left pointing at this board.
        /// </summary>
        public Error AddIgnoredDevice(IgnoredDevice device)
        {
            device.Board = this;
            
            Error error = AddToAllDevices(device);
            if (error != null)
            {
                device.Board = null;
                return error;
            }
            m_ignoredDevices.Add(device);
            if (m_ncboard != null)
            {
                device.Resolve();
            }
            return null;
        }

        public IEnumerable<Error> AddIgnoredDevices(IEnumerable<IgnoredDevice> devices)
        {
            foreach (IgnoredDevice device in devices)
            {
                Error error = AddIgnoredDevice(device);
                if (error != null)
                {
                    yield return error;
                }
            }
            yield break;
        }

        public bool RemoveIgnoredDevice(string reference)
        {
            // Case-insensitive, current-culture match on the reference.
            int num = m_ignoredDevices.FindIndex(d => string.Equals(d.Reference, reference, StringComparison.CurrentCultureIgnoreCase));
            if (num < 0)
            {
                return false;
            }
            // The finally block removes the entry from both collections even if Detach throws, and
            // the exception still propagates after that.
            try
            {
                m_ignoredDevices[num].Detach();
            }
            finally
            {
                Devices.Remove(m_ignoredDevices[num]);
                m_ignoredDevices.RemoveAt(num);
            }
            return true;
        }

        /// <summary>
        /// Same pattern as AddIgnoredDevice, for unfitted devices.
        /// </summary>
        public Error AddUnfittedDevice(UnfittedDevice device)
        {
            device.Board = this;

            Error error = AddToAllDevices(device);
            if (error != null)
            {
                device.Board = null;
                return error;
            }
            m_unfittedDevices.Add(device);
            if (m_ncboard != null)
            {
                device.Resolve();
            }
            return null;
        }

        public IEnumerable<Error> AddUnfittedDevices(IEnumerable<UnfittedDevice> devices)
        {
            foreach (UnfittedDevice device in devices)
            {
                Error error = AddUnfittedDevice(device);
                if (error != null)
                {
                    yield return error;
                }
            }
            yield break;
        }

        /// <summary>
        /// Removal follows the same rules as RemoveIgnoredDevice.
        /// </summary>
        public bool RemoveUnfittedDevice(string deviceName)
        {
            int num = m_unfittedDevices.FindIndex(d => string.Equals(d.Reference, deviceName, StringComparison.CurrentCultureIgnoreCase));
            if (num < 0)
            {
                return false;
            }
            try
            {
                m_unfittedDevices[num].Detach();
            }
            finally
            {
                Devices.Remove(m_unfittedDevices[num]);
                m_unfittedDevices.RemoveAt(num);
            }
            return true;
        }

        /// <summary>
        /// Same pattern as AddIgnoredDevice, for excluded devices.
        /// </summary>
        public Error AddExcludedDevice(ExcludedDevice device)
        {
            device.Board = this;

            Error error = AddToAllDevices(device);
            if (error != null)
            {
                device.Board = null;
                return error;
            }
            m_excludedDevices.Add(device);
            if (m_ncboard != null)
            {
                device.Resolve();
            }
            return null;
        }

        public IEnumerable<Error> AddExcludedDevices(IEnumerable<ExcludedDevice> devices)
        {
            foreach (ExcludedDevice device in devices)
            {
                Error error = AddExcludedDevice(device);
                if (error != null)
                {
                    yield return error;
                }
            }
            yield break;
        }

        public bool RemoveExcludedDevice(string deviceName)
        {
            int num = m_excludedDevices.FindIndex(d => string.Equals(d.Reference, deviceName, StringComparison.CurrentCultureIgnoreCase));
            if (num < 0)
            {
                return false;
            }
            try
            {
                m_excludedDevices[num].Detach();
            }
            finally
            {
                Devices.Remove(m_excludedDevices[num]);
                m_excludedDevices.RemoveAt(num);
            }
            return true;
        }

        /// <summary>
        /// After resolving against the NCBoard, the net's checks run immediately when it has an
        /// NCNet.
        /// </summary>
        public void AddPowerNet(PowerNet net)
        {
            PowerNets.Add(net);
            m_observers.AttachAllTo(net);
            if (m_ncboard != null)
            {
                net.Resolve(m_ncboard);
            }
            Project?.CheckJTAGChain();
            net.NCNet?.RunAllChecks();
        }

        public bool RemovePowerNet(string powerNetName)
        {
            PowerNet net = PowerNets[powerNetName];
            if (net != null && m_ncboard != null)
            {
                PowerNets[powerNetName].Detach();
                PowerNets.RemoveKey(powerNetName);
                Project?.CheckJTAGChain(); // because adding a PN can cause warnings
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called by ResolveBoard with the current NCBoard.
        /// </summary>
        private void ResolvePowerNets()
        {
            foreach (PowerNet net in PowerNets)
            {
                net.Resolve(m_ncboard);
            }
        }

        /// <summary>
        /// Public entry point: an exact duplicate is reported as an error.
        /// </summary>
        public Error AddConstantPin(ConstantPin pin)
        {
            return AddConstantPin(pin, false);
        }
        /// <summary>
        /// The pin's device board name is cleared first, so stored constant pins are
        /// board-relative. If adding fails, the existing pin is compared: a different state or
        /// enabled flag is always an error, and an identical pin is an error unless
        /// ignoreExactDuplicates is set. For example, adding U1.5 at a different state from the
        /// stored U1.5 gives the different-value error.
        /// </summary>
        internal Error AddConstantPin(ConstantPin pin, bool ignoreExactDuplicates)
        {
            pin.PinReference.Device.BoardName = null;

            if (m_constantPins.TryAdd(pin, out var existingPin))
            {
                pin.Board = this;
                m_observers.AttachAllTo(pin);
                if (m_ncboard != null)
                {
                    pin.Resolve(Project);
                }
                return null;
            }
            else if (pin.State != existingPin.State || pin.Enabled != existingPin.Enabled)
            {
                return new Error(pin.Location,
                    $"The constant pin {pin.PinReference.ToLink()} already exists with a different value.");
            }
            else if (!ignoreExactDuplicates)
            {
                return new Error(pin.Location,
                    $"The constant pin {pin.PinReference.ToLink()} already exists.");
            }
            else
            {
                return null;
            }
        }

        public IEnumerable<Error> AddConstantPins(IEnumerable<ConstantPin> pins)
        {
            return AddConstantPins(pins, false);
        }
        /// <summary>
        /// Runs eagerly, unlike the device Add* iterators. The error list is created only on the
        /// first error, and an empty sequence is returned when there is none.
        /// </summary>
        internal IEnumerable<Error> AddConstantPins(IEnumerable<ConstantPin> pins, bool ignoreExactDuplicates)
        {
            List<Error> returnV = null;
            foreach (ConstantPin pin in pins)
            {
                Error error = AddConstantPin(pin, ignoreExactDuplicates);
                if (error != null)
                {
                    ErrorList.Add(ref returnV, error);
                }
            }
            return returnV ?? Enumerable.Empty<Error>();
        }

        public void RemoveConstantPin(PinRef pinRef)
        {
            // Detaches only when a pin with that reference was actually removed; an unknown
            // reference does nothing.
            if (m_constantPins.TryRemove(pinRef, out ConstantPin item))
            {
                item.Detach();
            }
        }

        /// <summary>
        /// Linear search; only the first matching pin is edited, and an unknown reference does
        /// nothing.
        /// </summary>
        public void EditConstantPin(PinRef prevPinRef, DriveValue state, bool enabled, string newNote = null)
        {
            foreach (ConstantPin pin in m_constantPins)
            {
                if (pin.PinReference.Equals(prevPinRef))
                {
                    EditFoundConstantPin(pin, state, enabled, newNote);
                    return;
                }
            }
        }

        /// <summary>
        /// Edits only a pin that is already in the collection.
        /// </summary>
        public void EditConstantPin(ConstantPin pin, DriveValue state, bool enabled, string newNote = null)
        {
            if (m_constantPins.Contains(pin))
            {
                EditFoundConstantPin(pin, state, enabled, newNote);
            }
        }

        /// <summary>
        /// Add a connection to a board.
        /// </summary>
        internal Error AddConnection(IConnectionListItem cnxn)
        {
            return AddConnection(cnxn, null);
        }
        /// <summary>
        /// Rejects connections that are not valid for this board. A PDD is rejected if its
        /// reference is already in the list or is already a device. Any other connection is
        /// rejected as a duplicate, except a previously saved duplicate with the same enabled
        /// state, which is accepted silently and not added again. Accepted connections are added,
        /// attached, resolved when possible, chain-checked and have their files registered.
        /// </summary>
        internal Error AddConnection(IConnectionListItem cnxn, Connections.ConnectorResolveContext context)
        {
            if (!cnxn.IsValidForBoard(this))
            {
                //context: ErrorBase/Project
                FormattableString invalidMessage = FormattableMessage.Construct(new FormattableString[]
                {
                    $"Cannot add connection ",
                    ((IConnection)cnxn).ErrorDisplay(ShouldDisplayBoardName),
                    $" as it doesn't belong on board {Name}",
                });
                var error = new Error(cnxn.Location, invalidMessage);
                error.Screens = new[] { ScreenId.MBrBoard };
                return error;
            }

            if (cnxn is ConnectPDD pdd)
            {
                //context: ErrorBase/Project
                if (m_connectionList.ContainsConnectPddDevice(pdd.Reference.Reference))
                {
                    var error = new Error(cnxn.Location, $"Component {MakeDeviceDescriptor(pdd.Reference.Reference).ToLink()} is in the CONNECTION LIST more than once");
                    error.Screens = new[] { ScreenId.MBrBoard };
                    return error;
                }

                if (Devices.ContainsKey(pdd.Reference.Reference))
                {
                    Device device = Devices[pdd.Reference.Reference];
                    //context: ErrorBase/Project
                    var error = new Error(cnxn.Location, $"Component {MakeDeviceDescriptor(pdd.Reference.Reference).ToLink()} cannot be added as a passive device as it is already defined as {device.Type.GetDescription()} device");
                    error.Screens = new[] { ScreenId.MBrBoard, ScreenId.MBrBuildConfig };
                    return error;
                }
            }
            else
            {
                bool found = m_connectionList.Contains(cnxn);

                // Board names are filled in on a clone, so the caller's connection keeps its blank
                // names.
                IConnection clone = ((IConnection)cnxn).Clone();

                if (!found)
                {
                    // Some connections are ambiguous as to whether or not we need to fill in missing information
                    // (e.g INTERNAL X1 AND X2). We need to account for that in this search (only)
                    if (clone is ConnectDevices clonedCnxnList)
                    {
                        // Fill in blank board names so a search takes into account intra-board cases
                        if (clonedCnxnList.DeviceFrom.BoardName == null)
                        {
                            clonedCnxnList.DeviceFrom.BoardName = Name;
                        }
                        if (clonedCnxnList.DeviceTo.BoardName == null)
                        {
                            clonedCnxnList.DeviceTo.BoardName = Name;
                        }
                        found = m_connectionList.Contains(clonedCnxnList);
                    }
                    else if (clone is ConnectPins clonedCnxnPin)
                    {
                        // Fill in blank board names so a search takes into account intra-board cases
                        if (clonedCnxnPin.PinFrom.Device.BoardName == null)
                        {
                            clonedCnxnPin.PinFrom.Device.BoardName = Name;
                        }
                        if (clonedCnxnPin.PinTo.Device.BoardName == null)
                        {
                            clonedCnxnPin.PinTo.Device.BoardName = Name;
                        }
                        found = m_connectionList.Contains(clonedCnxnPin);
                    }
                    else
                    {
                        // Only ConnectDevices and ConnectPins are handled here; any other
                        // connection type throws.
                        throw new NotSupportedException("Unknown connection type");
                    }
                }

                if (found)
                {
                    if (cnxn.PreviouslySaved)
                    {
                        // Finds the stored connection equal to the clone so that its enabled flag
                        // can be compared with the incoming one.
                        IConnectionListItem foundConnection = m_connectionList.First(c => c.Equals(clone));

                        if (foundConnection.Enabled == cnxn.Enabled)
                        {
                            return null;
                        }
                        // Duplicate connection with different enabled states -- this is reportedon load in UI
                    }

                    // context: ErrorBase/Project
                    FormattableString message = FormattableMessage.Construct(new FormattableString[]
                    {
                        $"Connection ",
                        ((IConnection)cnxn).ErrorDisplay(ShouldDisplayBoardName),
                        $" is in the CONNECTION LIST more than once",
                    });
                    var error = new Error(cnxn.Location, message);
                    error.Screens = new[] { ScreenId.MBrBoard };
                    return error;
                }
            }

            m_connectionList.Add(cnxn);
            m_observers.AttachAllTo(cnxn);

            if (NCBoard != null)
            {
                cnxn.Resolve(context ?? new Connections.ConnectorResolveContext(Project, NCBoard));
            }
            Project?.CheckJTAGChain();

            m_project?.AddConnectionFiles(cnxn);
            return null;
        }

        /// <summary>
        /// Add a list of connections to a board.
        /// </summary>
        internal IEnumerable<Error> AddConnections(IEnumerable<IConnectionListItem> cnxns)
        {
            // One resolve context is shared by all connections. ToList makes the additions happen
            // immediately instead of on enumeration.
            Connections.ConnectorResolveContext context = new Connections.ConnectorResolveContext(Project, NCBoard);
            return cnxns.Select(c => AddConnection(c, context)).Where(e => e != null).ToList();
        }

        /// <summary>
        /// Only the first equal connection is removed; the loop breaks right away so the list is
        /// not enumerated after it has been changed. The return value is true only for a PDD whose
        /// file was also removed from the project's PDD files, so removing a non-PDD connection
        /// returns false.
        /// </summary>
        internal bool RemoveConnection(IConnectionListItem cnxn)
        {
            PDDFile pddFileEntry = null;
            if (cnxn is ConnectPDD)
            {
                pddFileEntry = (cnxn as ConnectPDD).PDDFile;
            }

            foreach (IConnectionListItem connection in m_connectionList)
            {
                if (connection.Equals(cnxn))
                {
                    m_connectionList.Remove(connection);
                    connection.Detach();
                    Project?.CheckJTAGChain();
                    Project?.RemoveConnectionFiles(cnxn);
                    break;
                }
            }

            // If we are removing a PDD and the referenced file is no longer used by the board and not the project (variants),
            // remove it from the used library files, and also remove it from the project variables file catalogue so it doesn't
            // report a variables issue on load.
            if (pddFileEntry != null)
            {
                IncludedLibraryFile libFileEntry = GetLibraryFile(pddFileEntry.Filename);
                if (libFileEntry != null && !UsingPDDFile(pddFileEntry))
                {
                    LibraryFiles.Remove((string)pddFileEntry.Filename);
                }

                // Reached only for PDD connections, and dereferences Project.
                bool projectUsingPDDFile = Project.UsingPDDFile(pddFileEntry);
                return !projectUsingPDDFile && Project.PDDFiles.Remove(pddFileEntry);
            }

            return false;
        }

        internal void RefreshConnectionKeys()
        {
            m_connectionList.RefreshKeys();
        }

        /// <summary>
        /// True when a base PDD connection or any variant's PDD connection uses the same file key,
        /// compared as paths.
        /// </summary>
        internal bool UsingPDDFile(PDDFile file)
        {
            return PDDConnections.Any(p => PathUtils.PathsEqual(p.PDDFile.Key, file.Key)) ||
                Variants.Any(v => v.Variations.ConnectionVariations.Any(variation => variation.Connection is ConnectPDD pDD && PathUtils.PathsEqual(pDD.PDDFile.Key, file.Key)));
        }

        /// <summary>
        /// Returns true whenever a PDD for the reference exists, whatever the inner
        /// RemoveConnection returns.
        /// </summary>
        internal bool RemoveConnection(DeviceRef devref)
        {
            ConnectPDD cThisDevice = PDDConnections.FirstOrDefault(p => p.Reference.Equals(devref));
            if (cThisDevice == null)
            {
                return false;
            }
            RemoveConnection(cThisDevice);
            return true;
        }

        public ConnectPDD GetPDDConnection(string deviceName)
        {
            return PDDConnections.FirstOrDefault(p => p.Reference.Reference == deviceName);
        }

        /// <summary>
        /// All connections resolve inside one mass-connect scope of a shared context.
        /// </summary>
        private void ResolveConnections()
        {
            Connections.ConnectorResolveContext context = new Connections.ConnectorResolveContext(Project, NCBoard);

            using (context.StartMassConnect())
            {
                foreach (IConnectionListItem conn in m_connectionList)
                {
                    conn.Resolve(context);
                }
            }
        }
        #endregion

        #region Disconnects

        public void AddDisconnects(IEnumerable<DisconnectPin> disconnects)
        {
            disconnects.ForEach(AddDisconnect);
        }

        /// <summary>
        /// Observers are attached before the duplicate test. A duplicate pin is reported as a soft
        /// error in the parse errors, which does not set ParseFailed, and the first entry is kept.
        /// </summary>
        public void AddDisconnect(DisconnectPin disconnect)
        {
            if (m_disconnects == null)
            {
                m_disconnects = new Dictionary<string, DisconnectPin>();
            }
            m_observers.AttachAllTo(disconnect);

            string key = MakeDisconnectKey(disconnect.Pin);
            if (m_disconnects.ContainsKey(key))
            {
                //context: ErrorBase/Project
                var error = new Error(disconnect.Location, $"Disconnected pin {disconnect.Pin.ToLink()} specified more than once");
                error.Screens = new[] { ScreenId.MBrBoard };
                AddSoftError(error);
                return;
            }

            m_disconnects.Add(key, disconnect);
            if (m_ncboard != null)
            {
                disconnect.Resolve(Project, m_ncboard);
            }

            Project?.CheckJTAGChain();
        }
        
        public DisconnectPin RemoveDisconnect(PinRef pin)
        {
            var dp = GetDisconnect(pin);
            if (dp == null)
            {
                return null;
            }
            dp.Detach();
            m_disconnects.Remove(MakeDisconnectKey(pin));

            Project?.CheckJTAGChain();

            return dp;
        }

        /// <summary>
        /// A null note is stored as an empty string.
        /// </summary>
        public DisconnectPin EditDisconnect(PinRef pin, string note, bool enabled = true)
        {
            var dp = GetDisconnect(pin);
            if (dp == null)
            {
                return null;
            }
            dp.Note = note ?? "";
            if (enabled)
            {
                dp.Enable();
            }
            else
            {
                dp.Disable();
            }
            return dp;
        }

        public DisconnectPin GetDisconnect(PinRef pin)
        {
            if (m_disconnects == null)
            {
                return null;
            }
            string key = MakeDisconnectKey(pin);
            m_disconnects.TryGetValue(key, out DisconnectPin dp);
            return dp;
        }

        /// <summary>
        /// Rebuilds the dictionary after pin references may have changed. Each disconnect is
        /// resolved again before it is re-keyed.
        /// </summary>
        public void RefreshDisconnectKeys()
        {
            var disconnects = m_disconnects.Values.ToList();
            m_disconnects.Clear();
            foreach (DisconnectPin dp in disconnects)
            {
                dp.Resolve(Project, m_ncboard);
                m_disconnects.Add(MakeDisconnectKey(dp.Pin), dp);
            }
        }

        /// <summary>
        /// The key is device reference and pin joined by a dot, for example U1 pin 5 gives "U1.5".
        /// The board name is not part of the key.
        /// </summary>
        private static string MakeDisconnectKey(PinRef pin)
        {
            return pin.Device.Reference + "." + pin.Pin;
        }

        private void ResolveDisconnects()
        {
            if (m_disconnects == null)
            {
                return;
            }
            foreach (DisconnectPin disconnect in m_disconnects.Values)
            {
                disconnect.Resolve(Project, m_ncboard);
            }
        }
        #endregion

        #region Manual devices

        public void AddManualDevices(IEnumerable<ManualDevice> devices)
        {
            devices.ForEach(AddManualDevice);
        }

        /// <summary>
        /// A duplicate reference becomes a soft error and the first entry is kept. A device already
        /// registered under the same reference is re-resolved so that it picks up the manual
        /// definition.
        /// </summary>
        public void AddManualDevice(ManualDevice device)
        {
            if (m_manualDevices == null)
            {
                m_manualDevices = new Dictionary<string, ManualDevice>();
            }

            if (m_manualDevices.ContainsKey(device.Reference))
            {
                //context: ErrorBase/Project
                var error = new Error(device.Location, $"Device {MakeDeviceDescriptor(device.Reference).ToLink()} specified more than once");
                error.Screens = new[] { ScreenId.MBrBoard };
                AddSoftError(error);
                return;
            }

            m_manualDevices.Add(device.Reference, device);
            if (m_ncboard != null)
            {
                // Dereferences Project, so a resolved board is expected to have a project.
                device.Resolve(Project.NCCircuit, m_ncboard);
            }

            if (Devices.TryGetValue(device.Reference, out var _))
            {
                Devices[device.Reference].ReResolve();
            }
        }

        private void ResolveManualDevices()
        {
            if (m_manualDevices == null)
            {
                return;
            }
            foreach (ManualDevice device in m_manualDevices.Values)
            {
                device.Resolve(Project.NCCircuit, m_ncboard);
            }
        }

        /// <summary>
        /// The manual entry is detached and any device with the same reference is re-resolved
        /// before the dictionary entry goes.
        /// </summary>
        public bool RemoveManualDevice(string reference)
        {
            if (m_manualDevices == null)
            {
                return false;
            }
            if (!m_manualDevices.TryGetValue(reference, out var device))
            {
                return false;
            }
            device.Detach();
            if (Devices.TryGetValue(reference, out var dev))
            {
                dev.ReResolve();
            }
            m_manualDevices.Remove(reference);
            return true;
        }

        #endregion

        #region Functional testing

        /// <summary>
        /// A test with an existing name merges in only the members it lacks, and the passed test
        /// object is discarded. A new test first has duplicate members removed, then is attached,
        /// added, and, on a resolved board, resolved and copied to the NCBoard.
        /// </summary>
        public void AddFunctionalTest(FunctionalTest test)
        {
            if (FunctionalTests.Contains(test))
            {
                List<FunctionalTestMember> extraMembers = new List<FunctionalTestMember>();
                foreach (FunctionalTestMember member in test.Members)
                {
                    if (!FunctionalTests[test.Name].ContainsMember(member))
                    {
                        extraMembers.Add(member);
                    }
                }
                FunctionalTests[test.Name].AddMembers(extraMembers);

                return;
            }

            var members = new List<FunctionalTestMember>();
            foreach (var member in test.Members)
            {
                if (!members.Contains(member))
                {
                    members.Add(member);
                }
            }

            test.ClearMembers();
            test.AddMembers(members);

            m_observers.AttachAllTo(test);

            FunctionalTests.Add(test);
            if (m_ncboard != null)
            {
                test.Resolve(Project, m_ncboard);

                CopyFuncTestToNCBoard(test);
            }
        }

        /// <summary>
        /// Does nothing until the board has an NCBoard.
        /// </summary>
        public void CopyFuncTestsToNCBoard()
        {
            if (m_ncboard != null)
            {
                foreach (FunctionalTest test in FunctionalTests)
                {
                    CopyFuncTestToNCBoard(test);
                }
            }
        }

        /// <summary>
        /// Sync back the functional tests in this board back to the ncboard
        /// When resolving a board, an ncboard is creted and linked to the
        /// functional tests.
        /// When saving files however, it is the ncboard that is the master source
        /// for functional tests, this allows funcitonal tests to be created
        /// and saved thought API calls
        /// </summary>
        private void CopyFuncTestToNCBoard(FunctionalTest test)
        {
            if (m_ncboard != null)
            {
                // An existing NC test of the same name is replaced, so repeated copies do not pile
                // up.
                NCFuncTest prevTest = m_ncboard.GetFuncTest(test.Name);
                if (prevTest != null)
                {
                    m_ncboard.RemoveFuncTest(prevTest);
                }
                NCFuncTest nc = new NCFuncTest(test.Name);
                // Only resolved members are copied; unresolved nets, devices and pins are left out
                // of the NC test.
                foreach (FunctionalTestMember member in test.Members)
                {
                    if (member is FunctionallyTestedNet ftn)
                    {
                        if (ftn.Resolved)
                        {
                            nc.Nets.Add(ftn.Net.NCNet);
                        }
                    }
                    else if (member is FunctionallyTestedDevice ftd)
                    {
                        if (ftd.Resolved)
                        {
                            nc.Devices.Add(ftd.NCComponent);
                        }
                    }
                    else if (member is FunctionallyTestedPin ftp)
                    {
                        if (ftp.Resolved)
                        {
                            nc.Pins.Add(ftp.Pin.NCPin);
                        }
                    }
                }
                m_ncboard.AddFuncTest(nc);
            }
        }

        public void AddFunctionalTests(IEnumerable<FunctionalTest> tests)
        {
            foreach (FunctionalTest test in tests)
            {
                AddFunctionalTest(test);
            }
        }

        /// <summary>
        /// An unknown name does nothing. On a resolved board the matching NC test is removed as
        /// well.
        /// </summary>
        public void RemoveFunctionalTest(string testName)
        {
            if (FunctionalTests.ContainsKey(testName))
            {
                FunctionalTest removed = FunctionalTests[testName];
                FunctionalTests.RemoveKey(testName);
                if (m_ncboard != null)
                {
                    // also update the ncboard
                    NCFuncTest prevTest = m_ncboard.GetFuncTest(testName);
                    m_ncboard.RemoveFuncTest(prevTest);
                }

                removed.Detach();
            }
        }

        private void ResolveFunctionalTests()
        {
            foreach (FunctionalTest test in FunctionalTests)
            {
                test.Resolve(m_project, m_ncboard);
            }
        }

        #endregion

        /// <summary>
        /// Needs an assigned NCBoard. The order is JTAG devices, manual devices, connections,
        /// disconnects, then all devices, power nets, constant pins and functional tests. With
        /// resolveLogic false, logic devices are left as they are. Configuration errors are
        /// recomputed at the end.
        /// </summary>
        public void ResolveBoard(bool resolveLogic)
        {
            foreach (JtagDeviceBase jBus in JtagDevices)
            {
                jBus.Resolve();
            }

            ResolveManualDevices();
            ResolveConnections();
            ResolveDisconnects();
            if (resolveLogic)
            {
                foreach (var lf in LogicDevices)
                {
                    lf.Detach();
                }
            }
            foreach (Device dev in Devices)
            {
                if (resolveLogic || !(dev is LogicDevice) )
                {
                    dev.Resolve();
                }
            }
            foreach (BoardVariantData data in Variants)
            {
                var tdvariations = data.Variations.TestDeviceVariations;
                foreach (DeviceVariation<TestDevice> td in tdvariations)
                {
                    // Test devices that exist only in variants are announced to the project here,
                    // because they are not in Devices.
                    Project?.OnTestDeviceAssignedToDeviceFile(td.Device);
                }
            }
            ResolvePowerNets();
            ResolveConstantPins();
            ResolveFunctionalTests();

            // The board type held while unresolved is copied onto the NCBoard.
            m_ncboard.Type = m_type;

            AddAllErrors();
        }

        public void ResolveLogic()
        {
            // Resolves only the logic devices, for callers that ran ResolveBoard without logic.
            var LogicFiles = Devices.OfType<LogicDevice>();
            foreach (var lf in LogicFiles)
            {
                lf.Resolve();
            }
        }

        /// <summary>
        /// Detaches every resolved item, tells the project that variant test devices no longer use
        /// their device files, clears the parse errors and withdraws the tracked configuration
        /// errors from the observers.
        /// </summary>
        public void DetachBoard()
        {
            m_netList.Detach();
            foreach (PowerNet net in PowerNets)
            {
                net.Detach();
            }
            foreach (IConnectionListItem cnxn in IntraBoardConnections)
            {
                cnxn.Detach();
            }
            foreach (ConstantPin pin in m_constantPins)
            {
                pin.Detach();
            }
            foreach (FunctionalTest test in FunctionalTests)
            {
                test.Detach();
            }
            foreach (Device device in Devices)
            {
                device.Detach();
            }
            foreach (IConnectionListItem conn in m_connectionList)
            {
                conn.Detach();
            }
            foreach (DisconnectPin pin in Disconnects)
            {
                pin.Detach();
            }
            foreach (ManualDevice manDevice in ManualDevices)
            {
                manDevice.Detach();
            }
            var tdvariations = Variants.SelectMany(c => c.Variations.TestDeviceVariations);
            foreach (DeviceVariation<TestDevice> td in tdvariations)
            {
                Project?.OnTestDeviceUnAssignedFromDeviceFile(td.Device);
            }
            RemoveAllErrors();
        }

        /// <summary>
        /// Detaches what depends on the JTAG device: power nets whose only directly connected pin
        /// is on it, connections and constant pins with a resolved endpoint of the same reference
        /// and board, all functional tests, the device itself, and test devices that wrap it or
        /// whose resolved bus pins reach it.
        /// </summary>
        internal void DetachAllRelatedToJtagDevice(JtagDeviceBase jd)
        {
            foreach (PowerNet net in PowerNets)
            {
                if (net.Resolved && net.NCNet.DirectlyConnectedPins.Count == 1)
                {
                    foreach (NCPin pin in net.NCNet.DirectlyConnectedPins)
                    {
                        if (pin.Component == jd.NCComponent)
                        {
                            // this is it
                            net.Detach();
                        }
                    }
                }
            }
            foreach (IConnectionListItem cnxn in IntraBoardConnections)
            {
                if (cnxn is ConnectDevices dc)
                {
                    if (dc.DeviceFrom.Resolved &&
                        dc.DeviceFrom.Reference == jd.Reference && dc.DeviceFrom.BoardName == jd.Board.Name)
                    {
                        // this is it
                        dc.Detach();
                    }
                    else if (dc.DeviceTo.Resolved &&
                             dc.DeviceTo.Reference == jd.Reference && dc.DeviceTo.BoardName == jd.Board.Name)
                    {
                        // this is it
                        dc.Detach();
                    }
                }
                else if (cnxn is ConnectPins pc)
                {
                    if (pc.PinFrom.Device.Resolved &&
                        pc.PinFrom.Device.Reference == jd.Reference && pc.PinFrom.Device.BoardName == jd.Board.Name)
                    {
                        // this is it
                        pc.Detach();
                    }
                    else if (pc.PinTo.Device.Resolved &&
                             pc.PinTo.Device.Reference == jd.Reference && pc.PinTo.Device.BoardName == jd.Board.Name)
                    {
                        // this is it
                        pc.Detach();
                    }
                }
            }

            foreach (ConstantPin pin in m_constantPins)
            {
                if (pin.Resolved && pin.PinReference.Device.Reference == jd.Reference && pin.PinReference.Device.BoardName == jd.Board.Name)
                {
                    pin.Detach();
                }
            }

            foreach (FunctionalTest test in FunctionalTests)
            {
                test.Detach();
            }

            if (JtagDevices.Contains(jd))
            {
                jd.Detach();
            }

            // Collected first and detached afterwards, and Distinct stops a test device from being
            // detached twice.
            List<TestDevice> removedDevices = new List<TestDevice>();
            // were the associated test devices only referenced in the jtag device?
            foreach (TestDevice td in TestDevices)
            {
                // test device has a jtag component, it's this one, remove it
                if (td.JtagDevice != null)
                {
                    if (td.JtagDevice.Equals(jd))
                    {
                        // it's this one, remove it
                        removedDevices.Add(td);
                    }
                    else if (td.Busses.SelectMany(b => b.ResolvedPins, (b, p) => (b, p)).Where(a => a.p.Component == jd.NCComponent).Select(a => a.b).Any())
                    {
                        // it's a jtag device that connects to this test device, it must go too
                        removedDevices.Add(td);
                    }
                }
                else if (jd != null)
                {
                    // test device has no jtag component, it could be jtag connected to this jtag chip, check the busses
                    if (td.Busses.SelectMany(b => b.ResolvedPins, (b, p) => (b, p)).Where(a => a.p.Component == jd.NCComponent).Select(a => a.b).Any())
                    {
                        // it's a jtag device that connects to this test device, it must go too
                        removedDevices.Add(td);
                    }
                }
                else
                {
                    removedDevices.Add(td);
                }
            }

            foreach (TestDevice td in removedDevices.Distinct())
            {
                td.Detach();
            }
        }

        /// <summary>
        /// Counterpart of DetachAllRelatedToJtagDevice. It resolves again only the items that are
        /// currently unresolved, plus all functional tests.
        /// </summary>
        internal void ResolveAllRelatedToJtagDevice(JtagDeviceBase jd)
        {
            if (m_ncboard == null)
            {
                // if the board hasn't been resolved there is nothing for us yet
                return;
            }

            if (JtagDevices.Contains(jd))
            {
                jd.Resolve();
            }

            foreach (TestDevice td in TestDevices.Where(td => !td.Resolved))
            {
                td.Resolve();
            }

            foreach (PowerNet pn in PowerNets.Where(p => !p.Resolved))
            {
                pn.Resolve(m_ncboard);
            }

            Connections.ConnectorResolveContext context = new Connections.ConnectorResolveContext(Project, NCBoard);
            using (context.StartMassConnect())
            {
                foreach (IConnectionListItem cnxn in IntraBoardConnections.Where(cnxn => !cnxn.Resolved))
                {
                    cnxn.Resolve(context); // note: this will take care of pdds too
                }
            }

            // Only constant pins on the JTAG device's reference are re-resolved.
            foreach (ConstantPin cp in m_constantPins.Where(cp => !cp.Resolved && cp.PinReference.Device.Reference == jd.Reference))
            {
                cp.Resolve(Project);
            }

            foreach (FunctionalTest test in FunctionalTests)
            {
                test.Resolve(Project, m_ncboard);
            }
        }

        private void AddAllErrors()
        {
            // The only recomputation done here is the configuration check for each test device.
            UpdateExpectedVariablesFromDeviceFiles();
        }

        /// <summary>
        /// Tracked configuration errors are withdrawn from the observers but stay in
        /// m_configErrors.
        /// </summary>
        private void RemoveAllErrors()
        {
            // Removed inherited board errors
            m_parseErrorsAndWarnings.ClearErrors();
            m_configErrors.Values.ForEach(e => m_observers.RemoveError(e));
        }

        /// <summary>
        /// Outputs Guid.Empty when no matching library file exists.
        /// </summary>
        public bool ReferencesLibraryFile(MelmeliaFile fileToCheck, out Guid libraryId)
        {
            IncludedLibraryFile foundFile = GetLibraryFile(fileToCheck);
            libraryId = foundFile?.LibraryId ?? Guid.Empty;

            return foundFile != null;
        }

        /// <summary>
        /// Looks the entry up by bare file name, then confirms it by comparing the full
        /// project-relative paths. For example, a device file lib/a.xml and a library entry
        /// other/a.xml share the name a.xml, but the paths differ, so the result is null.
        /// </summary>
        public IncludedLibraryFile GetLibraryFile(MelmeliaFile file)
        {
            string sourceFile = file.ProjectFileName;
            string sourceFileName = Path.GetFileName(sourceFile);
            var compareFile = LibraryFiles[sourceFileName];
            if (compareFile != null && PathUtils.PathsEqual(sourceFile, Io.GetPathRelativeToProject(compareFile.FileName)))
            {
                return compareFile;
            }
            return null;
        }

        /// <summary>
        /// Builds the new board's content from the old board. Devices, power nets, constant pins
        /// and functional tests are cloned, and manual devices and disconnects are rebuilt.
        /// Connections, the configuration collection, the external hardware and the variant data
        /// are handed over as the same objects. newBoard must still have an empty configuration, or
        /// SetInitialConfig throws.
        /// </summary>
        public static void CopyBoardData(Board oldBoard, Board newBoard)
        {
            foreach (var net in oldBoard.PowerNets)
            {
                var newPowerNet = net.Clone();
                newBoard.AddPowerNet(newPowerNet);
            }

            foreach (var manualDevice in oldBoard.ManualDevices)
            {
                // Only the reference and pin count are carried across to the new manual device.
                var newManual = new ManualDevice(manualDevice.Reference, manualDevice.PinCount);
                newBoard.AddManualDevice(newManual);
            }

            foreach (JtagDeviceBase jtagDevice in oldBoard.JtagDevices)
            {
                var newJtagDevice = jtagDevice.Clone();
                // The clone's Board is cleared before AddJTAGDevice sets it to the new board; the
                // same step is repeated for the other device kinds below.
                newJtagDevice.Board = null;
                newBoard.AddJTAGDevice(newJtagDevice);
                newJtagDevice.Resolve();
            }

            foreach (TestDevice testDevice in oldBoard.TestDevices)
            {
                TestDevice newTestDevice = testDevice.Clone();
                newTestDevice.Board = null;
                newBoard.AddTestDevice(newTestDevice);
                newTestDevice.Resolve();
            }

            foreach (UnfittedDevice unfittedDevice in oldBoard.UnfittedDevices)
            {
                var newUnfittedDevice = unfittedDevice.Clone();
                newUnfittedDevice.Board = null;
                newBoard.AddUnfittedDevice(newUnfittedDevice);
                newUnfittedDevice.Resolve();
            }

            foreach (IgnoredDevice ignoredDevice in oldBoard.IgnoredDevices)
            {
                var newIgnoredDevice = ignoredDevice.Clone();
                newIgnoredDevice.Board = null;
                newBoard.AddIgnoredDevice(newIgnoredDevice);
                newIgnoredDevice.Resolve();
            }

            Connections.ConnectorResolveContext context = new Connections.ConnectorResolveContext(newBoard.Project, newBoard.NCBoard);
            using (context.StartMassConnect())
            {
                foreach (IConnectionListItem cnxn in oldBoard.IntraBoardConnections)
                {
                    // This detach is only here so the event handlers stop referencing the old boards - it's no longer part of the project, the
                    // cnxn list will be GC'd along with the whole board. With it, the original pointers will also disappear
                    Error err = null;
                    // Connections are moved, not cloned, so detaching them from the old board
                    // first stops the old board's handlers from receiving their events.
                    cnxn.Detach();
                    if (cnxn is ConnectPDD)
                    {
                        err = newBoard.AddConnection(cnxn, context);
                    }
                    else if (cnxn is ConnectDevices)
                    {
                        err = newBoard.AddConnection(cnxn, context);
                    }
                    else if (cnxn is ConnectPins)
                    {
                        err = newBoard.AddConnection(cnxn, context);
                    }
                }
            }

            foreach (LogicDevice logicDevice in oldBoard.LogicDevices)
            {
                LogicDevice newLogicDevice = logicDevice.Clone();
                newLogicDevice.Board = null;

                newBoard.AddLogicDevice(newLogicDevice);

                newLogicDevice.Resolve();
            }

            foreach (ConstantPin pin in oldBoard.m_constantPins)
            {
                var newPin = pin.Clone();
                newPin.Detach();
                newBoard.AddConstantPin(newPin);
            }

            foreach (FunctionalTest test in oldBoard.FunctionalTests)
            {
                var newTest = test.Clone();
                newTest.Detach();
                newBoard.AddFunctionalTest(newTest);
            }

            foreach (DisconnectPin pin in oldBoard.Disconnects)
            {
                PinRef pinRef = new PinRef(pin.Pin.Device.Reference, pin.Pin.Pin);
                DisconnectPin newPin = new DisconnectPin(pinRef, true) { Note = pin.Note };
                newBoard.AddDisconnect(newPin);
            }

            // The new board ends up sharing the old board's configuration collection object.
            newBoard.SetInitialConfig(oldBoard.m_configValues);
            newBoard.LibraryFiles.AddRange(oldBoard.LibraryFiles);
            // Assigning through the property re-stamps the shared external hardware with the new
            // board's name.
            newBoard.ExternalHardware = oldBoard.ExternalHardware;

            foreach (var variant in oldBoard.Variants)
            {
                // AddVariantData points each variant device's Board at the new board.
                newBoard.AddVariantData(variant);
            }
        }
        #region IHardErrorSink implementation
        /// <summary>
        /// Hard errors also set ParseFailed.
        /// </summary>
        public virtual void AddHardError(Error e)
        {
            m_parseErrorsAndWarnings.Add(e);
            m_parseFailed = true;
        }
        #endregion

        #region IErrorSink implementation
        /// <summary>
        /// Soft errors are recorded but leave ParseFailed unchanged.
        /// </summary>
        public virtual void AddSoftError(Error e)
        {
            m_parseErrorsAndWarnings.Add(e);
        }
        #endregion

        public void RenameBoard(string newBoardName)
        {
            string prevBoardName = Name;

            // Test devices are detached before the rename and resolved again at the end, so their
            // device file references are rebuilt under the new name.
            foreach (TestDevice device in m_testDevices)
            {
                // remove the reference to it in the device file (but remember the association)
                device.Detach();
            }

            Name = newBoardName;

            // Rename on NCBoard also causes an NCCircuit invalidation - we need this for IO tests
            if (m_ncboard != null)
            {
                m_ncboard.Circuit.RenameBoard(m_ncboard, newBoardName);
            }

            // Connections receive both names, so they can rewrite only the endpoints that referred
            // to the old board.
            foreach (IConnectionListItem conn in m_connectionList)
            {
                conn.RenameBoard(prevBoardName, newBoardName);
            }

            if (m_disconnects != null)
            {
                foreach (var kv in m_disconnects)
                {
                    kv.Value.Pin.Device.RenameBoard(Name);
                }
            }

            foreach (ConstantPin pin in m_constantPins)
            {
                pin.PinReference.Device.RenameBoard(Name);
            }

            foreach (FunctionalTest test in FunctionalTests)
            {
                test.RenameBoard(prevBoardName, newBoardName);
            }

            foreach (TestDevice device in m_testDevices)
            {
                // Only default drivers that named the old board are renamed; drivers on other
                // boards are left as they are.
                foreach (DeviceRef driver in device.DefaultDrivers.Where(dd => dd.BoardName == prevBoardName))
                {
                    driver.RenameBoard(Name);
                }
                device.Resolve();
            }

            // Dictionaries
            PowerNets.RefreshKeys();
            FunctionalTests.RefreshKeys();
            if (m_externalBoard != null)
            {
                m_externalBoard.UutBoardName = Name;
            }

            // Pcolas
            foreach (var group in UserAssignedPcolaGroups.Concat(GeneratedPcolaGroups))
            {
                // Covers the user groups and the non-empty generated groups.
                group.ApplyBoardRename(newBoardName);
            }
        }
        /// <summary>
        /// Data equal to an existing entry replaces it. Every device variation is pointed at this
        /// board.
        /// </summary>
        internal void AddVariantData(BoardVariantData data)
        {
            if (m_variants.Contains(data))
            {
                // Replace the old one with the new one.
                m_variants.Remove(data);
            }
            m_variants.Add(data);

            foreach (var variation in data.Variations)
            {
                if (variation is DeviceVariation deviceVariation)
                {
                    deviceVariation.Device.Board = this;
                }
            }
        }
        internal void RemoveVariantData(BoardVariantData data)
        {
            m_variants.Remove(data);
        }

        #region IDeepEquatable
        /// <summary>
        /// Compares file, name, type, netlist and power nets, then devices matched by reference,
        /// then connections and the remaining lists regardless of order, then configuration values,
        /// library files and variants. The first difference returns false.
        /// </summary>
        public bool DeepEquals(Board other)
        {
            if (other == null)
            {
                return false;
            }
            if (!MelmeliaFile.Equals(Filename, other.Filename))
            {
                return false;
            }
            if (Name != other.Name)
            {
                return false;
            }
            if (Type != other.Type)
            {
                return false;
            }
            if (!m_netList.DeepEquals(other.m_netList))
            {
                return false;
            }
            if (!PowerNets.Equals(other.PowerNets))
            {
                return false;
            }
            if (m_jtagDevices.Count != other.m_jtagDevices.Count)
            {
                return false;
            }
            foreach (JtagDeviceBase jtagDevice in m_jtagDevices)
            {
                if (other.m_jtagDevices.ContainsKey(jtagDevice.Reference))
                {
                    JtagDeviceBase stub = other.m_jtagDevices[jtagDevice.Reference];
                    if (!jtagDevice.Equals(stub))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            if (m_testDevices.Count != other.m_testDevices.Count)
            {
                return false;
            }
            foreach (TestDevice testDevice in m_testDevices)
            {
                if (other.m_testDevices.ContainsKey(testDevice.Reference))
                {
                    TestDevice stub = other.m_testDevices[testDevice.Reference];
                    if (!testDevice.DeepEquals(stub))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            //LogicDevices are copied when a general save takes place, so they have to also be equatable.
            if (m_logicDevices.Count != other.m_logicDevices.Count)
            {
                return false;
            }
            foreach (var logicDevice in m_logicDevices)
            {
                if (other.m_logicDevices.TryGetValue(logicDevice.Reference, out var stub))
                {
                    if (!logicDevice.DeepEquals(stub))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            if (!m_connectionList.DeepEquals(other.m_connectionList))
            {
                return false;
            }
            if (!CompareLists(m_ignoredDevices, other.m_ignoredDevices))
            {
                return false;
            }
            if (!CompareLists(m_unfittedDevices, other.m_unfittedDevices))
            {
                return false;
            }
            if (!CompareLists(m_excludedDevices, other.m_excludedDevices))
            {
                return false;
            }
            if (!CompareLists(m_constantPins, other.m_constantPins, DeepEqualityComparer<ConstantPin>.Default))
            {
                return false;
            }
            if (!CompareLists(FunctionalTests, other.FunctionalTests, DeepEqualityComparer<FunctionalTest>.Default))
            {
                return false;
            }
            if (!CompareLists(Disconnects, other.Disconnects))
            {
                return false;
            }
            if (!CompareLists(ManualDevices, other.ManualDevices))
            {
                return false;
            }
            if (ConfigValues.Count() != other.ConfigValues.Count())
            {
                return false;
            }
            // A configuration value counts as present when any value on the other board has the
            // same OutputFormat.
            foreach (var config in ConfigValues)
            {
                if (!other.m_configValues.Any(x => x.OutputFormat == config.OutputFormat))
                {
                    return false;
                }
            }
            if (LibraryFiles.Count() != other.LibraryFiles.Count())
            {
                return false;
            }
            foreach (var libFile in LibraryFiles)
            {
                // A library file matches on file name, checksum and version.
                if (!other.LibraryFiles.Any(x => x.FileName == libFile.FileName && x.Checksum == libFile.Checksum && x.Version.Equals(libFile.Version)))
                {
                    return false;
                }
            }
            if (m_variants.Count != other.m_variants.Count)
            {
                return false;
            }
            if (m_variants.Any(v => !other.m_variants.Contains(v)))
            {
                return false;
            }
            return true;
        }

        private static bool CompareLists<T>(IEnumerable<T> lhs, IEnumerable<T> rhs) where T : class, IComparable
        {
            return CompareLists(lhs, rhs, EqualityComparer<T>.Default);
        }
        /// <summary>
        /// Sorts copies of both sequences, so element order does not matter. Two null entries at
        /// the same position are equal, and a null paired with a non-null entry is not.
        /// </summary>
        private static bool CompareLists<T>(IEnumerable<T> lhs, IEnumerable<T> rhs, IEqualityComparer<T> comparer) where T : class, IComparable
        {
            List<T> l1 = new List<T>(lhs);
            List<T> l2 = new List<T>(rhs);
            l1.Sort();
            l2.Sort();
            if (l1.Count != l2.Count)
            {
                return false;
            }
            for (int i = 0; i < l1.Count; i++)
            {
                T t1 = l1[i];
                T t2 = l2[i];
                if (t1 == null)
                {
                    if (t2 != null)
                    {
                        return false;
                    }
                }
                else if (!comparer.Equals(t1, t2))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Equals, GetHashCode and ==

        public override int GetHashCode()
        {
            // Combines only Filename and Name, the first two fields that DeepEquals compares.
            return HashCode.Combine(Filename, Name);
        }
        #endregion

        #region Saving/Compatability

        /// <summary>
        /// The highest requirement reported by EnumerateCompatVersionsInfo. Base is always yielded,
        /// so the sequence is never empty.
        /// </summary>
        internal ProjectCompatVersion CompatVersion => EnumerateCompatVersionsInfo().Max();

        /// <summary>
        /// An absolute path is split into directory and file name. A relative path is resolved
        /// against the process's current directory.
        /// </summary>
        public void Write(string filename)
        {
            var writer = new BoardFileWriter(this);
            if (PathUtils.IsAbsolute(filename))
            {
                writer.Write(Path.GetDirectoryName(filename), Path.GetFileName(filename));
                return;
            }
            writer.Write(Environment.CurrentDirectory, filename);
        }

        /// <summary>
        /// Yields one entry per feature in use, together with the items that need it. The same
        /// version can appear more than once, for example FullBoardFile from both full board info
        /// and an Excel BOM.
        /// </summary>
        public IEnumerable<CompatVersionInfo<ProjectCompatVersion>> EnumerateCompatVersionsInfo()
        {
            yield return ProjectCompatVersion.Base.ToInfo();

            if (!m_netList.IsOriginalFormat)
            {
                yield return ProjectCompatVersion.AutomaticNetlistIdentification.ToInfo();
            }

            if (m_logicDevices.Count > 0)
            {
                yield return ProjectCompatVersion.Logic.ToInfo();
            }

            if (!m_configValues.IsEmpty)
            {
                yield return ProjectCompatVersion.Configuration.ToInfo();
            }

            if (LibraryFiles.Any())
            {
                yield return ProjectCompatVersion.LibraryList.ToInfo();
            }

            var terminationRefNets = PowerNets.Where(a => a.Type == PowerNetType.TerminationRef);
            if (terminationRefNets.Any())
            {
                yield return ProjectCompatVersion.TerminationRefNet.ToInfo(terminationRefNets.Select(n => n.Name));
            }

            if (Disconnects.Any())
            {
                yield return ProjectCompatVersion.NoNetList.ToInfo("One or more pin disconnects are defined", Disconnects.Select(p => p.Pin.ToString()));
            }
            if (ManualDevices.Any())
            {
                yield return ProjectCompatVersion.NoNetList.ToInfo("The project contains one or more manual devices", ManualDevices.Select(d => Name + "." + d.Reference));
            }
            var disabledCnxns = IntraBoardConnections.Where(c => !c.Enabled);
            if (disabledCnxns.Any())
            {
                yield return ProjectCompatVersion.XJLinkConnections.ToInfo("One or more connections have been disabled", disabledCnxns.Select(c => ((IConnection)c).ConnectFrom + " -> " + ((IConnection)c).ConnectTo));
            }
            var disabledDisconnects = Disconnects.Where(d => !d.Enabled);
            if (disabledDisconnects.Any())
            {
                yield return ProjectCompatVersion.XJLinkConnections.ToInfo("One or more pin disconnects have been disabled", disabledDisconnects.Select(p => p.Pin.ToString()));
            }

            if (Type == BoardType.TestFixture)
            {
                yield return ProjectCompatVersion.ReduceTestBoards.ToInfo($"Board '{Name}' is defined as a Test Fixture board", Array.Empty<string>());
            }

            if (UserAssignedPcolas.Any())
            {
                yield return ProjectCompatVersion.PcolaSoq.ToInfo(new[] { $"Board '{Name}'" });
            }

            // Each JTAG device reports its own requirement through the visitor; any kind not
            // matched earlier falls back to Base.
            var jtagDevs = JtagDevices.Select(jd => DeviceVisitors.Visit
                    ((Device)jd,
                    null,
                    d => d.CompatVersion,
                    null,
                    d => ProjectCompatVersion.MulticoreDevices.ToInfo(new[] { d.ToDescriptor().ToString() }),
                    null, null, null, null, null,
                    _ => ProjectCompatVersion.Base.ToInfo()));

            foreach (var jtagDev in jtagDevs)
            {
                yield return jtagDev;
            }

            // Test devices with two or more default drivers.
            var multipleSuggestions = TestDevices.Where(d => d.DefaultDrivers.AtLeast(2));
            if (multipleSuggestions.Any())
            {
                yield return ProjectCompatVersion.ExternalXJEase.ToInfo(multipleSuggestions.Select(d => d.ToDescriptor().ToString()));
            }

            if (HasFullBoardInfo())
            {
                yield return ProjectCompatVersion.FullBoardFile.ToInfo(new[] { $"Board '{Name}'" });
            }
            // An Excel BOM counts only when a BOM source is set.
            if (m_bomParams.CurrentBomFileSource != BomSource.Null && m_bomParams.BomType == BomFileType.Excel)
            {
                yield return ProjectCompatVersion.FullBoardFile.ToInfo("One or more boards have an Excel BOM file", new[] { $"Board '{Name}'" });
            }

            // Any library file whose library id is not the built-in one.
            var thirdPartyTestLibraryFiles = LibraryFiles.Where(f => f.LibraryId != LibraryIds.Melmelia);
            if (thirdPartyTestLibraryFiles.Any())
            {
                yield return ProjectCompatVersion.UserDefinedLibraries.ToInfo(thirdPartyTestLibraryFiles.Select(f => $"Board '{Name}': {f.FileName}"));
            }

            if (ExcludedDevices.Count > 0)
            {
                yield return ProjectCompatVersion.ExcludedDevices.ToInfo();
            }
            // The value-from-description requirement applies only to full board files, and only
            // when some BOM source does not extract values from the description.
            if (HasFullBoardInfo())
            {
                if (BomInfo.Sources.Any(src => !src.ExtractFromDescription))
                {
                    yield return ProjectCompatVersion.FullBoardFile_ValueFromDescription.ToInfo();
                }
            }
            if (Variants.Any())
            {
                yield return ProjectCompatVersion.Variants.ToInfo();
            }
            // UnfittedSuggestionMethod defaults to 'NextGroup' (Xlink) but we want it to be 'Off' for XJChain  
            // adjust the compatibility version required to save this, to ensure we don't write it
            // and cause bigger chains to fail their xlink test
            if (RecordedCompatVersion >= ProjectCompatVersion.Variants && BomInfo.UnfittedSuggestionMethod != SuggestUnfittedMethod.None)
            {
                yield return ProjectCompatVersion.Variants.ToInfo("One or more board files have the unfitted suggestion method saved in it", Array.Empty<string>());
            }
        }

        /// <summary>
        /// True when full info was set explicitly, or when the recorded version already includes
        /// full board files.
        /// </summary>
        private bool HasFullBoardInfo()
        {
            return ContainsFullInfo || RecordedCompatVersion >= ProjectCompatVersion.FullBoardFile;
        }
        #endregion

        public override string ToString()
        {
            return $"{Name} ({this.NetList})"; // (net list description in brackets is for debugging)
        }

        /// <summary>
        /// Attaches the observer to every device, pin, connection, test, power net, disconnect, the
        /// netlist and the parse errors. Only if the observer is new to m_observers are the tracked
        /// configuration errors replayed to it and true returned; otherwise the result is false.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            foreach (Device device in Devices)
            {
                device.Attach(observer);
            }
            foreach (ConstantPin pin in m_constantPins)
            {
                pin.Attach(observer);
            }
            foreach (IConnectionListItem i in m_connectionList)
            {
                i.Attach(observer);
            }
            foreach (FunctionalTest test in FunctionalTests)
            {
                test.Attach(observer);
            }
            foreach (PowerNet net in PowerNets)
            {
                net.Attach(observer);
            }
            if (m_disconnects != null)
            {
                foreach (DisconnectPin pin in m_disconnects.Values)
                {
                    pin.Attach(observer);
                }
            }
            m_netList.Attach(observer);

            m_parseErrorsAndWarnings.Attach(observer);
            if (m_observers.Add(observer))
            {
                foreach (var pair in m_configErrors)
                {
                    if (pair.Value != null)
                    {
                        observer.AddError(pair.Value);
                    }
                }
                return true;
            }
            return false;
        }

        #region Private methods

        void ParseNetList()
        {
            // Circuit checks are suspended for the whole parse and resume when the using block
            // ends.
            using (m_ncboard.Circuit.SuspendChecks())
            {
                // we need the Project as well as the ncboard
                Trace.Assert(this.Project != null, "this.Project not null");
                Trace.Assert(m_ncboard != null, "m_ncboard not null");
                m_netList.Parse(m_ncboard);
                // When parsing fails, the NCBoard's components and nets are cleared instead of
                // being left half built.
                if (m_netList.ParseFailed)
                {
                    // the ncboard can end up in an inconsistent state when the netlist is bad
                    m_ncboard.RemoveAllComponents();
                    m_ncboard.RemoveAllNets();
                }
            }
        }

        /// <summary>
        /// Rejects a reference that is already a PDD. For an existing reference it errors when the
        /// new type's flags are all already present. A JTAG entry followed by a test device is
        /// replaced by the test device, which wraps the JTAG device; a test entry followed by a
        /// JTAG device marks the existing test device. Any other pairing is an error. A new or
        /// merged device is marked AddedToProject.
        /// </summary>
        private Error AddToAllDevices(Device device)
        {
            if (m_connectionList.ContainsConnectPddDevice(device.Reference))
            {
                //context: ErrorBase/Project
                var error = new Error(device.Location, $"Component {MakeDeviceDescriptor(device.Reference).ToLink()} is already listed as a passive device.");
                error.Screens = new[] { ScreenId.MBrBuildConfig };
                return error;
            }

            if (Devices.Contains(device))
            {
                Device existingDevice = Devices[device.Reference];
                // Subset test on flag bits: the new device is refused when every flag of its type
                // is already set on the existing device's type.
                if ((existingDevice.Type & device.Type) == device.Type)
                {
                    //context: ErrorBase/Project
                    var error = new Error(device.Location, $"Component {MakeDeviceDescriptor(device.Reference).ToLink()} is already listed as {existingDevice.Type.GetDescription()} device.");
                    error.Screens = new[] { ScreenId.MBrBuildConfig };
                    return error;
                }
                else if (existingDevice.Type.IsJtagComponent() && device.Type.IsTestComponent())
                {
                    Devices.Remove(existingDevice);
                    ((TestDevice)device).SetFunctionallyTested(existingDevice as JtagDeviceBase);
                    Devices.Add(device);
                    m_observers.AttachAllTo(device);
                }
                else if (existingDevice.Type.IsTestComponent() && device.Type.IsJtagComponent())
                {
                    ((TestDevice)existingDevice).SetFunctionallyTested(device as JtagDeviceBase);
                    // existing one already there
                }
                else
                {
                    //context: ErrorBase/Project
                    var error = new Error(device.Location, $"Component {MakeDeviceDescriptor(device.Reference).ToLink()} is {existingDevice.Type.GetDescription()} device - cannot set as {device.Type.GetDescription()} device.");
                    error.Screens = new[] { ScreenId.MBrBuildConfig };
                    return error;
                }
            }
            else
            {
                Devices.Add(device);
                m_observers.AttachAllTo(device);
            }
            device.AssignedState = DeviceProjectState.AddedToProject;
            return null;
        }

        /// <summary>
        /// Mirror of AddAllFiles. It uses m_project, so it must run before the project reference is
        /// cleared.
        /// </summary>
        private void RemoveAllFiles()
        {
            if (NetList.Filename != null)
            {
                m_project.Files.Remove(NetList.Filename);
            }
            if (Filename != null)
            {
                m_project.Files.Remove(Filename);
            }
            if (BomFile != null)
            {
                m_project.Files.Remove(BomFile);
            }
            var bomFiles = Variants.Select(x => x.BomParameters.CurrentBomFileSource?.File);
            foreach (var file in bomFiles)
            {
                if (file != null)
                {
                    m_project.Files.Remove(file);
                }
            }
            var jtagDevices = this.GetRootAndVariantJtagDevices();
            foreach (JtagDeviceBase jd in jtagDevices)
            {
                RemoveJtagDeviceFiles(jd);
            }
            var testDevices = this.GetRootAndVariantTestDevices();
            foreach (TestDevice td in testDevices)
            {
                td.DeviceFile?.RemoveDevice(td);
            }
            foreach (IConnectionListItem cnxn in m_connectionList)
            {
                m_project.RemoveConnectionFiles(cnxn);
            }
            foreach (var variant in Variants)
            {
                foreach (var connectionVariation in variant.Variations.ConnectionVariations)
                {
                    m_project.RemoveConnectionFiles(connectionVariation.Connection);
                }
            }
        }

        /// <summary>
        /// Registers the netlist, board file, BOM files, BSDL and device files, and connection
        /// files with the project, for both the base board and the variants.
        /// </summary>
        private void AddAllFiles()
        {
            if (NetList.Filename != null)
            {
                m_project.Files.Add(NetList.Filename);
            }
            if (Filename != null)
            {
                m_project.Files.Add(Filename);
            }
            if (BomFile != null)
            {
                m_project.Files.Add(BomFile);
            }
            var bomFiles = Variants.Select(x => x.BomParameters.CurrentBomFileSource?.File);
            foreach (var file in bomFiles)
            {
                if (file != null)
                {
                    m_project.Files.Add(file);
                }
            }
            var jtagDevices = this.GetRootAndVariantJtagDevices();
            foreach (JtagDeviceBase jd in jtagDevices)
            {
                AddJtagDeviceFiles(jd);
            }
            var testDevices = this.GetRootAndVariantTestDevices();
            foreach (TestDevice td in testDevices)
            {
                if (td.DeviceFile != null)
                {
                    // When the project already holds a different device file object under the same
                    // key, the test device is switched to the project's object so that only one
                    // instance is used.
                    if (m_project.DeviceFiles.Contains(td.DeviceFile) && m_project.DeviceFiles[td.DeviceFile.Key] != td.DeviceFile)
                    {
                        // this device file already exists in the project, use that instead
                        td.DeviceFile = m_project.DeviceFiles[td.DeviceFile.Key];
                    }
                    else
                    {
                        td.DeviceFile.AddDevice(td, m_project);
                    }
                }
            }
            foreach (IConnectionListItem cnxn in m_connectionList)
            {
                m_project.AddConnectionFiles(cnxn);
            }
            foreach (var variant in Variants)
            {
                foreach (var connectionVariation in variant.Variations.ConnectionVariations)
                {
                    m_project.AddConnectionFiles(connectionVariation.Connection);
                }
            }
        }

        private void BomFileSourceChanged(object sender, EventArgs e)
        {
            // Event handler that keeps BomFile, and with it the project's file list, in step with
            // the current BOM source.
            BomFile = GetCurrentBomFile();
        }

        private MelmeliaFile GetCurrentBomFile()
        {
            // BomSource.Null means no source, so null is returned.
            BomSource src = m_bomParams.CurrentBomFileSource;
            if (src != BomSource.Null)
            {
                return src.File;
            }
            return null;
        }

        void EditFoundConstantPin(ConstantPin pin, DriveValue state, bool enabled, string newNote)
        {
            pin.State = state;
            pin.Enabled = enabled;
            // A null note keeps the existing note; the state and enabled flag are always
            // overwritten.
            pin.Note = (newNote ?? pin.Note);
        }

        void ResolveConstantPins()
        {
            foreach (ConstantPin pin in m_constantPins)
            {
                // Resolves each constant pin against the project.
                pin.Resolve(Project);
            }
        }
        #endregion

        public void Accept(ProjectFileVisitor visitor)
        {
            // Double dispatch: the visitor's Board overload handles this file.
            visitor.Visit(this);
        }
    }
}

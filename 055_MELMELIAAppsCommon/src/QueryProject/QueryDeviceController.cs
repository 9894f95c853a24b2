/*
 * Answers read-only questions about the boards, devices and files of a loaded project for callers
 * such as views and categorisation code. The project preamble and developer project are read from
 * the project state once, in the constructor. Netlist lookups go to the net classes controller,
 * library lookups to the library query service and display names to the display name service. Most
 * device queries find a board by the descriptor's board name and then a device, PDD connection or
 * netlist component by reference; when nothing is found they return false, null, an empty sequence
 * or a placeholder instead of throwing. Library methods combine board library references with the
 * project's own library file list to name a file's library and to build categorisation
 * identifiers, while the resistor and capacitor checks look at pin counts and at whether each
 * pin's net is power or ground.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.Categorisation;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Autofac;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;
using static MELMELIA.ProjectClasses.DeviceVisitors;
using static MELMELIA.ProjectClasses.ExternalHardware.ExternalHardwareExtensions;

namespace MELMELIA.AppsCommon.QueryProject
{
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    public class QueryDeviceController : IQueryDeviceController
    {
        #region Fields

        /// <summary>
        /// Backs most queries: boards, device and include files, library files, the netlist circuit
        /// and connections. It is captured once and never reassigned, so an instance only reflects
        /// the project that was current when it was built.
        /// </summary>
        private readonly Project m_project;
        /// <summary>
        /// Used only for the lists of unused device files and unused PDD files.
        /// </summary>
        private readonly MelmeliaProject m_xjdFile;
        private readonly INetClassesController m_netClassesController;
        private readonly ILibraryQueryService m_queryLibrary;
        private readonly IDisplayNameService m_displayNameService;
        #endregion

        #region Constructors

        public QueryDeviceController(
            IProjectState projectState,
            INetClassesController netClassesController,
            ILibraryQueryService queryLibrary,
            IDisplayNameService displayNameService)
        {
            m_project = projectState.Preamble;
            m_xjdFile = projectState.DeveloperProject;
            m_netClassesController = netClassesController;
            m_queryLibrary = queryLibrary;
            m_displayNameService = displayNameService;
        }

        #endregion

        #region IQueryDeviceController interface

        /// <summary>
        /// Return a string representing the display name describing the device.
        /// </summary>
        public string DisplayName(DeviceDescriptor device) 
        {
            // Naming is fully delegated, so display names here always match those produced by the
            // shared display name service.
            return m_displayNameService.DisplayName(device);
        }

        /// <summary>
        /// Return the library name (if any, plus the filename appended to the library name.
        /// </summary>
        public string AppendLibraryNameToFile(MelmeliaFile file)
        {
            // A known library name gives a result such as "file.xjd (LibA)". The unknown-library
            // placeholder is not shown as a name; it falls through to the board check below.
            string libraryName = GetBasicLibraryNameForFile(file);
            if (!String.IsNullOrEmpty(libraryName) && libraryName != Resources.UnknownLibraryName)
            {
                return file.ProjectFileName + " (" + libraryName + ")";
            }

            // No usable library name, but some board still references the file as a library file,
            // so the generic "(Library)" suffix is used.
            if (AllBoards.Any(b => b.ReferencesLibraryFile(file, out _)))
            {
                return file.ProjectFileName + " (Library)";
            }

            return file.ProjectFileName;
        }

        /// <summary>
        /// Return the library name if any.
        /// </summary>
        public string GetBasicLibraryNameForFile(MelmeliaFile file)
        {
            IEnumerable<IncludedLibraryFile> libraryFiles = GetLibraryFiles(file);
            // Distinct then SingleOrDefault gives Guid.Empty when no entry matches and the one id
            // when every entry shares it. If entries name two different libraries, SingleOrDefault
            // throws InvalidOperationException.
            Guid id = libraryFiles.Select(lf => lf.LibraryId).Distinct().SingleOrDefault();
            // With Guid.Empty the placeholder is never substituted, so an unmatched file yields a
            // null or empty name, which callers treat as "not from a library".
            return GetBasicLibraryNameForFile(id);
        }

        public Version GetFileVersion(MelmeliaFile file)
        {
            IEnumerable<IncludedLibraryFile> libraryFiles = GetLibraryFiles(file);
            Guid id = libraryFiles.Select(lf => lf.LibraryId).Distinct().SingleOrDefault();
            IXJEaseLibrary library = m_queryLibrary.GetLibraryById(id);
            // Falls back to version 0.0 when the library or the file within it is not found, so
            // callers never receive null.
            return library?.GetFile(file.FileName)?.Version ?? new Version();
        }

        /// <summary>
        /// A non-empty id whose library cannot be resolved gets the unknown-library placeholder. An
        /// empty id keeps whatever the lookup returned, so "no library" and "missing library" stay
        /// distinguishable.
        /// </summary>
        private String GetBasicLibraryNameForFile(Guid id)
        {
            string libraryName = m_queryLibrary.GetLibraryById(id)?.Name;
            if (String.IsNullOrEmpty(libraryName) && id != Guid.Empty)
            {
                libraryName = Resources.UnknownLibraryName;
            }
            return libraryName;
        }

        private IEnumerable<IncludedLibraryFile> GetLibraryFiles(MelmeliaFile file)
        {
            // Deferred query: each board's library entry for the file, with boards that do not
            // hold one dropped. It is re-evaluated every time the result is enumerated.
            IEnumerable<IncludedLibraryFile> libraryFiles = AllBoards
                .Select(b => b.GetLibraryFile(file)).Where(f => f != null);

            // Project-level library files are keyed by bare file name, so the directory is
            // stripped before the lookup.
            string filename = Path.GetFileName(file.FileName);
            IncludedLibraryFile includedProjectLibrary = 
                            m_project.LibraryFiles[filename];

            // A same-named entry only counts when its project-relative path equals the file's
            // project file name. This stops a file in another folder with the same name being
            // attributed to the project library.
            bool projectLibraryMatches = includedProjectLibrary != null && PathUtils.PathsEqual(file.ProjectFileName, m_project.Io.GetPathRelativeToProject(includedProjectLibrary.FileName));

            if (!projectLibraryMatches)
            {
                return libraryFiles;
            }

            // The project-level entry is added after any board entries, and its library id takes
            // part in the distinct-id check of the callers.
            return libraryFiles.Append(includedProjectLibrary);
        }

        public LibraryFileInfo GetLibraryFileInfo(MelmeliaFile file, IncludedLibraryFile libraryFile = null, string storedChecksum = null)
        {
            // A supplied library entry's id is used directly; otherwise the id is derived from the
            // board and project references.
            string libraryName = libraryFile == null ? 
                GetBasicLibraryNameForFile(file) : 
                GetBasicLibraryNameForFile(libraryFile.LibraryId);

            // An empty name means the file is not a library file, so the info carries an empty
            // name and both flags false.
            if (String.IsNullOrEmpty(libraryName))
            {
                return new LibraryFileInfo("", false, false);
            }

            // Only an explicit false from the checksum check sets the third LibraryFileInfo
            // argument; true and null both leave it false.
            bool? checksumMismatch = DoesChecksumMatch(file, libraryFile?.Checksum, storedChecksum);
            // Only the Melmelia library is checked for a newer version; when either version is
            // missing the lifted comparison is false and no update is suggested.
            bool updateFile = libraryFile != null && libraryFile.Version < m_queryLibrary.GetMelmeliaLibrary()?.GetFile(file.FileName)?.Version;
            return new LibraryFileInfo(libraryName, updateFile, checksumMismatch == false);
        }

        public bool? DoesChecksumMatch(MelmeliaFile file, string libraryFileChecksum = null, string storedChecksum = null)
        {
            return m_queryLibrary.DoesChecksumMatch(file, libraryFileChecksum, storedChecksum);
        }

        public string DeviceNote(DeviceDescriptor descriptor)
        {
            // For the board named by the descriptor, three sources are tried in order: the device
            // collection by reference, then the PDD connections, then the manual devices. The
            // first non-null one supplies the note. A null descriptor gives a null board name, so
            // normally no board matches.
            INote note =
                AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName)?.Devices[descriptor.Reference] ??
                (INote)AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName)?.FindPDDConnection(descriptor.Reference) ??
                AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName)?.ManualDevices.
                  FirstOrDefault(d => d.Reference == descriptor.Reference);

            // An empty string, never null, is returned when no source matches or the note itself
            // is null.
            return note?.Note ?? "";
        }

        /// <summary>
        /// returns the subset of devices marked as in the circuit (the devices on the board
        /// at assembly time
        /// </summary>
        public IEnumerable<DeviceDescriptor> GetDevicesInCircuit()
        {
            // Both public device lists share GetDevices and differ only in the set of boards
            // passed in.
            return GetDevices(AllBoards);
        }

        /// <summary>
        /// returns the subset of devices marked as 'In External' Files - i.e. Test Device files
        /// containing a ConnectExternal section
        /// </summary>
        public IEnumerable<DeviceDescriptor> GetDevicesOnExternalHardware()
        {
            return GetDevices(ExternalBoards);
        }

        private IEnumerable<DeviceDescriptor> GetDevices(IEnumerable<IBoard> boards)
        {
            // Boards without netlist board data are skipped. ToList takes a snapshot, so later
            // project changes do not alter a returned list.
            return boards.Where(board => board.NCBoard != null)
                         .SelectMany(board => board.NCBoard.Components,
                                     (board, device) => device.ToDescriptor())
                         .ToList();
        }

        public IEnumerable<NCComponent> GetNCComponentsInCircuit()
        {
            // Unlike GetDevices this is deferred and reads the circuit boards directly, so it
            // reflects the circuit at the time of enumeration.
            return m_project.NCCircuit.Boards.SelectMany(b => b.Components);
        }

        public IEnumerable<DeviceDescriptor> GetTestDevicesInCircuit()
        {
            // Keeps only components whose type counts as a test component, then converts them to
            // descriptors lazily.
            return GetNCComponentsInCircuit()
                   .Where(device => device.ComponentType.IsTestComponent())
                   .Select(device => device.ToDescriptor());
        }

        /// <summary>
        /// Any file references in PDD files, i.e. PDD.Filename added to list if not already present.
        /// </summary>
        public IEnumerable<IIdentifier> AllPDDFileCategorisationRecords
        {
            get
            {
                // Gathers the PDD files referenced by board PDD connections, plus the unused PDD
                // files from the developer project turned into file objects. Distinct collapses
                // duplicates so each file yields one record.
                IEnumerable<MelmeliaFile> fileRecords = AllBoards
                    .SelectMany(b => b.PDDConnections)
                    .Select(pdd => pdd.Filename)
                    .Concat(AllUnusedPDDFiles.Select(AsMelmeliaFile))
                    .Distinct();

                foreach (var fileRecord in fileRecords)
                {
                    // The first board that references the file as a library file decides the
                    // identifier type; with no such board a plain file identifier results.
                    Board board = AllBoards.FirstOrDefault(b => b.ReferencesLibraryFile(fileRecord, out _));
                    yield return GetFileIdentifier(board, fileRecord);
                }
            }
        }

        private MelmeliaFile AsMelmeliaFile(ExtraPddInfo p)
        {
            // Unused PDD entries carry only a file name, so they are wrapped as IncludePDD files
            // through the project IO.
            return m_project.Io.CreateFile(p.Filename, MelmeliaFileType.IncludePDD);
        }

        public IEnumerable<IIdentifier> AllDeviceFileCategorisationRecords
        {
            get
            {
                // Used and unused device files are merged and de-duplicated before building one
                // identifier per file.
                IEnumerable<DeviceFile> allDeviceFiles = AllDeviceFiles.Concat(AllUnusedDeviceFiles).Distinct();
                foreach (DeviceFile file in allDeviceFiles)
                {
                    Board board = AllBoards.FirstOrDefault(b => b.ReferencesLibraryFile(file.FileName, out _));
                    yield return GetFileIdentifier(board, file.FileName);
                }
            }
        }

        public IEnumerable<LogicIdentifier> AllLogicCategorisationRecords
        {
            get
            {
                // One identifier per logic device; Distinct relies on LogicIdentifier equality, so
                // devices sharing file, type key, footprint and namespace give one record.
                return AllBoards.SelectMany(b => b.LogicDevices)
                    .Select(ld => new LogicIdentifier(ld.LDDFile.File, ld.DeviceTypeKey, new LogicFootPrint(ld.FootPrintKey), ld.Namespace))
                    .Distinct();
            }
        }

        public bool IsLogicDeviceKeyFound(DeviceDescriptor descriptor, LogicFootPrint footprint)
        {
            // Both arguments are guarded, so a null descriptor or footprint throws rather than
            // returning false.
            Guard.AgainstNull(descriptor, nameof(descriptor));
            Guard.AgainstNull(footprint, nameof(footprint));

            var logicDevice = FindLogicDevice(descriptor);
            if (logicDevice == null)
            {
                return false;
            }

            // The boolean result of TryGetValue is not checked; the null-conditional on type below
            // covers a missing device type.
            logicDevice.LDDFile.LogicDeviceTypes.TryGetValue(logicDevice.Namespace, logicDevice.DeviceTypeKey, out LogicDeviceType type);
            // The key counts as found only when the device type has a pin-out for the footprint's
            // designator.
            return type?.FindPinOut(footprint.Designator) != null;
        }

        /// <summary>
        /// return io context associated with board containing this device
        /// </summary>
        public IIoContext GetBoardIoContext(DeviceDescriptor descriptor)
        {
            // Returns null when the descriptor is null or no board has that name.
            return AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName)?.Io;
        }

        /// <summary>
        /// return true if the TestDevice File was found and can be parsed.
        /// </summary>
        public bool IsTestDeviceFileParsed(string filename)
        {
            // A file unknown to the project and a file whose parse failed both give false.
            return m_project.DeviceFiles.TryGetValue(filename, out DeviceFile deviceFile)
                && !deviceFile.ParseFailed;
        }

        public bool IsJTAGDevice(DeviceDescriptor descriptor)
        {
            Device device = GetProjectClassesDeviceFromDescriptor(descriptor);
            if (device == null)
            {
                return false;
            }
            // True comes through the jtagDevice and mcd handlers and false through otherwise;
            // every other handler is passed as null. Both plain JTAG devices and multicore devices
            // therefore count.
            return Visit(device,
                         ignoredDevice: null,
                         jtagDevice: _ => true,
                         logicDevice: null,
                         mcd: _ => true,
                         testDevice: null,
                         unFittedDevice: null,
                         excludedDevice: null,
                         testChipActual: null,
                         mcdActual: null,
                         otherwise: _ => false);
        }

        public bool IsConnectDevice(DeviceDescriptor descriptor)
        {
            // An unknown board name gives false before any connection is inspected.
            var board = GetBoard(descriptor.BoardName);
            if (board == null)
            {
                return false;
            }

            var asRef = DeviceDescriptorExtensions.ToDeviceRef(descriptor);

            // Matches a connection at either end, so the direction of the connection does not
            // matter.
            bool OnDevTo(ConnectDevices con)
                => con.DeviceTo.Equals(asRef) || con.DeviceFrom.Equals(asRef);

            // Connections on the device's own board are checked first; inter-board connections are
            // searched only when none match.
            if (board.DeviceConnections.Any(OnDevTo))
            {
                return true;
            }

            // Inter-board connections include other kinds, so only device-to-device connections
            // are considered.
            return m_project.InterBoardConnections.OfType<ConnectDevices>().Any(OnDevTo);
        }

        public bool IsJTAGTestDevice(DeviceDescriptor descriptor)
        {
            Board board = AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName);
            var testDevice = board?.TestDevices[descriptor.Reference];
            if (testDevice == null)
            {
                return false;
            }

            // The cast to Device reaches the type, and only JTAG test component types give true.
            return ((Device)testDevice).Type.IsJtagTestComponent();
        }

        public bool IsMultiCoreDevice(DeviceDescriptor descriptor)
        {
            // we already have a Multicore descriptor
            if (descriptor is JtagDeviceDescriptor jtagDesc && jtagDesc.IsMcdCore)
            {
                // A descriptor already naming one core is not reported as multicore, so callers do
                // not treat a core as the parent device.
                return false;
            }

            Device device = GetProjectClassesDeviceFromDescriptor(descriptor);
            if (device == null)
            {
                return false;
            }

            // Only the mcd handler returns true, so plain JTAG devices give false here, unlike
            // IsJTAGDevice.
            return Visit(device,
                         ignoredDevice: null,
                         jtagDevice: null,
                         logicDevice: null,
                         mcd: _ => true,
                         testDevice: null,
                         unFittedDevice: null,
                         excludedDevice: null,
                         testChipActual: null,
                         mcdActual: null,
                         otherwise: _ => false);
        }

        public IEnumerable<PinDescriptor> GetMcdTdiPinDescriptors(DeviceDescriptor descriptor)
        {
            Device device = GetProjectClassesDeviceFromDescriptor(descriptor);

            // A test device contributes its underlying JTAG device; any other device, or none,
            // yields an empty sequence.
            JtagDeviceBase deviceAsJtag = device as JtagDeviceBase ?? (device as TestDevice)?.JtagDevice;
            if (deviceAsJtag == null)
            {
                return Enumerable.Empty<PinDescriptor>();
            }
            // Only the mcd handler produces pins: one PinDescriptor per chain in the device's
            // file, each pointing at that chain's TDI pin. For example, a file with two chains
            // yields two descriptors for the same device.
            return Visit(deviceAsJtag,
                         ignoredDevice: _ => Enumerable.Empty<PinDescriptor>(),
                         jtagDevice: _ => Enumerable.Empty<PinDescriptor>(),
                         logicDevice: _ => Enumerable.Empty<PinDescriptor>(),
                         mcd: d => d.File.Chains.Select(c => new PinDescriptor(d.ToDescriptor(), c.Pins.Tdi)),
                         testDevice: _ => Enumerable.Empty<PinDescriptor>(),
                         unFittedDevice: _ => Enumerable.Empty<PinDescriptor>(),
                         excludedDevice: _ => Enumerable.Empty<PinDescriptor>(),
                         testChipActual: (_, _1) => Enumerable.Empty<PinDescriptor>(),
                         mcdActual: (_, _1) => Enumerable.Empty<PinDescriptor>(),
                         otherwise: _ => Enumerable.Empty<PinDescriptor>());

        }

        public bool IsLogicDevice(DeviceDescriptor descriptor)
        {
            Device device = GetProjectClassesDeviceFromDescriptor(descriptor);
            if (device == null)
            {
                return false;
            }
            return Visit(device,
                         ignoredDevice: null,
                         jtagDevice: null,
                         logicDevice: _ => true,
                         mcd: null,
                         testDevice: null,
                         unFittedDevice: null,
                         excludedDevice: null,
                         testChipActual: null,
                         mcdActual: null,
                         otherwise: _ => false);
        }

        public IIdentifier GetCategorisationRecord(DeviceDescriptor descriptor)
        {
            // Devices are tried before PDD connections, so a reference present in both resolves to
            // the device record.
            Device device = GetProjectClassesDeviceFromDescriptor(descriptor);
            if (device != null)
            {
                return GetCategorisationRecord(device);
            }

            ConnectPDD connectPdd = GetProjectClassesConnectPDDFromDescriptor(descriptor);
            if (connectPdd != null)
            {
                return GetCategorisationRecord(connectPdd);
            }

            return null;
        }

        public IIdentifier GetCategorisationRecord(Device device)
        {
            // A test device is identified through its own board and file. A logic device gets a
            // LogicIdentifier, and any other device type gets null.
            if (device is TestDevice td)
            {
                return GetFileIdentifier(td.Board, td.Filename);
            }

            if (device is LogicDevice ld)
            {
                return new LogicIdentifier(ld.Filename, ld.DeviceTypeKey, new LogicFootPrint(ld.FootPrintKey), ld.Namespace);
            }
            return null;
        }

        public IIdentifier GetCategorisationRecord(ConnectPDD connectPdd)
        {
            // Uses the first board that holds the connection; with no board a plain file
            // identifier results.
            Board board = AllBoards.
                FirstOrDefault(b => connectPdd.IsOnBoard(b));
            return GetFileIdentifier(board, connectPdd.Filename);
        }

        public IEnumerable<DeviceDescriptor> GetJTAGDevicesInProject()
        {
            // ToList snapshots the descriptors, unlike the live collection properties below.
            return m_project.JtagDevices.Select(d => d.ToDescriptor()).ToList();
        }

        /// <summary>
        /// These properties expose project collections directly. Only AllResolvedTestDevices
        /// filters, keeping test devices marked as resolved.
        /// </summary>
        public IEnumerable<DeviceFile> AllDeviceFiles => m_project.DeviceFiles;
        public IEnumerable<MelmeliaFile> AllProjectIncludeFiles => m_project.IncludeFiles;
        public IEnumerable<DeviceFile> AllUnusedDeviceFiles => m_xjdFile.UnusedDeviceFiles;
        public IEnumerable<ExtraPddInfo> AllUnusedPDDFiles => m_xjdFile.UnusedPddFiles;
        public IEnumerable<TestDevice> AllResolvedTestDevices => m_project.TestDevices.Where(td => td.Resolved);

        public TestDevice GetTestDevice(NCComponent comp)
        {
            return m_project.TestDevices.FirstOrDefault(td => td.NCComponent == comp);
        }

        public LogicDevice GetLogicDevice(NCComponent comp)
        {
            return m_project.LogicDevices.FirstOrDefault(ld => ld.NCComponent == comp);
        }

        public ConnectPDD GetPDDConnection(NCComponent comp)
        {
            // The component's board must exist in the project, because the result of GetBoard is
            // not null-checked before its PDD connections are read.
            return GetBoard(comp.Board.Name).PDDConnections.FirstOrDefault(pdd => pdd.Reference.NCComponent == comp);
        }
           
        public IEnumerable<ConnectDevices> DeviceToDeviceConnections => m_project.AllDeviceToDeviceConnections;
        public IEnumerable<string> AllBoardNames => AllBoards.Select(b => b.Name);
        public IEnumerable<string> AllLayoutBoardNames => AllBoards.Where(b => b.HasLayout).Select(b => b.Name);
        public IEnumerable<Board> AllBoards => m_project.Boards;
        public IEnumerable<string> ExternalBoardNames => ExternalBoards.Select(b => b.Name);
        public IEnumerable<ExternalBoard> ExternalBoards => m_project.ExternalBoards;

        public Board GetBoard(string boardName)
        {
            return m_project.Boards[boardName];
        }

        public Guid GetLibraryIdForFile(MelmeliaFile file)
        {
            // Guid.Empty is returned when no board references the file or the referencing board
            // holds no library entry for it.
            return AllBoards.FirstOrDefault(b => b.ReferencesLibraryFile(file, out _))?.GetLibraryFile(file)?.LibraryId ?? Guid.Empty;
        }

        private IIdentifier GetFileIdentifier(Board board, MelmeliaFile file)
        {
            // Only a board reference with a non-empty library id yields a library identifier;
            // every other case gives a plain file identifier.
            if (board != null && board.ReferencesLibraryFile(file, out Guid id) && id != Guid.Empty)
            {
                // If the library cannot be found, the unknown-library name is used instead.
                return new XJEaseLibraryIdentifier(file, id, GetBasicLibraryNameForFile(id));
            }
            else
            {
                return new FileIdentifier(file);
            }
        }

        private Device GetProjectClassesDeviceFromDescriptor(DeviceDescriptor descriptor)
        {
            // The shared lookup pattern: board by name, then the board's collection indexed by
            // reference. A null descriptor or unknown board gives null.
            Board board = AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName);
            return board?.Devices[descriptor.Reference];
        }

        private ConnectPDD GetProjectClassesConnectPDDFromDescriptor(DeviceDescriptor descriptor)
        {
            Board board = AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName);
            // Matches on the reference string of each PDD connection's device reference.
            return board?.PDDConnections.FirstOrDefault(c => c.Reference.Reference == descriptor.Reference);
        }

        private LogicDevice FindLogicDevice(DeviceDescriptor descriptor)
        {
            Board board = AllBoards.FirstOrDefault(b => b.Name == descriptor?.BoardName);
            return board?.LogicDevices[descriptor.Reference];
        }

        public bool DeviceExistsInCircuit(DeviceDescriptor descriptor)
        {
            // Existence is decided only by the netlist component lookup, not by the board device
            // collections.
            return m_netClassesController.GetNCComponent(descriptor) != null;
        }

        public StringKeyCollection<PinDescriptor> GetPinsOnDevice(DeviceDescriptor descriptor)
        {
            // An unknown device yields an empty collection rather than null.
            IEnumerable<PinDescriptor> pins = m_netClassesController.GetNCComponent(descriptor)?.Pins.Select(p => p.ToDescriptor()) ?? Enumerable.Empty<PinDescriptor>();
            return new StringKeyCollection<PinDescriptor>(pins);
        }

        public int GetDevicePinCount(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            // -1 separates an unknown device from a component with zero pins.
            return comp?.Pins.Count ?? -1;
        }

        public bool IsJTAGComponent(DeviceDescriptor descriptor)
        {
            Device device =GetProjectClassesDeviceFromDescriptor(descriptor);
            // Needs both a project device and its netlist component; either one missing gives
            // false.
            return device?.NCComponent != null && device.NCComponent.IsJtagComponent;
        }

        public string GetResistanceValue(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            // "Unknown" is returned when the component is missing or has no resistance
            // description.
            return comp?.Bom.GetResistanceDescription() ?? "Unknown";
        }

        /// <summary>
        /// Return whether this component has an unspecified component type
        /// </summary>
        public bool IsDeviceUncategorised(DeviceDescriptor descriptor, bool requiredCategorisationOnly = false)
        {
            // A device missing from the netlist is reported as not uncategorised.
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }

            if (requiredCategorisationOnly)
            {
                // With the flag set, the answer is whether categorisation is required, whatever
                // the current component type.
                return comp.IsCategorisationRequired();
            }

            return comp.ComponentType == NCCompType.Unspecified;
        }

        /// <summary>
        /// Return whether this component has a component type or requires categorisation
        /// </summary>
        public bool IsDeviceCategorisedOrRequiresCategorisation(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }
            // Counts as categorised when a type is set, or when categorisation is still required
            // while the type is unspecified.
            return comp.ComponentType != NCCompType.Unspecified || comp.IsCategorisationRequired();
        }

        /// <summary>
        /// Return whether this component with the given settings can have its settings reset to Unassigned
        /// </summary>
        public bool CanBeUnassigned(DeviceSettingsDescriptor deviceSettings)
        {
            // JTAG device settings can never be reset, JTAG test device settings always can, and
            // any other settings can be reset unless they belong to a connect device. Null
            // settings throw.
            switch (deviceSettings)
            {
                case JTAGDeviceDescriptor _:
                    return false;
                case JTAGTestDeviceDescriptor _:
                    return true;
                case null:
                    throw new InvalidOperationException();
                default:
                    return !deviceSettings.IsConnectDevice;
            }
        }

        public bool IsViewable(DeviceDescriptor desc)
        {
            NCComponent nccomp = m_netClassesController.GetNCComponent(desc);
            if (nccomp == null)
            {
                // device no longer in netlist
                return false;
            }

            // A component still known to the controller can be marked as outside the netlist,
            // which also makes it not viewable.
            return nccomp.InNetlist;
        }

        public bool IsManual(DeviceDescriptor desc)
        {
            NCComponent nccomp = m_netClassesController.GetNCComponent(desc);
            return nccomp is ManualComponent;
        }

        public bool IsDevicePullResistor(DeviceDescriptor descriptor, string resistorRegex = "")
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }
            // Requires the component's own pull classification and also no conflicting pull
            // resistor on the same signal net.
            return comp.IsPullResistor() &&
                   !FindPullResistorConflicts(comp, resistorRegex).Any();
        }

        public bool DoesDeviceLookLikePullResistor(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            // A missing component gives a null count, which is not 2, so it returns false.
            if (comp?.Pins.Count != 2)
            {
                return false;
            }

            if (Regex.IsMatch(comp.Reference, BuiltInFilterType.Resistor.GetDefaultRegex()))
            {
                // Exactly one pin must sit on a power or ground net. Pins on 3V3 and SIG count
                // once, giving true; pins on GND and 3V3 count twice, giving false.
                return comp.Pins.Count(pin => pin.Net.Category.IsPowerGround()) == 1;
            }
            return false;
        }

        public bool IsDeviceSeriesResistor(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }
            return comp.IsSeriesResistor();
        }

        public bool IsDeviceBiasTermResistor(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }
            return comp.IsBiasTermResistor();
        }

        public bool IsDeviceDiffTermResistor(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }
            return comp.IsDiffTermResistor();
        }

        public bool IsDeviceLowValueResistor(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }
            return comp.IsLowValueResistor();
        }

        public bool IsDeviceIndeterminateResistor(DeviceDescriptor descriptor, string resistorRegex)
        {
            // Indeterminate means none of the four classifications applies. A device missing from
            // the netlist fails all four, so it is reported as indeterminate.
            return !IsDeviceSeriesResistor(descriptor) &&
                   !IsDevicePullResistor(descriptor, resistorRegex) &&
                   !IsDeviceBiasTermResistor(descriptor) &&
                   !IsDeviceDiffTermResistor(descriptor);
        }

        private IEnumerable<string> FindPullResistorConflicts(NCComponent comp, string resistorRegex = "")
        {
            // Conflicts are only possible for two-pin parts with at least one pin on a power or
            // ground net.
            if (comp == null || comp.Pins.Count != 2 || 
                !comp.Pins.Any(p => p.Net.IsPowerGround))
            {
                return Enumerable.Empty<string>();
            }
            // The signal net is the first non power/ground net; when both pins are power or ground
            // there is none and no conflict.
            NCNet net = comp.Pins.Select(p => p.Net).FirstOrDefault(n => !n.IsPowerGround);
            if (net == null)
            {
                return Enumerable.Empty<string>();
            }

            if (string.IsNullOrEmpty(resistorRegex))
            {
                // An empty pattern falls back to the default resistor reference pattern.
                resistorRegex = BomDeviceFilters.Default.ResistorRefRegex;
            }

            // The net on the other pin, which is the power or ground net this resistor pulls to.
            NCNet powernet = comp.Pins.Select(p => p.Net).FirstOrDefault(n => n != net);

            // Other components on the signal net that are not shunts, are classified as pull
            // resistors and whose reference matches the pattern. Matching ignores case and
            // whitespace in the pattern.
            IEnumerable<NCComponent> pullResistors = net.AllConnectedPins.Select(p => p.Component)
                .Where(c => c != comp &&
                       c.ComponentType != NCCompType.ShuntInCircuit &&
                       c.ComponentType != NCCompType.ShuntNotInCircuit &&
                       c.IsPullResistor() &&
                       Regex.IsMatch(c.Reference, resistorRegex, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));

            // A conflict is a pull resistor tied to a power or ground net of another category. If
            // this resistor pulls SIG to 3V3 and R2 pulls SIG to GND, then "R2" is returned.
            IEnumerable<string> results = pullResistors
                .Where(pr => pr.Pins.Select(p => p.Net).Any(n => n.IsPowerGround && n.Category != powernet.Category))
                .Select(r => r.Reference);

            // The result is deferred, so each Any or StringJoin by callers runs the search again.
            return results;
        }

        public bool IsDevice2PinLink(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            // A link needs exactly two pins, neither on a power or ground net, numbered "1" and
            // "2"; a missing component gives false.
            if (comp?.Pins.Count == 2)
            {
                if (comp.Pins.All(p => !p.Net.IsPowerGround))
                {
                    if (comp.Pins.Any(p => p.PinNum == "1"))
                    {
                        return comp.Pins.Any(p => p.PinNum == "2");
                    }
                }
            }
            return false;
        }

        public bool IsDevicePullResistorPack(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp == null)
            {
                return false;
            }
            return comp.IsPullResistorPack();
        }

        public bool IsDeviceBiasTermResistorPack(DeviceDescriptor device)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(device);
            if (comp == null)
            {
                return false;
            }
            return comp.IsBiasTermResistorPack();
        }

        public bool IsDeviceSeriesResistorPack(DeviceDescriptor device)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(device);
            if (comp == null)
            {
                return false;
            }
            return comp.IsSeriesResistorPack();
        }

        public bool IsDeviceIndeterminateResistorPack(DeviceDescriptor device)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(device);
            if (comp == null)
            {
                return false;
            }
            // Packs need more than two pins, and, unlike the single-resistor check, a missing
            // component gives false here.
            return !comp.IsPullResistorPack() &&
                   !comp.IsBiasTermResistorPack() &&
                   !comp.IsSeriesResistorPack() &&
                   comp.Pins.Count > 2;
        }

        public string ReasonForIndeterminateResistor(DeviceDescriptor descriptor, string resistorRegex)
        {
            Guard.AgainstNull(descriptor, nameof(descriptor));
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            // The descriptor must name a component known to the netlist, because the component is
            // used without a null check.
            if (comp.Pins.Count != 2)
            {
                // Reasons are checked in a fixed order: pin count, both pins on power or ground,
                // resistance range, pull conflicts, then possible termination. An empty string
                // means no reason was found.
                return "Unexpected number of pins";
            }
            if (comp.Pins.All(p => p.Net.IsPowerGround))
            {
                return "Both pins connected to Power or Ground";
            }

            string comment = GetCommentOnResistanceValue(comp);
            if (comment != "")
            {
                return comment;
            }

            IEnumerable<string> conflicts = FindPullResistorConflicts(comp, resistorRegex);
            if (conflicts.Any())
            {
                return "Pull Resistor conflict with " + conflicts.StringJoin(", ");
            }

            // Both the bias-term value threshold and the termination position test must hold for
            // this guess.
            if (comp.IsBomWithinBiasTermResistorThreshold() && comp.IsPotentiallyResistorInTerminationPosition())
            {
                return "Possible termination resistor";
            }

            return "";
        }

        public string ReasonForIndeterminateResistorPack(DeviceDescriptor descriptor)
        {
            Guard.AgainstNull(descriptor, nameof(descriptor));
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            // Two pins or fewer means the part is not a pack; otherwise only the resistance value
            // can supply a reason.
            if (comp.Pins.Count <= 2)
            {
                return "Unexpected number of pins";
            }

            return GetCommentOnResistanceValue(comp);
        }

        private string GetCommentOnResistanceValue(NCComponent comp)
        {
            string GetComment(string resistorType, RangeComparison compareVal)
            {
                // Any comparison other than TooHigh reads as "less". For example, ("Pull",
                // TooHigh) gives "Resistance value greater than expected for Pull Resistor".
                string direction = compareVal == RangeComparison.TooHigh ? "greater" : "less";
                return "Resistance value " + direction + " than expected for " + resistorType + " Resistor";
            }

            // Without a resistance value in the BOM no range check is possible, so the comment is
            // empty.
            if (comp.Bom.ResistanceValue.HasValue)
            {
                // The pull range only applies when a pin is on a power or ground net.
                if (comp.Pins.Any(p => p.Net.IsPowerGround))
                {
                    // can check for no pull resistance rule being broken
                    RangeComparison pullRes = comp.CompareToPullResistorThreshold();
                    if (pullRes != RangeComparison.WithinRange)
                    {
                        return GetComment("Pull", pullRes);
                    }
                }

                // The bias-term range only applies when a pin is on a termination reference net.
                if (comp.Pins.Any(p => p.Net.IsTermRef))
                {
                    RangeComparison biasTerm = comp.CompareToBiasTermResistorThreshold();
                    if (biasTerm != RangeComparison.WithinRange)
                    {
                        return GetComment("Bias Term", biasTerm);
                    }
                }

                // The series check runs last and is always reported as too high.
                if (!comp.IsBomWithinSeriesResistorThreshold())
                {
                    return GetComment("Series", RangeComparison.TooHigh);
                }
            }
            return "";
        }

        /// <summary>
        /// is the pin in a net that is marked acdc with a capacitor device connected
        /// i.e. marked as board level, or on another device marked as ac coupling, or a valid soldered link for an AC net
        /// </summary>
        public bool IsDeviceCouplingCapacitor(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            // A missing component gives a null count, which is not 2, so it returns false.
            if (comp?.Pins.Count != 2)
            {
                return false;
            }

            // The two nets are taken in the order the pins enumerate; the checks below cover both
            // orientations.
            NCNet net1 = comp.Pins.ElementAt(0).Net;
            NCNet net2 = comp.Pins.ElementAt(1).Net;

            // A capacitor touching power or ground is never treated as a coupling capacitor.
            if (net1.IsPowerGround || net2.IsPowerGround)
            {
                return false;
            }

            // One side readable and the other writable directly from JTAG, in either orientation,
            // makes the part a coupling capacitor.
            if (net1.IsReadableDirectlyFromJTAG && net2.IsWriteableDirectlyFromJTAG)
            {
                return true;
            }

            if (net1.IsWriteableDirectlyFromJTAG && net2.IsReadableDirectlyFromJTAG)
            {
                return true;
            }

            // A net with AC pins qualifies when it is directly readable or is the write side; each
            // net is checked on its own.
            if (net1.HasACPins)
            {
                if (net1.IsReadableDirectlyFromJTAG || IsWriteSideDot6Net(net1))
                {
                    return true;
                }
            }

            if (net2.HasACPins)
            {
                if (net2.IsReadableDirectlyFromJTAG || IsWriteSideDot6Net(net2))
                {
                    return true;
                }
            }

            return false;
            bool IsWriteSideDot6Net(NCNet net)
            {
                // The write side is either directly writable with an AC output pin, or has an AC
                // pin among its grouped output pins.
                return (net.IsWriteableDirectlyFromJTAG && net.ConnectedOutputPins.Any(p => p.IsACPin)) || net.ConnectedGroupedOutputPins.Any(p => p.IsACPin);
            }
        }

        public bool DoesDeviceLookLikeIgnoreCapacitor(DeviceDescriptor descriptor)
        {
            NCComponent comp = m_netClassesController.GetNCComponent(descriptor);
            if (comp?.Pins.Count == 2)
            {
                if (Regex.IsMatch(comp.Reference, BuiltInFilterType.Capacitor.GetDefaultRegex()))
                {
                    // Here any pin on power or ground is enough, so unlike the pull-resistor check
                    // both pins on power still count.
                    return comp.Pins.Any(pin => pin.Net.Category.IsPowerGround());
                }
                return false;
            }
            return false;
        }

        public bool IsDeviceIndeterminateCapacitor(DeviceDescriptor device)
        {
            // A device missing from the netlist fails both checks, so it is reported as
            // indeterminate.
            return !DoesDeviceLookLikeIgnoreCapacitor(device) && !IsDeviceCouplingCapacitor(device);
        }

        public IEnumerable<string> GetProfilesUsingDevice(DeviceDescriptor jtagDevice)
        {
            // Profile names are produced lazily, with each profile listed once even when several
            // subchains hold the device. Both sides pass through IgnoreCore before comparison, so
            // descriptors that differ only in what IgnoreCore strips still match.
            return m_project.Chain.Profiles
                .Where(p => p.Subchains.Any(sc => sc.DevicesInChain.Any(jdd => jdd.IgnoreCore().Equals(jtagDevice.IgnoreCore()))))
                .Select(p => p.Name);
        }

        #endregion
    }
}

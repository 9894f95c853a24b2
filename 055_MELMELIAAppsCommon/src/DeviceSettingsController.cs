/*
 * Builds a DeviceSettingsDescriptor for each project device, choosing the descriptor subtype from
 * what kind of device it is. A lookup by descriptor first searches the named board's devices, then
 * its passive (PDD) connections, and falls back to an uncategorised descriptor.
 * GetCategorisedDeviceSettings gathers descriptors for all boards, or for one board. It then flags
 * the endpoints of device-to-device connections and single-pin connector components as connect
 * devices, adding ignored descriptors for any that were not already collected. SelectorCategories
 * turns a fixed map of names to types into filter predicates, and library file references resolve
 * to NullLibraryFile when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// One instance is shared per project lifetime scope, so the cached selector categories last as
    /// long as the project scope.
    /// </summary>
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
    public class DeviceSettingsController : IDeviceSettingsController
    {
        private readonly IQueryDeviceController m_queryDevice;
        private readonly ILibraryQueryService m_queryLibrary;
        /// <summary>
        /// Filled on the first read of SelectorCategories and reused after that.
        /// </summary>
        private IEnumerable<PredicatedDeviceCategory> m_selectorCategories;

        public DeviceSettingsController(IQueryDeviceController controller, ILibraryQueryService queryLibrary)
        {
            m_queryDevice = controller;
            m_queryLibrary = queryLibrary;
        }

        public DeviceSettingsDescriptor GetSettingsFromDescriptor(DeviceDescriptor descriptor)
        {
            return GetSettingsFromDescriptor(descriptor, null);
        }

        public DeviceSettingsDescriptor GetSettingsFromTdiDescriptor(PinDescriptor tdiPin)
        {
            return GetSettingsFromDescriptor(tdiPin.Device, tdiPin);
        }

        /// <summary>
        /// Trace: an empty BoardName goes straight to uncategorised. A board whose Devices contains
        /// the reference yields the full device settings. If the board has no such device but a PDD
        /// connection with the same device ref, the result is a passive descriptor. Anything else,
        /// including an unknown board name, is uncategorised. tdiPin only matters on the device
        /// path, where it selects a multicore chain.
        /// </summary>
        private DeviceSettingsDescriptor GetSettingsFromDescriptor(DeviceDescriptor descriptor, PinDescriptor tdiPin)
        {
            DeviceSettingsDescriptor settings;
            if (!string.IsNullOrEmpty(descriptor.BoardName))
            {
                // If several boards share a name, the first one wins.
                var board = m_queryDevice.AllBoards.FirstOrDefault(b => b.Name == descriptor.BoardName);
                Device device;

                if (board != null)
                {
                    if (board.Devices.TryGetValue(descriptor.Reference, out device))
                    {
                        return GetSettingsFromDevice(device, tdiPin);
                    }

                    // PDD connections are matched by device ref, so the descriptor is converted
                    // before the comparison.
                    var deviceRef = descriptor.ToDeviceRef();

                    foreach (var pdd in board.PDDConnections)
                    {
                        if (pdd.Reference.Equals(deviceRef))
                        {
                            return CreateDescriptorForConnectPdd(pdd, board, descriptor);
                        }
                    }
                }
            }

            settings = new UncategorisedDeviceDescriptor(descriptor);

            return settings;
        }

        public ConnectPDDDeviceDescriptor GetSettingsFromConnectPdd(ConnectPDD pdd)
        {
            var descriptor = pdd.Reference.ToDescriptor();
            var board = m_queryDevice.AllBoards.FirstOrDefault(b => b.Name == descriptor.BoardName);

            return CreateDescriptorForConnectPdd(pdd, board, descriptor);
        }

        /// <summary>
        /// When the board has no usable library entry for the PDD file, the descriptor is built
        /// from the bare file name and without the board's IO. Otherwise it gets the library file
        /// and board.Io.
        /// </summary>
        private ConnectPDDDeviceDescriptor CreateDescriptorForConnectPdd(ConnectPDD pdd, Board board,
            DeviceDescriptor descriptor)
        {
            var note = m_queryDevice.DeviceNote(descriptor);
            var libraryFile = FindLibraryFile(pdd.PDDFile.Filename, board, m_queryLibrary);

            if (libraryFile is NullLibraryFile)
            {
                return new ConnectPDDDeviceDescriptor(descriptor, pdd.PDDFile.Filename, note, pdd.NoWarn);
            }

            return new ConnectPDDDeviceDescriptor(descriptor, libraryFile, note, pdd.NoWarn, board.Io);
        }


        /// <summary>
        /// Visit calls the lambda that matches the device's kind. Devices that are both JTAG and
        /// test, or both multicore and test, get a combined JTAGTestDeviceDescriptor made from both
        /// halves. All kinds share the same device note.
        /// </summary>
        public DeviceSettingsDescriptor GetSettingsFromDevice(Device device, PinDescriptor tdiPin = null)
        {
            var descriptor = device.ToDescriptor();
            var deviceNote = m_queryDevice.DeviceNote(descriptor);

            var settings = device.Visit<DeviceSettingsDescriptor>(
                _ => new IgnoredDeviceDescriptor(descriptor, deviceNote),
                d => CreateJtagDescriptor(d, descriptor, deviceNote),
                d => CreateLogicDescriptor(d, descriptor, deviceNote),
                d => CreateMulticoreDescriptor(d, descriptor, tdiPin, deviceNote),
                d => CreateTestDeviceDescriptor(d, descriptor, deviceNote, m_queryLibrary),
                _ => new UnfittedDeviceDescriptor(descriptor, deviceNote),
                _ => new ExcludedDeviceDescriptor(descriptor, deviceNote),
                (j, t) => CreateJtagTestDescriptor(j, t, descriptor, deviceNote, m_queryLibrary),
                (m, t) => CreateMulticoreTestDescriptor(m, t, descriptor, tdiPin, deviceNote, m_queryLibrary),
                _ => new UncategorisedDeviceDescriptor(descriptor));

            // The multicore builder returns null when no chain matches, so this fallback turns
            // that case into an uncategorised descriptor.
            return settings ?? new UncategorisedDeviceDescriptor(descriptor);
        }

        /// <summary>
        /// Only the first default driver is kept as the driver descriptor; with none, driver stays
        /// null. The board's config for this reference and the library lookup complete the
        /// descriptor. If there is no library match, the bare file name is used instead of the
        /// library file and board IO.
        /// </summary>
        private static TestDeviceDescriptor CreateTestDeviceDescriptor(TestDevice device,
            DeviceDescriptor descriptor,
            string note,
            ILibraryQueryService queryLibrary)
        {
            // NoWarn and Board are read through the Device view of the same object.
            var dev = (Device)device;
            var noWarn = dev.NoWarn;
            DeviceDescriptor driver = null;

            var defaultDriver = device.DefaultDrivers.FirstOrDefault();

            if (defaultDriver != null)
            {
                driver = defaultDriver.ToDescriptor();
            }

            var config = dev.Board.GetDeviceConfig(dev.Reference);
            var libraryFile = FindLibraryFile(device.Filename, dev.Board, queryLibrary);

            if (libraryFile is NullLibraryFile)
            {
                return new TestDeviceDescriptor(descriptor, device.Filename, note, noWarn, driver, config);
            }

            return new TestDeviceDescriptor(descriptor, libraryFile, note, noWarn, driver, config, dev.Board.Io);
        }

        private static JTAGDeviceDescriptor CreateJtagDescriptor(JtagDevice device, DeviceDescriptor descriptor,
            string note)
        {
            return new JTAGDeviceDescriptor(descriptor,
                CreateJtagCoreDescriptor(device.Bsdl),
                note, ((Device)device).NoWarn);
        }

        private static JTAGTestDeviceDescriptor CreateJtagTestDescriptor(JtagDevice jtagDevice, TestDevice testDevice,
            DeviceDescriptor descriptor, string note, ILibraryQueryService queryLibrary)
        {
            return new JTAGTestDeviceDescriptor(CreateJtagDescriptor(jtagDevice, descriptor, note),
                CreateTestDeviceDescriptor(testDevice, descriptor, note, queryLibrary));
        }

        /// <summary>
        /// With no tdiPin, the first chain in the file is used. Otherwise the chain whose TDI pin
        /// key equals the pin's key is used. For example, if chain A has TDI key 5 and chain B has
        /// key 7, a tdiPin with key 7 picks B and no tdiPin picks A. If no chain qualifies, the
        /// result is null.
        /// </summary>
        private static JTAGDeviceDescriptor CreateMulticoreDescriptor(MulticoreDevice device,
            DeviceDescriptor descriptor,
            PinDescriptor tdiPin, string deviceNote)
        {
            McdChain chain;
            if (tdiPin == null)
            {
                chain = device.File.Chains.FirstOrDefault();
            }
            else
            {
                chain = device.File.Chains.FirstOrDefault(c => c.Pins.Tdi == tdiPin.PinKey);
            }

            if (chain == null)
            {
                return null;
            }

            return new JTAGDeviceDescriptor(descriptor,
                device.File.Filename,
                chain.Cores.Select(c => CreateJtagCoreDescriptor(c)),
                deviceNote,
                device.NoWarn, chain.Pins);
        }

        private static JTAGTestDeviceDescriptor CreateMulticoreTestDescriptor(MulticoreDevice mcd,
            TestDevice testDevice, DeviceDescriptor descriptor, PinDescriptor tdiPin, string note,
            ILibraryQueryService queryLibrary)
        {
            return new JTAGTestDeviceDescriptor(CreateMulticoreDescriptor(mcd, descriptor, tdiPin, note),
                CreateTestDeviceDescriptor(testDevice, descriptor, note, queryLibrary));
        }

        /// <summary>
        /// The descriptor gets a clone of the core's file and a new list of package file names; the
        /// remaining values are copied field by field.
        /// </summary>
        private static JtagCoreDescriptor CreateJtagCoreDescriptor(JtagCore core)
        {
            return new JtagCoreDescriptor(core.Name, core.Filename.Clone(),
                new List<string>(core.Packages.Select(p => p.FileName)),
                core.ConnectPorts,
                core.DefaultInstruction,
                core.InternalPulls,
                core.AcInstruction,
                core.AcMinPulses,
                core.AcMinTime,
                core.IgnoreDot6Stuck);
        }

        private static LogicDeviceDescriptor CreateLogicDescriptor(LogicDevice device, DeviceDescriptor descriptor,
            string note)
        {
            return new LogicDeviceDescriptor(descriptor,
                device.Filename,
                device.Namespace,
                device.DeviceTypeKey,
                new LogicFootPrint(device.FootPrintKey),
                note,
                device.NoWarn);
        }


        /// <summary>
        /// A non-null contextBoard limits the device and PDD pass to that single board. The
        /// connection and connector passes below still read project-wide data from the query
        /// controller.
        /// </summary>
        public IEnumerable<DeviceSettingsDescriptor> GetCategorisedDeviceSettings(Board contextBoard = null)
        {
            DeviceSettingsDescriptor deviceSetting;
            IEnumerable<Board> boards;

            if (contextBoard == null)
            {
                boards = m_queryDevice.AllBoards;
            }
            else
            {
                boards = new[]
                {
                    contextBoard
                };
            }

            // Keyed by string; the connector step below looks entries up by component reference
            // and treats null as absent.
            var deviceSettingsDescriptors = new StringKeyCollection<DeviceSettingsDescriptor>();

            foreach (var board in boards)
            {
                foreach (var device in board.Devices)
                {
                    deviceSetting = GetSettingsFromDevice(device);

                    deviceSettingsDescriptors.Add(deviceSetting);
                }

                foreach (var pdd in board.PDDConnections)
                {
                    deviceSettingsDescriptors.Add(GetSettingsFromConnectPdd(pdd));
                }
            }

            // Each collected descriptor matching either end is flagged as a connect device.
            // Because of the else-if, one descriptor can match only one end per pass. The scan
            // stops once both ends are found. A non-external end that was not found gets a new
            // ignored descriptor with an empty note, added only if the collection does not already
            // contain it.
            foreach (var connection in m_queryDevice.DeviceToDeviceConnections)
            {
                var foundFrom = false;
                var foundTo = false;

                foreach (var setting in deviceSettingsDescriptors)
                {
                    if (setting.Device.ToDeviceRef().Equals(connection.DeviceFrom))
                    {
                        foundFrom = true;

                        setting.IsConnectDevice = true;
                    }
                    else if (setting.Device.ToDeviceRef().Equals(connection.DeviceTo))
                    {
                        foundTo = true;

                        setting.IsConnectDevice = true;
                    }

                    if (foundFrom && foundTo)
                    {
                        break;
                    }
                }

                if (!foundFrom && !connection.DeviceFrom.IsExternal)
                {
                    var newDeviceFrom = new IgnoredDeviceDescriptor(connection.DeviceFrom.ToDescriptor(), string.Empty)
                    {
                        IsConnectDevice = true
                    };

                    if (!deviceSettingsDescriptors.Contains(newDeviceFrom))
                    {
                        deviceSettingsDescriptors.Add(newDeviceFrom);
                    }
                }

                if (!foundTo && !connection.DeviceTo.IsExternal)
                {
                    var newDeviceTo = new IgnoredDeviceDescriptor(connection.DeviceTo.ToDescriptor(), string.Empty)
                    {
                        IsConnectDevice = true
                    };
                    if (!deviceSettingsDescriptors.Contains(newDeviceTo))
                    {
                        deviceSettingsDescriptors.Add(newDeviceTo);
                    }
                }
            }

            // Collects connectors from the distinct NCSuperNets reached through every pin of every
            // component on the external boards.
            var connectors = m_queryDevice.ExternalBoards
                .SelectMany(b => b.NCBoard.Components)
                .SelectMany(c => c.Pins)
                .Select(p => p.Net.SuperNet)
                .OfType<NCSuperNet>()
                .Distinct()
                .SelectMany(n => n.Connectors);

            // Only NCConnector entries are handled. For each of its two end pins, a component with
            // exactly one pin that is not on external hardware counts as a connect device.
            foreach (var connector in connectors)
            {
                if (connector is NCConnector cn)
                {
                    var nets = new List<NCPin>
                    {
                        cn.From,
                        cn.To
                    };

                    foreach (var net in nets)
                    {
                        if (net.Component.Pins.Count() == 1 && !net.Component.Board.IsExternalHardware)
                        {
                            // An existing descriptor is flagged in place. Otherwise an ignored
                            // descriptor with an empty note is created, flagged, and then added.
                            var dev = deviceSettingsDescriptors[net.Component.Reference] ??
                                      new IgnoredDeviceDescriptor(net.Component.ToDescriptor(), string.Empty);
                            dev.IsConnectDevice = true;
                            if (!deviceSettingsDescriptors.Contains(dev))
                            {
                                deviceSettingsDescriptors.Add(dev);
                            }
                        }
                    }
                }
            }

            return deviceSettingsDescriptors;
        }

        /// <summary>
        /// The cache holds the unevaluated Select query, so each enumeration creates new
        /// PredicatedDeviceCategory objects from the map. Names are the key plus " Devices", for
        /// example "JTAG Devices".
        /// </summary>
        public IEnumerable<PredicatedDeviceCategory> SelectorCategories
        {
            get
            {
                return m_selectorCategories ?? (m_selectorCategories = m_settingTypeCategoryMapping.Select(kvp =>
                           new PredicatedDeviceCategory(kvp.Key + " Devices",
                                           d => SettingTypeCheck(d, kvp.Value))
                       )
                       );
            }
        }

        /// <summary>
        /// JTAGTestDeviceDescriptor is listed under both JTAG and Test, so combined devices show in
        /// both categories. ExcludedDeviceDescriptor appears under no key, so excluded devices
        /// match no category.
        /// </summary>
        private readonly Dictionary<string, Type[]> m_settingTypeCategoryMapping = new Dictionary<string, Type[]>
        {
            {"JTAG", new[] {typeof(JTAGDeviceDescriptor), typeof(JTAGTestDeviceDescriptor)}},
            {"Test", new[] {typeof(TestDeviceDescriptor), typeof(JTAGTestDeviceDescriptor)}},
            {"Logic", new[] {typeof(LogicDeviceDescriptor)}},
            {"Passive", new[] {typeof(ConnectPDDDeviceDescriptor)}},
            {"Ignore", new[] {typeof(IgnoredDeviceDescriptor)}},
            {"Unfitted", new[] {typeof(UnfittedDeviceDescriptor)}},
            {"Uncategorised", new[] {typeof(UncategorisedDeviceDescriptor)}}
        };

        /// <summary>
        /// Re-derives the descriptor with no tdiPin on every call and compares its exact runtime
        /// type with the list. Derived types do not match. A multicore device whose file has no
        /// chains is classed as Uncategorised.
        /// </summary>
        internal bool SettingTypeCheck(DeviceDescriptor d, params Type[] t)
        {
            return t.Contains(GetSettingsFromDescriptor(d).GetType());
        }

        /// <summary>
        /// The board maps the file to an included library entry, and the library is then found by
        /// id and the file by name. If any step yields null, the result is
        /// NullLibraryFile.Instance, so callers test for that type rather than for null.
        /// </summary>
        private static LibraryFile FindLibraryFile(MelmeliaFile file, Board board, ILibraryQueryService queryLibrary)
        {
            LibraryFile libraryFile = NullLibraryFile.Instance;
            var includedFile = board.GetLibraryFile(file);

            if (includedFile != null)
            {
                var library = queryLibrary.GetLibraryById(includedFile.LibraryId);

                libraryFile = library?.GetFile(includedFile.FileName);
            }

            return libraryFile ?? NullLibraryFile.Instance;
        }
    }
}

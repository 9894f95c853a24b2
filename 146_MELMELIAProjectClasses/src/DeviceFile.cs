/*
 * Models one device file of a project: its busses, configuration variables, per-bus disable and
 * test-coverage settings, and the test devices that refer to it. AddDevice and RemoveDevice track
 * those references, tell the Project when the combined count reaches one or zero, and re-publish
 * warnings when the all-devices-NoWarn state flips. Warnings and errors reach the project through
 * the inherited m_observers, and UpdateWarnings and Attach replay the stored Warnings list. Write
 * first derives CompatVersion from the features the file uses, then hands the file to
 * DeviceFileWriter. CreateBussesBasedOnDevice can build busses from a board component's pins by
 * grouping their net names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.PcolaSoq;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Writing;

namespace MELMELIA.ProjectClasses
{
    public class DeviceFile : PreambleBase, IHasKey, IWarningSuppressor, IDeepEquatable<DeviceFile>
    {
        /// <summary>
        /// Null means the version was never set. MajorVersion then reads as 1, but only a non-null
        /// value adds the MajorVersion entry in EnumerateCompatVersionInfo. So an explicit 1 and an
        /// unset value write differently, yet they compare equal in DeepEquals.
        /// </summary>
        private int? m_majorVersion;

        public string Key => FileName.Key;
        public string FullPath => FileName.ProjectFileName;

        public string Description { get; set; }

        public IEnumerable<XJEaseFunctionProperties> TestFunctions { get; set; } = Enumerable.Empty<XJEaseFunctionProperties>();

        public PcolaScoreSet PcolaScores { get; set; }

        public int MajorVersion
        {
            get => m_majorVersion ?? 1;
            set => m_majorVersion = value;
        }

        /// <summary>
        /// True only when every keyed test device has NoWarn set. With no devices the loop never
        /// runs and the result is true. Variant devices are not consulted.
        /// </summary>
        public bool SuppressWarnings
        {
            get
            {
                bool noWarn = true;

                foreach (TestDevice d in m_devices)
                {
                    if (!d.NoWarn)
                    {
                        noWarn = false;
                        break;
                    }
                }

                return noWarn;
            }
        }

        /// <summary>
        /// Set by DeviceFileCollection.Add and cleared by its RemoveKey. AddDevice also fills it in
        /// while it is still null.
        /// </summary>
        public Project Project { get; internal set; }

        /// <summary>
        /// Counts only non-variant devices. AddDevice and RemoveDevice add m_variantDevices.Count
        /// to it when deciding whether the file has become assigned or unassigned.
        /// </summary>
        public int DeviceReferenceCount => m_devices.Count;

        public ConfigurationCollection Configuration { get; }

        public DeviceFileCompatVersion CompatVersion { get; set; }

        /// <summary>
        /// Devices assigned normally are keyed here. Devices whose AssignedState is AddedToVariant
        /// live in m_variantDevices instead, and AddDevice deduplicates them with Contains.
        /// </summary>
        private readonly StringKeyCollection<TestDevice> m_devices = new StringKeyCollection<TestDevice>();
        private readonly List<TestDevice> m_variantDevices = new List<TestDevice>();

        public ReadOnlyStringKeyCollection<TestDevice> Devices => m_devices.AsReadOnly();
        public IReadOnlyList<TestDevice> VariantDevices => m_variantDevices.AsReadOnly();

        public List<Warning> Warnings { get; } = new List<Warning>();

        private readonly UniqueCollectionWithCount<NCPin> m_assocPins = new UniqueCollectionWithCount<NCPin>();

        public StringKeyCollection<Bus> Busses { get; } = new StringKeyCollection<Bus>();

        public DeviceFile(IIoContext ioc, MelmeliaFile file) : base(ioc, file)
        {
            Description = string.Empty;
            Configuration = new ConfigurationCollection();
            CompatVersion = DeviceFileCompatVersion.Base;
        }

        /// <summary>
        /// Copy used by Clone. Devices and associated pins are the same object references as in
        /// other. Include files, busses, configuration variables and part-specific defaults are
        /// cloned. Defaults are set last, after all cloned variables are in Configuration.
        /// </summary>
        private DeviceFile(DeviceFile other) : this(other.Io, other.FileName.Clone())
        {
            Description = other.Description;
            Name = other.Name;
            Author = other.Author;
            Code = other.Code;
            Note = other.Note;
            CompatVersion = other.CompatVersion;
            Project = other.Project;
            m_majorVersion = other.m_majorVersion;
            m_devices.AddRange(other.m_devices);
            m_variantDevices.AddRange(other.m_variantDevices);
            m_assocPins.AddRange(other.m_assocPins);
            AddIncludeFiles(other.IncludeFiles.Select(i => i.Clone()));
            Busses.AddRange(other.Busses.Select(b => b.Clone()));

            foreach (var c in other.Configuration)
            {
                Configuration.Add(c.Clone(true));
            }

            var partSpecificDefaults = new List<PartSpecificDefaultsSet>();

            foreach (var psd in other.Configuration.PartSpecificDefaults)
            {
                partSpecificDefaults.Add(psd.Clone());
            }

            Configuration.SetDefaults(partSpecificDefaults);
        }

        /// <summary>
        /// Resets the parsed content: errors, code errors, busses, include files and configuration
        /// variables. Description, devices and the Warnings list are left as they are.
        /// </summary>
        public void ClearAll()
        {
            ClearErrors();
            CodeErrors.Clear();
            ClearBusses();
            ClearIncludeFiles();
            ClearConfigVariables();
        }

        public void AddBus(Bus bus)
        {
            Busses.Add(bus);
        }

        public void AddBusses(IEnumerable<Bus> busses)
        {
            foreach (Bus b in busses)
            {
                Busses.Add(b);
            }
        }

        public void ClearBusses()
        {
            Busses.Clear();
        }

        /// <summary>
        /// If the bus already has a Disable value other than DISABLE and it differs from the new
        /// state, ConstantPinMultipleValues is raised. The new state is stored either way, so the
        /// last entry for a bus wins. For example, two entries giving one bus different states
        /// produce one warning, and the bus keeps the second state. An unknown bus name becomes a
        /// hard error at the entry's location.
        /// </summary>
        public void AddDisableDescription(DisableDevice dd)
        {
            if (Busses.ContainsKey(dd.BusName))
            {
                Bus b = Busses[dd.BusName];
                if (b.Disable != DriveValue.DISABLE && b.Disable != dd.State)
                {
                    var warning = new Warning(WarningId.ConstantPinMultipleValues, b.DisplayName, dd.State.GetDescription());
                    AddWarning(warning);
                }

                b.Disable = dd.State;
                return;
            }

            AddHardError(new Error(dd.Location, $"Invalid bus name in DISABLE DEVICE list: {dd.BusName}."));
        }

        public void AddDisableDescriptions(IEnumerable<DisableDevice> disables)
        {
            foreach (DisableDevice dd in disables)
            {
                AddDisableDescription(dd);
            }
        }

        /// <summary>
        /// A later entry for the same bus overwrites Coverage without any warning. An unknown name
        /// gives a hard error at the entry's location.
        /// </summary>
        public void AddTestCoverageDescription(TestCoverageItem coverage)
        {
            if (Busses.ContainsKey(coverage.BusName))
            {
                Busses[coverage.BusName].Coverage = coverage.Coverage;
                return;
            }

            AddHardError(new Error(coverage.Location, $"Invalid bus name in TEST COVERAGE list: {coverage.BusName}."));
        }

        public void AddTestCoverageDescriptions(IEnumerable<TestCoverageItem> coverages)
        {
            foreach (TestCoverageItem tc in coverages)
            {
                AddTestCoverageDescription(tc);
            }
        }

        /// <summary>
        /// Project is taken from proj only when it is not already set. A variant device that is
        /// already listed is not added a second time.
        /// </summary>
        internal void AddDevice(TestDevice d, Project proj)
        {
            if (Project == null && proj != null)
            {
                Project = proj;
            }

            // Snapshot taken before the add so that a flip caused by this device can be detected
            // afterwards.
            bool ssw = SuppressWarnings;
            if (d.AssignedState == DeviceProjectState.AddedToVariant)
            {
                if (!m_variantDevices.Contains(d))
                {
                    m_variantDevices.Add(d);
                }
            }
            else
            {
                m_devices.Add(d);
            }

            // Fires whenever the combined count is exactly one after the add, for example when the
            // first device is added to an unused file.
            if (DeviceReferenceCount + m_variantDevices.Count == 1)
            {
                Project?.OnDeviceFileAssigned(this);
            }

            // Re-publishes warnings when the add changed the all-NoWarn state, for example when a
            // device without NoWarn joins a file whose devices all had it.
            if (ssw != SuppressWarnings)
            {
                UpdateWarnings();
            }
        }

        /// <summary>
        /// Mirror of AddDevice. The warning refresh runs before the Project is told the file is
        /// unassigned, which happens once the combined count reaches zero.
        /// </summary>
        internal void RemoveDevice(TestDevice d)
        {
            bool ssw = SuppressWarnings;
            if (d.AssignedState == DeviceProjectState.AddedToVariant)
            {
                m_variantDevices.Remove(d);
            }
            else
            {
                m_devices.Remove(d);
            }

            if (ssw != SuppressWarnings)
            {
                UpdateWarnings();
            }

            if (DeviceReferenceCount + m_variantDevices.Count == 0)
            {
                Project?.OnDeviceFileUnassigned(this);
            }
        }

        /// <summary>
        /// Only the keyed, non-variant devices are rekeyed.
        /// </summary>
        public void RefreshKeys()
        {
            m_devices.RefreshKeys();
        }

        internal void AddAssociatedPin(NCPin p)
        {
            m_assocPins.Add(p);
        }

        internal void RemoveAssociatedPin(NCPin p)
        {
            m_assocPins.Remove(p);
        }

        internal bool ContainsAssociatedPin(NCPin p)
        {
            return m_assocPins.Contains(p);
        }

        public override string ToString()
        {
            return (string)FileName;
        }

        public void Write(bool trimTrailingWhitespace = false)
        {
            // Resolves the project-relative file name against the IO root.
            string path = this.Io.Root.GetFullPath(this.FileName.ProjectFileName);
            this.Write(path, trimTrailingWhitespace);
        }

        public void Write(string fullPath, bool trimTrailingWhitespace = false)
        {
            // CompatVersion is recomputed on every write as the largest entry from
            // EnumerateCompatVersionInfo. That sequence always ends with Base, so Max always has
            // at least one item.
            CompatVersion = EnumerateCompatVersionInfo().Max();
            var w = new DeviceFileWriter(this);
            w.Write(fullPath, trimTrailingWhitespace);
        }

        /// <summary>
        /// Withdraws the stored warnings from the observers but keeps the Warnings list itself, so
        /// UpdateWarnings or Attach can publish them again.
        /// </summary>
        public void ClearWarnings()
        {
            foreach (Warning wi in Warnings)
            {
                m_observers.RemoveWarning(wi);
            }
        }

        private void AddWarning(Warning w)
        {
            // Own warnings are stored and sent to the observers in one step.
            Warnings.Add(w); m_observers.AddWarning(w);
        }

        /// <summary>
        /// First removes every code warning and every own warning from the observers, then adds
        /// them all back, so the full set is re-sent in one pass. AddDevice and RemoveDevice call
        /// this when SuppressWarnings changes. DeviceFileCollection calls it before switching
        /// AutoAdd on.
        /// </summary>
        internal void UpdateWarnings()
        {
            foreach (Warning wi in CodeErrors.Warnings)
            {
                m_observers.RemoveWarning(wi);
            }

            foreach (Warning wi in Warnings)
            {
                m_observers.RemoveWarning(wi);
            }

            foreach (Warning wi in CodeErrors.Warnings)
            {
                m_observers.AddWarning(wi);
            }

            foreach (Warning wi in Warnings)
            {
                m_observers.AddWarning(wi);
            }
        }


        /// <summary>
        /// Yields one entry for each feature this file uses, each carrying the file name, and
        /// always ends with Base. For example, a file with only configuration variables and an
        /// explicit major version yields MajorVersion, Configuration and Base.
        /// </summary>
        internal IEnumerable<CompatVersionInfo<DeviceFileCompatVersion>> EnumerateCompatVersionInfo()
        {
            var subItems = new[] {FileName.ToString()};

            if (HasCircuitPreambleBusName())
            {
                yield return DeviceFileCompatVersion.CircuitPreambleBusNames.ToInfo(subItems);
            }

            if (HasDevicePreambleBusName())
            {
                yield return DeviceFileCompatVersion.DevicePreambleBusNames.ToInfo(subItems);
            }

            if (PcolaScores != null)
            {
                yield return DeviceFileCompatVersion.PcolaScores.ToInfo(subItems);
            }

            if (Configuration.HasVariableHelpOrDefaults())
            {
                yield return DeviceFileCompatVersion.ConfigurationHelpAndDefaults.ToInfo(subItems);
            }

            if (Configuration.HasComplexConditions())
            {
                yield return DeviceFileCompatVersion.ConfigurationComplexConditions.ToInfo(subItems);
            }

            if (m_majorVersion != null)
            {
                yield return DeviceFileCompatVersion.MajorVersion.ToInfo(subItems);
            }

            if (Configuration.Count > 0)
            {
                yield return DeviceFileCompatVersion.Configuration.ToInfo(subItems);
            }

            yield return DeviceFileCompatVersion.Base.ToInfo();
        }

        private bool HasCircuitPreambleBusName()
        {
            // A bus name that is a preamble keyword but not a device-file keyword.
            return Busses.Any(b => PreambleKeywords.IsKeyword(b.Name) && !PreambleKeywords.IsDeviceFileKeyword(b.Name));
        }

        private bool HasDevicePreambleBusName()
        {
            return Busses.Any(b => PreambleKeywords.IsDeviceFileKeyword(b.Name));
        }

        /// <summary>
        /// Compares the description, the busses via their deep comparer, the effective MajorVersion
        /// (so an unset version equals 1), CompatVersion, the configuration, and then the base
        /// preamble fields. Devices, warnings, PcolaScores and TestFunctions are not compared.
        /// </summary>
        public bool DeepEquals(DeviceFile other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (Description != other.Description)
            {
                return false;
            }

            if (!Busses.Equals(other.Busses, DeepEqualityComparer<Bus>.Default))
            {
                return false;
            }

            if (MajorVersion != other.MajorVersion)
            {
                return false;
            }

            if (CompatVersion != other.CompatVersion)
            {
                return false;
            }

            if (!Configuration.Equals(other.Configuration))
            {
                return false;
            }

            return base.DeepEquals(other);
        }

        public override int GetHashCode()
        {
            // Mixes the base hash with the bus count only, so equal hashes do not imply
            // DeepEquals.
            return HashCode.Combine(base.GetHashCode(), Busses.Count);
        }

        public DeviceFile Clone()
        {
            return new DeviceFile(this);
        }

        /// <summary>
        /// Takes the first component on any board of proj whose DisplayName equals baseDevice. Its
        /// pins are grouped by a bus name derived from each pin's net name. Each group then becomes
        /// a bus in Busses, reusing an existing bus of the same name.
        /// </summary>
        public void CreateBussesBasedOnDevice(Project proj, string baseDevice)
        {
            if (proj == null || string.IsNullOrEmpty(baseDevice))
            {
                throw new ArgumentNullException("Arguments cannot be null");
            }

            NCComponent boardComp  = proj.Boards
                .SelectMany(b => b.NCBoard.Components, (b, c) => new {b, c})
                .Where(a => a.c.DisplayName == baseDevice)
                .Select(a => a.c)
                .FirstOrDefault();

            if (boardComp == null)
            {
                throw new DeviceNotFoundException("Unknown component " + baseDevice);
            }

            // Temporary groups keyed by derived bus name. The indexer returns null for a missing
            // key, and that null is how a new group is detected.
            StringKeyCollection<BusDetails> collectionBusNameHelper = new StringKeyCollection<BusDetails>();

            foreach (NCPin p in boardComp.Pins)
            {
                string busName = GetBusNameBasedOnPin(p);
                BusDetails bnh = collectionBusNameHelper[busName];

                if (bnh == null)
                {
                    bnh = new BusDetails(busName);
                    collectionBusNameHelper.Add(bnh);
                }
                else
                {
                    bnh = collectionBusNameHelper[busName];
                }

                bnh.PinsContained.Add(p);
            }

            foreach (BusDetails bnh in collectionBusNameHelper)
            {
                // Pins are sorted by net name with NumStringComparer and then reversed, so they
                // are added to each bus in descending comparer order.
                bnh.PinsContained = bnh.PinsContained.OrderBy(p => p.Net.Name, NumStringComparer.Instance).Reverse().ToList();

                // Becomes true when at least one pin's net differs from the first pin's net in
                // readability or writeability. Single-pin groups stay false. A true value sends
                // the group to the split below.
                bool sameDigitalType = false;
                if (bnh.PinsContained.Count > 1)
                {
                    bool firstPinNetRead = bnh.PinsContained[0].Net.IsPotentiallyReadable;
                    bool firstPinNetWrite = bnh.PinsContained[0].Net.IsWriteable;
                    sameDigitalType = bnh.PinsContained.Any(p => p.Net.IsPotentiallyReadable != firstPinNetRead) ||
                                      bnh.PinsContained.Any(p => p.Net.IsWriteable != firstPinNetWrite);
                }

                if (!sameDigitalType)
                {
                    CreateBusFromBusNameHelper(bnh);
                }
                else
                {
                    // A mixed group is split by access into up to four busses, and any empty part
                    // is skipped. For example, DATA with read-write and read-only pins gives
                    // DATA_rw and DATA_r.
                    BusDetails bnhNoSupport = new BusDetails(bnh.Name + "_noAccess");
                    BusDetails bnhSupportR = new BusDetails(bnh.Name + "_r");
                    BusDetails bnhSupportW = new BusDetails(bnh.Name + "_w");
                    BusDetails bnhSupportRW = new BusDetails(bnh.Name + "_rw");

                    foreach (NCPin p in bnh.PinsContained)
                    {
                        bool read = p.Net.IsPotentiallyReadable;
                        bool write = p.Net.IsWriteable;

                        if (read && write)
                        {
                            bnhSupportRW.PinsContained.Add(p);
                        }
                        else if (read)
                        {
                            bnhSupportR.PinsContained.Add(p);
                        }
                        else if (write)
                        {
                            bnhSupportW.PinsContained.Add(p);
                        }
                        else
                        {
                            bnhNoSupport.PinsContained.Add(p);
                        }
                    }

                    if (bnhSupportRW.PinsContained.Count > 0)
                    {
                        CreateBusFromBusNameHelper(bnhSupportRW);
                    }

                    if (bnhSupportR.PinsContained.Count > 0)
                    {
                        CreateBusFromBusNameHelper(bnhSupportR);
                    }

                    if (bnhSupportW.PinsContained.Count > 0)
                    {
                        CreateBusFromBusNameHelper(bnhSupportW);
                    }

                    if (bnhNoSupport.PinsContained.Count > 0)
                    {
                        CreateBusFromBusNameHelper(bnhNoSupport);
                    }
                }
            }
        }

        /// <summary>
        /// Several pins go into one bus named after the group. A lone pin instead gets a bus named
        /// after its own sanitized net name; for example, DATA0 alone gives bus DATA0 rather than
        /// DATA. If a bus of that name already exists, the group name is used instead. In every
        /// case GetOrAddBus appends to an existing bus rather than failing.
        /// </summary>
        private void
            CreateBusFromBusNameHelper(DeviceFile.BusDetails bnh)
        {
            if (bnh.PinsContained.Count > 1)
            {
                //only create the bus if pins.contain something
                var bus = GetOrAddBus(bnh.Name);
                foreach (NCPin p in bnh.PinsContained)
                {
                    bus.AddPin(new PinRef(p.PinNum));
                }
            }
            else if (bnh.PinsContained.Count == 1)
            {
                string s = SanitizeBusName(bnh.PinsContained[0].Net.Name);

                if (Busses.ContainsKey(s))
                {
                    s = bnh.Name;
                }

                GetOrAddBus(s).AddPin(new PinRef(bnh.PinsContained[0].PinNum));
            }
        }

        private Bus GetOrAddBus(string name)
        {
            // The Busses indexer yields null for an unknown name here. An existing bus is returned
            // unchanged, and callers append pins to it.
            var bus = Busses[name];
            if (bus == null) //bus already exists?
            {
                bus = new Bus(name);
                AddBus(bus);
            }
            return bus;
        }

        /// <summary>
        /// Strips a trailing index of one to three digits, optionally in round or square brackets,
        /// when non-digits come before it. DATA12 gives DATA and D[3] gives D. ADDR1234 (four
        /// digits) and 1234 (no non-digits) keep their full name. The result always goes through
        /// SanitizeBusName.
        /// </summary>
        private string GetBusNameBasedOnPin(NCPin pin)
        {
            string busName = pin.Net.Name;

            //regex match all alphabetical followed by a number at the end with optional brackets/square brackets
            //assumed up to 3 digits
            if (Regex.IsMatch(pin.Net.Name, @"(?!\d+$)\D+[\[(]*\d{1,3}[\])]*$"))
            {
                busName = Regex.Replace(pin.Net.Name, @"[\[(]*\d{1,3}[\])]*$", "");
            }

            return SanitizeBusName(busName);
        }

        /// <summary>
        /// Turns any name into letters, digits and underscores that does not start with a digit and
        /// is not an XJEase keyword or built-in function. Null or blank input becomes _, and
        /// 3V3-OUT becomes _3V3_OUT.
        /// </summary>
        public static string SanitizeBusName(string busName)
        {
            if (string.IsNullOrWhiteSpace(busName))
            {
                busName = "_";
            }

            //if it starts with a number then make it start with an underscore
            if (Regex.IsMatch(busName, @"^\d"))
            {
                busName = "_" + busName;
            }

            //replace all invalid character with underscore
            busName = Regex.Replace(busName, "[^0-9A-Za-z]", "_");

            //if keyword then make it start with an underscore
            if (XJEaseKeywords.IsKeyword(busName) || XJEaseKeywords.IsBuiltinFunction(busName))
            {
                busName = "_" + busName;
            }

            return busName;
        }

        public void AddConfigVariables(IEnumerable<Variable> variables)
        {
            // Indexes restart at 0 on each call and follow enumeration order, so three variables
            // get 0, 1 and 2.
            int index = 0;
            foreach (var v in variables)
            {
                v.Index = index++;
                Configuration.Add(v);
            }
        }

        public List<Error> SetPartNumberSpecificDefaults(IEnumerable<PartSpecificDefaultsSet> defaultsSet)
        {
            // Returns the errors that Configuration.SetDefaults reports for the given sets.
            return Configuration.SetDefaults(defaultsSet);
        }

        public void ClearConfigVariables()
        {
            Configuration.Clear();
        }

        /// <summary>
        /// Skipped while AutoAdd is set. Otherwise it pushes code errors and preamble errors to the
        /// observers. DeviceFileCollection.GenerateErrorsAndWarnings calls it just before switching
        /// AutoAdd on.
        /// </summary>
        public void UpdateErrorsToProject()
        {
            if (AutoAdd)
            {
                return;
            }

            foreach (Error e in CodeErrors.Errors)
            {
                m_observers.AddError(e);
            }

            foreach (Error e in PreambleErrors)
            {
                m_observers.AddError(e);
            }
        }

        /// <summary>
        /// A newly attached observer is given the stored warnings. If the base refuses the attach,
        /// nothing is replayed.
        /// </summary>
        public override bool Attach(IErrorAndWarningObserver observer)
        {
            if (base.Attach(observer))
            {
                foreach (Warning w in Warnings)
                {
                    observer.AddWarning(w);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Working group used only inside CreateBussesBasedOnDevice. Key lets it live in a
        /// StringKeyCollection.
        /// </summary>
        private class BusDetails : IHasKey
        {
            public string Name;

            public string Key => Name;

            public List<NCPin> PinsContained = new List<NCPin>();

            public BusDetails(string name)
            {
                Name = name;
            }
        }

        public override void Accept(ProjectFileVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}

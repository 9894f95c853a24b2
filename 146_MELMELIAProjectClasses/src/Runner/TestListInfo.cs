/*
 * Holds the XML-serializable form of the runner's test list and converts it to and from the live
 * runner objects. TestListInfo owns the groups, conditions and post-functions. Each TestGroupInfo
 * keeps an ordered list of TestFunctionInfo subclasses: they are built from runner functions
 * through a per-thread visitor, and turned back into runner functions through CreateRunnerFunction
 * and CreateProperties. Each collection reaches the serializer through an underscore-named wrapper
 * that yields null when the list is empty, so XmlSerializer leaves the element out. After loading,
 * CheckAgainstRunnerTests brings the stored groups into line with the runner's list, and Validate
 * reports duplicate names and condition problems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Properties;

namespace MELMELIA.ProjectClasses.Runner
{
    /// <summary>
    /// Represents a single function inside <see cref="TestGroupInfo"/>'s <see cref="TestGroupInfo.Functions"/>.
    /// It would be natural to have a single class which covers all functions, with null fields where a particular function doesn't support that argument.
    /// But this would mean future proofing breaks if we add more types of function, so we need separate classes.
    /// </summary>
    [Serializable]
    [XmlType("FunctionInfo")]
    [XmlInclude(typeof(ConnTestFunctionInfo))]
    [XmlInclude(typeof(CircuitFunctionInfo))]
    [XmlInclude(typeof(DeviceFunctionInfo))]
    [XmlInclude(typeof(RunStaplFunctionInfo))]
    [XmlInclude(typeof(RunSvfFunctionInfo))]
    [XmlInclude(typeof(SafeFunctionInfo))]
    public abstract class TestFunctionInfo : FutureProofSerializationBase
    {
        /// <summary>
        /// Read by TestGroupInfo.IsDefault, which is true when any function in the group has it.
        /// ImportOldTests sets it from legacy test lists and never clears it.
        /// </summary>
        [XmlAttribute]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Derived types provide a default display name, which is used if <see cref="Name"/> isn't set.
        /// </summary>
        [XmlIgnore]
        protected abstract string DefaultDisplayName { get; }

        /// <summary>
        /// With DefaultValue(false), XmlSerializer writes this attribute only when it is true.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool DoExternalSafeAfterTest { get; set; }

        /// <summary>
        /// Null means the user gave no name. AddFunction stores a name only when the runner
        /// function has IsNameSet, so the element is left out and DisplayName falls back to
        /// DefaultDisplayName. TestGroupInfo.Validate skips null names when it looks for
        /// duplicates.
        /// </summary>
        [XmlElement]
        public string Name { get; set; }

        [XmlElement]
        public string Description { get; set; }

        [XmlElement]
        public string Notes { get; set; }

        /// <summary>
        /// Written as the "Condition" attribute. AddFunction turns an empty condition into null, so
        /// the attribute is left out rather than written empty.
        /// </summary>
        [XmlAttribute("Condition")]
        public string ConditionName { get; set; }

        [XmlAttribute]
        public bool AutoAdded { get; set; }

        /// <summary>
        /// For example, a function with Name null whose type gives "Conn Test" as its default shows
        /// "Conn Test". Once Name is set, Name wins.
        /// </summary>
        [XmlIgnore]
        public string DisplayName { get { return Name ?? DefaultDisplayName; } }

        /// <summary>
        /// This wrapper is what XmlSerializer sees. Code should use Arguments. On write, a null or
        /// empty list becomes null so no element is written. On read, the incoming list goes
        /// through CheckArgumentIndices before it is stored.
        /// </summary>
        [XmlElement("Arguments")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SerializableList<TestFunctionArgumentInfo> _Arguments
        {
            // The property pattern fails for null as well as for Count 0, so both cases serialize
            // the same way.
            get => Arguments is { Count: > 0 } ? Arguments : null;
            set => Arguments = CheckArgumentIndices(value);
        }

        /// <summary>
        /// Can be null, for instance when AddFunction found no arguments. CreateArguments treats
        /// null as an empty sequence.
        /// </summary>
        [XmlIgnore]
        public SerializableList<TestFunctionArgumentInfo> Arguments { get; set; }

        /// <summary>
        /// Serializer-facing wrapper for SelectedTestDevices, with the same null-when-empty rule.
        /// The setter stores the list without any checks.
        /// </summary>
        [XmlElement("TestDevices")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SerializableList<TestDeviceRef> _TestDevices
        {
            get => SelectedTestDevices is { Count: > 0 } ? SelectedTestDevices : null;
            set => SelectedTestDevices = value;
        }

        [XmlIgnore]
        public SerializableList<TestDeviceRef> SelectedTestDevices { get; set; }

        /// <summary>
        /// Serializer-facing wrapper for PinAccessOverrides. The element name is
        /// "PinAccessOverrides" and it holds BusAccessOverrideInfo entries that CreateBusOverrides
        /// later turns into runner objects.
        /// </summary>
        [XmlElement("PinAccessOverrides")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SerializableList<BusAccessOverrideInfo> _PinAccessOverrides
        {
            get => PinAccessOverrides is { Count: > 0 } ? PinAccessOverrides : null;
            set => PinAccessOverrides = value;
        }

        [XmlIgnore]
        public SerializableList<BusAccessOverrideInfo> PinAccessOverrides { get; set; }

        /// <summary>
        /// Serializer-facing wrapper for SelectedBusses, with the same null-when-empty rule as the
        /// other wrappers.
        /// </summary>
        [XmlElement("SelectedBusses")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SerializableList<DeviceBusInfo> _SelectedBusses
        {
            get => SelectedBusses is { Count: > 0 } ? SelectedBusses : null;
            set => SelectedBusses = value;
        }

        [XmlIgnore]
        public SerializableList<DeviceBusInfo> SelectedBusses { get; set; }

        /// <summary>
        /// The derived type builds the runner function. FindUniqueName is then given the names
        /// already in use, and its result is what the caller gets.
        /// </summary>
        public RunnerTestFunction CreateRunnerFunction(ICollection<string> existingNames)
            => CreateRunnerFunctionCore().FindUniqueName(existingNames);

        /// <summary>
        /// TestGroupInfo.CheckAgainstRunnerTest calls this once per position. The first false
        /// result marks the whole group as changed.
        /// </summary>
        public abstract bool CheckAgainstRunnerFunction(RunnerTestFunction function);

        /// <summary>
        /// Derived types build their own runner function and use CreateProperties for the shared
        /// fields.
        /// </summary>
        protected abstract RunnerTestFunction CreateRunnerFunctionCore();

        /// <summary>
        /// MemberwiseClone copies references. Unless a derived type overrides this, the clone
        /// shares the Arguments, SelectedTestDevices, PinAccessOverrides and SelectedBusses lists
        /// with the original, so changing a list's contents through one shows in the other.
        /// </summary>
        public virtual TestFunctionInfo Clone() => (TestFunctionInfo)MemberwiseClone();

        public override string ToString() => $"{DisplayName} Default:{IsDefault}";

        /// <summary>
        /// Copies the scalar fields as they are and converts the list fields. A null list becomes
        /// an empty sequence, so the properties object never gets null for Arguments,
        /// PinAccessOverrides or SelectedBusses.
        /// </summary>
        protected RunnerTestFunctionProperties CreateProperties()
        {
            return new RunnerTestFunctionProperties
            {
                Name = Name,
                Description = Description,
                Notes = Notes,
                IsDefault = IsDefault,
                DoExternalSafeAfterTest = DoExternalSafeAfterTest,
                ConditionName = ConditionName,
                AutoAdded = AutoAdded,
                Arguments = CreateArguments(),
                PinAccessOverrides = CreateBusOverrides(),
                SelectedBusses = CreateSelectedBusses()
            };
        }

        private IEnumerable<TestFunctionArgument> CreateArguments()
        {
            if (Arguments is null)
                return Enumerable.Empty<TestFunctionArgument>();

            // Select runs lazily, so the TestFunctionArgument objects are built only when the
            // sequence is enumerated, and each enumeration builds new ones.
            return Arguments.Select(a => new TestFunctionArgument(a));
        }

        /// <summary>
        /// Any negative Index makes every argument get renumbered from 0 in list order. Indices
        /// that were already set are overwritten too. For example, [-1, 5, -1] becomes [0, 1, 2].
        /// If no index is negative, the list is returned untouched.
        /// </summary>
        private static SerializableList<TestFunctionArgumentInfo> CheckArgumentIndices(SerializableList<TestFunctionArgumentInfo> args)
        {
            // To maintain compatibility with older versions, we need to calculate the indices manually if they haven't been set.
            if (args.Any(a => a.Index < 0))
            {
                int index = 0;
                foreach (TestFunctionArgumentInfo arg in args)
                    arg.Index = index++;
            }
            return args;
        }

        private IEnumerable<DeviceBusInfo> CreateSelectedBusses()
        {
            if (SelectedBusses is null)
                return Enumerable.Empty<DeviceBusInfo>();

            // ToList takes a snapshot, so later changes to SelectedBusses don't reach properties
            // that were already created.
            return SelectedBusses.ToList();
        }

        /// <summary>
        /// Converts each stored override in order. Any failure, including the ParseExceptions
        /// thrown inside the try, is wrapped as the inner exception of "Unable to create bus
        /// override". One bad entry therefore stops the whole conversion, and the caller gets no
        /// partial list.
        /// </summary>
        private IEnumerable<BusAccessOverride> CreateBusOverrides()
        {
            if (PinAccessOverrides is null)
                return Enumerable.Empty<BusAccessOverride>();

            List<BusAccessOverride> overrides = new List<BusAccessOverride>(PinAccessOverrides.Count);
            foreach (BusAccessOverrideInfo info in PinAccessOverrides)
            {
                try
                {
                    // The owning device has to resolve to a reference before either source is
                    // looked at.
                    DeviceRef device = info.TestDevice.ToDeviceRef();

                    if (device.Reference is null)
                        throw new ParseException("Bus override device not defined");

                    BusAccessOverride busOverride = null;
                    // Maps a source description to its concrete source type. JtagPin resolves the
                    // device as a JTAG device. ExternalPin and LogicPin wrap the device and pin in
                    // a PinRef. LogicNet needs only the logic block. Any other type gives null.
                    BusAccessSource GetBusAccessSource(BusAccessSourceInfo sourceInfo)
                    {
                        BusAccessSource source = null;
                        switch (sourceInfo.Type)
                        {
                            case BusAccessSourceType.JtagPin:
                                {
                                    JtagDeviceRef device = sourceInfo.Device.ToJtagDeviceRef();
                                    source = new JtagPinSource(device, sourceInfo.Pin);
                                    break;
                                }

                            case BusAccessSourceType.ExternalPin:
                                {
                                    DeviceRef device = sourceInfo.Device.ToDeviceRef();
                                    source = new ExternalPinSource(new PinRef(device, sourceInfo.Pin));
                                    break;
                                }

                            case BusAccessSourceType.LogicPin:
                                {
                                    DeviceRef device = sourceInfo.Device.ToDeviceRef();
                                    source = new LogicPinSource(new PinRef(device, sourceInfo.Pin), sourceInfo.LogicBlock);
                                    break;
                                }

                            case BusAccessSourceType.LogicNet:
                                source = new LogicNetSource(sourceInfo.LogicBlock);
                                break;
                        }
                        return source;
                    }

                    // A read source alone gives a reader-only override. If its type isn't
                    // recognised, busOverride stays null.
                    if (info.ReadSource != null)
                    {
                        BusAccessSource source = GetBusAccessSource(info.ReadSource);
                        if (source != null)
                            busOverride = new BusAccessOverride(device, info.BusName, info.BusIndex, reader: source);
                    }
                    // This is evaluated after the read source, so when both are present the
                    // override built here keeps the read source beside the write source.
                    if (info.WriteSource != null)
                    {
                        // If the write source's type isn't recognised, the reader-only override
                        // built above is kept as it is.
                        BusAccessSource source = GetBusAccessSource(info.WriteSource);
                        if (source != null)
                            busOverride = new BusAccessOverride(device, info.BusName, info.BusIndex, reader: busOverride?.Reader, writer: source);
                    }

                    // An entry whose sources both produced nothing is an error, not a skip. The
                    // catch below then wraps this exception.
                    if (busOverride != null)
                        overrides.Add(busOverride);
                    else
                        throw new ParseException("Null override");
                }
                catch (Exception ex)
                {
                    throw new ParseException("Unable to create bus override", ex);
                }
            }

            return overrides;
        }
    }

    /// <summary>
    /// This class provides storage for <see cref="TestGroup"/> objects for persisting the instance to an XML file.
    /// </summary>
    [Serializable]
    [XmlType("TestInfo")]
    public class TestGroupInfo : FutureProofSerializationBase
    {
        /// <summary>
        /// Functions starts as an empty list, so callers and the IsDefault getter can use it
        /// without a null check.
        /// </summary>
        public TestGroupInfo()
        {
            Functions = new SerializableList<TestFunctionInfo>();
        }

        public TestGroupInfo(string name, string conditionName = null) : this()
        {
            Name = name;
            ConditionName = conditionName;
        }

        /// <summary>
        /// Functions are added in the runner group's order. CheckAgainstRunnerTest depends on that
        /// order, because it compares functions by position.
        /// </summary>
        public TestGroupInfo(RunnerTestGroup group) : this(group.Name, group.ConditionName)
        {
            foreach (RunnerTestFunction function in group.Functions)
                AddFunction(function);

            ProfileName = group.ProfileName;
            IsCollapsed = group.IsCollapsed;
            VariantProfiles = ToSerializable(group.VariantProfiles);
        }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Backing field for Functions. The setter below replaces null with an empty list, so it is
        /// never null.
        /// </summary>
        private SerializableList<TestFunctionInfo> m_functions;

        public SerializableList<TestFunctionInfo> Functions
        {
            get { return m_functions; }
            set { m_functions = value ?? new SerializableList<TestFunctionInfo>(); }
        }

        /// <summary>
        /// True if any function in the group is a default test; setting it applies the value to every function.
        /// </summary>
        [XmlAttribute]
        public bool IsDefault
        {
            // An empty group reports false. Setting true on it changes nothing, and the getter
            // still reports false.
            get { return Functions.Any(f => f.IsDefault); }
            set
            {
                foreach (TestFunctionInfo function in Functions)
                    function.IsDefault = value;
            }
        }

        /// <summary>
        /// Name of the SIP<see cref="Condition"/> on which the group depends
        /// </summary>
        [XmlAttribute("Condition")]
        public string ConditionName { get; set; }

        /// <summary>
        /// Written as an attribute. CheckAgainstRunnerTests may overwrite it from the runner group
        /// when the group still matches.
        /// </summary>
        [XmlAttribute]
        public string ProfileName { get; set; }

        public SerializableDictionary<string, string> VariantProfiles { get; set; }

        /// <summary>
        /// XmlSerializer calls ShouldSerializeX to decide whether to write X. A null dictionary
        /// gives null &gt; 0, which is false, so both null and empty dictionaries are left out.
        /// </summary>
        public bool ShouldSerializeVariantProfiles() => VariantProfiles?.Count > 0;

        [XmlAttribute]
        public bool IsCollapsed { get; set; }

        /// <summary>
        /// Converts a <see cref="RunnerTestFunction"/> instance to a <see cref="TestFunctionInfo"/> instance by double-dispatch.
        /// </summary>
        public void AddFunction(RunnerTestFunction function)
        {
            FuncRunnerTestFunctionVisitor<TestFunctionInfo> functionVisitor = m_functionFactory.Value;
            function.Visit(functionVisitor);
            TestFunctionInfo info = functionVisitor.Result;

            info.Name = function.IsNameSet ? function.Name : null;
            info.DoExternalSafeAfterTest = function.DoExternalSafeAfterTest;
            info.Description = string.IsNullOrEmpty(function.Description) ? null : function.Description;
            info.Notes = string.IsNullOrEmpty(function.Notes) ? null : function.Notes;
            info.ConditionName = string.IsNullOrEmpty(function.ConditionName) ? null : function.ConditionName;
            info.AutoAdded = function.AutoAdded;
            info.Arguments = ConvertArguments(function);
            info.PinAccessOverrides = ConvertOverrides(function);
            info.SelectedTestDevices = ConvertSelectedTestDevices(function);
            info.SelectedBusses = ConvertSelectedBusses(function);
            Functions.Add(info);
        }

        /// <summary>
        /// Matches on the Function value of each known built-in: ConnTest, RunSvf, RunStapl and
        /// Safe. Any other value throws ArgumentException.
        /// </summary>
        private static TestFunctionInfo CreateBuiltinFunctionInfo(BuiltinTestFunction function)
        {
            if (function.Function == BuiltinTestFunction.ConnTest.Function)
                return new ConnTestFunctionInfo(function.IsDefault, null);
            if (function.Function == BuiltinTestFunction.RunSvf.Function)
                return new RunSvfFunctionInfo(function.IsDefault, null);
            if (function.Function == BuiltinTestFunction.RunStapl.Function)
                return new RunStaplFunctionInfo(function.IsDefault, null);
            if (function.Function == BuiltinTestFunction.Safe.Function)
                return new SafeFunctionInfo(function.IsDefault, null);

            throw new ArgumentException("Unknown builtin test function: " + function.Function, nameof(function));
        }

        /// <summary>
        /// Returns null for no arguments, so the _Arguments wrapper leaves the element out.
        /// Otherwise each argument is wrapped in a new info object.
        /// </summary>
        private SerializableList<TestFunctionArgumentInfo> ConvertArguments(RunnerTestFunction function)
        {
            if (!function.AllArguments.Any())
                return null;

            return new SerializableList<TestFunctionArgumentInfo>(function.AllArguments.Select(x => new TestFunctionArgumentInfo(x)));
        }

        private SerializableList<BusAccessOverrideInfo> ConvertOverrides(RunnerTestFunction function)
        {
            if (!function.PinAccessOverrides.Any())
                return null;

            return new SerializableList<BusAccessOverrideInfo>(function.PinAccessOverrides.Select(x => new BusAccessOverrideInfo(x)));
        }

        /// <summary>
        /// Each device is wrapped in a new TestDeviceRef, so the stored list is separate from the
        /// runner's collection.
        /// </summary>
        private SerializableList<TestDeviceRef> ConvertSelectedTestDevices(RunnerTestFunction function)
        {
            if (!function.SelectedTestDevices.Any())
                return null;

            return new SerializableList<TestDeviceRef>(function.SelectedTestDevices.Select(x => new TestDeviceRef(x)));
        }

        /// <summary>
        /// Copies the runner's selection into a new list without converting each item.
        /// </summary>
        private SerializableList<DeviceBusInfo> ConvertSelectedBusses(RunnerTestFunction function)
        {
            if (!function.SelectedBusses.Any())
                return null;

            return new SerializableList<DeviceBusInfo>(function.SelectedBusses);
        }

        /// <summary>
        /// Functions with a null name are skipped, so unnamed functions that share a default
        /// display name are never reported. An error is yielded for each function that Duplicates
        /// returns.
        /// </summary>
        internal IEnumerable<Errors.Error> Validate()
        {
            return from f in Functions.Where(f => f.Name != null).Duplicates(f => f.Name)
                   select new Errors.Error(Errors.ErrorCategory.User,
                      $"Group '{Name}': duplicate function name '{f.Name}'");
        }

        /// <summary>
        /// Compares only the group name, the function count and each function paired by position.
        /// Reordering functions therefore counts as a mismatch, and ProfileName, ConditionName and
        /// the other group fields are not compared.
        /// </summary>
        internal bool CheckAgainstRunnerTest(RunnerTestGroup test)
        {
            if (test.Name != Name)
                return false;
            if (Functions.Count != test.Functions.Count)
                return false;
            for (int i = 0; i < test.Functions.Count; ++i)
            {
                if (!Functions[i].CheckAgainstRunnerFunction(test.Functions[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Null stays null. Otherwise the result is a fresh dictionary, so later edits to the
        /// source don't reach this group.
        /// </summary>
        private SerializableDictionary<string, string> ToSerializable(IReadOnlyDictionary<string, string> dictionary)
        {
            if (dictionary is null)
                return null;

            var output = new SerializableDictionary<string, string>();
            output.AddRange(dictionary);
            return output;
        }

        /// <summary>
        /// IsDefault is not copied, because it comes from the functions. Each function is cloned
        /// through TestFunctionInfo.Clone, and its list fields follow that method's copying rules.
        /// </summary>
        public TestGroupInfo Clone()
        {
            var result = new TestGroupInfo(Name, ConditionName)
            {
                ProfileName = ProfileName,
                IsCollapsed = IsCollapsed,
                VariantProfiles = ToSerializable(VariantProfiles),
            };
            foreach (TestFunctionInfo function in Functions)
                result.Functions.Add(function.Clone());
            return result;
        }

        public override string ToString() => $"{Name} Default:{IsDefault} Collapsed:{IsCollapsed} Functions:{m_functions.Count}";

        /// <summary>
        /// Each thread gets its own visitor, because AddFunction reads Result from a shared
        /// instance. Device functions store BoardName only when BoardSpecified is set, and an empty
        /// string otherwise. Function types that aren't circuit, device or built-in throw.
        /// </summary>
        private static ThreadLocal<FuncRunnerTestFunctionVisitor<TestFunctionInfo>> m_functionFactory = new(() =>
        {
            return new FuncRunnerTestFunctionVisitor<TestFunctionInfo>(
                circuit: f => new CircuitFunctionInfo(f.Function, f.IsDefault, null),
                device: f => new DeviceFunctionInfo(f.Device.BoardSpecified ? f.Device.BoardName : "", f.Device.Reference, f.Function, f.IsDefault, null, f.Filename, f.RequiresFilenameToResolve),
                builtin: f => CreateBuiltinFunctionInfo(f),
                @default: _ => throw new ArgumentException("Runner function invalid type."));
        });
    }

    /// <summary>
    /// This class deals with the deserailization of the <see cref="TestList"/> XML format.
    /// </summary>
    /// <seealso cref="MELMELIA.ProjectClasses.Runner.TestGroupInfo" />
    [XmlType("TestList")]
    public class TestListInfo : FutureProofSerializationBase
    {
        /// <summary>
        /// Every collection starts out non-null. Assigning OldTests goes through its setter, so
        /// m_oldTests starts as an empty dictionary and ImportOldTests does nothing until XML
        /// supplies "Tests".
        /// </summary>
        public TestListInfo()
        {
            Groups = new SerializableList<TestGroupInfo>();
            Functions = new PostFunctionsInfo();
            Conditions = new SerializableList<ConditionInfo>();
            OldTests = new SerializableDictionary<string, SerializableList<string>>();
        }

        /// <summary>
        /// Groups and Conditions are filled from the runner list. Functions keeps the empty
        /// PostFunctionsInfo made by the default constructor.
        /// </summary>
        public TestListInfo(TestList tests) : this()
        {
            ImportPreambleTestList(tests);
        }

        [XmlElement("DefaultTestList")] public SerializableList<TestGroupInfo> Groups { get; set; }

        /// <summary>
        /// Serializer-facing wrapper for Conditions. A null or empty list is left out of the XML.
        /// </summary>
        [XmlElement("Conditions")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SerializableList<ConditionInfo> _Conditions
        {
            get => Conditions is { Count: > 0 } ? Conditions : null;
            set => Conditions = value;
        }

        [XmlIgnore]
        public SerializableList<ConditionInfo> Conditions { get; set; }

        [XmlElement("Functions")]
        public PostFunctionsInfo Functions { get; set; }

        /// <summary>
        /// A legacy element that is read but never written back: the getter always returns null, so
        /// saving drops it. Anything that is read is kept only in m_oldTests, for ImportOldTests.
        /// </summary>
        [XmlElement("Tests")]
        public SerializableDictionary<string, SerializableList<string>> OldTests
        {
            get => null; 
            set => m_oldTests = value;
        }

        private SerializableDictionary<string, SerializableList<string>> m_oldTests;

        /// <summary>
        /// Imports IsDefault flags from deprecated 'OldTestLists'.
        /// </summary>
        internal void ImportOldTests()
        {
            if (m_oldTests == null || m_oldTests.Count == 0 || Groups == null)
                return;
            foreach (TestGroupInfo group in Groups.Where(t => m_oldTests.ContainsKey(t.Name)))
            {
                foreach (TestFunctionInfo function in group.Functions)
                {
                    if (m_oldTests.TryGetValue(group.Name, out SerializableList<string> groupTests))
                    {
                        if (function is DeviceFunctionInfo device)
                        {
                            string test = $"{device.Board}.{device.Device}.{device.Function}";
                            if (groupTests.Contains(test))
                            {
                                function.IsDefault = true;
                            }
                            else
                            {
                                test = $"{device.Device}.{device.Function}";
                                if (groupTests.Contains(test))
                                {
                                    function.IsDefault = true;
                                }
                            }
                        }
                        else if (function is CircuitFunctionInfo circuit)
                        {
                            if (groupTests.Contains(circuit.Function))
                            {
                                function.IsDefault = true;
                            }
                        }
                        else if (function is ConnTestFunctionInfo)
                        {
                            if (groupTests.Contains("CONNTEST"))
                            {
                                function.IsDefault = true;
                            }
                        }
                        else
                            throw new ArgumentException("Default function invalid type.");
                    }
                }
            }
        }

        /// <summary>
        /// True when any group has at least one default function.
        /// </summary>
        [XmlIgnore]
        public bool DefaultsExist => Groups.Any(t => t.IsDefault);

        /// <summary>
        /// Replaces Groups and Conditions completely. Functions and the legacy test data are left
        /// untouched. A null list fails at the guard before anything is cleared.
        /// </summary>
        private void ImportPreambleTestList(TestList tests)
        {
            Guard.AgainstNull(tests, nameof(tests));
            Groups.Clear();
            Groups.AddRange(tests.Select(g => new TestGroupInfo(g)));
            Conditions.Clear();
            Conditions.AddRange(tests.Conditions.Select(c => new ConditionInfo(c)));
        }

        /// <summary>
        /// Lazy iterator. It yields duplicate group names first, then duplicate function names
        /// within each group, then the errors from the condition validator.
        /// </summary>
        internal IEnumerable<Errors.Error> Validate()
        {
            foreach (TestGroupInfo group in Groups.Duplicates(g => g.Name))
            {
                yield return new Errors.Error(Errors.ErrorCategory.User, $"Duplicate test group name: '{group.Name}'");
            }

            foreach (Errors.Error error in Groups.SelectMany(g => g.Validate()))
            {
                yield return error;
            }

            var checkConditions = new ConditionAssignmentValidator(Conditions, Groups);
            foreach (Errors.Error error in checkConditions)
            {
                yield return error;
            }
        }

        /// <summary>
        /// Determines if the runner's pre-existing test list (loaded from the project's SIP) differs from the current test list.
        /// If so, it overwrites the current test list. Either way, the resulting test list is made to match the SIP's test list.
        /// </summary>
        /// <returns>null if they match, otherwise an error describing the mismatch.</returns>
        internal Errors.Error CheckAgainstRunnerTests(TestList runnerTests)
        {
            Errors.Error error = null;
            int oldCount = Groups.Count;
            if (oldCount < runnerTests.Count)
            {
                ImportPreambleTestList(runnerTests);
                if (oldCount == 0)
                {
                    ImportOldTests();
                }
                else
                {
                    // Groups existed but there were too few, so the user is warned that the stored
                    // list was replaced.
                    error = Errors.Error.FromString(Resources.TestListMismatchWarning);
                }
            }
            else
            {
                int groupID = 0;
                foreach (RunnerTestGroup test in runnerTests)
                {
                    // Only a matching group keeps its stored function data, such as edited
                    // arguments. A replaced group is rebuilt entirely from the runner.
                    if (Groups[groupID].CheckAgainstRunnerTest(test))
                    {
                        if (test.ProfileName != null)
                        {
                            // It's reasonable to pull in the profile name here as this isn't really legal to change.
                            // We shouldn't do this for functions, because functions can be modified after loading, meaning that the overwritten values would get lost.
                            Groups[groupID].ProfileName = test.ProfileName;
                        }
                    }
                    else
                    {
                        // Only the first mismatch creates the warning. Later mismatches replace
                        // their group without adding another error.
                        if (error == null)
                            error = Errors.Error.FromString(Resources.TestListMismatchWarning);

                        // The test has changed. Update the internal structure.
                        Groups[groupID] = new TestGroupInfo(test);
                    }
                    groupID++;
                }
                // Remove any surplus groups on the end of the list.
                while (groupID < Groups.Count)
                    Groups.RemoveAt(groupID);
            }

            return error;
        }

        /// <summary>
        /// Clones this instance with a manual deep copy of its groups and functions.
        /// </summary>
        public TestListInfo Clone()
        {
            // A shallow copy isn't sufficient, as the TestListInfo, TestPhases and TestFunctionInfo instances are mutable.
            // But serializing is too slow.
            // A manual deep copy is much faster and concise, but as each object is structurally almost immutable, then having
            // shared substructure is also a valid strategy.
            var result = new TestListInfo();
            // Each condition is rebuilt from its Name, Text value and IsCollapsed, so the clone
            // doesn't share ConditionInfo objects with the original.
            result.Conditions.AddRange(Conditions.Select(c => new ConditionInfo { Name = c.Name, Text = c.Text?.Value, IsCollapsed = c.IsCollapsed }));
            foreach (TestGroupInfo group in Groups)
            {
                result.Groups.Add(group.Clone());
            }
            // Replaces the empty PostFunctionsInfo made by the constructor with a clone of this
            // instance's post-functions.
            result.Functions = Functions.Clone();
            return result;
        }
    }
}

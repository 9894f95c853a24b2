/*
 * Defines XML-serializable records that describe a test runner setup: function arguments, named
 * conditions, device-file functions, logic blocks of pin references, net and device references,
 * post-function settings, built-in test functions and device buses. Most record types can be built
 * without arguments for XmlSerializer, and also have constructors that copy from runner-side
 * objects; several convert back through ToPinRef, ToNetRef, ToDeviceRef or
 * CreateRunnerFunctionCore. DeviceFunctionInfo matches itself against a live runner function by
 * board, device and function name. FuncRunnerTestFunctionVisitor lets callers dispatch over runner
 * function kinds with delegates and read the outcome from Result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Reflection;

namespace MELMELIA.ProjectClasses.Runner
{
    /// <summary>
    /// Serialized form of one test function argument; the enum Type is stored in XML through the
    /// string property _Type rather than directly.
    /// </summary>
    [Serializable]
    [XmlType("Argument")]
    public class TestFunctionArgumentInfo : FutureProofSerializationBase
    {
        /// <summary>
        /// The index of the argument within its function.
        /// </summary>
        [XmlAttribute("Index")]
        [DefaultValue(-1)]
        public int Index { get; set; }

        /// <summary>
        /// Converts between the enum and its output-format string: reading gives the format of
        /// Type, or "" when GetOutputFormat returns null, and writing searches the enum values for
        /// a matching format.
        /// </summary>
        [XmlAttribute("Type")]
        public string _Type
        {
            get { return MELMELIA.Common.OutputFormatEnumExtensions.GetOutputFormat(Type) ?? ""; }
            set
            {
                // The search stops at the first value, in GetValues order, whose format equals the
                // string, so if two values share a format the earlier one wins; a string that
                // matches no value sets Type to None.
                foreach (var arg in EnumExtensions.GetValues<TestFunctionArgumentType>())
                {
                    if (MELMELIA.Common.OutputFormatEnumExtensions.GetOutputFormat(arg) == value)
                    {
                        Type = arg;
                        return;
                    }
                }
                Type = TestFunctionArgumentType.None;
            }
        }

        [XmlIgnore]
        public TestFunctionArgumentType Type { get; set; }

        /// <summary>
        /// The text content of this argument.
        /// </summary>
        [XmlElement("Text")]
        public CDataElement Text { get; set; }

        /// <summary>
        /// Index starts at -1, equal to its DefaultValue, so a freshly built argument omits the
        /// Index attribute when serialized.
        /// </summary>
        public TestFunctionArgumentInfo()
        {
            Text = "";
            Index = -1;
        }

        public TestFunctionArgumentInfo(int index, TestFunctionArgumentType type, string text)
        {
            // Index and text pass through Guard before being assigned; the string is then stored
            // in Text through its conversion to CDataElement.
            this.Index = Guard.AgainstNegative(index, "index");

            this.Type = type;
            this.Text = Guard.AgainstNull(text, "text");
        }

        /// <summary>
        /// Arguments are evaluated left to right, so the Guard check on arg runs before arg.Type
        /// and arg.Text are read.
        /// </summary>
        public TestFunctionArgumentInfo(TestFunctionArgument arg) :
                this(Guard.AgainstNull(arg, "arg").Index, arg.Type, arg.Text)
        { }

        public override string ToString()
        {
            // An argument at index 2 with text abc formats as #2, then the enum name, then "abc"
            // in quotes.
            return string.Format("#{0} {1} \"{2}\"", Index, Type, Text);
        }
    }

    [Serializable]
    [XmlType("Condition")]
    public class ConditionInfo : FutureProofSerializationBase
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Text")]
        public CDataElement Text { get; set; }

        [XmlAttribute]
        public bool IsCollapsed { get; set; }

        /// <summary>
        /// A condition built by the parameterless constructor has Text set to "" but Name left
        /// null, so it stays invalid until Name is given a non-empty value.
        /// </summary>
        [XmlIgnore]
        public bool IsValid => !String.IsNullOrEmpty(Name) && Text != null;

        public ConditionInfo()
        {
            this.Text = "";
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one requires a non-empty name, so conditions
        /// built here are valid from the start.
        /// </summary>
        public ConditionInfo(string name, string text, bool isCollapsed = false)
        {
            this.Name = Guard.AgainstNullOrEmptyString(name, "name");
            this.Text = Guard.AgainstNull(text, "text");
            this.IsCollapsed = isCollapsed;
        }

        public ConditionInfo(RunnerCondition condition) :
            this(Guard.AgainstNull(condition, "condition").Name, condition.Text, condition.IsCollapsed)
        {
        }
    }

    [XmlType("DeviceFileFunction")]
    public class DeviceFunctionInfo : TestFunctionInfo
    {
        [XmlAttribute]
        public string Board { get; set; }
        [XmlAttribute]
        public string Device { get; set; }
        [XmlAttribute]
        public string Function { get; set; }

        [XmlAttribute]
        public string Filename { get; set; }

        /// <summary>
        /// XmlSerializer calls this ShouldSerialize hook; Filename is written only when
        /// IncludeFilename is true and Filename is non-empty.
        /// </summary>
        public bool ShouldSerializeFilename()
        {
            return IncludeFilename && !String.IsNullOrEmpty(Filename);
        }

        /// <summary>
        /// Get-only, so only the full constructor can set it; instances made by the parameterless
        /// constructor, including those created by XmlSerializer, keep it false and therefore never
        /// write Filename.
        /// </summary>
        [XmlIgnore]
        public bool IncludeFilename { get; }

        [XmlIgnore]
        protected override string DefaultDisplayName
        {
            get
            {
                // Board "B1", Device "U3" and Function "Init" give "B1.U3.Init"; with an empty
                // Board the result is "U3.Init".
                var devBoard = String.IsNullOrEmpty(this.Board) ? this.Device : this.Board + '.' + this.Device;
                return $"{devBoard}.{this.Function}";
            }
        }

        public DeviceFunctionInfo()
        {
        }

        public DeviceFunctionInfo(string board, string device, string name, bool isDefault, string conditionName = null, string filename = null, bool includeFilename = false)
            : this()
        {
            this.Board = board;
            this.Device = device;
            this.Function = name;
            this.IsDefault = isDefault;
            ConditionName = conditionName;
            Filename = filename;
            IncludeFilename = includeFilename;
        }

        /// <summary>
        /// Matches only DeviceTestFunction instances, comparing board, device reference and
        /// function name with exact string equality; Filename and condition settings take no part
        /// in the match.
        /// </summary>
        public override bool CheckAgainstRunnerFunction(RunnerTestFunction function)
        {
            if (!(function is DeviceTestFunction deviceFunction))
            {
                return false;
            }

            // Check device and board name are the same

            if (deviceFunction.Device.BoardSpecified)
            {
                if (this.Board != deviceFunction.Device.BoardName)
                {
                    return false;
                }
            }
            else
            {
                // When the runner device has no board, a stored non-empty Board counts as a
                // mismatch; a null or empty Board is treated as having no board.
                if (!string.IsNullOrEmpty(this.Board))
                {
                    return false;
                }
            }

            if (this.Device != deviceFunction.Device.Reference)
            {
                return false;
            }

            // Check function name is the same

            if (Function != deviceFunction.Function)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the board-less DeviceRef constructor when Board is null or empty. Filename is
        /// passed on whether or not IncludeFilename is set.
        /// </summary>
        protected override RunnerTestFunction CreateRunnerFunctionCore()
        {
            RunnerTestFunctionProperties props = this.CreateProperties();
            DeviceRef devRef;

            if (String.IsNullOrEmpty(this.Board))
            {
                devRef = new DeviceRef(this.Device);
            }
            else
            {
                devRef = new DeviceRef(this.Board, this.Device);
            }

            RunnerTestFunction rtn = new DeviceTestFunction(devRef, this.Function, props, Filename);
            return rtn;
        }
    }

    /// <summary>
    /// Dispatches on runner function kind through optional delegates; each visit overwrites Result,
    /// so Result holds the outcome of the most recent visit only.
    /// </summary>
    public class FuncRunnerTestFunctionVisitor<T> : IRunnerTestFunctionVisitor
    {
        readonly Func<CircuitTestFunction, T> m_circuit;
        readonly Func<DeviceTestFunction, T> m_device;
        readonly Func<BuiltinTestFunction, T> m_builtin;
        readonly Func<PrePostFunction, T> m_prePost;
        readonly Func<RunnerTestFunction, T> m_default;

        public T Result { get; private set; }

        public FuncRunnerTestFunctionVisitor(
            Func<CircuitTestFunction, T> circuit = null,
            Func<DeviceTestFunction, T> device = null,
            Func<BuiltinTestFunction, T> builtin = null,
            Func<PrePostFunction, T> prePost = null,
            Func<RunnerTestFunction, T> @default = null)
        {
            m_circuit = circuit;
            m_device = device;
            m_builtin = builtin;
            m_prePost = prePost;
            // With no fallback given, kinds without their own delegate produce default(T), for
            // example null for reference types or 0 for int.
            m_default = @default ?? (_ => default(T));
        }

        void IRunnerTestFunctionVisitor.VisitCircuitFunction(CircuitTestFunction function)
        {
            if (m_circuit == null)
            {
                Result = m_default(function);
                return;
            }

            Result = m_circuit(function);
        }
        
        void IRunnerTestFunctionVisitor.VisitDeviceFunction(DeviceTestFunction function)
        {
            if (m_device == null)
            {
                Result = m_default(function);
                return;
            }

            Result = m_device(function);
        }

        void IRunnerTestFunctionVisitor.VisitBuiltinTestFunction(BuiltinTestFunction function)
        {
            // A built-in function with no builtin delegate is handled as a circuit function, so it
            // uses the circuit delegate if present and otherwise the fallback. The cast is needed
            // because the visit methods are explicit interface implementations.
            if (m_builtin == null)
            {
                ((IRunnerTestFunctionVisitor)this).VisitCircuitFunction(function);
                return;
            }

            Result = m_builtin(function);
        }
        
        void IRunnerTestFunctionVisitor.VisitPrePostFunction(PrePostFunction function)
        {
            if (m_prePost == null)
            {
                Result = m_default(function);
                return;
            }

            Result = m_prePost(function);
        }
    }

    /// <summary>
    /// Only Pins is written to XML; NodeDisplayNames is XmlIgnore, so it is filled only when the
    /// block is built from a LogicBlockSource and is empty after deserialization.
    /// </summary>
    [Serializable]
    [XmlType("LogicBlock")]
    public class LogicBlockInfo
    {
        [XmlElement("Pins")]
        public SerializableList<PinRefInfo> Pins { get; set; } = new SerializableList<PinRefInfo>();

        [XmlIgnore]
        public SerializableList<string> NodeDisplayNames { get; } = new SerializableList<string>();

        public LogicBlockInfo()
        {
        }

        public LogicBlockInfo(LogicBlockSource source)
        {
            foreach (PinRef pinRef in source.PinRefs)
            {
                Pins.Add(new PinRefInfo(pinRef));
            }

            foreach (string name in source.NodeDisplayNames)
            {
                NodeDisplayNames.Add(name);
            }
        }

        /// <summary>
        /// Converts lazily: each enumeration builds a new PinRef for every entry in Pins, in list
        /// order.
        /// </summary>
        public IEnumerable<PinRef> PinRefs
        {
            get
            {
                foreach (PinRefInfo pin in Pins)
                {
                    yield return pin.ToPinRef();
                }
            }
        }
    }
    
    [Serializable]
    [XmlType("PinRef")]
    public class PinRefInfo
    {
        public PinRefInfo()
        {
        }

        /// <summary>
        /// Copies the board name, device reference and pin name, so ToPinRef can rebuild an
        /// equivalent reference later.
        /// </summary>
        public PinRefInfo(PinRef pinRef)
        {
            this.Board = pinRef.Device.BoardName;
            this.Device = pinRef.Device.Reference;
            this.Pin = pinRef.Pin;
        }

        [XmlAttribute("Board")]
        public string Board { get; set; }

        [XmlAttribute("Device")]
        public string Device { get; set; }

        [XmlAttribute("Pin")]
        public string Pin { get; set; }

        public PinRef ToPinRef()
        {
            return new PinRef(this.Board, this.Device, this.Pin);
        }
    }
    
    [Serializable]
    [XmlType("NetRef")]
    public class NetRefInfo
    {
        public NetRefInfo()
        {
        }

        /// <summary>
        /// Stores the board and net name as plain strings; ToNetRef passes them back to NetRef
        /// unchanged.
        /// </summary>
        public NetRefInfo(NetRef netRef)
        {
            this.Board = netRef.Board;
            this.Net = netRef.Net;
        }

        [XmlAttribute("Board")]
        public string Board { get; set; }

        [XmlAttribute("Net")]
        public string Net { get; set; }

        public NetRef ToNetRef()
        {
            return new NetRef(this.Board, this.Net);
        }
    }

    [XmlType("PrePostFunctions")]
    public class PostFunctionsInfo : FutureProofSerializationBase
    {
        [XmlElement]
        public string PostFunction { get; set; }

        /// <summary>
        /// The initializer and DefaultValue are both "", so an empty profile is left out of the
        /// XML.
        /// </summary>
        [XmlElement]
        [DefaultValue("")]
        public string PostFunctionProfile { get; set; } = "";
        
        [XmlElement]
        public SerializableDictionary<string, string> PostFunctionVariantProfiles { get; set; }

        /// <summary>
        /// Null or empty dictionaries are not written: on a null dictionary, ?.Count gives null,
        /// and null &gt; 0 is false.
        /// </summary>
        public bool ShouldSerializePostFunctionVariantProfiles()
        {
            return PostFunctionVariantProfiles?.Count > 0;
        }

        [XmlElement]
        public string PostTesting { get; set; }

        [XmlElement]
        [DefaultValue("")]
        public string PostTestingProfile { get; set; } = "";

        [XmlElement]
        public SerializableDictionary<string, string> PostTestingVariantProfiles { get; set; }
        
        public bool ShouldSerializePostTestingVariantProfiles()
        {
            return PostTestingVariantProfiles?.Count > 0;
        }

        [XmlElement]
        public bool RunPostTestingAfterLogFileIsWritten { get; set; }

        /// <summary>
        /// Makes a shallow copy: the variant-profile dictionaries and the unknown attribute and
        /// element collections are assigned by reference, so the clone and the source share them
        /// and changes to one show in the other.
        /// </summary>
        public PostFunctionsInfo Clone()
        {
            var rtn = new PostFunctionsInfo
            {
                PostFunction = this.PostFunction,
                PostFunctionProfile = this.PostFunctionProfile,
                PostFunctionVariantProfiles = this.PostFunctionVariantProfiles,
                PostTesting = this.PostTesting,
                PostTestingProfile = this.PostTestingProfile,
                PostTestingVariantProfiles = this.PostTestingVariantProfiles,
                RunPostTestingAfterLogFileIsWritten = this.RunPostTestingAfterLogFileIsWritten,
                UnknownAttributes = this.UnknownAttributes,
                UnknownElements = this.UnknownElements,
            };

            return rtn;
        }
    }

    [Serializable]
    [XmlType("TestDevice")]
    public class TestDeviceRef
    {
        [XmlAttribute("Board")]
        public string BoardName { get; set; }

        [XmlAttribute("Device")]
        public string DeviceRef { get; set; }

        public TestDeviceRef()
        {
        }

        /// <summary>
        /// Both values are stored as given; ToDeviceRef later passes them to the two-argument
        /// DeviceRef constructor, even when the board name is empty.
        /// </summary>
        public TestDeviceRef(string boardName, string deviceRef)
        {
            this.BoardName = boardName;
            this.DeviceRef = deviceRef;
        }

        public TestDeviceRef(DeviceRef other)
        {
            this.BoardName = other.BoardName;
            this.DeviceRef = other.Reference;
        }
        
        public DeviceRef ToDeviceRef()
        {
            return new DeviceRef(this.BoardName, this.DeviceRef);
        }
    }

    /// <summary>
    /// Each built-in function record differs only in its XML element name and the
    /// BuiltinTestFunction returned by Definition; the constructors pass isDefault and
    /// conditionName on to the base class.
    /// </summary>
    [XmlType("CONNTEST")]
    public class ConnTestFunctionInfo : BuiltinTestFunctionInfo
    {
        protected override BuiltinTestFunction Definition => BuiltinTestFunction.ConnTest;

        public ConnTestFunctionInfo()
        {
        }

        public ConnTestFunctionInfo(bool isDefault, string conditionName = null) : base(isDefault, conditionName)
        {
        }
    }

    /// <summary>
    /// Serialized as RUNSVF and tied to BuiltinTestFunction.RunSvf through Definition.
    /// </summary>
    [XmlType("RUNSVF")]
    public class RunSvfFunctionInfo : BuiltinTestFunctionInfo
    {
        protected override BuiltinTestFunction Definition => BuiltinTestFunction.RunSvf;

        public RunSvfFunctionInfo()
        {
        }

        public RunSvfFunctionInfo(bool isDefault, string conditionName = null) : base(isDefault, conditionName)
        {
        }
    }

    /// <summary>
    /// Serialized as RUNSTAPL and tied to BuiltinTestFunction.RunStapl through Definition.
    /// </summary>
    [XmlType("RUNSTAPL")]
    public class RunStaplFunctionInfo : BuiltinTestFunctionInfo
    {
        protected override BuiltinTestFunction Definition => BuiltinTestFunction.RunStapl;

        public RunStaplFunctionInfo()
        {
        }

        public RunStaplFunctionInfo(bool isDefault, string conditionName = null) : base(isDefault, conditionName)
        {
        }
    }

    /// <summary>
    /// Serialized as SAFE and tied to BuiltinTestFunction.Safe through Definition.
    /// </summary>
    [XmlType("SAFE")]
    public class SafeFunctionInfo : BuiltinTestFunctionInfo
    {
        protected override BuiltinTestFunction Definition => BuiltinTestFunction.Safe;

        public SafeFunctionInfo()
        {
        }

        public SafeFunctionInfo(bool isDefault, string conditionName = null) : base(isDefault, conditionName)
        {
        }
    }

    /// <summary>
    /// Names a bus on a device by board, device and bus strings, all written as XML attributes; it
    /// converts to no runner object.
    /// </summary>
    [Serializable]
    [XmlType("DeviceBus")]
    public class DeviceBusInfo
    {
        [XmlAttribute("Board")]
        public string Board { get; set; }

        [XmlAttribute("Device")]
        public string Device { get; set; }

        [XmlAttribute("Bus")]
        public string Bus { get; set; }

        public DeviceBusInfo()
        {
        }

        public DeviceBusInfo(string board, string device, string bus)
        {
            this.Board = board;
            this.Device = device;
            this.Bus = bus;
        }
    }
}

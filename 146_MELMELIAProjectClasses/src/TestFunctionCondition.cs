using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using MELMELIA.Errors;
using MELMELIA.Serialization;

namespace MELMELIA.ProjectClasses
{
    // Declares a condition that a certain test function must pass in order for the subject function (the containing fault) to pass. Each
    // fault can have 0 or more such conditions.
    [XmlRoot("FaultCondition")]
    public class TestFunctionCondition : ICanSerialize
    {
        private int[] m_parameterList;

        [XmlAttribute]
        public string TestGroup
        {
            // Once the condition is resolved the live group's name wins over the serialised
            // string, so a renamed group is reported under its current name.
            get { return m_group?.Name ?? m_groupNameFromSerialisation; }
            set
            {
                // The serialised names are only meaningful before resolution; changing them
                // afterwards would leave the name and the resolved group out of step.
                if (m_group != null)
                    throw new InvalidOperationException("Cannot set the test group name once a condition has been resolved. This should only be called during serialisation.");

                m_groupNameFromSerialisation = value;
            }
        }
        [XmlAttribute]
        public string TestFunctionName
        {
            // Falls back to the serialised string whenever resolution did not find a function,
            // which is what the error messages in Resolve print.
            get { return m_function?.ToString() ?? m_functionNameFromSerialisation; }
            set
            {
                if (m_function != null)
                    throw new InvalidOperationException("Cannot set the test function name once a condition has been resolved. This should only be called during serialisation.");

                m_functionNameFromSerialisation = value;
            }
        }

        [XmlAttribute("FaultType")]
        public ConditionType ConditionType { get;  set; }
        // This now has to optional, or there has to be a sensible default value. Its use depends on the type of condition:
        // DidPass - not used.
        // DidFail - not used.
        // HasValue - the single value that the preceding test function has to return for this condition to be met.
        // AnyBut - the single value that the preceding test function must not return for this condition to be met.
        // OneOf - the set of values that the preceding test function may return for this condition to be met.
        // NotOneOf - the set of values that the preceding test function must not return for this condition to be met.
        private readonly static int[] EmptyParameterList = new int[0];

        [XmlElement]
        public int[] ParameterList
        {
            get { return m_parameterList; }

            set
            {
                // Null is replaced by a shared empty array so GetDescription and callers can read
                // Length without a null check.
                m_parameterList = value ?? EmptyParameterList;
            }
        }

        public string Description
        {
            get { return GetDescription(); }
        }

        /// <summary>
        /// Indicates whether a TestFunctionCondition was resolved with a Project (i.e. test refers to group and function in the TestList)
        /// </summary>
        [XmlIgnore]
        public bool Resolved
        {
            get { return m_group != null && m_function != null; }
        }
        private string m_functionNameFromSerialisation = "";
        private string m_groupNameFromSerialisation = "";

        private RunnerTestGroup m_group;
        private RunnerTestFunction m_function;

        /// <summary>
        /// Condition constructor, used to for internal conditions and directly in unit tests, as we have the actual Device object we need.
        /// </summary>
        public TestFunctionCondition(RunnerTestGroup group, RunnerTestFunction function, ConditionType type, params int[] list)
        {
            // This constructor yields a condition that is already resolved, so the name setters
            // will throw if called on it afterwards.
            m_group = group ?? throw new ArgumentNullException("group");
            m_function = function ?? throw new ArgumentNullException("function");
            ConditionType = type;
            // Unlike the setter, a null list is stored as given here.
            m_parameterList = list;
        }

        /// <summary>
        /// Copy constructor, used when edited conditions are to be applied to an item (so any existing Device object is transferred).
        /// </summary>
        public TestFunctionCondition(TestFunctionCondition other)
        {
            // The names are set before the resolved objects are copied, because the setters throw
            // once m_group or m_function is non-null.
            TestFunctionName = other.TestFunctionName;
            TestGroup = other.TestGroup;
            m_group = other.m_group; //Ok to copy object directly as this can't be modified its properties.
            m_function = other.m_function; //Ok to copy object directly as this can't be modified its properties.
            ConditionType = other.ConditionType;
            // The array is shared with the source condition, not copied.
            m_parameterList = other.ParameterList;
        }

        /// <summary>
        /// Condition constructor, used to for bootstrapping from serialized state, as we only have strings at this point.
        /// </summary>
        /// <param name="testGroupName"></param>
        /// <param name="testFunctionName"></param>
        public TestFunctionCondition(string testGroupName, string testFunctionName) : this()
        {
            // Leaves the condition unresolved; Resolve must run before the group and function are
            // available.
            m_groupNameFromSerialisation = testGroupName ?? throw new ArgumentNullException("testGroupName");
            m_functionNameFromSerialisation = testFunctionName ?? throw new ArgumentNullException("testFunctionName");

        }

        //Used for serialization
        private TestFunctionCondition()
        {
            ParameterList = EmptyParameterList;
        }

        public IEnumerable<Error> Resolve(Project project)
        {
            List<Error> errors = null;

            // Resolve may be called again; each call overwrites both resolved references, so a
            // failed lookup leaves the condition unresolved.
            m_group = project.TestList.FirstOrDefault(g => g.Name == TestGroup);

            if (m_group == null)
            {
                Error e = new Error(ErrorCategory.UnknownReference, $"Fault dictionary condition \"{TestGroup}.{TestFunctionName}\": Unable to find group {TestGroup}");
                e.Screens = RunnerTestGroup.ConditionErrorScreens;
                ErrorList.Add(ref errors, e);
            }
            else
            {
                // Circuit functions are searched before device functions, so a circuit function
                // with the same name takes precedence.
                m_function = m_group.OfType<CircuitTestFunction>().FirstOrDefault(f => f.Name == TestFunctionName);
                if (m_function == null)
                {
                    m_function = m_group.OfType<DeviceTestFunction>().FirstOrDefault(f => f.Name == TestFunctionName);
                }
                if (m_function == null)
                {
                    var lastDot = TestFunctionName.LastIndexOf('.');

                    // Splits on the last dot, e.g. "Board1.U5.Func" gives function "Func" and
                    // reference "Board1.U5"; a leading or trailing dot skips this step.
                    if (lastDot > 0 && !TestFunctionName.EndsWith(".")) // avoid accidents if there are no characters either side of the '.'
                    {
                        var functionName = TestFunctionName.Substring(lastDot + 1);
                        var refString = TestFunctionName.Remove(lastDot);

                        //Try first with just device ref
                        if (project.Boards.Count == 1)
                        {
                            // With a single board the reference is read as a device on that board,
                            // e.g. "U5.Func".
                            var deviceRef = new DeviceRef(project.FirstBoard.Name, refString);
                            m_function = m_group.OfType<DeviceTestFunction>().FirstOrDefault(f => f.Function == functionName && f.Device.Equals(deviceRef));
                            // Returns early so the board-qualified lookup below cannot replace a
                            // match already found.
                            if (m_function != null)
                                return errors ?? Enumerable.Empty<Error>();
                        }

                        //Try with board ref
                        var posBoardSeparator = refString.IndexOf('.');
                        // The first dot separates board from device, e.g. "Board1.U5" gives board
                        // "Board1" and device "U5"; a dot at either end is ignored.
                        if (posBoardSeparator > 0 && posBoardSeparator < refString.Length - 1)
                        {
                            var boardRef = refString.Remove(posBoardSeparator);
                            var deviceRefWithBoard = new DeviceRef(boardRef, refString.Substring(posBoardSeparator + 1));
                            m_function = m_group.OfType<DeviceTestFunction>().FirstOrDefault(f => f.Function == functionName && f.Device.Equals(deviceRefWithBoard));
                        }
                    }

                    // Reached when every lookup failed, including the dotted forms.
                    if (m_function == null)
                    {
                        Error e = new Error(ErrorCategory.UnknownReference, $"Fault dictionary condition \"{TestGroup}.{TestFunctionName}\": Unable to find function {TestFunctionName}");
                        e.Screens = RunnerTestGroup.ConditionErrorScreens;
                        ErrorList.Add(ref errors, e);
                    }
                }
            }

            return errors ?? Enumerable.Empty<Error>();
        }

        private string GetDescription()
        {
            var sb = new StringBuilder();
            sb.Append(ConditionType.GetDescription());
            if ((ConditionType == ConditionType.OneOf || ConditionType == ConditionType.NotOneOf) && ParameterList.Length > 0)
            {
                // Lists all values but the last with commas, then "or" before the last, e.g.
                // {1,2,3} gives " 1, 2, or 3".
                for (int i = 0; i < (ParameterList.Length - 1); ++i)
                    sb.Append(" ").Append(ParameterList[i]).Append(",");
                sb.Append(" or ").Append(ParameterList[ParameterList.Length - 1]);
            }
            else if (ParameterList.Length >= 1)
            {
                sb.Append(" ").Append(ParameterList[0]);
                if (ParameterList.Length == 2)
                    sb.Append(" and ").Append(ParameterList[1]);
            }

            return sb.ToString();
        }
    }
}

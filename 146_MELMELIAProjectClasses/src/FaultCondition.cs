using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using MELMELIA.Errors;
using MELMELIA.Serialization;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Serialised as XML. A condition starts unresolved when loaded and becomes resolved only once
    /// Resolve finds a matching test function in the project.
    /// </summary>
    [XmlRoot(ElementName = "FaultCondition")]
    public class FaultCondition : ICanSerialize
    {
        /// <summary>
        /// One shared empty array, so a null or absent parameter list never has to be checked for
        /// null.
        /// </summary>
        private static readonly int[] EmptyParameterList = Array.Empty<int>();

        private string m_groupName = "";
        private string m_functionNameFromSerialisation = "";
        private RunnerTestFunction? m_function;
        private int[] m_parameterList;

        [XmlAttribute]
        public string TestGroup
        {
            // The group name is kept only as a string, even when the condition is resolved.
            get => m_groupName;
            set
            {
                // Group and function names are frozen after resolution, so the stored strings
                // cannot drift away from the resolved function.
                if(Resolved)
                {
                    throw new InvalidOperationException("Cannot set the test group name once a fault condition has been resolved. This should only be called during serialisation.");
                }

                m_groupName = value;
            }
        }

        [XmlAttribute]
        public string TestFunctionName
        {
            // When resolved, the function's own ToString is reported, which can differ from the
            // name that was read from XML.
            get => m_function?.ToString() ?? m_functionNameFromSerialisation;
            set
            {
                if(Resolved)
                {
                    throw new InvalidOperationException("Cannot set the test function name once a condition has been resolved. This should only be called during serialisation.");
                }

                m_functionNameFromSerialisation = value;
            }
        }

        [XmlAttribute("FaultType")]
        public ConditionType ConditionType {get; set;}

        [XmlElement]
        public int[] ParameterList
        {
            get => m_parameterList;
            // Null becomes the shared empty array, so callers can always read Length.
            set => m_parameterList = value ?? EmptyParameterList;
        }

        public string Description => GetDescription();

        /// <summary>
        /// A condition is considered resolved if it has been associated with an actual RunnerTestFunction,
        /// which means it can be run.
        /// </summary>
        [XmlIgnore]
        public bool Resolved => m_function != null;

        /// <summary>
        /// Creates a new, unresolved FaultCondition that specifies the group and function names directly.
        /// </summary>
        /// <param name="testGroupName">The test group as a string.</param>
        /// <param name="testFunctionName">The test function as a string.</param>
        public FaultCondition(string testGroupName, string testFunctionName) : this()
        {
            // This overload leaves ConditionType at its default and the parameter list empty.
            this.m_groupName = testGroupName ?? throw new ArgumentNullException(nameof(testGroupName));
            this.m_functionNameFromSerialisation = testFunctionName ?? throw new ArgumentNullException(nameof(testFunctionName));
        }

        /// <summary>
        /// Creates a new, resolved FaultCondition that acts on the given group and function names directly.
        /// </summary>
        /// <param name="group">The test group from the Project.</param>
        /// <param name="function">The test function from the Project.</param>
        /// <param name="type">One of the ConditionType enum values.</param>
        /// <param name="list">An int array of additional parameters, if necessary.</param>
        public FaultCondition(RunnerTestGroup group, RunnerTestFunction function, ConditionType type, params int[] list)
        {
            this.m_groupName = group?.Name ?? throw new ArgumentNullException(nameof(group));
            this.m_function = function ?? throw new ArgumentNullException(nameof(function));

            // The name is stored as well, so a later Clone, which comes out unresolved, still
            // carries the function name.
            this.m_functionNameFromSerialisation = function.Name;
            ConditionType = type;
            // The caller's array is kept as-is, not copied.
            this.m_parameterList = list;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"></param>
        public FaultCondition(FaultCondition other)
        {
            // The names are set before m_function is copied. Setting them afterwards would throw,
            // because the copy would already count as resolved.
            TestFunctionName = other.TestFunctionName;
            TestGroup = other.TestGroup;

            this.m_function = other.m_function;

            ConditionType = other.ConditionType;
            // The parameter array is shared with the source, not copied.
            this.m_parameterList = other.ParameterList;
        }

        /// <summary>
        /// Parameterless constructor. Only used for serialisation.
        /// </summary>
        private FaultCondition()
        {
            ParameterList = EmptyParameterList;
        }

        /// <summary>
        /// Creates a shallow copy of the FaultCondition with the provided overrides for its constituent fields.
        /// This will create a completely unresolved condition if both test function and test group names are modified.
        /// </summary>
        /// <param name="functionName">A new function name as a string to use on the copy instead of the current function name.</param>
        /// <param name="groupName">A new group name as a string to use on the copy instead of the current group name.</param>
        public FaultCondition Modify(string? functionName = null, string? groupName = null)
        {
            // Uses the private constructor, so m_function stays null and the copy is always
            // unresolved, even when neither name is overridden.
            return new FaultCondition
            {
                TestFunctionName = functionName ?? TestFunctionName,
                TestGroup = groupName ?? TestGroup,
                ConditionType = ConditionType,
                m_parameterList = ParameterList
            };
        }

        /// <summary>
        /// Resolves a FaultCondition's reference to a RunnerTestFunction within the assembled Runner.TestList/Project.
        /// This must be done BEFORE running a fault dictionary enabled project.
        /// </summary>
        /// <param name="project">The Project object to search for the test function with.</param>
        public IEnumerable<Error> Resolve(Project project)
        {
            List<Error>? errors = null;

            // Only the first group with a matching name is used, so duplicate group names hide all
            // but the first.
            var group = project.TestList.FirstOrDefault(g => g.Name == TestGroup);
            if(group == null)
            {
                var error = new Error(ErrorCategory.FaultDictionary, $"Fault dictionary condition \"{TestGroup}.{TestFunctionName}\": Unable to find group {TestGroup}")
                {
                    Screens = RunnerTestGroup.ConditionErrorScreens
                };
                ErrorList.Add(ref errors, error);

                // Clears any earlier resolution, so a renamed or removed group leaves the
                // condition unresolved.
                m_function = null;
            }
            else
            {
                // Circuit tests are tried first, then device tests, in each case by exact full
                // name.
                m_function = (from f in @group.OfType<CircuitTestFunction>()
                             where f.Name == TestFunctionName
                             select f as RunnerTestFunction).FirstOrDefault();

                m_function ??= (from f in @group.OfType<DeviceTestFunction>()
                               where f.Name == TestFunctionName
                               select f as RunnerTestFunction).FirstOrDefault();

                // Device tests are named [Board.]Device.Function rather than just Dev.Fn. If there is only one
                // board, we'll assume it's that and try to find the device.
                if (m_function == null)
                {
                    // Splits on the last dot. For example "U1.Check" gives device "U1" and
                    // function "Check", and "B.U1.Check" gives device "B.U1".
                    var index = TestFunctionName.LastIndexOf('.');

                    // Skips names with no dot, a leading dot or a trailing dot, so neither the
                    // device part nor the function part is empty.
                    if (index > 0 && !TestFunctionName.EndsWith("."))
                    {
                        var functionName = TestFunctionName.Substring(index + 1);
                        var deviceRef = TestFunctionName.Remove(index);

                        // With exactly one board, the device part is taken as unqualified and
                        // paired with that board.
                        if (project.Boards.Count == 1)
                        {
                            var deviceRefWithBoard = new DeviceRef(project.FirstBoard.Name, deviceRef);

                            m_function = (from f in @group.OfType<DeviceTestFunction>()
                                          where f.Function == functionName && f.Device.Equals(deviceRefWithBoard)
                                          select f as RunnerTestFunction).FirstOrDefault();
                        }

                        if (m_function == null)
                        {
                            // The device reference may specify a board explicitly. In this case we'll follow the same
                            // procedure but look for the deviceref without the first part, as the board is specified.

                            var splitAt = deviceRef.IndexOf('.');

                            // The first dot separates the board from the device, and both sides
                            // must be non-empty. For example "B.U1" gives board "B" and device
                            // "U1".
                            if (splitAt > 0 && splitAt < deviceRef.Length - 1)
                            {
                                var board = deviceRef.Remove(splitAt);
                                var deviceRefWithBoard = new DeviceRef(board, deviceRef.Substring(splitAt + 1));

                                m_function = (from f in @group.OfType<DeviceTestFunction>()
                                              where f.Function == functionName && f.Device.Equals(deviceRefWithBoard)
                                              select f as RunnerTestFunction).FirstOrDefault();
                            }
                        }
                    }
                }

                if(m_function == null)
                {
                    var error = new Error(ErrorCategory.FaultDictionary, $"Fault dictionary condition \"{TestGroup}.{TestFunctionName}\": Unable to find function {TestFunctionName}")
                    {
                        Screens = RunnerTestGroup.ConditionErrorScreens
                    };
                    ErrorList.Add(ref errors, error);
                }
            }

            // Errors are built up lazily. Returns an empty sequence, not null, when everything
            // resolved.
            return errors ?? Enumerable.Empty<Error>();
        }

        /// <summary>
        /// Creates a new, unresolved object whose state will match its source object when serialised.
        /// </summary>
        /// <returns>A new FaultCondition whose serialised state will equal the source object.</returns>
        public FaultCondition Clone()
        {
            return new FaultCondition(this);
        }

        private string GetDescription()
        {
            var builder = new StringBuilder();

            builder.Append(ConditionType.GetDescription());

            // OneOf and NotOneOf list their parameters. An empty list adds nothing after the
            // condition type.
            if ((ConditionType == ConditionType.OneOf || ConditionType == ConditionType.NotOneOf) && ParameterList.Length > 0)
            {
                // All items except the last are followed by a comma, and the last one follows " or
                // ". For example [1,2,3] gives " 1, 2, or 3".
                for (var i = 0; i < ParameterList.Length - 1; i++)
                {
                    builder.Append(" ");
                    builder.Append(ParameterList[i]);
                    builder.Append(",");
                }
                builder.Append(" or ");
                builder.Append(ParameterList[ParameterList.Length - 1]);
            }
            else if (ParameterList.Length >= 1)
            {
                builder.Append(" ");
                builder.Append(ParameterList[0]);

                //Both Equal and Not equal conditions contain an additional check that can be provided to determine an acceptable range
                //DoesNotReturn conditions can also contain the extra parameter wrapping them as not equal conditions.
                if (ParameterList.Length == 2)
                {
                    builder.Append(" and ");
                    builder.Append(ParameterList[1]);
                }
            }

            return builder.ToString();
        }
    }
}

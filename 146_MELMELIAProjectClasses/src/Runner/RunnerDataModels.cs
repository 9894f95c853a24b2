/*
 * Defines the XML data models the test runner stores, and a validator for condition names.
 * Function-info classes turn stored settings into runner test functions, and they check whether an
 * existing runner function matches them. Bus-access records are built from live override, source
 * and device objects so they can be serialized, and device records can be turned back into device
 * references. The validator computes its results lazily. It clears and refills two shared name
 * sets on each enumeration, so declared names are collected before any group or function
 * assignment is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.Hwif.Circuit.Test.Logic;

namespace MELMELIA.ProjectClasses.Runner
{
    /// <summary>
    /// Base for infos whose runner function is a built-in test function. The derived class supplies
    /// Definition, which gives the default display name, the name used for matching, and the
    /// template that the stored properties are applied to.
    /// </summary>
    public abstract class BuiltinTestFunctionInfo : TestFunctionInfo
    {
        protected abstract BuiltinTestFunction Definition { get; }

        [XmlIgnore]
        protected override string DefaultDisplayName => Definition.Function;

        protected BuiltinTestFunctionInfo()
        {
        }

        /// <summary>
        /// A null conditionName means no condition is assigned; the validator skips null or empty
        /// names.
        /// </summary>
        protected BuiltinTestFunctionInfo(bool isDefault, string conditionName = null)
            : this()
        {
            IsDefault = isDefault;
            ConditionName = conditionName;
        }

        /// <summary>
        /// Matches only a BuiltinTestFunction whose Function string equals the definition's, so a
        /// circuit function with the same name is not a match.
        /// </summary>
        public override bool CheckAgainstRunnerFunction(RunnerTestFunction function)
        {
            return function is BuiltinTestFunction && function.Function == Definition.Function;
        }

        protected override RunnerTestFunction CreateRunnerFunctionCore()
        {
            return Definition.Modify(CreateProperties());
        }
    }

    [Serializable]
    public class BusAccessDeviceInfo
    {
        [XmlAttribute("Board")]
        public string BoardName { get; set; }
        [XmlAttribute("Device")]
        public string DeviceRef { get; set; }
        [XmlAttribute("Core")]
        public string Core { get; set; }
        
        public BusAccessDeviceInfo()
        {
        }

        /// <summary>
        /// Board and reference are always copied, but Core is filled only for a JtagDeviceRef. A
        /// null Core later marks a plain device when the record is converted back.
        /// </summary>
        public BusAccessDeviceInfo(DeviceRef other)
        {
            BoardName = other.BoardName;
            DeviceRef = other.Reference;
            if (other is JtagDeviceRef jtag)
            {
                Core = jtag.Core;
            }
        }

        /// <summary>
        /// Round trip of the constructor: a null Core gives a plain DeviceRef, and any other value
        /// gives a JtagDeviceRef. For example, Core "c0" gives JtagDeviceRef(board, ref, "c0").
        /// </summary>
        public DeviceRef ToDeviceRef()
        {
            if (Core == null)
            {
                return new DeviceRef(BoardName, DeviceRef);
            }

            return new JtagDeviceRef(BoardName, DeviceRef, Core);
        }

        /// <summary>
        /// Always builds a JtagDeviceRef, even when Core is null.
        /// </summary>
        public JtagDeviceRef ToJtagDeviceRef()
        {
            return new JtagDeviceRef(BoardName, DeviceRef, Core);
        }
    }

    [Serializable]
    [XmlType("PinAccess")]
    public class BusAccessOverrideInfo
    {
        [XmlElement("TestDevice")]
        public TestDeviceRef TestDevice { get; set; }

        [XmlAttribute("Bus")]
        public string BusName { get; set; }
        [XmlAttribute("Index")]
        public int BusIndex { get; set; }
        [XmlElement("Read")]
        public BusAccessSourceInfo ReadSource { get; set; }
        [XmlElement("Write")]
        public BusAccessSourceInfo WriteSource { get; set; }

        public BusAccessOverrideInfo()
        {
        }
        
        /// <summary>
        /// A null board name is stored as an empty string. ReadSource and WriteSource stay null.
        /// </summary>
        public BusAccessOverrideInfo(DeviceRef device, string busName, int busIndex, string pinNum)
        {
            TestDevice = new TestDeviceRef(device.BoardName ?? "", device.Reference);
            BusName = busName;
            BusIndex = busIndex;
        }

        public BusAccessOverrideInfo(BusAccessOverride busOverride)
        {
            // A null board name becomes "", as in the other constructor.
            TestDevice = new TestDeviceRef(busOverride.TestDevice.BoardName ?? "", busOverride.TestDevice.Reference);
            BusName = busOverride.BusName;
            BusIndex = busOverride.BusIndex;
            // A reader or writer equal to BusAccessSource.Null leaves the property null.
            // XmlSerializer then writes no Read or Write element for it.
            if (busOverride.Reader != BusAccessSource.Null)
            {
                ReadSource = new BusAccessSourceInfo(busOverride.Reader);
            }

            if (busOverride.Writer != BusAccessSource.Null)
            {
                WriteSource = new BusAccessSourceInfo(busOverride.Writer);
            }
        }
    }

    [Serializable]
    public class BusAccessSourceInfo
    {
        private BusAccessSourceInfo()
        {
        }

        [XmlAttribute("Type")]
        public BusAccessSourceType Type { get; set; }
        [XmlAttribute("Pin")]
        public string Pin { get; set; }
        [XmlElement("Device")]
        public BusAccessDeviceInfo Device { get; set; }
        [XmlElement("LogicBlock")]
        public LogicBlockInfo LogicBlock { get; set; }

        /// <summary>
        /// Type and pin are always copied. Device is set only when the source has one, and
        /// LogicBlock only when the source implements IHasLogicBlock; otherwise both stay null and
        /// are left out of the XML.
        /// </summary>
        public BusAccessSourceInfo(BusAccessSource busAccessSource)
        {
            Type = busAccessSource.BusAccessSourceType;
            Pin = busAccessSource.PinNum;
            if (busAccessSource.Device != null)
            {
                Device = new BusAccessDeviceInfo(busAccessSource.Device);
            }

            if (busAccessSource is IHasLogicBlock hasLogicBlock)
            {
                LogicBlock = new LogicBlockInfo(hasLogicBlock.LogicBlock);
            }
        }
    }

    /// <summary>
    /// Info for a circuit-level function identified only by its name string. It is serialized as a
    /// GlobalFunction element with a Function attribute.
    /// </summary>
    [XmlType("GlobalFunction")]
    public class CircuitFunctionInfo : TestFunctionInfo
    {
        [XmlAttribute]
        public string Function { get; set; }

        [XmlIgnore]
        protected override string DefaultDisplayName => Function;

        public CircuitFunctionInfo()
        {
        }

        public CircuitFunctionInfo(string name, bool isDefault, string conditionName = null)
            : this()
        {
            Function = name;
            IsDefault = isDefault;
            ConditionName = conditionName;
        }

        public override bool CheckAgainstRunnerFunction(RunnerTestFunction function)
        {
            // Any runner function that is not a CircuitTestFunction, such as a built-in one, never
            // matches.
            if (!(function is CircuitTestFunction circuit))
                return false;

            return Function == circuit.Function;
        }

        protected override RunnerTestFunction CreateRunnerFunctionCore()
        {
            // Selected devices and busses override what CreateProperties produced only when they
            // are non-empty. Null or empty lists leave the base values as they are.
            var properties = CreateProperties();

            if (SelectedTestDevices != null && SelectedTestDevices.Count > 0)
            {
                // Each stored device is converted with ToDeviceRef, so entries with a Core become
                // JtagDeviceRef instances.
                properties.SelectedTestDevices = SelectedTestDevices.Select(d => d.ToDeviceRef()).ToList();
            }

            // Selected busses are passed on only when at least one is chosen.
            if (SelectedBusses != null && SelectedBusses.Any())
            {
                properties.SelectedBusses = SelectedBusses;
            }

            return new CircuitTestFunction(Function, properties);
        }
    }



    /// <summary>
    /// Yields warnings for duplicate condition names, unknown names assigned to groups or
    /// functions, and a condition that comes back after a different one broke its run. Nothing runs
    /// until the result is enumerated, and each enumeration repeats the whole check.
    /// </summary>
    class ConditionAssignmentValidator : IEnumerable<Error>
    {
        readonly IEnumerable<ConditionInfo> m_conditions;
        readonly IEnumerable<TestGroupInfo> m_groups;

        /// <summary>
        /// Declared condition names, filled by the first pass and read by ValidateConditionUsage.
        /// </summary>
        readonly HashSet<string> m_conditionNames = new HashSet<string>();
        /// <summary>
        /// Condition names seen so far. The set is shared by the group pass and every group's
        /// function pass within one enumeration.
        /// </summary>
        readonly HashSet<string> m_usedConditions = new HashSet<string>();


        public ConditionAssignmentValidator(IEnumerable<ConditionInfo> conditions, IEnumerable<TestGroupInfo> groups)
        {
            m_conditions = conditions;
            m_groups     = groups;
        }


        public IEnumerator<Error> GetEnumerator()
        {
            // All condition names must be unique.

            m_conditionNames.Clear();
            // Clearing both sets keeps a second enumeration from seeing names left over from the
            // first.
            m_usedConditions.Clear();

            foreach (var condition in m_conditions)
            {
                // Each repeat warns, so three conditions named "X" give two warnings.
                if (m_conditionNames.Contains(condition.Name))
                {
                    yield return new Error(ErrorCategory.Warning, $"Duplicate condition: '{condition.Name}'");
                }

                m_conditionNames.Add(condition.Name);
            }


            // All condition names must be assigned to a valid condition, and every 'condition run' (i.e. contiguous group
            // of tests/groups that share a condition name) must only be run once.

            foreach (var issue in ValidateConditionUsage(m_groups, g => g.ConditionName, g => g.Name))
            {
                yield return issue;
            }

            // Function names are reported as "Group.Function". last_condition starts fresh for
            // each group, but m_usedConditions keeps the names from the group pass and from
            // earlier groups' functions.
            var all_functions = m_groups.SelectMany(g => ValidateConditionUsage(g.Functions, f => f.ConditionName,
                                                                                f => $"{g.Name}.{f.DisplayName}"));

            foreach (var issue in all_functions)
            {
                yield return issue;
            }
        }


        IEnumerable<Error> ValidateConditionUsage<T>(IEnumerable<T> items, Func<T, string> getCondition,
                                                     Func<T, string> getName)
        {
            // Starts as null so the first item is never treated as continuing a run.
            string last_condition = null;

            foreach (var item in items)
            {
                var condition_name = getCondition(item);

                if (!string.IsNullOrEmpty(condition_name))
                {
                    if (!m_conditionNames.Contains(condition_name))
                    {
                        yield return new Error(ErrorCategory.Warning,
                                               $"Unknown condition assigned to '{getName(item)}': '{condition_name}'");
                    }

                    // Example: the assignments A, A, B, A. The second A continues the run. The
                    // last A differs from the previous name B and is already used, so it warns. A,
                    // (none), A warns in the same way.
                    if (condition_name != last_condition && m_usedConditions.Contains(condition_name))
                    {
                        yield return new Error(ErrorCategory.Warning,
                                               $"Invalid condition assignment to '{getName(item)}'");
                    }

                    m_usedConditions.Add(condition_name);
                }

                last_condition = condition_name;
            }
        }

        /// <summary>
        /// The non-generic enumerator forwards to the generic one.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

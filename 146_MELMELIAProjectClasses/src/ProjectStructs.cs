/*
 * Holds two pieces of project configuration. A voltage domain records its levels and net names, is
 * serialized to XML with the name as an attribute, and checks that its levels run high above
 * threshold above low. ConnTestParams keeps at most one of a connection test or net test setup,
 * clearing the other whenever one is set, and maps the connection test options onto the project
 * compatibility versions they need. DeepEquals compares both setups and treats two nulls as equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.Errors;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Defines a voltage domain.
    /// </summary>
    public struct ConfiguredVoltageDomain
    {
        [XmlAttribute]
        public string Name { get; set; }
        public float HighVoltageLevel { get; set; }
        public float LowVoltageLevel { get; set; }
        public float ThresholdVoltageLevel { get; set; }
        /// <summary>
        /// Serializes the set as an XML array whose items are elements named Name.
        /// </summary>
        [XmlArray, XmlArrayItem("Name")]
        public HashSet<string> Nets { get; set; }

        /// <summary>
        /// Yields lazily, up to two errors, one for each broken ordering, and the comparisons are
        /// strict, so equal levels fail. For example, high 3.3, threshold 1.5 and low 0 pass, while
        /// high 1.5 with threshold 1.5 yields only the first error.
        /// </summary>
        public IEnumerable<Error> GetInconsistentVoltageLevelErrors()
        {
            if (HighVoltageLevel <= ThresholdVoltageLevel)
            {
                yield return new Error($"Voltage domain {Name} does not define a higher high voltage level than its threshold voltage level");
            }

            if (ThresholdVoltageLevel <= LowVoltageLevel)
            {
                yield return new Error($"Voltage domain {Name} does not define a higher threshold voltage level than its low voltage level");
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ConnTestParams
    {
        private NetTestConfig m_netTest;
        /// <summary>
        /// A new instance starts with a default connection test and no net test.
        /// </summary>
        private ConnTestConfig m_connTest = new ConnTestConfig();

        public ConnTestConfig ConnTest
        {
            get => m_connTest;
            // Assigning a non-null value discards the net test, while assigning null clears only
            // this field, so both can end up null.
            set
            {
                m_connTest = value;
                if (value != null)
                {
                    m_netTest = null;
                }
            }
        }

        public NetTestConfig NetTest
        {
            get => m_netTest;
            set
            {
                m_netTest = value;
                if (value != null)
                {
                    m_connTest = null;
                }
            }
        }

        /// <summary>
        /// An iterator, so each read runs the checks again against the current ConnTest. IctLogic
        /// and Profiles can be yielded more than once, each with its own reason text, and Base is
        /// yielded last in every case, even when ConnTest is null.
        /// </summary>
        internal IEnumerable<CompatVersionInfo<ProjectCompatVersion>> CompatVersionsInfo
        {
            get
            {
                if (ConnTest != null)
                {
                    if (ConnTest.IgnoreShortsOnUnconnectedPins)
                    {
                        yield return ProjectCompatVersion.IgnoreSinglePinNetShorts.ToInfo();
                    }

                    if (ConnTest.ForceComCtrlDifferentialSignals)
                    {
                        yield return ProjectCompatVersion.ConnTestDiffComCtrls.ToInfo();
                    }

                    if (ConnTest.OutputFullData != ConditionalDecision.PreferToAsk)
                    {
                        yield return ProjectCompatVersion.ExternalXJEase.ToInfo("The option to store full Connection Test data is enabled");
                    }

                    if (!ConnTest.CheckInterboardShorts)
                    {
                        yield return ProjectCompatVersion.IctLogic.ToInfo("The Connection Test option to disable testing for inter-board shorts is set");
                    }

                    if (!ConnTest.EnableExternalPinLogicTesting)
                    {
                        yield return ProjectCompatVersion.IctLogic.ToInfo("The Connection Test option to disable testing logic driven by external hardware is set");
                    }

                    if (ConnTest.EnableIctAccessOnlyLogicTesting)
                    {
                        yield return ProjectCompatVersion.IctLogic.ToInfo("The Connection Test option to test logic without JTAG access via external hardware is set");
                    }

                    if (!ConnTest.EnableExternalPinTesting)
                    {
                        yield return ProjectCompatVersion.Profiles.ToInfo("The Connection Test option to disable all testing via external hardware is set");
                    }

                    if (!ConnTest.EnableXJLink2Pins)
                    {
                        yield return ProjectCompatVersion.Profiles.ToInfo("The Connection Test option to disable the use of XJLink2 PIO pins is set");
                    }

                    if (ConnTest.InterScanDelayTcks > 0)
                    {
                        yield return ProjectCompatVersion.ConnTestTckDelay.ToInfo();
                    }

                    if (!ConnTest.EnableLogicTesting)
                    {
                        yield return ProjectCompatVersion.Logic.ToInfo("The Connection Test option to disable all logic testing is set");
                    }

                    // The two 1149.6 entries exclude each other: a disabled test yields one
                    // reason, and an enabled test with an override time above zero yields the
                    // other.
                    if (!ConnTest.EnableDot6)
                    {
                        yield return ProjectCompatVersion.Dot6.ToInfo("1149.6 testing has been disabled in the Connection Test");
                    }
                    else if (ConnTest.Dot6OverrideTime > 0)
                    {
                        yield return ProjectCompatVersion.Dot6.ToInfo("1149.6 testing is configured in the Connection Test");
                    }
                }

                yield return ProjectCompatVersion.Base.ToInfo();
            }
        }

        public bool DeepEquals(ConnTestParams other)
        {
            if (other == null)
            {
                return false;
            }

            // Fails when only this side is null or when this side's Equals returns false. Both
            // null passes, and a null on the other side alone is decided by ConnTestConfig.Equals.
            if ((ConnTest == null && other.ConnTest != null) ||
                (ConnTest?.Equals(other.ConnTest) == false))
            {
                return false;
            }

            // The net test setup follows the same rule as the connection test above.
            if ((NetTest == null && other.NetTest != null) ||
                (NetTest?.Equals(other.NetTest) == false))
            {
                return false;
            }

            return true;
        }
    }
}

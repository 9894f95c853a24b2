using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
    /// <summary>
    /// Holds statistics about the fault testing of a net list
    /// </summary>
    public class TestCoverageStats : IEquatable<TestCoverageStats>
    {
        /// <summary>
        /// The array index ('values') for each field being counted in the class. If an item is added here it should be appended to the
        /// end of the list.
        /// </summary>
        const int IndexShorts = 0;
        /// <summary>
        /// Each index is a fixed slot in m_values; Combine, Equals, GetHashCode and Clone all walk
        /// the array, so a new counter only needs its own index here and a matching increase of
        /// IndexCount.
        /// </summary>
        const int IndexOpens = 1;
        const int IndexStuckH = 2;
        const int IndexStuckL = 3;
        const int IndexFunctional = 4;
        const int IndexPower = 5;
        const int IndexJtag = 6;
        const int IndexUntested = 7;
        const int IndexUntestable = 8;
        const int IndexNotTestedForShorts = 9;
        const int IndexNotTestedForOpens = 10;
        const int IndexNotTestedForStuckH = 11;
        const int IndexNotTestedForStuckL = 12;
        const int IndexNotTestedFunctionally = 13;
        const int IndexTotalPins = 14;
        const int IndexDeviceFuncTestPins = 15;
        const int IndexDot6TestPins = 16;
        const int IndexOfFunctionallyTestedPowerPins = 17;
        const int IndexOfSinglePinOpensPins = 18;
        const int IndexOfSinglePinOnlyOpens = 19;

        /// <summary>
        /// Must be one greater than the highest index; a smaller value makes that counter's
        /// property throw IndexOutOfRangeException.
        /// </summary>
        const int IndexCount = 20;
        // If you add a new item this way, ensure to increment IndexCount to account for it.

        private readonly int[] m_values = new int[IndexCount];

        public int Shorts
        {
            get { return m_values[IndexShorts]; }
            set { m_values[IndexShorts] = value; }
        }
        public int Opens
        {
            get { return m_values[IndexOpens]; }
            set { m_values[IndexOpens] = value; }
        }
        public int StuckH
        {
            get { return m_values[IndexStuckH]; }
            set { m_values[IndexStuckH] = value; }
        }
        public int StuckL
        {
            get { return m_values[IndexStuckL]; }
            set { m_values[IndexStuckL] = value; }
        }
        public int Functional
        {
            get { return m_values[IndexFunctional]; }
            set { m_values[IndexFunctional] = value; }
        }

        public int Power
        {
            get { return m_values[IndexPower]; }
            set { m_values[IndexPower] = value; }
        }

        public int Jtag
        {
            get { return m_values[IndexJtag]; }
            set { m_values[IndexJtag] = value; }
        }

        public int Untested
        {
            get { return m_values[IndexUntested]; }
            set { m_values[IndexUntested] = value; }
        }
        public int Untestable
        {
            get { return m_values[IndexUntestable]; }
            set { m_values[IndexUntestable] = value; }
        }

        public int NotTestedForShorts
        {
            get { return m_values[IndexNotTestedForShorts]; }
            set { m_values[IndexNotTestedForShorts] = value; }
        }
        public int NotTestedForOpens
        {
            get { return m_values[IndexNotTestedForOpens]; }
            set { m_values[IndexNotTestedForOpens] = value; }
        }
        public int NotTestedForStuckH
        {
            get { return m_values[IndexNotTestedForStuckH]; }
            set { m_values[IndexNotTestedForStuckH] = value; }
        }
        public int NotTestedForStuckL
        {
            get { return m_values[IndexNotTestedForStuckL]; }
            set { m_values[IndexNotTestedForStuckL] = value; }
        }
        public int NotTestedFunctionally
        {
            get { return m_values[IndexNotTestedFunctionally]; }
            set { m_values[IndexNotTestedFunctionally] = value; }
        }

        public int TotalPins
        {
            get { return m_values[IndexTotalPins]; }
            set { m_values[IndexTotalPins] = value; }
        }

        /// <summary>
        /// List of all the individial Functional tests
        /// </summary>
        public List<NCFuncTest> FunctionalTestGroups { get; set; }

        public int DeviceFuncTestPins
        {
            get { return m_values[IndexDeviceFuncTestPins]; }
            set { m_values[IndexDeviceFuncTestPins] = value; }
        }
        public int Dot6TestPins
        {
            get { return m_values[IndexDot6TestPins]; }
            set { m_values[IndexDot6TestPins] = value; }
        }
        public int FunctionallyTestedPowerPins
        {
            get { return m_values[IndexOfFunctionallyTestedPowerPins]; }
            set { m_values[IndexOfFunctionallyTestedPowerPins] = value; }
        }
        public int SinglePinsWithOpensCover
        {
            get { return m_values[IndexOfSinglePinOpensPins]; }
            set { m_values[IndexOfSinglePinOpensPins] = value; }
        }

        public int SinglePinOnlyOpens
        {
            get { return m_values[IndexOfSinglePinOnlyOpens]; }
            set { m_values[IndexOfSinglePinOnlyOpens] = value; }
        }

        /// <summary>
        /// The access that was chosen to closed the net at
        /// </summary>
        public string NetAccess { get; set; }

        /// <summary>
        /// Combine this set of statistics with another to produce a single combined set.
        /// </summary>
        /// <param name="otherStats">The other statistics to combine with</param>
        /// <returns>A new TestCoverageStats object containing the summed values of the two</returns>
        public TestCoverageStats Combine(TestCoverageStats otherStats)
        {
            // A null list counts as zero tests, so either side may leave FunctionalTestGroups
            // unset.
            var funcTestCountThis = FunctionalTestGroups?.Count ?? 0;
            var funcTestCountOther = otherStats.FunctionalTestGroups?.Count ?? 0;
            var funcTestCountSum = funcTestCountThis + funcTestCountOther;

            // The result list is left null when both sides have no tests, keeping "none"
            // represented the same way as in a fresh instance.
            var result = new TestCoverageStats
                         {
                             FunctionalTestGroups = funcTestCountSum != 0
                                                        ? new List<NCFuncTest>(funcTestCountSum)
                                                        : null
                         };

            for (int i = 0; i < result.m_values.Length; i++)
            {
                // Plain int addition, unchecked by default, so very large counts wrap around
                // rather than throw.
                result.m_values[i] = m_values[i] + otherStats.m_values[i];
            }
            if (funcTestCountThis > 0)
            {
                result.FunctionalTestGroups.AddRange(FunctionalTestGroups);
            }
            if (funcTestCountOther > 0)
            {
                result.FunctionalTestGroups.AddRange(otherStats.FunctionalTestGroups);
            }

            // NetAccess is not carried over, so the combined result always has a null NetAccess.
            return result;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TestCoverageStats);
        }

        public bool Equals(TestCoverageStats other)
        {
            if (other == null)
            {
                return false;
            }
            // NetAccess is not compared, so two instances that differ only in access count as
            // equal.
            for (int i = 0; i < IndexCount; i++)
            {
                if (m_values[i] != other.m_values[i])
                {
                    return false;
                }
            }

            // If the functional tests are null check that other have zero
            if (FunctionalTestGroups == null || FunctionalTestGroups.Count == 0)
            {
                // Null and empty lists are treated as equal.
                if (other.FunctionalTestGroups == null || other.FunctionalTestGroups.Count == 0)
                {
                    return true;
                }
            }

            if (FunctionalTestGroups == null || other.FunctionalTestGroups == null)
            {
                return false;
            }
            // Check the functional tests are the same size
            if (FunctionalTestGroups.Count != other.FunctionalTestGroups.Count)
            {
                return false;
            }

            // Cloning the lists so we don't change the user data by sorting it
            var thisSortedFuncTest = FunctionalTestGroups.OrderBy(t => t.Name).ToList();
            var otherSortedFuncTest = other.FunctionalTestGroups.OrderBy(t => t.Name).ToList();

            // Compare the name and then pin number of the tests (independent of the order of the list)
            for (int i = 0; i < thisSortedFuncTest.Count; i++)
            {
                if (!thisSortedFuncTest[i].Equals(otherSortedFuncTest[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Hashes the counters only; instances that are equal always have equal counters, so the
        /// hash stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            foreach (var val in m_values)
            {
                hash.Add(val);
            }
            return hash.ToHashCode();
        }

        /// <summary>
        /// Clone the test coverage statistics
        /// </summary>
        /// <returns>Deep copy of the statistics</returns>
        public TestCoverageStats Clone()
        {
            var clone = new TestCoverageStats();
            m_values.CopyTo(clone.m_values, 0);
            if (FunctionalTestGroups != null)
            {
                // The list is copied but the NCFuncTest items are shared with the source instance.
                clone.FunctionalTestGroups = new List<NCFuncTest>(FunctionalTestGroups);
            }
            clone.NetAccess = NetAccess;

            return clone;
        }

        /// <summary>
        /// Represent the net list statistics as a string
        /// </summary>
        /// <returns>A string representation</returns>
        public override string ToString()
        {
            return string.Format("(Shorts: {0}, Opens: {1}, StuckH: {2}, StuckLow: {3}, Functional: {4})",
                                 Shorts, Opens, StuckH, StuckL, Functional);
        }
    }
}

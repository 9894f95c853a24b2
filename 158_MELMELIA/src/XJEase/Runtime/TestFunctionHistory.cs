/*
 * Keeps the latest result of each test function, keyed by group and function name, so scripts can
 * ask whether a test ran and what it returned. AddResult replaces any earlier entry for the same
 * pair. Lookups first resolve the script's name through the flattened test list into group and
 * function, then search the stored entries for that pair. A name the list cannot resolve raises a
 * runtime error carrying the list's message, from HasRun as well as GetResult. Clear empties the
 * history.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MELMELIA.Common.Extensions;
using MELMELIA.Common.XJInteger;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using Trace = System.Diagnostics.Trace;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Stores the history of all test function results so they can be queried later via RESULTOF or HAS_RUN syscalls.
    /// </summary>
    internal class TestFunctionHistory
    {
        private readonly FlattenedTestList m_testList;
        /// <summary>
        /// Searched linearly with IndexOf, which uses TestResult equality, so the stored result
        /// value plays no part in matching.
        /// </summary>
        private readonly List<TestResult> m_results = new List<TestResult>();

        public TestFunctionHistory(FlattenedTestList testList)
        {
            m_testList = testList;
        }

        /// <summary>
        /// A second result for the same group and function overwrites the first in place, keeping
        /// one entry per pair.
        /// </summary>
        public void AddResult(string groupName, string functionName, uint result)
        {
            var testResult = new TestResult(groupName, functionName, result);

            int idx;
            if ((idx = m_results.IndexOf(testResult)) < 0)
            {
                m_results.Add(testResult);
            }
            else
            {
                // Results are unique by group and function name - replace the old result
                m_results[idx] = testResult;
            }
        }

        public void Clear()
        {
            m_results.Clear();
        }

        public bool HasRun(string testName)
        {
            return FindResult(testName) >= 0;
        }

        public uint GetResult(string testName)
        {
            int idx = FindResult(testName);
            if (idx < 0)
                throw new XJEaseRuntimeException(
                        $"The test '{testName}' has not been run yet. Consider using HAS_RUN in your condition.");

            return m_results[idx].Result;
        }

        /// <summary>
        /// The probe entry carries result 0, which is harmless because equality compares names
        /// only; -1 means not run.
        /// </summary>
        private int FindResult(string testName)
        {
            Error error = m_testList.FindTestFunction(testName, out var groupName, out var functionName);
            if (error != null)
                throw new XJEaseRuntimeException(error.Message);

            return m_results.IndexOf(new TestResult(groupName, functionName));
        }


        /// <summary>
        /// Calls to this method are removed unless TESTING_ENABLED is defined. The Null group is
        /// skipped, and other pairs are looked up by their "group.function" name.
        /// </summary>
        [Conditional("TESTING_ENABLED")]
        private void CheckFunctionExists(string groupName, string functionName)
        {
            if (groupName == RunnerTestGroup.Null.Name)
                return;

            string fullName = groupName + "." + functionName;
            Error error = m_testList.FindTestFunction(fullName, out _, out _);

            if (error != null)
                throw new XJEaseRuntimeException(
                    $"Function '{functionName}' in group '{groupName}' does not exist in the testlist!");
        }

        /// <summary>
        /// Equals and GetHashCode use only GroupName and FunctionName, which lets lookups and
        /// replacements match entries whatever their results.
        /// </summary>
        private struct TestResult : IEquatable<TestResult>
        {
            public readonly string GroupName;
            public readonly string FunctionName;
            public readonly uint Result;

            public TestResult(string groupName, string functionName, uint result = 0)
            {
                GroupName = groupName;
                FunctionName = functionName;
                Result = result;
            }

            public override bool Equals(object obj)
            {
                return obj is TestResult other && Equals(other);
            }

            public bool Equals(TestResult other)
            {
                return GroupName == other.GroupName && FunctionName == other.FunctionName;
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(GroupName, FunctionName);
            }

            public override string ToString()
            {
                return $"{GroupName}.{FunctionName} = {Result}";
            }
        }
    }
}

/*
 * Keeps the project's ordered list of test records, along with pre/post functions, and syncs that
 * list with the runner's tests. When the stored list is missing or out of step, it is rebuilt with
 * nothing selected. Default selections stored in an older layout under the "Tests" element are
 * then applied by matching name strings. Index-based edit methods insert, remove and reorder tests
 * and functions, and they return quietly when an index is out of range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using MELMELIA.Common;
using MELMELIA.Common.TestCode;

namespace MELMELIA.ProjectClasses
{
	[XmlType("TestList")]
	public class TestListInfo
	{
		public TestListInfo()
		{
			Tests = new SerializableList<TestInfo>();
			Functions = new PrePostFunctions();
			OldTests = new SerializableDictionary<string, SerializableList<string>>();
		}

		[XmlElement("DefaultTestList")]
		public SerializableList<TestInfo> Tests { get; set; }
		[XmlElement("Functions")]
		public PrePostFunctions Functions { get; set; }

		/// <summary>
		/// Filled only when XML is loaded, and read only by ImportOldTests.
		/// </summary>
		private SerializableDictionary<string, SerializableList<string>> m_oldTests;
		[XmlElement("Tests")]
		[TestNoMutateAttribute]
		public SerializableDictionary<string, SerializableList<string>> OldTests
		{
			// The getter returns null, so XmlSerializer reads the old "Tests" element but leaves
			// it out when writing. Only the new "DefaultTestList" layout is saved.
			get { return null; }
			set { m_oldTests = value; }
		}

		[XmlIgnore]
		public bool DefaultsExist { get { return Tests.Any(t => t.IsDefault); } }

		/// <summary>
		/// Only ever sets IsDefault to true and never clears it. It expects Tests to be rebuilt as
		/// non-default first, as CheckAgainstRunnerTests does. Tests whose name is not a key are
		/// left unchanged.
		/// </summary>
		public void ImportOldTests()
		{
			if (m_oldTests == null || m_oldTests.Count == 0)
				return;
			if (Tests == null)
				return;

			foreach (TestInfo test in Tests.Where(t => m_oldTests.ContainsKey(t.Name)))
				foreach (FunctionInfo func in test.Functions)
				{
					SerializableList<string> fileMatches;
					if (!m_oldTests.TryGetValue(test.Name, out fileMatches))
						continue;

					FunctionInfoDevice devFunc = func as FunctionInfoDevice;
					if (devFunc != null)
					{
						// Board "B1", device "U3" and function "Test" are tried first as
						// "B1.U3.Test" and then as "U3.Test". With an empty board the first key is
						// ".U3.Test".
						string combname = string.Format("{0}.{1}.{2}", devFunc.Board, devFunc.Device, devFunc.Function);
						if (fileMatches.Contains(combname))
						{
							func.IsDefault = true;
						}
						else
						{
							combname = string.Format("{0}.{1}", devFunc.Device, devFunc.Function);
							if (fileMatches.Contains(combname))
								func.IsDefault = true;
						}
					}
					else
					{
						FunctionInfoCircuit cktFunc = func as FunctionInfoCircuit;
						if (cktFunc != null)
						{
							if (fileMatches.Contains(cktFunc.Function))
							{
								func.IsDefault = true;
							}
						}
						else
						{
							// A connection test is matched by the literal entry "CONNTEST". A
							// subclass that is not handled aborts the import with an exception.
							if (func is FunctionInfoConnTest)
							{
								if (fileMatches.Contains("CONNTEST"))
								{
									func.IsDefault = true;
								}
							}
							else
							{
								throw new ArgumentException("Default function invalid type.");
							}
						}
					}
				}
		}

		public void Clear()
		{
			Tests.Clear();
		}

		public void AddTest(int testIndex, TestInfo test)
		{
			Tests.Insert(testIndex, test);
		}

		public void RemoveTest(int testIndex)
		{
			Tests.RemoveAt(testIndex);
		}

		/// <summary>
		/// A function index equal to the count is allowed and appends to the end. Larger indexes,
		/// like a test index past the end, are ignored.
		/// </summary>
		public void AddFunction(int testIndex, int functionIndex, FunctionInfo defFunction)
		{
			if (testIndex > Tests.Count - 1)
				return;
			TestInfo test = Tests[testIndex];
			if (functionIndex > test.Functions.Count)
				return;
			test.AddFunctionInfo(functionIndex, defFunction);
		}

		public void RemoveFunction(int testIndex, int functionIndex)
		{
			if (testIndex > Tests.Count - 1)
				return;
			TestInfo test = Tests[testIndex];
			if (functionIndex > test.Functions.Count - 1)
				return;
			test.Functions.RemoveAt(functionIndex);

			// Remove empty tests
			if (test.Functions.Count == 0)
				RemoveTest(testIndex);
		}

		/// <summary>
		/// Position k receives the test that was at indices[k]. For example, [2,0,1] moves the
		/// third test to the front. The list is built before Clear because Clear empties the list
		/// being read.
		/// </summary>
		public void ReorderTests(List<int> indices)
		{
			if (indices.Count != Tests.Count)
				return;

			List<TestInfo> tmpList = new List<TestInfo>();
			foreach (int index in indices)
				tmpList.Add(Tests[index]);

			Clear();
			Tests.AddRange(tmpList);
		}

		public void ReorderFunctions(int testIndex, List<int> indices)
		{
			if (testIndex > Tests.Count - 1)
				return;
			TestInfo test = Tests[testIndex];
			if (indices.Count != test.Functions.Count)
				return;

			SerializableList<FunctionInfo> tmpList = new SerializableList<FunctionInfo>();
			foreach (int index in indices)
				tmpList.Add(test.Functions[index]);

			// Goes through the Functions setter, which swaps the list reference rather than
			// editing the old list in place.
			test.Functions = tmpList;
		}

		/// <summary>
		/// If the stored list is shorter than the runner list, everything is rebuilt as
		/// non-default. Otherwise each runner test is checked at the same index, mismatches are
		/// replaced with non-default records, and extra records are trimmed. For example, 5 stored
		/// and 3 runner tests means the first 3 are checked and 2 are removed. Returns null when
		/// nothing was reset.
		/// </summary>
		public Error CheckAgainstRunnerTests(StringKeyList<RunnerTest> runnerTests)
		{
			Error testsError = null;

			int countFlatList = Tests.Count;
			// If there are not enough tests to match the runner tests, completely recreate the list
			if (countFlatList < runnerTests.Count)
			{
				Clear();
				int i = 0;
				foreach (RunnerTest test in runnerTests)
				{
					TestInfo testInfo = new TestInfo(test, false);
					AddTest(i, testInfo);
					i++;
				}

				// With no stored tests, old-format defaults are applied and no error is reported.
				// Any earlier data that was thrown away produces the warning instead.
				if (countFlatList == 0)
				{
					// Don't raise a confused error if there was no data to check against,
					// but import the old defaults data:
					ImportOldTests();
				}
				else
				{
					testsError = new Error("An inconsistency has been detected between the .xjd file and the main project .xje file. Some or all of the XJRunner tests you have selected to run by default may appear unselected. Please reselect these tests.");
				}
			}
			else
			{
				int i = 0;
				foreach (RunnerTest test in runnerTests)
				{
					if (!Tests[i].CheckAgainstRunnerTest(test))
					{
						// Only the first mismatch creates the error, and every later mismatch is
						// still replaced.
						if (testsError == null)
							testsError = new Error("An inconsistency has been detected between the .xjd file and the main project .xje file. Some or all of the XJRunner tests you have selected to run by default may appear unselected. Please reselect these tests.");
						Tests[i] = new TestInfo(test, false);
					}
					i++;
				}

				// Remove unused data.
				while (i < Tests.Count)
					Tests.RemoveAt(i);
			}

			return testsError;
		}

		/// <summary>
		/// Passes the rename to every function. Only device records react to it.
		/// </summary>
		public void UpdateBoardName(string oldName, string newName)
		{
			foreach (TestInfo testInfo in Tests)
			{
				foreach (FunctionInfo funcInfo in testInfo.Functions)
				{
					funcInfo.UpdateBoardName(oldName, newName);
				}
			}
		}

		/// <summary>
		/// Evaluated lazily, so each call walks Tests again in its state at that time. Tests that
		/// have no default functions are skipped.
		/// </summary>
		public IEnumerable<RunnerTest> RecreateRunnerTests(bool includeAll)
		{
			foreach (TestInfo info in Tests)
			{
				RunnerTest test = info.RecreateRunnerTest(includeAll);
				if (test == null)
					continue;
				yield return test;
			}
		}

		/// <summary>
		/// The test records are cloned one by one, and the pre/post functions are copied through
		/// their own Clone. The old-format data is not carried into the copy.
		/// </summary>
		public TestListInfo Clone()
		{
			TestListInfo ret = new TestListInfo();
			foreach (TestInfo testInfo in Tests)
				ret.Tests.Add(testInfo.Clone());
			ret.Functions = Functions.Clone();
			return ret;
		}
	}
}

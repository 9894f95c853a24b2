/*
 * Holds one named test as an ordered list of function records, built from a RunnerTest or loaded
 * from XML. The test's default state comes from its functions' flags. Tests are checked against
 * runner tests by position, and rebuilding a runner test keeps only the default functions unless
 * all are asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
	[Serializable]
	public class TestInfo
	{
		/// <summary>
		/// Backing list for Functions. The setter replaces null with an empty list, so callers can
		/// read Functions without a null check.
		/// </summary>
		private SerializableList<FunctionInfo> m_functions;

		public TestInfo()
		{
			Functions = new SerializableList<FunctionInfo>();
		}

		public TestInfo(string name)
			: this()
		{
			Name = name;
		}

		/// <summary>
		/// Copies every runner function in order, and every copy gets the same default flag.
		/// </summary>
		public TestInfo(RunnerTest test, bool isDefault)
			: this(test.Name)
		{
			foreach (RunnerTestFunction function in test.Functions)
			{
				AddFunction(function, isDefault);
			}
		}

		[XmlAttribute]
		public string Name { get; set; }

		public SerializableList<FunctionInfo> Functions
		{
			get { return m_functions; }
			set
			{
				if (value == null)
					m_functions = new SerializableList<FunctionInfo>();
				else
					m_functions = value;
			}
		}

		/// <summary>
		/// Derived, not stored: this is true when at least one function is default. Setting it
		/// writes the value to every function, so with no functions the getter returns false and
		/// the setter has no effect.
		/// </summary>
		[XmlAttribute]
		public bool IsDefault
		{
			get { return Functions.Any(info => info.IsDefault); }
			set
			{
				foreach (FunctionInfo info in Functions)
					info.IsDefault = value;
			}
		}

		[XmlAttribute]
		public bool IsCollapsed { get; set; }

		/// <summary>
		/// Appends by inserting at Count. This is the one index that Insert accepts past the last
		/// item.
		/// </summary>
		public void AddFunctionInfo(FunctionInfo func)
		{
			int functionIndex = Functions.Count;
			AddFunctionInfo(functionIndex, func);
		}

		public void AddFunctionInfo(int index, FunctionInfo func)
		{
			Functions.Insert(index, func);
		}

		public void AddFunction(RunnerTestFunction function, bool isDefault)
		{
			int functionIndex = Functions.Count;
			AddFunction(functionIndex, function, isDefault);
		}

		public void AddFunction(int functionIndex, RunnerTestFunction function, bool isDefault)
		{
			// Matches the exact runtime type, so a class derived from one of these runner types
			// falls to the exception branch.
			Type funcType = function.GetType();
			if (funcType == typeof(RunnerTestFunctionConnTest))
			{
				FunctionInfoConnTest info = new FunctionInfoConnTest(isDefault);
				Functions.Insert(functionIndex, info);
			}
			else if (funcType == typeof(RunnerTestFunctionCircuit))
			{
				RunnerTestFunctionCircuit circuit = function as RunnerTestFunctionCircuit;
				FunctionInfoCircuit info = new FunctionInfoCircuit(circuit.Function, isDefault);
				Functions.Insert(functionIndex, info);
			}
			else if (funcType == typeof(RunnerTestFunctionDevice))
			{
				RunnerTestFunctionDevice dev = function as RunnerTestFunctionDevice;
				// A board that is not specified is stored as "" rather than null.
				// FunctionInfoDevice treats the two the same way.
				string board = dev.Device.BoardSpecified ? dev.Device.BoardName : "";
				FunctionInfoDevice info = new FunctionInfoDevice(board, dev.Device.Reference, dev.Function, isDefault);
				Functions.Insert(functionIndex, info);
			}
			else
			{
				throw new ArgumentException("Runner function invalid type.");
			}
		}

		/// <summary>
		/// Compares by position. The same functions in a different order count as a mismatch.
		/// </summary>
		public bool CheckAgainstRunnerTest(RunnerTest test)
		{
			if (test.Name != Name)
				return false;

			if (Functions.Count != test.Functions.Count)
				return false;

			for (int i = 0; i < test.Functions.Count; i++)
			{
				if (!Functions[i].CheckAgainstRunnerFunction(test.Functions[i]))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns null when no function is default and includeAll is false. For example, with
		/// flags {false, true} and includeAll false, the result holds only the second function.
		/// </summary>
		public RunnerTest RecreateRunnerTest(bool includeAll)
		{
			if (IsDefault || includeAll)
			{
				List<RunnerTestFunction> funcs = new List<RunnerTestFunction>();
				foreach (FunctionInfo info in Functions)
				{
					if (info.IsDefault || includeAll)
						funcs.Add(info.RecreateRunnerFunction());
				}
				return new RunnerTest(Name, funcs);
			}
			return null;
		}

		/// <summary>
		/// Each function is cloned, so the default flags are copied with them. Changing the copy
		/// does not touch the original's records.
		/// </summary>
		public TestInfo Clone()
		{
			TestInfo ret = new TestInfo(Name);
			foreach (FunctionInfo func in Functions)
				ret.Functions.Add(func.Clone());
			ret.IsCollapsed = IsCollapsed;
			return ret;
		}
	}
}

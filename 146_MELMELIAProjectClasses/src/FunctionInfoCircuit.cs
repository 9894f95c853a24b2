/*
 * Stores a function that is identified only by its name, with no board or device, so renaming a
 * board leaves it alone.
 */
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
	[XmlType("GlobalFunction")]
	public class FunctionInfoCircuit : FunctionInfo
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create the object before it sets
		/// the attributes.
		/// </summary>
		public FunctionInfoCircuit() { }
		public FunctionInfoCircuit(string name, bool isDefault)
		{
			Function = name;
			IsDefault = isDefault;
		}

		[XmlAttribute]
		public string Function { get; set; }

		public override bool CheckAgainstRunnerFunction(RunnerTestFunction function)
		{
			// Any other runner function type, or a null argument, gives a false result instead of
			// an exception.
			RunnerTestFunctionCircuit circuit = function as RunnerTestFunctionCircuit;
			if (circuit == null)
				return false;

			return Function == circuit.Function;
		}

		public override RunnerTestFunction RecreateRunnerFunction()
		{
			return new RunnerTestFunctionCircuit(Function);
		}

		public override void UpdateBoardName(string oldName, string newName)
		{
			// no board-specific parts
		}

		public override FunctionInfo Clone()
		{
			// A shallow copy is enough here because the only fields are a string and a bool.
			return (FunctionInfoCircuit)MemberwiseClone();
		}
	}
}

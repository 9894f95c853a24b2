/*
 * Stores a connection-test function, which carries no data besides the inherited IsDefault flag.
 */
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
	[XmlType("CONNTEST")]
	public class FunctionInfoConnTest : FunctionInfo
	{
		public FunctionInfoConnTest() { }
		public FunctionInfoConnTest(bool isDefault) : this()
		{
			IsDefault = isDefault;
		}

		public override bool CheckAgainstRunnerFunction(RunnerTestFunction function)
		{
			// There is nothing to compare, so any runner function of this type matches.
			return function is RunnerTestFunctionConnTest;
		}

		public override RunnerTestFunction RecreateRunnerFunction()
		{
			return new RunnerTestFunctionConnTest();
		}

		public override void UpdateBoardName(string oldName, string newName)
		{
			// no board-specific parts
		}

		public override FunctionInfo Clone()
		{
			// Because there are no reference fields, a member-wise copy is a full copy.
			return (FunctionInfoConnTest)MemberwiseClone();
		}
	}
}

/*
 * Abstract stored record of one function in a test. XmlInclude lets XmlSerializer read and write
 * the three listed subclasses, and each subclass compares itself with a runner function, rebuilds
 * one, renames boards and copies itself.
 */
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
	[System.Serializable]
	[XmlInclude(typeof(FunctionInfoCircuit))]
	[XmlInclude(typeof(FunctionInfoConnTest))]
	[XmlInclude(typeof(FunctionInfoDevice))]
	public abstract class FunctionInfo
	{
		[XmlAttribute]
		public bool IsDefault { get; set; }

		public abstract bool CheckAgainstRunnerFunction(RunnerTestFunction function);
		public abstract RunnerTestFunction RecreateRunnerFunction();
		public abstract void UpdateBoardName(string oldName, string newName);
		public abstract FunctionInfo Clone();
	}
}

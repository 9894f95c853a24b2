/*
 * Stores a device function as board, device and function names. It matches a runner function field
 * by field and can rebuild the device reference from those strings.
 */
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
	[XmlType("DeviceFileFunction")]
	public class FunctionInfoDevice : FunctionInfo
	{
		public FunctionInfoDevice() { }
		public FunctionInfoDevice(string board, string device, string name, bool isDefault)
		{
			Board = board;
			Device = device;
			Function = name;
			IsDefault = isDefault;
		}

		[XmlAttribute]
		public string Board { get; set; }
		[XmlAttribute]
		public string Device { get; set; }
		[XmlAttribute]
		public string Function { get; set; }

		public override bool CheckAgainstRunnerFunction(RunnerTestFunction function)
		{
			RunnerTestFunctionDevice device = function as RunnerTestFunctionDevice;
			if (device == null)
				return false;

			// A runner function without a board only matches a record whose Board is null or
			// empty. When the runner function names a board, the two names must be equal exactly.
			if (device.Device.BoardSpecified)
			{
				if (Board != device.Device.BoardName)
					return false;
			}
			else
			{
				if (!string.IsNullOrEmpty(Board))
					return false;
			}

			// The device reference and the function name must also match exactly, with case
			// counted.
			if (Device != device.Device.Reference)
				return false;

			if (Function != device.Function)
				return false;

			return true;
		}

		public override RunnerTestFunction RecreateRunnerFunction()
		{
			DeviceRef devRef;
			// An empty Board gives a board-less DeviceRef. This mirrors TestInfo.AddFunction,
			// which stores "" when no board is specified, so a save and rebuild gives back the
			// same shape.
			if (string.IsNullOrEmpty(Board))
				devRef = new DeviceRef(Device);
			else
				devRef = new DeviceRef(Board, Device);
			return new RunnerTestFunctionDevice(devRef, Function);
		}

		public override void UpdateBoardName(string oldName, string newName)
		{
			// Only an exact match is renamed. For example, Board "B1" changes when oldName is "B1"
			// but not when it is "b1".
			if (Board == oldName)
				Board = newName;
		}

		public override FunctionInfo Clone()
		{
			return (FunctionInfoDevice)MemberwiseClone();
		}
	}

}

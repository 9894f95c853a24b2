using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Engine
{
    /// <summary>One device under test as compiled: the circuit component and its project device.</summary>
    internal class DeviceCompileState
    {
        public DeviceCompileState(NCComponent component, TestDevice device)
        {
            Component = component;
            Device = device;
        }

        public NCComponent Component { get; }
        public TestDevice Device { get; }
    }

    /// <summary>One compiled device file and the name of the class generated for it.</summary>
    internal class DeviceFileState
    {
        public DeviceFileState(DeviceFile deviceFile, string codeClassName)
        {
            DeviceFile = deviceFile;
            CodeClassName = codeClassName;
        }

        public DeviceFile DeviceFile { get; }
        public string CodeClassName { get; }
    }
}

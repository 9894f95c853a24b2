/*
 * Classifies an assembly's target platform from the PE header of its first module, mapping the
 * machine type and the 32-bit flag to a BuildPlatform value.
 */
using System.Linq;
using System.Reflection;
using MELMELIA.Common;

namespace MELMELIA.Reflection
{
    public static class AssemblyExtensions
    {
        public static BuildPlatform GetPlatform(this Assembly assembly)
        {
            Module module = assembly.Modules.First();
            module.GetPEKind(out PortableExecutableKinds kind, out ImageFileMachine machine);
            if (machine == ImageFileMachine.AMD64)
            {
                return BuildPlatform.X64;
            }
            else if (machine == ImageFileMachine.I386)
            {
                // An I386 image without the Required32Bit flag can run in either bitness, so it is
                // reported as AnyCPU.
                if ((kind & PortableExecutableKinds.Required32Bit) != 0)
                {
                    return BuildPlatform.X86;
                }
                return BuildPlatform.AnyCPU;
            }

            return BuildPlatform.Unknown;
        }
    }
}

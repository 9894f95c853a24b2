/*
 * Declares compatibility versions for multicore device data; the private constructor leaves Base
 * (value 1, version 3.3.100) as the only instance.
 */
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public sealed class McdCompatVersion
        : CompatVersion<McdCompatVersion>
    {
        public static McdCompatVersion Base { get; } = new McdCompatVersion(1, new System.Version(3, 3, 100), "McdCompatVersion", "");

        private McdCompatVersion(uint value, System.Version version, string name, string description)
            : base(value, version, name, description)
        {
        }
    }
}

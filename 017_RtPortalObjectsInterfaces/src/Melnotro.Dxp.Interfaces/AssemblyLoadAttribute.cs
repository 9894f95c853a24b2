using System;

namespace Melnotro.Dxp.Interfaces
{
    /// <summary>
    /// Names a type whose static constructor runs when the assembly carrying this attribute is
    /// loaded into the host.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AssemblyLoadAttribute : Attribute
    {
        public AssemblyLoadAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}

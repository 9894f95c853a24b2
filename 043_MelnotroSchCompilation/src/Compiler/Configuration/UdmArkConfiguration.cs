/*
 * Three empty IUdmConfiguration implementations that carry no state, so the configurations can be
 * told apart only by their type.
 */
using Melnotro.Sch.Base;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Compiler.Configuration
{
    public class UdmArkConfiguration : IUdmConfiguration
    {
        public UdmArkConfiguration()
        {
        }
    }

    public class UdmConfigurationOn : IUdmConfiguration
    {
        public UdmConfigurationOn()
        {
        }
    }

    public class UdmConfigurationOff : IUdmConfiguration
    {
        public UdmConfigurationOff()
        {
        }
    }
}

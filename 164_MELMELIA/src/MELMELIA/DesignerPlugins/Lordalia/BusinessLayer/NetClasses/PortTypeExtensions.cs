/*
 * True when two PortType flag values share at least one set bit.
 */
namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses
{
    internal static class PortTypeExtensions
    {
        public static bool HasType(this PortType type, PortType other)
        {
            return (type & other) != 0;
        }
    }
}

/*
 * Group helpers for proxy components. The As methods use the as operator, so they return null
 * instead of throwing when the object lacks the target interface.
 */
namespace Melnotro.BOM.Proxy
{
    public static class Extensions
    {
        public static bool IsGroup(this IProxyBomComponent component)
        {
            return component is IProxyBomGroup;
        }

        public static IProxyBomGroup AsGroup(this IProxyBomComponent component)
        {
            return component as IProxyBomGroup;
        }

        public static IProxyBomComponent AsComponent(this IProxyBomGroup group)
        {
            return group as IProxyBomComponent;
        }
    }
}

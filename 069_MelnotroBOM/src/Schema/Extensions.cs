/*
 * Group helpers for schema components; AsGroup returns null, not an exception, for a non-group.
 */
namespace Melnotro.BOM.Schema
{
    public static class Extensions
    {
        public static bool IsGroup(this IBomComponent component)
        {
            return component is IBomGroup;
        }

        public static IBomGroup AsGroup(this IBomComponent component)
        {
            return component as IBomGroup;
        }
    }
}

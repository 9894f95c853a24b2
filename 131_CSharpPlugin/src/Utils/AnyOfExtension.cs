/*
 * Tests whether a value-type value equals any of the given values, using Enumerable.Contains with
 * default equality; an empty list gives false.
 */
using System.Linq;
namespace CSharpPlugin.Utils
{
    public static class AnyOfExtension
    {
        public static bool AnyOf<T>(this T val, params T[] values) where T : struct
        {
            return values.Contains(val);
        }
    }
}

using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MELMELIA.Common.Reflection
{
    public static class FieldInfoExtensions
    {
        /// <summary>
        /// Indicates if the field is a fixed size buffer
        /// </summary>
        /// <param name="field">The field to test</param>
        public static bool IsByValue(this FieldInfo field)
        {
            // Only required modifiers (modreq) on the field signature are checked; optional
            // modifiers are ignored.
            return field.GetRequiredCustomModifiers().Any(m => m == typeof(IsByValue));
        }
    }
}

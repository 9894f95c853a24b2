/*
 * Reports whether a field's signature carries the IsByValue required custom modifier.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Linq;

namespace MELMELIA.Reflection
{
	public static class FieldInfoExtensions
	{
		public static bool IsByValue(this FieldInfo field)
		{
			return field.GetRequiredCustomModifiers().Any(m => m == typeof(IsByValue));
		}
	}
}

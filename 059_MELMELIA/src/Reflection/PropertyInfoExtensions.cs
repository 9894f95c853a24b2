using System.Reflection;
using MELMELIA.Common;

namespace MELMELIA.Reflection
{
	public static class PropertyInfoExtensions
	{
		/// <summary>
		/// Flattens a property. In particular this solves an issue when the property
		/// was inherited from a base type, and the get method declared in one type
		/// in the hierarchy, but the set method in another.
		/// </summary>
		/// <param name="property">The property to flatten.</param>
		/// <returns>A flattened property info.</returns>
		public static PropertyInfo Flatten(this PropertyInfo property)
		{
			// Only public accessors are checked here, so a virtual non-public accessor leaves the
			// property unwrapped.
			MethodInfo get = property.GetGetMethod();
			MethodInfo set = property.GetSetMethod();
			if (property.DeclaringType != null && property.DeclaringType.IsClass
				&& ((get != null && get.IsVirtual)
				|| (set != null && set.IsVirtual)))
			{
				// Only virtual accessors can be split across the hierarchy, so non-virtual
				// properties are returned as they are.
				return new FlattenedPropertyInfo(property);
			}
			return property;
		}

		public static bool IsExplicitInterfaceImplementation(this PropertyInfo propertyInfo)
		{
			Guard.AgainstNull(propertyInfo, nameof(propertyInfo));
			MethodInfo getMethodInfo = propertyInfo.GetGetMethod(true);
			// Either accessor being an explicit implementation counts; a missing accessor counts
			// as false.
			if (getMethodInfo?.IsExplicitInterfaceImplementation() ?? false)
				return true;
			MethodInfo setMethodInfo = propertyInfo.GetSetMethod(true);
			return setMethodInfo?.IsExplicitInterfaceImplementation() ?? false;
		}

		public static bool IsAbstract(this PropertyInfo propertyInfo)
		{
			Guard.AgainstNull(propertyInfo, nameof(propertyInfo));
			if (propertyInfo.GetGetMethod(true)?.IsAbstract ?? false)
				return true;
			return propertyInfo.GetSetMethod(true)?.IsAbstract ?? false;
		}
	}
}

/*
 * Derives display text for definitions: type and property names fall back to their identifier when
 * no display name is set, and entity names are built by joining, with spaces, the values of the
 * properties that the type metadata lists for display.
 */
using System;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;
using System.Linq;

namespace Melnotro.ExtensibleLibraries
{
	public static class Extensions
	{
		public static LString GetActualDisplayName(this IPropertyDefinition propertyDefinition)
		{
			// The LString is cast to string so that a null or empty result can fall back to
			// PropertyName.
			string displayName = (string)propertyDefinition.DisplayName;
			if (string.IsNullOrEmpty(displayName))
				displayName = propertyDefinition.PropertyName;
			return (LString)displayName;
		}

		public static LString GetActualDisplayName(this ITypeDefinition typeDefinition)
		{
			string displayName = (string)typeDefinition.DisplayName;
			if (string.IsNullOrEmpty(displayName))
				displayName = typeDefinition.TypeName;
			return (LString)displayName;
		}

		public static string GetShortDisplayName(this IEntityDefinition entityDefinition, ITypeMetadata typeMetadata)
		{
			return string.Join(" ", entityDefinition.GetShortDisplayNameParts(typeMetadata));
		}

		public static string GetDisplayName(this IEntityDefinition entityDefinition, ITypeMetadata typeMetadata)
		{
			return string.Join(" ", entityDefinition.GetDisplayNameParts(typeMetadata));
		}

		public static object[] GetShortDisplayNameParts(this IEntityDefinition entityDefinition, ITypeMetadata typeMetadata)
		{
			if (entityDefinition == null) throw new ArgumentNullException(nameof(entityDefinition));
			if (typeMetadata == null) throw new ArgumentNullException(nameof(typeMetadata));

			// A null or empty name list gives an empty array. Otherwise each listed property is
			// looked up in list order and null results are dropped; for names [A, B, C] where B
			// yields null the result is [valueA, valueC].
			return typeMetadata.ShortDisplayNameProperties?.Any() != true ? new object[0] :
				typeMetadata.ShortDisplayNameProperties
					.Select(propertyName => entityDefinition.Properties.GetOrDefault(propertyName)).Where(v => v != null)
					.ToArray();
		}

		public static object[] GetDisplayNameParts(this IEntityDefinition entityDefinition, ITypeMetadata typeMetadata)
		{
			if (entityDefinition == null) throw new ArgumentNullException(nameof(entityDefinition));
			if (typeMetadata == null) throw new ArgumentNullException(nameof(typeMetadata));

			return typeMetadata.DisplayNameProperties?.Any() != true ? new object[0] :
				typeMetadata.DisplayNameProperties.Select(propertyName => entityDefinition.Properties.GetOrDefault(propertyName)).Where(v => v != null)
					.ToArray();
		}
	}
}

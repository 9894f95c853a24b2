/*
 * Builds display names from an entity's property values, and brings stored property values into
 * line with property metadata by converting or removing them. DataContext calls the
 * ApplyTypeMetadata overloads after type changes: the entity and entity-extension overloads pass
 * their own property dictionary and metadata list to the general one. The display-name helpers
 * look values up by the property names that the type metadata lists and join the non-null ones
 * with spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
	internal static class Extensions
	{
		public static String GetShortDisplayName( this IEntity entity, ITypeMetadata typeMetadata )
		{
			return String.Join( " ", GetShortDisplayNameParts( entity, typeMetadata ) );
		}

		public static String GetDisplayName( this IEntity entity, ITypeMetadata typeMetadata )
		{
			return String.Join( " ", GetDisplayNameParts( entity, typeMetadata ) );
		}

		/// <summary>
		/// Returns an empty array when the type lists no short display-name properties. Missing or
		/// null values are skipped, so names [First, Last] with only First = "Ann" give ["Ann"],
		/// and the joined name is "Ann".
		/// </summary>
		public static Object[] GetShortDisplayNameParts( this IEntity entity, ITypeMetadata typeMetadata )
		{
			entity 			= entity 		?? throw new ArgumentNullException( nameof( entity ) );
			typeMetadata 	= typeMetadata 	?? throw new ArgumentNullException( nameof( typeMetadata ) );
			
			var 	shortDisplayNameProperties 	= typeMetadata.ShortDisplayNameProperties;
			if ( shortDisplayNameProperties == null || !shortDisplayNameProperties.Any() )
				return new Object[ 0 ];
			return shortDisplayNameProperties.Select( propertyName => entity.Properties.GetOrDefault( propertyName, null ) ).Where( v => v != null ).ToArray();
		}

		/// <summary>
		/// Same rules as the short form, but uses DisplayNameProperties.
		/// </summary>
		public static Object[] GetDisplayNameParts( this IEntity entity, ITypeMetadata typeMetadata )
		{
			entity 			= entity 		?? throw new ArgumentNullException( nameof( entity ) );
			typeMetadata 	= typeMetadata 	?? throw new ArgumentNullException( nameof( typeMetadata ) );
			
			var 	displayNameProperties = typeMetadata.DisplayNameProperties;
			if ( displayNameProperties == null || !displayNameProperties.Any() )
				return new Object[ 0 ];
			return displayNameProperties.Select( propertyName => entity.Properties.GetOrDefault( propertyName, null ) ).Where( v => v != null ).ToArray();
		}

        public static void ApplyTypeMetadata( this Entity entity, Boolean removeNotExisted = false, Boolean removeNotConvertible = false )
        {
	        ApplyTypeMetadata( entity.Properties, entity.Type.AggregatedProperties, removeNotExisted, removeNotConvertible );
        }

        public static void ApplyTypeMetadata( this EntityExtension entityExtension, Boolean removeNotExisted = false, Boolean removeNotConvertible = false )
        {
	        ApplyTypeMetadata( entityExtension.Properties, entityExtension.TypeExtension.Properties, removeNotExisted, removeNotConvertible );
        }

        /// <summary>
        /// For each metadata property, a stored null is removed and a non-null value is replaced by
        /// its converted form. If conversion returns null, the value is removed instead.
        /// removeNotConvertible is passed as throwException to the converter. When removeNotExisted
        /// is set, keys with no matching metadata are deleted afterwards.
        /// </summary>
        public static void ApplyTypeMetadata( this IDictionary< PropertyId, Object > properties, IEnumerable< PropertyMetadata > propertiesMetadata, Boolean removeNotExisted, Boolean removeNotConvertible = false )
        {
			var usedProperties = new HashSet< PropertyId >();
			foreach ( PropertyMetadata property in propertiesMetadata )
			{
				// If TryGetValue fails, value stays null, so a missing property is neither
				// converted nor added.
				if ( properties.TryGetValue( property.Id, out var value ) && value == null )
					properties.Remove( property.Id );
				
				if ( value != null )
				{
					var convertedValue = PropertyValueConverter.Convert( value, property, throwException: removeNotConvertible );
					if ( convertedValue == null )
						properties.Remove( property.Id );
					else
						properties[ property.Id ] = convertedValue;
				}
				
				usedProperties.Add( property.Id );
			}
			
			if ( removeNotExisted )
			{
				// The keys are copied to a list before removal, because the dictionary is changed
				// during the loop.
				foreach ( PropertyId propertyId in properties.Keys.Except( usedProperties ).ToList() )
					properties.Remove( propertyId );
			}
        }
	}
}

/*
 * Turns property types and property values into strings and back, so they can be stored as text
 * and restored later. TypeToString and TypeFromString form a pair: DimValue, EntityReference and
 * the types registered in DimUnitRepository are written by bare name, and TypeFromString resolves
 * those names before it falls back to Type.GetType. PropertyValueToString tries plain text
 * conversions first, then DataContract, XML and binary serialization, and reports through its out
 * parameter which one succeeded. PropertyValueFromString must be given that same method to read
 * the string back, and it reads binary payloads through PropertyTypeBinder.
 */
namespace Melnotro.ExtensibleLibraries.Service
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Xml.Serialization;
	using Melnotro.Data.Dimensional;

	public static class SerializationHelper
	{
		/// <summary>
		/// Special and repository types get the bare Name, mscorlib types get the FullName, and all
		/// others get the assembly-qualified name, so TypeFromString can resolve each form.
		/// </summary>
		public static string TypeToString(Type type)
		{
			if (type == typeof(DimValue) || DimUnitRepository.DescriptorsByType.ContainsKey(type) || DimUnitRepository.UnitsByType.ContainsKey(type))
			{
				// DimValue, dimension and unit types need special handling. Use just the type name.
				return type.Name;
			}
			if (type == typeof(EntityReference))
			{
				return type.Name;
			}
			// Core library types resolve by full name alone, e.g. "System.Int32", so no assembly
			// part is written.
			if (type.Assembly.FullName.StartsWith("mscorlib"))
			{
				// For system stuff just use the full type name
				return type.FullName;
			}
			return type.AssemblyQualifiedName;
		}

		/// <summary>
		/// Lookup mirrors TypeToString. If two repository types share a Name, the first one found
		/// is returned. Any other name must resolve through Type.GetType, or an exception is
		/// thrown.
		/// </summary>
		public static Type TypeFromString(string typeName)
		{
			if (typeName == "DimValue")
			{
				return typeof(DimValue);
			}
			if (typeName == "EntityReference")
			{
				return typeof(EntityReference);
			}
			var type = DimUnitRepository.DescriptorsByType.Keys.Where(x => x.Name == typeName).FirstOrDefault();
			if (type != null)
			{
				return type;
			}
			type = DimUnitRepository.UnitsByType.Keys.Where(x => x.Name == typeName).FirstOrDefault();
			if (type != null)
			{
				return type;
			}
			type = Type.GetType(typeName);
			if (type == null)
			{
				throw new Exception("Can not resolve property type (" + typeName + ")");
			}
			return type;
		}

		/// <summary>
		/// Method is set to Conversion up front so that every early return reports Conversion. Only
		/// the serializer branches overwrite it.
		/// </summary>
		public static string PropertyValueToString(object propertyValue, out PropertyValueSerializationMethod method)
		{
			// Start by setting default method.
			method = PropertyValueSerializationMethod.Conversion;
			if (propertyValue == null)
			{
				// Null serializes to an empty string, the same text an empty string value
				// produces.
				return String.Empty;
			}
			if (propertyValue is string)
			{
				return (string)propertyValue;
			}

			var propertyType = propertyValue.GetType();
			if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				propertyType = Nullable.GetUnderlyingType(propertyType);
				propertyValue = Convert.ChangeType(propertyValue, propertyType);
			}
			if (propertyType.IsPrimitive || propertyType.IsEnum)
			{
				// Invariant culture keeps the format fixed, e.g. 1.5 is always written "1.5",
				// which matches the invariant parse in PropertyValueFromString.
				return Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
			}
			var dimValue = propertyValue as IDimValue;
			if (dimValue != null)
			{
				return dimValue.ToInvariantAsIsString();
			}
			if (propertyValue is EntityReference)
			{
				var entityReference = (EntityReference)propertyValue;
				return entityReference.ToSerializationString();
			}

			// Check if we have a type converter for the property type.
			var typeConverter = TypeDescriptor.GetConverter(propertyValue);
			if (typeConverter != null)
			{
				// A converter is used only if it works in both directions, so
				// ConvertFromInvariantString can read the value back.
				if (typeConverter.CanConvertTo(typeof(string)) && typeConverter.CanConvertFrom(typeof(string)))
				{
					return typeConverter.ConvertToInvariantString(propertyValue);
				}
			}


			// Check if the type has a public "Parse" method
			var parseMethod = propertyType.GetMethod("Parse", new [] { typeof(string) });
			// The value's ToString output is written, and reading it back relies on it
			// round-tripping through this Parse(string) method.
			if (parseMethod != null)
			{
				return Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
			}

			// Gather all exceptions in case we didn't have a chance to do the serialization
			var exceptions = new List<Exception>();

			// Try data contract serializer
			try
			{
				var serializer = new DataContractSerializer(propertyType);
				using (var memoryStream = new MemoryStream())
				{
					serializer.WriteObject(memoryStream, propertyValue);
					// Method is assigned only after WriteObject returns, so a failed attempt does
					// not report its serializer. Base64 keeps the serialized bytes as text.
					method = PropertyValueSerializationMethod.DataContract;
					return Convert.ToBase64String(memoryStream.ToArray());
				}
			}
			catch (Exception ex)
			{
				exceptions.Add(ex);
			}

			//Try xml serializer
			try
			{
				var serializer = new XmlSerializer(propertyType);
				using (var memoryStream = new MemoryStream())
				{
					serializer.Serialize(memoryStream, propertyValue);
					method = PropertyValueSerializationMethod.Xml;
					return Convert.ToBase64String(memoryStream.ToArray());
				}
			}
			catch (Exception ex)
			{
				exceptions.Add(ex);
			}

			//Try binary serializer
			try
			{
				var formatter = new BinaryFormatter();
				using (var memoryStream = new MemoryStream())
				{
					formatter.Serialize(memoryStream, propertyValue);
					method = PropertyValueSerializationMethod.Binary;
					return Convert.ToBase64String(memoryStream.ToArray());
				}
			}
			catch (Exception ex)
			{
				exceptions.Add(ex);
			}

			// The collected exceptions show why each of the three serializers failed.
			throw new SerializationException(string.Format("Can not serialize property value of type {0}", propertyType),
				new AggregateException(exceptions));
		}

		public static object PropertyValueFromString(string s, Type propertyType, PropertyValueSerializationMethod method, Dimension? dimension = null)
		{
			// Method must be the value PropertyValueToString reported. In the Base64 branches, a
			// plain string fails in Convert.FromBase64String.
			switch (method)
			{
				case PropertyValueSerializationMethod.Conversion:
					// Any conversion error is swallowed and the raw string is returned, so callers
					// may get a string rather than propertyType. This includes types without a
					// Parse(string) method, where GetMethod returns null and the Invoke call
					// throws.
					try
					{
						if (propertyType.IsEnum)
						{
							return Enum.Parse(propertyType, s);
						}
						if (propertyType.IsPrimitive)
						{
							return Convert.ChangeType(s, propertyType, CultureInfo.InvariantCulture);
						}
						if (typeof(IDimValue).IsAssignableFrom(propertyType))
						{
							// The dimension overload of DimValue.Parse is chosen only when a
							// dimension was passed.
							if (dimension.HasValue)
							{
								return DimValue.Parse(s, dimension.Value);
							}
							else
							{
								return DimValue.Parse(s);
							}
						}
						if (propertyType == typeof(EntityReference))
						{
							return EntityReference.ParseFromSerializationString(s);
						}

						// Check if we have a type converter for the property type
						var typeConverter = TypeDescriptor.GetConverter(propertyType);
						if (typeConverter != null)
						{
							if (typeConverter.CanConvertFrom(typeof(string)))
							{
								return typeConverter.ConvertFromInvariantString(s);
							}
						}

						return propertyType.GetMethod("Parse", new[] { typeof(string) }).Invoke(null, new[] { s });
					}
					catch
					{
						// Never mind; just use the string value then.
						return s;
					}

				case PropertyValueSerializationMethod.DataContract:
					{
						var serializer = new DataContractSerializer(propertyType);
						using (var memoryStream = new MemoryStream(Convert.FromBase64String(s)))
						{
							return serializer.ReadObject(memoryStream);
						}
					}

				case PropertyValueSerializationMethod.Xml:
					{
						var serializer = new XmlSerializer(propertyType);
						using (var memoryStream = new MemoryStream(Convert.FromBase64String(s)))
						{
							return serializer.Deserialize(memoryStream);
						}
					}

				case PropertyValueSerializationMethod.Binary:
					using (var memoryStream = new MemoryStream(Convert.FromBase64String(s)))
					{
						var formatter = new BinaryFormatter();
						// The binder limits the types the stream may name to those collected from
						// propertyType.
						formatter.Binder = new PropertyTypeBinder(propertyType);
						return formatter.Deserialize(memoryStream);
					}

				default:
					throw new Exception(string.Format("Unknown serialization method: {0}", method));
			}
		}

		/// <summary>
		/// The allowed set is built once, in the constructor, by walking propertyType recursively
		/// through array element types, generic arguments, and the types of serialized instance
		/// fields declared on the type and each of its base classes.
		/// </summary>
		public sealed class PropertyTypeBinder : SerializationBinder
		{
			private readonly HashSet<Type> allowedTypes = new HashSet<Type>();

			public PropertyTypeBinder(Type propertyType)
			{
				AddType(propertyType);
			}

			private void AddType(Type type)
			{
				// HashSet.Add returns false for a type already seen, which stops the recursion on
				// cycles such as a type with a field of its own type.
				if (type == null || !allowedTypes.Add(type))
				{
					return;
				}
				if (type.IsArray)
				{
					AddType(type.GetElementType());
				}
				if (type.IsGenericType)
				{
					foreach (var argument in type.GetGenericArguments())
					{
						AddType(argument);
					}
				}
				for (var current = type; current != null; current = current.BaseType)
				{
					foreach (var field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!field.IsNotSerialized)
						{
							AddType(field.FieldType);
						}
					}
				}
			}

			public override Type BindToType(string assemblyName, string typeName)
			{
				// Names from the stream are resolved together with their assembly and then checked
				// against the set. An unresolved or unlisted type throws, which aborts
				// Deserialize.
				var type = Type.GetType(typeName + ", " + assemblyName);
				if (type == null || !allowedTypes.Contains(type))
				{
					throw new SerializationException(string.Format("Type {0} is not expected in a property value", typeName));
				}
				return type;
			}
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ComponentSync.Core.Configuration
{
	/// <summary>
	/// Reads and writes the store data as XML: each property is an attribute when it is a plain
	/// value, an element otherwise, and a list is an element holding one element per item. An
	/// abstract store type is written with its Type discriminator, which picks the class on reading.
	/// </summary>
	internal static class SyncConfigurationStoreXml
	{
		private const string RootElementName = "SyncConfiguration";
		private const string TypeAttributeName = "Type";

		private static readonly Dictionary<string, Type> ConcreteTypes = new Dictionary<string, Type>
		{
			[DatabaseDataSourceStoreData.DataSourceType] = typeof(DatabaseDataSourceStoreData),
			[ComponentDataSourceTableStoreData.TableType] = typeof(ComponentDataSourceTableStoreData),
			[PartDataSourceTableStoreData.TableType] = typeof(PartDataSourceTableStoreData)
		};

		public static SyncConfigurationStoreData Load(string filePath)
		{
			return (SyncConfigurationStoreData)Read(XDocument.Load(filePath).Root, typeof(SyncConfigurationStoreData));
		}

		public static void Save(SyncConfigurationStoreData storeData, string filePath)
		{
			new XDocument(Write(RootElementName, storeData)).Save(filePath);
		}

		private static XElement Write(string elementName, object value)
		{
			var element = new XElement(elementName);
			foreach (var property in value.GetType().GetProperties())
			{
				var propertyValue = property.GetValue(value);
				if (propertyValue == null)
					continue;

				if (IsPlainValue(property.PropertyType))
				{
					element.Add(new XAttribute(property.Name, Convert.ToString(propertyValue, CultureInfo.InvariantCulture)));
				}
				else if (propertyValue is IList list)
				{
					var itemElementName = ItemElementName(property.PropertyType);
					element.Add(new XElement(property.Name, list.Cast<object>().Select(item => Write(itemElementName, item))));
				}
				else
				{
					element.Add(Write(property.Name, propertyValue));
				}
			}

			return element;
		}

		private static object Read(XElement element, Type type)
		{
			if (type.IsAbstract)
			{
				var discriminator = (string)element.Attribute(TypeAttributeName);
				if (discriminator == null || !ConcreteTypes.TryGetValue(discriminator, out var concreteType))
					throw new NotSupportedException($"Not supported type of {type.Name}: '{discriminator}'");
				type = concreteType;
			}

			var value = Activator.CreateInstance(type);
			foreach (var property in type.GetProperties().Where(p => p.CanWrite))
			{
				var attribute = element.Attribute(property.Name);
				var child = element.Element(property.Name);
				if (attribute != null)
				{
					property.SetValue(value, property.PropertyType.IsEnum
						? Enum.Parse(property.PropertyType, attribute.Value)
						: Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
				}
				else if (child != null && typeof(IList).IsAssignableFrom(property.PropertyType))
				{
					var itemType = property.PropertyType.GetGenericArguments()[0];
					var list = (IList)Activator.CreateInstance(property.PropertyType);
					foreach (var itemElement in child.Elements())
						list.Add(Read(itemElement, itemType));
					property.SetValue(value, list);
				}
				else if (child != null)
				{
					property.SetValue(value, Read(child, property.PropertyType));
				}
			}

			return value;
		}

		private static bool IsPlainValue(Type type) => type.IsPrimitive || type.IsEnum || type == typeof(string);

		/// <summary>
		/// List&lt;DataSourceStoreData&gt; items are written as DataSource elements, and so on.
		/// </summary>
		private static string ItemElementName(Type listType)
		{
			var itemTypeName = listType.GetGenericArguments()[0].Name;
			return itemTypeName.EndsWith("StoreData", StringComparison.Ordinal)
				? itemTypeName.Substring(0, itemTypeName.Length - "StoreData".Length)
				: itemTypeName;
		}
	}
}

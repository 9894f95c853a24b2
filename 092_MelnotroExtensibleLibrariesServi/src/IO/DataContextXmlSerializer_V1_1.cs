/*
 * Converts a DataContext to and from a namespaced XML document and checks whether a stream holds a
 * document this version can read. Serialize writes a root element that carries the serializer
 * version, then one section each for types, type extensions, entities and entity extensions.
 * Deserialize checks the same header, clears the target context and reads the sections back. Types
 * and type extensions go straight into the context, while entities and their extensions are first
 * collected as raw records in a shared DeserialzationContext and turned into objects only after
 * the whole document has been read. Property values of any runtime type pass through a shared pair
 * of helpers that pick a text form or an embedded serializer and record the type name beside the
 * value.
 */
namespace Melnotro.ExtensibleLibraries.Service.IO
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Xml;
	using System.Xml.Serialization;
	using Melnotro;
	using Melnotro.Infrastructure.Extensions;
	using Melnotro.Data.Dimensional;
	using Melnotro.Infrastructure;
	using Melnotro.Infrastructure.Globalization;
	using Melnotro.ExtensibleLibraries;
	using Melnotro.ExtensibleLibraries.Service.IO;
	using EnumValue = Melnotro.ExtensibleLibraries.Service.EnumValue;

	/// <summary>
	/// Implements version 1.1 of the extensible-library file format. Each Write method has a
	/// matching Read method that expects the same element and attribute names, and each attribute
	/// left out on write is read back with the same default.
	/// </summary>
	internal class DataContextXmlSerializer_V1_1 : IDataContextSerializer
	{
		/// <summary>
		/// Written to the root as SerializerVersion, and compared against the version found in a
		/// document when it is read.
		/// </summary>
		public Version Version { get; } = new Version("1.1.0.0");
		/// <summary>
		/// Lowest SerializerVersion this reader accepts from a document.
		/// </summary>
		public Version MinReaderVersion { get; } = new Version("1.1.0.0");

		/// <summary>
		/// Only the root element's namespace is checked; child elements are matched by LocalName
		/// alone.
		/// </summary>
		public readonly string XmlNamespace = "http://vendor.example/ns/Data/ExtensibleLibraries";

		// Specification

		public bool CanSerialize(DataContext dataContext)
		{
			// Accepts any context. A property value that no strategy can write fails later, in
			// WriteScalarPropertyValue, with a SerializationException.
			return true;
		}

		/// <summary>
		/// Reads only far enough to check the root element's name, its namespace and its
		/// SerializerVersion. It uses the same test as Deserialize, but it returns false instead of
		/// throwing.
		/// </summary>
		public bool CanDeserialize(Stream stream)
		{
			try
			{
				using (XmlReader xmlReader = XmlReader.Create(stream))
				{
					xmlReader.MoveToContent();

					if (xmlReader.LocalName != "ExtensibleLibrary" || xmlReader.NamespaceURI != XmlNamespace)
						return false;

					// A document without the attribute is treated as 1.0.0.0.
					Version readerVersion = xmlReader.ReadOptionalAttribute("SerializerVersion", a => Version.Parse(a), new Version("1.0.0.0"));
					if (Version != readerVersion && readerVersion < MinReaderVersion)
						return false;
				}
			}
			catch
			{
				// Malformed XML, an unparsable version string or any other read error all count as
				// "cannot deserialize".
				return false;
			}

			return true;
		}

		// Serialization

		public void Serialize(Stream stream, DataContext dataContext)
		{
			// Output is UTF-8 and indented. Disposing the writer at the end of the using block
			// flushes it into the stream.
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Encoding = System.Text.Encoding.UTF8,
				Indent = true
			};

			using (XmlWriter xmlWriter = XmlWriter.Create(stream, settings))
			{
				// The root element declares XmlNamespace. Both CanDeserialize and Deserialize
				// require it.
				xmlWriter.WriteStartElement("ExtensibleLibrary", XmlNamespace);
				xmlWriter.WriteAttributeString("SerializerVersion", Version.ToString());
				// WriteDataContext starts by writing LibraryId and Version as root attributes.
				// This has to happen before any child element is written, because XmlWriter
				// accepts attributes only before content.
				WriteDataContext(xmlWriter, dataContext);
				xmlWriter.WriteEndElement();
			}
		}

		// Deserialization

		public bool Deserialize(Stream stream, DataContext dataContext)
		{
			// Returns false and leaves dataContext untouched when the header test fails. Once the
			// header is accepted, the context is cleared and refilled, and parse errors propagate
			// to the caller.
			using (XmlReader xmlReader = XmlReader.Create(stream))
			{
				xmlReader.MoveToContent();

				if (xmlReader.LocalName != "ExtensibleLibrary" || xmlReader.NamespaceURI != XmlNamespace)
					return false;

				Version readerVersion = xmlReader.ReadOptionalAttribute("SerializerVersion", a => Version.Parse(a), new Version("1.0.0.0"));
				if (Version != readerVersion && readerVersion < MinReaderVersion)
					return false;

				// The reader is still positioned on the root, so ReadDataContext can read the
				// root's attributes before it moves into the children.
				ReadDataContext(xmlReader, dataContext);
				return true;
			}
		}

		// ExtensibleLibrary

		private void WriteDataContext(XmlWriter writer, DataContext datacontext)
		{
			// Writes the four sections in a fixed order and always writes every section element,
			// even when its collection is empty.
			writer.WriteAttributeString("LibraryId", datacontext.LibraryId.ToString());
			writer.WriteAttributeString("Version", datacontext.Version.ToString());

			writer.WriteStartElement("Types");
			foreach (TypeMetadata typeMetadata in datacontext.Types)
			{
				writer.WriteStartElement("Type");
				WriteTypeMetadata(writer, typeMetadata);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteStartElement("TypeExtensions");
			foreach (TypeExtensionMetadata typeExtensionMetadata in datacontext.TypeExtensions)
			{
				writer.WriteStartElement("TypeExtension");
				WriteTypeExtensionMetadata(writer, typeExtensionMetadata);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteStartElement("Entities");
			foreach (Entity entity in datacontext.Entities)
			{
				writer.WriteStartElement("Entity");
				WriteEntity(writer, entity);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteStartElement("EntityExtensions");
			foreach (EntityExtension entityExtension in datacontext.EntityExtensions)
			{
				writer.WriteStartElement("EntityExtension");
				WriteEntityExtension(writer, entityExtension);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Fills the context from the root element. Types and type extensions are added as they are
		/// read. Entities and entity extensions are kept as raw records in deserializationContext
		/// and are turned into objects by AfterDeserialization once every section has been read.
		/// The section order in the file therefore does not matter. A missing LibraryId or Version
		/// attribute makes Guid.Parse or Version.Parse throw.
		/// </summary>
		private void ReadDataContext(XmlReader reader, DataContext datacontext)
		{
			// Reading target has to be empty
			datacontext.Types.Clear();
			datacontext.TypeExtensions.Clear();
			datacontext.Entities.Clear();
			datacontext.EntityExtensions.Clear();

			// Create inter-stage deserialization context
			DeserialzationContext deserializationContext = new DeserialzationContext(datacontext);

			// ExtensibleLibrary information
			datacontext.LibraryId = Guid.Parse(reader.GetAttribute("LibraryId"));
			datacontext.Version = Version.Parse(reader.GetAttribute("Version"));

			// Unknown sections and unknown children are skipped, so extra content in a document
			// does not stop the read.
			reader.ReadChildElements(delegate
			{
				switch (reader.LocalName)
				{
					case "Types":
						{
							reader.ReadChildElements(delegate
							{
								if (reader.LocalName == "Type") datacontext.Types.Add(ReadTypeMetadata(reader));
								else reader.Skip();
							});
						}
						break;

					case "TypeExtensions":
						{
							reader.ReadChildElements(delegate
							{
								if (reader.LocalName == "TypeExtension") datacontext.TypeExtensions.Add(ReadTypeExtensionMetadata(reader));
								else reader.Skip();
							});
						}
						break;

					case "Entities":
						{
							reader.ReadChildElements(delegate
							{
								// Stored as raw records at this point; the Entity objects are
								// built later, in AfterDeserialization.
								if (reader.LocalName == "Entity") deserializationContext.RawEntities.Add(ReadEntity(reader));
								else reader.Skip();
							});
						}
						break;

					case "EntityExtensions":
						{
							reader.ReadChildElements(delegate
							{
								if (reader.LocalName == "EntityExtension") deserializationContext.RawEntityExtensions.Add(ReadEntityExtension(reader));
								else reader.Skip();
							});
						}
						break;

					default:
						reader.Skip();
						break;
				}
			});

			// Turns the collected raw records into entities and extensions. At this point every
			// section has been consumed.
			AfterDeserialization(deserializationContext);
		}

		// TypeMetadata

		private void WriteTypeMetadata(XmlWriter writer, TypeMetadata typeMetadata)
		{
			// Attributes that are left out when they hold their default (empty BaseTypeId, false
			// IsAbstract, zero ordering, empty lists) are read back by ReadTypeMetadata with the
			// same defaults.
			writer.WriteAttributeString("Id", typeMetadata.Id.ToString());

			if (typeMetadata.BaseTypeId != Guid.Empty)
				writer.WriteAttributeString("BaseTypeId", typeMetadata.BaseTypeId.ToString());

			if (typeMetadata.IsAbstract)
				writer.WriteAttributeString("IsAbstract", typeMetadata.IsAbstract.ToString());

			writer.WriteAttributeString("Name", typeMetadata.TypeName.ToString());

			if (typeMetadata.DefaultOrdering != 0)
				writer.WriteAttributeString("DefaultOrdering", typeMetadata.DefaultOrdering.ToString());

			// The list is joined with commas. For example, ["Name", "Code"] becomes "Name,Code",
			// and ReadTypeMetadata splits it on ',' to get the names back.
			if (typeMetadata.ShortDisplayNameProperties != null && typeMetadata.ShortDisplayNameProperties.Count > 0)
				writer.WriteAttributeString("ShortDisplayNameProperties", string.Join(",", typeMetadata.ShortDisplayNameProperties));

			if (typeMetadata.DisplayNameProperties != null && typeMetadata.DisplayNameProperties.Count > 0)
				writer.WriteAttributeString("DisplayNameProperties", string.Join(",", typeMetadata.DisplayNameProperties));

			if (typeMetadata.DisplayName != null)
			{
				writer.WriteStartElement("DisplayName");
				typeMetadata.DisplayName.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (typeMetadata.Description != null)
			{
				writer.WriteStartElement("Description");
				typeMetadata.Description.WriteXml(writer);
				writer.WriteEndElement();
			}

			// The Properties element is always written, so a type with no properties round-trips
			// as an empty list.
			writer.WriteStartElement("Properties");
			foreach (PropertyMetadata propertyMetadata in typeMetadata.Properties)
			{
				writer.WriteStartElement("Property");
				WritePropertyMetadata(writer, propertyMetadata);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Rebuilds a TypeMetadata from a Type element. Id and Name are required; the other
		/// attributes fall back to the defaults that the writer leaves out.
		/// </summary>
		private TypeMetadata ReadTypeMetadata(XmlReader reader)
		{
			reader.MoveToContent();

			Guid id = Guid.Parse(reader.GetAttribute("Id"));
			TypeMetadata typeMetadata = new TypeMetadata(id);

			typeMetadata.BaseTypeId = reader.ReadOptionalAttribute("BaseTypeId", a => Guid.Parse(a));
			typeMetadata.IsAbstract = reader.ReadOptionalAttribute("IsAbstract", a => bool.Parse(a), false);
			typeMetadata.TypeName = reader.GetAttribute("Name");
			typeMetadata.DefaultOrdering = reader.ReadOptionalAttribute("DefaultOrdering", a => int.Parse(a), 0);
			// Each comma-separated name is appended to the existing list. The lambda's return
			// value is ignored; it exists only to fit the attribute-reader signature.
			reader.ReadOptionalAttribute("ShortDisplayNameProperties", a => { a.Split(',').ForEach(p => typeMetadata.ShortDisplayNameProperties.Add(p)); return true; }, false);
			reader.ReadOptionalAttribute("DisplayNameProperties", a => { a.Split(',').ForEach(p => typeMetadata.DisplayNameProperties.Add(p)); return true; }, false);

			reader.ReadChildElements(delegate
			{
				switch (reader.LocalName)
				{
					case "DisplayName":
						typeMetadata.DisplayName = LString.FromXml(reader);
						break;
					case "Description":
						typeMetadata.Description = LString.FromXml(reader);
						break;
					case "Properties":
						{
							reader.ReadChildElements(delegate
							{
								// Properties declared on a type get a PropertyId made of the
								// type's own Id and a null extension id.
								if (reader.LocalName == "Property") typeMetadata.Properties.Add(ReadPropertyMetadata(reader, typeMetadata.Id, null));
								else reader.Skip();
							});
						}
						break;
					default:
						reader.Skip();
						break;
				}
			});

			return typeMetadata;
		}

		/// <summary>
		/// Same layout as a Type element, reduced to the two ids and the property list.
		/// </summary>
		private void WriteTypeExtensionMetadata(XmlWriter writer, TypeExtensionMetadata typeExtensionMetadata)
		{
			writer.WriteAttributeString("Id", typeExtensionMetadata.Id.ToString());
			writer.WriteAttributeString("ExtendedTypeId", typeExtensionMetadata.ExtendedTypeId.ToString());

			writer.WriteStartElement("Properties");
			foreach (PropertyMetadata propertyMetadata in typeExtensionMetadata.Properties)
			{
				writer.WriteStartElement("Property");
				WritePropertyMetadata(writer, propertyMetadata);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private TypeExtensionMetadata ReadTypeExtensionMetadata(XmlReader reader)
		{
			reader.MoveToContent();

			Guid id = Guid.Parse(reader.GetAttribute("Id"));
			TypeExtensionMetadata typeExtensionMetadata = new TypeExtensionMetadata(id);
			typeExtensionMetadata.ExtendedTypeId = Guid.Parse(reader.GetAttribute("ExtendedTypeId"));

			reader.ReadChildElements(delegate
			{
				switch (reader.LocalName)
				{
					case "Properties":
						{
							reader.ReadChildElements(delegate
							{
								// Properties added by an extension are keyed to the extended type
								// plus this extension's Id, which tells them apart from the type's
								// own properties that share the same name.
								if (reader.LocalName == "Property") typeExtensionMetadata.Properties.Add(ReadPropertyMetadata(reader, typeExtensionMetadata.ExtendedTypeId, typeExtensionMetadata.Id));
								else reader.Skip();
							});
						}
						break;
					default:
						reader.Skip();
						break;
				}
			});

			return typeExtensionMetadata;
		}

		// PropertyMetadata

		private void WritePropertyMetadata(XmlWriter writer, PropertyMetadata propertyMetadata)
		{
			// Only Id.Name is written; the owning type and extension ids are supplied again by the
			// caller on read.
			writer.WriteAttributeString("Name", propertyMetadata.Id.Name);
			writer.WriteAttributeString("Type", TypeToString(propertyMetadata.PropertyType));

			// Dimension is written only for DimValue properties. On read, other dimensional types
			// recover their dimension from DimUnitRepository.
			if (propertyMetadata.PropertyType == typeof(DimValue))
			{
				if (propertyMetadata.Dimension.HasValue)
					writer.WriteAttributeString("Dimension", propertyMetadata.Dimension.Value.ToString());
			}

			if (propertyMetadata.IsEnum)
				writer.WriteAttributeString("IsEnum", propertyMetadata.IsEnum.ToString());

			if (propertyMetadata.IsOptional)
				writer.WriteAttributeString("IsOptional", propertyMetadata.IsOptional.ToString());

			if (propertyMetadata.IsCollection)
				writer.WriteAttributeString("IsCollection", propertyMetadata.IsCollection.ToString());

			if (propertyMetadata.IsSet)
				writer.WriteAttributeString("IsSet", propertyMetadata.IsSet.ToString());

			if (propertyMetadata.IsReadOnly)
				writer.WriteAttributeString("IsReadOnly", propertyMetadata.IsReadOnly.ToString());

			if (propertyMetadata.AllowFreeText)
				writer.WriteAttributeString("AllowFreeText", propertyMetadata.AllowFreeText.ToString());

			if (propertyMetadata.ExtensibleTypeId.HasValue)
				writer.WriteAttributeString("ExtensibleTypeId", propertyMetadata.ExtensibleTypeId.Value.ToString());

			if (propertyMetadata.DefaultOrdering != 0)
				writer.WriteAttributeString("DefaultOrdering", propertyMetadata.DefaultOrdering.ToString());

			if (propertyMetadata.DisplayName != null)
			{
				writer.WriteStartElement("DisplayName");
				propertyMetadata.DisplayName.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (propertyMetadata.Description != null)
			{
				writer.WriteStartElement("Description");
				propertyMetadata.Description.WriteXml(writer);
				writer.WriteEndElement();
			}

			// The bounds are formatted with the invariant culture, so a file written under one
			// locale parses under another. The Range element appears only when at least one bound
			// is set.
			if (propertyMetadata.MinValue != null || propertyMetadata.MaxValue != null)
			{
				writer.WriteStartElement("Range");
				if (propertyMetadata.MinValue != null) writer.WriteAttributeString("Min", propertyMetadata.MinValue.Value.ToString(CultureInfo.InvariantCulture, (IDimPreferences)null, false));
				if (propertyMetadata.MaxValue != null) writer.WriteAttributeString("Max", propertyMetadata.MaxValue.Value.ToString(CultureInfo.InvariantCulture, (IDimPreferences)null, false));
				writer.WriteEndElement();
			}

			if (propertyMetadata.DimUnitPreferences != null)
			{
				writer.WriteStartElement("DimUnitPreferences");
				propertyMetadata.DimUnitPreferences.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (propertyMetadata.EnumValues != null && propertyMetadata.EnumValues.Count > 0)
			{
				writer.WriteStartElement("EnumValues");
				foreach (EnumValue enumValue in propertyMetadata.EnumValues)
				{
					writer.WriteStartElement("EnumValue");
					WriteEnumValue(writer, enumValue);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}

			// DefaultValue uses the same value encoding as entity properties, so it can hold a
			// scalar or a collection.
			if (propertyMetadata.DefaultValue != null)
			{
				writer.WriteStartElement("DefaultValue");
				WritePropertyValue(writer, propertyMetadata.DefaultValue);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// typeId and typeExtensionId come from the enclosing element and, together with the Name
		/// attribute, form the property's identity.
		/// </summary>
		private PropertyMetadata ReadPropertyMetadata(XmlReader reader, Guid typeId, Guid? typeExtensionId)
		{
			reader.MoveToContent();

			string propertyName = reader.GetAttribute("Name");
			PropertyMetadata propertyMetadata = new PropertyMetadata(new PropertyId(typeId, typeExtensionId, propertyName));

			propertyMetadata.PropertyType = TypeFromString(reader.GetAttribute("Type"));
			propertyMetadata.Dimension = reader.ReadOptionalAttribute("Dimension", a => (Dimension?)Enum.Parse(typeof(Dimension), a));
			propertyMetadata.IsEnum = reader.ReadOptionalAttribute("IsEnum", a => bool.Parse(a), false);
			propertyMetadata.IsOptional = reader.ReadOptionalAttribute("IsOptional", a => bool.Parse(a), false);
			propertyMetadata.IsCollection = reader.ReadOptionalAttribute("IsCollection", a => bool.Parse(a), false);
			propertyMetadata.IsSet = reader.ReadOptionalAttribute("IsSet", a => bool.Parse(a), false);
			propertyMetadata.IsReadOnly = reader.ReadOptionalAttribute("IsReadOnly", a => bool.Parse(a), false);
			propertyMetadata.AllowFreeText = reader.ReadOptionalAttribute("AllowFreeText", a => bool.Parse(a), false);
			propertyMetadata.ExtensibleTypeId = reader.ReadOptionalAttribute("ExtensibleTypeId", a => (Guid?)Guid.Parse(a));
			propertyMetadata.DefaultOrdering = reader.ReadOptionalAttribute("DefaultOrdering", a => int.Parse(a), 0);

			// When no Dimension attribute is present, the dimension is inferred from the property
			// type's registration, first as a dimension descriptor and then as a unit. It must be
			// known before the children are read, because the Range bounds are parsed using it.
			if (propertyMetadata.Dimension == null)
			{
				IDimDescriptor dim;
				if (DimUnitRepository.DescriptorsByType.TryGetValue(propertyMetadata.PropertyType, out dim))
				{
					propertyMetadata.Dimension = dim.Dimension;
				}
				else
				{
					IDimUnit unit;
					if (DimUnitRepository.UnitsByType.TryGetValue(propertyMetadata.PropertyType, out unit))
					{
						propertyMetadata.Dimension = unit.Dimension;
					}
				}
			}

			reader.ReadChildElements(delegate
			{
				switch (reader.LocalName)
				{
					case "DisplayName":
						propertyMetadata.DisplayName = LString.FromXml(reader);
						break;
					case "Description":
						propertyMetadata.Description = LString.FromXml(reader);
						break;
					case "Range":
						{
							// Range bounds are parsed against the known dimension when there is
							// one; otherwise DimValue.Parse has to work the dimension out from the
							// text.
							if (propertyMetadata.Dimension != null)
							{
								propertyMetadata.MinValue = reader.ReadOptionalAttribute("Min", a => (DimValue?)DimValue.Parse(a, propertyMetadata.Dimension.Value));
								propertyMetadata.MaxValue = reader.ReadOptionalAttribute("Max", a => (DimValue?)DimValue.Parse(a, propertyMetadata.Dimension.Value));
							}
							else
							{
								propertyMetadata.MinValue = reader.ReadOptionalAttribute("Min", a => (DimValue?)DimValue.Parse(a));
								propertyMetadata.MaxValue = reader.ReadOptionalAttribute("Max", a => (DimValue?)DimValue.Parse(a));
							}
							// Range carries only attributes, so the whole element is skipped to
							// move the reader past it.
							reader.Skip();
						}
						break;
					case "DimUnitPreferences":
						// Passing true allows a non-public parameterless constructor. ReadXml then
						// fills the new instance from the element.
						propertyMetadata.DimUnitPreferences = (DimUnitPreferences)Activator.CreateInstance(typeof(DimUnitPreferences), true);
						propertyMetadata.DimUnitPreferences.ReadXml(reader);
						break;
					case "EnumValues":
						{
							reader.ReadChildElements(delegate
							{
								if (reader.LocalName == "EnumValue") propertyMetadata.EnumValues.Add(ReadEnumValue(reader));
								else reader.Skip();
							});
						}
						break;
					case "DefaultValue":
						propertyMetadata.DefaultValue = ReadPropertyValue(reader);
						break;
					default:
						reader.Skip();
						break;
				}
			});

			return propertyMetadata;
		}

		// EnumValue

		private void WriteEnumValue(XmlWriter writer, EnumValue enumValue)
		{
			// DefaultOrdering is left out when it is zero. The Value element is always written,
			// even when the value itself is null.
			if (enumValue.DefaultOrdering != 0)
				writer.WriteAttributeString("DefaultOrdering", enumValue.DefaultOrdering.ToString());

			if (enumValue.DisplayName != null)
			{
				writer.WriteStartElement("DisplayName");
				enumValue.DisplayName.WriteXml(writer);
				writer.WriteEndElement();
			}

			if (enumValue.Description != null)
			{
				writer.WriteStartElement("Description");
				enumValue.Description.WriteXml(writer);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("Value");
			WritePropertyValue(writer, enumValue.Value);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The counterpart of WriteEnumValue. A missing Value child leaves enumValue.Value unset.
		/// </summary>
		private EnumValue ReadEnumValue(XmlReader reader)
		{
			reader.MoveToContent();

			EnumValue enumValue = new EnumValue();
			enumValue.DefaultOrdering = reader.ReadOptionalAttribute("DefaultOrdering", a => int.Parse(a), 0);

			reader.ReadChildElements(delegate
			{
				switch (reader.LocalName)
				{
					case "DisplayName":
						enumValue.DisplayName = LString.FromXml(reader);
						break;
					case "Description":
						enumValue.Description = LString.FromXml(reader);
						break;
					case "Value":
						enumValue.Value = ReadPropertyValue(reader);
						break;
					default:
						reader.Skip();
						break;
				}
			});

			return enumValue;
		}

		// Entity

		private void WriteEntity(XmlWriter writer, Entity entity)
		{
			writer.WriteAttributeString("Id", entity.Id.ToString());
			writer.WriteAttributeString("TypeId", entity.TypeId.ToString());
			writer.WriteAttributeString("RevisionId", entity.RevisionId.ToString());
			// The "o" round-trip format keeps full precision and the DateTimeKind information.
			writer.WriteAttributeString("RevisionDate", entity.RevisionDate.ToString("o"));

			foreach (KeyValuePair<string, object> property in entity.Properties)
			{
				writer.WriteStartElement("Property");
				writer.WriteAttributeString("Name", property.Key);
				WritePropertyValue(writer, property.Value);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Returns a raw record rather than an Entity. Id and TypeId are required, and the property
		/// values are decoded immediately but attached to an Entity only in AfterDeserialization.
		/// </summary>
		private RawEntity ReadEntity(XmlReader reader)
		{
			reader.MoveToContent();

			RawEntity rawEntity = new RawEntity();
			rawEntity.Id = Guid.Parse(reader.GetAttribute("Id"));
			rawEntity.TypeId = Guid.Parse(reader.GetAttribute("TypeId"));
			// A missing revision is given a fresh random RevisionId and the current UTC time, so
			// reading the same file twice produces different revisions.
			rawEntity.RevisionId = reader.ReadOptionalAttribute("RevisionId", a => Guid.Parse(a), Guid.NewGuid());
			rawEntity.RevisionDate = reader.ReadOptionalAttribute("RevisionDate", a => DateTime.Parse(a), DateTime.UtcNow);

			reader.ReadChildElements(delegate
			{
				switch (reader.LocalName)
				{
					case "Property":
					{
						RawPropertyValue rawPropertyValue = new RawPropertyValue();
						// The Name attribute must be read before ReadPropertyValue consumes the
						// element.
						rawPropertyValue.PropertyName = reader.GetAttribute("Name");
						rawPropertyValue.Value = ReadPropertyValue(reader);
						rawEntity.RawProperties.Add(rawPropertyValue);
						break;
					}
					default:
						reader.Skip();
						break;
				}
			});

			return rawEntity;
		}

		// EntityExtension

		private void WriteEntityExtension(XmlWriter writer, EntityExtension entityExtension)
		{
			// The composite Id is written as two separate attributes, EntityId and
			// TypeExtensionId.
			writer.WriteAttributeString("EntityId", entityExtension.Id.EntityId.ToString());
			writer.WriteAttributeString("TypeExtensionId", entityExtension.Id.TypeExtensionId.ToString());
			writer.WriteAttributeString("RevisionId", entityExtension.RevisionId.ToString());
			writer.WriteAttributeString("RevisionDate", entityExtension.RevisionDate.ToString("o"));

			foreach (KeyValuePair<string, object> property in entityExtension.Properties)
			{
				writer.WriteStartElement("Property");
				writer.WriteAttributeString("Name", property.Key);
				WritePropertyValue(writer, property.Value);
				writer.WriteEndElement();
			}
		}

		private RawEntityExtension ReadEntityExtension(XmlReader reader)
		{
			reader.MoveToContent();

			RawEntityExtension rawEntityExtension = new RawEntityExtension();
			Guid entityId = Guid.Parse(reader.GetAttribute("EntityId"));
			Guid typeExtensionId = Guid.Parse(reader.GetAttribute("TypeExtensionId"));
			// The two attributes are joined again into the composite key that AfterDeserialization
			// passes to EntityExtension.
			rawEntityExtension.Id = new EntityExtensionId(entityId, typeExtensionId);
			rawEntityExtension.RevisionId = reader.ReadOptionalAttribute("RevisionId", a => Guid.Parse(a), Guid.NewGuid());
			rawEntityExtension.RevisionDate = reader.ReadOptionalAttribute("RevisionDate", a => DateTime.Parse(a), DateTime.UtcNow);

			reader.ReadChildElements(delegate
			{
				switch (reader.LocalName)
				{
					case "Property":
					{
						RawPropertyValue rawPropertyValue = new RawPropertyValue();
						rawPropertyValue.PropertyName = reader.GetAttribute("Name");
						rawPropertyValue.Value = ReadPropertyValue(reader);
						rawEntityExtension.RawProperties.Add(rawPropertyValue);
						break;
					}
					default:
						reader.Skip();
						break;
				}
			});

			return rawEntityExtension;
		}

		#region Read & Write helpers

		/// <summary>
		/// Treats any IEnumerable other than string as a collection. Strings are excluded because
		/// they enumerate as characters.
		/// </summary>
		private void WritePropertyValue(XmlWriter writer, object propertyValue)
		{
			if (!(propertyValue is string) && propertyValue is IEnumerable)
			{
				Type[] instanceInterfaces = propertyValue.GetType().GetInterfaces();
				Type itemType = typeof(object);
				bool isSet = false;

				// The item type comes from the IEnumerable<T> interface (if more than one is
				// implemented, the last one found wins) and falls back to object. An ISet<T>
				// interface marks the value as a set.
				foreach (Type instanceInterface in instanceInterfaces)
				{
					if (instanceInterface.IsGenericType && instanceInterface.GetGenericTypeDefinition() == typeof(IEnumerable<>))
					{
						itemType = instanceInterface.GenericTypeArguments[0];
					}
					if (instanceInterface.IsGenericType && instanceInterface.GetGenericTypeDefinition() == typeof(ISet<>))
					{
						isSet = true;
					}
				}

				// Example: a List<int> holding 1 and 2 is written as ItemType="Int32" with two
				// Item elements. Each item leaves out its own Type attribute because its runtime
				// type matches itemType.
				writer.WriteAttributeString("ItemType", TypeToString(itemType));
				if (isSet)
					writer.WriteAttributeString("IsSet", isSet.ToString());

				foreach (object item in (IEnumerable)propertyValue)
				{
					writer.WriteStartElement("Item");
					WriteScalarPropertyValue(writer, item, itemType);
					writer.WriteEndElement();
				}
			}
			else
			{
				WriteScalarPropertyValue(writer, propertyValue);
			}
		}

		/// <summary>
		/// When an ItemType attribute is present, the value is read as a collection; otherwise it
		/// is read as a single scalar.
		/// </summary>
		private object ReadPropertyValue(XmlReader reader)
		{
			Type itemType = reader.ReadOptionalAttribute("ItemType", a => TypeFromString(a), null);
			if (itemType != null)
			{
				bool isSet = reader.ReadOptionalAttribute("IsSet", a => bool.Parse(a), false);
				// Collections come back as HashSet<T> when IsSet was written and as List<T>
				// otherwise, regardless of the concrete collection type that was saved.
				Type collectionType = isSet ? typeof(HashSet<>).MakeGenericType(itemType) : typeof(List<>).MakeGenericType(itemType);
				object collection = Activator.CreateInstance(collectionType);

				// Add is found by reflection because the element type is known only at run time.
				MethodInfo addMethod = collectionType.GetMethod("Add", new[] { itemType });

				reader.ReadChildElements(delegate
				{
					if (reader.LocalName == "Item")
					{
						// The Item element may have no Type attribute, in which case itemType
						// serves as the value's type.
						object item = ReadScalarPropertyValue(reader, itemType);
						addMethod.Invoke(collection, new[] { item });
					}
					else
					{
						reader.Skip();
					}
				});

				return collection;
			}

			return ReadScalarPropertyValue(reader);
		}

		/// <summary>
		/// Picks the first encoding that fits, in this order: string, primitive or enum,
		/// dimensional value, a two-way TypeConverter, a static Parse(string) method, and then
		/// embedded serializers. omitTypeMetadata suppresses the Type attribute when the reader
		/// will already know the type from the collection's ItemType.
		/// </summary>
		private void WriteScalarPropertyValue(XmlWriter writer, object propertyValue, Type omitTypeMetadata = null)
		{
			// A null value writes nothing. On read, an element with no Type attribute and no known
			// item type comes back as null.
			if (propertyValue == null) return;

			Type actualType = propertyValue.GetType();

			if (actualType.IsGenericType && actualType.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				actualType = Nullable.GetUnderlyingType(actualType);
				propertyValue = Convert.ChangeType(propertyValue, actualType);
			}

			if (actualType != omitTypeMetadata)
			{
				writer.WriteAttributeString("Type", TypeToString(actualType));
			}


			// Strings, primitives, dimensional values, converter-based values and Parse-based
			// values carry no SerializationMethod attribute. The reader relies on the absence of
			// that attribute to select PlainText.
			string s = propertyValue as string;
			if (s != null)
			{
				writer.WriteString(s);
				return;
			}

			// Invariant formatting keeps numbers locale-independent. For example, 1.5 is always
			// written as "1.5". Enums are written by name and read back with Enum.Parse.
			if (actualType.IsPrimitive || actualType.IsEnum)
			{
				writer.WriteString(Convert.ToString(propertyValue, CultureInfo.InvariantCulture));
				return;
			}

			IDimValue dimvalue = propertyValue as IDimValue;
			if (dimvalue != null)
			{
				// The dimension is recorded only for the general DimValue type; a unit-specific
				// type implies its own dimension through TypeToString.
				if (actualType == typeof(DimValue))
				{
					writer.WriteAttributeString("Dimension", dimvalue.DimUnit.Dimension.ToString());
				}
				writer.WriteString(((IFormattable)dimvalue).ToString(null, CultureInfo.InvariantCulture));
				return;
			}

			// A converter is used only when it works in both directions, so
			// ReadScalarPropertyValue can turn the text back into a value. For example, a DateTime
			// is written through its converter in invariant form.
			TypeConverter converter = TypeDescriptor.GetConverter(propertyValue);
			if (converter != null && converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
			{
				writer.WriteString(converter.ConvertToInvariantString(propertyValue));
				return;
			}

			// A static Parse(string) method is enough for the reader, which calls it by
			// reflection.
			if (actualType.GetMethod("Parse", new[] { typeof(string) }) != null)
			{
				writer.WriteString(Convert.ToString(propertyValue, CultureInfo.InvariantCulture));
				return;
			}

			// Collects the failure of each serializer attempt so the final exception reports all
			// of them.
			List<Exception> errors = new List<Exception>();

			try
			{
				DataContractSerializer cereal = new DataContractSerializer(actualType);

				using (MemoryStream stream = new MemoryStream())
				{
					cereal.WriteObject(stream, propertyValue);
					stream.Position = 0;

					using (XmlReader sourceReader = XmlReader.Create(stream))
					{
						sourceReader.MoveToContent();
						// The SerializationMethod attribute is written only after WriteObject has
						// succeeded in memory. A failed attempt therefore leaves nothing in the
						// output, and the next fallback starts clean.
						writer.WriteAttributeString("SerializationMethod", PropertyValueSerializationMethod.DataContractSerializer.ToString());
						// The serializer's root element is copied as a child of the value element.
						// ReadScalarPropertyValue steps into the value element to reach it.
						writer.WriteNode(sourceReader, false);
					}
				}

				return;
			}
			catch (Exception ex)
			{
				errors.Add(ex);
			}

			try
			{
				XmlSerializer xser = new XmlSerializer(actualType);

				using (MemoryStream stream = new MemoryStream())
				{
					xser.Serialize(stream, propertyValue);
					stream.Position = 0;

					using (XmlReader sourceReader = XmlReader.Create(stream))
					{
						sourceReader.MoveToContent();
						writer.WriteAttributeString("SerializationMethod", PropertyValueSerializationMethod.XmlSerializer.ToString());
						writer.WriteNode(sourceReader, false);
					}
				}

				return;
			}
			catch (Exception ex)
			{
				errors.Add(ex);
			}

			try
			{
				BinaryFormatter formatter = new BinaryFormatter();

				using (MemoryStream stream = new MemoryStream())
				{
					formatter.Serialize(stream, propertyValue);
					writer.WriteAttributeString("SerializationMethod", PropertyValueSerializationMethod.BinaryFormatter.ToString());
					writer.WriteString(Convert.ToBase64String(stream.ToArray()));
				}
				return;
			}
			catch (Exception ex)
			{
				errors.Add(ex);
			}

			// Reached only when every strategy has thrown; the inner AggregateException holds each
			// collected error.
			throw new SerializationException(string.Format("Can not serialize value of type {0}", actualType), new AggregateException(errors));
		}

		/// <summary>
		/// valueType is the collection's item type and is used when the element has no Type
		/// attribute of its own. When neither is available, the element is skipped and null is
		/// returned, which mirrors how WriteScalarPropertyValue handles null.
		/// </summary>
		private object ReadScalarPropertyValue(XmlReader reader, Type valueType = null)
		{
			string typeName = reader.GetAttribute("Type");
			if (typeName == null && valueType == null)
			{
				reader.Skip();
				return null;
			}
			Type propertyType = typeName != null ? TypeFromString(typeName) : valueType;
			// Dimension is present only for DimValue values written by WriteScalarPropertyValue.
			PropertyValueSerializationMethod serializationMethod = reader.ReadOptionalAttribute("SerializationMethod", a => (PropertyValueSerializationMethod)Enum.Parse(typeof(PropertyValueSerializationMethod), a));
			Dimension? dimension = reader.ReadOptionalAttribute("Dimension", a => (Dimension?)Enum.Parse(typeof(Dimension), a));

			object propertyValue;

			switch (serializationMethod)
			{
				case PropertyValueSerializationMethod.PlainText:
					// Reads the element's text and leaves the reader past its end tag.
					string text = reader.ReadElementContentAsString();
					try
					{
						if (propertyType.IsEnum)
						{
							propertyValue = Enum.Parse(propertyType, text);
						}
						else if (propertyType.IsPrimitive)
						{
							// Parses with the invariant culture, matching the way the writer
							// formatted the value.
							propertyValue = Convert.ChangeType(text, propertyType, CultureInfo.InvariantCulture);
						}
						else if (propertyType == typeof(DimValue))
						{
							if (dimension != null)
							{
								propertyValue = DimValue.Parse(text, dimension.Value);
							}
							else
							{
								propertyValue = DimValue.Parse(text);
							}
						}
						else
						{
							// Tried before Parse, following the writer's order. Example:
							// "DateTime" resolves to System.DateTime, whose converter parses the
							// invariant text.
							TypeConverter converter = TypeDescriptor.GetConverter(propertyType);
							if (converter != null && converter.CanConvertFrom(typeof(string)))
							{
								propertyValue = converter.ConvertFromInvariantString(text);
							}
							else
							{
								// Reached for types written through their Parse(string) method.
								MethodInfo parse = propertyType.GetMethod("Parse", new[] { typeof(string) });
								propertyValue = parse.Invoke(null, new object[] { text });
							}
						}
					}
					catch
					{
						// A value whose type cannot parse the text is returned as the raw string
						// instead of failing the whole read.
						propertyValue = text;
					}
					break;

				case PropertyValueSerializationMethod.DataContractSerializer:

					// Steps inside the value element so the serializer sees its own root element.
					reader.ReadStartElement();
					reader.MoveToContent();

					DataContractSerializer cereal = new DataContractSerializer(propertyType);
					propertyValue = cereal.ReadObject(reader);

					reader.MoveToContent();
					// Closes the enclosing value element after the embedded object has been read.
					reader.ReadEndElement();
					break;

				case PropertyValueSerializationMethod.XmlSerializer:

					reader.ReadStartElement();
					reader.MoveToContent();

					XmlSerializer xser = new XmlSerializer(propertyType);
					propertyValue = xser.Deserialize(reader);

					reader.MoveToContent();
					reader.ReadEndElement();
					break;

				case PropertyValueSerializationMethod.BinaryFormatter:

					using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(reader.ReadElementContentAsString())))
					{
						BinaryFormatter formatter = new BinaryFormatter();
						formatter.Binder = new SerializationHelper.PropertyTypeBinder(propertyType);
						propertyValue = formatter.Deserialize(stream);
					}
					break;

				default:
					throw new Exception(string.Format("Unknown serialization method: {0}", serializationMethod));
			}

			return propertyValue;
		}

		/// <summary>
		/// Produces the short tags that TypeFromString maps back to types. Non-enum types with a
		/// TypeCode become that code's name (for example Int32, String or DateTime). DimValue,
		/// registered dimension descriptor and unit types, and EntityReference use their simple
		/// Name. Other mscorlib types use their full name, and all remaining types use their
		/// assembly-qualified name.
		/// </summary>
		private string TypeToString(Type type)
		{
			TypeCode typeCode = Type.GetTypeCode(type);

			// Enums are excluded because their TypeCode is the underlying integer type, which
			// would lose the enum type. They fall through to a full or assembly-qualified name
			// instead.
			if (!type.IsEnum && typeCode != TypeCode.Object && typeCode != TypeCode.Empty)
				return Enum.GetName(typeof(TypeCode), typeCode);

			if (type == typeof(DimValue) || DimUnitRepository.DescriptorsByType.ContainsKey(type) || DimUnitRepository.UnitsByType.ContainsKey(type))
			{
				return type.Name;
			}

			if (type == typeof(EntityReference))
			{
				return type.Name;
			}

			// Type.GetType can resolve mscorlib types from the full name alone; types in other
			// assemblies need the assembly part.
			if (type.Assembly.FullName.StartsWith("mscorlib"))
			{
				return type.FullName;
			}
			else
			{
				return type.AssemblyQualifiedName;
			}
		}

		/// <summary>
		/// The reverse of TypeToString. A TypeCode name maps to the matching System type;
		/// "DimValue" and "EntityReference" map directly; other names are matched by simple Name
		/// against the registered dimension types, descriptors first and then units, taking the
		/// first match. Anything left goes to Type.GetType, and the method throws when nothing
		/// resolves.
		/// </summary>
		private Type TypeFromString(string typeName)
		{
			TypeCode typeCode;
			// Example: "Int32" parses as TypeCode.Int32 and resolves to System.Int32, while a full
			// name such as "System.Guid" does not parse as a TypeCode and falls through to the
			// later checks.
			if (Enum.TryParse(typeName, out typeCode) && typeCode != TypeCode.Object && typeCode != TypeCode.Empty)
				return Type.GetType("System." + Enum.GetName(typeof(TypeCode), typeCode));

			if (typeName == "DimValue")
				return typeof(DimValue);

			if (typeName == "EntityReference")
				return typeof(EntityReference);

			Type dimDescriptorType = DimUnitRepository.DescriptorsByType.Keys.Where(x => x.Name == typeName).FirstOrDefault();
			if (dimDescriptorType != null)
				return dimDescriptorType;

			Type dimUnitType = DimUnitRepository.UnitsByType.Keys.Where(x => x.Name == typeName).FirstOrDefault();
			if (dimUnitType != null)
				return dimUnitType;

			Type type = Type.GetType(typeName);
			if (type == null) throw new Exception("Can not resolve property type (" + typeName + ")");
			return type;
		}

		#endregion

		#region Deserialization

		/// <summary>
		/// Builds the Entity and EntityExtension objects from the raw records in the order they
		/// were read, copies their properties by name and adds them to the context.
		/// </summary>
		private void AfterDeserialization(DeserialzationContext deserializationContext)
		{
			foreach (RawEntity rawEntity in deserializationContext.RawEntities)
			{
				Entity entity = new Entity(rawEntity.Id);
				entity.TypeId = rawEntity.TypeId;
				entity.RevisionId = rawEntity.RevisionId;
				entity.RevisionDate = rawEntity.RevisionDate;

				foreach (RawPropertyValue raw in rawEntity.RawProperties)
				{
					entity.Properties.Add(raw.PropertyName, raw.Value);
				}

				deserializationContext.DataContext.Entities.Add(entity);
			}

			foreach (RawEntityExtension rawEntityExtension in deserializationContext.RawEntityExtensions)
			{
				EntityExtension entityExtension = new EntityExtension(rawEntityExtension.Id);
				entityExtension.RevisionId = rawEntityExtension.RevisionId;
				entityExtension.RevisionDate = rawEntityExtension.RevisionDate;

				foreach (RawPropertyValue raw in rawEntityExtension.RawProperties)
				{
					entityExtension.Properties.Add(raw.PropertyName, raw.Value);
				}

				deserializationContext.DataContext.EntityExtensions.Add(entityExtension);
			}
		}

		#endregion
	}

}

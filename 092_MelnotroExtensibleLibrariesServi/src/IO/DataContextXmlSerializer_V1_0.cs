/*
 * Reads an XML document whose root element is ExtensibleLibrary into a DataContext; writing is not
 * supported. CanDeserialize and Deserialize run the same root-name and SerializerVersion checks,
 * and Deserialize then hands the reader to ReadDataContext. ReadDataContext empties the context's
 * collections, reads library attributes and walks the Types, TypeExtensions and Entities sections,
 * delegating each element to a dedicated Read method. Entities are first gathered as raw records
 * in a DeserialzationContext and only turned into Entity objects by AfterDeserialization once the
 * whole document has been read. Property metadata parsing relies on string-to-type, dimension and
 * unit-system lookup helpers.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Data.Dimensional.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Melnotro.ExtensibleLibraries.Service.IO
{
	/// <summary>
	/// Reader-only serializer: CanSerialize always answers false and Serialize throws, so a caller
	/// must pick another serializer for writing.
	/// </summary>
	internal sealed class DataContextXmlSerializer_V1_0 : IDataContextSerializer
    {
        /// <summary>
        /// Version and MinReaderVersion are equal here, so the version checks below reject only
        /// documents older than 1.0.0.0.
        /// </summary>
        public Version Version { get; } = new Version("1.0.0.0");
        public Version MinReaderVersion { get; } = new Version("1.0.0.0");

        public bool CanSerialize(DataContext dataContext)
        {
            return false;
        }

        /// <summary>
        /// Probes the stream without throwing: any exception during the probe, such as malformed
        /// XML or an unparsable version, yields false. The reader consumes data from the stream's
        /// current position, so a caller that probes and then deserializes the same stream must
        /// reposition it first.
        /// </summary>
        public bool CanDeserialize(Stream stream)
        {
            try
            {
                using (XmlReader xmlReader = XmlReader.Create(stream))
                {
                    xmlReader.MoveToContent();

                    if (xmlReader.LocalName != "ExtensibleLibrary")
                        return false;
                    
                    // A missing SerializerVersion attribute counts as 1.0.0.0.
                    var serializerVersion = xmlReader.ReadOptionalAttribute("SerializerVersion", 
                        a => Version.Parse(a), new Version("1.0.0.0"));

                    if (Version != serializerVersion)
                    {
                        if (serializerVersion < MinReaderVersion)
                            return false;
                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public void Serialize(Stream stream, DataContext dataContext)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unlike CanDeserialize, exceptions are not caught here; a bad root name or too-old
        /// version returns false, but malformed content inside the document propagates to the
        /// caller.
        /// </summary>
        public bool Deserialize(Stream stream, DataContext dataContext)
        {
            using (XmlReader xmlReader = XmlReader.Create(stream))
            {
                xmlReader.MoveToContent();
                if (xmlReader.LocalName != "ExtensibleLibrary")
                    return false;

                var serializerVersion = xmlReader.ReadOptionalAttribute("SerializerVersion",
                    a => Version.Parse(a), new Version("1.0.0.0"));

                if (Version != serializerVersion)
                {
                    if (serializerVersion < MinReaderVersion)
                        return false;
                }

                ReadDataContext(xmlReader, dataContext);

                return true;
            }
        }

        /// <summary>
        /// Replaces rather than merges: the four collections are cleared before anything is read,
        /// so if parsing throws partway the context is left holding only what was read up to that
        /// point. EntityExtensions is cleared but not refilled by this reader.
        /// </summary>
        private void ReadDataContext(XmlReader reader, DataContext datacontext)
        {
            datacontext.Types.Clear();
            datacontext.TypeExtensions.Clear();
            datacontext.Entities.Clear();
            datacontext.EntityExtensions.Clear();

            // Holds raw entities until the document is fully read; AfterDeserialization converts
            // them afterwards.
            DeserialzationContext deserializationContext = new DeserialzationContext(datacontext);

            // When the LibraryId attribute is absent, a fresh Guid is generated, so two reads of
            // the same file without the attribute give different ids.
            datacontext.LibraryId = reader.ReadOptionalAttribute("LibraryId",
                a => Guid.Parse(a), Guid.NewGuid());
            datacontext.Version = reader.ReadOptionalAttribute("Version",
                a => Version.Parse(a), new Version("1.0.0.0"));

            // Every branch of this callback consumes the current element, by a nested read or by
            // Skip, so reading resumes at the next sibling; unknown sections are skipped rather
            // than rejected.
            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Types":
                        {
                            reader.ReadChildElements(() =>
                            {
                                if (reader.LocalName == "Type")
                                {
                                    datacontext.Types.Add(ReadTypeMetadata(reader));
                                }
                                else
                                {
                                    reader.Skip();
                                }
                            });
                        }
                        break;
                    case "TypeExtensions":
                        {
                            reader.ReadChildElements(() =>
                            {
                                if (reader.LocalName == "TypeExtension")
                                {
                                    datacontext.TypeExtensions.Add(ReadTypeExtensionMetadata(reader));                                 
                                }
                                else
                                {
                                    reader.Skip();
                                }
                            });
                        }
                        break;
                    case "Entities":
                        {
                            reader.ReadChildElements(() =>
                            {
                                if (reader.LocalName == "Entity")
                                {
                                    deserializationContext.RawEntities.Add(ReadEntity(reader));
                                }
                                else
                                {
                                    reader.Skip();
                                }
                            });
                        }
                        break;
                    default:
                        reader.Skip(); //unexpected element in inventory
                        break;
                }
            });

            AfterDeserialization(deserializationContext);
        }

        /// <summary>
        /// Builds one TypeMetadata from a Type element; id is required, and a missing or malformed
        /// id makes Guid.Parse throw.
        /// </summary>
        private TypeMetadata ReadTypeMetadata(XmlReader reader)
        {
            reader.MoveToContent();

            var typeId = Guid.Parse(reader.GetAttribute("id"));
            TypeMetadata typeMetadata = new TypeMetadata(typeId)
            {
                BaseTypeId = reader.ReadOptionalAttribute<Guid>("baseTypeId", a => Guid.Parse(a)),
                IsAbstract = reader.ReadOptionalAttribute("abstract", a => bool.Parse(a), false),
                TypeName = reader.GetAttribute("name"),
                DefaultOrdering = reader.ReadOptionalAttribute("defaultOrdering", a => int.Parse(a), 0)
            };

            // The parser lambda fills ShortDisplayNameProperties as a side effect and its bool
            // result is discarded. Names are split on commas without trimming, so "Name,Code"
            // gives "Name" and "Code", while "Name, Code" gives "Name" and " Code".
            reader.ReadOptionalAttribute("entityShortDisplayNameProperties", a =>
            {
                a.Split(',').ForEach(p => typeMetadata.ShortDisplayNameProperties.Add(p));

                return true;
            }, false);

            // Same splitting rule as above, feeding DisplayNameProperties.
            reader.ReadOptionalAttribute("entityDisplayNameProperties", a =>
            {
                a.Split(',').ForEach(p => typeMetadata.DisplayNameProperties.Add(p));

                return true;
            }, false);

            // DisplayName and Description are read as localized strings through LString.FromXml;
            // properties of a base type are created with a null extension id.
            reader.ReadChildElements(() =>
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
                            reader.ReadChildElements(() =>
                            {
                                if (reader.LocalName == "Property")
                                {
                                    typeMetadata.Properties.Add(ReadPropertyMetadata(reader, typeMetadata.Id, null));
                                }
                                else
                                {
                                    reader.Skip();
                                }
                            });
                        }
                        break;
                    default:
                        reader.Skip(); //unexpected element in inventory
                        break;
                }
            });

            return typeMetadata;
        }

        /// <summary>
        /// Both id and extendedTypeId are required attributes; either missing or malformed makes
        /// Guid.Parse throw.
        /// </summary>
        private TypeExtensionMetadata ReadTypeExtensionMetadata(XmlReader reader)
        {
            reader.MoveToContent();

            var typeId = Guid.Parse(reader.GetAttribute("id"));

            TypeExtensionMetadata typeExtensionMetadata = new TypeExtensionMetadata(typeId)
            {
                ExtendedTypeId = Guid.Parse(reader.GetAttribute("extendedTypeId"))
            };

            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Properties":
                        {
                            reader.ReadChildElements(() =>
                            {
                                if (reader.LocalName == "Property")
                                {
                                    // Extension properties are keyed by the extended type's id
                                    // plus this extension's own id, which keeps them apart from
                                    // the extended type's own properties of the same name.
                                    typeExtensionMetadata.Properties.Add(ReadPropertyMetadata(
                                        reader, typeExtensionMetadata.ExtendedTypeId, typeExtensionMetadata.Id));
                                }
                                else
                                {
                                    reader.Skip();
                                }
                            });
                        }
                        break;
                    default:
                        reader.Skip(); //unexpected element
                        break;
                }
            });

            return typeExtensionMetadata;
        }

        /// <summary>
        /// Builds one PropertyMetadata; its identity combines typeId, the optional extension id and
        /// the name attribute.
        /// </summary>
        private PropertyMetadata ReadPropertyMetadata(XmlReader reader, Guid typeId, Guid? typeExtensionId)
        {
            reader.MoveToContent();
            var propertyId = new Melnotro.ExtensibleLibraries.PropertyId(typeId, typeExtensionId, reader.GetAttribute("name"));

            PropertyMetadata propertyMetadata = new PropertyMetadata(propertyId);

            // The type attribute is required: TypeFromString throws when it cannot be resolved.
            propertyMetadata.PropertyType = TypeFromString(reader.GetAttribute("type"));

            // The unitType attribute sets the dimension; when it is absent Dimension stays null,
            // which changes how Range and Display values are parsed below.
            propertyMetadata.Dimension = reader.ReadOptionalAttribute("unitType",a=>(Dimension?)DimensionFromString(a));
            propertyMetadata.IsOptional = reader.ReadOptionalAttribute("optional", a => bool.Parse(a), false);
            propertyMetadata.IsReadOnly = reader.ReadOptionalAttribute("readOnly", a => bool.Parse(a), false);
            propertyMetadata.AllowFreeText = reader.ReadOptionalAttribute("allowFreeText", a => bool.Parse(a), false);

            propertyMetadata.ExtensibleTypeId = reader.ReadOptionalAttribute("extensibleTypeId",
                a => (Guid?)Guid.Parse(a));

            propertyMetadata.DefaultOrdering = reader.ReadOptionalAttribute("defaultOrdering", a => int.Parse(a), 0);

            // Display entries are collected here and only turned into unit preferences after all
            // child elements have been read, when the dimension is known.
            var unitDispalayConversions = new List<UnitDisplayConversion>();

            reader.ReadChildElements(() =>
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
                            // With a dimension, min and max are parsed against it; without one,
                            // DimValue.Parse gets only the text.
                            if (propertyMetadata.Dimension != null)
                            {
                                propertyMetadata.MinValue = reader.ReadOptionalAttribute("min", a => (DimValue?)DimValue.Parse(a, (Dimension)propertyMetadata.Dimension));
                                propertyMetadata.MaxValue = reader.ReadOptionalAttribute("max", a => (DimValue?)DimValue.Parse(a, (Dimension)propertyMetadata.Dimension));
                            }
                            else
                            {
                                propertyMetadata.MinValue = reader.ReadOptionalAttribute("min", a => (DimValue?)DimValue.Parse(a));
                                propertyMetadata.MaxValue = reader.ReadOptionalAttribute("max", a => (DimValue?)DimValue.Parse(a));
                            }
                        }
                        // Range data lives in attributes, so the element is skipped afterwards to
                        // move the reader past it.
                        reader.Skip();
                        break;
                    case "Display":
                        {
                            var udc = new UnitDisplayConversion();

                            // The system attribute is required; a missing or unknown value makes
                            // UnitSystemFromString throw.
                            udc.System = UnitSystemFromString(reader.GetAttribute("system"));
                            var precision = reader.GetAttribute("precision");
                            if (!string.IsNullOrEmpty(precision))
                            {
                                if (propertyMetadata.Dimension != null)
                                {
                                    udc.Precision = DimValue.Parse(precision, propertyMetadata.Dimension.Value);
                                }
                                else
                                {
                                    udc.Precision = DimValue.Parse(precision);
                                }
                            }
                            // A missing omitDesignator counts as false; the comparison ignores
                            // case, so "True" and "TRUE" also count.
                            udc.OmitDesignator = (reader.GetAttribute("omitDesignator") ?? string.Empty).ToLower() == "true";
                            unitDispalayConversions.Add(udc);
                        }
                        reader.Skip();
                        break;
                    default:
                        reader.Skip(); //unexpected element in inventory
                        break;
                }
            });

            // Display entries of a property without a dimension are read but discarded, leaving
            // DimUnitPreferences unset.
            if (propertyMetadata.Dimension != null)
            {
                propertyMetadata.DimUnitPreferences =
                    UnitDisplayConversionsToDimUnitPreferences(unitDispalayConversions, propertyMetadata.Dimension.Value);
            }

            return propertyMetadata;
        }

        /// <summary>
        /// Reads one Entity element into a RawEntity; id and typeId are required, while a missing
        /// revisionId gets a new Guid and a missing revisionDate gets the current UTC time.
        /// </summary>
        private RawEntity ReadEntity(XmlReader reader)
        {
            reader.MoveToContent();
            RawEntity entity = new RawEntity()
            {
                Id = Guid.Parse(reader.GetAttribute("id")),
                TypeId = Guid.Parse(reader.GetAttribute("typeId")),
                RevisionId = reader.ReadOptionalAttribute("revisionId",a => Guid.Parse(a), Guid.NewGuid()),
                RevisionDate = reader.ReadOptionalAttribute("revisionDate",a=>DateTime.Parse(a),DateTime.UtcNow),
            };

            // Every child element becomes one raw property named by its local name, in document
            // order; values are not checked against the type's property metadata here.
            reader.ReadChildElements(() => {
                RawPropertyValue rpv = new RawPropertyValue();
                rpv.PropertyName = reader.LocalName;

                var value = ReadPropertyValue(reader);
                
                rpv.Value = value;

                entity.RawProperties.Add(rpv);
            });


            return entity;
        }

        /// <summary>
        /// Returns the element's text as a string and advances past it; an element containing child
        /// elements makes ReadElementContentAsString throw.
        /// </summary>
        private object ReadPropertyValue(XmlReader reader)
        {
            var content = reader.ReadElementContentAsString();
            return content;
        }

        /// <summary>
        /// Two format-specific names map to library types; anything else goes to Type.GetType,
        /// which without an assembly-qualified name finds only types in the calling assembly or the
        /// core library, for example "System.Int32". An unresolved name throws.
        /// </summary>
        private Type TypeFromString(string typeName)
        {
            if (typeName == "UnitValue")
                return typeof(Melnotro.Data.Dimensional.DimValue);
            if (typeName == "EntityReference")
                return typeof(Melnotro.ExtensibleLibraries.EntityReference);
            var type = System.Type.GetType(typeName);

            if (type == null)
                throw new Exception("Can't resolve property type (" + typeName + ")");

            return type;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "length" throws just as an unknown name does.
        /// </summary>
        private Dimension DimensionFromString(string s)
        {
            switch (s)
            {
                case "Dimensionless":
                    return Dimension.Dimensionless;
                case "Relative":
                    return Dimension.Relative;
                case "Length":
                    return Dimension.Length;
                case "Mass":
                    return Dimension.Mass;
                case "Time":
                    return Dimension.Time;
                case "Current":
                    return Dimension.Current;
                case "Resistance":
                    return Dimension.Resistance;
                case "Square":
                    return Dimension.Square;
                case "Volume":
                    return Dimension.Volume;
                case "Voltage":
                    return Dimension.Voltage;
                case "PropagationSpeed":
                    return Dimension.PropagationSpeed;
                case "Frequency":
                    return Dimension.Frequency;
                case "Temperature":
                    return Dimension.Temperature;
                default:
                    throw new Exception("Unknown unit type:" + s);
            }
        }
        
        /// <summary>
        /// Both "Invariant" and "Metric" map to UnitSystem.Metric; any other value, including a
        /// missing attribute, throws.
        /// </summary>
        private UnitSystem UnitSystemFromString(string s)
        {
            switch (s)
            {
                case "Invariant":
                    return UnitSystem.Metric;
                case "Metric":
                    return UnitSystem.Metric;
                case "Imperial":
                    return UnitSystem.Imperial;
                default:
                    throw new Exception("Unknown unit system:" + s);
            }
        }

        /// <summary>
        /// Holds one parsed Display element until it is folded into DimUnitPreferences.
        /// </summary>
        private sealed class UnitDisplayConversion
        {
            public UnitSystem System { get; set; }
            public DimValue? Precision { get; set; }
            public bool OmitDesignator { get; set; }
        }

        /// <summary>
        /// Returns null when there are no Display entries, so a property without them keeps no unit
        /// preferences.
        /// </summary>
        private DimUnitPreferences UnitDisplayConversionsToDimUnitPreferences(
            List<UnitDisplayConversion> unitDispalayConversions, Dimension dimension)
        {
            if (unitDispalayConversions == null || unitDispalayConversions.Count == 0)
                return null;

            var dup = new DimUnitPreferences(dimension,true,null,null);

            // Only entries that carry a precision contribute to DisplayPrecisions.
            foreach(var precission in unitDispalayConversions.Where(x=> x.Precision != null))
            {
                dup.DisplayPrecisions.AddOrReplace(precission.Precision.Value);
            }

            // Every UnitSystem value that did not get a display precision receives a fresh
            // automatic precision: for example, if DisplayPrecisions ends up holding only Metric,
            // then Imperial and any other UnitSystem member get a DimUnitAutoPrecision.
            foreach (var system in Enum.GetValues(typeof(UnitSystem)).Cast<UnitSystem>().
                Where(x => !dup.DisplayPrecisions.ContainsKey(x)))
            {
                dup.AutoPrecisions[system] = new DimUnitAutoPrecision();
            }

            // A single entry with omitDesignator set changes the format for the whole preferences
            // object, not just for that entry's unit system.
            if (unitDispalayConversions.Any(x => x.OmitDesignator))
            {
                dup.Format = "ND";
            }

            return dup;
        }

        /// <summary>
        /// Runs after the whole document is read and turns each raw entity into an Entity in
        /// document order, copying the raw property values through unchanged as strings.
        /// </summary>
        private void AfterDeserialization(DeserialzationContext deserializationContext)
        {
            foreach (var rawEntity in deserializationContext.RawEntities)
            {
                Entity entity = new Entity(rawEntity.Id)
                {
                    TypeId = rawEntity.TypeId,
                    RevisionId = rawEntity.RevisionId,
                    RevisionDate = rawEntity.RevisionDate
                };

                foreach (var propertValue in rawEntity.RawProperties)
                {
                    entity.Properties.Add(propertValue.PropertyName, propertValue.Value);
                }

                deserializationContext.DataContext.Entities.Add(entity);
            }
        }
    }
}

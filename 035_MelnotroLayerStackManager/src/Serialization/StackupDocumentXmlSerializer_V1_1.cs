/*
 * Turns a layer-stack document into an XML tree and rebuilds it again, using one pair of
 * overloaded WriteXml/ReadXml methods for each level of the model. Serialize writes the root
 * element with a SerializerVersion attribute and then cascades down: document attributes,
 * FeatureSet, TypeExtensions and Stackup. The stackup holds Stacks (with Layers, ViaSpans and
 * DrillSpans), ImpedanceProfiles (with TransmissionLines and their ElectricParameters) and
 * Branches (with Sections and BranchSectionStacks). Deserialize and CanDeserializeFrom check the
 * root name, namespace and version, and then the ReadXml overloads create data objects and fill
 * them from attributes and child elements. Free-form layer property values and type-extension
 * metadata share one value codec that records a type name for each value and picks a text,
 * DataContract, XmlSerializer or binary encoding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Globalization;
using Melnotro.ImpedanceCalculator;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Services.Impl;

namespace Melnotro.LayerStackManager.Serialization
{
    /// <summary>
    /// The only members holding data are get-only properties that are set when the object is built,
    /// so calls on one instance share no mutable state.
    /// </summary>
    internal class StackupDocumentXmlSerializer_V1_1 : IStackupDocumentDataSerializerEngine
    {
        #region Constants

        /// <summary>
        /// Serialize writes these two values as the root element's local name and namespace, and
        /// both reading entry points reject any stream whose root does not match them exactly.
        /// </summary>
        public const string DocumentElementName = "StackupDocument";
        public const string XmlNamespace = "http://layerstack.example/ns/LayerStackManager";

        #endregion

        #region IStackupDocumentSerializer Members

        /// <summary>
        /// Format.Version is written as the SerializerVersion attribute, and a read document whose
        /// version equals it is accepted whatever MinReaderVersion says.
        /// </summary>
        public StackupDocumentFormat Format { get; } = StackupDocumentFormats.Xml_1_1;

        /// <summary>
        /// A document is rejected only when its SerializerVersion differs from Format.Version and
        /// is also below this value. System.Version counts missing build or revision parts as
        /// lower, so text such as "1.1" parses to a value that is below 1.1.0.0.
        /// </summary>
        public Version MinReaderVersion { get; } = new Version(1, 1, 0, 0);

        public bool CanSerialize => true;

        public bool CanDeserialize => true;

        /// <summary>
        /// Probes the stream without throwing and answers whether Deserialize would get past the
        /// root checks. The XmlReader reads ahead and is then disposed. A caller that probes a
        /// stream and then deserializes the same stream has to move the stream back to its start
        /// first.
        /// </summary>
        public bool CanDeserializeFrom(Stream stream)
        {
            try
            {
                using (var reader = XmlReader.Create(stream))
                {
                    reader.MoveToContent();
                    if (reader.LocalName != DocumentElementName ||
                        reader.NamespaceURI != XmlNamespace)
                        return false;
                    var version = reader.ReadOptionalAttribute("SerializerVersion",
                        x => Version.Parse(x), new Version(1, 0, 0, 0));

                    // Check serializer version compatibility
                    if (Format.Version != version &&
                        version < MinReaderVersion)
                        return false;

                    return true;
                }
            }
            catch
            {
                // Every exception ends here, whether it comes from bytes that are not XML, a
                // broken root or a SerializerVersion that Version.Parse rejects. Each of these
                // becomes false instead of an error.
                return false; // Not xml stream
            }
        }

        /// <summary>
        /// When masterStackupData is not null, it is written instead of document.Stackup, while the
        /// other document fields still come from document. Disposing the writer flushes the
        /// buffered output to the stream.
        /// </summary>
        public void Serialize(Stream stream, IStackupDocumentData document, IStackupData masterStackupData)
        {
            var settings = new XmlWriterSettings
            {
                Encoding = System.Text.Encoding.UTF8,
                ConformanceLevel = ConformanceLevel.Auto,
                Indent = true
            };
            using (var writer = XmlWriter.Create(stream, settings))
            {
                // Child elements are written without a namespace argument, so they take the
                // default namespace declared here. The reader compares only LocalName below the
                // root.
                writer.WriteStartElement(DocumentElementName, XmlNamespace);
                writer.WriteAttributeString("SerializerVersion", Format.Version.ToString());
                WriteXml(writer, document, masterStackupData);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Runs the same root and version checks as CanDeserializeFrom, but reports a failure with
        /// a SerializationException instead of false. Errors raised further down while parsing,
        /// such as a bad Guid, propagate unchanged.
        /// </summary>
        public StackupDocumentData Deserialize(Stream stream)
        {
            using (var reader = XmlReader.Create(stream))
            {
                reader.MoveToContent();
                if (reader.LocalName != DocumentElementName ||
                    reader.NamespaceURI != XmlNamespace)
                    throw new SerializationException("Invalid stackup document format");
                var version = reader.ReadOptionalAttribute("SerializerVersion",
                    x => Version.Parse(x), new Version(1, 0, 0, 0));

                // Check serializer version compatibility
                if (Format.Version != version &&
                    version < MinReaderVersion)
                    throw new SerializationException(
                        $"Stackup document format has version {version} which is not supported");

                var document = new StackupDocumentData();
                // The reader is still on the root element, so ReadXml can take the document
                // attributes from it before it walks the children.
                ReadXml(reader, document);
                return document;
            }
        }

        #endregion

        #region Xml writing/reading

        /// <summary>
        /// All four document attributes are written before the first child element, because
        /// XmlWriter does not accept attributes after element content. Guids use the "D" hyphenated
        /// form and RevisionDate uses the round-trip "o" pattern. The reader parses each of these
        /// strictly.
        /// </summary>
        private void WriteXml(XmlWriter writer, IStackupDocumentData document, IStackupData masterStackupData)
        {
            writer.WriteAttributeString("Version", document.Version.ToString());
            writer.WriteAttributeString("Id", document.DocumentId.ToString("D", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RevisionId", document.RevisionId.ToString("D", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RevisionDate", document.RevisionDate.ToString("o", CultureInfo.InvariantCulture));

            // Each Feature element carries its Id as an attribute and its display name as text. On
            // reading, the Id selects a known descriptor, and the stored name is used only when no
            // descriptor matches.
            writer.WriteStartElement("FeatureSet");
            foreach (var feature in document.FeatureSet)
            {
                writer.WriteStartElement("Feature");
                writer.WriteAttributeString("Id", feature.Id.ToString("D", CultureInfo.InvariantCulture));
                writer.WriteString(feature.DisplayName);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // Type extensions are written before the stackup so that, in document order, the
            // reader meets them first, as the Stackup case in ReadXml requires.
            writer.WriteStartElement("TypeExtensions");
            foreach (var extension in document.LayerTypeExtensions)
            {
                writer.WriteStartElement("TypeExtension");
                WriteTypeExtensionMetadata(writer, extension);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Stackup");
            WriteXml(writer, masterStackupData ?? document.Stackup);
            writer.WriteEndElement();
        }

        private void ReadXml(XmlReader reader, StackupDocumentData document)
        {
            // GetAttribute returns null for a missing attribute, and Version.Parse, Guid.Parse and
            // DateTime.Parse throw on null. These four root attributes are therefore required,
            // unlike the optional ones read through ReadOptionalAttribute.
            document.Version = Version.Parse(reader.GetAttribute("Version"));
            document.DocumentId = Guid.Parse(reader.GetAttribute("Id"));
            document.RevisionId = Guid.Parse(reader.GetAttribute("RevisionId"));
            document.RevisionDate = DateTime.Parse(reader.GetAttribute("RevisionDate"));

            // Children are handled in the order they appear in the file. Names that are not
            // recognised are skipped whole, so extra elements from other writers do not stop the
            // read.
            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "FeatureSet":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "Feature")
                            {
                                // The Id attribute has to be read first, because
                                // ReadElementContentAsString moves the reader past the whole
                                // element, and its attributes can no longer be reached after that.
                                var featureId = Guid.Parse(reader.GetAttribute("Id"));
                                var featureDisplayName = reader.ReadElementContentAsString();
                                // Finds the registered descriptor with the same Id. FirstOrDefault
                                // gives null when none matches, which leads to the branch below.
                                var feature = Melnotro.LayerStackManager.Component.Configuration.FeatureDescriptors.AllDescriptors
                                    .Where(fd => fd.Id == featureId).FirstOrDefault();
                                if (feature == null)  //in the weird case that something got messed up, we don't want the deserializer to crash - construct a placeholder descriptor
                                {
                                    // The placeholder keeps the saved Id and display name, so the
                                    // feature still appears in FeatureSet and is written out again
                                    // on the next save.
                                    feature = new FeatureDescriptor(featureId, featureDisplayName, false, true, 0, new FeatureComponentReference[0]);
                                }
                                document.FeatureSet.Add(feature);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    case "TypeExtensions":
                        // Type extensions are self contained and not linked to any other entity contained in or out of the document
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "TypeExtension")
                            {
                                var typeExtension = ReadTypeExtensionMetadata(reader);
                                document.LayerTypeExtensions.Add(typeExtension);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    case "Stackup":
                        // Read stackup must be the last element since it relies on type extensions
                        // being already defined above (if any)
                        document.Stackup = new StackupData();
                        // A new StackupData replaces any earlier one, so if the file held more
                        // than one Stackup element, the last one would win.
                        ReadXml(reader, document.Stackup);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// The four stackup attributes are always written, then the Stacks, ImpedanceProfiles and
        /// Branches collections in that order. Each collection is wrapped in its own element even
        /// when it is empty.
        /// </summary>
        private void WriteXml(XmlWriter writer, IStackupData stackup)
        {
            writer.WriteAttributeString("Type", stackup.Type.ToString());
            writer.WriteAttributeString("RoughnessType", stackup.RoughnessModelType.ToString());
            writer.WriteAttributeString("RoughnessFactorSR", stackup.RoughnessFactorModelSR.ToInvariantAsIsString());
            writer.WriteAttributeString("RoughnessFactorRF", stackup.RoughnessFactorModelRF.ToInvariantAsIsString());

            writer.WriteStartElement("Stacks");
            foreach (var stack in stackup.Stacks)
            {
                writer.WriteStartElement("Stack");
                WriteXml(writer, stack, stackup);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("ImpedanceProfiles");
            foreach (var profile in stackup.ImpedanceProfiles)
            {
                writer.WriteStartElement("ImpedanceProfile");
                // The profile writer needs the whole stackup, because transmission lines live in
                // stackup.TransmissionLines and the writer looks up their stacks and layers there.
                WriteXml(writer, profile, stackup);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Branches");
            foreach (var branch in stackup.Branches)
            {
                writer.WriteStartElement("Branch");
                WriteXml(writer, branch);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void ReadXml(XmlReader reader, StackupData stackup)
        {
            // Type and RoughnessType are passed no fallback value. The two roughness factors fall
            // back to StackupDefaultSettings values when their attribute is absent. Enum.Parse
            // accepts the names written by ToString in WriteXml.
            stackup.Type = reader.ReadOptionalAttribute("Type", x => (StackupType)Enum.Parse(typeof(StackupType), x));
            stackup.RoughnessModelType = reader.ReadOptionalAttribute("RoughnessType",
                x => (RoughnessModelType)Enum.Parse(typeof(RoughnessModelType), x));

            stackup.RoughnessFactorModelSR = reader.ReadOptionalAttribute("RoughnessFactorSR",
                x => LengthValue.Parse(x, CultureInfo.InvariantCulture, null), 
                StackupDefaultSettings.MinimumRoughnessFactorModelSR);

            stackup.RoughnessFactorModelRF = reader.ReadOptionalAttribute("RoughnessFactorRF",
                x => RelativePercentValue.Parse(x, CultureInfo.InvariantCulture, null), 
                StackupDefaultSettings.RoughnessFactorModelRF);

            // Transmission lines read under each ImpedanceProfile are added to
            // stackup.TransmissionLines rather than to the profile, which matches where the writer
            // takes them from.
            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Stacks":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "Stack")
                            {
                                var layerStack = new LayerStackData();
                                ReadXml(reader, layerStack, stackup);
                                stackup.Stacks.Add(layerStack);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    case "ImpedanceProfiles":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "ImpedanceProfile")
                            {
                                var impedanceProfile = new ImpedanceProfileData();
                                ReadXml(reader, impedanceProfile, stackup);
                                stackup.ImpedanceProfiles.Add(impedanceProfile);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    case "Branches":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "Branch")
                            {
                                var branch = new BranchData();
                                ReadXml(reader, branch);
                                stackup.Branches.Add(branch);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// Only Id is always written. Name is written only when it is not empty, Type only when it
        /// is not the enum default, and each flag only when it is true. The reader supplies null,
        /// the default value or false for anything missing, so the file stays short and still reads
        /// back the same.
        /// </summary>
        private void WriteXml(XmlWriter writer, ILayerStackData layerStack, IStackupData stackup)
        {
            writer.WriteAttributeString("Id", layerStack.Id.ToString("D", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(layerStack.Name))
                writer.WriteAttributeString("Name", layerStack.Name);
            if (layerStack.Type != default(LayerStackType))
                writer.WriteAttributeString("Type", layerStack.Type.ToString());
            if (layerStack.IsSymmetric)
                writer.WriteAttributeString("IsSymmetric", layerStack.IsSymmetric.ToString(CultureInfo.InvariantCulture));
            if (layerStack.LibraryCompliance)
                writer.WriteAttributeString("LibraryCompliance", layerStack.LibraryCompliance.ToString(CultureInfo.InvariantCulture));
            if (layerStack.IsFlex)
                writer.WriteAttributeString("IsFlex", layerStack.IsFlex.ToString(CultureInfo.InvariantCulture));
            if (layerStack.IsManaged)
                writer.WriteAttributeString("IsManaged", layerStack.IsManaged.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("Layers");
            // Example: a stack whose Type is not the default and holds five layers, two of them
            // disabled, writes three Layer elements. The same stack with the default Type writes
            // all five.
            foreach (var layer in layerStack.Layers.Where(l => l.IsEnabled || layerStack.Type == default(LayerStackType))) // full stackup serializes all layers, library only enabled ones
            {
                writer.WriteStartElement("Layer");
                WriteXml(writer, layer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("ViaSpans");
            foreach (var viaSpan in layerStack.ViaSpans)
            {
                writer.WriteStartElement("ViaSpan");
                WriteXml(writer, viaSpan);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("DrillSpans");
            foreach (var drillSpan in layerStack.DrillSpans)
            {
                writer.WriteStartElement("DrillSpan");
                WriteXml(writer, drillSpan);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void ReadXml(XmlReader reader, LayerStackData layerStack, StackupData stackup)
        {
            // Id is read with GetAttribute and Guid.Parse, so it is the one attribute a Stack
            // element must have.
            layerStack.Id = Guid.Parse(reader.GetAttribute("Id"));
            layerStack.Name = reader.ReadOptionalAttribute("Name", x => x);
            layerStack.Type = reader.ReadOptionalAttribute("Type", 
                x => (LayerStackType)Enum.Parse(typeof(LayerStackType), x));
            layerStack.IsSymmetric = reader.ReadOptionalAttribute("IsSymmetric", x => bool.Parse(x));
            layerStack.LibraryCompliance = reader.ReadOptionalAttribute("LibraryCompliance", x => bool.Parse(x));
            layerStack.IsFlex = reader.ReadOptionalAttribute("IsFlex", x => bool.Parse(x));
            // since project xaml does not get migrated to current version when upgrading, model fails on setting null to bool value. default to false when missing to get this to work.
            layerStack.IsManaged = reader.ReadOptionalAttribute("IsManaged", x => bool.Parse(x), false);

            // Layers, via spans and drill spans are appended in file order, so the order of the
            // Layers collection matches the order in which the writer enumerated them.
            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Layers":
                        reader.ReadChildElements(() =>
                       {
                           if (reader.LocalName == "Layer")
                           {
                               var layer = new LayerData();
                               ReadXml(reader, layer, layerStack);
                               layerStack.Layers.Add(layer);
                           }
                           else
                               reader.Skip();
                       });
                        break;
                    case "ViaSpans":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "ViaSpan")
                            {
                                var viaSpan = new ViaSpanData();
                                ReadXml(reader, viaSpan);
                                layerStack.ViaSpans.Add(viaSpan);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    case "DrillSpans":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "DrillSpan")
                            {
                                var drillSpan = new DrillSpanData();
                                ReadXml(reader, drillSpan);
                                layerStack.DrillSpans.Add(drillSpan);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// Id, TypeId and IsShared are always written. IsEnabled is written only when it is false,
        /// because the reader falls back to true. Each property that is not null becomes a Property
        /// element that carries its key and a value encoded by WritePropertyValue.
        /// </summary>
        private void WriteXml(XmlWriter writer, ILayerData layer)
        {
            writer.WriteAttributeString("Id", layer.Id.ToString("D", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("TypeId", layer.TypeId.ToString("D", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(layer.Name))
                writer.WriteAttributeString("Name", layer.Name);
            if (!layer.IsEnabled)
                writer.WriteAttributeString("IsEnabled", layer.IsEnabled.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("IsShared", layer.IsShared.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("Properties");
            foreach (var propertyValue in layer.Properties)
            {
                // Properties whose value is null are dropped, so after reading, such a key is
                // missing from the dictionary rather than present with a null value.
                if (propertyValue.Value == null)
                    continue;
                writer.WriteStartElement("Property");
                writer.WriteAttributeString("Name", propertyValue.Key);
                // A CopperOrientation value is written as its int, so the value codec records it
                // as an Int32. ReadPropertyValue then returns a boxed int for that key, not the
                // enum.
                if (propertyValue.Value?.GetType() == typeof(CopperOrientation))
                {
                    WritePropertyValue(writer, (int) propertyValue.Value);
                }
                else
                    WritePropertyValue(writer, propertyValue.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// IsEnabled and IsShared both fall back to true when their attribute is missing. Id and
        /// TypeId are required, because Guid.Parse throws on the null that GetAttribute returns.
        /// </summary>
        private void ReadXml(XmlReader reader, LayerData layer, LayerStackData stack)
        {
            layer.Id = Guid.Parse(reader.GetAttribute("Id"));
            layer.TypeId = Guid.Parse(reader.GetAttribute("TypeId"));
            layer.Name = reader.ReadOptionalAttribute("Name", x => x);
            layer.IsEnabled = reader.ReadOptionalAttribute("IsEnabled", x => bool.Parse(x), true);
            layer.IsShared = reader.ReadOptionalAttribute("IsShared", x => bool.Parse(x), true);

            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Properties":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "Property")
                            {
                                // Name has to be taken before ReadPropertyValue runs, because
                                // reading the value consumes the Property element.
                                var name = reader.GetAttribute("Name");
                                var value = ReadPropertyValue(reader);
                                ((Dictionary<string, object>)layer.Properties)[name] = value;
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// Type is always written. The names and layer ids are written only when present, and
        /// IsSymmetric only when true. A span with no StartLayerId therefore reads back with a null
        /// start.
        /// </summary>
        private void WriteXml(XmlWriter writer, IViaSpanData viaSpan)
        {
            writer.WriteAttributeString("Id", viaSpan.Id.ToString("D", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(viaSpan.AutoName))
                writer.WriteAttributeString("AutoName", viaSpan.AutoName);
            if (!string.IsNullOrEmpty(viaSpan.CustomName))
                writer.WriteAttributeString("CustomName", viaSpan.CustomName);
            writer.WriteAttributeString("Type", viaSpan.Type.ToString());
            if (viaSpan.StartLayerId.HasValue)
                writer.WriteAttributeString("StartLayerId", viaSpan.StartLayerId.Value.ToString("D", CultureInfo.InvariantCulture));
            if (viaSpan.StopLayerId.HasValue)
                writer.WriteAttributeString("StopLayerId", viaSpan.StopLayerId.Value.ToString("D", CultureInfo.InvariantCulture));
            if (viaSpan.IsSymmetric)
                writer.WriteAttributeString("IsSymmetric", viaSpan.IsSymmetric.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Id and Type are required, because Guid.Parse and Enum.Parse throw on a null attribute.
        /// The other attributes are optional, and the child callback skips anything found inside
        /// the element.
        /// </summary>
        private void ReadXml(XmlReader reader, ViaSpanData viaSpan)
        {
            viaSpan.Id = Guid.Parse(reader.GetAttribute("Id"));
            viaSpan.AutoName = reader.ReadOptionalAttribute("AutoName", x => x);
            viaSpan.CustomName = reader.ReadOptionalAttribute("CustomName", x => x);
            viaSpan.Type = (ViaSpanType)Enum.Parse(typeof(ViaSpanType), reader.GetAttribute("Type"));
            viaSpan.StartLayerId = reader.ReadOptionalAttribute("StartLayerId", x => (Guid?)Guid.Parse(x));
            viaSpan.StopLayerId = reader.ReadOptionalAttribute("StopLayerId", x => (Guid?)Guid.Parse(x));
            viaSpan.IsSymmetric = reader.ReadOptionalAttribute("IsSymmetric", x => bool.Parse(x));

            // Read properties
            reader.ReadChildElements(() =>
            {
                // We don't have any child element now, no new properties are added here, only attributes
                reader.Skip();
            });
        }

        /// <summary>
        /// Writes the same attribute layout as the via span writer, with the value of DrillSpanType
        /// in place of ViaSpanType.
        /// </summary>
        private void WriteXml(XmlWriter writer, IDrillSpanData drillSpan)
        {
            writer.WriteAttributeString("Id", drillSpan.Id.ToString("D", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(drillSpan.AutoName))
                writer.WriteAttributeString("AutoName", drillSpan.AutoName);
            if (!string.IsNullOrEmpty(drillSpan.CustomName))
                writer.WriteAttributeString("CustomName", drillSpan.CustomName);
            writer.WriteAttributeString("Type", drillSpan.Type.ToString());
            if (drillSpan.StartLayerId.HasValue)
                writer.WriteAttributeString("StartLayerId", drillSpan.StartLayerId.Value.ToString("D", CultureInfo.InvariantCulture));
            if (drillSpan.StopLayerId.HasValue)
                writer.WriteAttributeString("StopLayerId", drillSpan.StopLayerId.Value.ToString("D", CultureInfo.InvariantCulture));
            if (drillSpan.IsSymmetric)
                writer.WriteAttributeString("IsSymmetric", drillSpan.IsSymmetric.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Mirrors the via span reader: Id and Type are required, the other attributes are
        /// optional, and any child content is skipped.
        /// </summary>
        private void ReadXml(XmlReader reader, DrillSpanData drillSpan)
        {
            drillSpan.Id = Guid.Parse(reader.GetAttribute("Id"));
            drillSpan.AutoName = reader.ReadOptionalAttribute("AutoName", x => x);
            drillSpan.CustomName = reader.ReadOptionalAttribute("CustomName", x => x);
            drillSpan.Type = (DrillSpanType)Enum.Parse(typeof(DrillSpanType), 
                reader.GetAttribute("Type"));
            drillSpan.StartLayerId = reader.ReadOptionalAttribute("StartLayerId", x => (Guid?)Guid.Parse(x));
            drillSpan.StopLayerId = reader.ReadOptionalAttribute("StopLayerId", x => (Guid?)Guid.Parse(x));
            drillSpan.IsSymmetric = reader.ReadOptionalAttribute("IsSymmetric", x => bool.Parse(x));

            // Read properties
            reader.ReadChildElements(() =>
            {
                // We don't have any child element now, no new properties are added here, only attributes
                reader.Skip();
            });
        }

        /// <summary>
        /// Name and Description are written even when null, and XmlWriter then writes an empty
        /// attribute value. Parent links are kept as ParentBranchId references rather than by
        /// nesting Branch elements, so the branch tree is rebuilt from Ids after reading.
        /// </summary>
        private void WriteXml(XmlWriter writer, IBranchData branch)
        {
            writer.WriteAttributeString("Id", branch.Id.ToString("D", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", branch.Name);
            writer.WriteAttributeString("Description", branch.Description);
            if (branch.ParentBranchId != null)
                writer.WriteAttributeString("ParentBranchId", branch.ParentBranchId.Value.ToString("D", CultureInfo.InvariantCulture));

            writer.WriteStartElement("Sections");
            foreach (var section in branch.BranchSections)
            {
                writer.WriteStartElement("BranchSection");
                WriteXml(writer, section);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only Id is required. The parent reference is nullable and left null when the attribute
        /// is absent, and sections are appended in file order.
        /// </summary>
        private void ReadXml(XmlReader reader, BranchData branch)
        {
            branch.Id = Guid.Parse(reader.GetAttribute("Id"));
            branch.Name = reader.ReadOptionalAttribute("Name", x => x);
            branch.Description = reader.ReadOptionalAttribute("Description", x => x);
            branch.ParentBranchId = reader.ReadOptionalAttribute("ParentBranchId", x => (Guid?)Guid.Parse(x));

            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Sections":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "BranchSection")
                            {
                                var section = new BranchSectionData();
                                ReadXml(reader, section);
                                branch.BranchSections.Add(section);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// Like a branch, a section stores its parent as a ParentSectionId reference, and its
        /// stacks are nested as BranchSectionStack children.
        /// </summary>
        private void WriteXml(XmlWriter writer, IBranchSectionData section)
        {
            writer.WriteAttributeString("Id", section.Id.ToString("D", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", section.Name);
            if (section.ParentSectionId != null)
                writer.WriteAttributeString("ParentSectionId", section.ParentSectionId.Value.ToString("D", CultureInfo.InvariantCulture));

            writer.WriteStartElement("Stacks");
            foreach (var stack in section.Stacks)
            {
                writer.WriteStartElement("BranchSectionStack");
                WriteXml(writer, stack);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only Id is required. ParentSectionId reads back as null when absent, and section stacks
        /// are appended in file order.
        /// </summary>
        private void ReadXml(XmlReader reader, BranchSectionData section)
        {
            section.Id = Guid.Parse(reader.GetAttribute("Id"));
            section.Name = reader.ReadOptionalAttribute("Name", x => x);
            section.ParentSectionId = reader.ReadOptionalAttribute("ParentSectionId", x => (Guid?)Guid.Parse(x));

            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Stacks":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "BranchSectionStack")
                            {
                                var stack = new BranchSectionStackData();
                                ReadXml(reader, stack);
                                section.Stacks.Add(stack);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// ParentLayerId and LayerId each hold a layer Id together with a stack Id, so each one is
        /// split into a pair of attributes that are written only when the value is present. The
        /// remaining attributes are always written, including Description, which becomes an empty
        /// value when it is null.
        /// </summary>
        private void WriteXml(XmlWriter writer, IBranchSectionStackData stack)
        {
            writer.WriteAttributeString("Id", stack.Id.ToString("D", CultureInfo.InvariantCulture));
            if (stack.ParentLayerId != null)
            {
                writer.WriteAttributeString("ParentLayerId", stack.ParentLayerId.Value.Id.ToString("D", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("ParentLayerStackId", stack.ParentLayerId.Value.StackId.ToString("D", CultureInfo.InvariantCulture));
            }
            if (stack.LayerId != null)
            {
                writer.WriteAttributeString("SourceLayerId", stack.LayerId.Value.Id.ToString("D", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("SourceLayerStackId", stack.LayerId.Value.StackId.ToString("D", CultureInfo.InvariantCulture));
            }
            if (stack.LayerStackId.HasValue)
                writer.WriteAttributeString("LayerStackId", stack.LayerStackId.Value.ToString("D", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Description", stack.Description);
            writer.WriteAttributeString("MaterialUsage", stack.MaterialUsage.ToString());
            writer.WriteAttributeString("Source", stack.Source.ToString());
            writer.WriteAttributeString("IsLeftIntrusionsLinked", stack.IsLeftIntrusionsLinked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("IntrusionLeftBottom", stack.IntrusionLeftBottom.ToInvariantAsIsString());
            writer.WriteAttributeString("IntrusionLeftTop", stack.IntrusionLeftTop.ToInvariantAsIsString());
            writer.WriteAttributeString("IsRightIntrusionsLinked", stack.IsRightIntrusionsLinked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("IntrusionRightBottom", stack.IntrusionRightBottom.ToInvariantAsIsString());
            writer.WriteAttributeString("IntrusionRightTop", stack.IntrusionRightTop.ToInvariantAsIsString());
        }

        /// <summary>
        /// GetAttribute looks attributes up by name, so these reads can run in any order; that is
        /// why Id can come after the layer references.
        /// </summary>
        private void ReadXml(XmlReader reader, BranchSectionStackData stack)
        {
            var parentLayerId = reader.ReadOptionalAttribute("ParentLayerId", x => (Guid?)Guid.Parse(x));
            var parentLayerStackId = reader.ReadOptionalAttribute("ParentLayerStackId", x => (Guid?)Guid.Parse(x));
            // A layer reference is rebuilt only when both of its attributes are present. If the
            // file has only one of the pair, ParentLayerId is left as it was on the new object.
            if (parentLayerId != null && parentLayerStackId != null)
                stack.ParentLayerId = new LayerId(parentLayerId.Value, parentLayerStackId.Value);
            var sourceLayerId = reader.ReadOptionalAttribute("SourceLayerId", x => (Guid?)Guid.Parse(x));
            var sourceLayerStackId = reader.ReadOptionalAttribute("SourceLayerStackId", x => (Guid?)Guid.Parse(x));
            if (sourceLayerId != null && sourceLayerStackId != null)
                stack.LayerId = new LayerId(sourceLayerId.Value, sourceLayerStackId.Value);
 
            stack.Id = Guid.Parse(reader.GetAttribute("Id"));
            stack.LayerStackId = reader.ReadOptionalAttribute("LayerStackId", x => (Guid?)Guid.Parse(x));
            stack.Description = reader.ReadOptionalAttribute("Description", x => x);
            // MaterialUsage and Source are required, because Enum.Parse throws on the null that
            // GetAttribute returns when the attribute is missing.
            stack.MaterialUsage = (MaterialUsage)Enum.Parse(typeof(MaterialUsage), reader.GetAttribute("MaterialUsage"));
            stack.Source = (SubStackSource)Enum.Parse(typeof(SubStackSource), reader.GetAttribute("Source"));
            stack.IsLeftIntrusionsLinked = reader.ReadOptionalAttribute("IsLeftIntrusionsLinked", bool.Parse);
            // Each intrusion is parsed as a nullable value, so a missing attribute gives null,
            // which is then replaced by a default LengthValue instead of being left unset.
            stack.IntrusionLeftBottom = reader.ReadOptionalAttribute(
                "IntrusionLeftBottom", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null)) ?? new LengthValue();
            stack.IntrusionLeftTop = reader.ReadOptionalAttribute(
                "IntrusionLeftTop", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null)) ?? new LengthValue();
            stack.IsRightIntrusionsLinked = reader.ReadOptionalAttribute("IsRightIntrusionsLinked", bool.Parse);
            stack.IntrusionRightBottom = reader.ReadOptionalAttribute(
                "IntrusionRightBottom", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null)) ?? new LengthValue();
            stack.IntrusionRightTop = reader.ReadOptionalAttribute(
                "IntrusionRightTop", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null)) ?? new LengthValue();

            reader.ReadChildElements(() =>
            {
                reader.Skip();
            });
        }

        /// <summary>
        /// Impedance and Tolerance are written only when their Value is not zero. The reader falls
        /// back to Zero for both, so a zero value still reads back as zero. The profile's
        /// transmission lines are taken from the stackup-level list and filtered by ProfileId, so
        /// in the file they sit inside their profile.
        /// </summary>
        private void WriteXml(XmlWriter writer, IImpedanceProfileData impedanceProfile, IStackupData stackup)
        {
            writer.WriteAttributeString("Id", impedanceProfile.Id.ToString("D", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(impedanceProfile.AutoName))
                writer.WriteAttributeString("AutoName", impedanceProfile.AutoName);
            if (!string.IsNullOrEmpty(impedanceProfile.CustomName))
                writer.WriteAttributeString("CustomName", impedanceProfile.CustomName);
            writer.WriteAttributeString("Type", impedanceProfile.Type.ToString());
            if (impedanceProfile.Impedance.Value != 0)
                writer.WriteAttributeString("Impedance", impedanceProfile.Impedance.ToInvariantAsIsString());
            if (impedanceProfile.Tolerance.Value != 0)
                writer.WriteAttributeString("Tolerance", impedanceProfile.Tolerance.ToInvariantAsIsString());

            // Do not serialize "hidden" TLs
            writer.WriteStartElement("TransmissionLines");
            foreach (var line in stackup.TransmissionLines
                .Where(line => line.IsEnabled && 
                               line.Id.ProfileId == impedanceProfile.Id))
            {
                // Both lookups go through GetByKey with the stack and layer ids stored in the
                // line's Id. This assumes every enabled line refers to a stack and a layer that
                // exist in this stackup.
                var stack = stackup.Stacks.GetByKey(line.Id.StackId);
                var layer = stack.Layers.GetByKey(line.Id.LayerId);
                // Example: an enabled line on a disabled layer is not written, and neither is a
                // disabled line on an enabled layer. Only lines where both the line and its layer
                // are enabled appear in the file.
                if (!layer.IsEnabled)   //check that the individual layer is enabled, here this is skipping the serialization of the TL for this particular layer
                    continue;

                writer.WriteStartElement("TransmissionLine");
                WriteXml(writer, line);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Id and Type are required. Tolerance is parsed as a RelativeValue, which falls back to
        /// RelativeValue.Zero, and is then explicitly converted to RelativePercentValue.
        /// </summary>
        private void ReadXml(XmlReader reader, ImpedanceProfileData impedanceProfile, StackupData stackup)
        {
            impedanceProfile.Id = Guid.Parse(reader.GetAttribute("Id"));
            impedanceProfile.AutoName = reader.ReadOptionalAttribute("AutoName", x => x);
            impedanceProfile.CustomName = reader.ReadOptionalAttribute("CustomName", x => x);
            impedanceProfile.Type = (ImpedanceProfileType)Enum.Parse(typeof(ImpedanceProfileType), reader.GetAttribute("Type"));
            impedanceProfile.Impedance = reader.ReadOptionalAttribute("Impedance", x => ElectricResistanceValue.Parse(x, CultureInfo.InvariantCulture, null), ElectricResistanceValue.Zero);
            impedanceProfile.Tolerance = (RelativePercentValue)reader.ReadOptionalAttribute("Tolerance", x => RelativeValue.Parse(x, CultureInfo.InvariantCulture, null), RelativeValue.Zero);

            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "TransmissionLines":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "TransmissionLine")
                            {
                                var line = new TransmissionLineData();
                                // The profile is passed along so that the line's Id can take the
                                // profile's Id, which the writer leaves out because the enclosing
                                // element implies it.
                                ReadXml(reader, line, impedanceProfile);
                                stackup.TransmissionLines.Add(line);
                            }
                            else
                                reader.Skip();
                        });
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// LayerId, StackId, CalcMode and UseSolderMask are always written. Each other value is
        /// written only when it is present, or only in its non-default state for the flags, and
        /// ElectricParameters becomes a child element only when it is not null.
        /// </summary>
        private void WriteXml(XmlWriter writer, ITransmissionLineData transmissionLine)
        {
            writer.WriteAttributeString("LayerId", transmissionLine.Id.LayerId.ToString("D", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("StackId", transmissionLine.Id.StackId.ToString("D", CultureInfo.InvariantCulture));
            if (!transmissionLine.IsEnabled)
                writer.WriteAttributeString("IsEnabled", transmissionLine.IsEnabled.ToString(CultureInfo.InvariantCulture));
            if (transmissionLine.IsDifferential)
                writer.WriteAttributeString("IsDifferential", transmissionLine.IsDifferential.ToString(CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(transmissionLine.TLTypeName))
                writer.WriteAttributeString("TLTypeName", transmissionLine.TLTypeName);
            writer.WriteAttributeString("CalcMode", transmissionLine.CalcMode.ToString());
            if (transmissionLine.TopRefLayerId.HasValue)
                writer.WriteAttributeString("TopRefLayerId", transmissionLine.TopRefLayerId.Value.ToString("D", CultureInfo.InvariantCulture));
            if (transmissionLine.BottomRefLayerId.HasValue)
                writer.WriteAttributeString("BottomRefLayerId", transmissionLine.BottomRefLayerId.Value.ToString("D", CultureInfo.InvariantCulture));
            if (transmissionLine.TraceWidth.HasValue)
                writer.WriteAttributeString("TraceWidth", transmissionLine.TraceWidth.Value.ToInvariantAsIsString());
            if (transmissionLine.EtchFactor.HasValue)
                writer.WriteAttributeString("EtchFactor", transmissionLine.EtchFactor.Value.ToInvariantAsIsString());
            if (transmissionLine.TraceGap.HasValue)
                writer.WriteAttributeString("TraceGap", transmissionLine.TraceGap.Value.ToInvariantAsIsString());
            if (transmissionLine.ImpedanceError.HasValue)
                writer.WriteAttributeString("ImpedanceError", transmissionLine.ImpedanceError.Value.ToInvariantAsIsString());
            if (transmissionLine.HasPlating)
                writer.WriteAttributeString("HasPlating", transmissionLine.HasPlating.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("UseSolderMask", transmissionLine.UseSolderMask.ToString(CultureInfo.InvariantCulture));
            if (transmissionLine.CoatedHeight1.HasValue)
                writer.WriteAttributeString("CoatedHeight1", transmissionLine.CoatedHeight1.Value.ToInvariantAsIsString());
            if (transmissionLine.CoatedHeight2.HasValue)
                writer.WriteAttributeString("CoatedHeight2", transmissionLine.CoatedHeight2.Value.ToInvariantAsIsString());
            if (transmissionLine.ClearanceToPlane.HasValue)
                writer.WriteAttributeString("ClearanceToPlane", transmissionLine.ClearanceToPlane.Value.ToInvariantAsIsString());

            if (transmissionLine.ElectricParameters != null)
            {
                writer.WriteStartElement("ElectricParameters");
                WriteXml(writer, transmissionLine.ElectricParameters);
                writer.WriteEndElement();
            }
        }

        private void ReadXml(XmlReader reader, TransmissionLineData transmissionLine, ImpedanceProfileData impedanceProfile)
        {
            var layerId = Guid.Parse(reader.GetAttribute("LayerId"));
            var stackId = Guid.Parse(reader.GetAttribute("StackId"));

            // The line's composite Id is rebuilt from the enclosing profile's Id plus the two Guid
            // attributes, which are required.
            transmissionLine.Id = new TransmissionLineId(impedanceProfile.Id, layerId, stackId);
            // The fallbacks match what the writer omits: IsEnabled and UseSolderMask default to
            // true, IsDifferential and HasPlating to false. The nullable measurements read back as
            // null when their attribute is missing.
            transmissionLine.IsEnabled = reader.ReadOptionalAttribute("IsEnabled", x => bool.Parse(x), true);
            transmissionLine.IsDifferential = reader.ReadOptionalAttribute("IsDifferential", x => bool.Parse(x), false);
            transmissionLine.TLTypeName = reader.ReadOptionalAttribute("TLTypeName", x => x);
            // CalcMode is required, because Enum.Parse throws on a null attribute.
            transmissionLine.CalcMode =
                (TLCalculationMode)Enum.Parse(typeof(TLCalculationMode), reader.GetAttribute("CalcMode"));
            transmissionLine.TopRefLayerId = reader.ReadOptionalAttribute("TopRefLayerId", x => (Guid?)Guid.Parse(x));
            transmissionLine.BottomRefLayerId = reader.ReadOptionalAttribute("BottomRefLayerId", x => (Guid?)Guid.Parse(x));
            transmissionLine.TraceWidth = reader.ReadOptionalAttribute("TraceWidth", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null));
            transmissionLine.EtchFactor = reader.ReadOptionalAttribute("EtchFactor", x => (DimensionlessValue?)DimensionlessValue.Parse(x, CultureInfo.InvariantCulture, null));
            transmissionLine.TraceGap = reader.ReadOptionalAttribute("TraceGap", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null));
            transmissionLine.ImpedanceError = reader.ReadOptionalAttribute("ImpedanceError", x => (RelativePercentValue?)RelativePercentValue.Parse(x, CultureInfo.InvariantCulture, null));
            transmissionLine.HasPlating = reader.ReadOptionalAttribute("HasPlating", x => bool.Parse(x), false);
            transmissionLine.UseSolderMask = reader.ReadOptionalAttribute("UseSolderMask", x => bool.Parse(x), true);
            transmissionLine.CoatedHeight1 = reader.ReadOptionalAttribute("CoatedHeight1", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null));
            transmissionLine.CoatedHeight2 = reader.ReadOptionalAttribute("CoatedHeight2", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null));
            transmissionLine.ClearanceToPlane = reader.ReadOptionalAttribute("ClearanceToPlane", x => (LengthValue?)LengthValue.Parse(x, CultureInfo.InvariantCulture, null));

            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "ElectricParameters":
                        // The parameters are filled through a ref parameter on a local and then
                        // assigned as a whole, so a value missing from the file stays null in the
                        // result.
                        var value = new TLElectricParameters();
                        ReadXml(reader, ref value);
                        transmissionLine.ElectricParameters = value;
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });
        }

        /// <summary>
        /// Each of the six values is written only when it has a value. The reader gives null for
        /// any attribute it does not find.
        /// </summary>
        private void WriteXml(XmlWriter writer, TLElectricParameters tlelectricParameters)
        {
            if (tlelectricParameters.Z.HasValue)
                writer.WriteAttributeString("Z", tlelectricParameters.Z.Value.ToInvariantAsIsString());
            if (tlelectricParameters.Ze.HasValue)
                writer.WriteAttributeString("Ze", tlelectricParameters.Ze.Value.ToInvariantAsIsString());
            if (tlelectricParameters.Zo.HasValue)
                writer.WriteAttributeString("Zo", tlelectricParameters.Zo.Value.ToInvariantAsIsString());
            if (tlelectricParameters.TP.HasValue)
                writer.WriteAttributeString("TP", tlelectricParameters.TP.Value.ToInvariantAsIsString());
            if (tlelectricParameters.L.HasValue)
                writer.WriteAttributeString("L", tlelectricParameters.L.Value.ToInvariantAsIsString());
            if (tlelectricParameters.C.HasValue)
                writer.WriteAttributeString("C", tlelectricParameters.C.Value.ToInvariantAsIsString());
        }

        /// <summary>
        /// Works through a ref parameter so that the assignments reach the caller's local; the
        /// caller then stores that local on the transmission line.
        /// </summary>
        private void ReadXml(XmlReader reader, ref TLElectricParameters tlelectricParameters)
        {
            tlelectricParameters.Z = reader.ReadOptionalAttribute("Z", x => (ElectricResistanceValue?)ElectricResistanceValue.Parse(x, CultureInfo.InvariantCulture, null));
            tlelectricParameters.Ze = reader.ReadOptionalAttribute("Ze", x => (ElectricResistanceValue?)ElectricResistanceValue.Parse(x, CultureInfo.InvariantCulture, null));
            tlelectricParameters.Zo = reader.ReadOptionalAttribute("Zo", x => (ElectricResistanceValue?)ElectricResistanceValue.Parse(x, CultureInfo.InvariantCulture, null));
            tlelectricParameters.TP = reader.ReadOptionalAttribute("TP", x => (PropagationDelayValue?)PropagationDelayValue.Parse(x, CultureInfo.InvariantCulture, null));
            tlelectricParameters.L = reader.ReadOptionalAttribute("L", x => (ElectricInductancePerUnitLengthValue?)ElectricInductancePerUnitLengthValue.Parse(x, CultureInfo.InvariantCulture, null));
            tlelectricParameters.C = reader.ReadOptionalAttribute("C", x => (ElectricCapacitancePerUnitLengthValue?)ElectricCapacitancePerUnitLengthValue.Parse(x, CultureInfo.InvariantCulture, null));

            reader.ReadChildElements(() =>
            {
                reader.Skip();
            });
        }

        #endregion

        #region Type Extension Metadata

        /// <summary>
        /// The two Guid attributes use the default Guid.ToString format, and each property
        /// definition becomes one Property element written by WritePropertyMetadata.
        /// </summary>
        private void WriteTypeExtensionMetadata(XmlWriter writer,
            ITypeExtensionMetadata typeExtensionMetadata)
        {
            writer.WriteAttributeString("Id", typeExtensionMetadata.Id.ToString());
            writer.WriteAttributeString("ExtendedTypeId", typeExtensionMetadata.ExtendedTypeId.ToString());

            writer.WriteStartElement("Properties");
            foreach (var propertyMetadata in typeExtensionMetadata.Properties)
            {
                writer.WriteStartElement("Property");
                WritePropertyMetadata(writer, propertyMetadata);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// ExtendedTypeId is read from the attributes before the children are walked. Each
        /// property's PropertyId is built from it together with this extension's Id, so it has to
        /// be set before the Properties callback runs.
        /// </summary>
        private TypeExtensionMetadata ReadTypeExtensionMetadata(XmlReader reader)
        {
            reader.MoveToContent();

            // Read element attributes
            var typeId = Guid.Parse(reader.GetAttribute("Id"));
            var typeExtensionMetadata = new TypeExtensionMetadata(typeId);
            typeExtensionMetadata.ExtendedTypeId = Guid.Parse(reader.GetAttribute("ExtendedTypeId"));

            // Read element content
            reader.ReadChildElements(() =>
            {
                switch (reader.LocalName)
                {
                    case "Properties":
                        // Read properties
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "Property")
                                typeExtensionMetadata.Properties.Add(ReadPropertyMetadata(reader, typeExtensionMetadata.ExtendedTypeId, typeExtensionMetadata.Id));
                            else
                                reader.Skip();
                        });
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            });

            return typeExtensionMetadata;
        }

        /// <summary>
        /// Boolean flags are written only when true, DefaultOrdering only when it is not zero, and
        /// each optional child element only when its value is present. The reader treats anything
        /// missing as false, zero or null.
        /// </summary>
        private void WritePropertyMetadata(XmlWriter writer,
            IPropertyDefinition propertyDefinition)
        {
            writer.WriteAttributeString("Name", propertyDefinition.PropertyName);
            writer.WriteAttributeString("Type", TypeToString(propertyDefinition.PropertyType));

            // Dimension is written only for the general DimValue type. For other property types
            // the reader works the dimension out from DimUnitRepository, based on the property
            // type.
            if (propertyDefinition.PropertyType == typeof(DimValue))
            {
                if (propertyDefinition.Dimension.HasValue)
                    writer.WriteAttributeString("Dimension", propertyDefinition.Dimension.Value.ToString());
            }
            if (propertyDefinition.IsEnum)
                writer.WriteAttributeString("IsEnum", propertyDefinition.IsEnum.ToString());

            if (propertyDefinition.IsOptional)
                writer.WriteAttributeString("IsOptional", propertyDefinition.IsOptional.ToString());

            if (propertyDefinition.IsCollection)
                writer.WriteAttributeString("IsCollection", propertyDefinition.IsCollection.ToString());

            if (propertyDefinition.IsSet)
                writer.WriteAttributeString("IsSet", propertyDefinition.IsSet.ToString());

            if (propertyDefinition.IsReadOnly)
                writer.WriteAttributeString("IsReadOnly", propertyDefinition.IsReadOnly.ToString());

            if (propertyDefinition.AllowFreeText)
                writer.WriteAttributeString("AllowFreeText", propertyDefinition.AllowFreeText.ToString());

            if (propertyDefinition.ExtensibleTypeId != null)
                writer.WriteAttributeString("ExtensibleTypeId", propertyDefinition.ExtensibleTypeId.Value.ToString());

            if (propertyDefinition.DefaultOrdering != default(int))
                writer.WriteAttributeString("DefaultOrdering", propertyDefinition.DefaultOrdering.ToString());

            if (propertyDefinition.DisplayName != null)
            {
                writer.WriteStartElement("DisplayName");
                propertyDefinition.DisplayName.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (propertyDefinition.Description != null)
            {
                writer.WriteStartElement("Description");
                propertyDefinition.Description.WriteXml(writer);
                writer.WriteEndElement();
            }

            // A Range element is written when at least one bound exists. Each bound gets its own
            // attribute, so a property with only a maximum writes just Max.
            if (propertyDefinition.MinValue != null || propertyDefinition.MaxValue != null)
            {
                writer.WriteStartElement("Range");
                if (propertyDefinition.MinValue != null)
                {
                    writer.WriteAttributeString("Min", propertyDefinition.MinValue.Value
                        .ToString(CultureInfo.InvariantCulture, null, false));
                }
                if (propertyDefinition.MaxValue != null)
                {
                    writer.WriteAttributeString("Max", propertyDefinition.MaxValue.Value
                        .ToString(CultureInfo.InvariantCulture, null, false));
                }
                writer.WriteEndElement();
            }

            if (propertyDefinition.DimUnitPreferences != null)
            {
                writer.WriteStartElement("DimUnitPreferences");
                (new DimUnitPreferences(propertyDefinition.DimUnitPreferences)).WriteXml(writer);
                writer.WriteEndElement();
            }

            // An empty EnumValues collection writes no element at all, so it reads back as
            // whatever EnumValues the new PropertyMetadata starts with.
            if (propertyDefinition.EnumValues != null && propertyDefinition.EnumValues.Any())
            {
                writer.WriteStartElement("EnumValues");
                foreach (var enumValue in propertyDefinition.EnumValues)
                {
                    writer.WriteStartElement("EnumValue");
                    WriteEnumValue(writer, enumValue);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (propertyDefinition.DefaultValue != null)
            {
                writer.WriteStartElement("DefaultValue");
                WritePropertyValue(writer, propertyDefinition.DefaultValue);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The Dimension attribute wins when it is present. Otherwise the dimension comes from a
        /// registered dimension descriptor for PropertyType, and failing that from a registered
        /// unit; if neither is found, it stays null.
        /// </summary>
        private PropertyMetadata ReadPropertyMetadata(XmlReader reader, Guid typeId, Guid? typeExtensionId)
        {
            reader.MoveToContent();

            var propertyName = reader.GetAttribute("Name");
            var propertyMetadata = new PropertyMetadata(new PropertyId(typeId, typeExtensionId, propertyName));
            propertyMetadata.PropertyType = TypeFromString(reader.GetAttribute("Type"));
            propertyMetadata.Dimension = reader.ReadOptionalAttribute("Dimension",
                x => (Dimension?)Enum.Parse(typeof(Dimension), x));
            propertyMetadata.IsEnum = reader.ReadOptionalAttribute("IsEnum", x => bool.Parse(x));
            propertyMetadata.IsOptional = reader.ReadOptionalAttribute("IsOptional", x => bool.Parse(x));
            propertyMetadata.IsCollection = reader.ReadOptionalAttribute("IsCollection", x => bool.Parse(x));
            propertyMetadata.IsSet = reader.ReadOptionalAttribute("IsSet", x => bool.Parse(x));
            propertyMetadata.IsReadOnly = reader.ReadOptionalAttribute("IsReadOnly", x => bool.Parse(x));
            propertyMetadata.AllowFreeText = reader.ReadOptionalAttribute("AllowFreeText", x => bool.Parse(x));
            propertyMetadata.ExtensibleTypeId = reader.ReadOptionalAttribute("ExtensibleTypeId", x => (Guid?)Guid.Parse(x));
            propertyMetadata.DefaultOrdering = reader.ReadOptionalAttribute("DefaultOrdering", x => int.Parse(x));

            if (propertyMetadata.Dimension == null)
            {
                IDimDescriptor descriptor;
                if (DimUnitRepository.DescriptorsByType.TryGetValue(propertyMetadata.PropertyType, out descriptor))
                {
                    propertyMetadata.Dimension = descriptor.Dimension;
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
                        // Both bounds come from the Range element's attributes, so Dimension must
                        // already be known. It is, because it was set from attributes and the
                        // repository lookup before any child element is read.
                        if (propertyMetadata.Dimension != null)
                        {
                            propertyMetadata.MinValue = reader.ReadOptionalAttribute("Min",
                                x => (DimValue?)DimValue.Parse(x, CultureInfo.InvariantCulture, null, propertyMetadata.Dimension.Value));
                            propertyMetadata.MaxValue = reader.ReadOptionalAttribute("Max",
                                x => (DimValue?)DimValue.Parse(x, CultureInfo.InvariantCulture, null, propertyMetadata.Dimension.Value));
                        }
                        else
                        {
                            propertyMetadata.MinValue = reader.ReadOptionalAttribute("Min",
                                x => (DimValue?)DimValue.Parse(x, CultureInfo.InvariantCulture));
                            propertyMetadata.MaxValue = reader.ReadOptionalAttribute("Max",
                                x => (DimValue?)DimValue.Parse(x, CultureInfo.InvariantCulture));
                        }
                        // Only the attributes of Range are used, so Skip moves the reader past the
                        // element and lets the child loop continue with the next sibling.
                        reader.Skip();
                        break;
                    case "DimUnitPreferences":
                        // Passing true lets Activator use a parameterless constructor that is not
                        // public. The new object then reads its own content from the element.
                        propertyMetadata.DimUnitPreferences = (DimUnitPreferences)Activator.CreateInstance(typeof(DimUnitPreferences), true);
                        propertyMetadata.DimUnitPreferences.ReadXml(reader);
                        break;
                    case "EnumValues":
                        reader.ReadChildElements(() =>
                        {
                            if (reader.LocalName == "EnumValue")
                            {
                                ((Collection<EnumValue>)propertyMetadata.EnumValues).Add(ReadEnumValue(reader));
                            }
                            else
                                reader.Skip();
                        });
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

        /// <summary>
        /// DefaultOrdering is written only when it is not zero, DisplayName and Description only
        /// when they are not null, and Value always, using the same codec as property values.
        /// </summary>
        private void WriteEnumValue(XmlWriter writer, IEnumValue enumValue)
        {
            if (enumValue.DefaultOrdering != default(int))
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

        private EnumValue ReadEnumValue(XmlReader reader)
        {
            // DefaultOrdering is read as an attribute before the child loop starts. Value,
            // DisplayName and Description are children and may appear in any order.
            reader.MoveToContent();

            var enumValue = new EnumValue();
            enumValue.DefaultOrdering = reader.ReadOptionalAttribute("DefaultOrdering", x => int.Parse(x));

            reader.ReadChildElements(() =>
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

        /// <summary>
        /// Any IEnumerable other than a string is written as a collection. An ItemType attribute is
        /// followed by one Item element per entry, and IsSet is added when the value implements
        /// ISet&lt;T&gt;. Example: a List&lt;int&gt; holding 3 and 4 writes ItemType="Int32" and
        /// two Item elements with the text "3" and "4". The items carry no Type attribute of their
        /// own, because their runtime type equals itemType.
        /// </summary>
        private void WritePropertyValue(XmlWriter writer, object propertyValue)
        {
            var collection = propertyValue as IEnumerable;
            if (collection != null && !(propertyValue is string))
            {
                // Get item type, unit and dimension
                var propertyValueType = propertyValue.GetType();
                var itemType = typeof(object);  // default to object if can not be derived
                var isSet = false;
                // When a type implements IEnumerable<T> more than once, the last match among
                // GetInterfaces wins. With no generic IEnumerable at all, the item type stays
                // object.
                foreach (var interfaceType in propertyValueType.GetInterfaces())
                {
                    if (interfaceType.IsGenericType &&
                        interfaceType.GetGenericTypeDefinition() == typeof (IEnumerable<>))
                        itemType = interfaceType.GenericTypeArguments[0];
                    if (interfaceType.IsGenericType &&
                        interfaceType.GetGenericTypeDefinition() == typeof (ISet<>))
                        isSet = true;
                }

                writer.WriteAttributeString("ItemType", TypeToString(itemType));
                if (isSet)
                    writer.WriteAttributeString("IsSet", isSet.ToString());

                foreach (var item in collection)
                {
                    writer.WriteStartElement("Item");
                    // itemType is passed as the type to omit, so only items whose runtime type
                    // differs from it get their own Type attribute.
                    WriteScalarPropertyValue(writer, item, itemType);
                    writer.WriteEndElement();
                }
                return;
            }
            
            WriteScalarPropertyValue(writer, propertyValue);
        }

        /// <summary>
        /// An ItemType attribute marks a collection. Its absence means a single value whose type
        /// comes from the Type attribute.
        /// </summary>
        private object ReadPropertyValue(XmlReader reader)
        {
            var itemType = reader.ReadOptionalAttribute("ItemType", x => TypeFromString(x));
            if (itemType != null)
            {
                // Read collection
                var isSet = reader.ReadOptionalAttribute("IsSet", x => bool.Parse(x));
                // Collections are rebuilt as HashSet<T> when IsSet is true and as List<T>
                // otherwise, whatever concrete collection type was written.
                var collectionType = (isSet
                    ? typeof(HashSet<>).MakeGenericType(itemType)
                    : typeof(List<>).MakeGenericType(itemType));

                var collection = Activator.CreateInstance(collectionType);
                // Add is found through reflection using the item type, because the collection is
                // only known as object here. HashSet<T>.Add returns false on a duplicate, and
                // Invoke discards that result, so repeated items collapse into one.
                var addMethod = collectionType.GetMethod(nameof(List<string>.Add), new[] { itemType });

                reader.ReadChildElements(() =>
                {
                    if (reader.LocalName == "Item")
                    {
                        var itemValue = ReadScalarPropertyValue(reader, itemType);
                        addMethod.Invoke(collection, new object[] { itemValue });
                    }
                    else
                        reader.Skip();
                });

                return collection;
            }

            return ReadScalarPropertyValue(reader);
        }

        /// <summary>
        /// Tries the encodings from the shortest to the most general, and the first one that fits
        /// writes the value and returns. Only the last three fallbacks write a SerializationMethod
        /// attribute, and ReadScalarPropertyValue relies on that attribute to tell them apart from
        /// plain text. A null value writes nothing at all, not even a Type attribute.
        /// </summary>
        private void WriteScalarPropertyValue(XmlWriter writer, 
            object propertyValue, Type omitTypeMetadata = null)
        {
            if (propertyValue == null)
                return;
            var propertyType = propertyValue.GetType();
            if (propertyType.IsGenericType &&
                propertyType.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                propertyType = Nullable.GetUnderlyingType(propertyType);
                propertyValue = Convert.ChangeType(propertyValue, propertyType);
            }

            // omitTypeMetadata lets collection items leave out a Type that ItemType already gives.
            // A scalar property value passes null here, so it always gets a Type.
            if (propertyType != omitTypeMetadata)
                writer.WriteAttributeString("Type", TypeToString(propertyType));

            // Serialize strings directly
            var propertyValueStr = propertyValue as string;
            if (propertyValueStr != null)
            {
                writer.WriteString(propertyValueStr);
                return;
            }

            // Serialize primitive types directly
            if (propertyType.IsPrimitive || propertyType.IsEnum)
            {
                writer.WriteString(Convert.ToString(propertyValue, CultureInfo.InvariantCulture));
                return;
            }

            // Serialize DimValue directly
            var propertyAsDimValue = propertyValue as IDimValue;
            if (propertyAsDimValue != null)
            {
                // Only the general DimValue type needs the Dimension attribute. For specific
                // dimensional types, the dimension follows from the type name that TypeToString
                // records.
                if (propertyType == typeof(DimValue))
                    writer.WriteAttributeString("Dimension", propertyAsDimValue.DimUnit.Dimension.ToString());
                    
                writer.WriteString(((IFormattable)propertyAsDimValue).ToString(null, CultureInfo.InvariantCulture));
                return;
            }

            // Serialize EntityReference directly
            var entityReference = propertyValue as EntityReference?;
            if (entityReference != null)
            {
                writer.WriteString(entityReference.Value.ToSerializationString());
                return;
            }

            // Try serializing with TypeConverter
            var converter = TypeDescriptor.GetConverter(propertyValue);
            if ((converter != null) &&
                (converter.CanConvertTo(typeof (string))) &&
                (converter.CanConvertFrom(typeof (string))))
            {
                writer.WriteString(converter.ConvertToInvariantString(propertyValue));
                return;
            }

            // Type defines Parse and ToString methods
            var parseMethod = (propertyType.GetMethod("Parse", new[] { typeof(string) }));
            if (parseMethod != null)
            {
                writer.WriteString(Convert.ToString(propertyValue, CultureInfo.InvariantCulture));
                return;
            }

            // If none of the existing serialization methods work, try our fallbacks.
            var serializationExceptions = new List<Exception>();

            // Use DataContractSerializer
            try
            {
                // WriteObject runs into a separate memory stream before anything is written to the
                // outer writer. A failed attempt therefore leaves the Property element untouched
                // for the next fallback, and the SerializationMethod attribute is written only
                // once the payload exists.
                var serializer = new DataContractSerializer(propertyType);
                using (var stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, propertyValue);
                    stream.Position = 0;
                    using (var reader = XmlReader.Create(stream))
                    {
                        reader.MoveToContent();
                        writer.WriteAttributeString("SerializationMethod", PropertyValueSerializationMethod.DataContract.ToString());
                        // WriteNode copies the serializer's root element as a child of the current
                        // element. That is why the attribute has to be written first: XmlWriter
                        // does not accept attributes after child content.
                        writer.WriteNode(reader, false);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                serializationExceptions.Add(ex);
            }

            // Use System.Xml.Serialization.XmlSerializer
            try
            {
                // Same pattern as the DataContract attempt, using XmlSerializer; it is tried only
                // when DataContractSerializer threw.
                var serializer = new XmlSerializer(propertyType);
                using (var stream = new MemoryStream())
                {
                    serializer.Serialize(stream, propertyValue);
                    stream.Position = 0;
                    using (var reader = XmlReader.Create(stream))
                    {
                        reader.MoveToContent();
                        writer.WriteAttributeString("SerializationMethod", PropertyValueSerializationMethod.XmlSerializer.ToString());
                        writer.WriteNode(reader, false);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                serializationExceptions.Add(ex);
            }

            // Use binary serialization
            try
            {
                // The binary payload is stored as Base64 text, and the reader decodes it in the
                // BinarySerializer case.
                var serializer = new BinaryFormatter();
                using (var stream = new MemoryStream())
                {
                    serializer.Serialize(stream, propertyValue);
                    writer.WriteAttributeString("SerializationMethod", PropertyValueSerializationMethod.BinarySerializer.ToString());
                    writer.WriteString(Convert.ToBase64String(stream.ToArray()));
                }
                return;
            }
            catch (Exception ex)
            {
                serializationExceptions.Add(ex);
            }

            // We could not serialize the value
            throw new SerializationException(
                $"Can not serialize value of type {propertyType}",
                new AggregateException(serializationExceptions));
        }

        /// <summary>
        /// A valueType passed in from a collection takes the place of the element's own Type
        /// attribute. The SerializationMethod attribute decides between text parsing and the three
        /// fallback formats written by WriteScalarPropertyValue.
        /// </summary>
        private object ReadScalarPropertyValue(XmlReader reader, Type valueType = null)
        {
            var propertyType = valueType ?? TypeFromString(reader.GetAttribute("Type"));
            var serializationMethod = reader.ReadOptionalAttribute("SerializationMethod", 
                x => (PropertyValueSerializationMethod)Enum.Parse(typeof(PropertyValueSerializationMethod), x));
            var dimension = reader.ReadOptionalAttribute("Dimension", x => (Dimension?)Enum.Parse(typeof(Dimension), x));
            switch (serializationMethod)
            {
                case PropertyValueSerializationMethod.String:
                    {
                        // ReadElementContentAsString consumes the whole element, so the attributes
                        // must be read before this line, as they are above.
                        var propertyValueStr = reader.ReadElementContentAsString();
                        // The checks follow the same order as the writer: enum, primitive,
                        // DimValue, EntityReference, TypeConverter and finally Parse(string). Any
                        // exception from them makes the raw text the result, so "abc" stored with
                        // Type Int32 comes back as the string "abc" instead of failing the whole
                        // read.
                        try
                        {
                            if (propertyType.IsEnum)
                                return Enum.Parse(propertyType, propertyValueStr);
                            // ChangeType with the invariant culture turns "1.5" into the double
                            // 1.5, matching how the primitive was written.
                            if (propertyType.IsPrimitive)
                                return Convert.ChangeType(propertyValueStr, propertyType, CultureInfo.InvariantCulture);

                            // DimValue
                            if (propertyType == typeof(DimValue))
                            {
                                if (dimension != null)
                                    return DimValue.Parse(propertyValueStr, dimension.Value);
                                else
                                    return DimValue.Parse(propertyValueStr);
                            }

                            // EntityReference
                            var entityReference = propertyType == typeof(EntityReference);
                            if (entityReference)
                                return EntityReference.ParseFromSerializationString(propertyValueStr);

                            // Type conversion
                            var converter = TypeDescriptor.GetConverter(propertyType);
                            // If no converter accepts strings, the method falls through to Parse.
                            // When the type has no Parse(string), GetMethod returns null, and the
                            // catch below returns the raw text.
                            if (converter != null && converter.CanConvertFrom(typeof(string))) // We have a specific converter
                                return converter.ConvertFromInvariantString(propertyValueStr);

                            // Calling Parse
                            return propertyType.GetMethod("Parse", new[] { typeof(string) })
                                .Invoke(null, new object[] { propertyValueStr });
                        }
                        catch
                        {
                            // Fallback to default serialization returning a string
                            return propertyValueStr;
                        }
                    }
                case PropertyValueSerializationMethod.DataContract:
                    {
                        // ReadStartElement consumes the start of the Property element, and
                        // MoveToContent reaches the embedded root that WriteNode copied in. After
                        // the object is read, ReadEndElement consumes the Property end tag, which
                        // leaves the reader where the enclosing loop expects it.
                        reader.ReadStartElement();
                        reader.MoveToContent();
                        var serializer = new DataContractSerializer(propertyType);
                        
                        var value = serializer.ReadObject(reader);
                        reader.MoveToContent();
                        reader.ReadEndElement();
                        return value;
                    }
                // Same nesting as the DataContract case, using XmlSerializer on the embedded root
                // element.
                case PropertyValueSerializationMethod.XmlSerializer:
                    {
                        reader.ReadStartElement();
                        reader.MoveToContent();
                        var serializer = new XmlSerializer(propertyType);
                        var value = serializer.Deserialize(reader);
                        reader.MoveToContent();
                        reader.ReadEndElement();
                        return value;
                    }
                case PropertyValueSerializationMethod.BinarySerializer:
                    {
                        // Decodes the Base64 text written by the binary fallback and deserializes
                        // it, using a binder built from the property type.
                        var value = reader.ReadElementContentAsString();
                        using (var stream = new MemoryStream(Convert.FromBase64String(value)))
                        {
                            var serializer = new BinaryFormatter();
                            serializer.Binder = new SerializationHelper.PropertyTypeBinder(propertyType);
                            var deserialized = serializer.Deserialize(stream);
                            return deserialized;
                        }
                    }
                    default:
                        throw new Exception($"Unknown serialization method: {serializationMethod}");
            }
        }

        /// <summary>
        /// Types with their own TypeCode, other than enums, are recorded by that code's name, for
        /// example int as "Int32" and string as "String". Enums are excluded because GetTypeCode
        /// returns the code of the underlying type, which would lose the enum type. Dimensional
        /// types and EntityReference use their short Name, mscorlib types use FullName, and
        /// everything else uses AssemblyQualifiedName.
        /// </summary>
        private string TypeToString(Type type)
        {
            var typeCode = Type.GetTypeCode(type);
            if (!(type.IsEnum || 
                typeCode == TypeCode.Object || 
                typeCode == TypeCode.Empty))
                return Enum.GetName(typeof(TypeCode), typeCode);

            if (type == typeof(DimValue) || DimUnitRepository.DescriptorsByType.ContainsKey(type))
                return type.Name;

            if (type == typeof(EntityReference))
                return type.Name;

            // Type.GetType finds mscorlib types from FullName alone, so they need no assembly part
            // in the file. Other types keep their assembly so that TypeFromString can load them.
            if (type.Assembly.FullName.StartsWith("mscorlib"))
                return type.FullName;

            return type.AssemblyQualifiedName;
        }

        /// <summary>
        /// Reverses TypeToString. A TypeCode name maps to the System type of the same name, for
        /// example "Int32" to System.Int32. Then come the fixed names DimValue and EntityReference,
        /// then registered dimensional types matched by short Name, and finally Type.GetType for
        /// full or assembly-qualified names.
        /// </summary>
        private Type TypeFromString(string typeName)
        {
            TypeCode typeCode;
            if (Enum.TryParse(typeName, out typeCode) && 
                typeCode != TypeCode.Object && 
                typeCode != TypeCode.Empty)
            {
                return Type.GetType("System." + Enum.GetName(typeof(TypeCode), typeCode));
            }

            if (typeName == "DimValue")
                return typeof(DimValue);
            if (typeName == "EntityReference")
                return typeof(EntityReference);   
            

            // The first registered descriptor type with a matching short Name is used, so two
            // registered types sharing a Name would resolve to whichever one the lookup meets
            // first.
            var type = DimUnitRepository.DescriptorsByType.Keys
                .Where(x => x.Name == typeName).FirstOrDefault();
            if (type != null)
                return type;

            type = Type.GetType(typeName);
            // A name that cannot be resolved stops the read with the name in the message, instead
            // of returning null to callers such as MakeGenericType.
            if (type == null)
                throw new Exception("Can not resolve property type (" + typeName + ")");

            return type;
        }

        #endregion
    }
}

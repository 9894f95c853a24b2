/*
 * Reads version 1.0 XML stackup documents into a StackupDocumentData graph; writing is not
 * supported. Deserialize checks the root element name, namespace and SerializerVersion, then a
 * chain of ReadXml overloads walks the tree: stackup, stackup-level master layers, stacks with
 * their layers, via and drill spans, and impedance profiles with their traces. Master layers are
 * collected into a list as they are read and merged only into the layers of the first stack, so
 * that merge happens only when the Layers element comes before Stacks. Likewise, a via type's
 * default kind is derived from the layers already added to its stack, so a stack's Layers must
 * precede its ViaTypes. Unknown elements are skipped at every level.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ImpedanceCalculator;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Implementation.Document.Configuration;
using Melnotro.LayerStackManager.Services;

#endregion

namespace Melnotro.LayerStackManager.Serialization
{
  /// <summary>
  /// A deserializer of stackup documents for format version 1.0.
  /// </summary>
  internal class StackupDocumentXmlSerializer_V1_0 : IStackupDocumentDataSerializerEngine
  {
    #region Constants
    /// <summary>
    /// Layer type ids that GetViaSpanTypeByLayers uses to pick out the signal and plane layers when
    /// it classifies a via span.
    /// </summary>
    public static readonly Guid SignalLayerTypeId = new Guid("{F4ECCD87-2CFB-4F37-BE50-4F3A272B4D01}");
    public static readonly Guid PlaneLayerTypeId = new Guid("{F59FAB94-C5ED-467D-94CD-F60A323C5D5B}");

    /// <summary>
    /// A layer as listed in the stackup-level Layers element; it is never stored in the result and
    /// only fills gaps in matching layers of the first stack.
    /// </summary>
    private class OldMasterLayerData
    {
      public Guid Id { get; set; }
      public Guid TypeId { get; set; }
      public string Name { get; set; }
      /// <summary>
      /// Keyed by property name after any "Imported." renaming; a repeated name keeps the last
      /// value read.
      /// </summary>
      public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }
    #endregion
    #region Fields and Properties
    #region Constants
    /// <summary>
    /// Document element name.
    /// </summary>
    public const string DocumentElementName = "LayerStack";
    /// <summary>
    /// Document xml namespace.
    /// </summary>
    public const string XmlNamespace = "";
    #endregion
    #region Properties
    public StackupDocumentFormat Format { get; } = StackupDocumentFormats.Xml_1_0;
    public Version MinReaderVersion { get; } = new Version("1.0.0.0");
    public bool CanSerialize
    {
      get { return false; }
    }
    public bool CanDeserialize
    {
      get { return true; }
    }
    #endregion
    #endregion
    #region Public methods
    #region CanDeserializeFrom()
    /// <summary>
    /// Runs the same root and version checks as Deserialize but answers false instead of throwing;
    /// malformed XML, an unparsable version or any other exception also gives false. Reading
    /// advances the stream, so a caller that then deserializes the same stream must reset its
    /// position first.
    /// </summary>
    public bool CanDeserializeFrom(Stream stream)
    {
      try
      {
        using (var xmlReader = XmlReader.Create(stream))
        {
          xmlReader.MoveToContent();
          if (xmlReader.LocalName != DocumentElementName || xmlReader.NamespaceURI != StackupDocumentXmlSerializer_V1_0.XmlNamespace)
          {
            return false;
          }
          // A document without SerializerVersion is treated as 1.0.0.0.
          var version = xmlReader.ReadOptionalAttribute("SerializerVersion", a => Version.Parse(a), new Version("1.0.0.0"));
          // Both conditions must hold to reject, so any version at or above the minimum passes:
          // "2.0" is accepted, "0.9" is rejected.
          if (Format.Version != version && version < MinReaderVersion)
          {
            return false;
          }

          return true;
        }
      }
      catch (Exception)
      {
        return false;
      }
    }
    #endregion
    #region Serialize()
    public void Serialize(Stream stream, IStackupDocumentData document, IStackupData masterStackupData)
    {
      throw new NotSupportedException();
    }
    #endregion
    #region Deserialize()
    /// <summary>
    /// Throws SerializationException for a wrong root element or an unsupported version; errors
    /// from parsing required attributes in the body propagate unchanged.
    /// </summary>
    public StackupDocumentData Deserialize(Stream stream)
    {
      using (var xmlReader = XmlReader.Create(stream))
      {
        xmlReader.MoveToContent();
        if (xmlReader.LocalName != DocumentElementName || xmlReader.NamespaceURI != StackupDocumentXmlSerializer_V1_0.XmlNamespace)
        {
          throw new SerializationException("Invalid stackup document format");
        }
        var version = xmlReader.ReadOptionalAttribute("SerializerVersion", a => Version.Parse(a), new Version("1.0.0.0"));
        if (Format.Version != version && version < MinReaderVersion)
        {
          throw new SerializationException($"Stackup document format has version {version} which is not supported");
        }
       
        var document = new StackupDocumentData();
        ReadXml(xmlReader, document);
        return document;
      }
    }
    #endregion
    #endregion

    #region Private methods

    private void ReadXml(XmlReader reader, StackupDocumentData document)
    {
      document.Version = new Version("1.0.0.0");
      // Id is required on the root; Guid.Parse throws when it is missing or malformed.
      document.DocumentId = Guid.Parse(reader.GetAttribute("Id"));

      document.Stackup = new StackupData();
      ReadXml(reader, document.Stackup);
    }

    private void ReadXml(XmlReader reader, StackupData stackup)
    {
      // A missing Type means Regular; an unrecognized value throws through GetStackupType.
      stackup.Type = reader.ReadOptionalAttribute("Type", a => GetStackupType(a), StackupType.Regular);
      // Filled while the Layers section is read and handed to each stack as it is read, so it
      // holds only master layers that appear earlier in the file.
      var oldMasterLayers = new List<OldMasterLayerData>();

      reader.ReadChildElements(() =>
      {
        switch (reader.LocalName)
        {
          case "Layers":
            reader.ReadChildElements(() =>
            {
              if (reader.LocalName == "Layer")
              {
                var oldMasterLayer = new OldMasterLayerData();
                ReadXml(reader, oldMasterLayer);
                oldMasterLayers.Add(oldMasterLayer);
              }
              else
              {
                reader.Skip();
              }
            });
            break;

          case "Stacks":
            reader.ReadChildElements(() =>
            {
              if (reader.LocalName == "Stack")
              {
                var layerStack = new LayerStackData();
                // Only the first stack read (the list is still empty) is marked as the default
                // stack and receives master layer data.
                ReadXml(reader, layerStack, stackup, oldMasterLayers, stackup.Stacks.Count == 0);
                stackup.Stacks.Add(layerStack);
              }
              else
              {
                reader.Skip();
              }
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
              {
                reader.Skip();
              }
            });
            break;

          default:
            reader.Skip();
            break;
        }
      });
    }

    /// <summary>
    /// Maps the stackup Type attribute text, case-sensitively, to StackupType and throws for
    /// anything else.
    /// </summary>
    private StackupType GetStackupType(string s)
    {
      switch (s)
      {
        case "Regular": return StackupType.Regular;
        case "PrintedElectronics": return StackupType.PrintedElectronics;
        default: throw new Exception("Unknown stackup type: " + s);
      }
    }

    #region Skeleton
    /// <summary>
    /// Id and Type are required and must parse as Guids; Name may be absent and becomes null.
    /// </summary>
    private void ReadXml(XmlReader reader, OldMasterLayerData oldMasterLayer)
    {
      oldMasterLayer.Id = Guid.Parse(reader.GetAttribute("Id"));
      oldMasterLayer.TypeId = Guid.Parse(reader.GetAttribute("Type"));
      oldMasterLayer.Name = reader.ReadOptionalAttribute("Name", a => a, null);

      reader.ReadChildElements(() =>
      {
        if (reader.LocalName == "Properties")
        {
          reader.ReadChildElements(() =>
          {
            if (reader.LocalName == "Property")
            {
              var propertyName = reader.GetAttribute("Name");
              // Renames legacy imported properties, for example "Imported.Foo" becomes the
              // configured prefix followed by "Foo".
              if (propertyName.StartsWith("Imported."))
              {
                propertyName = Config.ImportedMaterialPropertyNamePrefix + propertyName.Substring("Imported.".Length);
              }
              var propertyValue = ReadPropertyValue(reader);
              oldMasterLayer.Properties[propertyName] = propertyValue;
            }
            else
            {
              reader.Skip();
            }
          });
        }
        else
        {
          reader.Skip();
        }
      });
    }

    /// <summary>
    /// The IsService attribute is read into IsManaged; Type, IsFlex and IsService default to
    /// Regular, false and false when absent.
    /// </summary>
    private void ReadXml(XmlReader reader, LayerStackData layerStack, StackupData stackup, List<OldMasterLayerData> oldMasterLayers, bool isDefaultStack)
    {
      layerStack.Id = Guid.Parse(reader.GetAttribute("Id"));
      layerStack.Name = reader.ReadOptionalAttribute("Name", a => a, null);
      layerStack.Type = reader.ReadOptionalAttribute("Type", a => (LayerStackType) Enum.Parse(typeof(LayerStackType), a), LayerStackType.Regular);
      layerStack.IsFlex = reader.ReadOptionalAttribute("IsFlex", a => Boolean.Parse(a), false);
      layerStack.IsManaged = reader.ReadOptionalAttribute("IsService", a => Boolean.Parse(a), false);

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
                if (isDefaultStack)
                {
                  // Picks the first master layer with the same Id; values already on the stack
                  // layer win, and only an empty name, an empty TypeId and property keys the layer
                  // lacks are taken from it.
                  var oldMasterLayer = oldMasterLayers.Where(oml => oml.Id.Equals(layer.Id)).FirstOrDefault();
                  if (oldMasterLayer != null)
                  {
                    if (string.IsNullOrEmpty(layer.Name))
                    {
                      layer.Name = oldMasterLayer.Name;
                    }
                    if (layer.TypeId.Equals(Guid.Empty))
                    {
                      layer.TypeId = oldMasterLayer.TypeId;
                    }
                    foreach (var property in oldMasterLayer.Properties.Keys.Where(p => !layer.Properties.ContainsKey(p)).ToList())
                    {
                      layer.Properties[property] = oldMasterLayer.Properties[property];
                    }
                  }
                }
                layerStack.Layers.Add(layer);
              }
              else
              {
                reader.Skip();
              }
            });
            break;
          case "ViaTypes":
            reader.ReadChildElements(() =>
            {
              if (reader.LocalName == "ViaType")
              {
                var viaSpan = new ViaSpanData();
                // The via span's default type is computed from layerStack.Layers, so it only sees
                // layers added before this ViaTypes element.
                ReadXml(reader, viaSpan, layerStack.Id, layerStack);
                layerStack.ViaSpans.Add(viaSpan);
              }
              else
              {
                reader.Skip();
              }
            });
            break;
          case "DrillPairs":
            reader.ReadChildElements(() =>
            {
              if (reader.LocalName == "DrillPair")
              {
                var drillPair = new DrillSpanData();
                ReadXml(reader, drillPair);
                layerStack.DrillSpans.Add(drillPair);
              }
              else
              {
                reader.Skip();
              }
            });
            break;
          default:
            reader.Skip();
            break;
        }
      });
    }

    /// <summary>
    /// Reads a stack layer from LayerId rather than Id. Properties sit directly under Layer, and
    /// their names are not given the "Imported." renaming that master layer properties get.
    /// </summary>
    private void ReadXml(XmlReader reader, LayerData layer, LayerStackData stack)
    {
      layer.Id = Guid.Parse(reader.GetAttribute("LayerId"));
      layer.TypeId = reader.ReadOptionalAttribute("Type", a => Guid.Parse(a));
      layer.Name = reader.GetAttribute("Name");
      // IsEnabled and IsShared both default to true when absent.
      layer.IsEnabled = reader.ReadOptionalAttribute("IsEnabled", a => Boolean.Parse(a), true);
      layer.IsShared = reader.ReadOptionalAttribute("IsShared", a => Boolean.Parse(a), true);

      reader.ReadChildElements(() =>
      {
        if (reader.LocalName == "Property")
        {
          var propertyName = reader.GetAttribute("Name");
          object propertyValue = ReadPropertyValue(reader);
          layer.Properties[propertyName] = propertyValue;
        }
        else
        {
          reader.Skip();
        }
      });
    }

    /// <summary>
    /// Name and both end layers are optional; IsSymmetric defaults to false.
    /// </summary>
    private void ReadXml(XmlReader reader, ViaSpanData viaSpan, Guid stackId, LayerStackData layerStack)
    {
      viaSpan.Id = Guid.Parse(reader.GetAttribute("Id"));
      viaSpan.CustomName = reader.ReadOptionalAttribute("Name", a => a, null);
      viaSpan.StartLayerId = reader.ReadOptionalAttribute("FirstLayerId", a => new Guid?(Guid.Parse(a)));
      viaSpan.StopLayerId = reader.ReadOptionalAttribute("LastLayerId", a => new Guid?(Guid.Parse(a)));
      viaSpan.IsSymmetric = reader.ReadOptionalAttribute("IsSymmetric", a => Boolean.Parse(a), false);
      // The fallback kind is passed as an argument, so GetViaSpanTypeByLayers runs even when a
      // Type attribute is present; its result is used only when Type is absent.
      viaSpan.Type = reader.ReadOptionalAttribute("Type", a => (ViaSpanType)Enum.Parse(typeof(ViaSpanType), a), GetViaSpanTypeByLayers(layerStack, viaSpan.StartLayerId, viaSpan.StopLayerId));

      // Via spans carry no child content in this format; any children are consumed and ignored.
      reader.ReadChildElements(() =>
      {
        reader.Skip();
      });
    }

    /// <summary>
    /// Name may be absent, leaving CustomName null; Type defaults to Plated and the end layers are
    /// optional.
    /// </summary>
    private void ReadXml(XmlReader reader, DrillSpanData drillSpan)
    {
      drillSpan.Id = Guid.Parse(reader.GetAttribute("Id"));
      drillSpan.CustomName = reader.GetAttribute("Name");
      drillSpan.Type = reader.ReadOptionalAttribute("Type", a => (DrillSpanType)Enum.Parse(typeof(DrillSpanType), a), DrillSpanType.Plated);
      drillSpan.StartLayerId = reader.ReadOptionalAttribute("FirstLayerId", a => new Guid?(Guid.Parse(a)));
      drillSpan.StopLayerId = reader.ReadOptionalAttribute("LastLayerId", a => new Guid?(Guid.Parse(a)));

      reader.ReadChildElements(() =>
      {
        reader.Skip();
      });
    }

    /// <summary>
    /// Id and Type are required; Impedance and Tolerance default to zero. Tolerance is parsed as a
    /// RelativeValue and then converted to RelativePercentValue.
    /// </summary>
    private void ReadXml(XmlReader reader, ImpedanceProfileData impedanceProfile, StackupData stackup)
    {
      impedanceProfile.Id = Guid.Parse(reader.GetAttribute("Id"));
      impedanceProfile.CustomName = reader.ReadOptionalAttribute("Name", a => a, null);
      impedanceProfile.Type = (ImpedanceProfileType)Enum.Parse(typeof(ImpedanceProfileType), reader.GetAttribute("Type"));
      impedanceProfile.Impedance = reader.ReadOptionalAttribute("Impedance", a => ElectricResistanceValue.Parse(a, CultureInfo.InvariantCulture), ElectricResistanceValue.Zero);
      impedanceProfile.Tolerance = (RelativePercentValue)reader.ReadOptionalAttribute("Tolerance", a => RelativeValue.Parse(a, CultureInfo.InvariantCulture), RelativeValue.Zero);

      reader.ReadChildElements(() =>
      {
        var name = reader.LocalName;
        switch (name)
        {
          case "Traces":
            reader.ReadChildElements(() =>
            {
              if (reader.LocalName == "Trace")
              {
                var transmissionLine = new TransmissionLineData();
                ReadXml(reader, transmissionLine, impedanceProfile);
                // Traces are stored on the stackup, not on the profile; they stay tied to it only
                // through the profile Id inside their TransmissionLineId.
                stackup.TransmissionLines.Add(transmissionLine);
              }
              else
              {
                reader.Skip();
              }
            });
            break;

          default:
            reader.Skip();
            break;
        }
      });
    }

    /// <summary>
    /// LayerId, StackId and CalcMode are required. The line's identity combines the owning
    /// profile's Id with these layer and stack ids.
    /// </summary>
    private void ReadXml(XmlReader reader, TransmissionLineData transmissionLine, ImpedanceProfileData impedanceProfile)
    {
      var layerId = Guid.Parse(reader.GetAttribute("LayerId"));
      var stackId = Guid.Parse(reader.GetAttribute("StackId"));
      transmissionLine.Id = new TransmissionLineId(impedanceProfile.Id, layerId, stackId);
      transmissionLine.IsEnabled = reader.ReadOptionalAttribute("IsEnabled", a => Boolean.Parse(a), true);
      // When the attribute is absent, a trace counts as differential exactly when its profile is
      // Differential.
      transmissionLine.IsDifferential = reader.ReadOptionalAttribute("IsDifferential", a => Boolean.Parse(a), impedanceProfile.Type == ImpedanceProfileType.Differential);
      transmissionLine.CalcMode = (TLCalculationMode)Enum.Parse(typeof(TLCalculationMode), reader.GetAttribute("CalcMode"));
      transmissionLine.TopRefLayerId = reader.ReadOptionalAttribute("TopRefLayerId", a => new Guid?(Guid.Parse(a)));
      transmissionLine.BottomRefLayerId = reader.ReadOptionalAttribute("BottomRefLayerId", a => new Guid?(Guid.Parse(a)));
      transmissionLine.TraceWidth = reader.ReadOptionalAttribute("TraceWidth", a => new LengthValue?(LengthValue.Parse(a, CultureInfo.InvariantCulture)));
      transmissionLine.EtchFactor = reader.ReadOptionalAttribute("EtchFactor", a => new DimensionlessValue?(DimensionlessValue.Parse(a, CultureInfo.InvariantCulture)));
      transmissionLine.TraceGap = reader.ReadOptionalAttribute("TraceGap", a => new LengthValue?(LengthValue.Parse(a, CultureInfo.InvariantCulture)));
      var impedanceValue = reader.ReadOptionalAttribute("CalculatedImpedance", a => new ElectricResistanceValue?(ElectricResistanceValue.Parse(a, CultureInfo.InvariantCulture)));
      var propagationDelayValue = reader.ReadOptionalAttribute("PropagationSpeed", a => new PropagationDelayValue?(PropagationDelayValue.Parse(a, CultureInfo.InvariantCulture)));

      // Electric parameters are created only when CalculatedImpedance is present; a
      // PropagationSpeed given without it is dropped.
      if (impedanceValue != null)
      {
        var tlElectricParameters = new TLElectricParameters();
        transmissionLine.ElectricParameters = tlElectricParameters;
        // A single-ended line stores Z; a pair stores its differential impedance, twice Zo.
        if (!transmissionLine.IsDifferential)
        {
          tlElectricParameters.Z = new ElectricResistanceValue?(impedanceValue.Value);
          // A missing PropagationSpeed is stored as zero rather than left null.
          tlElectricParameters.TP = new PropagationDelayValue?(propagationDelayValue ?? PropagationDelayValue.Zero);
        }
        else
        {
          // For example, a stored CalculatedImpedance of 90 gives Zo = 45.
          tlElectricParameters.Zo = new ElectricResistanceValue?(impedanceValue.Value * 0.5);
          tlElectricParameters.TP = new PropagationDelayValue?(propagationDelayValue ?? PropagationDelayValue.Zero);
        }
      }


      // Trace children carry nothing this reader uses and are skipped.
      reader.ReadChildElements(() =>
      {
        reader.Skip();
      });
    }
    #endregion

    /// <summary>
    /// Reads a property element's text as its value. The Id attribute has to be read first, because
    /// ReadElementContentAsString moves the reader past the element. An Id that parses as a Guid
    /// turns the value into an EntityReference that pairs that Guid with the text. A missing, empty
    /// or unparsable Id gives the plain text.
    /// </summary>
    private object ReadPropertyValue(XmlReader reader)
    {
      var id = reader.GetAttribute("Id");
      var reference = reader.ReadElementContentAsString();
      Guid entityId;
      if (!string.IsNullOrEmpty(id) && Guid.TryParse(id, out entityId))
      {
        return new EntityReference(entityId, reference);
      }
      else
      {
        return reference;
      }
    }

    /// <summary>
    /// Classifies a via by where its ends fall among the stack's signal and plane layers, in stack
    /// order. An end that is null or not found counts as the outermost layer on its side. For
    /// example, with [A, B, C, D]: B to D gives indices 1 and 3, which is Blind; B to C is Buried;
    /// A to D is Through.
    /// </summary>
    private ViaSpanType GetViaSpanTypeByLayers(LayerStackData layerStack, Guid? firstLayerId, Guid? lastLayerId)
    {
      var signalOrPlanes = layerStack.Layers.Where(layer => layer.TypeId == SignalLayerTypeId || layer.TypeId == PlaneLayerTypeId).ToList();
      int firstIndex = signalOrPlanes.FirstIndexWhere(x => x.Id == firstLayerId);
      if (firstIndex < 0)
      {
        firstIndex = 0;
      }
      int lastIndex = signalOrPlanes.LastIndexWhere(x => x.Id == lastLayerId);
      if (lastIndex < 0)
      {
        // With no signal or plane layers at all, both indices end up 0 and -1, which match the
        // Through case.
        lastIndex = signalOrPlanes.Count - 1;
      }
      if (firstIndex == 0 && lastIndex == signalOrPlanes.Count - 1)
      {
        return ViaSpanType.Through;
      }
      else if (firstIndex == 0 || lastIndex == signalOrPlanes.Count - 1)
      {
        return ViaSpanType.Blind;
      }
      else
      {
        return ViaSpanType.Buried;
      }
    }
    #endregion
  }
}

/*
 * Declares fixed ids for the default material types and surface-finish processes, and loads
 * layer-type schema extensions from XML. The provider reads a LayerSchemaExtension document and
 * builds one extension per Type element, containing its groups, property extensions and material
 * property maps. Each extension is stored keyed by layer type id, and a later entry for the same
 * id replaces an earlier one. Lookups go through that keyed collection until Clear empties it. The
 * three remaining classes are plain holders that the reader fills in.
 */
namespace Melnotro.LayerStackManager.LayerSchema
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.ExtensibleLibraries;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Extensions;

    public static class DefaultMaterialsSchemaTypes
    {
        /// <summary>
        /// Declared static readonly because a Guid cannot be a C# constant. Each value is parsed
        /// once, when the class is first used.
        /// </summary>
        public static readonly Guid PcbLayerMaterialTypeId = new Guid("68edf46d-ac61-4174-b11f-6cc643a345c1");
        public static readonly Guid ConductiveLayerMaterialTypeId = new Guid("ae757cd9-a644-48a7-a3f8-9337580d1b57");
        public static readonly Guid FoilLayerMaterialTypeId = new Guid("4be0915d-5b0d-4c59-8fae-d57f8650d474");
        public static readonly Guid DielectricLayerMaterialTypeId = new Guid("58575900-6e27-4a35-bb32-a413aee68804");
        public static readonly Guid SurfaceLayerMaterialTypeId = new Guid("9109e981-d54f-4a55-a2d6-411d58cb5c47");
        public static readonly Guid CoreLayerMaterialTypeId = new Guid("27d70fdc-4c4e-4774-bfac-7efbb48cde47");
        public static readonly Guid PrepregLayerMaterialTypeId = new Guid("e04a4e7f-10f0-42df-add7-587710efd89e");
        public static readonly Guid SoldermaskLayerMaterialTypeId = new Guid("968469a9-c799-46e2-bc61-c05b2553ab48");
        public static readonly Guid FlexCoverlayLayerMaterialTypeId = new Guid("cd632416-6fe1-4ea1-bb89-01d4b2eae217");

        public static readonly Guid PcbSurfaceFinishLayerProcessTypeId = new Guid("c3befca0-1ed4-44c1-bd65-1f78fc15dd56");
        public static readonly Guid HASLPlatingProcessTypeId = new Guid("e8b99bb8-b51f-4a6e-a0fc-7439b27f8c76");
        public static readonly Guid ENIGPlatingProcessTypeId = new Guid("b6b5d288-d4b3-4b60-857f-b949da02a37a");
        public static readonly Guid OSPPlatingProcessTypeId = new Guid("d782f951-a176-457d-bef0-463bd4d45ad7");
        public static readonly Guid IAuPlatingProcessTypeId = new Guid("0800b1d6-17ee-40e9-adba-334c59a1066e");
        public static readonly Guid ISnPlatingProcessTypeId = new Guid("4dcb0c85-3a3d-4462-9e84-a89dc57f4b84");

        public static readonly Guid PELayerMaterialTypeId = new Guid("7c1d9ee0-3500-4ed1-aa62-6ad475eedc4e");
        public static readonly Guid PEConductiveMaterialTypeId = new Guid("d2d95de9-8a58-4fcf-9a19-dee42dceb554");
        public static readonly Guid PENonConductiveMaterialTypeId = new Guid("d145d278-8dce-4c31-a2bf-2cdd89e92265");
    }

    /// <summary>
    /// Loaded content accumulates across calls. Each AppendFromXml adds to, or overrides, what
    /// earlier calls loaded, until Clear is called.
    /// </summary>
    public class LayerSchemaExtensionProvider : ILayerSchemaExtensionProvider
    {
        public void Clear()
        {
            LayerTypeExtensions.Clear();
        }

        public void AppendFromXml(System.IO.Stream stream)
        {
            // With default settings the XmlReader leaves the caller's stream open, so the caller
            // still owns the stream and disposes it.
            using (var reader = System.Xml.XmlReader.Create(stream))
            {
                // The returned flag is discarded, so a document whose root element is not the
                // expected one is ignored without an error.
                AppendFromXml(reader);
            }
        }

        public IEnumerable<ILayerTypeSchemaExtension> GetAllLayerTypeExtensions()
        {
            // Returns the stored collection itself, so later Append or Clear calls are visible
            // through it.
            return LayerTypeExtensions;
        }

        public ILayerTypeSchemaExtension GetLayerTypeExtension(Guid layerTypeId)
        {
            return LayerTypeExtensions.Dictionary.GetOrDefault(layerTypeId);
        }

        public IEnumerable<ILayerPropertySchemaExtension> GetAllLayerTypePropertyExtensions()
        {
            return LayerTypeExtensions.SelectMany(lte => lte.PropertyExtensions);
        }

        /// <summary>
        /// A property id carries its layer type id. The owning type's extension is found first, and
        /// the property is then looked up inside it. An unknown type returns null before the second
        /// lookup.
        /// </summary>
        public ILayerPropertySchemaExtension GetLayerPropertyExtension(PropertyId propertyId)
        {
            var lte = LayerTypeExtensions.Dictionary.GetOrDefault(propertyId.TypeId);

            if (lte == null)
            {
                return null;
            }

            return lte.PropertyExtensions.Dictionary.GetOrDefault(propertyId);
        }

        /// <summary>
        /// Returns false without reading further when the root is not LayerSchemaExtension in the
        /// expected namespace. Otherwise it processes the root's children, and only Type elements
        /// are kept.
        /// </summary>
        private bool AppendFromXml(System.Xml.XmlReader reader)
        {
            reader.MoveToContent();

            if (reader.LocalName != "LayerSchemaExtension" ||
                reader.NamespaceURI != "http://melnotro.com/ns/LayerStackManager")
            {
                return false;
            }

            // Each Type element needs an Id attribute in Guid form. Guid.Parse throws on a missing
            // or malformed Id, which stops the load part-way with the earlier types already added.
            reader.ReadChildElements(() =>
            {
                if (reader.LocalName == "Type")
                {
                    var layerTypeExtension = new LayerTypeSchemaExtension
                    {
                        LayerTypeId = Guid.Parse(reader.GetAttribute("Id"))
                    };

                    reader.ReadChildElements(() =>
                    {
                        if (reader.LocalName == "Groups")
                        {
                            this.ReadTypeGroups(reader, layerTypeExtension);
                        }
                        else if (reader.LocalName == "Properties")
                        {
                            this.ReadPropertyExtensions(reader, layerTypeExtension);
                        }
                        else if (reader.LocalName == "MaterialPropertyMap")
                        {
                            this.ReadMaterialPropertyMap(reader, layerTypeExtension);
                        }
                    });

                    // A later Type element with the same id replaces the earlier extension
                    // wholesale. Groups and properties are not merged.
                    LayerTypeExtensions.AddOrReplace(layerTypeExtension);
                }
                else
                {
                    reader.Skip();
                }
            });

            return true;
        }

        private void ReadTypeGroups(System.Xml.XmlReader reader, LayerTypeSchemaExtension layerTypeExtension)
        {
            // Groups are a comma-separated list. For " a, b,,a " the split gives " a", " b", "",
            // "a ". Trimming and dropping blanks leaves a, b, a, and the set keeps a and b.
            var content = reader.ReadElementContentAsString();
            if (!string.IsNullOrEmpty(content))
            {
                layerTypeExtension.Groups.AddRange(
                    content.Split(',')
                    .Select(s => s.Trim())
                    .Where(s => !string.IsNullOrWhiteSpace(s)));
            }
        }

        private void ReadPropertyExtensions(System.Xml.XmlReader reader, LayerTypeSchemaExtension layerTypeExtension)
        {
            reader.ReadChildElements(() =>
            {
                if (reader.LocalName == "Property")
                {
                    var propertyName = reader.GetAttribute("Name");
                    // Property extensions are keyed by this PropertyId, which is built from the
                    // owning type's id and the Name attribute.
                    var propertyId = new PropertyId(layerTypeExtension.LayerTypeId, null, propertyName);
                    // ExcludeFromStackSymmetry is optional. When the attribute is present,
                    // bool.Parse reads it, accepting true or false in any letter case, and it
                    // throws on anything else.
                    var propertyExtension = new LayerPropertySchemaExtension
                    {
                        PropertyId = propertyId,
                        ExcludeFromStackSymmetry = reader.ReadOptionalAttribute(
                            "ExcludeFromStackSymmetry",
                            a => bool.Parse(a))
                    };

                    // Any child content of a Property element is skipped, so the reader finishes
                    // positioned past the whole element.
                    reader.ReadChildElements(() =>
                    {
                        reader.Skip();
                    });

                    layerTypeExtension.PropertyExtensions.Add(propertyExtension);
                }
                else
                {
                    reader.Skip();
                }
            });
        }

        private void ReadMaterialPropertyMap(System.Xml.XmlReader reader, LayerTypeSchemaExtension layerTypeExtension)
        {
            // Read before descending into the children, because attributes are only available
            // while the reader sits on the element's start tag.
            layerTypeExtension.MaterialRefPropertyName = reader.GetAttribute("MaterialRefProperty");

            reader.ReadChildElements(() =>
            {
                if ("PropertyMap" == reader.LocalName)
                {
                    // Each map is keyed by its RefName. MapTo names the target layer property, and
                    // DoNotMap is an optional bool parsed like ExcludeFromStackSymmetry.
                    var propertyMap = new MaterialPropertyMap
                    {
                        MaterialPropertyName = reader.GetAttribute("RefName"),
                        LayerPropertyName = reader.GetAttribute("MapTo"),
                        DoNotMap = reader.ReadOptionalAttribute("DoNotMap", a => bool.Parse(a))
                    };

                    reader.ReadChildElements(() =>
                    {
                        reader.Skip();
                    });

                    layerTypeExtension.MaterialPropertyMaps.Add(propertyMap);
                }
                else
                {
                    reader.Skip();
                }
            });
        }

        /// <summary>
        /// Keyed by LayerTypeId, so type lookups are direct and AddOrReplace keeps one entry per
        /// layer type.
        /// </summary>
        private Infrastructure.Collections.HashedCollection<Guid, LayerTypeSchemaExtension>
            LayerTypeExtensions { get; } = new Infrastructure.Collections.HashedCollection<Guid, LayerTypeSchemaExtension>(lte => lte.LayerTypeId);
    }

    public class LayerTypeSchemaExtension : ILayerTypeSchemaExtension
    {
        public Guid LayerTypeId { get; set; }

        public string MaterialRefPropertyName { get; set; }

        /// <summary>
        /// The explicit interface member exposes the same maps as a read-only collection of the
        /// interface type, still keyed by material property name.
        /// </summary>
        Infrastructure.Collections.IReadOnlyHashedCollection<string, IMaterialPropertyMap>
            ILayerTypeSchemaExtension.MaterialPropertyMaps => MaterialPropertyMaps.AsGeneralizedReadOnlyHashedCollection<string, MaterialPropertyMap, IMaterialPropertyMap>();

        IEnumerable<string> ILayerTypeSchemaExtension.Groups => Groups;

        /// <summary>
        /// A set, so a group name that repeats within one list, or across several Groups elements,
        /// is stored once.
        /// </summary>
        public HashSet<string> Groups { get; } = new HashSet<string>();

        public Infrastructure.Collections.HashedCollection<PropertyId, LayerPropertySchemaExtension>
            PropertyExtensions { get; } = new Infrastructure.Collections.HashedCollection<PropertyId, LayerPropertySchemaExtension>(pe => pe.PropertyId);

        public Infrastructure.Collections.HashedCollection<string, MaterialPropertyMap>
            MaterialPropertyMaps { get; } = new Infrastructure.Collections.HashedCollection<string, MaterialPropertyMap>(mpm => mpm.MaterialPropertyName);
    }

    public class LayerPropertySchemaExtension : ILayerPropertySchemaExtension
    {
        public PropertyId PropertyId { get; set; }

        public bool ExcludeFromStackSymmetry { get; set; }
    }

    public class MaterialPropertyMap : IMaterialPropertyMap
    {
        public string MaterialPropertyName { get; set; }

        public string LayerPropertyName { get; set; }

        public bool DoNotMap { get; set; }
    }
}

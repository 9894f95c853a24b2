/*
 * Identifies layer types in two ways and answers classification questions about layers. Fixed
 * Guids name the standard and printed-electronics layer types. The extension methods instead read
 * group strings from a schema extension linked to a type's metadata, which they find by walking
 * the type and its base types. Every group predicate funnels into BelongsToGroup, and the ILayer
 * overloads forward to the metadata of layer.Type, so both forms give the same answer. The
 * LayerData predicates and IsElectricalLayerTypeId compare raw type ids against the fixed Guids,
 * so they never consult groups or base types.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Ids of the printed-electronics layer types. PEConductiveLayerTypeId is also one of the three
    /// ids that IsElectricalLayerTypeId accepts.
    /// </summary>
    public static class PELayerSchemaTypes
    {
        public static readonly Guid PELayerTypeId = new Guid("{8053A284-8886-43E8-BAA0-5AA1D8DE97D1}");
        public static readonly Guid PEConductiveLayerTypeId = new Guid("{C558FE3F-D914-4761-9D82-A12591CEB133}");
        public static readonly Guid PENonConductiveLayerTypeId = new Guid("{18BE3C27-BFEB-4BBA-8E9A-DF4CAEEE1731}");
        public static readonly Guid PEIsolationLayerTypeId = new Guid("{8590CC63-42D8-48CB-8307-72991910BCC9}");
        public static readonly Guid PECoreLayerTypeId = new Guid("{E9A93AD8-17EE-438C-A1B6-92A3995DFDA8}");
        public static readonly Guid PEPrepregLayerTypeId = new Guid("{743DE2F9-2902-4E35-B39C-BACD385F87DD}");
    }

    /// <summary>
    /// Ids of the standard layer types. Several of them are compared directly by the LayerData
    /// predicates and by IsElectricalLayerTypeId further down.
    /// </summary>
    public static class StandardLayerSchemaTypes
    {
        // Conductive
        public static readonly Guid FoilLayerTypeId = new Guid("{31E48829-E750-4C28-95E0-1A8313F0158E}");
        public static readonly Guid PlaneLayerTypeId = new Guid("{F59FAB94-C5ED-467D-94CD-F60A323C5D5B}");
        public static readonly Guid SignalLayerTypeId = new Guid("{F4ECCD87-2CFB-4F37-BE50-4F3A272B4D01}");
        public static readonly Guid SurfaceFinishLayerTypeId = new Guid("{B0827674-798C-4CF8-807C-8E6C2A11C145}");

        // Isolation
        public static readonly Guid IsolationLayerTypeId = new Guid("{92B02D5E-8D69-48A8-880E-AC4B77DB099D}");
        public static readonly Guid CoreLayerTypeId = new Guid("{136C62EF-1FA6-4897-AE71-7E797B632B92}");
        public static readonly Guid PrepregLayerTypeId = new Guid("{1A79611A-039D-4D40-A204-53C26C50F8B5}");

        public static readonly Guid PlatingLayerTypeId = new Guid("{90B89AA0-A48A-45F4-82F5-B3ECA4EC8CCE}");
        /// <summary>
        /// This holds the same Guid as PlatingLayerTypeId, so the two names are interchangeable.
        /// Static readonly initializers run in textual order, so this line must stay below
        /// PlatingLayerTypeId; placed above it, it would copy Guid.Empty.
        /// </summary>
        public static readonly Guid CopperPlatingLayerTypeId = PlatingLayerTypeId;
        public static readonly Guid AdhesiveLayerTypeId = new Guid("{448F9952-79BA-41D8-A8F4-4713EE7A3828}");
        public static readonly Guid StiffenerLayerTypeId = new Guid("{9FD889FA-C97A-401C-A066-E5F746678381}");
        public static readonly Guid MiscLayerTypeId = new Guid("{786B5F28-F093-4084-BBA7-46E8F4F24F55}");
        public static readonly Guid MarkingLayerTypeId = new Guid("{886956F5-B2E9-4114-93F3-F69AF872BFFB}");
    }

    /// <summary>
    /// Group names are plain slash-separated strings such as "Usage/Electric/Plane" and are matched
    /// exactly. No predicate here treats a deeper group as implying its parent group.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Searches the type, then type.BaseType, and so on up the chain, returning the first
        /// schema extension found. An extension on a derived type therefore shadows one on its
        /// base. A null type, or a chain with no extension anywhere, yields null.
        /// </summary>
        public static ILayerTypeSchemaExtension GetSchemaExtension(this Melnotro.ExtensibleLibraries.ITypeMetadata type)
        {
            for (; type != null; type = type.BaseType)
            {
                // The is-pattern both tests and casts. An object stored under this key that is not
                // an ILayerTypeSchemaExtension is ignored, and the search moves on to the base
                // type.
                if (type.LinkedObjects.GetOrDefault("LayerTypeSchemaExtension") is ILayerTypeSchemaExtension result)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Unlike the type overload, this looks only at the property itself and never at base
        /// metadata. A missing entry, or one of another type, gives null through as. The property
        /// must not be null, since LinkedObjects is read from it.
        /// </summary>
        public static ILayerPropertySchemaExtension GetSchemaExtension(this Melnotro.ExtensibleLibraries.IPropertyMetadata property)
        {
            return property.LinkedObjects.GetOrDefault("LayerPropertySchemaExtension") as ILayerPropertySchemaExtension;
        }

        public static System.Collections.Generic.IEnumerable<string> GetGroups(this Melnotro.ExtensibleLibraries.ITypeMetadata type)
        {
            // Returns an empty array instead of null when there is no extension or when the
            // extension's Groups is null, so callers can enumerate the result directly.
            return type.GetSchemaExtension()?.Groups ?? new string[0];
        }

        /// <summary>
        /// Returns the first group, in the extension's own order, whose text begins with the
        /// prefix, or null if none does. For example, with groups "Usage/Electric" then
        /// "Usage/Electric/Plane", the prefix "Usage/Electric" yields "Usage/Electric".
        /// string.StartsWith(string) compares using the current culture.
        /// </summary>
        public static string GetFirstGroupStartsWith(this Melnotro.ExtensibleLibraries.ITypeMetadata type, string group)
        {
            return type.GetGroups().Where(g => g.StartsWith(group)).FirstOrDefault();
        }

        /// <summary>
        /// This is an exact membership test against the extension's Groups, and a type with no
        /// extension in its chain belongs to no group. For example, a type listing only
        /// "Usage/Electric/Plane" passes IsElectricPlane but fails IsElectric.
        /// </summary>
        public static bool BelongsToGroup(this Melnotro.ExtensibleLibraries.ITypeMetadata type, string group)
        {
            var ext = type.GetSchemaExtension();
            if (ext == null)
                return false;

            return ext.Groups.Contains(group);
        }

        /// <summary>
        /// True only if every requested group is present. With no groups passed, All returns true
        /// for any type that has an extension, but the null check above still gives false for a
        /// type without one.
        /// </summary>
        public static bool BelongsToGroups(this Melnotro.ExtensibleLibraries.ITypeMetadata type, params string[] groups)
        {
            var ext = type.GetSchemaExtension();
            if (ext == null)
                return false;

            return groups.All(g => ext.Groups.Contains(g));
        }

        /// <summary>
        /// The ILayer overloads pass layer.Type to the metadata overloads above, so they return the
        /// same results as calls on the layer's type. A null layer throws when Type is read.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> GetGroups(this ILayer layer)
        {
            return layer.Type.GetGroups();
        }

        public static string GetFirstGroupStartsWith(this ILayer layer, string group)
        {
            return layer.Type.GetFirstGroupStartsWith(group);
        }

        public static bool BelongsToGroup(this ILayer layer, string group)
        {
            return layer.Type.BelongsToGroup(group);
        }

        public static bool BelongsToGroups(this ILayer layer, params string[] groups)
        {
            return layer.Type.BelongsToGroups(groups);
        }

        /// <summary>
        /// Each predicate below is one BelongsToGroup call on a fixed group string. Every call
        /// repeats the walk up the base-type chain.
        /// </summary>
        public static bool IsComponents(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Components"); }
        // covers electrical if_needed layers (e.g. if_needed in flex attribute may be plane or not), independent layers hosting STLs
        public static bool IsElectric(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Electric"); }
        public static bool IsElectricPlane(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Electric/Plane"); }
        public static bool IsElectricSignals(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Electric/Signals"); }
        public static bool IsIsolation(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Isolation"); }
        /// <summary>
        /// Requires both "Usage/Isolation" and "Usage/Core". A type in "Usage/Core" alone returns
        /// false, and IsIsolationPrepreg follows the same rule with "Usage/Prepreg".
        /// </summary>
        public static bool IsIsolationCore(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Isolation") && layerType.BelongsToGroup("Usage/Core"); }
        public static bool IsIsolationPrepreg(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Isolation") && layerType.BelongsToGroup("Usage/Prepreg"); }
        public static bool IsSurfaceFinish(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/SurfaceFinish"); }
        public static bool IsSolderMask(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/SolderMask"); }
        public static bool IsSurface(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/SolderMask"); }
        public static bool IsBikiniCoverlay(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/BikiniCoverlay"); }
        public static bool IsOverlay(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Overlay"); }
        public static bool IsLayoutMain(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Layout/Main"); }
        public static bool IsLayoutOuter(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Layout/Outer"); }
        public static bool IsImpedancePlane(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Impedance/Plane"); }
        public static bool IsImpedanceTrace(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Impedance/Trace"); }
        public static bool IsImpedancePlating(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Impedance/Plating"); }
        public static bool IsImpedanceDielectric(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Impedance/Dielectric"); }
        public static bool IsImpedanceDielectricCoating(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Impedance/Coating"); }

        /// <summary>
        /// The PE predicates key on the "Compatibility/PELayer" group rather than on the
        /// PELayerSchemaTypes Guids. The conductive and non-conductive variants also need the
        /// matching Conductivity group.
        /// </summary>
        public static bool IsPELayer(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Compatibility/PELayer"); }
        public static bool IsPEConductiveLayer(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Compatibility/PELayer") && layerType.BelongsToGroup("Conductivity/Conductive"); }
        public static bool IsPENonConductiveLayer(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Compatibility/PELayer") && layerType.BelongsToGroup("Conductivity/NonConductive"); }

        public static bool IsPasteMask(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/PasteMask"); }
        public static bool IsMechanical(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Mechanical"); }
        public static bool IsHidden(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Visibility/Hidden"); } // "hidden" in dxf conversion terms
        public static bool IsIndependent(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Independent"); }
        public static bool IsAdhesive(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Adhesive"); }
        public static bool IsPlating(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Plating"); }
        public static bool IsStiffener(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Stiffener"); }
        public static bool IsMisc(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Misc"); }
        public static bool IsMarking(this Melnotro.ExtensibleLibraries.ITypeMetadata layerType) { return layerType.BelongsToGroup("Usage/Marking"); }

        /// <summary>
        /// These use the same group strings as the metadata predicates above, routed through the
        /// ILayer BelongsToGroup overload. A change to a group string has to be made in both lists
        /// to keep them giving the same answers.
        /// </summary>
        public static bool IsComponents(this ILayer layer) { return layer.BelongsToGroup("Usage/Components"); }
        // covers electrical if_needed layers (e.g. if_needed in flex attribute may be plane or not), independent layers hosting STLs
        public static bool IsElectric(this ILayer layer) { return layer.BelongsToGroup("Usage/Electric"); }
        public static bool IsElectricPlane(this ILayer layer) { return layer.BelongsToGroup("Usage/Electric/Plane"); }
        public static bool IsElectricSignals(this ILayer layer) { return layer.BelongsToGroup("Usage/Electric/Signals"); }
        public static bool IsIsolation(this ILayer layer) { return layer.BelongsToGroup("Usage/Isolation"); }
        public static bool IsIsolationCore(this ILayer layer) { return layer.BelongsToGroup("Usage/Isolation") && layer.BelongsToGroup("Usage/Core"); }
        public static bool IsIsolationPrepreg(this ILayer layer) { return layer.BelongsToGroup("Usage/Isolation") && layer.BelongsToGroup("Usage/Prepreg"); }
        public static bool IsSurfaceFinish(this ILayer layer) { return layer.BelongsToGroup("Usage/SurfaceFinish"); }
        public static bool IsSolderMask(this ILayer layer) { return layer.BelongsToGroup("Usage/SolderMask"); }
        public static bool IsSurface(this ILayer layer) { return layer.BelongsToGroup("Usage/SolderMask"); }
        public static bool IsBikiniCoverlay(this ILayer layer) { return layer.BelongsToGroup("Usage/BikiniCoverlay"); }
        public static bool IsOverlay(this ILayer layer) { return layer.BelongsToGroup("Usage/Overlay"); }
        public static bool IsLayoutMain(this ILayer layer) { return layer.BelongsToGroup("Layout/Main"); }
        public static bool IsLayoutOuter(this ILayer layer) { return layer.BelongsToGroup("Layout/Outer"); }
        public static bool IsImpedancePlane(this ILayer layer) { return layer.BelongsToGroup("Usage/Impedance/Plane"); }
        public static bool IsImpedanceTrace(this ILayer layer) { return layer.BelongsToGroup("Usage/Impedance/Trace"); }
        public static bool IsImpedancePlating(this ILayer layer) { return layer.BelongsToGroup("Usage/Impedance/Plating"); }
        public static bool IsImpedanceDielectric(this ILayer layer) { return layer.BelongsToGroup("Usage/Impedance/Dielectric"); }
        public static bool IsImpedanceDielectricCoating(this ILayer layer) { return layer.BelongsToGroup("Usage/Impedance/Coating"); }

        public static bool IsPELayer(this ILayer layer) { return layer.BelongsToGroup("Compatibility/PELayer"); }
        public static bool IsPEConductiveLayer(this ILayer layer) { return layer.BelongsToGroup("Compatibility/PELayer") && layer.BelongsToGroup("Conductivity/Conductive"); }
        public static bool IsPENonConductiveLayer(this ILayer layer) { return layer.BelongsToGroup("Compatibility/PELayer") && layer.BelongsToGroup("Conductivity/NonConductive"); }

        public static bool IsPasteMask(this ILayer layer) { return layer.BelongsToGroup("Usage/PasteMask"); }
        public static bool IsMechanical(this ILayer layer) { return layer.BelongsToGroup("Usage/Mechanical"); }
        public static bool IsHidden(this ILayer layer) { return layer.BelongsToGroup("Visibility/Hidden"); } // "hidden" in dxf conversion terms
        public static bool IsIndependent(this ILayer layer) { return layer.BelongsToGroup("Usage/Independent"); }
        public static bool IsAdhesive(this ILayer layer) { return layer.BelongsToGroup("Usage/Adhesive"); }
        public static bool IsPlating(this ILayer layer) { return layer.BelongsToGroup("Usage/Plating"); }
        /// <summary>
        /// Gives the same answer as IsPlating, in line with CopperPlatingLayerTypeId being the same
        /// Guid as PlatingLayerTypeId.
        /// </summary>
        public static bool IsCopperPlating(this ILayer layer) { return layer.IsPlating(); }
        public static bool IsStiffener(this ILayer layer) { return layer.BelongsToGroup("Usage/Stiffener"); }
        public static bool IsMisc(this ILayer layer) { return layer.BelongsToGroup("Usage/Misc"); }
        public static bool IsMarking(this ILayer layer) { return layer.BelongsToGroup("Usage/Marking"); }

        /// <summary>
        /// The LayerData predicates compare TypeId with one standard id instead of reading groups.
        /// A type that only derives from the standard one, or carries the group under another id,
        /// does not match. A null layerData makes the lifted comparison false.
        /// </summary>
        public static bool IsSurfaceFinish(this LayerData layerData) => layerData?.TypeId == StandardLayerSchemaTypes.SurfaceFinishLayerTypeId;
        public static bool IsAdhesive(this LayerData layerData) => layerData?.TypeId == StandardLayerSchemaTypes.AdhesiveLayerTypeId;
        public static bool IsPlating(this LayerData layerData) => layerData?.TypeId == StandardLayerSchemaTypes.PlatingLayerTypeId;
        /// <summary>
        /// Extension methods can be called on a null receiver, and IsPlating handles null through
        /// ?., so a null layerData gives false here too.
        /// </summary>
        public static bool IsCopperPlating(this LayerData layerData) => layerData.IsPlating();
        public static bool IsStiffener(this LayerData layerData) => layerData?.TypeId == StandardLayerSchemaTypes.StiffenerLayerTypeId;
        public static bool IsMisc(this LayerData layerData) => layerData?.TypeId == StandardLayerSchemaTypes.MiscLayerTypeId;
        public static bool IsMarking(this LayerData layerData) => layerData?.TypeId == StandardLayerSchemaTypes.MarkingLayerTypeId;

        /// <summary>
        /// Only the signal, plane and PE conductive type ids count as electrical here; the foil,
        /// surface finish and plating ids do not. The array reads fields of the other two classes,
        /// whose static initializers run before those fields are read.
        /// </summary>
        private static readonly Guid[] electricalLayerTypes = new Guid[]
        {
            StandardLayerSchemaTypes.SignalLayerTypeId,
            StandardLayerSchemaTypes.PlaneLayerTypeId,
            PELayerSchemaTypes.PEConductiveLayerTypeId
        };

        /// <summary>
        /// A linear search of the three-element array; an unlisted Guid gives false.
        /// </summary>
        public static bool IsElectricalLayerTypeId(this Guid layerTypeId) => electricalLayerTypes.Contains(layerTypeId);
        /// <summary>
        /// Null gives false; otherwise this defers to the Guid overload.
        /// </summary>
        public static bool IsElectricalLayerTypeId(this Guid? layerTypeId) => layerTypeId.HasValue && layerTypeId.Value.IsElectricalLayerTypeId();
    }
}

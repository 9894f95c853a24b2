/*
 * Static helpers that read typed values out of a layer's loosely typed property dictionary, copy a
 * material's properties onto a layer, and compare two layers for equivalence. Each comparison
 * method calls private getters. A getter looks up one property, returns a default when the
 * property is absent, and converts the stored value to a fixed unit, so layers entered in
 * different units compare by value. GetLayerMaterialProperty reads the layer type's schema
 * extension to find which layer property holds the material reference. ApplyLayerMaterial and the
 * material comparison both go through it.
 */
using System;
using System.Collections.Generic;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Capabilities;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.Document.Configuration;
using Melnotro.LayerStackManager.Implementation.Library;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Properties;
using Layer = Melnotro.LayerStackManager.Implementation.DataModel.Layer;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public static class LayerHelper
    {
        /// <summary>
        /// Tolerance in micrometers for length comparisons. Thickness, pullback distance and
        /// coverlay expansion are all converted to micrometers before the check, so 35.0005 and
        /// 35.0 match while 35.002 and 35.0 do not.
        /// </summary>
        public const double ThicknessEpsilon = 0.001; // um

        /// <summary>
        /// Property names shared by the dielectric getters below.
        /// </summary>
        public const string ConstructionsKey = "Constructions";
        public const string ResinKey = "Resin";
        public const string SolidKey = "Solid";
        public const string GlassTransTempKey = "GlassTransTemp";
        public const string DielectricStrengthKey = "DielectricStrength";
        public const string VolumeResistivityKey = "VolumeResistivity";

        /// <summary>
        /// Returns null in three cases: the layer type has no schema extension, the extension names
        /// no material reference property, or that name is not among the type's default properties.
        /// Otherwise it returns that property's metadata.
        /// </summary>
        public static IPropertyMetadata GetLayerMaterialProperty(this ITypeMetadata layerType)
        {
            string materialRefPropertyName = layerType.GetSchemaExtension()?.MaterialRefPropertyName;
            return string.IsNullOrEmpty(materialRefPropertyName)
                       ? null
                       : layerType.DefaultProperties.Dictionary.GetOrDefault(materialRefPropertyName);
        }

        /// <summary>
        /// A missing value reads as 0 and is cast to the enum. Convert.ToInt32 throws when the
        /// stored object cannot convert to an integer. This does the same lookup as the ILayer
        /// overload below, but for the concrete data-model layer.
        /// </summary>
        internal static CopperOrientation GetCooperOrientation(this Layer layer)
        {
            object orientation = layer.Properties.GetOrDefault("CopperOrientation", 0);
            return (CopperOrientation)Convert.ToInt32(orientation);
        }

        public static CopperOrientation GetCooperOrientation(this ILayer layer)
        {
            object orientation = layer.Properties.GetOrDefault("CopperOrientation", 0);
            return (CopperOrientation)Convert.ToInt32(orientation);
        }

        /// <summary>
        /// Uses the same defaulting as the copper orientation reader: an absent ComponentPlacement
        /// property becomes enum value 0.
        /// </summary>
        public static ComponentPlacement GetComponentOrientation(ILayer layer)
        {
            object orientation = layer.Properties.GetOrDefault("ComponentPlacement", 0);
            return (ComponentPlacement)Convert.ToInt32(orientation);
        }

        /// <summary>
        /// Writes the material's reference into the layer property that the type names as its
        /// material reference. Unless keepLayerProperty is set, it then copies matching material
        /// values onto the layer. Nothing is written at all when the layer type has no material
        /// reference property.
        /// </summary>
        public static void ApplyLayerMaterial(ITypeMetadata layerType, IDictionary<string, object> layerProperties, IEntity material,
                                              bool          keepLayerProperty = false)
        {
            layerType = layerType ?? throw new ArgumentNullException(nameof(layerType));
            layerProperties = layerProperties ?? throw new ArgumentNullException(nameof(layerProperties));
            material = material ?? throw new ArgumentNullException(nameof(material));

            IPropertyMetadata propertyMetadata = GetLayerMaterialProperty(layerType);
            if (propertyMetadata == null)
            {
                return;
            }

            // The reference is stored even when keepLayerProperty is true, so the layer points at
            // the new material while keeping its own values.
            layerProperties[propertyMetadata.PropertyName] = material.Reference;

            if (keepLayerProperty)
            {
                return;
            }

            ILayerTypeSchemaExtension schemaExtension = layerType.GetSchemaExtension();
            IReadOnlyDictionary<string, IMaterialPropertyMap> propertyMaps  = schemaExtension?.MaterialPropertyMaps?.Dictionary;

            foreach (IPropertyMetadata materialProperty in material.Type.DefaultProperties)
            {
                // A material property is first matched to a layer property with the same name plus
                // the imported prefix. The schema's property map is consulted only if the layer
                // type has no such property.
                string layerPropertyName = Config.ImportedMaterialPropertyNamePrefix + materialProperty.PropertyName;

                IPropertyMetadata layerProperty = layerType.DefaultProperties.Dictionary.GetOrDefault(layerPropertyName);
                if (layerProperty == null)
                {
                    IMaterialPropertyMap propertyMap = propertyMaps?.GetOrDefault(materialProperty.PropertyName);
                    // A map entry flagged DoNotMap, or no entry at all, leaves layerProperty null,
                    // and the material property is skipped. Example: for a material
                    // DielectricConstant with no prefixed layer property, a map entry naming a
                    // layer property sends the value to that property.
                    if (propertyMap is {DoNotMap: false})
                    {
                        layerPropertyName = propertyMap.LayerPropertyName;
                        layerProperty     = layerType.DefaultProperties.Dictionary.GetOrDefault(layerPropertyName);
                    }
                }

                if (layerProperty == null)
                {
                    continue;
                }

                var m = material.Properties.GetOrDefault(materialProperty.PropertyName);
                // Null material values are not copied, so the layer keeps its existing value for
                // that property.
                if (m != null)
                {
                    layerProperties[layerProperty.PropertyName] = m;
                }
            }
        }

        /// <summary>
        /// Stops at the first mismatch and discards the reason.
        /// </summary>
        public static bool IsElectricalLayersEquals(ILayer firstLayer, ILayer secondLayer)
        {
            return IsElectricalLayersEquals(firstLayer, secondLayer, false, out _);
        }

        /// <summary>
        /// Compares two electrical layers property by property. With collectAllErrors false it
        /// returns at the first mismatch, and the message still ends in a newline. With true it
        /// runs every check, appends one message line per mismatch and trims the trailing line
        /// break at the end. For example, layers that differ in type and thickness give a two-line
        /// reason.
        /// </summary>
        public static bool IsElectricalLayersEquals(ILayer firstLayer, ILayer secondLayer, bool collectAllErrors,
                                                    out string reason)
        {
            reason = string.Empty;
            bool result = true;

            // A null on either side fails with a single mismatch message and no further checks.
            if (firstLayer == null && secondLayer == null || firstLayer == null || secondLayer == null)
            {
                reason = Resources.Validation_Board_LayerMismatch;
                return false;
            }

            if (firstLayer.TypeId != secondLayer.TypeId)
            {
                reason += Resources.Validation_Board_LayerTypesMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            // Materials compare by the referenced id text, so two layers with no material both
            // read as empty and match.
            if (GetLayerMaterial(firstLayer) != GetLayerMaterial(secondLayer))
            {
                reason += Resources.Validation_Board_LayerMaterialsMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (Math.Abs(firstLayer.Thickness.ConvertTo(LengthUnit.Micrometers).Value - secondLayer.Thickness.ConvertTo(LengthUnit.Micrometers).Value) > ThicknessEpsilon)
            {
                reason += Resources.Validation_Board_LayerThicknessMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            // Both weights are in ounces. Comparing against double.Epsilon means any nonzero
            // difference counts as a mismatch.
            if (Math.Abs(GetWeight(firstLayer).Value - GetWeight(secondLayer).Value) > double.Epsilon)
            {
                reason += Resources.Validation_Board_LayerWeightMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (GetCooperOrientation(firstLayer) != GetCooperOrientation(secondLayer))
            {
                reason += Resources.Validation_Board_LayerCooperOrientationMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (GetProcess(firstLayer) != GetProcess(secondLayer))
            {
                reason += Resources.Validation_Board_LayerProcessMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            // The kind is taken from the first layer only. Signal layers add a component placement
            // check, plane layers add a pullback distance check in micrometers, and other layers
            // stop after the common checks.
            if (firstLayer.IsElectricSignals())
            {
                if (GetComponentOrientation(firstLayer) != GetComponentOrientation(secondLayer))
                {
                    reason += Resources.Validation_Board_LayerComponentOrientationMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }
            }
            else if (firstLayer.IsElectricPlane())
            {
                if (Math.Abs(GetPullbackDistance(firstLayer).Value - GetPullbackDistance(secondLayer).Value) > ThicknessEpsilon)
                {
                    reason += Resources.Validation_Board_LayerPullbackDistanceMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }
            }

            reason = reason.TrimEnd('\n', '\r');
            return result;
        }

        public static string GetProcess(ILayer layer)
        {
            // An absent Process reads as an empty string, so a layer without it matches another
            // layer without it.
            object prop = layer.Properties.GetOrDefault("Process");
            return prop?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Returns default when the weight is unset. Otherwise Convert.ChangeType needs the stored
        /// object to be a MassValue already or to convert to one, or it throws
        /// InvalidCastException. The result is normalized to ounces so the comparison above does
        /// not depend on the entered unit.
        /// </summary>
        public static MassValue GetWeight(ILayer layer)
        {
            object weight = layer.Properties.GetOrDefault("Weight");
            if (weight == null)
            {
                return default;
            }

            var weightData = (MassValue)Convert.ChangeType(weight, typeof(MassValue));
            return weightData.ConvertTo(MassUnit.Ounces);
        }

        public static LengthValue GetPullbackDistance(ILayer layer)
        {
            return GetLengthValueLayerProp(layer, "PullbackDistance");
        }

        public static bool IsDielectricLayersEquals(ILayer firstLayer, ILayer secondLayer)
        {
            return IsDielectricLayersEquals(firstLayer, secondLayer, false, out _);
        }

        /// <summary>
        /// Runs the shared type, material and thickness checks, then compares dielectric constant,
        /// loss tangent, frequency and glass transition temperature. Each uses double.Epsilon, so
        /// any difference fails. The remaining checks depend on the first layer's kind, and the
        /// reason gets one line per mismatch as in the electrical comparison.
        /// </summary>
        public static bool IsDielectricLayersEquals(ILayer firstLayer, ILayer secondLayer, bool collectAllErrors,
                                                    out string reason)
        {
            reason = string.Empty;
            bool result = true;

            if (firstLayer == null && secondLayer == null || firstLayer == null || secondLayer == null)
            {
                reason = Resources.Validation_Board_LayerMismatch;
                return false;
            }

            if (firstLayer.TypeId != secondLayer.TypeId)
            {
                reason += Resources.Validation_Board_LayerTypesMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (GetLayerMaterial(firstLayer) != GetLayerMaterial(secondLayer))
            {
                reason += Resources.Validation_Board_LayerMaterialsMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (Math.Abs(firstLayer.Thickness.ConvertTo(LengthUnit.Micrometers).Value - secondLayer.Thickness.ConvertTo(LengthUnit.Micrometers).Value) > ThicknessEpsilon)
            {
                reason += Resources.Validation_Board_LayerThicknessMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (Math.Abs(GetDielectricConstant(firstLayer) - GetDielectricConstant(secondLayer)) > double.Epsilon)
            {
                reason += Resources.Validation_Board_LayerDKMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (Math.Abs(GetLossTangent(firstLayer) - GetLossTangent(secondLayer)) > double.Epsilon)
            {
                reason += Resources.Validation_Board_LayerLossTangentMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            // Both frequencies are in hertz, so 1 GHz and 1000 MHz compare equal.
            if (Math.Abs(GetFrequency(firstLayer).Value - GetFrequency(secondLayer).Value) > double.Epsilon)
            {
                reason += Resources.Validation_Board_LayerFrequenciesMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            if (Math.Abs(GetGlassTransTemp(firstLayer).Value - GetGlassTransTemp(secondLayer).Value) > double.Epsilon)
            {
                reason += Resources.Validation_Board_LayerGlassTransTempMismatch + Environment.NewLine;
                if (!collectAllErrors) return false;
                result = false;
            }

            // Solder mask layers compare coverlay expansion and solid content, then return early,
            // skipping the coverlay and construction checks below.
            if (firstLayer.IsSolderMask())
            {
                if (Math.Abs(GetCoverlayExpansion(firstLayer).Value - GetCoverlayExpansion(secondLayer).Value) > ThicknessEpsilon)
                {
                    reason += Resources.Validation_Board_LayerCoverlayExpansionMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }

                if (Math.Abs(GetSolid(firstLayer) - GetSolid(secondLayer)) > double.Epsilon)
                {
                    reason += Resources.Validation_Board_LayerSolidMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }

                return result;
            }

            // Bikini coverlay layers compare dielectric strength in kilovolts per millimeter and
            // volume resistivity in megaohms per meter. All other dielectric layers compare
            // construction text and resin percentage instead.
            if (firstLayer.IsBikiniCoverlay())
            {
                if (Math.Abs(GetDielectricStrength(firstLayer).Value - GetDielectricStrength(secondLayer).Value) > double.Epsilon)
                {
                    reason += Resources.Validation_Board_LayerDielectricStrenghtMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }

                if (Math.Abs(GetVolumeResistivity(firstLayer).Value - GetVolumeResistivity(secondLayer).Value) > double.Epsilon)
                {
                    reason += Resources.Validation_Board_LayerVolumeResistivityMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }
            }
            else
            {
                if (GetConstructions(firstLayer) != GetConstructions(secondLayer))
                {
                    reason += Resources.Validation_Board_LayerConstructionsMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }

                if (Math.Abs(GetResin(firstLayer) - GetResin(secondLayer)) > double.Epsilon)
                {
                    reason += Resources.Validation_Board_LayerResinMismatch + Environment.NewLine;
                    if (!collectAllErrors) return false;
                    result = false;
                }
            }

            return result;
        }

        private static ElectricalResistivityValue GetVolumeResistivity(ILayer layer)
        {
            return GetElectricalResistivityValueLayerProp(layer, VolumeResistivityKey);
        }

        private static DielectricStrengthValue GetDielectricStrength(ILayer layer)
        {
            return GetDielectricStrengthValueLayerProp(layer, DielectricStrengthKey);
        }

        public static double GetResin(ILayer layer)
        {
            return GetPercentValueLayerProp(layer, ResinKey);
        }

        public static double GetSolid(ILayer layer)
        {
            return GetPercentValueLayerProp(layer, SolidKey);
        }

        /// <summary>
        /// Construction is compared as text, and an absent value reads as empty.
        /// </summary>
        public static string GetConstructions(ILayer layer)
        {
            object prop = layer.Properties.GetOrDefault(ConstructionsKey);
            return prop?.ToString() ?? string.Empty;
        }

        public static LengthValue GetCoverlayExpansion(ILayer layer)
        {
            return GetLengthValueLayerProp(layer, "CoverlayExpansion");
        }

        public static double GetDielectricConstant(ILayer layer)
        {
            return GetDoubleLayerProp(layer, "DielectricConstant");
        }

        public static FrequencyValue GetFrequency(ILayer layer)
        {
            return GetFrequencyValueLayerProp(layer, "Frequency");
        }

        public static double GetLossTangent(ILayer layer)
        {
            return GetDoubleLayerProp(layer, "LossTangent");
        }

        /// <summary>
        /// An absent value reads as 0. Numeric types and numeric strings convert through
        /// Convert.ChangeType, whose string parsing follows the current culture.
        /// </summary>
        private static double GetDoubleLayerProp(ILayer layer, string propName)
        {
            object prop = layer.Properties.GetOrDefault(propName);
            if (prop == null)
            {
                return 0;
            }

            return (double)Convert.ChangeType(prop, typeof(double));
        }

        /// <summary>
        /// Shared by pullback distance and coverlay expansion. Returns default when unset and
        /// micrometers otherwise, which is the unit ThicknessEpsilon assumes.
        /// </summary>
        private static LengthValue GetLengthValueLayerProp(ILayer layer, string propName)
        {
            object prop = layer.Properties.GetOrDefault(propName);
            if (prop == null)
            {
                return default;
            }

            var prepregThickness = (LengthValue)Convert.ChangeType(prop, typeof(LengthValue));
            return prepregThickness.ConvertTo(LengthUnit.Micrometers);
        }

        public static TemperatureValue GetGlassTransTemp(ILayer layer)
        {
            return GetTemperatureValueLayerProp(layer, GlassTransTempKey);
        }

        /// <summary>
        /// Normalizes to hertz so values entered in kilohertz or gigahertz compare by value.
        /// </summary>
        private static FrequencyValue GetFrequencyValueLayerProp(ILayer layer, string propName)
        {
            object prop = layer.Properties.GetOrDefault(propName);
            if (prop == null)
            {
                return default;
            }

            var value = (FrequencyValue)Convert.ChangeType(prop, typeof(FrequencyValue));
            return value.ConvertTo(FrequencyUnit.Hertz);
        }

        /// <summary>
        /// Normalizes to Celsius so layers entered in other temperature units compare by value.
        /// </summary>
        private static TemperatureValue GetTemperatureValueLayerProp(ILayer layer, string propName)
        {
            object prop = layer.Properties.GetOrDefault(propName);
            if (prop == null)
            {
                return default;
            }

            var value = (TemperatureValue)Convert.ChangeType(prop, typeof(TemperatureValue));
            return value.ConvertTo(TemperatureUnit.Celsius);
        }

        private static DielectricStrengthValue GetDielectricStrengthValueLayerProp(ILayer layer, string propName)
        {
            object prop = layer.Properties.GetOrDefault(propName);
            if (prop == null)
            {
                return default;
            }

            var value = (DielectricStrengthValue)Convert.ChangeType(prop, typeof(DielectricStrengthValue));
            return value.ConvertTo(DielectricStrengthUnit.KilovoltsPerMillimeter);
        }

        private static ElectricalResistivityValue GetElectricalResistivityValueLayerProp(ILayer layer, string propName)
        {
            object prop = layer.Properties.GetOrDefault(propName);
            if (prop == null)
            {
                return default;
            }

            var value = (ElectricalResistivityValue)Convert.ChangeType(prop, typeof(ElectricalResistivityValue));
            return value.ConvertTo(ElectricalResistivityUnit.MegaohmsPerMeter);
        }

        /// <summary>
        /// Returns the number as stored, with no unit conversion.
        /// </summary>
        private static double GetPercentValueLayerProp(ILayer layer, string propName)
        {
            object prop = layer.Properties.GetOrDefault(propName);
            if (prop == null)
            {
                return 0;
            }

            var value = (RelativePercentValue)Convert.ChangeType(prop, typeof(RelativePercentValue));
            return value.Value;
        }

        /// <summary>
        /// Yields the Id of an EntityReference, or the stored value's text otherwise. It returns
        /// empty when the layer is null, its type has no material reference property, or the
        /// property is unset.
        /// </summary>
        private static string GetLayerMaterial(ILayer layer)
        {
            if (layer == null)
            {
                return string.Empty;
            }

            IPropertyMetadata def  = GetLayerMaterialProperty(layer.Type);
            object            prop = def != null ? layer.Properties.GetOrDefault(def.PropertyName) : default;
            if (prop == null)
            {
                return string.Empty;
            }

            return prop is EntityReference reference ? reference.Id.ToString() : prop.ToString();
        }
    }
}

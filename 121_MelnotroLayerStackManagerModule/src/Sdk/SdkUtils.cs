using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ImpedanceCalculator;
using Melnotro.Infrastructure.Adapters;
using RT_XLibrariesInterfaces;
using Rt_LayerStackManager.Interfaces;

namespace Melnotro.LayerStackManager.Module.Sdk
{
    internal static class SdkUtils
    {
        #region Data conversion and adapter composition

        /// <summary>
        /// Converts a Guid to string suitable for using in external services interfaces.
        /// </summary>
        /// <param name="guid">GUID value to convert</param>
        /// <returns>String representing a GUID in a format, that can be safely parsed from COM servers.</returns>
        public static string ExportGuid(this Guid guid)
        {
            // Format "B" gives the braced 38-character form, for example
            // {00000000-0000-0000-0000-000000000000}.
            return guid.ToString("B");
        }

        /// <summary>
        /// Converts a nullable Guid to string suitable for using in external services interfaces.
        /// </summary>
        /// <param name="guid">Nullable GUID value to convert</param>
        /// <returns>String or null representing a GUID in a format,
        /// that can be safely parsed from COM servers.</returns>
        public static string ExportGuid(this Guid? guid)
        {
            // Null maps to a null string, never to an empty one.
            return guid.HasValue ? guid.Value.ExportGuid() : null;
        }

        /// <summary>
        /// Parses a string into Guid supposing it was formatted for using in external services interfaces.
        /// </summary>
        /// <param name="s">GUID in string format to convert</param>
        /// <returns>Parsed GUID value</returns>
        public static Guid ImportGuid(this string s)
        {
            // Guid.Parse accepts any standard GUID format, so braced and unbraced strings both
            // import; null throws ArgumentNullException and malformed text throws FormatException.
            return Guid.Parse(s);
        }

        /// <summary>
        /// Parses a string into nullable Guid supposing it was formatted for using in external services interfaces.
        /// </summary>
        /// <param name="s">GUID in string format to convert or null (or an empty string)</param>
        /// <returns>Parsed GUID value or null</returns>
        public static Guid? ImportGuidOrNull(this string s)
        {
            // Both null and an empty string mean "no id", but a whitespace-only string still
            // reaches Guid.Parse and throws.
            return string.IsNullOrEmpty(s) ? null : (Guid?)Guid.Parse(s);
        }

        /// <summary>
        /// Converts a dimension type to string suitable for using in external services interfaces.
        /// </summary>
        /// <param name="dimension">Dimension to convert</param>
        /// <returns>String representing this dimension,
        /// that can be safely parsed from COM servers.</returns>
        public static string ExportDimension(this Dimension dimension)
        {
            return dimension.ToString();
        }

        /// <summary>
        /// Converts a nullable dimension type to string suitable for using in external services interfaces.
        /// </summary>
        /// <param name="dimension">Nullable dimension to convert or null</param>
        /// <returns>String representing this nullable dimension or null,
        /// that can be safely parsed from COM servers.</returns>
        public static string ExportDimension(this Dimension? dimension)
        {
            return dimension.HasValue ? dimension.Value.ExportDimension() : null;
        }

        /// <summary>
        /// Parses a string into Dimension type.
        /// </summary>
        /// <param name="s">Dimension in string format to convert or null (or an empty string)</param>
        /// <returns>Parsed dimension value or null</returns>
        public static Dimension? ImportDimensionOrNull(this string s)
        {
            // Matching ignores case, and Enum.Parse also accepts numeric strings, so "3" parses
            // even when no member has that value.
            return string.IsNullOrEmpty(s) ? null : (Dimension?)Enum.Parse(typeof(Dimension), s, ignoreCase: true);
        }

        /// <summary>
        /// Converts a nullable .Net type to a struct suitable for using in external services interfaces.
        /// </summary>
        /// <param name="value">Value of a nullable type to convert</param>
        /// <returns>Struct, and that can represent the same type and can be safely parsed from COM servers.</returns>
        public static TLsmSdkNullableDouble ExportNullable(this double? value)
        {
            // Value is 0.0 whenever HasValue is false, so the struct never holds a leftover value.
            return new TLsmSdkNullableDouble { HasValue = value.HasValue, Value = value ?? 0.0 };
        }

        /// <summary>
        /// Converts an instance of TLElectricParameters class to a struct suitable for
        /// using in external services interfaces.
        /// </summary>
        /// <param name="electricParameters">Values of electric parameters to convert</param>
        /// <returns>Struct rapresenting the same electric parameters and
        /// that can be safely parsed from COM servers.</returns>
        public static TLsmSdkTLElectricParams ExportTLElectricParams(this TLElectricParameters electricParameters)
        {
            return new TLsmSdkTLElectricParams
            {
                Z_ohm = (electricParameters.Z?.ConvertTo(ElectricResistanceUnit.Ohm).Value).ExportNullable(),
                Ze_ohm = (electricParameters.Ze?.ConvertTo(ElectricResistanceUnit.Ohm).Value).ExportNullable(),
                Zo_ohm = (electricParameters.Zo?.ConvertTo(ElectricResistanceUnit.Ohm).Value).ExportNullable(),
                TP_ns_per_m = (electricParameters.TP?.ConvertTo(PropagationDelayUnit.NanoSecondPerMeter).Value).ExportNullable(),
                L_nH_per_m = (electricParameters.L?.ConvertTo(ElectricInductancePerUnitLengthUnit.NanoHenryPerMeter).Value).ExportNullable(),
                C_pF_per_m = (electricParameters.C?.ConvertTo(ElectricCapacitancePerUnitLengthUnit.PicoFaradPerMeter).Value).ExportNullable()
            };
        }

        /// <summary>
        /// Converts a transmission line identifier to a struct suitable for using in external services interfaces.
        /// </summary>
        /// <param name="tlid">Transmission line identifier to convert</param>
        /// <returns>Struct representing the TLId instance in a format,
        /// that can be safely parsed from COM servers.</returns>
        public static TLsmSdkTLId ExportTransmissionLineId(this TransmissionLineId tlid)
        {
            // All three parts are exported as braced strings and ImportTransmissionLineId reverses
            // this, so an id survives a round trip unchanged.
            return new TLsmSdkTLId
            {
                ProfileId = tlid.ProfileId.ExportGuid(),
                LayerId = tlid.LayerId.ExportGuid(),
                StackId = tlid.StackId.ExportGuid()
            };
        }

        /// <summary>
        /// Converts a transmission line identifier from a struct suitable for
        /// using in external services interfaces to TransmissionLineId class instance.
        /// </summary>
        /// <param name="tlid">Transmission line identifier to parse</param>
        /// <returns>Parsed transmission line identifier</returns>
        public static TransmissionLineId ImportTransmissionLineId(this TLsmSdkTLId tlid)
        {
            return new TransmissionLineId
            {
                ProfileId = tlid.ProfileId.ImportGuid(),
                LayerId = tlid.LayerId.ImportGuid(),
                StackId = tlid.StackId.ImportGuid()
            };
        }

        /// <summary>
        /// Converts an enumeration value of source type to the corresponding value of target enum type
        /// optionally trimming the prefixes.
        /// </summary>
        /// <param name="source">Enumeration value to be converted.</param>
        /// <param name="sourcePrefix">Enumeration Source member name prefix to be trimmed. May be null.</param>
        /// <param name="targetPrefix">Enumeration Target member name prefix to be added. May be null.</param>
        /// <typeparam name="TSource">Type of enum to convert.</typeparam>
        /// <typeparam name="TTarget">Type of enum to convert to.</typeparam>
        /// <returns>Converted value.</returns>
        public static TTarget ConvertEnum<TSource, TTarget>(this TSource source,
            string sourcePrefix = null, string targetPrefix = null)
            where TSource : struct where TTarget : struct
        {
            // The enum is round-tripped through its member name, so both types must share member
            // names after prefix handling; a flags combination renders as "A, B", and the prefix
            // is added only once in front of it.
            var name = source.ToString();
            // The prefix is removed only when present, so a name without it passes through
            // unchanged; StartsWith here is culture-sensitive and case-sensitive.
            if (!string.IsNullOrEmpty(sourcePrefix) && name.StartsWith(sourcePrefix))
                name = name.Remove(0, sourcePrefix.Length);

            // An unmatched name throws ArgumentException rather than returning a default value.
            return (TTarget)Enum.Parse(typeof(TTarget),
                string.IsNullOrEmpty(targetPrefix) ? name : targetPrefix + name, ignoreCase: true);
        }

        /// <summary>
        /// Gets the names of the non-generic interfaces of a type that derive from IXLibObject.
        /// </summary>
        /// <param name="type">Type to extract supported XLib interfaces.</param>
        /// <returns>comma-separated string of supported XLib interfaces</returns>
        public static string GetSupportedXLibInterfaces(this Type type)
        {
            // Generic interfaces and IXLibObject itself are excluded; the result follows
            // GetInterfaces order, which is not guaranteed to be stable.
            var interfaces =
                type.GetInterfaces()
                    .Where(x => !x.IsGenericType
                                && x != typeof(IXLibObject)
                                && typeof(IXLibObject).IsAssignableFrom(x));

            // Simple names without namespaces are joined with commas and no spaces; when nothing
            // matches the result is an empty string.
            return string.Join(",", interfaces.Select(x => x.Name));
        }
        #endregion
    }
}

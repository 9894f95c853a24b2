/*
 * Holds one BOM row as a case-insensitive map of named text parameters plus its manufacturer list,
 * and exposes well-known parameters as typed read-only properties. Text lookups return an empty
 * string for a missing key. Numeric lookups parse with the invariant culture and fall back to a
 * default when the key is missing or the text does not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Melnotro.SystemBOM
{
    public sealed class BomItem
    {
        public Dictionary<string, string> Parameters { get; internal set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<ManufacturerData> Manufacturers { get; internal set; } = new List<ManufacturerData>();

        public string Id => GetParameterStr("%ID%");
        public string ParentId => GetParameterStr("%PARENTID%");
        public string UniqueIdName => GetParameterStr("UniqueIdName");
        public string Designator => GetParameterStr("Designator");
        public string Comment => GetParameterStr("Comment");
        public string Description => GetParameterStr("Description");
        public string VaultGuid => GetParameterStr("VaultGUID");
        public string ItemGuid => GetParameterStr("ItemGUID");
        public string RevisionGuid => GetParameterStr("RevisionGUID");
        public string DesignItemId => GetParameterStr("DesignItemId");
        public string LibraryName => GetParameterStr("SourceLibraryName");
        public string LibRef => GetParameterStr("LibRef");
        public uint Quantity => (uint)GetParameterInt("Quantity");
        /// <summary>
        /// Reads the "Quantity@{variantName}" key, e.g. "Quantity@A"; if it is missing or not an
        /// integer the base Quantity is used, which is itself 0 when "Quantity" is absent.
        /// </summary>
        public uint QuantityForVariant(string variantName) => (uint)GetParameterInt($"Quantity@{variantName}", (int)Quantity);
        public double Price => GetParameterFloat("Price");
        public double PriceForVariant(string variantName) => GetParameterFloat($"Price@{variantName}", Price);

        private string GetParameterStr(string name, string defaultValue = "")
        {
            return Parameters.TryGetValue(name, out string value) ? value : defaultValue;
        }
        private int GetParameterInt(string name, int defaultValue = 0)
        {
            // Integer style allows surrounding whitespace and a sign but no thousands separator,
            // so "1,000" returns the default.
            return int.TryParse(GetParameterStr(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }
        private double GetParameterFloat(string name, double defaultValue = 0d)
        {
            // Float style accepts a decimal point and an exponent but no group separator, so "1,5"
            // fails rather than reading as 15.
            return double.TryParse(GetParameterStr(name), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue;
        }
    }
}

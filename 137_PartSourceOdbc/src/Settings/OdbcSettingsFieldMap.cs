/*
 * Maps a table column to a parameter name and sorts parameter names against a fixed set of system
 * names that carry part, manufacturer and supplier data. IsSystem is stored per map and set from
 * ParameterName by Init, so it only matches the name after Init has run. Readers use IsSystem to
 * keep system columns out of the generic parameter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace PartSource.Odbc.Settings
{
    public class OdbcSettingsFieldMap
    {
        public const string SystemFieldNameSupplier = "Supplier";
        public const string SystemFieldSupplierPartNum = "Supplier Part Num";
        public const string SystemFieldNameManufacturerName = "Manufacturer Name";
        public const string SystemFieldNameManufacturerPartNum = "Manufacturer Part Num";
        public const string SystemFieldNameDescription = "Description";
        public const string SystemFieldNameProductPhotoUrl = "Product Photo URL";
        public const string SystemFieldNamePrice = "Price";
        public const string SystemFieldNameQuantity = "Quantity";
        public const string SystemFieldNameCurrency = "Currency";
        public const string SystemFieldInternalId = "InternalID";


        /// <summary>
        /// Case-insensitive. Returns true for an exact system name, or for any name that contains a
        /// system name followed by a space, so numbered variants count: "Manufacturer Name 2"
        /// contains "Manufacturer Name " and is a system field. Null or empty gives false.
        /// </summary>
        public static bool IsSystemField(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return false;
            }
            return SystemFieldName.Any(f => string.Equals(paramName, f, StringComparison.OrdinalIgnoreCase) 
                    || paramName.IndexOf(f + " ", StringComparison.OrdinalIgnoreCase) > -1);
        }

        public static bool IsInternalId(string paramName)
        {
            return string.Equals(SystemFieldInternalId, paramName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Holds the same ten names as the constants above; IsSystemField tests against this list.
        /// </summary>
        public static readonly IEnumerable<string> SystemFieldName = new[]
                                                                         {
                                                                             "InternalID",
                                                                             "Manufacturer Name",
                                                                             "Manufacturer Part Num",
                                                                             "Supplier",
                                                                             "Supplier Part Num",
                                                                             "Description",
                                                                             "Product Photo URL",
                                                                             "Price",
                                                                             "Quantity",
                                                                             "Currency"
                                                                         };

        /// <summary>
        /// Only exact, case-insensitive matches of Price, Currency, Quantity, Supplier and Product
        /// Photo URL are excluded, so "Price 2" and any non-system name are searchable, while null
        /// or empty is not.
        /// </summary>
        public static bool IsSearchableField(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return false;
            }
            return !(string.Equals(paramName, SystemFieldNamePrice, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(paramName, SystemFieldNameCurrency, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(paramName, SystemFieldNameQuantity, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(paramName, SystemFieldNameSupplier, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(paramName, SystemFieldNameProductPhotoUrl, StringComparison.OrdinalIgnoreCase));
        }

        public string FieldName { get; set; }

        public string FieldType { get; set; }

        public string ParameterName { get; set; }

        public bool IsSearchable { get; set; }

        public bool IsSystem { get; set; }

        [JsonIgnore]        
        internal Type Type { get; set; }

        /// <summary>
        /// Call this after ParameterName is set, because IsSystem is not updated when the name
        /// changes.
        /// </summary>
        public void Init()
        {
            IsSystem = IsSystemField(ParameterName);
            
        }
    }
}

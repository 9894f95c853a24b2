/*
 * Per-source options hold a string Data payload and a nullable Interval tied to a PartSourceGuid;
 * ApiOptions lists the option and filter strings used in option lists.
 */
using System;
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class PartSourceOptions
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string PartSourceGuid { get; set; }

        [DataMember]
        public string Data { get; set; }

        [DataMember]
        public int? Interval { get; set; }

        /// <summary>
        /// Runs after DataContractSerializer fills the object and turns a null or missing Data into
        /// an empty string; objects built with new keep whatever Data was assigned.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext c)
        {
            Data = Data ?? string.Empty;
        }
    }

    public static class ApiOptions
    {
        /// <summary>
        /// The string values are what gets matched, and some differ from their constant names:
        /// OptionIncludeManufacturDocuments holds IncludeManufactureDocuments. Use the constants
        /// rather than retyping the names.
        /// </summary>
        public const string OptionIncludeManufacturerParts = "IncludeManufacturerParts";
        public const string OptionIncludeManufacturDocuments = "IncludeManufactureDocuments";
        public const string OptionIncludeManufacturParameters = "IncludeManufactureParameters";
        public const string OptionIncludeManufacturerAliases = "IncludeManufacturerAliases";
        public const string OptionIncludeSupplierParts = "IncludeSupplierParts";
        public const string OptionIncludeSupplierParameters = "IncludeSupplierParameters";
        public const string OptionIncludeSupplierStocks = "IncludeSupplierStocks";
        public const string OptionIncludeSupplierPrices = "IncludeSupplierPrices";

        /// <summary>
        /// These end in '=' and form key=value strings, for example PartSourceGuid= followed by a
        /// guid.
        /// </summary>
        public const string PartSearchRequestOptionFilterSupplierName = "SupplierName=";
        public const string PartSearchRequestOptionFilterManufacturerName = "ManufacturerName=";
        public const string PartSearchRequestOptionFilterPartSourceGuid = "PartSourceGuid=";
        public const string PartSearchRequestOptionFilterPartSourceType = "PartSourceType=";
    }
}

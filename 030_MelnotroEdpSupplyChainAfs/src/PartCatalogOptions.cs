/*
 * Builds the string option sets sent with part catalog requests. Default is built once and holds
 * eight include flags: every include constant except the direct API result.
 * ForComponentDynamicData starts from a freshly built set and adds request-specific entries, so
 * those additions never reach Default.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;

namespace Melnotro.Edp.SupplyChain.Afs
{
    public static class PartCatalogOptions
    {
        public const string OptionIncludeManufacturerParts = "IncludeManufacturerParts";
        public const string OptionIncludeManufacturDocuments = "IncludeManufactureDocuments";
        public const string OptionIncludeManufacturParameters = "IncludeManufactureParameters";
        public const string OptionIncludeManufacturerAliases = "IncludeManufacturerAliases";
        public const string OptionIncludeSupplierParts = "IncludeSupplierParts";
        public const string OptionIncludeSupplierParameters = "IncludeSupplierParameters";
        public const string OptionIncludeSupplierStocks = "IncludeSupplierStocks";
        public const string OptionIncludeSupplierPrices = "IncludeSupplierPrices";
        public const string OptionIncludeDirectApiResult = "IncludeDirectAPIResult";
        public const string OptionLiveSessionIdPrefix = "LiveSessionId=";

        public static ISet<string> Default { get; } = GetDefaultOptions();

        private static HashSet<string> GetDefaultOptions()
        {
            var result = GetDefaultOptionsWithoutManufacturerParameters();
            result.Add(OptionIncludeManufacturParameters);
            return result;
        }

        private static HashSet<string> GetDefaultOptionsWithoutManufacturerParameters()
        {
            return new HashSet<string>
            {
                OptionIncludeManufacturerParts,
                OptionIncludeManufacturDocuments,
                OptionIncludeManufacturerAliases,
                OptionIncludeSupplierParts,
                OptionIncludeSupplierParameters,
                OptionIncludeSupplierStocks,
                OptionIncludeSupplierPrices
            };
        }

        public static ISet<string> ForComponentDynamicData(SupplyChainRequestOptions options, IDictionary<string, string> metadata, string liveSessionId)
        {
            // IncludeParameters decides only whether manufacturer parameters are requested. For
            // example, with it false and DirectApiResult true, the set holds the seven base flags
            // plus the direct API flag.
            var result = options.IncludeParameters ? GetDefaultOptions() : GetDefaultOptionsWithoutManufacturerParameters();

            if (options.DirectApiResult)
                result.Add(OptionIncludeDirectApiResult);

            // The metadata dictionary is flattened by ToMetadataLine into a single option string,
            // and a null dictionary adds nothing.
            if (metadata != null)
                result.Add(metadata.ToMetadataLine(true));

            // The live session id travels as a prefixed option, so an id of abc becomes
            // LiveSessionId=abc. Null or empty ids are left out.
            if (!string.IsNullOrEmpty(liveSessionId))
                result.Add(OptionLiveSessionIdPrefix + liveSessionId);

            return result;
        }
    }
}

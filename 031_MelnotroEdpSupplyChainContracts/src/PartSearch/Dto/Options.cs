using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto
{
    /// <summary>
    /// Known option values.
    /// </summary>
    /// <seealso cref="RequestBase.Options"/>
    public static class Options
    {
        public const string AllowShadowComponent = "AllowShadowComponent";
        public const string IncludeManufacturerParts = "IncludeManufacturerParts";
        /// <summary>
        /// The value is spelled differently from the member name. Matching uses the value.
        /// </summary>
        public const string IncludeManufacturDocuments = "IncludeManufactureDocuments";
        public const string IncludeManufacturParameters = "IncludeManufactureParameters";
        public const string IncludeManufacturerAliases = "IncludeManufacturerAliases";
        public const string IncludeSupplierParts = "IncludeSupplierParts";
        public const string IncludeSupplierParameters = "IncludeSupplierParameters";
        public const string IncludeSupplierStocks = "IncludeSupplierStocks";
        public const string IncludeSupplierPrices = "IncludeSupplierPrices";
        /// <summary>
        /// Value differs in case from the member name. All option checks here ignore case, so it
        /// still matches.
        /// </summary>
        public const string IncludeDirectApiResult = "IncludeDirectAPIResult";
        public const string OnlyWithModels = "OnlyWithModels";

        /// <summary>
        /// Case-insensitive test on the request's own options. A null option throws, and null
        /// Options gives false. Unlike the sequence overload, an empty option name does not throw.
        /// </summary>
        public static bool HasAnyOption(this RequestBase request, string option)
        {
            if (option == null)
            {
                throw new ArgumentNullException("option");
            }

            // The public setter can replace the default set with null.
            if (request.Options == null)
            {
                return false;
            }

            // Scans with OrdinalIgnoreCase instead of the set's own comparer, so
            // "includesupplierparts" also matches.
            return request.Options.Any(o => option.Equals(o, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Check if <see cref="Options.IncludeSupplierParts"/> option has been passed into search request.
        /// </summary>
        /// <param name="options">List of request options</param>
        /// <returns>True if <see cref="Options.IncludeSupplierParts"/> option present, otherwise false.</returns>
        public static bool HasIncludeSupplierParts(this IEnumerable<string> options)
        {
            return options.HasAnyOption(IncludeSupplierParts);
        }

        /// <summary>
        /// Check if <see cref="Options.IncludeSupplierPrices"/> option has been passed into search request.
        /// </summary>
        /// <param name="options">List of request options</param>
        /// <returns>True if <see cref="Options.IncludeSupplierPrices"/> option present, otherwise false.</returns>
        public static bool HasIncludeSupplierPrices(this IEnumerable<string> options)
        {
            return options.HasAnyOption(IncludeSupplierPrices);
        }

        /// <summary>
        /// Check if <see cref="Options.IncludeSupplierStocks"/> option has been passed into search request.
        /// </summary>
        /// <param name="options">List of request options</param>
        /// <returns>True if <see cref="Options.IncludeSupplierStocks"/> option present, otherwise false.</returns>
        public static bool HasIncludeSupplierStocks(this IEnumerable<string> options)
        {
            return options.HasAnyOption(IncludeSupplierStocks);
        }

        /// <summary>
        /// Check if <see cref="Options.IncludeDirectApiResult"/> option has been passed into search request.
        /// </summary>
        /// <param name="options">List of request options</param>
        /// <returns>True if <see cref="Options.IncludeDirectApiResult"/> option present, otherwise false.</returns>
        public static bool HasIncludeDirectApiResult(this IEnumerable<string> options)
        {
            return options.HasAnyOption(IncludeDirectApiResult);
        }

        /// <summary>
        /// Check if <see cref="Options.OnlyWithModels"/> option has been passed into search request.
        /// </summary>
        /// <param name="options">List of request options</param>
        /// <returns>True if <see cref="Options.OnlyWithModels"/> option present, otherwise false.</returns>
        public static bool HasOnlyWithModels(this IEnumerable<string> options)
        {
            return options.HasAnyOption(OnlyWithModels);
        }

        /// <summary>
        /// Options is checked first, so a null list returns false even for a null or empty option
        /// name. Otherwise an empty name throws.
        /// </summary>
        public static bool HasAnyOption(this IEnumerable<string> options, string option)
        {
            if (options == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(option))
            {
                throw new ArgumentNullException("option");
            }

            return options.Any(o => option.Equals(o, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Finds the first non-empty entry that contains option anywhere, ignoring case, and
        /// returns what follows position option.Length. For example, "Size=20" with option "Size="
        /// gives "20". Null when options is null or nothing matches.
        /// </summary>
        public static string GetOptionValue(this IEnumerable<string> options, string option)
        {
            if (option == null)
            {
                throw new ArgumentNullException("option");
            }

            if (options == null)
            {
                return null;
            }

            var foundOption = options.FirstOrDefault(
                o => !string.IsNullOrEmpty(o) && o.IndexOf(option, 0, StringComparison.OrdinalIgnoreCase) > -1);

            if (string.IsNullOrEmpty(foundOption))
            {
                return null;
            }

            // An entry equal to option gives an empty string, not null.
            return foundOption.Substring(option.Length, foundOption.Length - option.Length);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using PartSource.Interface.Data;

namespace PartSource.Interface.Extensions
{
    public static class OptionsExtension
    {
        /// <summary>
        /// return true if any options matches specific option
        /// </summary>
        /// <param name="request"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public static bool AnyOption(this PartSearchRequest request, string option)
        {
            // A null option throws, but a null Options list counts as no match.
            if (option == null)
                throw new ArgumentNullException(nameof(option));

            if (request.Options == null)
                return false;

            // Options compare case-insensitively and must equal the whole entry.
            return request.Options.Any(o => option.Equals(o,StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// return true if the option IncludeManufacturDocuments exist
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static bool IncludeManufacturDocuments(this IEnumerable<string> options)
        {
            return options.AnyOption(Constatnts.OptionIncludeManufacturDocuments);
        }

        /// <summary>
        /// return true if the option IncludeManufacturParameters exist
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static bool IncludeManufacturParameters(this IEnumerable<string> options)
        {
            return options.AnyOption(Constatnts.OptionIncludeManufacturParameters);
        }

        /// <summary>
        /// return true if the option IncludeManufacturerAliases exist
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static bool IncludeManufacturerAliases(this IEnumerable<string> options)
        {
            return options.AnyOption(Constatnts.OptionIncludeManufacturerAliases);
        }

        /// <summary>
        /// return true if the option IncludeSupplierParts exist
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static bool IncludeSupplierParts(this IEnumerable<string> options)
        {
            return options.AnyOption(Constatnts.OptionIncludeSupplierParts);
        }

        /// <summary>
        /// return true if the option IncludeSupplierParameters exist
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static bool IncludeSupplierParameters(this IEnumerable<string> options)
        {
            return options.AnyOption(Constatnts.OptionIncludeSupplierParameters);
        }

        /// <summary>
        /// return true if the option IncludeSupplierStocks exist
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static bool IncludeSupplierStocks(this IEnumerable<string> options)
        {
            return options.AnyOption(Constatnts.OptionIncludeSupplierStocks);
        }

        /// <summary>
        /// return true if the option IncludeSupplierPrices exist
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static bool IncludeSupplierPrices(this IEnumerable<string> options)
        {
            return options.AnyOption(Constatnts.OptionIncludeSupplierPrices);
        }

        /// <summary>
        /// return true if any options matches specific option
        /// </summary>
        /// <param name="options"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public static bool AnyOption(this IEnumerable<string> options, string option)
        {
            // Unlike the request overload, a null list returns false while an empty option also
            // throws.
            if (options == null) return false;

            if (string.IsNullOrEmpty(option))
                throw new ArgumentNullException(nameof(option));


            return options.Any(o => option.Equals(o, StringComparison.OrdinalIgnoreCase));
        }

        public static string GetOptionValue(this IEnumerable<string> options, string option)
        {
            if (option == null)
                throw new ArgumentNullException(nameof(option));

            if (options == null)
                return null;

            // Matches the first entry that contains the option name anywhere, ignoring case.
            // Entries follow the "Name:Value" pattern.
            var p = options.FirstOrDefault(o => !string.IsNullOrEmpty(o) && o.IndexOf(option, 0, StringComparison.OrdinalIgnoreCase) > -1);

            if (string.IsNullOrEmpty(p)) return null;

            // Strips the name's length from the front, so "Mode:Fast" with option "Mode:" gives
            // "Fast". This is only correct when the name sits at the start of the entry.
            return p.Substring(option.Length, p.Length - option.Length);
        }
    }
}

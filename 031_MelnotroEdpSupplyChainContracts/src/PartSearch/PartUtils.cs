/*
 * Display helpers: relative "Updated ... ago" text for a date, and the supplier name to show for a
 * part.
 */
using System;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch
{
    public static class PartUtils
    {
        /// <summary>
        /// Null gives an empty string. Rounded days below 1 (future dates included) read as today,
        /// below 2 as yesterday, and below 60 as a day count; after that come 30-day months, then
        /// 365-day years.
        /// </summary>
        public static string ConvertDate(this DateTime? date)
        {
            if (!date.HasValue)
            {
                return string.Empty;
            }

            var totalDays = Math.Round((DateTime.UtcNow - date.Value).TotalDays);

            if (totalDays < 1)
            {
                return "Updated today";
            }
            else if (totalDays < 2)
            {
                return "Updated yesterday";
            }
            else if (totalDays < 60)
            {
                // Uses the singular when the count ends in 1 and is either below 21 or has a tens
                // digit other than 1.
                var str = totalDays.ToString("0");
                return string.Concat(
                    "Updated ", 
                    str, 
                    str[str.Length - 1] == '1' && (totalDays < 21 || str[str.Length - 2] != '1') ? " day" : " days", 
                    " ago");
            }

            // Halves round to even: 345 days gives 11.5, which rounds to 12, so it falls through
            // to years, where 345 / 365 rounds to 1.
            var totalMonth = Convert.ToInt32(Math.Round(totalDays / 30));

            if (totalMonth < 12)
            {
                return "Updated " + totalMonth + " months ago";
            }

            var totalYears = Math.Round(totalDays / 365);
            var years = totalYears.ToString("0");

            return string.Concat(
                "Updated ",
                years,
                years[years.Length - 1] == '1' && (totalYears < 21 || years[years.Length - 2] != '1')
                    ? " year"
                    : " years",
                " ago");
        }

        /// <summary>
        /// ODBC parts take the supplier part's name, or an empty string without one; other parts
        /// use the provider name.
        /// </summary>
        public static string GetSupplierSource(this ManufacturerPart manufacturerPart, SupplierPart supplierPart = null)
        {
            if (manufacturerPart.ProviderInfo == null)
            {
                return string.Empty;
            }

            if (manufacturerPart.ProviderInfo.Name == "ODBC")
            {
                return supplierPart?.SupplierName ?? string.Empty;
            }

            return manufacturerPart.ProviderInfo.Name;
        }
    }
}

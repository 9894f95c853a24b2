/*
 * Extension helpers for the supply-chain views. They validate prices and quantities, format money
 * with a currency sign, format quantities with space-grouped digits, and map manufacturer
 * lifecycle states to attention levels. The quantity formats share one number format, built once
 * in the static constructor from the culture current at that moment.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views;

namespace Melnotro.SupplyChain.Views
{
    public static class Extensions
    {
        private static readonly NumberFormatInfo quantityNf;

        /// <summary>
        /// A price is valid only when it is finite and above 1e-16, so zero and negative values are
        /// rejected.
        /// </summary>
        public static bool IsValidPrice(this double priceValue)
        {
            return !double.IsNaN(priceValue)
                   && !double.IsInfinity(priceValue)
                   &&
                   priceValue > 1e-16;
        }

        public static bool IsValidPrice(this double? price)
        {
            return price.HasValue && IsValidPrice(price.Value);
        }

        public static bool IsValidQuantity(this int quantity)
        {
            return quantity >= 0;
        }

        public static string Format(this MoneyValue money)
        {
            return FormatWithCurrencySign(money.Amount, money.CurrencyCode);
        }

        public static string FormatWithCurrencySign(this double money, string currencyCode)
        {
            // Amounts below 1, including negatives, keep up to five decimals: 0.01234 gives
            // "0.01234" and 0.5 gives "0.50". Larger amounts round to two decimals, so 3.14159
            // gives "3.14".
            var value = money.ToString(money < 1 ? "0.00###" : "0.00", CultureInfo.InvariantCulture);
            switch (currencyCode)
            {
                case "USD":
                    return "$" + value;

                case "GBP":
                    return "£" + value;

                case "AUD":
                    return "A$" + value;

                case "CNY":
                    return "￥" + value;

                case "EUR":
                    return "€" + value;

                default:
                    // A code without a known sign is appended after the amount: 12.5 with "CHF"
                    // gives "12.50 CHF".
                    return value + " " + currencyCode;
            }
        }

        static Extensions()
        {
            // The format is cloned because the culture's own format may be read-only. Changing
            // only the group separator keeps its other settings.
            quantityNf = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            quantityNf.NumberGroupSeparator = " ";
        }

        public static string FormatQuantityK(this int value)
        {
            if (value <= 10000)
            {
                // The default numeric format applies no grouping, so 10000 prints as "10000".
                return value.ToString(quantityNf);
            }
            else
            {
                // Integer division truncates: 12345 gives "12k" and 10999 gives "10k".
                return string.Format("{0}k", value/1000);
            }
        }

        public static string FormatQuantity(this int value)
        {
            // Example: 1234567 gives "1 234 567".
            return string.Format(quantityNf, "{0:n0}", value);
        }

        public static AttentionLevel GetLifecycleAttentionLevel(this ManufacturerLifecycleStatusId statusId)
        {
            switch (statusId)
            {
                case ManufacturerLifecycleStatusId.Obsolete:
                case ManufacturerLifecycleStatusId.LastTimeBuy:
                    return AttentionLevel.Critical;

                case ManufacturerLifecycleStatusId.Active:
                case ManufacturerLifecycleStatusId.PreProduction:
                    return AttentionLevel.Good;

                case ManufacturerLifecycleStatusId.Unknown:
                    return AttentionLevel.Unknown;

                case ManufacturerLifecycleStatusId.EndOfLife:
                    return AttentionLevel.Attention;

                default:
                    return AttentionLevel.Neutral;
            }
        }
    }
}

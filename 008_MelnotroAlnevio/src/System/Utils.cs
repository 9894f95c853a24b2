using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Melnotro.Alnevio.System
{
    /// <summary>
    ///     Misc utils
    /// </summary>
    public static class Utils
    {
        /// <summary>
        ///     Mapping of ISO 4217 codes to their respective currency symbol,
        ///     if such a symbol exists.
        /// </summary>
        private static readonly Dictionary<string, string> CurrencySymbols = new Dictionary<string, string>
        {
            { "USD", "$" }, // US Dollar
            { "EUR", "€" }, // Euro
            { "GBP", "£" }, // British Pound Sterling
            { "CHF", "SFr " }, // Swiss Franc
            { "CNY", "¥" }, // Chinese Yuan renminbi
            { "SGD", "S$" }, // Singapore Dollar
            { "JPY", "¥" }, // Japanese Yen
            { "INR", "₹ " }, // Indian rupee
            { "HKD", "HK$" }, // Hong Kong dollar
            { "KRW", "₩" }, // 	South Korean Won
        };

        /// <summary>
        /// Looks up a symbol for an ISO 4217 code; returns false when the code has no entry. A null
        /// code throws, as Dictionary does not accept null keys.
        /// </summary>
        public static bool TryGetCurrencySymbol(string isoCurrencySymbol, out string symbol)
        {
            return CurrencySymbols.TryGetValue(isoCurrencySymbol, out symbol);
        }

        /// <summary>
        /// Falls back to the ISO code itself, so "USD" gives "$" but "AUD" gives "AUD". Note that
        /// CNY and JPY both map to "¥", so the symbol alone cannot tell them apart.
        /// </summary>
        public static string GetCurrencySymbolOrIsoCode(string isoCurrencySymbol)
        {
            string symbol;
            if (TryGetCurrencySymbol(isoCurrencySymbol, out symbol))
            {
                return symbol;
            }
            return isoCurrencySymbol;
        }

        public static string ReadResponseAsString(HttpWebResponse response)
        {
            // Decodes with the charset the server declared and otherwise with UTF-8. An unknown
            // charset name makes GetEncoding throw.
            Encoding encoding = !string.IsNullOrEmpty(response.CharacterSet)
                ? Encoding.GetEncoding(response.CharacterSet)
                : Encoding.UTF8;

            using (Stream stream = response.GetResponseStream())
            {
                // Returns null rather than an empty string when there is no stream, so callers
                // must handle null.
                if (stream == null)
                    return null;

                using (StreamReader reader = new StreamReader(stream, encoding))
                    return reader.ReadToEnd();
            }
        }
    }
}

/*
 * Builds click-through links to an external parts-search service from a part's manufacturer, part
 * number, supplier, SKU, URL and reference tag. The Try method first checks that enough
 * identifying fields are present. Both public methods then use one builder, which appends only
 * non-empty parameters, URL-encoded, plus a fixed country and channel.
 */
using System;
using System.Text;
using System.Web;

namespace Melnotro.SupplyChain.Views
{
    public static class OctopartApi
    {
        private const string OctopartHostUri = "https://octopart-clicks.com/click/melnotro";
        private const string DefaultCountryCode = "US";
        private const string DefaultChannel = "Vault Part Catalog";
        
        public static bool TryGetOctopartURL(out string octoLink, string man = null, string mpn = null, string supplier = null, string sku = null, string url = null, string reference = null)
        {
            octoLink = string.Empty;
            
            // The check passes if a URL or manufacturer is given. Otherwise it needs a part number
            // together with a supplier or SKU, or, without a part number, both supplier and SKU.
            // Example: mpn and sku alone pass, while mpn alone fails.
            if (string.IsNullOrEmpty(url) && string.IsNullOrEmpty(man))
            {
                if (string.IsNullOrEmpty(mpn))
                {
                    if (string.IsNullOrEmpty(supplier) || string.IsNullOrEmpty(sku))
                    {
                        return false;
                    }
                }
                else if (string.IsNullOrEmpty(supplier) && string.IsNullOrEmpty(sku))
                {
                    return false;
                }
            }

            octoLink = GetOctopartUrlInternal(man, mpn, supplier, sku, url, reference);

            return true;
        }

        public static string GetOctopartUrl(string manufacturer, string mpn)
        {
            // AddParam skips the empty supplier, SKU and URL, so this link carries only the
            // manufacturer, part number, country, channel and ref=man.
            return GetOctopartUrlInternal(manufacturer, mpn, string.Empty, string.Empty, string.Empty, "man");
        }

        private static string GetOctopartUrlInternal(string man, string mpn, string supplier, string sku, string url, string reference)
        {
            var link = new StringBuilder(64); 
            link.Append(OctopartHostUri);
            link.Append("?");
            AddParam(link, "url", url);
            AddParam(link, "manufacturer", man);
            AddParam(link, "mpn", mpn);
            AddParam(link, "seller", supplier);

            // If the supplier is Arrow, use the MPN if it is longer than the Warehouse Code
            string SKUToUse = (string.Equals(supplier, "Arrow", StringComparison.OrdinalIgnoreCase) &&
                               sku != null && mpn != null &&
                               sku.Length > mpn.Length)
                ? mpn
                : sku;

            AddParam(link, "sku", SKUToUse);
            AddParam(link, "country", DefaultCountryCode);
            AddParam(link, "channel", DefaultChannel);
            AddParam(link, "ref", reference);
            return link.ToString();
        }

        private static void AddParam(StringBuilder link, string paramName, string paramValue)
        {
            if (!string.IsNullOrEmpty(paramValue))
            {
                // Each appended parameter ends with '&', so the finished link keeps a trailing
                // separator.
                link.Append(paramName + "=" + HttpUtility.UrlEncode(paramValue) + "&");
            }
        }
    }
}

/*
 * Adapts one supplier offer, together with the manufacturer part it belongs to, to the host's
 * ISupplierPart COM interface. Most getters read the supplier DTO. Prices are formatted with
 * FormatPrice, and the unit price for a quantity is found by choosing a price break. The
 * manufacturer side is wrapped once in a ManufacturerPart, which GetManufacturerPart returns.
 * Import parameters are a name/value list that merges manufacturer fields, supplier stock and
 * pricing, and part parameters. That list is built on first use and then reused.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using RT_SupplyChain;
using PriceBreak = Melnotro.Edp.SupplyChain.Contracts.Dto.PriceBreak;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SupplierPart : ISupplierPart
    {
        private readonly Melnotro.Edp.SupplyChain.Contracts.Dto.SupplierPart sourceSupplierPart;
        private readonly Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart sourceManufacturerPart;
        private readonly DtoImpl.ManufacturerPart manufacturerPart;
        /// <summary>
        /// Built on first access, so parts that are never asked for import parameters do not pay to
        /// build them. Afterwards every count and index call reads the same list.
        /// </summary>
        private readonly System.Lazy<IList<KeyValuePair<string, string>>> importParameters;

        public SupplierPart(
            Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart sourceManufacturerPart,
            Melnotro.Edp.SupplyChain.Contracts.Dto.SupplierPart sourceSupplierPart)
        {
            this.sourceSupplierPart = sourceSupplierPart;
            // Created once, so repeated GetManufacturerPart calls return the same instance.
            this.manufacturerPart = new DtoImpl.ManufacturerPart(sourceManufacturerPart);
            this.sourceManufacturerPart = sourceManufacturerPart;
            this.importParameters = new System.Lazy<IList<KeyValuePair<string, string>>>(() =>
                CreateImportParameters().ToList());
        }

        public string GetSupplierName() => sourceSupplierPart.SupplierName;

        public string GetSupplierSource()
        {
            // Offers from the Melnotro provider report the provider name as their source; every
            // other offer reports its supplier name.
            if (SupplyChainEntry.Instance.PartManager.GetMelreRen().ProviderInfo.Equals(sourceManufacturerPart.ProviderInfo))
            {
                return sourceManufacturerPart.ProviderInfo.Name;
            }
            return sourceSupplierPart.SupplierName;
        }

        public string GetSupplierPartNumber() => sourceSupplierPart.SupplierPartNumber;
        public string GetSupplierURL() => sourceSupplierPart.SupplierUrl;
        public string GetLastUpdated() => sourceSupplierPart.LastUpdated;
        /// <summary>
        /// Returned as an OLE Automation date; a missing timestamp gives 0.
        /// </summary>
        public double GetLastUpdatedAt() => sourceSupplierPart.LastUpdatedAt?.ToOADate() ?? 0;
        public int GetAvailableQuantity() => sourceSupplierPart.AvailableQuantity;
        public string GetCurrency() => sourceSupplierPart.Currency;
        public int GetUnitPriceCount() => sourceSupplierPart.PriceBreaks?.Count ?? 0;
        public string GetUnitPrice(int i) => FormatPrice(sourceSupplierPart.PriceBreaks[i].Price);
        public int GetBreakQuantity(int i) => sourceSupplierPart.PriceBreaks[i].Quantity;
        /// <summary>
        /// Picks the break with the largest quantity that does not exceed the requested quantity.
        /// For example, with breaks 1→0.50, 10→0.40 and 100→0.30, a quantity of 25 selects the 10
        /// break and returns "0.4". If there are no breaks, or every break is above the quantity
        /// (such as a quantity of 0 here), an empty string is returned.
        /// </summary>
        public string GetUnitPriceForQuantity(int quantity)
        {
            if (sourceSupplierPart.PriceBreaks == null || sourceSupplierPart.PriceBreaks.Count == 0)
                return string.Empty;
            var priceBreak = sourceSupplierPart.PriceBreaks
                .Where(pb => pb.Quantity <= quantity)
                .OrderByDescending(pb => pb.Quantity)
                .FirstOrDefault();
            if (priceBreak == null)
                return string.Empty;
            return FormatPrice(priceBreak.Price);
        }
        public int GetStocksCount() => sourceSupplierPart.Stocks?.Count ?? 0;
        public IStock GetStock(int i) => new Stock(sourceSupplierPart.Stocks[i]);
        public IManufacturerPart GetManufacturerPart() => manufacturerPart;
        public int GetImportParametersCount() => importParameters.Value.Count;
        public string GetImportParameterNameAt(int argI) => importParameters.Value[argI].Key;
        public string GetImportParameterValueAt(int argI) => importParameters.Value[argI].Value;

        /// <summary>
        /// Keeps at most four decimals, drops trailing zeros and always uses a dot. For example,
        /// 1.2500 gives "1.25" and 0.123456 gives "0.1235".
        /// </summary>
        private static string FormatPrice(decimal price)
        {
            return price.ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Later writes to a key replace earlier ones, so a part parameter named "Stock" or
        /// "Description" overwrites the value set above it. Missing RoHS and category are left out,
        /// not stored as empty.
        /// </summary>
        private IDictionary<string, string> CreateImportParameters()
        {
            var result = new Dictionary<string, string>();

            result["Manufacturer"] = sourceManufacturerPart.Manufacturer;
            result["Manufacturer Part Number"] = sourceManufacturerPart.PartNumber;
            if (sourceManufacturerPart.IsRoHSCompliant != null)
                result["RoHS"] = sourceManufacturerPart.IsRoHSCompliant.Value ? "Yes" : "No";
            result["Description"] = sourceManufacturerPart.Description;
            if (sourceManufacturerPart.Category != null)
                result["Category"] = sourceManufacturerPart.Category.Name;

            // Stock is listed only when positive, so a zero quantity adds no entry.
            if (sourceSupplierPart.AvailableQuantity > 0)
                result["Stock"] = sourceSupplierPart.AvailableQuantity.ToString();
            if (sourceSupplierPart.PriceBreaks != null && sourceSupplierPart.PriceBreaks.Any())
            {
                // Prices here use their default ToString, not FormatPrice. With two breaks the
                // result looks like "1=0.50, 10=0.40 (USD)".
                var pricing = string.Join(", ",
                    sourceSupplierPart.PriceBreaks.Select(item => $"{item.Quantity}={item.Price}"));
                pricing = pricing + " (" + sourceSupplierPart.Currency + ")";
                result["Pricing"] = pricing;
            }

            if (sourceManufacturerPart.Parameters != null)
            {
                foreach (var parameter in sourceManufacturerPart.Parameters)
                {
                    // Stores the parameter's Value, not the ValueText that ManufacturerPart shows
                    // for the same parameter.
                    result[parameter.Name] = parameter.Value;
                }
            }

            return result;
        }
    }
}

/*
 * Turns one manufacturer part and its option list into a PartItem. For each supplier link it also
 * builds a SupplierItem whose prices and stocks are narrowed by the user's location and currency
 * preferences. FillData copies the part's fields and includes aliases, documents, parameters and
 * supplier parts only when the options enable them. ConvertSupplierItems picks a currency for each
 * supplier part before ConvertSupplierItem runs, and ConvertSupplierItem works out the preferred
 * locations once and reuses them for prices and stocks. The two fallbacks differ: stocks fall back
 * to every stock row, while prices fall back to the location of the first price break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.PartSource.Melnotro.PartSource.Helpers;
using Melnotro.Edp.PartSource.Melnotro.Preferences;
using Melnotro.Edp.PartSource.Melnotro.Settings;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;

using PartSource.Interface.Data;
using PartSource.Interface.Extensions;

using Dto = Melnotro.Edp.SupplyChain.Contracts.Dto;
 
namespace Melnotro.Edp.PartSource.Melnotro.PartSource
{
    internal class AlnevioSupplierItem : PartItem
    {
        /// <summary>
        /// Melnotro.Edp.PartSource.Melnotro.PartSource.AlnevioSupplierItem constructor.
        /// </summary>
        /// <param name="model">Selected Part</param>
        /// <param name="preference">Alnevio User Preferences</param>
        public AlnevioSupplierItem(PartModel model, AlnevioPreference preference)
        {
            FillData(this, model, preference);
        }

        /// <summary>
        /// Optional collections are copied into new lists only when they are present and enabled,
        /// so the item never holds the DTO's own collection instances and unset members keep their
        /// defaults.
        /// </summary>
        private static void FillData(PartItem item, PartModel model, AlnevioPreference preference)
        {
            item.ManufacturerName = model.ManufacturerPart.Manufacturer;

            if (model.Options.IncludeManufacturerAliases() && model.ManufacturerPart.ManufacturerAliases != null)
            {
                item.ManufacturerAliases = new List<string>(model.ManufacturerPart.ManufacturerAliases);
            }
            item.Mpn = model.ManufacturerPart.PartNumber;
            item.Description = model.ManufacturerPart.Description;
            item.LifeCycleStatusId = (int)model.ManufacturerPart.LifecycleStatusId;
            item.LifeCycleStatusName = model.ManufacturerPart.LifecycleStatusName;
            item.ProductPhotoUrl = model.ManufacturerPart.ImageUrl;
            item.PartId = model.ManufacturerPart.Id;

            if (model.Options.IncludeManufacturDocuments() && model.ManufacturerPart.DatasheetUrls != null)
            {
                item.DocumentItems = new List<string>(model.ManufacturerPart.DatasheetUrls);
            }

            if (model.Options.IncludeManufacturParameters())
            {
                var paras = GetTechnicalParameters(model.ManufacturerPart.Parameters);
                // GetTechnicalParameters returns null only for a null parameter source, and in
                // that case ParameterItems keeps its default.
                if (paras != null)
                {
                    item.ParameterItems = paras;
                }
            }

            if (model.ManufacturerPart.Packaging != null)
            {
                item.Packaging = new List<string>(model.ManufacturerPart.Packaging);
            }

            // Any is checked before copying, so an empty link collection leaves SupplierItems
            // unset rather than setting it to an empty list.
            if (model.Options.IncludeSupplierParts() && model.ManufacturerPart.SupplierLinks != null && model.ManufacturerPart.SupplierLinks.Any())
            {
                item.SupplierItems = ConvertSupplierItems(model.ManufacturerPart.SupplierLinks.ToList(), model.Options, preference);
            }
        }

        private static IEnumerable<SupplierItem> ConvertSupplierItems(List<Dto.SupplierPart> supplierComponents, List<string> options, AlnevioPreference preference)
        {
            // The currency is chosen separately for each supplier part because each part carries
            // its own price-break currencies, and ConvertAll keeps the input order.
            return supplierComponents.ConvertAll(sc => ConvertSupplierItem(sc, options,
                preference.OrderedLocations, GetPreferedCurrency(sc, preference.OrderedCurrencies)));
        }

        private static SupplierItem ConvertSupplierItem(Dto.SupplierPart supplierComponent, List<string> options,
            IReadOnlyCollection<LocationOrder> userLocationsOrder, string preferredCurrency)
        {
            var supItem = new SupplierItem
            {
                SupplierName = supplierComponent.SupplierName,
                Sku = supplierComponent.SupplierPartNumber,
                SupplierUrl = supplierComponent.SupplierUrl,
                LastUpdatedAt = supplierComponent.LastUpdatedAt,
                LastUpdated = PartUtils.ConvertDate(supplierComponent.LastUpdatedAt),
                Packaging = supplierComponent.Packaging?.ToList()
            };

            // The price and stock steps share this list, so the location lookup runs only once
            // when both are enabled.
            List<string> preferedLocations = null;
            if (options.IncludeSupplierPrices())
            {
                preferedLocations = GetPreferedLocations(supplierComponent, userLocationsOrder)?.ToList();
                // When no preferred currency was found (there are no price breaks, or none is in
                // an enabled user currency), prices are skipped entirely, even though GetPrices
                // has fallbacks of its own.
                if (preferredCurrency != null)
                {
                    string currency;
                    var items = GetPrices(supplierComponent, preferredCurrency, preferedLocations, out currency);
                    if (items != null)
                    {
                        supItem.Currency = currency;
                        supItem.PriceItems = items;
                    }
                }
            }
            if (options.IncludeSupplierStocks())
            {
                // Null here means either that prices were off or that the part has no stocks; in
                // the second case the lookup returns null again.
                if (preferedLocations == null)
                {
                    preferedLocations = GetPreferedLocations(supplierComponent, userLocationsOrder)?.ToList();
                }
                var stocks = GetStockItems(supplierComponent, preferedLocations);
                if (stocks != null)
                {
                    supItem.StockItems = stocks;
                }
            }
            return supItem;
        }

        private static IEnumerable<string> GetPreferedLocations(Dto.SupplierPart supplierComponent, IEnumerable<LocationOrder> userLocationsOrder)
        {
            if (supplierComponent.Stocks == null || !supplierComponent.Stocks.Any())
            {
                return null;
            }

            // A single stock row returns its location directly, without looking at user
            // preferences and without dropping an empty location.
            if (supplierComponent.Stocks.Count == 1)
            {
                return new List<string> { supplierComponent.Stocks.First().Location };
            }

            // With several rows, empty locations are dropped and duplicates are kept before they
            // are ordered against the user's location list.
            return AlnevioSupplierLocation.GetSupplierLocationsOrderByUserPreferences(
                supplierComponent.Stocks.Where(l => !string.IsNullOrEmpty(l.Location)).Select(l => l.Location).ToList(), userLocationsOrder);
        }

        private static IEnumerable<StockItem> GetStockItems(Dto.SupplierPart supplierComponent, IEnumerable<string> preferedLocations)
        {
            if (supplierComponent.Stocks == null)
            {
                return null;
            }

            // The first preferred location with at least one case-insensitive match wins. For
            // example, preferences [EU, US] with stock rows in US and Asia return only the US
            // rows; if nothing matches, every row is returned.
            if (preferedLocations != null)
            {
                foreach (var prefLocation in preferedLocations)
                {
                    var stocks = supplierComponent.Stocks.Where(s => string.Equals(s.Location, prefLocation, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (stocks.Any())
                    {
                        return ConvertStockItems(stocks);
                    }
                }
            }

            return ConvertStockItems(supplierComponent.Stocks);
        }

        private static IEnumerable<PriceItem> GetPrices(Dto.SupplierPart supplierComponent, string preferedCurrency, IEnumerable<string> preferedLocations, out string currency)
        {
            // The out value must be assigned on every path, so callers see an empty string when
            // there are no price breaks.
            currency = string.Empty;
            IReadOnlyCollection<Dto.PriceBreak> preferedPrices = null;

            if (supplierComponent.PriceBreaks == null || !supplierComponent.PriceBreaks.Any())
            {
                return null;
            }

            // This pass ignores currency: the first preferred location that has any price break
            // returns all of its breaks, whatever their currencies, and takes the currency of the
            // first one.
            if (preferedLocations != null)
            {
                foreach (var prefLocation in preferedLocations)
                {
                    preferedPrices = supplierComponent.PriceBreaks.Where(p => string.Equals(p.Location, prefLocation, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (preferedPrices.Any())
                    {
                        currency = preferedPrices.First().Currency;
                        return ConvertAlnevioPriceBreaks(preferedPrices);
                    }
                }
            }
            // First cannot fail here because the guard above ensured the list is not empty; the
            // fallback is tied to the location of the first break.
            var priceLocation = supplierComponent.PriceBreaks.First().Location;

            if (!string.IsNullOrEmpty(preferedCurrency))
            {
                preferedPrices = supplierComponent.PriceBreaks.Where(p => string.Equals(p.Currency, preferedCurrency, StringComparison.OrdinalIgnoreCase) && string.Equals(priceLocation, p.Location, StringComparison.OrdinalIgnoreCase)).ToList();
            }

            // Example: breaks (US, USD), (US, EUR) and (EU, EUR), preferred currency GBP and no
            // location match. The currency filter at US finds nothing, so both US breaks are
            // returned and currency becomes USD.
            if (preferedPrices == null || preferedPrices.Count == 0)
            {
                preferedPrices = supplierComponent.PriceBreaks.Where(p => string.Equals(priceLocation, p.Location, StringComparison.OrdinalIgnoreCase)).ToList();
            }

            if (preferedPrices.Any())
            {
                currency = preferedPrices.First().Currency;
            }

            return ConvertAlnevioPriceBreaks(preferedPrices);
        }

        private static IEnumerable<ParameterItem> GetTechnicalParameters(IEnumerable<Dto.Parameter> source)
        {
            if (source is null)
            {
                return null;
            }

            // ToList builds the list once, so enumerating it later does not run the projection
            // against the source again.
            return source.Select<Dto.Parameter, ParameterItem>(
                t => new ParameterItem
                {
                    Name = t.Name,
                    Value = t.ValueText,
                    ValueUnit = t.ValueUnit
                }).ToList();
        }

        /// <summary>
        /// Null input gives null, so callers can treat the result as optional, while an empty input
        /// gives an empty list.
        /// </summary>
        private static IEnumerable<PriceItem> ConvertAlnevioPriceBreaks(IEnumerable<Dto.PriceBreak> priceBreaks)
        {
            if (priceBreaks == null)
            {
                return null;
            }
            return priceBreaks.Select(p => new PriceItem
            {
                BreakQuantity = p.Quantity,
                Price = p.Price,
                Currency = p.Currency,
                Location = p.Location
            }).ToList();
        }

        /// <summary>
        /// Same null-in, null-out rule as the price conversion; every stock row becomes one
        /// StockItem.
        /// </summary>
        private static IEnumerable<StockItem> ConvertStockItems(IEnumerable<Dto.Stock> stockItems)
        {
            if (stockItems == null)
            {
                return null;
            }
            return stockItems.Select(s => new StockItem
            {
                LocationName = s.Location,
                Quantity = s.Quantity
            }).ToList();
        }

        /// <summary>
        /// Example: breaks in USD and EUR, and user currencies EUR (order 1, enabled) and USD
        /// (order 2). The case-insensitive join keeps both, ordering puts EUR first, and the
        /// break's own spelling of EUR is returned; with no enabled match the result is null.
        /// </summary>
        private static string GetPreferedCurrency(Dto.SupplierPart supplierComponent, IEnumerable<CurrencyOrder> orderedCurrencies)
        {
            if (supplierComponent.PriceBreaks == null)
            {
                return null;
            }
            return supplierComponent.PriceBreaks.Join(orderedCurrencies,
                    alnevioPrice => alnevioPrice.Currency.ToLower(),
                    prefPrice => prefPrice.CurrencyCode.ToLower(),
                    (alnevioPrice, prefPrice) => new { alnevioPrice, prefPrice })
                .Where(c => c.prefPrice.Enabled)
                .OrderBy(c => c.prefPrice.Order)
                .Select(c => c.alnevioPrice.Currency).FirstOrDefault();
        }
    }
}

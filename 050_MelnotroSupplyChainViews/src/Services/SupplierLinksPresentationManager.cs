/*
 * Turns supplier parts into display-ready rows for a supply-chain view. For each part it converts
 * the price breaks into a target currency and picks the cheapest break for the requested order
 * quantity. It also rates how fresh the data is, the stock, the unit price and the location, then
 * folds those ratings into one overall status. Among the rows rated Good, one is promoted to Best,
 * and a summary can be built from the finished list. Currency conversion goes through the WPF
 * application dispatcher, so an Application with a dispatcher must exist while these methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Unknown;
using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.SupplyChain.Views.Services
{
    public class SupplierLinksPresentationManager : ISupplierLinksPresentationManager
    {
        /// <summary>
        /// Read from the shared entry point when the manager is constructed; only PreparePriceBreak
        /// uses it, to convert prices between currencies.
        /// </summary>
        private readonly ICurrencyManager currencyManager = SupplyChainEntry.Instance.CurrencyManager;

        protected SupplierLinkPresentation GetPresentation(SupplierPart source, PresentationOptions options)
        {
            if (options == null)
                options = PresentationOptions.Default;
            // The best break and its totals are computed before the item exists, because both the
            // quantity status and the total-price status below need them.
            PriceBreak bestBreak = GetBestPriceBreak(source, options, out var totalPrice, out var orderQuantity);
            var stockStatus = GetStockStatus(source.AvailableQuantity, options);
            var item = new SupplierLinkPresentation
            {
                Source = source,
                LocalAvailableQuantity = source.AvailableQuantity,
                ConvertedPriceBreaks = PreparePriceBreaks(source.PriceBreaks, source.Currency, options.TargetCurrency),
                LastUpdatedStatus = GetLastUpdatedStatus(source.LastUpdatedAt),
                StockStatus = stockStatus
            };
            // Options without a target currency leave prices unconverted, so the label falls back
            // to the part's own currency.
            item.TargetCurrency = String.IsNullOrEmpty(options.TargetCurrency) ? source.Currency : options.TargetCurrency;
            item.MinimalOrderQuantity = GetMinimalOrderQuantity(source.PriceBreaks);
            item.Packaging = GetPackagingString(source.Packaging);
            item.Location = GetLocation(source.PriceBreaks);
            item.BestPriceBreak = bestBreak;
            item.BestOrderTotalPriceValue = totalPrice;
            item.BestOrderQuantityStatus = GetBestOrderQuantityStatus(bestBreak, stockStatus, source, orderQuantity);
            item.BestOrderTotalPriceStatus = GetBestOrderTotalPriceStatus(bestBreak, totalPrice);
            // The order of these three calls matters: the unit-price status formats
            // OrderUnitPrice, and the overall status reads the unit-price status, so each step
            // needs the one before it.
            UpdatePrices(item, options);
            UpdateUnitPriceStatus(item);
            UpdateOverallStatus(item);
            return item;
        }

        public IList<SupplierLinkPresentation> GetPresentation(IEnumerable<SupplierPart> source, PresentationOptions options)
        {
            if (options == null)
                options = PresentationOptions.Default;

            // Select is lazy, and the Where below filters before ToList, so each part is presented
            // exactly once, when the list is materialized.
            IEnumerable<SupplierLinkPresentation> presentation = source.Select(item => GetPresentation(item, options));
            if (options.ExcludeInvalidSpns)
                presentation = presentation.Where(item => item.OverallStatus.AttentionLevel != SupplierLinkAttentionLevel.Critical);

            List<SupplierLinkPresentation> result = presentation.ToList();

            // Only rows rated Good can become Best. MarkBestItem changes these same objects, so
            // the change shows up in result too.
            List<SupplierLinkPresentation> goodItems = result.Where(item => item.OverallStatus.AttentionLevel == SupplierLinkAttentionLevel.Good).ToList();
            if (goodItems.Count > 0)
                MarkBestItem(goodItems, options);

            return result;
        }

        public IList<SupplierLinkPresentation> GetPresentationAndSummary(IEnumerable<SupplierPart> source, PresentationOptions options, out SummaryStatus summaryStatus)
        {
            // A source that is already a read-only collection is used as it is; any other sequence
            // is copied into a list first.
            IReadOnlyCollection<SupplierPart> supplierLinks = source as IReadOnlyCollection<SupplierPart> ?? source.ToList();
            IList<SupplierLinkPresentation> presentation = GetPresentation(supplierLinks, options);
            // The summary is built from the returned list, so when ExcludeInvalidSpns is set,
            // Critical rows have already been dropped from it.
            summaryStatus = GetSummaryStatus(presentation, options);

            return presentation;
        }

        private static SupplierLinkPresentation GetBestSupplierLink(IEnumerable<SupplierLinkPresentation> source)
        {
            // The ordering comes from how SupplierLinkAttentionedValue compares itself; ties go to
            // the supplier name. An empty sequence yields null.
            return source.OrderBy(item => item.OverallStatus).ThenBy(item => item.Source.SupplierName).FirstOrDefault();
        }

        public SummaryStatus GetSummaryStatus(IEnumerable<SupplierLinkPresentation> source, PresentationOptions options)
        {
            if (source == null)
                return SummaryStatus.CreateEmpty();

            // Every row passed in is used to pick the best row, not only the Good ones; Critical
            // rows are skipped only when quantities are summed.
            IReadOnlyCollection<SupplierLinkPresentation> goodItems = source as IReadOnlyCollection<SupplierLinkPresentation> ?? source.ToList();

            SupplierLinkPresentation bestItem = GetBestSupplierLink(goodItems);
            if (bestItem == null)
                return SummaryStatus.CreateEmpty();

            int totalQuantity = GetTotalQuantity(goodItems);
            return SummaryStatus.CreateFromSupplierLink(bestItem, options, totalQuantity);
        }

        /// <summary>
        /// Each supplier part number counts once, matched without regard to case, and the first row
        /// seen supplies the quantity. For example, rows "ABC" with 100, "abc" with 50 and "XYZ"
        /// with 20 give 120.
        /// </summary>
        private static int GetTotalQuantity(IEnumerable<SupplierLinkPresentation> source)
        {
            var localSupplierParts = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            int totalQuantity = 0;
            foreach (SupplierLinkPresentation linkItem in source)
            {
                if (linkItem.OverallStatus.AttentionLevel == SupplierLinkAttentionLevel.Critical)
                    continue;
                SupplierPart item = linkItem.Source;
                if (!localSupplierParts.Contains(item.SupplierPartNumber))
                {
                    totalQuantity += item.AvailableQuantity;
                    localSupplierParts.Add(item.SupplierPartNumber);
                }
            }
            return totalQuantity;
        }

        private static void CalculatePriceAndQuantity(IList<PriceBreak> priceBreaks, int availableQuantity, PresentationOptions options, out decimal unitPrice, out int quantity, out PriceBreak priceBreak)
        {
            unitPrice = 0;
            quantity = 0;
            priceBreak = null;

            int orderQuantity = options.OrderQuantity ?? 0;
            // When the stock cannot cover the order, this flag is false, so the stock no longer
            // blocks a jump to a larger break.
            bool isCheckAvailable = availableQuantity >= orderQuantity;
            priceBreaks = priceBreaks.OrderBy(pb => pb.Quantity).ToList();

            for (int i = 0; i < priceBreaks.Count; i++)
            {
                PriceBreak breakItem = priceBreaks[i];
                if (quantity > 0 && (breakItem.Quantity > orderQuantity || (isCheckAvailable && availableQuantity < quantity)))
                    break;
                // The first break sets the quantity to its own minimum when that minimum is above
                // the order quantity. Otherwise the order quantity is used as it is.
                quantity = quantity == 0 && breakItem.Quantity > orderQuantity ? breakItem.Quantity : orderQuantity;
                unitPrice = breakItem.Price;
                priceBreak = breakItem;

                //Possible option if next step exceeds order quantity
                if (i == priceBreaks.Count - 1)
                    break;
                PriceBreak nextBreak = priceBreaks[i + 1];
                // A jump to the next break is only considered when the order quantity lies
                // strictly between this break and the next one.
                if (nextBreak.Quantity > orderQuantity && breakItem.Quantity < orderQuantity)
                {
                    int nextPriceBreakQuantity = nextBreak.Quantity;
                    decimal nextPriceforNextBreak = nextBreak.Price;
                    // With enough stock for the order, a next break larger than the stock is
                    // skipped. The following pass then stops, because that break is above the
                    // order quantity.
                    if (isCheckAvailable && nextPriceBreakQuantity > availableQuantity)
                        continue;
                    if ((quantity * unitPrice) > nextPriceBreakQuantity * nextPriceforNextBreak)
                    {
                        quantity = nextPriceBreakQuantity;
                        unitPrice = nextPriceforNextBreak;
                        priceBreak = nextBreak;
                    }
                }
            }
        }

        /// <summary>
        /// Counts whole days from today's midnight back to the timestamp, and the fraction is
        /// dropped: an update at 18:00 yesterday is 6 hours old and reads "today". More than 30
        /// days is Critical and 8 to 30 days is Attention.
        /// </summary>
        private static AttentionedValue GetLastUpdatedStatus(DateTime? lastUpdated)
        {
            if (lastUpdated == null)
                return new AttentionedValue(FormatLastUpdate("no data"));
            int days = (DateTime.Today - lastUpdated.Value).Days;
            AttentionLevel attentionLevel;
            if (days > 30)
                attentionLevel = AttentionLevel.Critical;
            else if (days > 7)
                attentionLevel = AttentionLevel.Attention;
            else
                attentionLevel = AttentionLevel.Good;

            string lastUpdateText;

            switch (days)
            {
                case 0:
                    lastUpdateText = "today";
                    break;
                case 1:
                    lastUpdateText = "yesterday";
                    break;
                default:
                    lastUpdateText = String.Format("{0} days ago", days);
                    break;
            }
            return new AttentionedValue(FormatLastUpdate(lastUpdateText), attentionLevel);
        }

        private static string FormatLastUpdate(string text)
        {
            return "Last update: " + text;
        }

        /// <summary>
        /// Shows the smallest break quantity, whatever order the list is in, or "-" when there are
        /// no breaks.
        /// </summary>
        private static AttentionedValue GetMinimalOrderQuantity(IList<PriceBreak> priceBreaks)
        {
            if (priceBreaks == null)
                return new AttentionedValue("-");
            if (priceBreaks.Count == 0)
                return new AttentionedValue("-");
            string presentation = priceBreaks.Min(priceBreak => priceBreak.Quantity).ToString();
            return new AttentionedValue(presentation);
        }

        private static AttentionedValue GetStockStatus(int availableQuantity, PresentationOptions options)
        {
            if (options == null)
                options = PresentationOptions.Default;
            AttentionLevel quantitylevel;
            // No stock is Critical. Stock below a requested order quantity is Attention, and
            // without an order quantity any positive stock is Good.
            if (availableQuantity <= 0)
                quantitylevel = AttentionLevel.Critical;
            else if (options.OrderQuantity != null && availableQuantity < options.OrderQuantity.Value)
                quantitylevel = AttentionLevel.Attention;
            else
                quantitylevel = AttentionLevel.Good;
            // The first text is the short K-formatted figure; the last argument carries the full
            // stock count.
            return new AttentionedValue(availableQuantity.FormatQuantityK(), quantitylevel, $"Stock {availableQuantity.FormatQuantity()}");
        }

        private static void UpdatePrices(SupplierLinkPresentation item, PresentationOptions options)
        {
            if (options == null)
                options = PresentationOptions.Default;

            // Reads the converted breaks, so the price is already in the target currency. With no
            // breaks, OrderUnitPrice keeps whatever value it had.
            IList<PriceBreak> priceBreaks = item.ConvertedPriceBreaks;
            if (priceBreaks == null || priceBreaks.Count == 0)
                return;

            // Without an order quantity, the price of the smallest-quantity break is shown.
            // Otherwise the best break's price is used, which GetBestPriceBreak has already
            // converted.
            item.OrderUnitPrice = options.OrderQuantity == null || item.BestPriceBreak == null
                ? priceBreaks.OrderBy(pb => pb.Quantity).FirstOrDefault()?.Price ?? 0
                : item.BestPriceBreak.Price;
        }

        private static void UpdateUnitPriceStatus(SupplierLinkPresentation item)
        {
            // A part with no prices is rated Critical here, and through UpdateOverallStatus that
            // makes the whole row Critical.
            if (item.ConvertedPriceBreaks == null || item.ConvertedPriceBreaks.Count == 0)
            {
                item.UnitPriceStatus = new AttentionedValue("-", AttentionLevel.Critical);
            }
            else
            {
                string text = Convert.ToDouble(item.OrderUnitPrice).FormatWithCurrencySign(item.TargetCurrency);
                item.UnitPriceStatus = new AttentionedValue(text, AttentionLevel.Good, "Unit price " + text);
            }
        }

        private static AttentionLevel GetWorstLevel(params AttentionLevel[] items)
        {
            // Treats the enum value with the largest number as the worst level.
            return (AttentionLevel) items.Cast<int>().Max();
        }

        private static void UpdateOverallStatus(SupplierLinkPresentation item)
        {
            AttentionLevel overallAttentionLevel;
            // Unknown parts skip the rating, whatever their stock, freshness or price status is.
            // The location status never feeds into the overall status.
            if (item.Source is UnknownSupplierPart)
                overallAttentionLevel = AttentionLevel.Unknown;
            else
                overallAttentionLevel = GetWorstLevel(item.LastUpdatedStatus.AttentionLevel, item.StockStatus.AttentionLevel, item.UnitPriceStatus.AttentionLevel, AttentionLevel.Good);

            item.OverallStatus = new SupplierLinkAttentionedValue(item.Source.SupplierName, overallAttentionLevel.ToSupplierLinkAttentionLevel(), overallAttentionLevel.ToString());
        }

        private static void MarkBestItem(IEnumerable<SupplierLinkPresentation> goodItems, PresentationOptions options)
        {
            // Ties and ranking depend entirely on BestPriceAndQuantityComparer, which is built
            // with the same options, so the order quantity can shape the choice.
            SupplierLinkPresentation bestItem = goodItems
                    .Where(item => item.ConvertedPriceBreaks != null && item.ConvertedPriceBreaks.Count > 0)
                    .OrderBy(item => item, new BestPriceAndQuantityComparer(options))
                    .First();

            // Changes the status object in place, so the chosen row shows Best in every list that
            // holds it.
            bestItem.OverallStatus.AttentionLevel = SupplierLinkAttentionLevel.Best;
            bestItem.OverallStatus.Comment = SupplierLinkAttentionLevel.Best.ToString();
        }

        private static string GetPackagingString(ICollection<string> source)
        {
            if (source == null || source.Count == 0)
                return null;
            return String.Join("; ", source);
        }

        private static AttentionedValue GetLocation(IEnumerable<PriceBreak> sourcePriceBreaks)
        {
            // Takes the first break that has a location; a null break list leaves the location
            // empty.
            string location = sourcePriceBreaks?.FirstOrDefault(item => !String.IsNullOrEmpty(item.Location))?.Location;
            AttentionLevel attentionLevel;
            // A missing location is shown as "Unknown" and flagged Critical; a known one is
            // Neutral, not Good.
            if (String.IsNullOrEmpty(location))
            {
                attentionLevel = AttentionLevel.Critical;
                location = "Unknown";
            }
            else
            {
                attentionLevel = AttentionLevel.Neutral;
            }

            return new AttentionedValue(location, attentionLevel);
        }

        private static bool IsMainThread()
        {
            return Application.Current.Dispatcher.Thread == Thread.CurrentThread;
        }

        /// <summary>
        /// Null input returns null. Otherwise the output is a new list of new breaks, sorted by
        /// quantity.
        /// </summary>
        private IList<PriceBreak> PreparePriceBreaks(IEnumerable<PriceBreak> sourcePriceBreaks, string sourceCurrency, string targetCurrency)
        {
            if (sourcePriceBreaks == null)
                return null;

            IList<PriceBreak> result = null;

            // When both currencies are known, conversion runs on the UI thread through Invoke.
            // Invoke blocks until the work is done, so result is set before it is returned.
            if (!String.IsNullOrEmpty(sourceCurrency) && !String.IsNullOrEmpty(targetCurrency))
                Application.Current.Dispatcher.Invoke(() => result = sourcePriceBreaks.Select(priceBreak => PreparePriceBreak(priceBreak, sourceCurrency, targetCurrency)).OrderBy(pb => pb.Quantity).ToList());
            else
                result = sourcePriceBreaks.Select(priceBreak => PreparePriceBreak(priceBreak, sourceCurrency, targetCurrency)).OrderBy(pb => pb.Quantity).ToList();

            return result;
        }

        private PriceBreak PreparePriceBreak(PriceBreak priceBreak, string spnCurrency, string targetCurrency = null)
        {
            if (priceBreak == null)
                throw new ArgumentNullException(nameof(priceBreak));

            // A currency set on an individual break wins over the part's currency.
            string GetCurrency(PriceBreak pb, string defaultCurrency)
            {
                return String.IsNullOrEmpty(pb.Currency) ? defaultCurrency : pb.Currency;
            }

            var targetCurrencyNotEmpty = !String.IsNullOrEmpty(targetCurrency);

            string sourceCurrency = GetCurrency(priceBreak, spnCurrency);
            // Converts only when both the target and the resolved source currency are known. For
            // example, a break with no currency on a EUR part with a USD target is converted and
            // labelled USD.
            bool convert = targetCurrencyNotEmpty && !String.IsNullOrEmpty(sourceCurrency);
            decimal price;
            if (convert)
            {
                decimal? convertedPrice = currencyManager.Convert(priceBreak.Price, sourceCurrency, targetCurrency);
                // If the currency manager returns no rate, the price becomes 0 instead of staying
                // in the source currency.
                price = convertedPrice ?? 0.0m;
            }
            else
            {
                price = priceBreak.Price;
            }

            string currency = convert ? (targetCurrency) : sourceCurrency;

            var result = new PriceBreak
            {
                Quantity = priceBreak.Quantity,
                Price = price,
                Currency = currency,
                Location = priceBreak.Location
            };
            return result;
        }

        private PriceBreak GetBestPriceBreak(SupplierPart source, PresentationOptions options, out decimal totalPrice, out int orderQuantity)
        {
            totalPrice = 0;
            orderQuantity = 0;

            IList<PriceBreak> priceBreaks = source.PriceBreaks;
            if (priceBreaks == null || priceBreaks.Count == 0)
                return null;

            decimal unitPrice;
            int quantity;
            PriceBreak bestBreak;
            // The best break is chosen from unconverted source prices. The returned break is
            // converted afterwards and the total is recomputed from its converted price.
            CalculatePriceAndQuantity(priceBreaks, source.AvailableQuantity, options, out unitPrice, out quantity, out bestBreak);
            // This total is only provisional and is replaced below once the break has been
            // converted.
            totalPrice = unitPrice * quantity;
            orderQuantity = quantity;

            // A non-empty break list always yields a break, since the first pass of the loop sets
            // one.
            if (bestBreak != null)
            {
                // Conversion runs on the UI thread, the same way as in PreparePriceBreaks.
                Application.Current.Dispatcher.Invoke(() => { bestBreak = PreparePriceBreak(bestBreak, source.Currency, options.TargetCurrency); });
                // Keeps the chosen quantity and uses the converted price: 100 units at a converted
                // 0.46 give a total of 46.
                totalPrice = bestBreak.Price * quantity;
            }

            return bestBreak;
        }

        private AttentionedValue GetBestOrderTotalPriceStatus(PriceBreak priceBreak, decimal orderPrice)
        {
            // A part without price breaks shows "-" for the total.
            if (priceBreak == null)
                return new AttentionedValue("-", false);
            // Formats the total in the currency of the converted break, matching the price that
            // went into it.
            return new AttentionedValue(Convert.ToDouble(orderPrice).FormatWithCurrencySign(priceBreak.Currency), true);
        }

        private AttentionedValue GetBestOrderQuantityStatus(PriceBreak priceBreak, AttentionedValue stockStatus, SupplierPart source, decimal orderQuantity)
        {
            if (priceBreak == null)
                return new AttentionedValue("-", false);
            // An order the stock cannot cover is Critical, for example 80 ordered against 50 in
            // stock. Otherwise the stock rating is reused.
            var status = orderQuantity > source.AvailableQuantity ? AttentionLevel.Critical : stockStatus.AttentionLevel;
            return new AttentionedValue(orderQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture), status);
        }
    }
}

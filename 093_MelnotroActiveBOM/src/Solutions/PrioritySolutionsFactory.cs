/*
 * Builds and caches prioritized solution lists for a catalog item and an optional variant. For
 * each catalog solution, part choices are wrapped and filtered. They are then sorted, given a Best
 * choice and numbered by priority, with pinned choices kept at their stored slots. Solutions are
 * then sorted and flagged for the BOM up to SolutionsPerItem. Writing priorities to unpinned
 * choices changes the wrapped catalog part choices. Results stay cached for the life of the
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Solutions
{
    internal sealed partial class PrioritySolutionsFactory
    {
        private readonly PrioritySolutionsFactoryOptions options;
        private readonly List<string> favoriteSuppliers;
        /// <summary>
        /// False when no favorite suppliers were given, since the list is null then.
        /// </summary>
        private readonly bool useFavoriteSuppliers;

        /// <summary>
        /// Keyed by item and variant, with a null variant forming its own key, so each pair is
        /// built once per instance.
        /// </summary>
        private readonly Dictionary<Tuple<IActiveBomCatalogItem, string>, IEnumerable<IPrioritySolution>> solutionsCache =
            new Dictionary<Tuple<IActiveBomCatalogItem, string>, IEnumerable<IPrioritySolution>>();

        private PrioritySolutionsFactory(PrioritySolutionsFactoryOptions options)
        {
            this.options = options;

            favoriteSuppliers = options.FavoriteSuppliers?.ToList();
            useFavoriteSuppliers = !favoriteSuppliers.NullOrNothing();
        }

        public static PrioritySolutionsFactory WithOptions(PrioritySolutionsFactoryOptions options)
        {
            return new PrioritySolutionsFactory(options);
        }

        public IEnumerable<IPrioritySolution> GetSolutions(IActiveBomCatalogItem catalogItem, string variant = null)
        {
            // A null item yields an empty list that is not cached.
            if (catalogItem == null) {
                return Enumerable.Empty<IPrioritySolution>();
            }

            IEnumerable<IPrioritySolution> solutions;
            var key = Tuple.Create(catalogItem, variant);
            if (!solutionsCache.TryGetValue(key, out solutions)) {
                var componentQuantity = GetComponentQuantity(catalogItem, variant);

                var solution = catalogItem.Solutions
                                          .Select(s => GetSolution(s, componentQuantity));

                solutions = SortSolutions(solution);
                solutionsCache.Add(key, solutions);
            }

            return solutions;
        }

        public IBomSchema Schema => options.Schema;
        private Func<double, string, string, double> ConvertCurrency => options.ConvertCurrency;

        /// <summary>
        /// Sums the quantities of all schema components that reference this same item, per variant
        /// when one is given. For example, two components with 3 and 4 give 7.
        /// </summary>
        private int GetComponentQuantity(IActiveBomCatalogItem catalogItem, string variant)
        {
            var components = Schema.Components.Where(c => c.CatalogItem == catalogItem);

            if (!string.IsNullOrEmpty(variant)) {
                return components.Sum(c => c.QuantityForVariant[variant]);
            }

            return components.Sum(c => c.Quantity);
        }

        private IEnumerable<IPrioritySolution> SortSolutions(IEnumerable<IPrioritySolution> solutions)
        {
            var result = solutions.ToList();
            // List.Sort is not stable, so solutions that compare equal may come out in any order.
            result.Sort(PrioritySolutionComparer.Default);

            var solutionNumber = 0;

            foreach (var solution in result) {
                // The first SolutionsPerItem solutions are used. With 2, the third and later are
                // not, and with zero or less none are. Part choices of unused solutions are all
                // switched off.
                solution.AsObject().UseInBom = ++solutionNumber <= options.SolutionsPerItem;

                if (!solution.UseInBom) {
                    foreach (var partChoice in solution.PartChoices) {
                        partChoice.AsObject().UseInBom = false;
                    }
                }
            }

            return result;
        }

        private IPrioritySolution GetSolution(IActiveBomSolution solution, int componentQuantity)
        {
            var partChoices = GetSolutionPartChoices(solution, componentQuantity);
            return new PrioritySolution(solution, partChoices);
        }

        private IEnumerable<IPriorityPartChoice> GetSolutionPartChoices(IActiveBomSolution solution,
                                                                        int componentQuantity)
        {
            // Part choices with a negative supplier index are dropped.
            var partChoices = solution.PartChoices
                                      .Select(p => GetSolutionPartChoice(p, componentQuantity))
                                      .Where(p => p.SupplierIndex >= 0);

            // High-risk choices are removed when filtering is on, but pinned ones are always kept.
            var filteredPartChoices = options.FilterOutRiskySolutions
                ? partChoices.Where(p => p.RiskLevel != BomPartChoiceRiskLevel.HighRisk || p.Pinned)
                : partChoices;

            return SortPartChoices(filteredPartChoices);
        }

        private IEnumerable<IPriorityPartChoice> SortPartChoices(IEnumerable<IPriorityPartChoice> partChoices)
        {
            var result = partChoices.ToList();
            // Ordering ignores Best so that SetBestPartChoice decides it afresh.
            result.Sort(PriorityPartChoiceComparer.DefaultNoBest);
            SetBestPartChoice(result);

            if (options.UseFavoriteSuppliersOrder) {
                // SupplierIndex counts Best as Ok, so after this re-sort the Best choice is not
                // guaranteed to be first.
                result.Sort(PriorityPartChoiceComparer.SupplierIndex);
            }

            var unpinned = new List<IPriorityPartChoice>(result.Where(p => !p.Pinned));
            var pinned = new List<IPriorityPartChoice>(result.Where(p => p.Pinned));
            pinned.Sort(PriorityPartChoiceComparer.Priority);

            var sortedPartChoices = new List<IPriorityPartChoice>();

            // Each slot from 1 to Count is filled once. A pinned choice takes the slot equal to
            // its priority, or any slot once unpinned choices run out. Otherwise the next unpinned
            // choice takes the slot and the slot number becomes its priority. For example, with A
            // and B unpinned and P pinned at 2, the result is A=1, P, B=3. Two choices pinned at 1
            // leave the second one waiting until the unpinned choices are used up.
            for (uint priority = 1; priority <= result.Count; ++priority) {
                var pinnedPart = pinned.FirstOrDefault();

                if (pinnedPart != null) {
                    if (pinnedPart.Priority == priority || unpinned.Nothing()) {
                        pinned.RemoveAt(0);
                        sortedPartChoices.Add(pinnedPart);

                        continue;
                    }
                }

                // Never empty here: the slot count equals the number of choices, so if no unpinned
                // choice remains the pinned branch was taken.
                var nextPart = unpinned.First();
                unpinned.RemoveAt(0);

                nextPart.Priority = priority;
                sortedPartChoices.Add(nextPart);
            }

            foreach (var partChoice in sortedPartChoices) {
                // Pinned choices keep their own priority, so one pinned at 5 is excluded when
                // SuppliersPerSolution is 2. This loop only switches use off.
                if (partChoice.Priority > options.SuppliersPerSolution) {
                    partChoice.AsObject().UseInBom = false;
                }
            }

            return sortedPartChoices;
        }

        /// <summary>
        /// Marks the first Ok choice that has stock for its order quantity as Best and moves it to
        /// the front. Nothing changes when there is none.
        /// </summary>
        private void SetBestPartChoice(List<IPriorityPartChoice> sortedPartChoices)
        {
            var bestPartChoiceIndex = FindBestPartChoiceIndex(sortedPartChoices);
            if (bestPartChoiceIndex == -1) {
                return;
            }

            var bestPartChoice = sortedPartChoices[bestPartChoiceIndex];
            bestPartChoice.AsObject().RiskLevel = BomPartChoiceRiskLevel.Best;

            if (bestPartChoiceIndex > 0) {
                sortedPartChoices.RemoveAt(bestPartChoiceIndex);
                sortedPartChoices.Insert(0, bestPartChoice);
            }
        }

        private int FindBestPartChoiceIndex(List<IPriorityPartChoice> sortedPartChoices)
        {
            return sortedPartChoices.FindIndex(p => p.RiskLevel == BomPartChoiceRiskLevel.Ok
                                                    && p.AvailableQuantity >= p.OrderQuantity);
        }

        /// <summary>
        /// Chooses the order quantity and unit price by the auto or fixed rule. When the price is
        /// NaN or not positive, the choice is left untouched. When both currencies are set and
        /// differ, the price and the wrapped choice's price breaks are scaled in place by the rate.
        /// For example, 2.0 at rate 1.1 for 100 units gives 2.2 and an order price of 220.
        /// </summary>
        private void CalculatePartChoicePriceAndQuantity(IPriorityPartChoice partChoice)
        {
            var currency = options.Currency;

            int quantity;
            double unitPrice;

            if (options.AutoSupplierQuantity) {
                CalculatePriceAndQuantity_Auto(partChoice.PartChoice, partChoice.TotalQuantity, out unitPrice,
                                               out quantity);
            } else {
                CalculatePriceAndQuantity(partChoice.PartChoice, partChoice.TotalQuantity, out unitPrice,
                                          out quantity);
            }

            if (double.IsNaN(unitPrice) || unitPrice <= 0) {
                return;
            }

            if (!string.IsNullOrWhiteSpace(currency)
                && !string.IsNullOrWhiteSpace(partChoice.Currency)
                && !currency.Equals(partChoice.Currency, StringComparison.OrdinalIgnoreCase)) {
                var exchangeRate = GetCurrencyExchangeRate(partChoice.Currency, currency);
                // If the rate is unavailable the price stays in the part's own currency and
                // Currency is unchanged.
                if (!double.IsNaN(exchangeRate)) {
                    unitPrice = unitPrice * exchangeRate;
                    partChoice.AsObject().Currency = currency;

                    foreach (var priceBreak in partChoice.PartChoice.PriceBreak) {
                        priceBreak.UnitPrice *= exchangeRate;
                    }
                }
            }

            partChoice.AsObject().OrderQuantity = quantity;
            partChoice.AsObject().UnitPrice = unitPrice;
            partChoice.AsObject().OrderPrice = unitPrice * quantity;

            partChoice.AsObject().PricePerBoard = unitPrice * partChoice.QuantityPerBoard;
        }

        private void CalculatePriceAndQuantity(IActiveBomPartChoice partChoice, int totalQuantity, out double unitPrice,
                                               out int quantity)
        {
            var price = partChoice.PriceBreak.LastOrDefault(p => p.Quantity <= totalQuantity);
            if (price != null) {
                unitPrice = price.UnitPrice;
                quantity = totalQuantity;
            } else {
                unitPrice = double.NaN;
                quantity = 0;
            }
        }

        private void CalculatePriceAndQuantity_Auto(IActiveBomPartChoice partChoice, int totalQuantity, out double unitPrice,
                                                    out int quantity)
        {
            unitPrice = double.NaN;
            quantity = 0;

            var priceBreaks = partChoice.PriceBreak;
            var priceBreaksCount = priceBreaks.Count;
            var isEnoughFromSingleSupplier = partChoice.AvailableQuantity >= totalQuantity;
            
            for (var n = 0; n < priceBreaksCount; n++) {
                if (quantity > 0 && (priceBreaks[n].Quantity > totalQuantity
                                     || isEnoughFromSingleSupplier && partChoice.AvailableQuantity < quantity)) {
                    break;
                }

                quantity = quantity == 0 && priceBreaks[n].Quantity > totalQuantity
                    ? priceBreaks[n].Quantity
                    : totalQuantity;
                unitPrice = priceBreaks[n].UnitPrice;

                if (n + 1 < priceBreaksCount && priceBreaks[n].Quantity < totalQuantity
                    && priceBreaks[n + 1].Quantity > totalQuantity) {
                    var nextQuantity = priceBreaks[n + 1].Quantity;
                    var nextUnitPrice = priceBreaks[n + 1].UnitPrice;

                    if (!isEnoughFromSingleSupplier || nextQuantity <= partChoice.AvailableQuantity) {
                        if (quantity * unitPrice > nextQuantity * nextUnitPrice) {
                            quantity = nextQuantity;
                            unitPrice = nextUnitPrice;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The rate is what 1.0 converts to; it is NaN when there is no converter or the converter
        /// returns NaN.
        /// </summary>
        private double GetCurrencyExchangeRate(string fromCurrency, string toCurrency)
        {
            var amount = 1.0;
            return !TryConvertCurrency(ref amount, fromCurrency, toCurrency) ? double.NaN : amount;
        }

        private bool TryConvertCurrency(ref double amount, string fromCurrency, string toCurrency)
        {
            if (ConvertCurrency == null) {
                return false;
            }

            var result = ConvertCurrency(amount, fromCurrency, toCurrency);
            if (double.IsNaN(result)) {
                return false;
            }

            amount = result;
            return true;
        }
    }

    internal sealed class PrioritySolutionsFactoryOptions
    {
        public IBomSchema Schema { get; set; }
        public int SolutionsPerItem { get; set; }
        public int SuppliersPerSolution { get; set; }
        public int ProductionQuantity { get; set; }
        public bool AutoSupplierQuantity { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Called with (amount, fromCurrency, toCurrency). A NaN result counts as a failed
        /// conversion.
        /// </summary>
        public Func<double, string, string, double> ConvertCurrency { get; set; }
        public IEnumerable<string> FavoriteSuppliers { get; set; }
        public bool UseFavoriteSuppliersOrder { get; set; }
        public bool FilterOutRiskySolutions { get; set; }
    }
}

using System;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Solutions
{
    internal sealed partial class PrioritySolutionsFactory
    {
        /// <summary>A factory with the options of the schema's (Active BOM) manager.</summary>
        public static PrioritySolutionsFactory ForSchema(IBomSchema schema)
        {
            var manager = schema.Manager.AsActiveBom();
            var options = manager.Options;
            var dataProvider = manager.Repository.SupplierDataProvider;
            return WithOptions(new PrioritySolutionsFactoryOptions
            {
                Schema = schema,
                SolutionsPerItem = options.SolutionsPerItem,
                SuppliersPerSolution = options.SuppliersPerSolution,
                ProductionQuantity = options.ProductionQuantity,
                AutoSupplierQuantity = options.AutoSupplierQuantity,
                Currency = options.Currency,
                ConvertCurrency = dataProvider == null ? null : new Func<double, string, string, double>(dataProvider.ConvertCurrency),
                FavoriteSuppliers = options.FavoriteSuppliers.Suppliers,
                UseFavoriteSuppliersOrder = options.FavoriteSuppliers.UseSupplierOrder,
                FilterOutRiskySolutions = options.FilterOutRiskySolutions
            });
        }

        /// <summary>
        /// The part choice as used for <paramref name="componentQuantity"/> parts per board: quantities for the
        /// production run, its place among the favorite suppliers (-1, i.e. left out, for other suppliers when
        /// favorites are set), its risk and its prices.
        /// </summary>
        private IPriorityPartChoice GetSolutionPartChoice(IActiveBomPartChoice partChoice, int componentQuantity)
        {
            var result = new PriorityPartChoice(partChoice)
            {
                UseInBom = true,
                QuantityPerBoard = componentQuantity,
                TotalQuantity = componentQuantity * Math.Max(1, options.ProductionQuantity),
                SupplierIndex = useFavoriteSuppliers
                    ? favoriteSuppliers.FindIndex(s => string.Equals(s, partChoice.Supplier, StringComparison.OrdinalIgnoreCase))
                    : 0
            };
            result.RiskLevel = GetRiskLevel(partChoice, result.TotalQuantity);
            CalculatePartChoicePriceAndQuantity(result);
            return result;
        }

        /// <summary>
        /// Parts at the end of their life or out of stock are a high risk; parts not recommended for new designs,
        /// with unknown stock or with less stock than needed are risky.
        /// </summary>
        private static BomPartChoiceRiskLevel GetRiskLevel(IActiveBomPartChoice partChoice, int totalQuantity)
        {
            switch (partChoice.LifecycleStatusId)
            {
                case BomLifecycleStatusId.EOL:
                case BomLifecycleStatusId.Obsolete:
                    return BomPartChoiceRiskLevel.HighRisk;
                case BomLifecycleStatusId.NRND:
                case BomLifecycleStatusId.NotRecommended:
                    return BomPartChoiceRiskLevel.Risky;
            }
            if (partChoice.AvailableQuantity == 0)
                return BomPartChoiceRiskLevel.HighRisk;
            if (partChoice.AvailableQuantity < totalQuantity)
                return BomPartChoiceRiskLevel.Risky;
            return BomPartChoiceRiskLevel.Ok;
        }
    }
}

/*
 * Settings for SolutionsTransform, which copies the solution and supplier counts, quantities,
 * currency settings, favorite suppliers and the risky-solution filter into
 * PrioritySolutionsFactoryOptions the first time it builds its factory.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed class SolutionsTransformOptions
    {
        public int SolutionsPerItem { get; set; }
        public int SuppliersPerSolution { get; set; }
        public int ProductionQuantity { get; set; }
        public bool AutoSupplierQuantity { get; set; }
        public string Currency { get; set; }
        public Func<double, string, string, double> ConvertCurrency { get; set; }
        public IEnumerable<string> FavoriteSuppliers { get; set; }
        public bool UseFavoriteSuppliersOrder { get; set; }
        public bool IncludeCloudParameters { get; set; }
        public bool FilterOutRiskySolutions { get; set; }
        public bool MultiVariant { get; set; }
        public IEnumerable<string> Variants { get; set; }
    }
}

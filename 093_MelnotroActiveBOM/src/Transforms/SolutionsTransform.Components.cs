using System;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed partial class SolutionsTransform
    {
        /// <summary>A transform with the options of the (Active BOM) manager.</summary>
        public static SolutionsTransform Manager(IActiveBomManager manager)
        {
            var options = manager.Options;
            var dataProvider = manager.Repository.SupplierDataProvider;
            return Options(new SolutionsTransformOptions
            {
                SolutionsPerItem = options.SolutionsPerItem,
                SuppliersPerSolution = options.SuppliersPerSolution,
                ProductionQuantity = options.ProductionQuantity,
                AutoSupplierQuantity = options.AutoSupplierQuantity,
                Currency = options.Currency,
                ConvertCurrency = dataProvider == null ? null : new Func<double, string, string, double>(dataProvider.ConvertCurrency),
                FavoriteSuppliers = options.FavoriteSuppliers.Suppliers,
                UseFavoriteSuppliersOrder = options.FavoriteSuppliers.UseSupplierOrder,
                IncludeCloudParameters = options.IncludeCloudParameters,
                FilterOutRiskySolutions = options.FilterOutRiskySolutions,
                MultiVariant = options.MultiVariant,
                Variants = manager.Variants
            });
        }

        /// <summary>
        /// Writes the solutions used in the BOM into the line: for solution s and its part choice p the
        /// manufacturer and supplier columns with index s * (suppliers per solution) + p.
        /// </summary>
        public IBomComponent TransformComponent(IBomComponent component)
        {
            if (!(component.CatalogItem is IActiveBomCatalogItem catalogItem))
            {
                return component;
            }

            const BomParameterSource source = BomParameterSource.SupplierPartChoice;
            var parameters = component.Parameters;
            var slotsPerSolution = Math.Max(1, options.SuppliersPerSolution);
            var solutionIndex = 0;
            foreach (var solution in GetPrioritySolutions(catalogItem, component.Schema).Where(s => s.UseInBom).Take(options.SolutionsPerItem))
            {
                if (solutionIndex == 0 && options.IncludeCloudParameters)
                {
                    SetCloudParameters(parameters, solution.Solution);
                }

                var firstIndex = solutionIndex * slotsPerSolution;
                SetManufacturerParameters(parameters, solution.Solution, firstIndex, source);
                var partChoiceIndex = 0;
                foreach (var partChoice in solution.PartChoices.Where(p => p.UseInBom).Take(options.SuppliersPerSolution))
                {
                    var index = firstIndex + partChoiceIndex++;
                    SetManufacturerParameters(parameters, solution.Solution, index, source);
                    SetSupplierParameters(parameters, partChoice, index, source);
                }
                solutionIndex++;
            }
            return component;
        }
    }
}

/*
 * Fills BOM parameters from the priority-ordered sourcing solutions of catalog items.
 * TransformSchema passes every schema component to TransformComponent. The helpers here build and
 * cache a PrioritySolutionsFactory from the transform options, then write manufacturer, supplier
 * and cloud data into a parameter dictionary under names indexed per supplier. The factory is
 * shared state: it is created on the first request and reused for every later component.
 */
using System.Collections.Generic;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Transforms;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed partial class SolutionsTransform : IBomSchemaTransform, IBomComponentTransform
    {
        /// <summary>
        /// Prepended to each cloud parameter key; for example, key Height is stored as "ACS
        /// Height".
        /// </summary>
        private const string MelnotroCloudServicesPrefix = "ACS ";

        private readonly SolutionsTransformOptions options;
        /// <summary>
        /// Created on first use by GetPrioritySolutionsFactory and never replaced afterwards.
        /// </summary>
        private PrioritySolutionsFactory solutionsFactory;

        private SolutionsTransform(SolutionsTransformOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// This is the only way to construct the transform; it keeps a reference to the options
        /// object it is given.
        /// </summary>
        public static SolutionsTransform Options(SolutionsTransformOptions options)
        {
            return new SolutionsTransform(options);
        }

        public IBomSchema TransformSchema(IBomSchema schema)
        {
            // Returns the same schema instance it was given, not a copy.
            schema.Components.ForEach(c => TransformComponent(c));
            return schema;
        }

        /// <summary>
        /// The schema and option values are captured on the first call; later calls return the
        /// cached factory even when they pass a different schema.
        /// </summary>
        private PrioritySolutionsFactory GetPrioritySolutionsFactory(IBomSchema schema)
        {
            if (this.solutionsFactory == null)
            {
                var factoryOptions = new PrioritySolutionsFactoryOptions()
                {
                    Schema = schema,
                    SolutionsPerItem = this.options.SolutionsPerItem,
                    SuppliersPerSolution = this.options.SuppliersPerSolution,
                    ProductionQuantity = this.options.ProductionQuantity,
                    AutoSupplierQuantity = this.options.AutoSupplierQuantity,
                    Currency = this.options.Currency,
                    ConvertCurrency = this.options.ConvertCurrency,
                    FavoriteSuppliers = this.options.FavoriteSuppliers,
                    UseFavoriteSuppliersOrder = this.options.UseFavoriteSuppliersOrder,
                    FilterOutRiskySolutions = this.options.FilterOutRiskySolutions
                };
                this.solutionsFactory = PrioritySolutionsFactory.WithOptions(factoryOptions);
            }
            return this.solutionsFactory;
        }

        private IEnumerable<IPrioritySolution> GetPrioritySolutions(IActiveBomCatalogItem catalogItem, IBomSchema schema, string variant = null)
        {
            // The variant is passed through unchanged, and is null when the caller omits it.
            return GetPrioritySolutionsFactory(schema).GetSolutions(catalogItem, variant);
        }

        private void SetBomParameter<T>(IBomParameterDictionary parameters, string name, T value, BomParameterSource source)
        {
            // Passes null as the final argument of SetParameter for every parameter these helpers
            // write.
            parameters.SetParameter<T>(name, value, source, null);
        }

        private void SetManufacturerParameters(IBomParameterDictionary parameters,
            IActiveBomSolution solution, int supplierIndex, BomParameterSource source)
        {
            // Four manufacturer fields are written under names built from supplierIndex, all with
            // the source the caller gives.
            SetBomParameter(parameters, ParameterName.Manufacturer.Name(supplierIndex), solution.Manufacturer, source);
            SetBomParameter(parameters, ParameterName.Manufacturer.PartNumber(supplierIndex), solution.ManufacturerPartNo, source);
            SetBomParameter(parameters, ParameterName.Manufacturer.Lifecycle(supplierIndex), solution.LifecycleStatus, source);
            SetBomParameter(parameters, ParameterName.Manufacturer.Packaging(supplierIndex), solution.ManufacturerPackaging, source);
        }

        private void SetCloudParameters(IBomParameterDictionary parameters, IActiveBomSolution solution)
        {
            // Uses FirstPartChoiceWithManufacturerData; when that is null, nothing is written.
            SetCloudParameters(parameters, solution.FirstPartChoiceWithManufacturerData);
        }

        private void SetCloudParameters(IBomParameterDictionary parameters, IActiveBomPartChoice partChoice)
        {
            if (partChoice == null)
            {
                return;
            }

            foreach (var p in partChoice.Parameters)
            {
                // The source here is always CloudOrSolutions, unlike the other helpers, which take
                // it from the caller.
                SetBomParameter(parameters, MelnotroCloudServicesPrefix + p.Key, p.Value, BomParameterSource.CloudOrSolutions);
            }
        }

        private void SetSupplierParameters(IBomParameterDictionary parameters,
            IPriorityPartChoice partChoice, int supplierIndex, BomParameterSource source)
        {
            // Nine supplier fields are written per index. Supplier, part number, stock and
            // packaging come from the underlying part choice; order quantity, the three prices and
            // currency come from the priority wrapper, and the prices go through AsMoney first.
            SetBomParameter(parameters, ParameterName.Supplier.Name(supplierIndex), partChoice.PartChoice.Supplier, source);
            SetBomParameter(parameters, ParameterName.Supplier.PartNumber(supplierIndex), partChoice.PartChoice.SupplierPartNo, source);
            SetBomParameter(parameters, ParameterName.Supplier.Stock(supplierIndex), partChoice.PartChoice.AvailableQuantity, source);
            SetBomParameter(parameters, ParameterName.Supplier.OrderQuantity(supplierIndex), partChoice.OrderQuantity, source);
            SetBomParameter(parameters, ParameterName.Supplier.UnitPrice(supplierIndex), partChoice.UnitPrice.AsMoney(), source);
            SetBomParameter(parameters, ParameterName.Supplier.Subtotal(supplierIndex), partChoice.OrderPrice.AsMoney(), source);
            SetBomParameter(parameters, ParameterName.Supplier.SubtotalPerBoard(supplierIndex), partChoice.PricePerBoard.AsMoney(), source);
            SetBomParameter(parameters, ParameterName.Supplier.Currency(supplierIndex), partChoice.Currency, source);
            SetBomParameter(parameters, ParameterName.Supplier.Packaging(supplierIndex), partChoice.PartChoice.SupplierPackaging, source);
        }
    }
}

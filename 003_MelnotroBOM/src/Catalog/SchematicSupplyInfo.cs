/*
 * Reads sourcing links from a component's schematic parameters. ImportFrom replaces the supplier
 * links with ones read from numbered supplier name and part-number parameters. It refreshes the
 * manufacturer links by removing the non-persistent ones and adding one for each configured name
 * and part-number parameter pair where both values are present. The catalog's factory creates the
 * links, and both sequences come from lazy iterators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Options;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Catalog
{
    public sealed class SchematicSupplyInfo : BomSupplyInfo, IBomSchematicSupplyInfo
    {
        public IEnumerable<IBomSupplierLink> SupplierLinks { get; private set; } = Enumerable.Empty<IBomSupplierLink>();
        
        public SchematicSupplyInfo(IBomCatalogItem catalogItem)
            : base(catalogItem)
        { }

        public SchematicSupplyInfo(IBomCatalogItem catalogItem, IBomPartChoiceCollection partChoices)
            : base(catalogItem, partChoices)
        { }

        public override void ImportFrom(IBomRepositoryComponent component)
        {
            // SupplierLinks holds the iterator itself rather than a list, so the parameters are
            // read again each time it is enumerated.
            SupplierLinks = GetSupplierLinks(component);

            // Only links whose Persistent flag is false are removed before the freshly read links
            // are added, so persistent links survive each re-import.
            ManufacturerLinks.RemoveAll(link => !link.Persistent);
            ManufacturerLinks.AddRange(GetManufacturerLinks(component));
        }

        #region Suppliers

        private bool SupplierLinksExists(IBomRepositoryComponent component)
        {
            return !string.IsNullOrWhiteSpace(component.Parameters.GetParameterValue(ParameterName.Supplier.Name(0)));
        }

        private IEnumerable<IBomSupplierLink> GetSupplierLinks(IBomRepositoryComponent component)
        {
            // Index 0 is checked first, so a component with a blank first supplier name yields no
            // links even if higher indexes have values.
            if (!SupplierLinksExists(component))
            {
                yield break;
            }

            int supplierIndex = 0;
            bool supplierExists = true;
            // Indexes are walked from 0 up to the first blank supplier name. A name with a blank
            // part number yields no link but does not stop the scan: names at 0 and 1 with a part
            // number only at 1 give a single link with index 1.
            do
            {
                string supplierName = component.Parameters.GetParameterValue(ParameterName.Supplier.Name(supplierIndex));
                supplierExists = !string.IsNullOrWhiteSpace(supplierName);
                if (supplierExists)
                {
                    supplierName = component.Repository.SupplierDataProvider.NormalizeSupplierName(supplierName);

                    var supplierPartNo = component.Parameters.GetParameterValue(ParameterName.Supplier.PartNumber(supplierIndex));
                    if (!string.IsNullOrWhiteSpace(supplierPartNo))
                    {
                        yield return CatalogItem.Catalog.Factory.CreateSupplierLink(supplierIndex, supplierName.Intern(), supplierPartNo.Intern());
                    }
                    supplierIndex++;
                }
            } while (supplierExists);
        }

        #endregion

        #region Manufacturers

        private IManufacturerLinkParametersOption ManufacturerLinkParameters
        {
            get { return CatalogItem.Catalog.ManufacturerLinkParameters; }
        }

        private bool ManufacturerLinksExists(IBomRepositoryComponent component)
        {
            bool exists = false;
            // Stops at the first configured pair that has both values; this only decides whether
            // GetManufacturerLinks yields anything, since that method applies the same test to
            // every pair.
            foreach (var mlinkParameters in ManufacturerLinkParameters)
            {
                string owner, mpn;
                exists = TryGetManufacturerLink(component.Parameters, mlinkParameters, out owner, out mpn);
                if (exists)
                {
                    break;
                }
            }
            return exists;
        }

        /// <summary>
        /// Item1 names the parameter holding the manufacturer and Item2 the one holding its part
        /// number; the pair counts only when both values are non-blank.
        /// </summary>
        private bool TryGetManufacturerLink(IEnumerable<IBomRepositoryParameter> parameters, Tuple<string, string> mlinkParameters, out string manufacturerName, out string manufacturerPartNo)
        {
            manufacturerName = parameters.GetParameterValue(mlinkParameters.Item1);
            manufacturerPartNo = parameters.GetParameterValue(mlinkParameters.Item2);
            return !string.IsNullOrWhiteSpace(manufacturerName) && !string.IsNullOrWhiteSpace(manufacturerPartNo);
        }

        private IEnumerable<IBomManufacturerLink> GetManufacturerLinks(IBomRepositoryComponent component)
        {
            if (!ManufacturerLinksExists(component))
            {
                yield break;
            }

            foreach (var mlinkParameters in ManufacturerLinkParameters)
            {
                string manufacturerName, manufacturerPartNo;
                if (TryGetManufacturerLink(component.Parameters, mlinkParameters, out manufacturerName, out manufacturerPartNo))
                {
                    yield return CatalogItem.Catalog.Factory.CreateManufacturerLink(manufacturerName.Intern(), manufacturerPartNo.Intern(), false);
                }
            }
        }

        #endregion

        public override BomParameterSource ParameterSource
        {
            get { return BomParameterSource.Schematic; }
        }
    }
}

/*
 * Small helpers over catalog items, supply information, part choices and repository components.
 * They filter for updatable items, cast supply information to its schematic or vault forms, check
 * whether a choice has both halves of its manufacturer or supplier data, and derive a text key
 * from selected parameter values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Options;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Catalog
{
    public static class Extensions
    {
        public static IEnumerable<IBomCatalogItem> Updateable(this IEnumerable<IBomCatalogItem> items)
        {
            return items.Where(item => item.CanUpdate);
        }

        public static IEnumerable<IBomSchematicSupplyInfo> AsSchematicSupplyInfo(this IEnumerable<IBomSupplyInfo> items)
        {
            // The cast runs lazily for each element as the sequence is enumerated, so an item of
            // another type throws InvalidCastException only when it is reached.
            return items.Select(item => (IBomSchematicSupplyInfo)item);
        }

        public static IEnumerable<IBomVaultSupplyInfo> AsVaultSupplyInfo(this IEnumerable<IBomSupplyInfo> items)
        {
            return items.Select(item => (IBomVaultSupplyInfo)item);
        }

        public static bool HasManufacturerData(this IBomPartChoice partChoice)
        {
            return !string.IsNullOrWhiteSpace(partChoice.Manufacturer) && !string.IsNullOrWhiteSpace(partChoice.ManufacturerPartNo);
        }

        public static bool HasSupplierData(this IBomPartChoice partChoice)
        {
            return !string.IsNullOrWhiteSpace(partChoice.Supplier) && !string.IsNullOrWhiteSpace(partChoice.SupplierPartNo);
        }

        public static string GetSelectedParametersHash(this IBomRepositoryComponent component, IEnumerable<string> parameterNames)
        {
            if (component.LinkedToVault())
            {
                // A component linked to the vault always gets an empty key, whatever its
                // parameters hold.
                return "";
            }

            var params_ = new HashSet<string>(
                component.Parameters
                    .WithNames(parameterNames)
                    .Select(parameter => parameter.Value)
                ,
                StringComparer.OrdinalIgnoreCase
            );

            // Values are de-duplicated ignoring case, with the first spelling seen kept. They are
            // then sorted, quoted with double quotes where needed because of a space or comma, and
            // joined with commas. Equal value sets therefore give the same text regardless of
            // parameter order.
            string hash = string.Join(
                ",", 
                params_
                    .OrderBy(s => s)
                    .Select(s => s.QuoteIfNeeded('\"', new[] { ' ', ',' }))
            ).ConvertEncoding(System.Text.Encoding.Unicode, System.Text.Encoding.Default);


            return hash;
        }

        public static string GetCatalogItemUniqueId(this IBomRepositoryComponent component)
        {
            return BomCatalog.UniqueIdForComponent(component);
        }

        public static TimeSpan? Age(this IBomPartChoice partChoice)
        {
            DateTime currentDateTime = DateTime.Today;
            // Age is measured from the start of today in local time rather than from the current
            // instant, and it is null when LastUpdatedAt has no value.
            var age = currentDateTime - partChoice.LastUpdatedAt;

            return age;
        }
    }
}

using System.Collections.Generic;
using System.Data;
using PartSource.Interface.Data;
using PartSource.Interface.Extensions;
using PartSource.Odbc.Settings;

namespace PartSource.Odbc.SupplierReader
{
    /// <summary>
    /// Читает записи с данными о производителях и запчастей для одного поставщика
    /// </summary>
    internal class SimpleSupplierReader : SupplierReader
    {
        public SimpleSupplierReader(OdbcSettingsTable settingsTable) : base(settingsTable)
        {
        }

        /// <summary>
        /// Returns the list of PartItems
        /// </summary>
        /// <param name="options">Options supplied alongside the request.</param>
        /// <param name="reader">Record reader.</param>
        /// <returns>List of PartItems</returns>
        public override IList<PartItem> ReadPartItems(IDataRecord reader, List<string> options)
        {
            // One row gives at most one entry, taken from the unnumbered manufacturer mappings.
            var itemsResult = new List<PartItem>();

            SupplierItem supItem;
            var item = ReadPartItem(reader, options, out supItem);

            item.ManufacturerName = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldNameManufacturerName);
            item.Mpn = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldNameManufacturerPartNum);

            // The SKU is set before the filter below, but the supplier item is attached only when
            // the entry is kept.
            if (supItem != null)
            {
                supItem.Sku = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldSupplierPartNum);
            }
            // Rows missing either the manufacturer name or part number give an empty list rather
            // than a partial entry.
            if (!string.IsNullOrEmpty(item.ManufacturerName) && !string.IsNullOrEmpty(item.Mpn))
            {
                if (options.IncludeSupplierParts() && supItem != null)
                {
                    item.SupplierItems = new[] {supItem};
                }

                itemsResult.Add(item);
            }
            return itemsResult;
        }

        /// <summary>
        /// Returns count of getted rows
        /// </summary>
        /// <param name="reader">IDataRecord</param>
        /// <returns>count of getted rows</returns>
        public override int GetTotalNumberOfItem(IDataRecord reader)
        {
            // Always 1, even for rows that ReadPartItems drops, so totals can be higher than the
            // entries actually returned.
            return 1;
        }
        
    }
}

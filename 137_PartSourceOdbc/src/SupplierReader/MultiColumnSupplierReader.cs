/*
 * Turns one row that can carry several manufacturer name and part-number column pairs into one
 * PartItem for each pair that has both values. A row with an empty supplier part number yields
 * nothing. The first usable pair gets an item built by ReadPartItem; later pairs start from a
 * Clone of the previous item. Each item then gets its own manufacturer name and part number.
 * GetTotalNumberOfItem applies the same tests without building items, so its count matches the
 * length of the ReadPartItems result for the same row.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PartSource.Interface.Data;
using PartSource.Interface;
using PartSource.Interface.Extensions;
using PartSource.Odbc.Settings;

namespace PartSource.Odbc.SupplierReader
{
    /// <summary>
    /// Читает записи с данными о производителях и запчастей для одного поставщика
    /// </summary>
    internal class MultiColumnSupplierReader : SupplierReader
    {
        public MultiColumnSupplierReader(OdbcSettingsTable settingsTable) : base(settingsTable)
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
            var itemsResult = new List<PartItem>();

            SupplierItem supItem;
            PartItem item;
            var skyPartNumber = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldSupplierPartNum);
            if (!string.IsNullOrEmpty(skyPartNumber))
            {
                var manufactrers = SettingsTable.GetManufacturers().ToList();
                item = null;
                // Tracks whether the row's shared data has been read yet. Pairs missing either
                // value do not reset it, so with pairs 1 and 3 filled, item 3 is cloned from item
                // 1.
                bool firstCreated = false;
                supItem = null;
                for (int i = 0; i < manufactrers.Count; i++)
                {
                    var m = manufactrers[i];
                    var mName = ReadSystemParamStringValue(reader, m.FieldNameManufacturerName);
                    var mPartNum = ReadSystemParamStringValue(reader, m.FieldNameManufacturerPartNumber);
                    if (!string.IsNullOrEmpty(mName) && !string.IsNullOrEmpty(mPartNum))
                    {
                        if (!firstCreated)
                        {
                            // Description, photo, id, parameters and supplier data are read from
                            // the row once, on the first usable pair.
                            item = ReadPartItem(reader, options, out supItem);
                            if (options.IncludeSupplierParts() && supItem != null)
                            {
                                // The supplier part number read above becomes the Sku of the
                                // single supplier entry.
                                supItem.Sku = skyPartNumber;
                                item.SupplierItems = new[] { supItem };
                            }
                        }
                        else
                        {
                            item = (PartItem) item.Clone();
                            if (options.IncludeSupplierParts() && supItem != null)
                            {
                                // Sets the Sku again on the first supplier entry of the clone,
                                // found through its SupplierItems.
                                var sp = item.SupplierItems.FirstOrDefault();
                                if (sp != null)
                                {
                                    sp.Sku = skyPartNumber;
                                }
                            }
                        }
                        // Overwritten for each pair so that every item reports its own
                        // manufacturer and part number.
                        item.ManufacturerName = mName;
                        item.Mpn = mPartNum;
                        itemsResult.Add(item);
                        firstCreated = true;
                    }
                }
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
            int retVal = 0;
            var skyPartNumber = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldSupplierPartNum);
            // Example: three configured pairs with pairs 1 and 3 filled give 2, matching the two
            // items ReadPartItems would return.
            if (!string.IsNullOrEmpty(skyPartNumber))
            {
                var manufactrers = SettingsTable.GetManufacturers().ToList();
                foreach (var m in manufactrers)
                {
                    var mName = ReadSystemParamStringValue(reader, m.FieldNameManufacturerName);
                    var mPartNum = ReadSystemParamStringValue(reader, m.FieldNameManufacturerPartNumber);

                    if (!string.IsNullOrEmpty(mName) && !string.IsNullOrEmpty(mPartNum))
                    {
                        retVal += 1;
                    }
                }
            }
            return retVal;
        }
    }
}

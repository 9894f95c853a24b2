/*
 * Turns the rows of a mapped part table into part DTOs for upload, grouping rows that share a
 * manufacturer name and part number. The static ReadParts loads only the mapped columns. The
 * constructor resolves each named parameter and each price-break mapping to a column index, and
 * throws when a required or referenced column is absent. The instance ReadParts then walks the
 * rows once, building one part per manufacturer/part-number pair and one supplier item per row,
 * with ReadString and ReadDecimal converting cells through those indexes. GetTestParts and
 * CreateTestPart build fixed sample parts without any table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Melnotro.Sdk.DxpAppServer.Contracts.PlmPartSyncService;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Data;
using ComponentSync.Core.Execution;

namespace ComponentSync.Core.PartSyncExecution
{
    internal class PlmPartReader
    {
        private readonly PartDataSourceTable table;
        private readonly DataSourceTableData data;

        public static IEnumerable<DTOPlmPart> ReadParts(PartDataSourceTable table)
        {
            string[] mappedColumnNames = table.GetMappedColumnNames();

            // An empty mapping is rejected before any data is loaded.
            if (mappedColumnNames.Length == 0)
                throw new SynchronizationException("Current mapping references no columns.");

            // Returning inside the using block works because the instance ReadParts fills its
            // dictionary eagerly, so every row is read before the loaded data is disposed.
            using (var data = table.GetDataLoader().LoadData(mappedColumnNames))
            {
                var reader = new PlmPartReader(table, data);
                return reader.ReadParts();
            }
        }

        /// <summary>
        /// Maps a parameter name to its column index. An optional parameter that is unmapped, or
        /// missing from the data, has no entry, and the readers treat that as no value.
        /// </summary>
        private Dictionary<string, int> ColumnsIndexes { get; }
        /// <summary>
        /// Maps a price-break quantity to the column that holds that break's price. If a quantity
        /// is mapped twice, the last column assigned wins.
        /// </summary>
        private Dictionary<int, int> PriceColumnsIndexes { get; }

        private PlmPartReader(PartDataSourceTable table, DataSourceTableData data)
        {
            this.table = table;
            this.data = data;

            ColumnsIndexes = new Dictionary<string, int>();

            // Only the manufacturer name and part number are required, because together they form
            // the key that groups rows into parts.
            ReadMapping("Manufacturer Name", isRequired: true);
            ReadMapping("Manufacturer Part Number", isRequired: true);
            ReadMapping("Supplier", isRequired: false);
            ReadMapping("Supplier Part Number", isRequired: false);
            ReadMapping("Description", isRequired: false);
            ReadMapping("Product Photo URL", isRequired: false);
            ReadMapping("Quantity", isRequired: false);
            ReadMapping("Currency", isRequired: false);
            ReadMapping("Price", isRequired: false);

            PriceColumnsIndexes = new Dictionary<int, int>();
            foreach (var priceBreak in table.PriceBreaksMapping)
            {
                // Unlike a missing optional parameter, a price-break column that cannot be found
                // is always an error.
                int columnIndex = data.ColumnNames.IndexOf(priceBreak.ColumnName);
                if (columnIndex < 0)
                {
                    throw new SynchronizationException(
                        $"No column '{priceBreak.ColumnName}' found. It's referenced for price break with quantity {priceBreak.Quantity}");
                }
                PriceColumnsIndexes[priceBreak.Quantity] = columnIndex;
            }

        }

        private IEnumerable<DTOPlmPart> ReadParts()
        {
            // One UTC timestamp is shared by every part and supplier item created in this pass.
            DateTime dateTime = DateTime.Now.ToUniversalTime();
            // The key is the pair (manufacturer name, part number). ReadString returns null for a
            // DBNull cell, and Tuple treats two nulls as equal, so such rows still group together.
            var parts = new Dictionary<Tuple<string, string>, DTOPlmPart>();

            foreach (object[] dataRow in data.Rows)
            {
                var manufacturerAndMpn = Tuple.Create(
                    ReadString(dataRow, "Manufacturer Name"),
                    ReadString(dataRow, "Manufacturer Part Number")
                );

                // A row that repeats a pair adds to the existing part. For example, three rows for
                // one pair with suppliers A, B and C give one part with three supplier items.
                if (!parts.TryGetValue(manufacturerAndMpn, out var part))
                {
                    part = new DTOPlmPart
                    {
                        Parameters = new Dictionary<string, string>(),
                        Suppliers = new List<DTOSupplierItem>(),
                        ManufacturerName = ReadString(dataRow, "Manufacturer Name"),
                        MPN = ReadString(dataRow, "Manufacturer Part Number"),
                        LastSyncTime = dateTime
                    };
                    parts.Add(manufacturerAndMpn, part);
                }

                // Blank values never overwrite, so among a part's rows the last non-blank photo
                // URL and the last non-blank description win.
                string productPhoto = ReadString(dataRow, "Product Photo URL");
                if (!string.IsNullOrWhiteSpace(productPhoto))
                    part.Parameters["photoUrl"] = productPhoto;

                string description = ReadString(dataRow, "Description");
                if (!string.IsNullOrWhiteSpace(description))
                    part.Parameters["description"] = description;

                var dtoSupplierItem = new DTOSupplierItem
                {
                    Name = ReadString(dataRow, "Supplier"),
                    Sku = ReadString(dataRow, "Supplier Part Number"),
                    Currency = ReadString(dataRow, "Currency"),
                    Url = "",
                    LastUpdated = "",
                    LastUpdatedAt = dateTime,
                    Parameters = new Dictionary<string, string>(),
                    StockItems = new[] {new DTOStockItem {LocationName = "", Quantity = ReadDecimal(dataRow, "Quantity") ?? 0m}},
                    PriceItems = new List<DTOPriceItem>{new DTOPriceItem
                    {
                        // Each supplier item starts with a price at break quantity 1 taken from
                        // the Price column, or 0 when that column is unmapped or DBNull. Its
                        // single stock item gets its quantity from the Quantity column with the
                        // same fallback to 0.
                        Price = ReadDecimal(dataRow, "Price") ?? 0m,
                        BreakQuantity = 1
                    }
                }
                };

                // Extra price breaks are added only for non-null cells. For example, with mappings
                // for 10 and 100 and a row holding Price 5, 4.5 and DBNull, the item gets prices
                // (1, 5) and (10, 4.5).
                foreach (var priceBreak in table.PriceBreaksMapping)
                {
                    int priceColumnIndex = PriceColumnsIndexes[priceBreak.Quantity];

                    decimal? price = ReadDecimal(dataRow, priceColumnIndex);

                    if (price.HasValue)
                    {
                        ((List<DTOPriceItem>) dtoSupplierItem.PriceItems).Add(new DTOPriceItem
                        {
                            BreakQuantity = priceBreak.Quantity,
                            Price = price.Value
                        });
                    }
                }

                // The cast holds because new parts are created above with a List of suppliers.
                var suppliers = (ICollection<DTOSupplierItem>) part.Suppliers;
                suppliers.Add(dtoSupplierItem);
            }

            return parts.Values;
        }

        private string ReadString(object[] dataRow, string parameterName)
        {
            // An unmapped parameter reads as an empty string while a DBNull cell reads as null.
            // The IsNullOrWhiteSpace checks in ReadParts skip both.
            if (!ColumnsIndexes.TryGetValue(parameterName, out int index))
                return string.Empty;

            object value = dataRow[index];

            if (Convert.IsDBNull(value))
                return null;

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private decimal? ReadDecimal(object[] dataRow, string parameterName)
        {
            if (!ColumnsIndexes.TryGetValue(parameterName, out int index))
                return null;

            object value = dataRow[index];

            if (Convert.IsDBNull(value))
                return null;

            // Conversion uses the invariant culture, so numeric text must use '.' as the decimal
            // separator, and a value that cannot be converted throws.
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This overload is used for price breaks, whose column indexes the constructor has already
        /// validated.
        /// </summary>
        private decimal? ReadDecimal(object[] dataRow, int columnIndex)
        {
            object value = dataRow[columnIndex];

            if (Convert.IsDBNull(value))
                return null;

            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parts are produced lazily as the caller enumerates. The token is checked before each
        /// part, and each part gets a new GUID as its part number. A sampleSize of zero or less
        /// yields nothing.
        /// </summary>
        internal static IEnumerable<DTOPlmPart> GetTestParts(int sampleSize, CancellationToken cancellationToken)
        {
            for (int i = 0; i < sampleSize; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();

                yield return CreateTestPart("PartSyncTest", Guid.NewGuid().ToString());
            }
        }

        /// <summary>
        /// Null arguments fall back to fixed defaults. The part carries one supplier with a single
        /// stock item and a single price at break quantity 1.
        /// </summary>
        internal static DTOPlmPart CreateTestPart(string manufacturer, string mpn)
        {
            DateTime dateTime = DateTime.Now.ToUniversalTime();

            return new DTOPlmPart()
            {
                ManufacturerName = manufacturer ?? "Stark Industries",
                MPN = mpn ?? "Iron Man Suit gen.1",
                LastSyncTime = dateTime,
                Parameters = new Dictionary<string, string>
                {
                    {"photoUrl", "https://www.vendor.example/images/logo.png"},
                    {"description", "PartSyncTestDescription1"}
                },
                Suppliers = new[]
                {
                    new DTOSupplierItem()
                    {
                        Name = "PartSyncTestSupplier1",
                        Sku = "Sku 1",
                        Currency = "PLN",
                        Url = "",
                        LastUpdated = "",
                        LastUpdatedAt = dateTime,
                        Parameters = new Dictionary<string, string>(),
                        StockItems = new[]
                        {
                            new DTOStockItem {LocationName = "", Quantity = 1_234_321}
                        },
                        PriceItems = new[] { new DTOPriceItem
                        {
                            Price = 321,
                            BreakQuantity = 1
                        }}
                    }
                }
            };
        }

        private void ReadMapping(string parameterName, bool isRequired)
        {
            // Names are compared ordinally, so case matters. SingleOrDefault throws
            // InvalidOperationException if two mappings share a parameter name.
            var mapping = table.ParameterMappings.SingleOrDefault(m => string.Equals(m.ParameterName, parameterName, StringComparison.Ordinal));
            if (mapping == null)
            {
                if (isRequired)
                {
                    throw new SynchronizationException($"Required parameter '{parameterName}' has not been mapped");
                }

                return;
            }

            // A mapped column that is absent from the loaded data is an error only for required
            // parameters. Optional ones are left out of ColumnsIndexes.
            int index = data.ColumnNames.IndexOf(mapping.ColumnName);
            if (index < 0)
            {
                if (isRequired)
                {
                    throw new SynchronizationException($"No column '{mapping.ColumnName}' found. It's referenced as '{parameterName}' part parameter");
                }
                return;
            }

            ColumnsIndexes[parameterName] = index;
        }
    }
}

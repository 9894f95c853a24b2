/*
 * Base for readers that turn one IDataRecord row into PartItems using one table's settings. Values
 * are reached by parameter name: the table's field maps give the column, and the column is read as
 * a string, with DBNull and unmapped names becoming empty strings. ReadPartItem fills the fields
 * shared by every item of a row. Depending on the request options, it also adds parameter lists,
 * the supplier name, a single price and a stock entry. Subclasses decide how many items a row
 * yields and what their manufacturer and part number are.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using PartSource.Interface;
using PartSource.Interface.Data;
using PartSource.Interface.Extensions;
using PartSource.Odbc.Settings;

namespace PartSource.Odbc.SupplierReader
{
    /// <summary>
    /// Implementing base functions to read data from table
    /// </summary>
    internal abstract class SupplierReader
    {
        /// <summary>
        /// Settings of the table being read; every lookup below resolves names through it.
        /// </summary>
        protected readonly OdbcSettingsTable SettingsTable;


        /// <summary>
        /// Returns the list of PartItems
        /// </summary>
        /// <param name="options">Options supplied alongside the request.</param>
        /// <param name="reader">Record reader.</param>
        /// <returns>List of PartItems</returns>
        public abstract IList<PartItem> ReadPartItems(IDataRecord reader, List<string> options);

        /// <summary>
        /// Returns count of getted rows
        /// </summary>
        /// <param name="reader">IDataRecord</param>
        /// <returns>count of getted rows</returns>
        public abstract int GetTotalNumberOfItem(IDataRecord reader);

        protected SupplierReader(OdbcSettingsTable settingsTable)
        {
            SettingsTable = settingsTable;
        }

        /// <summary>
        /// supplierItem stays null unless supplier parts are requested. Callers attach it to the
        /// item themselves and set its Sku.
        /// </summary>
        protected PartItem ReadPartItem(IDataRecord reader, List<string> options, out SupplierItem supplierItem)
        {
            var item = new PartItem();
            supplierItem = null;
            item.Description = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldNameDescription);
            item.ProductPhotoUrl = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldNameProductPhotoUrl);
            item.PartId = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldInternalId);

            if (options.IncludeManufacturParameters())
            {
                // Within this branch the parameter list always starts with a Source Table entry
                // naming the table, followed by any mapped and aliased values.
                var pil = new List<ParameterItem> { new ParameterItem { Name = "Source Table", Value = SettingsTable.TableName } };
                var addPars = GetItemParameters(reader).ToList();
                if (addPars.Any())
                {
                    pil.AddRange(addPars);
                }
                item.ParameterItems = pil;
            }

            if (options.IncludeSupplierParts())
            {
                // Stamped with the current UTC time at read time and with the fixed text Live.
                supplierItem = new SupplierItem
                {
                    LastUpdatedAt = DateTime.UtcNow,
                    LastUpdated = "Live"
                };

                supplierItem.SupplierName = ReadSystemParamStringValue(reader,
                    OdbcSettingsFieldMap.SystemFieldNameSupplier);

                if (options.IncludeSupplierPrices())
                {

                    // Currency is read before the price because the price entry copies it.
                    supplierItem.Currency = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldNameCurrency);

                    var supPricestr = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldNamePrice);
                    if (!string.IsNullOrEmpty(supPricestr))
                    {
                        // Commas become dots so a decimal comma parses under the en culture:
                        // "12,50" becomes "12.50" and yields 12.50. Empty or unparseable text
                        // leaves PriceItems unset.
                        supPricestr = supPricestr.Replace(",", ".");
                        decimal supPrice;
                        if(decimal.TryParse(supPricestr, NumberStyles.Number, new CultureInfo("en"), out supPrice))
                        {
                            supplierItem.PriceItems = new List<PriceItem>
                                                               {
                                                                   new PriceItem
                                                                       {
                                                                           // A single price that applies from quantity 1.
                                                                           BreakQuantity = 1,
                                                                           Price = supPrice,
                                                                           Currency = supplierItem.Currency
                                                                       }
                                                               };
                        }
                    }
                }

                if (options.IncludeSupplierStocks())
                {
                    var supQnty = ReadSystemParamStringValue(reader, OdbcSettingsFieldMap.SystemFieldNameQuantity);
                    if (!string.IsNullOrEmpty(supQnty))
                    {
                        decimal qty;
                        // Unlike the price, this is parsed with the current culture and then
                        // truncated to int. Where a dot is the decimal separator, "7.9" gives 7
                        // and "0.5" gives 0. Zero or negative results add no stock entry.
                        if (decimal.TryParse(supQnty, out qty))
                        {
                            int intQty = (int) qty;
                            if(intQty > 0)
                            {
                                supplierItem.StockItems = new List<StockItem>
                                                               {
                                                                   new StockItem
                                                                       {
                                                                           Quantity = intQty,
                                                                           LocationName = "In stock"
                                                                       }
                                                               };
                            }
                        }
                    }
                }
            }


            return item;
        }

        protected IEnumerable<ParameterItem> GetItemParameters(IDataRecord reader)
        {
            var itemParameters = new List<ParameterItem>();
            // Only non-system maps become parameters, so IsSystem must already be set by
            // OdbcSettingsFieldMap.Init. Values that read as empty are skipped.
            foreach (var fieldMap in SettingsTable.FieldMaps)
            {
                if (!fieldMap.IsSystem)
                {
                    var value = ReadSystemParamStringValue(reader, fieldMap.FieldName);
                    if (!string.IsNullOrEmpty(value))
                    {
                        itemParameters.Add(new ParameterItem
                        {
                            Name = fieldMap.ParameterName,
                            Value = value
                        });
                    }
                }
            }

            if (SettingsTable.FieldAliases != null && SettingsTable.FieldAliases.Any())
            {
                foreach (var fieldAlias in SettingsTable.FieldAliases)
                {
                    // Aliases are read directly by column name, bypassing the field maps. An empty
                    // Alias falls back to the column name as the parameter name, and a null or
                    // empty alias list adds nothing.
                    var value = ReadStrValue(reader, fieldAlias.FieldName);
                    var name = string.IsNullOrEmpty(fieldAlias.Alias) ? fieldAlias.FieldName : fieldAlias.Alias;
                    if (!string.IsNullOrEmpty(value))
                    {
                        itemParameters.Add(new ParameterItem
                                               {
                                                   Name = name,
                                                   Value = value
                                               }
                                           );
                    }
                }
            }

            return itemParameters;
        }

        protected string ReadSystemParamStringValue(IDataRecord reader, string paramName)
        {
            // Returns an empty string when no map gives a column for the parameter, so optional
            // system fields can be left unmapped.
            var fieldName = SettingsTable.GetFieldNameByParamName(paramName);
            if(string.IsNullOrEmpty(fieldName))
            {
                return string.Empty;
            }
            return ReadStrValue(reader, fieldName);
        }

        protected int ReadInt32Value(IDataRecord reader, string paramName)
        {
            var fieldName = SettingsTable.GetFieldNameByParamName(paramName);
            if(string.IsNullOrEmpty(fieldName))
            {
                return 0;
            } 
            // GetDataTypeField and ReadIntValue take the column name; ReadSystemParamStringValue
            // takes the parameter name.
            var type = GetDataTypeField(reader, fieldName);
            // String columns are parsed: "42" gives 42, while "4.2" or empty text give 0. Int and
            // decimal columns are read with GetInt32, and any other type gives 0.
            if(type == typeof(string))
            {
                var s = ReadSystemParamStringValue(reader, paramName);
                if(!string.IsNullOrEmpty(s))
                {
                    int res;
                    if(int.TryParse(s, out res))
                    {
                        return res;
                    }
                    return 0;
                }
            }
            else if(type == typeof(int) || type == typeof(decimal))
            {                
                return ReadIntValue(reader, fieldName);
            }
           
            return 0;
        }

        protected string ReadStrValue(IDataRecord reader, string fieldName)
        {
            // An ordinal of -1 or a DBNull value yields an empty string rather than null.
            var orgOrdinal = reader.GetOrdinal(fieldName);
            if (orgOrdinal > -1)
            {
                if (!reader.IsDBNull(orgOrdinal))
                {
                    return GetStringFromValue(reader.GetValue(orgOrdinal));
                }
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Expects a non-null value; callers check IsDBNull before calling.
        /// </summary>
        private static string GetStringFromValue(object val)
        {
            // Doubles and floats use a fixed-point format of optional decimals, so no exponent
            // appears and trailing zeros drop: 1E-05 prints as 0.00001. The decimal separator
            // follows the current culture. Other values use ToString().
            if(Utils.IsDoubleType(val.GetType()))
            {
                return ((double) val).ToString("0." + new string('#', 347));
            }
            if (Utils.IsFloatType(val.GetType()))
            {
                return ((float)val).ToString("0." + new string('#', 347));
            }
            return val.ToString();
        }

        protected int ReadIntValue(IDataRecord reader, string fieldName)
        {
            // Returns 0 for an ordinal of -1 or a DBNull value.
            var orgOrdinal = reader.GetOrdinal(fieldName);
            if (orgOrdinal > -1)
            {
                if (!reader.IsDBNull(orgOrdinal))
                {
                    return reader.GetInt32(orgOrdinal);
                }
                return 0;
            }
            return 0;
        }

        protected Type GetDataTypeField(IDataRecord reader, string fieldName)
        {
            var orgOrdinal = reader.GetOrdinal(fieldName);
            if (orgOrdinal > -1)
            {
                return reader.GetFieldType(orgOrdinal);
            }
            // An unresolved column is reported as string, which sends ReadInt32Value down its
            // parsing branch.
            return typeof(string);
        }
    }
}

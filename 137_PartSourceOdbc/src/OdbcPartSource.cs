/*
 * Searches parts in the database tables named by the part source's preferences, running one query
 * per enabled table and turning each row into part items through a supplier reader chosen per
 * table. The preferences and the enabled table list are loaded on first use; building the list
 * also opens every enabled table once to record its column types on the field maps. Each search
 * method passes a pair of SQL builders to OdbcSearch, which runs RunSearch for every table in
 * parallel and pages the rows by the request's offset and page size. GetPartItemsByIdentifiers
 * instead queries table by table and identifier by identifier, and it records failures as result
 * items rather than throwing.
 */
using PartSource.Interface;
using PartSource.Interface.Data;
using PartSource.Odbc.DataProviders;
using PartSource.Odbc.Settings;
using PartSource.Odbc.SupplierReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PartSource.Interface.Preference;
using Newtonsoft.Json;

namespace PartSource.Odbc
{
    public class OdbcPartSource : IPartSource
    {
        public const string OdbcPartSourceType = "ODBC";

        #region Fields

        private readonly string partSourceGuid;
        private readonly string partSourceName;
        private readonly IPartSourcePreferenceManager preferenceManager;
        /// <summary>
        /// Filled from the preference manager on first access; the result is cast to
        /// OdbcPreference, so any other preference type throws InvalidCastException there.
        /// </summary>
        private readonly Lazy<OdbcPreference> preference;
        /// <summary>
        /// Holds only the enabled tables, with the column types of their field maps already set by
        /// SpecifyColumnsType.
        /// </summary>
        private readonly Lazy<IEnumerable<OdbcSettingsTable>> searchableTables;

        #endregion Fields

        public OdbcPartSource(IPartSourcePreferenceManager preferenceManager, string partSourceGuid, string partSourceName)
        {
            this.partSourceGuid = partSourceGuid;
            this.partSourceName = partSourceName;
            this.preferenceManager = preferenceManager;

            // With the default thread-safety mode, an exception from GetPreferences or the cast is
            // cached and rethrown on every later access to the preference.
            this.preference = new Lazy<OdbcPreference>(() => (OdbcPreference)this.preferenceManager.GetPreferences());

            // The enabled tables are built once and then reused. If building them throws, the
            // exception is not kept and the next use tries to build them again.
            this.searchableTables = new Lazy<IEnumerable<OdbcSettingsTable>>(BuildAvailableTables,
                System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        #region Interface methods

        public int PartSourceType
        {
            get { return (int)Interface.Data.PartSourceType.Odbc; }
        }

        public string PartSourceGuid
        {
            get { return partSourceGuid; }
        }

        public string PartSourceName
        {
            get { return partSourceName; }
        }

        public IEnumerable<PartSearchResult> SearchByKeyWord(PartSearchRequest request)
        {
            // Yields one result per enabled table, in configuration order, or a single failed
            // result if any table's search throws.
            return OdbcSearch(
                (dataProvider, settingsTable) => dataProvider.BuildSqlByKeyWord(settingsTable, request.SearchValue),
                (dataProvider, settingsTable) => dataProvider.BuildSqlByKeyWordTotalRows(settingsTable, request.SearchValue),
                 request);
        }

        /// <summary>
        /// Returns at most one result: the first table's result, in configuration order, that
        /// succeeded and holds items. The list is empty when no table matched or when OdbcSearch
        /// returned its single failed result.
        /// </summary>
        public IEnumerable<PartSearchResult> SearchBySupplierPartNumber(SupplierSearchRequest request)
        {
            var result = new List<PartSearchResult>();

            // to get availalbe supplier information has to be extracted all info
            request.PageSize = int.MaxValue;

            IEnumerable<PartSearchResult> searchResult;
            // An empty or null supplier name searches by part number alone.
            if (string.IsNullOrEmpty(request.SupplierName))
            {
                searchResult =
                    OdbcSearch(
                        (dataProvider, settingsTable) => dataProvider.BuildSqlBySku(settingsTable, request.SearchValue),
                        (dataProvider, settingsTable) => dataProvider.BuildSqlBySkuTotalRows(settingsTable, request.SearchValue),
                        request);
            }
            else
            {
                searchResult =
                  OdbcSearch(
                      (dataProvider, settingsTable) => dataProvider.BuildSqlBySkuAndSupplierName(settingsTable, request.SearchValue, request.SupplierName),
                      (dataProvider, settingsTable) => dataProvider.BuildSqlBySkuAndSupplierNameTotalRows(settingsTable, request.SearchValue, request.SupplierName),
                      request);
            }

            // Task results keep the table order, so earlier configured tables win over later ones
            // that also matched.
            var item = searchResult.FirstOrDefault(r => r.IsSuccess && r.PartItems.Any());
            if (item != null)
            {
                result.Add(item);
            }

            return result;
        }

        public IEnumerable<PartSearchResult> SearchByManufacturerPartNumber(ManufacturerSearchRequest request)
        {
            // This changes the caller's request object, so every matching row of every table is
            // read into the results.
            request.PageSize = int.MaxValue;

            if (string.IsNullOrEmpty(request.ManufacturerName))
            {
                return OdbcSearch(
                    (dataProvider, settingsTable) => dataProvider.BuildSqlByMpn(settingsTable, request.SearchValue),
                (dataProvider, settingsTable) => dataProvider.BuildSqlByMpnTotalRows(settingsTable, request.SearchValue),
                request);
            }

            // Unlike the supplier search, all per-table results are returned here, including
            // failed or empty ones.
            return OdbcSearch(
                (dataProvider, settingsTable) => dataProvider.BuildSqlByMpnAndManufacturerName(settingsTable, request.SearchValue, request.ManufacturerName),
            (dataProvider, settingsTable) => dataProvider.BuildSqlByMpnAndManufacturerNameTotalRows(settingsTable, request.SearchValue, request.ManufacturerName),
            request);
        }

        public int GetTypeOfPartChoice()
        {
            // Only the first configured table decides, whether or not it is enabled; First throws
            // InvalidOperationException when no tables are configured.
            var keyField = preference.Value.DataBase.Tables.First().KeyField;
            switch (keyField)
            {
                case KeyFieldType.InternalId:
                    return (int)Interface.PartChoice.PartChoiceTypeE.ID;
                case KeyFieldType.MpnAndManufacturer:
                    return (int)Interface.PartChoice.PartChoiceTypeE.MFR_AND_MPN;
                // Any key field other than the two above, including values not listed here, maps
                // to supplier SKU.
                default:
                    return (int)Interface.PartChoice.PartChoiceTypeE.SKU_AND_SUPPLIER;
            }
        }

        /// <summary>
        /// Results come in table-major order and one identifier can appear many times: once per
        /// item found in each table, or once per table as a failure. With 2 enabled tables and 3
        /// identifiers that each match nothing, 6 failed items are returned.
        /// </summary>
        public IEnumerable<PartItemResult> GetPartItemsByIdentifiers(IEnumerable<PartChoiceIdentifier> listOfIdentifier, List<string> options)
        {
            var result = new List<PartItemResult>();
            try
            {

                #region GET PART ITEM BY KEY FIELD
                // The table list is built here on first use, which opens a connection to every
                // enabled table; a failure there lands in the outer catch.
                foreach (var settingsTable in GetAvailableTables().ToList())
                {
                    #region FOR EACH TABLE

                    foreach (var partChoiceMap in listOfIdentifier)
                    {
                        #region FOR EACH PART CHOICE

                        try
                        {
                            #region SELECT BY PART CHOICE

                            // A new provider and connection are made for every table and
                            // identifier pair, so N tables and M identifiers give N×M connections.
                            var dataProvider = DataProviderFactory.CreateDataProvider(settingsTable);
                            var sql = dataProvider.BuildSqlByPcl(settingsTable, partChoiceMap);

                            using (var connection = dataProvider.CreateDbConnection(
                                settingsTable.SettingsDataBase.DataProviderName,
                                GetConnectionString(settingsTable.SettingsDataBase)))
                            {
                                var command = dataProvider.CreateDbCommand(connection, sql);
                                try
                                {
                                    connection.Open();

                                    var partItems = new List<PartItem>();
                                    var suppliderReader = FactorySupplierReader.CreateSupplierReader(settingsTable);

                                    using (var reader = command.ExecuteReader())
                                    {
                                        // A single row may give zero, one or several items,
                                        // depending on the reader.
                                        while (reader.Read())
                                        {
                                            var items = suppliderReader
                                                .ReadPartItems(reader, options)
                                                .ToList();
                                            if (items.Count > 0)
                                            {
                                                partItems.AddRange(items);
                                            }
                                        }
                                    }

                                    command.Dispose();

                                    if (partItems.Any())
                                    {
                                        result.AddRange(partItems.Select(item => new PartItemResult
                                        {
                                            Identifier = partChoiceMap,
                                            Result = item,
                                            IsSuccess = true
                                        }));
                                    }
                                    else
                                    {
                                        // The message shows the numeric part source type, not the
                                        // source name.
                                        result.Add(Utils.CreateFailedSupplierItem(partChoiceMap,
                                            string.Format(
                                                "Data of the PCL not found in the source '{0}'",
                                                PartSourceType)));
                                    }
                                }
                                catch (Exception exc)
                                {
                                    // Failures while opening, running or reading are recorded for
                                    // this identifier only, and the loop goes on with the next
                                    // one.
                                    result.Add(Utils.CreateFailedSupplierItem(partChoiceMap, exc.Message));
                                }
                                finally
                                {
                                    connection.Close();
                                }
                            }

                            #endregion SELECT BY PART CHOICE
                        }
                        catch (Exception exc)
                        {
                            // Catches failures before a connection exists, such as creating the
                            // provider, building the SQL or creating the connection.
                            result.Add(Utils.CreateFailedSupplierItem(partChoiceMap, exc.Message));
                        }

                        #endregion FOR EACH PART CHOICE
                    }

                    #endregion FOR EACH TABLE
                }
                #endregion GET PART ITEM BY KEY FIELD
            }
            catch (Exception ex)
            {
                // Reached when failures fall outside the per-identifier handling, such as when the
                // table list can't be built; each identifier then gets one failed item with that
                // message.
                foreach (var partChoiceMap in listOfIdentifier)
                    result.Add(Utils.CreateFailedSupplierItem(partChoiceMap, ex.Message));
            }
           

            return result;
        }

        #endregion Interface methods

        #region Private methods

        /// <summary>
        /// Starts one task per enabled table, and each task builds its own provider and SQL and
        /// opens its own connection. If any task throws, WaitAll throws an AggregateException and
        /// the whole search returns one failed result, dropping the other tables' results.
        /// </summary>
        private IEnumerable<PartSearchResult> OdbcSearch(Func<IDataProvider, OdbcSettingsTable, string> sqlSelectBuilder,
                                    Func<IDataProvider, OdbcSettingsTable, string> sqlTotalRowsBuilder,
            PartSearchRequest request)
        {
            try
            {
                // The SQL builder delegates run inside the tasks, so builders for different tables
                // can run at the same time.
                var tasks = GetAvailableTables()
                    .Select(table => Task.Factory.StartNew<PartSearchResult>(() =>
                    {
                        var dataProvider = DataProviderFactory.CreateDataProvider(table);
                        return RunSearch(table, request, dataProvider, sqlSelectBuilder(dataProvider, table),
                            sqlTotalRowsBuilder(dataProvider, table));
                    })).ToList();

                Task[] taskArray = tasks.ToArray();
                Task.WaitAll(taskArray);

                // Every task has finished by now, so reading Result does not block.
                return tasks.Select(t => t.Result).ToList();
            }
            catch (Exception exc)
            {
                // This failed result carries the source name only inside the message; its
                // PartSourceName and PartSourceGuid stay unset.
                return new[]
                {
                    new PartSearchResult {IsSuccess = false, ErrorMessage = string.Format("Part Source Name: {0} - {1}", partSourceName ,exc.Message) }
                };
            }
        }

        /// <summary>
        /// Pages by items, not rows. totalNumber counts items seen so far; a row is fully read only
        /// while totalNumber has reached request.Offset and fewer than PageSize items have been
        /// read, and other rows are only counted. With Offset 2, PageSize 3 and one item per row,
        /// rows 1–2 are counted, rows 3–5 are read and later rows are counted. There is no catch
        /// here, so an error faults the caller's task.
        /// </summary>
        private PartSearchResult RunSearch(OdbcSettingsTable settingsTable, PartSearchRequest request, IDataProvider dataProvider, string sql, string sqlTotalRows)
        {
            var result = new PartSearchResult
            {
                PartSourceName = partSourceName,
                PartSourceGuid = partSourceGuid
            };

            var partItems = new List<PartItem>();
            var suppliderReader = FactorySupplierReader.CreateSupplierReader(settingsTable);
            var connectionSettings = GetConnectionString(settingsTable.SettingsDataBase);
            using (var connection = dataProvider.CreateDbConnection(settingsTable.SettingsDataBase.DataProviderName, connectionSettings))
            {
                var command = dataProvider.CreateDbCommand(connection, sql);
                try
                {
                    connection.Open();

                    using (var reader = command.ExecuteReader())
                    {
                        var totalNumber = 0;
                        var readItems = 0;

                        while (reader.Read())
                        {
                            var readItemsByRecord = 0;
                            // The check is made once per row, so a row with several items can push
                            // readItems past PageSize, and a row that straddles the offset is read
                            // whole.
                            if (totalNumber >= request.Offset && readItems < request.PageSize)
                            {
                                var items = suppliderReader.ReadPartItems(reader, request.Options);
                                readItemsByRecord = items.Count;
                                if (readItemsByRecord > 0)
                                {
                                    partItems.AddRange(items);
                                }
                                readItems += readItemsByRecord;
                            }
                            else
                            {
                                // Skipped rows still add to the total, so TotalNumber covers every
                                // matching item.
                                readItemsByRecord = suppliderReader.GetTotalNumberOfItem(reader);
                            }
                            totalNumber += readItemsByRecord;
                        }

                        result.IsSuccess = true;
                        result.PartItems = partItems;
                        result.TotalNumber = totalNumber;
                        // Offset is set to the number of items returned in this page, not to the
                        // requested offset.
                        result.Offset = readItems;
                    }

                    command.Dispose();
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// A non-relative path returns the stored string unchanged. Otherwise the string is parsed
        /// as OLE DB, whatever the provider name, and its Data Source becomes the current working
        /// directory joined with LibraryDatabasePath; with working directory C:\App and path
        /// Lib\parts.mdb it becomes C:\App\Lib\parts.mdb. The result therefore depends on the
        /// process's working directory.
        /// </summary>
        private string GetConnectionString(OdbcSettingsDataBase settingsDb)
        {
            if (!settingsDb.DatabasePathRelative)
            {
                return settingsDb.ConnectionString;
            }

            var builder = new System.Data.OleDb.OleDbConnectionStringBuilder(settingsDb.ConnectionString)
            {
                DataSource = Path.Combine(Directory.GetCurrentDirectory(), settingsDb.LibraryDatabasePath)
            };
            return builder.ToString();
        }

        private IEnumerable<OdbcSettingsTable> GetAvailableTables()
        {
            return this.searchableTables.Value;
        }

        /// <summary>
        /// Works on the table objects shared with the preference, so the column types set here stay
        /// on those objects. It throws when no table is enabled or when reading any table's columns
        /// fails.
        /// </summary>
        private IEnumerable<OdbcSettingsTable> BuildAvailableTables()
        {
            var searchableTableList = preference.Value.DataBase.Tables
                                        .Where(t => t.Enabled)
                                        .ToList();

            if (!searchableTableList.Any())
            {
                throw new Exception(string.Format("Part Source '{0}'. Not found any tables as source parts.", PartSourceName));
            }

            // set the Type of columns
            this.SpecifyColumnsType(searchableTableList);

            return searchableTableList;
        }

        private void SpecifyColumnsType(IEnumerable<OdbcSettingsTable> tables)
        {
            foreach (var table in tables)
            {
                var columnsTypes = GetTypeOfColumnsByTable(table);
                foreach (var field in table.FieldMaps)
                {
                    Type columnType;
                    // Both sides are lower-cased, so field names match column names regardless of
                    // case; a field whose column is not found keeps the Type it already had.
                    if (columnsTypes.TryGetValue(field.FieldName.ToLower(), out columnType))
                    {
                        field.Type = columnType;
                    }
                }
            }
        }

        /// <summary>
        /// Runs SELECT * on the whole table only to read its column names and types; no row is read
        /// before the reader closes. Names are lower-cased, so two columns that differ only by case
        /// leave the type of the later one.
        /// </summary>
        private Dictionary<string, Type> GetTypeOfColumnsByTable(OdbcSettingsTable settingsTable)
        {
            var result = new Dictionary<string, Type>();

            var dataProvider = DataProviderFactory.CreateDataProvider(settingsTable);
            var connectionSettings = GetConnectionString(settingsTable.SettingsDataBase);
            using (var connection = dataProvider.CreateDbConnection(settingsTable.SettingsDataBase.DataProviderName, connectionSettings))
            {
                // The provider supplies the table name, so any schema prefix or quoting comes from
                // it.
                var tableName = dataProvider.GetTableName(settingsTable);
                var sql = string.Format("SELECT * FROM {0}", tableName);

                var command = dataProvider.CreateDbCommand(connection, sql);
                try
                {
                    connection.Open();

                    using (var reader = command.ExecuteReader())
                    {
                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            var columnName = reader.GetName(i).ToLower();
                            result[columnName] = reader.GetFieldType(i);
                        }
                        reader.Close();
                    }

                    command.Dispose();
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        #endregion Private methods
    }
}

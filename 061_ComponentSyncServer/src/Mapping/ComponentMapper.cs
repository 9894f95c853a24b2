using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Data;
using LibraryMigrator.Engine.Interfaces;

namespace ComponentSync.Server.Mapping
{
    /// <summary>
    /// Component mapper.
    /// </summary>
    public class ComponentMapper : IDataMapper
    {
        /// <summary>
        /// Colleciton of all table mappers, formed from data sources of the configuration.
        /// Key - string, formed by concatenating names of data source with the name of the table.
        /// or in a more readable format:
        /// tableMappers[DataSourceName+TableName]
        /// </summary>
        private readonly Dictionary<string, DataSourceTableMapper> tableMappers = new Dictionary<string, DataSourceTableMapper>();

        /// <summary>
        /// Logger instance for this class.
        /// </summary>
        private readonly RT_LoggerInterfaces.ILogger log = LoggerManager.GetLogger();

        /// <summary>
        /// Creates a new component mapper instance
        /// </summary>
        /// <param name="componentSyncConfiguration">The component sync configuration.</param>
        /// <param name="mappingAssistant">The mapping assistant.</param>
        /// <param name="serverDataProvider">The server data provider to access melnotro libraries.</param>
        public ComponentMapper(ComponentSyncConfiguration componentSyncConfiguration, ComponentMappingAssistant mappingAssistant, IServerDataProvider serverDataProvider)
        {
            this.MappingAssistant = mappingAssistant;
            this.Configuration = componentSyncConfiguration;
            this.ServerDataProvider = serverDataProvider;

            // The mapper keeps its dictionary in step with the configuration: removing a table
            // there drops its mapper here through OnDataSourceTableRemoved.
            this.Configuration.DataSourceTableRemoved += this.OnDataSourceTableRemoved;
        }

        /// <summary>
        /// Gets the mapping assistant.
        /// </summary>
        /// <value>
        /// The mapping assistant.
        /// </value>
        public ComponentMappingAssistant MappingAssistant { get; }

        /// <summary>
        /// Gets the server data provider to access melnotro libraries.
        /// </summary>
        /// <value>
        /// The server data provider.
        /// </value>
        public IServerDataProvider ServerDataProvider { get; }

        /// <summary>
        /// Gets the custom component configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public ComponentSyncConfiguration Configuration { get; }

        /// <summary>
        /// Initializes the mapper for existing table data.
        /// Also checks for obvious issues and tries to fix them automatically. <see cref="DataSourceTableMapperFixOptions"/>
        /// </summary>
        /// <returns>Task.</returns>
        public async Task InitializeForExistingMappingAndFixIssuesAsync()
        {
            log.Debug("Initializing DataMapper for existing configuration");

            // Creates DataSourceTableMapper instances according to mapping configuration.
            foreach (DataSource dataSource in this.Configuration.DataSources)
            {
                //Retrieves all tables for the data source
                DbTableInfo[] tables = null;
                // Only database sources get their schema loaded; for any other source tables stays
                // null, so the lookup below finds nothing and every table of that source is
                // removed from the configuration.
                if (dataSource is DatabaseDataSource inHouseDataSource)
                {
                    try
                    {
                        // The schema load runs on a worker thread so the caller is not blocked
                        // while the connection is opened.
                        tables = await Task.Run(() => OleDbSchemaLoader.LoadSchema(inHouseDataSource.ConnectionString));
                    }
                    catch(Exception e)
                    {
                        this.log.Error($"Failed to load list of tables for '{dataSource.Name}':\n{e}");
                        // A source whose schema cannot be read is skipped whole: none of its
                        // tables get a mapper and none are removed, so an unreachable database
                        // does not wipe its configuration.
                        continue;
                    }
                }

                // Removals are collected and applied after the loop because Remove changes
                // dataSource.Tables, which is being enumerated.
                var tablesToRemove = new List<DataSourceTable>();
                foreach (ComponentDataSourceTable table in dataSource.Tables)
                {
                    //checks that the table (configuration) really exists in the data source
                    var ds = tables?.FirstOrDefault(t => t.Name == table.Name);
                    // Table names are compared with ordinal, case-sensitive equality, so a table
                    // whose name differs only in case counts as missing.
                    if(ds == null)
                    {
                        log.Warn("Table '" +table.Name+"' doesn't exists in data source '" +dataSource.Name + "' anymore. It will be removed from configuration.");
                        tablesToRemove.Add(table);
                    }
                    else
                    {
                        //creates mapper
                        var mapper = new DataSourceTableMapper(this, table);
                        // The key is the plain concatenation of source and table names with no
                        // separator, so source "AB" with table "C" and source "A" with table "BC"
                        // share the key "ABC" and the later mapper replaces the earlier one.
                        this.tableMappers[dataSource.Name + table.Name] = mapper;
                        // Mappers are initialized one at a time; each awaits before the next table
                        // is examined.
                        await mapper.InitializeForExistingMappingAndFixIssuesAsync(DataSourceTableMapperFixOptions.None);
                    }
                }
                // Remove is expected to raise DataSourceTableRemoved, which also clears any mapper
                // under the same key.
                tablesToRemove.ForEach(t => t.Remove());
            }

            this.log.Trace("Initializing DataMapper for existing configuration finished");
        }
        

        /// <summary>
        /// Gets the mapper for a given table.
        /// </summary>
        /// <param name="dataSourceTable">The data source table.</param>
        /// <returns>DataSourceTableMapper.</returns>
        public DataSourceTableMapper GetTableMapper(ComponentDataSourceTable dataSourceTable)
        {
            // Returns null rather than throwing when no mapper exists, for example for a table
            // skipped or removed during initialization.
            return this.tableMappers.TryGetValue(dataSourceTable.DataSource.Name + dataSourceTable.Name, out var tableMapper) ? tableMapper : null;
        }

        /// <summary>
        /// Automatically maps the table.
        /// </summary>
        /// <param name="table">The dataSource table.</param>
        /// <returns>Task.</returns>
        /// <exception cref="System.ArgumentException">table is not a component data source table</exception>
        public async Task AutoMapTableAsync(DataSourceTable table)
        {
            if (!(table is ComponentDataSourceTable componentDataSourceTable))
            {
                // The message passed is the parameter name, not a description.
                throw new ArgumentException(nameof(table));
            }
            //creates mapper
            var mapper = new DataSourceTableMapper(this, componentDataSourceTable);
            // Any existing mapper for the table is replaced before auto-mapping, so a previous
            // mapping state is discarded.
            this.tableMappers[table.DataSource.Name + table.Name] = mapper;

            await mapper.AutoMapAsync();
        }

        /// <summary>
        /// Initializes the specified mapper for existing table data.
        /// Also checks for obvious issues and tries to fix them automatically. <see cref="DataSourceTableMapperFixOptions"/>
        /// </summary>
        /// <param name="table">The data source table.</param>
        /// <param name="options">The mapper fix options.</param>
        /// <returns>Task.</returns>
        public async Task InitializeForExistingMappingAndFixIssuesAsync(DataSourceTable table, DataSourceTableMapperFixOptions options)
        {
            // A direct cast: a table that is not a ComponentDataSourceTable throws
            // InvalidCastException here, unlike AutoMapTableAsync which throws ArgumentException.
            var dataSourceTable = (ComponentDataSourceTable)table;

            //creates mapper
            var mapper = new DataSourceTableMapper(this, dataSourceTable);
            // Registered before initialization runs, so the mapper is retrievable through
            // GetTableMapper even if initialization later fails.
            this.tableMappers[table.DataSource.Name + table.Name] = mapper;

            await mapper.InitializeForExistingMappingAndFixIssuesAsync(options);
        }

        /// <summary>
        /// Handles a data source table being removed from mapping configuration.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataSourceTableEventArgs"/> instance containing the event data.</param>
        private void OnDataSourceTableRemoved(object sender, DataSourceTableEventArgs e)
        {
            // Removing a key that is absent is a no-op, so tables that never got a mapper are
            // handled without error.
            this.tableMappers.Remove(e.DataSource.Name + e.Table.Name);
        }
    }
}

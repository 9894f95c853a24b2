/*
 * Holds the settings of one configured data source: its name, provider, connection details, quote
 * strings and the tables read from it. Each OdbcSettingsTable in Tables can point back here
 * through its SettingsDataBase, whose Name forms the first part of the table's escaped source
 * name.
 */
using System.Collections.Generic;

namespace PartSource.Odbc.Settings
{
    public class OdbcSettingsDataBase
    {
        public OdbcSettingsDataBase()
        {
            // Starts with an empty list so tables can be added without a null check.
            Tables = new List<OdbcSettingsTable>();
        }
        public string Name { get; set; }

        public string DataProviderName { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Type of source information
        /// </summary>
        public ConnectionSourceType ConnectionSourceType { get; set; }
        
        /// <summary>
        /// Строка подключения к источнику данных.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Тип базы данных
        /// </summary>
        public string DatabaseType { get; set; }

       

        public string LibraryDatabasePath { get; set; }

        public bool DatabasePathRelative { get; set; }

        public string LeftQuote { get; set; }

        public string RightQuote { get; set; }

        public string FunctionIgnoreCaseSensitive { get; set; }

        /// <summary>
        /// Список таблиц
        /// </summary>
        public List<OdbcSettingsTable> Tables { get; set; }
    }
}

/*
 * Creates the IDataProvider for a configured ODBC settings table; each call returns a new
 * DataProvider instance.
 */
using System.Data.OleDb;
using System.Security.Policy;
using PartSource.Interface;
using PartSource.Odbc.Settings;
using PartSource.Interface.Data;

namespace PartSource.Odbc.DataProviders
{
    public class DataProviderFactory
    {
        /// <summary>
        /// Создает провайдер данных
        /// </summary>
        public static IDataProvider CreateDataProvider(OdbcSettingsTable settingsTable)
        {

            return new DataProvider();
        }
    }
}

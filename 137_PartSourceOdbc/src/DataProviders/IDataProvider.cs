/*
 * Contract for turning OdbcSettingsTable mappings into SQL strings and running them through
 * ADO.NET. Most search builders come in pairs: one returns the row query, and its TotalRows twin
 * returns a COUNT(*) query with the same filter. BuildSqlByPcl has no twin. GetTotalRowsByKeyWord
 * runs such a count from a provider name and connection string, and CreateDbConnection and
 * CreateDbCommand expose connection and command creation.
 */
using System.Data.Common;
using PartSource.Interface.Data;
using PartSource.Odbc.Settings;

namespace PartSource.Odbc.DataProviders
{
	public interface IDataProvider
	{
		string BuildSqlByKeyWord(OdbcSettingsTable settingsTable, string searchParam);

		string BuildSqlByKeyWordTotalRows(OdbcSettingsTable settingsTable, string searchParam);

		string BuildSqlBySku(OdbcSettingsTable settingsTable, string searchParam);

		string BuildSqlBySkuTotalRows(OdbcSettingsTable settingsTable, string searchParam);

		string BuildSqlByMpn(OdbcSettingsTable settingsTable, string searchParam);

		string BuildSqlByMpnTotalRows(OdbcSettingsTable settingsTable, string searchParam);

		string BuildSqlByPcl(OdbcSettingsTable settingsTable, PartChoiceIdentifier partChoiceIdentifier);

		long GetTotalRowsByKeyWord(string providerName, string connectionString, string sql);

		DbConnection CreateDbConnection(string providerName, string connectionString);

		DbCommand CreateDbCommand(DbConnection connection, string sql);

		string GetTableName(OdbcSettingsTable settingsTable);

		string BuildSqlByMpnAndManufacturerName(OdbcSettingsTable settingsTable, string searchValue, string manufacturerName);

		string BuildSqlByMpnAndManufacturerNameTotalRows(OdbcSettingsTable settingsTable, string searchValue, string manufacturerName);

		string BuildSqlBySkuAndSupplierName(OdbcSettingsTable settingsTable, string searchValue, string supplierName);

		string BuildSqlBySkuAndSupplierNameTotalRows(OdbcSettingsTable settingsTable, string searchValue, string supplierName);
	}
}

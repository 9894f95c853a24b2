/*
 * Turns the table and field mappings in OdbcSettingsTable into SQL text for part lookups, and runs
 * row-count queries over ADO.NET. Each public Build method pairs a head (SELECT * or SELECT
 * COUNT(*) over the quoted table name) with one WHERE builder through SqlBuilder, so a row query
 * and its TotalRows twin share the same filter. The WHERE builders combine predicates from
 * BuildEqualsPredicate and BuildLikePredicate. Those quote names with the database's
 * LeftQuote/RightQuote and double single quotes in values. They can also wrap both sides in a
 * case-folding function taken from the settings. GetTotalRowsByKeyWord runs a count string on a
 * connection made by CreateDbConnection and a command from CreateDbCommand.
 */
using System;
using System.Data.OleDb;
using PartSource.Odbc.Settings;
using Interface = PartSource.Interface;
using System.Data.Common;
using System.Data;
using System.Linq;
using System.Text;

namespace PartSource.Odbc.DataProviders
{
	public class DataProvider : IDataProvider
	{
		/// <summary>
		/// Keyword search over every searchable mapped field; the TotalRows twin below builds the
		/// same filter behind COUNT(*), so the count matches this query's rows.
		/// </summary>
		public string BuildSqlByKeyWord(OdbcSettingsTable settingsTable, string searchParam)
		{
			return SqlBuilder(() => BuildSelectSqlToTable(settingsTable), () => BuildSqlWhereByKeyWord(settingsTable, searchParam));
		}

		public string BuildSqlByKeyWordTotalRows(OdbcSettingsTable settingsTable, string searchParam)
		{
			return SqlBuilder(() => BuildSqlCountToTable(settingsTable), () => BuildSqlWhereByKeyWord(settingsTable, searchParam));
		}

		public string BuildSqlBySku(OdbcSettingsTable settingsTable, string searchParam)
		{
			return SqlBuilder(() => BuildSelectSqlToTable(settingsTable), () => BuildSqlWhereBySku(settingsTable, searchParam));
		}

		public string BuildSqlBySkuTotalRows(OdbcSettingsTable settingsTable, string searchParam)
		{
			return SqlBuilder(() => BuildSqlCountToTable(settingsTable), () => BuildSqlWhereBySku(settingsTable, searchParam));
		}

		public string BuildSqlBySkuAndSupplierName(OdbcSettingsTable settingsTable, string searchValue, string supplierName)
		{
			return SqlBuilder(() => BuildSelectSqlToTable(settingsTable),
				() => BuildSqlWhereBySkuAndSupplier(settingsTable, searchValue, supplierName));
		}

		public string BuildSqlBySkuAndSupplierNameTotalRows(OdbcSettingsTable settingsTable, string searchValue, string supplierName)
		{
			return SqlBuilder(() => BuildSqlCountToTable(settingsTable),
				() => BuildSqlWhereBySkuAndSupplier(settingsTable, searchValue, supplierName));
		}

		public string BuildSqlByMpn(OdbcSettingsTable settingsTable, string searchParam)
		{
			return SqlBuilder(() => BuildSelectSqlToTable(settingsTable), () => BuildSqlWhereByMpn(settingsTable, searchParam));
		}

		public string BuildSqlByMpnTotalRows(OdbcSettingsTable settingsTable, string searchParam)
		{
			return SqlBuilder(() => BuildSqlCountToTable(settingsTable), () => BuildSqlWhereByMpn(settingsTable, searchParam));
		}

		/// <summary>
		/// A non-empty PartId takes priority and matches the InternalID field exactly; otherwise
		/// Mpn and ManufacturerName must both match. A null partChoiceIdentifier throws
		/// NullReferenceException on the PartId read.
		/// </summary>
		public string BuildSqlByPcl(OdbcSettingsTable settingsTable, Interface.Data.PartChoiceIdentifier partChoiceIdentifier)
		{
			if (!string.IsNullOrEmpty(partChoiceIdentifier.PartId))
			{
				return SqlBuilder(() => BuildSelectSqlToTable(settingsTable), () => BuildSqlWhereByInternalId(settingsTable, partChoiceIdentifier.PartId));
			}

			return SqlBuilder(() => BuildSelectSqlToTable(settingsTable),
				() => BuildSqlWhereByMpnAndManufacturer(settingsTable, partChoiceIdentifier.Mpn, partChoiceIdentifier.ManufacturerName));
		}

		/// <summary>
		/// The head callback runs before the WHERE callback. An empty filter drops the clause: head
		/// "SELECT * FROM [Parts]" with filter "([Sku] = 'A1')" gives "SELECT * FROM [Parts] WHERE
		/// ([Sku] = 'A1')", while an empty filter returns every row.
		/// </summary>
		private string SqlBuilder(Func<string> sqlSelectBuilder, Func<String> sqlWhereBuilder)
		{
			var sqlBuilder = new StringBuilder();
			sqlBuilder.Append(sqlSelectBuilder());

			var sqlWhere = sqlWhereBuilder();
			if (sqlWhere.Length > 0)
			{
				sqlBuilder.Append(" WHERE ");
				sqlBuilder.Append(sqlWhere);
			}

			return sqlBuilder.ToString();
		}

		/// <summary>
		/// Runs a scalar query, such as a COUNT(*) string from a TotalRows builder, and converts
		/// the first cell to long; a null result converts to 0.
		/// </summary>
		public long GetTotalRowsByKeyWord(string providerName, string connectionString, string sql)
		{
			using (var conn = CreateDbConnection(providerName, connectionString))
			{
				try
				{
					conn.Open();

					var cmd = CreateDbCommand(conn, sql);
					var totalRows = cmd.ExecuteScalar();
					cmd.Dispose();

					return Convert.ToInt64(totalRows);
				}
				finally
				{
					// Runs even when Open or the query throws; the using block then disposes the
					// connection.
					conn.Close();
				}
			}
		}

		/// <summary>
		/// A non-empty providerName is resolved through DbProviderFactories, which throws if no
		/// factory is registered under that invariant name; a factory that returns null yields null
		/// here. An empty or null name falls back to OLE DB with the given connection string.
		/// </summary>
		public DbConnection CreateDbConnection(string providerName, string connectionString)
		{
			if (!string.IsNullOrEmpty(providerName))
			{
				var conn = DbProviderFactories.GetFactory(providerName).CreateConnection();
                if (conn != null)
                {
                    conn.ConnectionString = connectionString;
                }
                return conn;
			}

			return new OleDbConnection(connectionString);
		}

		/// <summary>
		/// The command is bound to the connection but not disposed here; the caller owns it.
		/// </summary>
		public DbCommand CreateDbCommand(DbConnection connection, string sql)
		{
			var cmd = connection.CreateCommand();
			cmd.CommandText = sql;
			return cmd;
		}

		/// <summary>
		/// With quotes '[' and ']', schema "dbo" and table "Parts" give "[dbo].[Parts]"; an empty
		/// schema gives just "[Parts]".
		/// </summary>
		public string GetTableName(OdbcSettingsTable settingsTable)
		{
			if (string.IsNullOrEmpty(settingsTable.SchemaName))
			{
				return EscapeName(settingsTable.SettingsDataBase, settingsTable.TableName);
			}
			return string.Format("{0}.{1}",
				EscapeName(settingsTable.SettingsDataBase, settingsTable.SchemaName),
				EscapeName(settingsTable.SettingsDataBase, settingsTable.TableName));
		}

		public string BuildSqlByMpnAndManufacturerName(OdbcSettingsTable settingsTable, string searchValue, string manufacturerName)
		{
			return SqlBuilder(() => BuildSelectSqlToTable(settingsTable), () => BuildSqlWhereByMpnAndManufacturer(settingsTable, searchValue, manufacturerName));
		}

		public string BuildSqlByMpnAndManufacturerNameTotalRows(OdbcSettingsTable settingsTable, string searchValue, string manufacturerName)
		{
			return SqlBuilder(() => BuildSqlCountToTable(settingsTable), () => BuildSqlWhereByMpnAndManufacturer(settingsTable, searchValue, manufacturerName));
		}

		#region BuildSqlWhere

		/// <summary>
		/// Compares by the InternalID mapping's own type, and a missing mapping throws. If that
		/// type is neither string nor numeric the predicate is empty, so SqlBuilder omits WHERE.
		/// </summary>
		string BuildSqlWhereByInternalId(OdbcSettingsTable settingsTable, string searchParam)
		{
			var sqlWhere = new StringBuilder();

			var keyField = settingsTable.FieldMaps.FirstOrDefault(f => string.Equals(f.ParameterName, "InternalID"));
			if (keyField == null)
			{
				throw new Exception(string.Format("Not found system field '{0}' in table '{1}'", "InternalID",
					settingsTable.TableName));
			}

			sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, keyField, searchParam));
			return sqlWhere.ToString();
		}

		string BuildSqlWhereByMpnAndManufacturer(OdbcSettingsTable settingsTable, string mpn, string manufacturer)
		{
			var sqlWhere = new StringBuilder();

			// Each manufacturer setting adds one (part number AND name) group, ORed: two settings
			// give "(([P1] = 'x') AND ([M1] = 'y')) OR (([P2] = 'x') AND ([M2] = 'y'))". Both
			// values are compared as strings whatever the column types.
			if (settingsTable.GetManufacturers().Any())
			{
				foreach (var manufacturerSetting in settingsTable.GetManufacturers())
				{
					if (sqlWhere.Length > 0)
					{
						sqlWhere.Append(" OR ");
					}

					var mfgName = EscapeName(settingsTable.SettingsDataBase, manufacturerSetting.FieldNameManufacturerName);
					var mfgPartNum = EscapeName(settingsTable.SettingsDataBase, manufacturerSetting.FieldNameManufacturerPartNumber);

					sqlWhere.Append("(");
					sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, mfgPartNum, typeof(string), mpn));
					sqlWhere.Append(" AND ");
					sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, mfgName, typeof(string), manufacturer));
					sqlWhere.Append(")");
				}
			}
			else
			{
				// With no manufacturer settings, the single fields mapped to "Manufacturer Part
				// Num" and "Manufacturer Name" are used instead.
				var searchMfgPartNum = EscapeName(settingsTable.SettingsDataBase, settingsTable.GetFieldNameByParamName("Manufacturer Part Num"));
				var searchMfgName = EscapeName(settingsTable.SettingsDataBase, settingsTable.GetFieldNameByParamName("Manufacturer Name"));

				sqlWhere.Append("(");
				sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, searchMfgPartNum, typeof(string), mpn));
				sqlWhere.Append(" AND ");
				sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, searchMfgName, typeof(string), manufacturer));
				sqlWhere.Append(")");
			}

			if (sqlWhere.Length == 0)
			{
				throw new Exception(string.Format("Field mapping for param '{0}' was not found", "Manufacturer Part Num"));
			}

			return sqlWhere.ToString();
		}

		/// <summary>
		/// Partial part-number match: one LIKE '%value%' per manufacturer part-number column, ORed,
		/// or on the single mapped column when no manufacturer settings exist.
		/// </summary>
		string BuildSqlWhereByMpn(OdbcSettingsTable settingsTable, string searchParam)
		{
			var sqlWhere = new StringBuilder();

			if (settingsTable.GetManufacturers().Any())
			{
				foreach (var manufacturerSetting in settingsTable.GetManufacturers())
				{
					if (sqlWhere.Length > 0)
					{
						sqlWhere.Append(" OR ");
					}

					var fieldName = EscapeName(settingsTable.SettingsDataBase, manufacturerSetting.FieldNameManufacturerPartNumber);
					sqlWhere.Append(BuildLikePredicate(settingsTable.SettingsDataBase, fieldName, searchParam));
				}
			}
			else
			{
				var fieldName = EscapeName(settingsTable.SettingsDataBase, settingsTable.GetFieldNameByParamName("Manufacturer Part Num"));
				sqlWhere.Append(BuildLikePredicate(settingsTable.SettingsDataBase, fieldName, searchParam));
			}

			if (sqlWhere.Length == 0)
			{
				throw new Exception(string.Format("Field mapping for param '{0}' was not found", "Manufacturer Part Num"));
			}

			return sqlWhere.ToString();
		}
		/// <summary>
		/// Exact match on the "Supplier Part Num" field, compared by its mapped type; a missing
		/// mapping throws.
		/// </summary>
		string BuildSqlWhereBySku(OdbcSettingsTable settingsTable, string searchParam)
		{
			var sqlWhere = new StringBuilder();

			var keyField = settingsTable.FieldMaps.FirstOrDefault(f => string.Equals(f.ParameterName, "Supplier Part Num"));
			if (keyField == null)
			{
				throw new Exception(string.Format("Not found system field '{0}' in table '{1}'", "Supplier Part Num",
					settingsTable.TableName));
			}

			sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, keyField, searchParam));
			return sqlWhere.ToString();
		}

		/// <summary>
		/// Both the "Supplier Part Num" and "Supplier" mappings must exist before any SQL is built;
		/// the two string equality predicates are then joined by AND inside one group.
		/// </summary>
		string BuildSqlWhereBySkuAndSupplier(OdbcSettingsTable settingsTable, string sku, string supplier)
		{
			var sqlWhere = new StringBuilder();
			var keyField = settingsTable.FieldMaps.FirstOrDefault(f => string.Equals(f.ParameterName, "Supplier Part Num"));
			if (keyField == null)
			{
				throw new Exception("Not found system field 'Supplier Part Num' in table '" + settingsTable.TableName + "'");
			}

			var supplierField = settingsTable.FieldMaps.FirstOrDefault(f => string.Equals(f.ParameterName, "Supplier"));
			if (supplierField == null)
			{
				throw new Exception("Not found system field 'Supplier' in table '" + settingsTable.TableName + "'");
			}

			var searchSupplierPartNum = EscapeName(settingsTable.SettingsDataBase, settingsTable.GetFieldNameByParamName("Supplier Part Num"));
			var searchSupplierName = EscapeName(settingsTable.SettingsDataBase, settingsTable.GetFieldNameByParamName("Supplier"));

			sqlWhere.Append("(");
			sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, searchSupplierPartNum, typeof(string), sku));
			sqlWhere.Append(" AND ");
			sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, searchSupplierName, typeof(string), supplier));
			sqlWhere.Append(")");

			return sqlWhere.ToString();
		}

		/// <summary>
		/// Searchable InternalID fields get an exact match and searchable string fields a LIKE;
		/// searchable fields of other types add nothing. An empty or null searchParam skips the
		/// field loop.
		/// </summary>
		string BuildSqlWhereByKeyWord(OdbcSettingsTable settingsTable
			, string searchParam)
		{
			var sqlWhere = new StringBuilder();

			if (!string.IsNullOrEmpty(searchParam))
			{
				var searchFields = settingsTable.FieldMaps.Where(f => f.IsSearchable);
				foreach (var fieldMap in searchFields)
				{
					if (OdbcSettingsFieldMap.IsInternalId(fieldMap.ParameterName))
					{
						if (sqlWhere.Length > 0)
						{
							sqlWhere.Append(" OR ");
						}

						sqlWhere.Append(BuildEqualsPredicate(settingsTable.SettingsDataBase, fieldMap, searchParam));
					}
					else if (fieldMap.Type == typeof(string))
					{
						if (sqlWhere.Length > 0)
						{
							sqlWhere.Append(" OR ");
						}

						sqlWhere.Append(BuildLikePredicate(settingsTable.SettingsDataBase, EscapeName(settingsTable.SettingsDataBase, fieldMap.FieldName), searchParam));
					}
				}
			}

			// When rows are keyed by InternalID, rows with a null key are excluded even for an
			// empty search. Fields Name and Desc, key ID and value "abc" give "(([Name] like
			// '%abc%') OR ([Desc] like '%abc%')) AND (([ID] IS NOT NULL))".
			if (settingsTable.KeyField == KeyFieldType.InternalId)
			{
				var fieldName = EscapeName(settingsTable.SettingsDataBase, settingsTable.GetFieldNameByParamName("InternalID"));
				var keyFieldNotNullPredicate = string.Format("({0} IS NOT NULL)", fieldName);

				if (sqlWhere.Length > 0)
				{
					return string.Format("({0}) AND ({1})", sqlWhere, keyFieldNotNullPredicate);
				}
				else
				{
					return keyFieldNotNullPredicate;
				}
			}

			return sqlWhere.ToString();
		}
		#endregion

		/// <summary>
		/// With FunctionIgnoreCaseSensitive set to F, value "abc" gives "(F([Name]) like
		/// F('%abc%'))", so the column and the pattern are folded by the same function.
		/// </summary>
		string BuildLikePredicate(OdbcSettingsDataBase settingsDb,
			string fieldName, string whereVaule)
		{
			whereVaule = EscapeValue(whereVaule);

			if (string.IsNullOrEmpty(settingsDb.FunctionIgnoreCaseSensitive))
			{
				return string.Format("({0} like '%{1}%')", fieldName, whereVaule);
			}
			else
			{
				return string.Format("({0}({1}) like {0}('%{2}%'))",
					settingsDb.FunctionIgnoreCaseSensitive,
					fieldName,
					whereVaule);
			}
		}

		/// <summary>
		/// Quotes the mapped column name and lets the map's Type choose string or numeric
		/// comparison.
		/// </summary>
		string BuildEqualsPredicate(OdbcSettingsDataBase settingsDb,
			OdbcSettingsFieldMap fieldMap,
			string whereVaule)
		{
			var fieldName = EscapeName(settingsDb, fieldMap.FieldName);

			return BuildEqualsPredicate(settingsDb, fieldName, fieldMap.Type, whereVaule);
		}

		/// <summary>
		/// Strings are quoted and optionally case-folded as in BuildLikePredicate. Numeric fields
		/// take the value unquoted only when it is numeric; otherwise "(0=1)" matches no row. Any
		/// other type returns an empty string.
		/// </summary>
		string BuildEqualsPredicate(OdbcSettingsDataBase settingsDb,
			string fieldName, Type fieldType, string whereVaule)
		{
			if (fieldType == typeof(string))
			{
				whereVaule = EscapeValue(whereVaule);

				if (string.IsNullOrEmpty(settingsDb.FunctionIgnoreCaseSensitive))
				{
					return string.Format("({0} = '{1}')", fieldName, whereVaule);
				}
				else
				{
					return string.Format("({0}({1}) = {0}('{2}'))",
						settingsDb.FunctionIgnoreCaseSensitive,
						fieldName,
						whereVaule);
				}
			}

			if (Interface.Utils.IsNumericType(fieldType))
			{
				if (Interface.Utils.IsNumeric(whereVaule))
				{
					return string.Format("({0} = {1})", fieldName, whereVaule);
				}
				else
				{
					return "(0=1)";
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL literal: it's becomes it''s. A
		/// null value stays null.
		/// </summary>
		private string EscapeValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private string BuildSelectSqlToTable(OdbcSettingsTable settingsTable)
		{
			return string.Format("SELECT * FROM {0}", GetTableName(settingsTable));
		}

		private string BuildSqlCountToTable(OdbcSettingsTable settingsTable)
		{
			return string.Format("SELECT COUNT(*) FROM {0}", GetTableName(settingsTable));
		}

		/// <summary>
		/// Wraps a name in the configured quote characters, e.g. '[' and ']' turn Part Num into
		/// [Part Num]; empty quotes leave the name bare.
		/// </summary>
		private string EscapeName(OdbcSettingsDataBase settingsDb, string name)
		{
			return string.Format("{0}{1}{2}", settingsDb.LeftQuote, name, settingsDb.RightQuote);
		}
	}
}

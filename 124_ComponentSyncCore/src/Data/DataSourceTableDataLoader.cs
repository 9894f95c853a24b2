using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;

namespace ComponentSync.Core.Data
{
	/// <summary>
	/// Reads one table of an OLE DB data source.
	/// </summary>
	public class DataSourceTableDataLoader
	{
		public DataSourceTableDataLoader(string connectionString, string tableName)
		{
			ConnectionString = connectionString;
			TableName = tableName;
		}

		public string ConnectionString { get; }

		public string TableName { get; }

		/// <summary>
		/// Opens the table with the given columns (all columns when null); the returned data keeps
		/// the connection open until it is disposed. maxRowCount limits the rows read.
		/// </summary>
		public DataSourceTableData LoadData(string[] columnNames, int? maxRowCount = null)
		{
			var columns = columnNames == null ? "*" : string.Join(", ", columnNames.Select(QuoteIdentifier));
			var connection = new OleDbConnection(ConnectionString);
			try
			{
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = $"SELECT {columns} FROM {QuoteIdentifier(TableName)}";
				return new DataSourceTableData(command.ExecuteReader(CommandBehavior.CloseConnection), maxRowCount);
			}
			catch
			{
				connection.Dispose();
				throw;
			}
		}

		private static string QuoteIdentifier(string name) => "[" + name.Replace("]", "]]") + "]";
	}

	/// <summary>
	/// The column names and the rows of a table, read row by row while it is enumerated.
	/// </summary>
	public class DataSourceTableData : IDisposable
	{
		private readonly DbDataReader reader;
		private readonly int? maxRowCount;

		public DataSourceTableData(DbDataReader reader, int? maxRowCount = null)
		{
			this.reader = reader;
			this.maxRowCount = maxRowCount;
			ColumnNames = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
		}

		public IList<string> ColumnNames { get; }

		public IEnumerable<object[]> Rows
		{
			get
			{
				var count = 0;
				while ((maxRowCount == null || count < maxRowCount) && reader.Read())
				{
					var row = new object[reader.FieldCount];
					reader.GetValues(row);
					count++;
					yield return row;
				}
			}
		}

		public void Dispose()
		{
			reader.Dispose();
		}
	}
}

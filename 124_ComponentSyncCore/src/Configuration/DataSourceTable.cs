/*
 * Defines the base for tables read from a data source, and the per-source collection that owns
 * them. Each table owns a parameter mapping collection and is rebuilt from store data by
 * dispatching on the store subtype. Once removed, a table is detached (its DataSource becomes
 * null), after which GetDataLoader returns null, Remove does nothing and ToString marks it
 * DETACHED. The collection keeps its dictionary and list in step and asks the configuration to
 * create each table, so the configuration decides the concrete table class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ComponentSync.Core.Data;

namespace ComponentSync.Core.Configuration
{
	public abstract class DataSourceTable
	{
		internal abstract DataSourceTableStoreData ToStoreData();

		/// <summary>
		/// Picks the concrete table class from the runtime type of the store data; any other
		/// subtype throws NotSupportedException naming that type.
		/// </summary>
		public static DataSourceTable FromStoreData(
			DatabaseDataSource dataSource, DataSourceTableStoreData tableStoreData)
		{
			switch (tableStoreData)
			{
				case ComponentDataSourceTableStoreData componentDataSourceTableStoreData:
					return ComponentDataSourceTable.FromStoreData(dataSource, componentDataSourceTableStoreData);
				case PartDataSourceTableStoreData partDataSourceTableStoreData:
					return PartDataSourceTable.FromStoreData(dataSource, partDataSourceTableStoreData);
				default:
					throw new NotSupportedException(
						$"Not supported type of {nameof(DataSourceTableStoreData)}: {tableStoreData.GetType()}");
			}
		}

		/// <summary>
		/// The name is not checked here; DataSourceTableCollection.Add is where empty names are
		/// rejected.
		/// </summary>
		protected DataSourceTable(DataSource dataSource, string name)
		{
			DataSource = dataSource ?? throw new ArgumentNullException("dataSource");
			Name = name;
			ParameterMappings = new ParameterMappingCollection(this);
		}

		public string Name { get; }

		public DataSource DataSource { get; private set; }

		public ParameterMappingCollection ParameterMappings { get; }

		public DataSourceTableDataLoader GetDataLoader()
		{
			// Null once the table is detached.
			return DataSource?.GetDataLoader(Name);
		}

		public void Remove()
		{
			// Removal goes through the owning collection, which detaches this table and notifies.
			// A detached table does nothing.
			DataSource?.Tables.Remove(Name);
		}

		public override string ToString()
		{
			// For example "Parts.Resistors" while attached, or "Resistors - DETACHED" afterwards.
			return DataSource != null ? $"{DataSource.Name}.{Name}" : $"{Name} - DETACHED";
		}

		internal void Detach() => DataSource = null;

		/// <summary>
		/// Notifies only when the value really changed and the table is still attached to a source
		/// that has a configuration.
		/// </summary>
		protected void SetValueAndNotify<T>(ref T fieldValue, T value)
		{
			if (SetValue(ref fieldValue, value))
				DataSource?.Configuration?.NotifyDataSourceTablePropertiesChanged(this);
		}

		/// <summary>
		/// Compares with object.Equals, so types that override Equals are compared by content.
		/// Returns whether the field was changed.
		/// </summary>
		protected bool SetValue<T>(ref T fieldValue, T value)
		{
			var same = Equals(fieldValue, value);
			if (same)
				return false;

			fieldValue = value;
			return true;
		}
	}

	public class DataSourceTableCollection : IEnumerable<DataSourceTable>
	{
		private readonly Dictionary<string, DataSourceTable> dataSourceTablesMap =
			new Dictionary<string, DataSourceTable>();

		private readonly List<DataSourceTable> dataSourceTablesList = new List<DataSourceTable>();

		public DataSourceTableCollection(DataSource dataSource)
		{
			DataSource = dataSource;
		}

		public DataSourceTable this[string tableName] =>
			dataSourceTablesMap.TryGetValue(tableName, out DataSourceTable table) ? table : null;

		public DataSourceTable this[int index] => dataSourceTablesList[index];

		public DataSource DataSource { get; }

		public IEnumerator<DataSourceTable> GetEnumerator() => dataSourceTablesList.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => dataSourceTablesList.GetEnumerator();

		/// <summary>
		/// Reads the dictionary; it matches the list because both are always updated together.
		/// </summary>
		public int Count => dataSourceTablesMap.Count;

		/// <summary>
		/// The duplicate check goes through DataSource.Tables rather than the local dictionary.
		/// CreateTable is called without a null check on Configuration, although the notification
		/// below uses one.
		/// </summary>
		public DataSourceTable Add(string tableName)
		{
			if (string.IsNullOrEmpty(tableName))
				throw new ArgumentException("Table name must be specified.");

			if (DataSource.Tables[tableName] != null)
				throw new ArgumentException($"Table '{tableName}' has already been added.");

			var dataSourceTable = DataSource.Configuration.CreateTable(DataSource, tableName);

			dataSourceTablesMap.Add(dataSourceTable.Name, dataSourceTable);
			dataSourceTablesList.Add(dataSourceTable);

			DataSource.Configuration?.NotifyDataSourceTableAdded(DataSource, dataSourceTable);

			return dataSourceTable;
		}

		/// <summary>
		/// An unknown name returns false. The table is unlinked first, then detached, then reported
		/// as removed.
		/// </summary>
		public bool Remove(string tableName)
		{
			if (!dataSourceTablesMap.TryGetValue(tableName, out DataSourceTable table))
				return false;

			dataSourceTablesMap.Remove(tableName);
			dataSourceTablesList.Remove(table);

			table.Detach();

			DataSource.Configuration?.NotifyDataSourceTableRemoved(DataSource, table);

			return true;
		}

		public override bool Equals(object obj)
		{
			return obj is DataSourceTableCollection collection && Equals(collection);
		}

		public override int GetHashCode() => 0;

		protected bool Equals(DataSourceTableCollection other)
		{
			if (Count != other.Count)
				return false;

			for (var i = 0; i < dataSourceTablesList.Count; ++i)
			{
				if (!Equals(dataSourceTablesList[i], other.dataSourceTablesList[i]))
					return false;
			}

			return true;
		}

		public void Clear()
		{
			// Works on a copy, because each table's Remove changes the list being looped over.
			foreach (var dataSourceTable in dataSourceTablesList.ToArray())
				dataSourceTable.Remove();
		}

		/// <summary>
		/// No duplicate check and no notification. A repeated name throws from Dictionary.Add
		/// partway through the loop.
		/// </summary>
		internal void AddRange(IEnumerable<DataSourceTable> dataSourceTables)
		{
			foreach (var dataSourceTable in dataSourceTables)
			{
				dataSourceTablesMap.Add(dataSourceTable.Name, dataSourceTable);
				dataSourceTablesList.Add(dataSourceTable);
			}
		}
	}
}

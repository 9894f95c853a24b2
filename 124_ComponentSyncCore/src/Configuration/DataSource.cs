using System;
using System.Linq;
using ComponentSync.Core.Data;

namespace ComponentSync.Core.Configuration
{
	public abstract class DataSource
	{
		/// <summary>
		/// Dispatches on the concrete store-data type; any other subtype throws
		/// NotSupportedException.
		/// </summary>
		internal static DataSource FromStoreData(SynchronizationConfiguration configuration, DataSourceStoreData storeData)
		{
			switch (storeData)
			{
				case DatabaseDataSourceStoreData databaseDataSourceStoreData:
					return DatabaseDataSource.FromStoreData(configuration, databaseDataSourceStoreData);
				default:
					throw new NotSupportedException(
						$"Not supported type of {nameof(DataSourceStoreData)}: {storeData.GetType()}");
			}
		}

		protected DataSource(SynchronizationConfiguration configuration, string name)
		{
			Configuration = configuration ?? throw new ArgumentNullException("configuration");
			Name = name;
			Tables = new DataSourceTableCollection(this);
		}

		public string Name { get; }

		/// <summary>
		/// Becomes null once the data source is removed from its configuration.
		/// </summary>
		public SynchronizationConfiguration Configuration { get; private set; }

		public DataSourceTableCollection Tables { get; }

		public abstract DataSourceTableDataLoader GetDataLoader(string tableName);

		public void Remove()
		{
			Configuration?.DataSources.Remove(Name);
		}

		public override string ToString() => Name;

		internal void Detach() => Configuration = null;

		internal abstract DataSourceStoreData ToStoreData();

		public override bool Equals(object obj)
		{
			return obj is DataSource other && other.GetType() == GetType() && Name == other.Name &&
			       Equals(Tables, other.Tables);
		}

		public override int GetHashCode() => Name != null ? Name.GetHashCode() : 0;
	}

	/// <summary>
	/// A database reached through an OLE DB connection string; its tables are read with that
	/// connection.
	/// </summary>
	public class DatabaseDataSource : DataSource
	{
		internal static DatabaseDataSource FromStoreData(SynchronizationConfiguration configuration,
			DatabaseDataSourceStoreData storeData)
		{
			var dataSource = new DatabaseDataSource(configuration, storeData.Name, storeData.ConnectionString);
			dataSource.Tables.AddRange(storeData.Tables.Select(t => DataSourceTable.FromStoreData(dataSource, t)));
			return dataSource;
		}

		public DatabaseDataSource(SynchronizationConfiguration configuration, string name, string connectionString)
			: base(configuration, name)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString { get; }

		public override DataSourceTableDataLoader GetDataLoader(string tableName) =>
			new DataSourceTableDataLoader(ConnectionString, tableName);

		internal override DataSourceStoreData ToStoreData()
		{
			return new DatabaseDataSourceStoreData
			{
				Name = Name,
				ConnectionString = ConnectionString,
				Tables = Tables.Select(t => t.ToStoreData()).ToList()
			};
		}

		public override bool Equals(object obj)
		{
			return base.Equals(obj) && ConnectionString == ((DatabaseDataSource)obj).ConnectionString;
		}

		public override int GetHashCode() => base.GetHashCode();
	}

	public class DataSourceEventArgs : EventArgs
	{
		public DataSourceEventArgs(DataSource dataSource)
		{
			DataSource = dataSource;
		}

		public DataSource DataSource { get; }
	}

	public class DataSourceTableEventArgs : DataSourceEventArgs
	{
		public DataSourceTableEventArgs(DataSource dataSource, DataSourceTable table) : base(dataSource)
		{
			Table = table;
		}

		public DataSourceTable Table { get; }
	}

	public class ParameterMappingEventArgs : DataSourceTableEventArgs
	{
		public ParameterMappingEventArgs(DataSource dataSource, DataSourceTable table, ParameterMapping mapping)
			: base(dataSource, table)
		{
			ParameterMapping = mapping;
		}

		public ParameterMapping ParameterMapping { get; }
	}
}

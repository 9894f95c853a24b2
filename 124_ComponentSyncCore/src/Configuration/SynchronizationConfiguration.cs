using System;
using System.Linq;

namespace ComponentSync.Core.Configuration
{
	/// <summary>
	/// A synchronization configuration: the destination server and the data sources whose tables
	/// are synchronized. Every change made through the collections is reported by the events below.
	/// </summary>
	public abstract class SynchronizationConfiguration : ICloneable
	{
		public const string StoreDataVersion = "1.0";

		private ServerInfo destination;

		protected SynchronizationConfiguration()
		{
			DataSources = new DataSourceCollection(this);
		}

		public ServerInfo Destination
		{
			get => destination;
			set
			{
				if (Equals(destination, value))
					return;

				destination = value;
				ConfigurationChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public DataSourceCollection DataSources { get; }

		internal abstract SynchronizationKindStoreData Kind { get; }

		public event EventHandler ConfigurationChanged;

		public event EventHandler<DataSourceEventArgs> DataSourceAdded;

		public event EventHandler<DataSourceEventArgs> DataSourceRemoved;

		public event EventHandler<DataSourceTableEventArgs> DataSourceTableAdded;

		public event EventHandler<DataSourceTableEventArgs> DataSourceTableRemoved;

		public event EventHandler<ParameterMappingEventArgs> ParameterMappingAdded;

		public event EventHandler<ParameterMappingEventArgs> ParameterMappingRemoved;

		public static SynchronizationConfiguration LoadFromFile(string filePath)
		{
			return FromStoreData(SyncConfigurationStoreXml.Load(filePath));
		}

		public void SaveToFile(string filePath)
		{
			SyncConfigurationStoreXml.Save(ToStoreData(), filePath);
		}

		public static SynchronizationConfiguration FromStoreData(SyncConfigurationStoreData storeData)
		{
			SynchronizationConfiguration configuration;
			switch (storeData.Kind)
			{
				case SynchronizationKindStoreData.ComponentsSynchronization:
					configuration = new ComponentSyncConfiguration();
					break;
				case SynchronizationKindStoreData.PartsSynchronization:
					configuration = new PartSyncConfiguration();
					break;
				default:
					throw new NotSupportedException($"Not supported kind of synchronization: {storeData.Kind}");
			}

			configuration.destination = storeData.Destination != null ? ServerInfo.FromStoreData(storeData.Destination) : null;
			configuration.DataSources.AddRange(storeData.DataSources.Select(d => DataSource.FromStoreData(configuration, d)));
			return configuration;
		}

		public SyncConfigurationStoreData ToStoreData()
		{
			return new SyncConfigurationStoreData
			{
				Version = StoreDataVersion,
				Kind = Kind,
				Destination = Destination?.ToStoreData(),
				DataSources = DataSources.Select(d => d.ToStoreData()).ToList()
			};
		}

		/// <summary>
		/// A deep copy made through the store data, attached to no listener.
		/// </summary>
		public object Clone() => FromStoreData(ToStoreData());

		public override bool Equals(object obj)
		{
			return obj is SynchronizationConfiguration other && other.GetType() == GetType() &&
			       Equals(Destination, other.Destination) && Equals(DataSources, other.DataSources);
		}

		public override int GetHashCode() => 0;

		/// <summary>
		/// The configuration decides which kind of table its data sources hold.
		/// </summary>
		internal abstract DataSourceTable CreateTable(DataSource dataSource, string tableName);

		internal void NotifyDataSourceAdded(DataSource dataSource)
		{
			DataSourceAdded?.Invoke(this, new DataSourceEventArgs(dataSource));
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void NotifyDataSourceRemoved(DataSource dataSource)
		{
			DataSourceRemoved?.Invoke(this, new DataSourceEventArgs(dataSource));
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void NotifyDataSourceTableAdded(DataSource dataSource, DataSourceTable table)
		{
			DataSourceTableAdded?.Invoke(this, new DataSourceTableEventArgs(dataSource, table));
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void NotifyDataSourceTableRemoved(DataSource dataSource, DataSourceTable table)
		{
			DataSourceTableRemoved?.Invoke(this, new DataSourceTableEventArgs(dataSource, table));
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void NotifyDataSourceTablePropertiesChanged(DataSourceTable table)
		{
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void NotifyParameterMappingAdded(DataSource dataSource, DataSourceTable table, ParameterMapping mapping)
		{
			ParameterMappingAdded?.Invoke(this, new ParameterMappingEventArgs(dataSource, table, mapping));
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void NotifyParameterMappingRemoved(DataSource dataSource, DataSourceTable table, ParameterMapping mapping)
		{
			ParameterMappingRemoved?.Invoke(this, new ParameterMappingEventArgs(dataSource, table, mapping));
			ConfigurationChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Synchronizes database tables into server components; its tables are component tables.
	/// </summary>
	public class ComponentSyncConfiguration : SynchronizationConfiguration
	{
		internal override SynchronizationKindStoreData Kind => SynchronizationKindStoreData.ComponentsSynchronization;

		internal override DataSourceTable CreateTable(DataSource dataSource, string tableName) =>
			new ComponentDataSourceTable(dataSource, tableName);
	}

	/// <summary>
	/// Synchronizes database tables into the server's PLM parts; its tables are part tables.
	/// </summary>
	public class PartSyncConfiguration : SynchronizationConfiguration
	{
		internal override SynchronizationKindStoreData Kind => SynchronizationKindStoreData.PartsSynchronization;

		internal override DataSourceTable CreateTable(DataSource dataSource, string tableName) =>
			new PartDataSourceTable(dataSource, tableName);
	}
}

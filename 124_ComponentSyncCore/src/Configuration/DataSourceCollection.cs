/*
 * Keeps the data sources of one synchronization configuration in insertion order, with a
 * name-keyed dictionary beside the list for lookups. AddDatabaseDataSource, Remove and AddRange
 * update the dictionary and the list together, so name lookup, index access and enumeration all
 * see the same set. Database sources are matched by comparing parsed OLE DB connection strings
 * rather than raw text. Adds and removes made through the public methods are reported to the
 * owning configuration, while AddRange adds silently.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using ComponentSync.Core.Data;

namespace ComponentSync.Core.Configuration
{
	public class DataSourceCollection : IEnumerable<DataSource>
	{
		private readonly Dictionary<string, DataSource> dataSourcesMap = new Dictionary<string, DataSource>();
		private readonly List<DataSource> dataSourcesList = new List<DataSource>();

		public DataSourceCollection(SynchronizationConfiguration configuration)
		{
			Configuration = configuration ?? throw new ArgumentNullException("configuration");
		}

		public SynchronizationConfiguration Configuration { get; }

		public IEnumerator<DataSource> GetEnumerator()
		{
			return dataSourcesList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return dataSourcesList.GetEnumerator();
		}

		public int Count => dataSourcesList.Count;

		/// <summary>
		/// Returns null for an unknown name instead of throwing.
		/// </summary>
		public DataSource this[string dataSourceName] =>
			dataSourcesMap.TryGetValue(dataSourceName, out DataSource dataSource) ? dataSource : null;

		public DataSource this[int index] => dataSourcesList[index];

		public bool HasDatabaseDataSource(string oleDbConnectionString) =>
			GetDatabaseDataSource(oleDbConnectionString) != null;

		/// <summary>
		/// EquivalentTo compares the parsed key/value pairs, so two strings that differ only in key
		/// order still match. Returns the first DatabaseDataSource in list order, or null.
		/// </summary>
		public DatabaseDataSource GetDatabaseDataSource(string oleDbConnectionString) =>
			dataSourcesList.OfType<DatabaseDataSource>().FirstOrDefault(
				d => new OleDbConnectionStringBuilder(d.ConnectionString)
					.EquivalentTo(new OleDbConnectionStringBuilder(oleDbConnectionString)));

		/// <summary>
		/// A duplicate connection string is rejected before anything changes. With no name base,
		/// the Data Source value of the connection string is used. Either way the name is cut to
		/// the file name without extension and then made unique. For example "C:\parts\lib.xlsx"
		/// gives "lib", or "lib1" if "lib" is taken.
		/// </summary>
		public DatabaseDataSource AddDatabaseDataSource(string dbConnectionString, string dataSourceNameBase = null)
		{
			if (HasDatabaseDataSource(dbConnectionString))
				throw new ArgumentException("Data source with same connection string already exists");

			if (dataSourceNameBase == null)
				dataSourceNameBase = GetDataSourceName(dbConnectionString);
			dataSourceNameBase = GenerateUniqueDataSourceName(Path.GetFileNameWithoutExtension(dataSourceNameBase));

			var dataSource = new DatabaseDataSource(Configuration, dataSourceNameBase, dbConnectionString);

			// The dictionary is filled first, so a Dictionary.Add failure leaves the list
			// unchanged.
			dataSourcesMap.Add(dataSource.Name, dataSource);
			dataSourcesList.Add(dataSource);

			Configuration.NotifyDataSourceAdded(dataSource);

			return dataSource;
		}

		/// <summary>
		/// An unknown name returns false with no notification. A found source is detached before it
		/// is unlinked, and the configuration is told afterwards.
		/// </summary>
		public bool Remove(string dataSourceName)
		{
			if (!dataSourcesMap.TryGetValue(dataSourceName, out DataSource dataSource))
				return false;

			dataSource.Detach();

			dataSourcesList.Remove(dataSource);
			dataSourcesMap.Remove(dataSourceName);

			Configuration.NotifyDataSourceRemoved(dataSource);

			return true;
		}

		public override bool Equals(object obj)
		{
			return obj is DataSourceCollection collection && Equals(collection);
		}

		/// <summary>
		/// Every instance hashes to 0, so the hash agrees with the content-based Equals even when
		/// the contents change.
		/// </summary>
		public override int GetHashCode() => 0;

		/// <summary>
		/// Order-sensitive: the same sources in a different order are not equal.
		/// </summary>
		protected bool Equals(DataSourceCollection other)
		{
			if (Count != other.Count)
				return false;

			for (var i = 0; i < dataSourcesList.Count; ++i)
			{
				if (!Equals(dataSourcesList[i], other.dataSourcesList[i]))
					return false;
			}

			return true;
		}

		public void Clear()
		{
			// Loops over a copy of the list, so removals made during the loop don't disturb the
			// enumeration.
			foreach (var dataSource in dataSourcesList.ToArray())
				dataSource.Remove();
		}

		/// <summary>
		/// No uniqueness check and no notification. A repeated name throws from Dictionary.Add
		/// after the earlier items have already been added.
		/// </summary>
		internal void AddRange(IEnumerable<DataSource> dataSources)
		{
			foreach (var dataSource in dataSources)
			{
				dataSourcesMap.Add(dataSource.Name, dataSource);
				dataSourcesList.Add(dataSource);
			}
		}

		private string GetDataSourceName(string oldeDbConnectionString) =>
			new OleDbConnectionStringBuilder(oldeDbConnectionString).DataSource;

		/// <summary>
		/// Falls back to "DataSource" for a null or empty name, then appends 1, 2, … until the name
		/// is free: "DataSource", "DataSource1", "DataSource2".
		/// </summary>
		private string GenerateUniqueDataSourceName(string initialDataSourceName)
		{
			var baseName = !string.IsNullOrEmpty(initialDataSourceName) ? initialDataSourceName : "DataSource";
			var makeUnique = baseName;
			var index = 0;
			while (dataSourcesMap.ContainsKey(makeUnique))
				makeUnique = baseName + ++index;
			return makeUnique;
		}
	}
}

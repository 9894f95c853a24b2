/*
 * Holds a synchronization configuration in storable form as plain settable types: version, kind,
 * destination server, and data sources with their tables, parameter mappings and price-break
 * mappings. Each abstract store type exposes a read-only Type string that its subclass takes from
 * a constant, so the concrete kind travels with the data. DataSourceTable.FromStoreData chooses
 * the runtime table class from the store subtype. The configuration's DataSources and each
 * source's Tables start as empty lists, while ParameterMappings and PriceBreakMappings start as
 * null.
 */
using System.Collections.Generic;

namespace ComponentSync.Core.Configuration
{
	public class SyncConfigurationStoreData
	{
		public string Version { get; set; }

		public SynchronizationKindStoreData Kind { get; set; }

		public ServerInfoStoreData Destination { get; set; }

		public List<DataSourceStoreData> DataSources { get; set; } = new List<DataSourceStoreData>();
	}

	public class ServerInfoStoreData
	{
		public string Address { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public bool IsCloud { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

		public bool IsPasswordEncrypted { get; set; }
	}

	public abstract class DataSourceStoreData
	{
		/// <summary>
		/// Computed from the subclass constant, so it cannot be set from outside.
		/// </summary>
		public abstract string Type { get; }

		public string Name { get; set; }

		public List<DataSourceTableStoreData> Tables { get; set; } = new List<DataSourceTableStoreData>();
	}

	public class DatabaseDataSourceStoreData : DataSourceStoreData
	{
		/// <summary>
		/// The value that Type reports for database data sources.
		/// </summary>
		public const string DataSourceType = "DatabaseDataSource";
		public override string Type => DataSourceType;

		public string ConnectionString { get; set; }
	}

	public abstract class DataSourceTableStoreData
	{
		public abstract string Type { get; }

		public string Name { get; set; }

		/// <summary>
		/// Starts null, unlike the Tables and DataSources lists, so readers must allow for a
		/// missing list.
		/// </summary>
		public List<ParameterMappingStoreData> ParameterMappings { get; set; }
	}

	public class ComponentDataSourceTableStoreData : DataSourceTableStoreData
	{
		/// <summary>
		/// The value that Type reports for component tables.
		/// </summary>
		public const string TableType = "ComponentDataSourceTable";
		public override string Type => TableType;

		public string ComponentType { get; set; }

		public string ComponentTemplate { get; set; }

		public string FolderPath { get; set; }

		public string KeyParameter { get; set; }

		public string LifeCycleDefinition { get; set; }

		public string RevisionNamingScheme { get; set; }
	}

	public class PartDataSourceTableStoreData : DataSourceTableStoreData
	{
		/// <summary>
		/// The value that Type reports for part tables.
		/// </summary>
		public const string TableType = "PartsDataSourceTable";
		public override string Type => TableType;

		public string PlmInstanceId { get; set; }

		public List<PriceBreakItemMappingStoreData> PriceBreakMappings { get; set; }
	}

	public class ParameterMappingStoreData
	{
		public string ParameterName { get; set; }

		public string ColumnName { get; set; }

		public bool IsRevisionParameter { get; set; }

		public string DataType { get; set; }
	}

	/// <summary>
	/// Pairs a quantity with the name of the column mapped to it.
	/// </summary>
	public class PriceBreakItemMappingStoreData
	{
		public int Quantity { get; set; }

		public string ColumnName { get; set; }
	}

	public static class PlmPartParameters
	{
		public const string ManufacturerName = "Manufacturer Name";
		public const string ManufacturerPartNumber = "Manufacturer Part Number";
		public const string Supplier = "Supplier";
		public const string SupplierPartNumber = "Supplier Part Number";
		public const string Description = "Description";
		public const string ProductPhotoUrl = "Product Photo URL";
		public const string Quantity = "Quantity";
		public const string Currency = "Currency";
		public const string Price1Pcs = "Price";

		/// <summary>
		/// Lists each part parameter name constant exactly once, in a fixed order.
		/// </summary>
		public static IEnumerable<string> AllOrdered { get; } = new[]
		{
			ManufacturerName, ManufacturerPartNumber,
			Supplier, SupplierPartNumber,
			Description, ProductPhotoUrl,
			Quantity, Currency, Price1Pcs
		};
	}

	public enum SynchronizationKindStoreData
	{
		ComponentsSynchronization,
		PartsSynchronization
	}
}

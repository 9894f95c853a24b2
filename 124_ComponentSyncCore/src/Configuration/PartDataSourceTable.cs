using System.Collections.Generic;
using System.Linq;

namespace ComponentSync.Core.Configuration
{
	/// <summary>
	/// A table whose rows become the parts of one PLM instance, with extra price-break columns.
	/// </summary>
	public class PartDataSourceTable : DataSourceTable
	{
		private readonly List<PriceBreakItemMapping> priceBreaksMapping = new List<PriceBreakItemMapping>();
		private string plmInstanceId;

		internal static PartDataSourceTable FromStoreData(DataSource dataSource, PartDataSourceTableStoreData storeData)
		{
			var table = new PartDataSourceTable(dataSource, storeData.Name) { plmInstanceId = storeData.PlmInstanceId };

			if (storeData.ParameterMappings != null)
				table.ParameterMappings.AddRange(storeData.ParameterMappings.Select(m => ParameterMapping.FromStoreData(table, m)));

			if (storeData.PriceBreakMappings != null)
				table.priceBreaksMapping.AddRange(storeData.PriceBreakMappings.Select(p => new PriceBreakItemMapping(p.Quantity, p.ColumnName)));

			return table;
		}

		public PartDataSourceTable(DataSource dataSource, string name) : base(dataSource, name)
		{
		}

		public string PlmInstanceId
		{
			get => plmInstanceId;
			set => SetValueAndNotify(ref plmInstanceId, value);
		}

		public IEnumerable<PriceBreakItemMapping> PriceBreaksMapping => priceBreaksMapping;

		/// <summary>
		/// The columns of the parameter mappings followed by the price-break columns, each once.
		/// </summary>
		public string[] GetMappedColumnNames()
		{
			return ParameterMappings.GetMappedColumnNames()
				.Concat(priceBreaksMapping.Select(p => p.ColumnName).Where(c => !string.IsNullOrEmpty(c)))
				.Distinct()
				.ToArray();
		}

		internal override DataSourceTableStoreData ToStoreData()
		{
			return new PartDataSourceTableStoreData
			{
				Name = Name,
				PlmInstanceId = PlmInstanceId,
				ParameterMappings = ParameterMappings.Select(m => m.ToStoreData()).ToList(),
				PriceBreakMappings = priceBreaksMapping
					.Select(p => new PriceBreakItemMappingStoreData { Quantity = p.Quantity, ColumnName = p.ColumnName }).ToList()
			};
		}

		public override bool Equals(object obj)
		{
			return obj is PartDataSourceTable other && Name == other.Name && PlmInstanceId == other.PlmInstanceId &&
			       Equals(ParameterMappings, other.ParameterMappings) &&
			       priceBreaksMapping.SequenceEqual(other.priceBreaksMapping);
		}

		public override int GetHashCode() => Name != null ? Name.GetHashCode() : 0;
	}

	/// <summary>
	/// The column that holds the unit price for orders of at least Quantity pieces.
	/// </summary>
	public class PriceBreakItemMapping
	{
		public PriceBreakItemMapping(int quantity, string columnName)
		{
			Quantity = quantity;
			ColumnName = columnName;
		}

		public int Quantity { get; }

		public string ColumnName { get; }

		public override bool Equals(object obj) =>
			obj is PriceBreakItemMapping other && Quantity == other.Quantity && ColumnName == other.ColumnName;

		public override int GetHashCode() => Quantity;
	}
}

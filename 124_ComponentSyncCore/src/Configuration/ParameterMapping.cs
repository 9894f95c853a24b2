/*
 * Defines an immutable mapping from a named parameter to a source column, with a data type and a
 * revision flag, and the per-table collection that holds these mappings. Mappings are never edited
 * in place: Set replaces a mapping with a new instance at the same list position, and the old
 * instance is detached. The collection keeps its dictionary and list in step. It reports added and
 * removed mappings to the configuration it reaches through table, then data source, then
 * configuration, and skips the notice when any link in that chain is null. Equality compares the
 * four values but not the owning table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ComponentSync.Core.Configuration
{
	public class ParameterMapping
	{
		internal static ParameterMapping FromStoreData(DataSourceTable dataSourceTable, ParameterMappingStoreData storeData)
		{
			return new ParameterMapping(dataSourceTable, storeData.ParameterName, storeData.ColumnName, storeData.DataType, storeData.IsRevisionParameter);
		}

		/// <summary>
		/// A null or empty parameter name throws ArgumentNullException. A null or empty column is
		/// allowed and means the parameter is not included.
		/// </summary>
		public ParameterMapping(DataSourceTable dataSourceTable, string parameterName, string columnName, string dataType,
			bool isRevisionParameter)
		{
			if (string.IsNullOrEmpty(parameterName))
				throw new ArgumentNullException("parameterName");

			ParameterName = parameterName;
			ColumnName = columnName;
			IsRevisionParameter = isRevisionParameter;
			DataType = dataType;
			DataSourceTable = dataSourceTable;
		}

		public DataSourceTable DataSourceTable { get; private set; }

		public string ParameterName { get; }

		public string ColumnName { get; }

		public bool IsRevisionParameter { get; }

		public string DataType { get; }

		/// <summary>
		/// A mapping without a column stays in the collection but counts as not included.
		/// </summary>
		public bool IsIncluded => !string.IsNullOrEmpty(ColumnName);

		public void Remove()
		{
			// Does nothing once the mapping is detached.
			DataSourceTable?.ParameterMappings.Remove(ParameterName);
		}

		internal ParameterMappingStoreData ToStoreData()
		{
			return new ParameterMappingStoreData
			{
				ParameterName = ParameterName,
				ColumnName = ColumnName,
				DataType = DataType,
				IsRevisionParameter = IsRevisionParameter
			};
		}

		internal void Detach() => DataSourceTable = null;

		public override bool Equals(object obj)
		{
			return obj is ParameterMapping mapping && Equals(mapping);
		}

		/// <summary>
		/// Combines the same four fields that Equals compares. The calculation is unchecked, so
		/// overflow wraps around instead of throwing.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = (ParameterName != null ? ParameterName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (ColumnName != null ? ColumnName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ IsRevisionParameter.GetHashCode();
				hashCode = (hashCode * 397) ^ (DataType != null ? DataType.GetHashCode() : 0);
				return hashCode;
			}
		}

		/// <summary>
		/// The owning table is ignored, so equal mappings on different tables compare equal.
		/// </summary>
		protected bool Equals(ParameterMapping other)
		{
			return ParameterName == other.ParameterName && ColumnName == other.ColumnName &&
			       IsRevisionParameter == other.IsRevisionParameter && DataType == other.DataType;
		}
	}

	public class ParameterMappingCollection : IEnumerable<ParameterMapping>
	{
		private readonly Dictionary<string, ParameterMapping> mappingsMap = new Dictionary<string, ParameterMapping>();
		private readonly List<ParameterMapping> mappingsList = new List<ParameterMapping>();

		public ParameterMappingCollection(DataSourceTable dataSourceTable)
		{
			DataSourceTable = dataSourceTable;
		}

		public DataSourceTable DataSourceTable { get; }

		public ParameterMapping this[string parameterName] =>
			mappingsMap.TryGetValue(parameterName, out var mapping) ? mapping : null;

		public ParameterMapping this[int index] => mappingsList[index];

		public int IndexOf(string parameterName)
		{
			// Returns -1 for an unknown name. For a known name it searches the list for that
			// instance to find its position.
			return mappingsMap.TryGetValue(parameterName, out var mapping) ? mappingsList.IndexOf(mapping) : -1;
		}

		public IEnumerator<ParameterMapping> GetEnumerator() => mappingsList.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public int Count => mappingsMap.Count;

		/// <summary>
		/// No notification. A repeated name throws from Dictionary.Add after the earlier mappings
		/// have been added.
		/// </summary>
		internal void AddRange(IEnumerable<ParameterMapping> parameterMappings)
		{
			foreach (var mapping in parameterMappings)
			{
				mappingsMap.Add(mapping.ParameterName, mapping);
				mappingsList.Add(mapping);
			}
		}

		public ParameterMapping Add(string parameterName, string columnName, string dataTypeName, bool isRevisionParameter)
		{
			// The parameter name is validated by the constructor. A duplicate name throws at
			// Dictionary.Add before the list changes or any notice is sent.
			var mapping = new ParameterMapping(DataSourceTable, parameterName, columnName, dataTypeName, isRevisionParameter);

			mappingsMap.Add(mapping.ParameterName, mapping);
			mappingsList.Add(mapping);

			DataSourceTable?.DataSource?.Configuration?.NotifyParameterMappingAdded(
				DataSourceTable?.DataSource, DataSourceTable, mapping);

			return mapping;
		}

		/// <summary>
		/// For example, if "Value" is at index 2, Set("Value", "Resistance", …) detaches the old
		/// mapping and inserts the new one at index 2. The configuration then gets a removed notice
		/// followed by an added notice. Renaming onto another existing name throws before anything
		/// changes. An unknown parameterName is treated as an Add of newParameterName.
		/// </summary>
		public ParameterMapping Set(string parameterName, string newParameterName, string columnName,
			string dataTypeName, bool isRevisionParameter)
		{
			if (mappingsMap.TryGetValue(parameterName, out var mapping))
			{
				if (parameterName != newParameterName && mappingsMap.ContainsKey(newParameterName))
					throw new ArgumentException($"Parameter '{newParameterName}' already exists.");

				var index = mappingsList.IndexOf(mapping);

				// The old mapping is detached and removed here; its removed notification is raised
				// once below.
				mapping.Detach();
				mappingsMap.Remove(parameterName);
				mappingsList.Remove(mapping);

				var newMapping = new ParameterMapping(DataSourceTable, newParameterName, columnName, dataTypeName,
					isRevisionParameter);

				mappingsMap[newParameterName] = newMapping;
				mappingsList.Insert(index, newMapping);

				DataSourceTable?.DataSource?.Configuration?.NotifyParameterMappingRemoved(
					DataSourceTable?.DataSource, DataSourceTable, mapping);

				DataSourceTable?.DataSource?.Configuration?.NotifyParameterMappingAdded(
					DataSourceTable?.DataSource, DataSourceTable, newMapping);

				return newMapping;
			}

			return Add(newParameterName, columnName, dataTypeName, isRevisionParameter);
		}

		public bool Remove(string parameterName)
		{
			if (mappingsMap.TryGetValue(parameterName, out var mapping))
			{
				mapping.Detach();

				mappingsMap.Remove(parameterName);
				mappingsList.Remove(mapping);

				DataSourceTable?.DataSource?.Configuration?.NotifyParameterMappingRemoved(
					DataSourceTable?.DataSource, DataSourceTable, mapping);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns distinct non-empty column names in first-seen order. For example, columns [A,
		/// "", A, B] give [A, B].
		/// </summary>
		public string[] GetMappedColumnNames()
		{
			return mappingsList
				.Select(m => m.ColumnName)
				.Where(c => !string.IsNullOrEmpty(c))
				.Distinct()
				.ToArray();
		}

		public void Clear()
		{
			// Copies the keys first, because Remove changes the dictionary; each removal sends its
			// own notice.
			foreach (var param in mappingsMap.Keys.ToArray())
				Remove(param);
		}

		public override bool Equals(object obj)
		{
			return obj is ParameterMappingCollection collection && Equals(collection);
		}

		public override int GetHashCode() => 0;

		/// <summary>
		/// Order-sensitive: the same mappings in a different order are not equal.
		/// </summary>
		protected bool Equals(ParameterMappingCollection other)
		{
			if (Count != other.Count)
				return false;

			for (var i = 0; i < mappingsList.Count; ++i)
			{
				if (!Equals(mappingsList[i], other.mappingsList[i]))
					return false;
			}

			return true;
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList
{
	/// <summary>
	/// Immutable collection of BomFieldData, which exist in only one method: the builder design pattern.
	/// Use Builder class to produce a Data immutable collection. By doing so, you can ensure everything
	/// is immutable and save memory via sharing.
	/// </summary>
	public class ComponentBomData : IEnumerable<BomFieldData>
	{
		/// <summary>
		/// Special singleton instance of ComponentBomData representing no BomFieldData at all
		/// </summary>
		public static ComponentBomData Null { get; } = new ComponentBomData(new List<BomFieldData>(0));

		/// <summary>
		/// The list is kept, not copied; the builder's copy-on-write flag stops later edits from
		/// reaching it.
		/// </summary>
		public ComponentBomData(List<BomFieldData> data)
		{
			m_data = data;
		}

		// Combines two Data collections into one.
		// removeDuplicates parameter set to true can be used sparingly to ensure no two bom field data entries will
		// have the same field name, preferring the one on the left (this) in case of conflict.
		public ComponentBomData Combine(ComponentBomData other, bool removeDuplicates = false)
		{
			// If either is null, return the other and save ourselves some work
			if (ReferenceEquals(this, Null))
				return other;
			if (ReferenceEquals(other, Null))
				return this;

			var newSize = this.m_data.Count + other.m_data.Count;
			// Empty instances other than Null can still reach here, so an empty result collapses
			// back to the Null singleton.
			if (newSize == 0)
				return Null;

			IEnumerable<BomFieldData> concatenated = m_data.Concat(other);
			if (removeDuplicates)
				concatenated = concatenated.Distinct(BomFieldData.EqualsByFieldName);

			var newList = new List<BomFieldData>(newSize);
			newList.AddRange(concatenated);

			return new ComponentBomData(newList);
		}

		public override string ToString()
		{
			return ReferenceEquals(this, Null) ? "(Null)" : $"{m_data.Count} fields";
		}

		public IEnumerator<BomFieldData> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private readonly List<BomFieldData> m_data;

		public class Builder : IEnumerable<BomFieldData>
		{
			/// <summary>
			/// Amount of fields currently added.
			/// </summary>
			public int Count => m_data.Count;

			/// <summary>
			/// Look up a field value.
			/// </summary>
			/// <returns>
			/// Field value if found, otherwise null.
			/// </returns>
			public string this[NetClasses.BomField field]
			{
				get
				{
					// Find returns a default item when nothing matches, and whether .Value is null
					// then depends on BomFieldData.
					return m_data.Find(i => i.Field.Equals(field)).Value;
				}
			}

			/// <summary>
			/// Produce a Data immutable collection. If code continues to add fields, this Builder will produce
			/// a copy of its collection before modification.
			/// </summary>
			/// <returns>A new Data instance that will not change.</returns>
			public ComponentBomData Build()
			{
				if (m_data.Count == 0)
					return Null;
				// The built instance shares m_data, so the next change must copy it first.
				m_copyOnWrite = true;
				return new ComponentBomData(m_data);
			}

			/// <summary>
			/// Add a new field, always appending to the end of the list. Duplicates are allowed.
			/// </summary>
			/// <param name="key">Field type</param>
			/// <param name="value">Field value</param>
			/// <returns>The Builder instance itself, so you can chain methods together.</returns>
			public Builder Add(NetClasses.BomField key, string value)
			{
				MakeCopyIfRequired();
				m_data.Add(CreateEntry(key, value));
				return this;
			}

			/// <summary>
			/// If entry of type <paramref name="key"/> is found, replaces it with the new value.
			/// </summary>
			public Builder Set(NetClasses.BomField key, string value)
			{
				MakeCopyIfRequired();
				// Only the first matching entry is replaced; any later duplicates stay.
				var index = m_data.FindIndex(i => i.Field.Equals(key));
				if (index >= 0)
				{
					m_data[index] = CreateEntry(key, value);
					return this;
				}
				else
					return Add(key, value);
			}

			/// <summary>
			/// Conveniently add Value field, if value is set
			/// </summary>
			public Builder AddValue(string value)
			{
				if (value != null)
					Add(NetClasses.BomField.Value, value);
				return this;
			}

			/// <summary>
			/// Conveniently add Description field, if description is set
			/// </summary>
			public Builder AddDescription(string description)
			{
				if (description != null)
					Add(NetClasses.BomField.Description, description);
				return this;
			}

			IEnumerator<BomFieldData> IEnumerable<BomFieldData>.GetEnumerator()
			{
				return m_data.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return m_data.GetEnumerator();
			}

			static private BomFieldData CreateEntry(NetClasses.BomField key, string value)
			{
				// Interning lets repeated values share one string; a null value would throw here.
				return new BomFieldData(key, string.Intern(value));
			}

			private void MakeCopyIfRequired()
			{
				if (m_copyOnWrite)
				{
					m_data = m_data.ToList();
					m_copyOnWrite = false;
				}
			}

			private bool m_copyOnWrite;
			private List<BomFieldData> m_data = new List<BomFieldData>();
		}
	}

	public readonly struct ComponentBomRecord
	{
		public string ComponentRef { get; }
		public ComponentBomData BomData { get; }

		public ComponentBomRecord(string componentRef, ComponentBomData bomData)
		{
			ComponentRef = componentRef;
			BomData = bomData;
		}

		public void Deconstruct(out string componentRef, out ComponentBomData bomData)
		{
			componentRef = ComponentRef;
			bomData = BomData;
		}

		public override string ToString()
		{
			return $"{ComponentRef}={BomData}";
		}
	}

	public class NetlistBomData : IEnumerable<ComponentBomRecord>
	{
		/// <summary>
		/// Special singleton instance of NetlistBomData representing no ComponentBomRecord at all
		/// </summary>
		public static NetlistBomData Null { get; } = new NetlistBomData(new List<ComponentBomRecord>(0));

		public NetlistBomData(List<ComponentBomRecord> data)
		{
			m_data = data;
		}

		public override string ToString()
		{
			return ReferenceEquals(this, Null) ? "(Null)" : $"{m_data.Count} components";
		}

		public System.Collections.Generic.IEnumerator<ComponentBomRecord> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public Dictionary<string, BomDetails> GetBomDetailsWithRef()
		{
			// ToDictionary throws if two records share a ref; Builder.Build never produces that
			// because its keys are unique.
			return this.ToDictionary(
				nbd => nbd.ComponentRef,
				nbd => new BomDetails(nbd.ComponentRef, nbd.BomData));
		}

		private readonly List<ComponentBomRecord> m_data;

		public class Builder : IEnumerable<ComponentBomRecord>
		{
			/// <summary>
			/// Amount of ComponentBomData associated with ComponentRefs currently added.
			/// </summary>
			public int Count => m_data.Count;

			/// <summary>
			/// Look up a component bom data.
			/// </summary>
			/// <returns>
			/// ComponentBomData if found, otherwise ComponentBomData.Null.
			/// </returns>
			public ComponentBomData this[string componentRef]
			{
				get
				{
					m_data.TryGetValue(componentRef, out var result);
					// A missing ref gives Null rather than throwing.
					return result ?? ComponentBomData.Null;
				}
				set
				{
					// The setter replaces without combining and skips the copy-on-write check, so
					// it changes the dictionary that Build last copied from.
					m_data[componentRef] = value ?? ComponentBomData.Null;
				}
			}

			/// <summary>
			/// Produce a Data immutable collection. If code continues to add fields, this Builder will produce
			/// a copy of its collection before modification.
			/// </summary>
			/// <returns>A new Data instance that will not change.</returns>
			public NetlistBomData Build()
			{
				if (m_data.Count == 0)
					return Null;
				m_copyOnWrite = true;
				// Records are copied into a new list, so the built result does not share storage
				// with the builder.
				var list = GetRecords().ToList();
				return new NetlistBomData(list);
			}

			/// <summary>
			/// Adds a ComponentBomData under a given ref. If data already existed under that ref, combines
			/// the two collections. If you want to remove duplicates, use ComponentBomData.Combine or its
			/// builder.
			/// </summary>
			/// <param name="bomRecord">Data to add under the ref</param>
			/// <returns>The Builder instance itself, so you can chain methods together.</returns>
			public Builder Add(ComponentBomRecord bomRecord)
			{
				return Add(bomRecord.ComponentRef, bomRecord.BomData);
			}

			public Builder Add(string componentRef, ComponentBomData bomData)
			{
				if (m_copyOnWrite)
				{
					// The dictionary is copied only after Build; before that, edits happen in
					// place.
					m_data = new Dictionary<string, ComponentBomData>(m_data);
					m_copyOnWrite = false;
				}

				if (m_data.TryGetValue(componentRef, out var existingData))
				{
					// Existing data comes first in Combine, so new fields are appended after it.
					m_data[componentRef] = existingData.Combine(bomData ?? ComponentBomData.Null);
				}
				else
				{
					m_data[componentRef] = bomData ?? ComponentBomData.Null;
				}
				
				return this;
			}

			IEnumerator<ComponentBomRecord> IEnumerable<ComponentBomRecord>.GetEnumerator()
			{
				return GetRecords().GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				// The non-generic enumerator yields key-value pairs, not ComponentBomRecord.
				return m_data.GetEnumerator();
			}

			IEnumerable<ComponentBomRecord> GetRecords()
			{
				return m_data.Select(kvp => new ComponentBomRecord(kvp.Key, kvp.Value));
			}

			private bool m_copyOnWrite;
			private Dictionary<string, ComponentBomData> m_data = new Dictionary<string, ComponentBomData>();
		}
	}
}

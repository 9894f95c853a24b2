using System.Linq;

namespace ComponentSync.Core.Configuration
{
	/// <summary>
	/// A table whose rows become server components of one type, created from a template in a folder.
	/// </summary>
	public class ComponentDataSourceTable : DataSourceTable
	{
		private string componentType;
		private string componentTemplate;
		private string folderPath;
		private string keyParameter;
		private string lifeCycleDefinition;
		private string revisionNamingScheme;

		internal static ComponentDataSourceTable FromStoreData(DataSource dataSource,
			ComponentDataSourceTableStoreData storeData)
		{
			var table = new ComponentDataSourceTable(dataSource, storeData.Name)
			{
				componentType = storeData.ComponentType,
				componentTemplate = storeData.ComponentTemplate,
				folderPath = storeData.FolderPath,
				keyParameter = storeData.KeyParameter,
				lifeCycleDefinition = storeData.LifeCycleDefinition,
				revisionNamingScheme = storeData.RevisionNamingScheme
			};

			if (storeData.ParameterMappings != null)
				table.ParameterMappings.AddRange(storeData.ParameterMappings.Select(m => ParameterMapping.FromStoreData(table, m)));

			return table;
		}

		public ComponentDataSourceTable(DataSource dataSource, string name) : base(dataSource, name)
		{
		}

		public string ComponentType
		{
			get => componentType;
			set => SetValueAndNotify(ref componentType, value);
		}

		public string ComponentTemplate
		{
			get => componentTemplate;
			set => SetValueAndNotify(ref componentTemplate, value);
		}

		public string FolderPath
		{
			get => folderPath;
			set => SetValueAndNotify(ref folderPath, value);
		}

		/// <summary>
		/// The parameter that identifies a component on the server.
		/// </summary>
		public string KeyParameter
		{
			get => keyParameter;
			set => SetValueAndNotify(ref keyParameter, value);
		}

		public string LifeCycleDefinition
		{
			get => lifeCycleDefinition;
			set => SetValueAndNotify(ref lifeCycleDefinition, value);
		}

		public string RevisionNamingScheme
		{
			get => revisionNamingScheme;
			set => SetValueAndNotify(ref revisionNamingScheme, value);
		}

		/// <summary>
		/// Sets all component properties and notifies once, if any of them changed.
		/// </summary>
		public void SetComponentProperties(string componentType, string componentTemplate, string folderPath,
			string keyParameter, string lifeCycleDefinition, string revisionNamingScheme)
		{
			var changed = SetValue(ref this.componentType, componentType);
			changed |= SetValue(ref this.componentTemplate, componentTemplate);
			changed |= SetValue(ref this.folderPath, folderPath);
			changed |= SetValue(ref this.keyParameter, keyParameter);
			changed |= SetValue(ref this.lifeCycleDefinition, lifeCycleDefinition);
			changed |= SetValue(ref this.revisionNamingScheme, revisionNamingScheme);

			if (changed)
				DataSource?.Configuration?.NotifyDataSourceTablePropertiesChanged(this);
		}

		internal override DataSourceTableStoreData ToStoreData()
		{
			return new ComponentDataSourceTableStoreData
			{
				Name = Name,
				ComponentType = ComponentType,
				ComponentTemplate = ComponentTemplate,
				FolderPath = FolderPath,
				KeyParameter = KeyParameter,
				LifeCycleDefinition = LifeCycleDefinition,
				RevisionNamingScheme = RevisionNamingScheme,
				ParameterMappings = ParameterMappings.Select(m => m.ToStoreData()).ToList()
			};
		}

		public override bool Equals(object obj)
		{
			return obj is ComponentDataSourceTable other && Name == other.Name &&
			       ComponentType == other.ComponentType && ComponentTemplate == other.ComponentTemplate &&
			       FolderPath == other.FolderPath && KeyParameter == other.KeyParameter &&
			       LifeCycleDefinition == other.LifeCycleDefinition &&
			       RevisionNamingScheme == other.RevisionNamingScheme &&
			       Equals(ParameterMappings, other.ParameterMappings);
		}

		public override int GetHashCode() => Name != null ? Name.GetHashCode() : 0;
	}
}

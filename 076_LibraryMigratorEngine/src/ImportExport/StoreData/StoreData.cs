/*
 * Declares the data-contract classes that make up the persisted form of a migration configuration.
 * The root is a versioned list of libraries, each with a file path, table name, sub-library name
 * and a LibrarySettingsStoreData settings tree. ExportService fills that settings tree from the
 * in-memory settings objects. Every class here only holds properties and has no logic. Each
 * property is a DataMember with no explicit Name, so the property name becomes the serialized
 * member name, and renaming a property changes the stored format.
 */
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Violations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LibraryMigrator.Engine.ImportExport.StoreData
{
    [DataContract]
    public class ComponentTemplateSettingsStoreData
    {
        [DataMember]
        public ComponentTemplateAction Action { get; set; }

        [DataMember]
        public string LibraryName { get; set; }

        /// <summary>
        /// ItemGuid and RevisionGuid are held as strings and are copied unchanged from the
        /// component template settings.
        /// </summary>
        [DataMember]
        public string ItemGuid { get; set; }

        [DataMember]
        public string RevisionGuid { get; set; }
    }

    [DataContract]
    public class ConfigurationStoreData
    {
        [DataMember]
        public VersionStoreData Version { get; set; }

        [DataMember]
        public List<LibraryStoreData> LibraryList { get; set; }
    }

    /// <summary>
    /// Declares only the Version member that ConfigurationStoreData also carries, without the
    /// library list.
    /// </summary>
    [DataContract]
    public class ConfigurationVersionStoreData
    {
        [DataMember]
        public VersionStoreData Version { get; set; }
    }

    [DataContract]
    public class CustomDesignatorMappingStoreData
    {
        [DataMember]
        public string ComponentType { get; set; }

        [DataMember]
        public string Designators { get; set; }
    }

    [DataContract]
    public class DatasheetMappingStoreData
    {
        [DataMember]
        public string DescriptionParameter { get; set; }

        [DataMember]
        public string URLParameter { get; set; }
    }

    [DataContract]
    public class EntityTypeSettingStoreData
    {
        [DataMember]
        public EntityType EntityType { get; set; }

        /// <summary>
        /// This value is stored inverted: ExportService writes the negation of the entity type's
        /// IsIncluded flag.
        /// </summary>
        [DataMember]
        public bool IsExcluded { get; set; }

        [DataMember]
        public ValueSettingsStringStoreData NamingScheme { get; set; }

        [DataMember]
        public ValueSettingsStringStoreData FolderPath { get; set; }

        /// <summary>
        /// Although these are string-valued settings, LifeCycleDefinition and RevisionNamingScheme
        /// hold the Guid of the selected item, or null when nothing is selected, not its name.
        /// </summary>
        [DataMember]
        public ValueSettingsStringStoreData LifeCycleDefinition { get; set; }

        [DataMember]
        public ValueSettingsStringStoreData RevisionNamingScheme { get; set; }
    }

    [DataContract]
    public class LibrarySettingsStoreData
    {
        [DataMember]
        public bool IsSplitted { get; set; }

        [DataMember]
        public bool IsSkipped { get; set; }

        [DataMember]
        public ValueSettingsStringStoreData ComponentType { get; set; }

        [DataMember]
        public ComponentTemplateSettingsStoreData ComponentTemplate { get; set; }

        [DataMember]
        public ValueSettingsStringStoreData ComponentUniqueField { get; set; }

        /// <summary>
        /// Stored as a plain bool. ExportService takes it from the unwrapped Value of the in-memory
        /// setting.
        /// </summary>
        [DataMember]
        public bool IncludeDatasheets { get; set; }

        [DataMember]
        public SplittingStoreData Splitting { get; set; }

        [DataMember]
        public List<ParameterMappingStoreData> ParameterMappingList { get; set; }

        [DataMember]
        public List<DatasheetMappingStoreData> DatasheetMappingList { get; set; }

        /// <summary>
        /// Filled from the in-memory PartChoiceMappingList, whose name differs from this stored
        /// name.
        /// </summary>
        [DataMember]
        public List<PartChoiceMappingStoreData> PartChoiceFieldMapList { get; set; }

        [DataMember]
        public List<EntityTypeSettingStoreData> EntityTypeSettingList { get; set; }

        [DataMember]
        public List<ViolationSettingsStoreData> ViolationList { get; set; }
    }

    [DataContract]
    public class LibraryStoreData
    {
        [DataMember]
        public string FilePath { get; set; }

        [DataMember]
        public string TableName { get; set; }

        [DataMember]
        public string SubLibraryName { get; set; }

        [DataMember]
        public LibrarySettingsStoreData Settings { get; set; }
    }

    [DataContract]
    public class ParameterMappingStoreData
    {
        [DataMember]
        public DataSource Source { get; set; }

        [DataMember]
        public bool IsRequired { get; set; }

        [DataMember]
        public string ServerParameter { get; set; }

        [DataMember]
        public string SourceParameter { get; set; }

        /// <summary>
        /// Holds the Guid string looked up from the parameter type name, not the type name itself.
        /// </summary>
        [DataMember]
        public string TypeGuid { get; set; }
    }

    [DataContract]
    public class PartChoiceMappingStoreData
    {
        [DataMember]
        public bool IsSupplierData { get; set; }

        [DataMember]
        public bool IsCustom { get; set; }

        [DataMember]
        public string NameFieldName { get; set; }

        [DataMember]
        public string PartNumberFieldName { get; set; }
    }

    [DataContract]
    public class SplittingStoreData
    {
        [DataMember]
        public bool IsCustomDesignatorMapping { get; set; }

        [DataMember]
        public List<CustomDesignatorMappingStoreData> CustomDesignatorMappingList { get; set; }

        [DataMember]
        public bool IsParameterGrouping { get; set; }

        [DataMember]
        public string GroupParameterName { get; set; }
    }

    /// <summary>
    /// Common shape for string-valued settings: Value, its DataSource, and a ReadOnly flag copied
    /// from IsReadOnly. It is also reused for settings stored as a Guid.
    /// </summary>
    [DataContract]
    public class ValueSettingsStringStoreData
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public DataSource Source { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// Major and Minor are plain ints, and nothing in this class checks or compares them.
    /// </summary>
    [DataContract]
    public class VersionStoreData
    {
        [DataMember]
        public int Major { get; set; }

        [DataMember]
        public int Minor { get; set; }
    }

    [DataContract]
    public class ViolationSettingsStoreData
    {
        /// <summary>
        /// Only the Kind and Level of a violation setting are persisted.
        /// </summary>
        [DataMember]
        public ViolationKind Kind { get; set; }

        [DataMember]
        public ViolationLevel Level { get; set; }
    }
}
